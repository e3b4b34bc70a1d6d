/*
 * Integration tests that run ControllerDevice.exe under mono as a child process and drive
 * Controller subclasses against it. They use TCP, or a socat pseudo-terminal for the serial and
 * modem controllers. Device owns the processes and a temporary folder. Run attaches to
 * DeviceCommandCompleted, sends one command and waits for its outcome, and LoggedIn connects and
 * logs in with the device's password. The tests then cover refusals, user writes and an abort,
 * event reads and clock setting, and a modem dialog.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using SelriZo.Common;
using Xunit;

namespace SiteManager.Tests
{
    // The device operations as ControllerConnectForm drives them, against the controller stand-in.
    public class DeviceTests
    {
        // The stand-in on a free port of 127.0.0.1 (password "secret", 500 transmitter slots), and
        // the pseudo-terminals linked to it; Dispose stops them.
        class Device : IDisposable
        {
            readonly List<Process> processes = new List<Process>();
            /// <summary>
            /// Each Device gets its own folder under the temp path, which holds the pty link;
            /// Dispose deletes it recursively.
            /// </summary>
            readonly string folder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
            public readonly int Port;

            public Device(params string[] options)
            {
                Directory.CreateDirectory(folder);
                string exe = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "ControllerDevice.exe");
                // With --port 0 the program picks a free port and prints it on its first output
                // line; the text after the first ':' is parsed as the port.
                Process device = Start("mono", "\"" + exe + "\" --port 0 --password secret --version \"SZ 1.2\" --capacity 500 " + string.Join(" ", options));
                Port = int.Parse(device.StandardOutput.ReadLine().Split(':')[1]);
                // Keeps reading the rest of the redirected output so the child is not held up by a
                // full pipe; the task is never awaited.
                device.StandardOutput.ReadToEndAsync();
            }

            public string Terminal()
            {
                string tty = Path.Combine(folder, "tty");
                // socat links a pseudo-terminal at tty to a TCP connection to the device, and
                // waitslave holds the connection until a program opens the terminal.
                Start("socat", "pty,link=" + tty + ",raw,echo=0,waitslave tcp:127.0.0.1:" + Port);
                // Polls up to 100 times at 50 ms, about 5 seconds, for the link to appear; the
                // path is returned even if it never does.
                for (int i = 0; i < 100 && !File.Exists(tty); i++) Thread.Sleep(50);
                return tty;
            }

            Process Start(string file, string arguments)
            {
                Process process = Process.Start(new ProcessStartInfo(file, arguments) { UseShellExecute = false, RedirectStandardOutput = true });
                processes.Add(process);
                return process;
            }

            public void Dispose()
            {
                // Kills every process started, the device and any socat, before the folder is
                // removed.
                processes.ForEach(p => p.Kill());
                Directory.Delete(folder, true);
            }
        }

        // Sends a command as TryCommand does and waits for DeviceCommandCompleted.
        static DeviceCommandRun Run(Controller controller, Func<Controller, bool> command)
        {
            DeviceCommandRun run = null;
            ManualResetEvent completed = new ManualResetEvent(false);
            EventHandler<EventArgs<DeviceCommandRun>> handler = (s, e) => { run = e.Value; completed.Set(); };
            // The handler is attached before the command is sent, so a completion raised at once
            // is still caught.
            controller.DeviceCommandCompleted += handler;
            // The delegate must return true, and the completion must arrive within 20000 ms, or
            // the test fails.
            Assert.True(command(controller));
            Assert.True(completed.WaitOne(20000));
            controller.DeviceCommandCompleted -= handler;
            return run;
        }

        static void Succeeds(Controller controller, Func<Controller, bool> command)
        {
            Assert.Equal(DeviceCommandOutcome.Success, Run(controller, command).Outcome);
        }

        static Controller LoggedIn(Controller controller)
        {
            controller.Address = 1;
            // Matches the --password the Device starts the program with.
            controller.Password = "secret";
            Assert.True(controller.Connect());
            Succeeds(controller, c => c.Login());
            Assert.True(controller.IsConnected);
            return controller;
        }

        static TcpIpController Tcp(Device device)
        {
            return new TcpIpController { IpAddress = "127.0.0.1", TcpPort = device.Port };
        }

        // Refused by the device: a wrong password, a configuration never written to it, and a Logout
        // after it dropped an idle login, which leaves the controller not connected all the same.
        [Fact]
        public void WrongPasswordAndAConfigurationNeverWrittenAreRefused()
        {
            using (Device device = new Device())
            {
                TcpIpController controller = Tcp(device);
                controller.Address = 1;
                controller.Password = "wrong";
                Assert.True(controller.Connect());
                DeviceCommandRun refused = Run(controller, c => c.Login());
                // The refused login gives outcome Error while Error stays
                // DeviceCommandError.Success.
                Assert.Equal(DeviceCommandOutcome.Error, refused.Outcome);
                Assert.Equal(DeviceCommandError.Success, refused.Error);
                Assert.False(controller.IsConnected);

                // A second controller on the same device, logged in with the right password, tries
                // the read.
                Assert.Equal(DeviceCommandOutcome.Error, Run(LoggedIn(Tcp(device)), c => c.ReadConfiguration()).Outcome);
            }
            using (Device device = new Device("--idle", "1"))
            {
                Controller controller = LoggedIn(Tcp(device));
                // Waits 1500 ms so that the --idle 1 limit runs out before Logout is sent.
                Thread.Sleep(1500);
                Assert.Equal(DeviceCommandOutcome.Error, Run(controller, c => c.Logout()).Outcome);
                Assert.False(controller.IsConnected);
                Succeeds(controller, c => c.Login());
            }
        }

        [Fact]
        public void UsersWrittenAreCountedAndReadBackAndAnAbortedWriteLeavesThem()
        {
            using (Device device = new Device())
            {
                Controller controller = LoggedIn(Tcp(device));
                // The code comes first, then button relays 1, 0, 3 and 4, which are read back
                // below as ButtonRelays.
                RalrefenUser transmitter = RalrefenUser.NewTransmitter("012-34567", 1, 0, 3, 4);
                transmitter.TransmitterType = TransmitterType.Personal;
                transmitter.Status = UserStatus.Disabled;
                transmitter.ScheduleId = 9;
                // Keys 1 and 2 return as the keys of the users read back below.
                controller.RalrefenUsers = new Dictionary<int, RalrefenUser> { { 1, transmitter }, { 2, RalrefenUser.NewWiegand("00001234") } };
                Succeeds(controller, c => c.WriteUsers());

                // Aborted at its first step: the device keeps the two users written before.
                controller.RalrefenUsers = Enumerable.Range(1, 60).ToDictionary(i => i, i => RalrefenUser.NewWiegand(i.ToString("00000000")));
                bool couldClose = true;
                // On the first progress event the handler records CanClose, which must be false
                // while the command runs, and then aborts; afterwards CanClose must be true.
                EventHandler<EventArgs<DeviceCommandProgress>> abort = (s, e) => { couldClose = controller.CanClose(); controller.AbortLastCommand(); };
                controller.DeviceCommandProcessing += abort;
                Assert.Equal(DeviceCommandOutcome.Aborted, Run(controller, c => c.WriteUsers()).Outcome);
                controller.DeviceCommandProcessing -= abort;
                Assert.False(couldClose);
                Assert.True(controller.CanClose());

                Succeeds(controller, c => c.GetNumberOfTransmitters());
                Succeeds(controller, c => c.GetNumberOfFreeTransmitters());
                // The device's capacity of 500, less the 2 users kept, leaves 498 free slots.
                Assert.Equal(2, controller.NumTransmittersInDB);
                Assert.Equal(498, controller.NumFreeTransmittersSlotsInDB);

                Succeeds(controller, c => c.ReadUsers());
                Assert.Equal(2, controller.RalrefenUsers.Count);
                RalrefenUser read = controller.RalrefenUsers[1];
                Assert.Equal(new object[] { "012-34567", DeviceUserType.Transmitter, TransmitterType.Personal, UserStatus.Disabled, 9 },
                    new object[] { read.Code, read.DeviceUserType, read.TransmitterType, read.Status, read.ScheduleId });
                Assert.Equal(new[] { 1, 0, 3, 4 }, read.ButtonRelays);
                Assert.Equal("00001234", controller.RalrefenUsers[2].Code);
                Assert.Equal(DeviceUserType.Wiegand, controller.RalrefenUsers[2].DeviceUserType);
            }
        }

        [Fact]
        public void EventsAreReadAllOrSinceADateAndSettingTheClockIsLogged()
        {
            string log = Path.GetTempFileName();
            File.WriteAllLines(log, new[] {
                "2024-05-01 08:30:00 00 39 30 0C 00 05 02 00 00",   // transmitter 012-12345, relays 1 and 3, button B
                "2024-05-02 09:00:00 01 D2 04 00 00 02 00 00 00",   // Wiegand 00001234, relay 2
                "2024-05-03 10:15:30 0B 00 00 00 00 00 00 01 00" }); // the controller's button 1
            try
            {
                using (Device device = new Device("--events", log))
                {
                    Controller controller = LoggedIn(Tcp(device));
                    Succeeds(controller, c => c.ReadAllEvents());
                    // The events come back keyed 1 to 3 in the order of the log lines.
                    Assert.Equal(3, controller.RalrefenEvents.Count);
                    RalrefenEvent first = controller.RalrefenEvents[1];
                    Assert.Equal(new object[] { new DateTime(2024, 5, 1, 8, 30, 0), RalrefenEventType.Transmitter, "012-12345", "1,3", "B" },
                        new object[] { first.EventDate, first.EventType, first.SourceDeviceCode, first.DecodedRalrefenRelays, first.DecodedTransmitterButtons });
                    Assert.Equal("00001234", controller.RalrefenEvents[2].SourceDeviceCode);
                    // The controller's own button event has no source, so its code is the empty
                    // string.
                    Assert.Equal("", controller.RalrefenEvents[3].SourceDeviceCode);
                    Assert.Equal("1", controller.RalrefenEvents[3].DecodedRalrefenButtons);

                    Succeeds(controller, c => c.ReadEventsSince(new DateTime(2024, 5, 2, 9, 0, 0)));
                    // Reading since 09:00 on May 2 returns 2 events, so an event at exactly the
                    // given time is included.
                    Assert.Equal(2, controller.RalrefenEvents.Count);
                    Assert.Equal(new DateTime(2024, 5, 3, 10, 15, 30), controller.LastEventDateTime);
                    // None since June: the next poll still starts after the device's last event.
                    Succeeds(controller, c => c.ReadEventsSince(new DateTime(2024, 6, 1)));
                    Assert.Empty(controller.RalrefenEvents);
                    Assert.Equal(new DateTime(2024, 5, 3, 10, 15, 30), controller.LastEventDateTime);

                    DateTime clock = new DateTime(2030, 1, 2, 3, 4, 5);
                    // Setting the clock logs an event dated at the new time, so reading since that
                    // time finds it as the only event.
                    Succeeds(controller, c => c.SetDateTime(clock));
                    Succeeds(controller, c => c.ReadEventsSince(clock));
                    Assert.Equal(clock, Assert.Single(controller.RalrefenEvents.Values).EventDate);
                }
            }
            finally
            {
                File.Delete(log);
            }
        }

        [Fact]
        public void SerialAndModemControllersLogInThroughAPseudoTerminal()
        {
            using (Device device = new Device())
            {
                // ComPort is the pty link path rather than a system port name; socat carries the
                // bytes to the device over TCP.
                LoggedIn(new SerialController { ComPort = device.Terminal(), BaudRate = 9600 });
            }
            using (Device device = new Device("--modem"))
            {
                ControllerModem modem = new ControllerModem("Test modem", device.Terminal());
                // Step 1 sends ATZ and expects OK; step 2 dials with ATDT and expects CONNECT.
                modem.DialogItems.Add(1, new ModemDialogItem(ModemCommand.Init, "ATZ", "OK"));
                modem.DialogItems.Add(2, new ModemDialogItem(ModemCommand.Dial, "ATDT", "CONNECT"));
                // SystemModems is shared state: ModemName finds the modem there by name, and the
                // test removes it after logging in.
                SystemModems.Add(modem);
                ModemController controller = new ModemController { ModemName = "Test modem", PhoneNumber = "0123456", BaudRate = 9600 };
                List<string> dialog = new List<string>();
                // Each progress event records the modem request and its answer; only the first two
                // are checked.
                controller.DeviceCommandProcessing += (s, e) => dialog.Add(e.Value.ModemRequest + " " + e.Value.ModemAnswer);
                LoggedIn(controller);
                SystemModems.Dictionary.Remove(modem.Name);
                // The phone number follows ATDT, and the CONNECT answer carries the baud rate
                // 9600.
                Assert.Equal(new[] { "ATZ OK", "ATDT0123456 CONNECT 9600" }, dialog.Take(2));
            }
        }
    }
}
