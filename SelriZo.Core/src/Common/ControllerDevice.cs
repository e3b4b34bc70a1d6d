using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Ports;
using System.Linq;
using System.Text;
using System.Threading;

namespace SelriZo.Common
{
    /// <summary>
    /// The device operations, over the BraveRio frames. Each one but Connect, UnConnect and
    /// AbortLastCommand returns whether it was sent, runs on a worker thread, raises
    /// DeviceCommandStarted, DeviceCommandProcessing (0..100) and DeviceCommandCompleted, and
    /// leaves what it read on the controller's properties. A slave talks through its master's link.
    /// </summary>
    public partial class Controller
    {
        private const int MEM1_CHUNK = MAX_PAYLOAD_SIZE - 4;
        private const int STATUS_POLLS = 100;
        private const int MODEM_ANSWER_TIMEOUT_MS = 30000;

        private Stream _link;
        private bool _linkLost;
        private readonly Queue<byte> _received = new Queue<byte>();
        private DateTime _lastExchange;
        private volatile bool _running;
        private volatile bool _abort;
        private DeviceCommand _command;
        private string _modemRequest = string.Empty;
        private string _modemAnswer = string.Empty;

        /// <summary>
        /// Time left before the device drops a login that exchanges no frames.
        /// </summary>
        public TimeSpan ConnectionTimeToLive
        {
            get
            {
                TimeSpan left = TimeSpan.FromMilliseconds(CONNECTION_TIMEOUT_MS) - (DateTime.Now - LinkOwner._lastExchange);
                return IsConnected && left > TimeSpan.Zero ? left : TimeSpan.Zero;
            }
        }

        private Controller LinkOwner
        {
            get { return ControllerType == ControllerType.SlaveController && MasterController != null ? MasterController : this; }
        }

        #region Link

        /// <summary>
        /// Opens the link, a slave its master's, unless it is open. False when it cannot be opened.
        /// </summary>
        public bool Connect()
        {
            Controller owner = LinkOwner;
            if (owner._link != null && !owner._linkLost)
            {
                return true;
            }
            owner.CloseLink();
            try
            {
                Stream link = owner.OpenLink();
                if (link != null)
                {
                    lock (owner._received)
                    {
                        owner._link = link;
                        owner._linkLost = false;
                    }
                    new Thread(() => owner.Pump(link)) { IsBackground = true }.Start();
                    owner._lastExchange = DateTime.Now;
                    if (owner.Dial())
                    {
                        return true;
                    }
                }
            }
            catch (Exception)
            {
                // The host, port or modem cannot be reached.
            }
            owner.CloseLink();
            return false;
        }

        public void UnConnect()
        {
            IsConnected = false;
            LinkOwner.CloseLink();
        }

        /// <summary>
        /// The stream to the device; a controller without a transport has none.
        /// </summary>
        protected virtual Stream OpenLink()
        {
            return null;
        }

        /// <summary>
        /// What the transport does on a new link before frames pass.
        /// </summary>
        protected virtual bool Dial()
        {
            return true;
        }

        protected Stream OpenSerialPort(string portName, int baudRate)
        {
            SerialPort port = new SerialPort(portName, baudRate);
            // Lets the reader notice a closed link.
            port.ReadTimeout = 200;
            try
            {
                port.Open();
                return port.BaseStream;
            }
            catch (IOException) when (File.Exists(portName))
            {
                // Mono before 6.12 cannot open a pseudo-terminal as a serial port (mono/mono#21203).
                return new Terminal(portName);
            }
        }

        /// <summary>
        /// A pseudo-terminal opened as files. A FileStream cannot read on one thread while it
        /// writes on another, so writes go through a second one.
        /// </summary>
        private class Terminal : FileStream
        {
            private readonly FileStream _output;

            public Terminal(string path)
                : base(path, FileMode.Open, FileAccess.Read, FileShare.ReadWrite, 1)
            {
                _output = new FileStream(path, FileMode.Open, FileAccess.Write, FileShare.ReadWrite, 1);
            }

            public override void Write(byte[] array, int offset, int count)
            {
                _output.Write(array, offset, count);
            }

            public override void Flush()
            {
                _output.Flush();
            }

            protected override void Dispose(bool disposing)
            {
                base.Dispose(disposing);
                if (disposing)
                {
                    _output.Dispose();
                }
            }
        }

        private void CloseLink()
        {
            Stream link;
            lock (_received)
            {
                link = _link;
                _link = null;
            }
            if (link != null)
            {
                link.Close();
            }
            IsConnected = false;
        }

        /// <summary>
        /// Moves what the link receives into _received until the link is closed or lost.
        /// </summary>
        private void Pump(Stream link)
        {
            byte[] buffer = new byte[256];
            while (_link == link)
            {
                int count;
                try
                {
                    count = link.Read(buffer, 0, buffer.Length);
                }
                catch (TimeoutException)
                {
                    continue;
                }
                catch (Exception)
                {
                    count = 0;
                }
                lock (_received)
                {
                    if (_link == link)
                    {
                        for (int i = 0; i < count; i++)
                        {
                            _received.Enqueue(buffer[i]);
                        }
                        _linkLost = count == 0;
                        Monitor.PulseAll(_received);
                    }
                }
                if (count == 0)
                {
                    return;
                }
            }
        }

        private void Send(byte[] bytes)
        {
            Stream link;
            lock (_received)
            {
                link = _link;
                if (link == null || _linkLost)
                {
                    throw new IOException("The link is closed.");
                }
                _received.Clear();
            }
            link.Write(bytes, 0, bytes.Length);
            link.Flush();
        }

        /// <summary>
        /// Waits for received bytes until the given time: 0 when none came.
        /// </summary>
        private int Receive(byte[] buffer, DateTime until)
        {
            lock (_received)
            {
                while (_received.Count == 0)
                {
                    if (_link == null || _linkLost)
                    {
                        throw new IOException("The link is lost.");
                    }
                    int wait = (int)(until - DateTime.Now).TotalMilliseconds;
                    if (wait <= 0)
                    {
                        return 0;
                    }
                    Monitor.Wait(_received, wait);
                }
                int count = 0;
                while (_received.Count > 0 && count < buffer.Length)
                {
                    buffer[count++] = _received.Dequeue();
                }
                return count;
            }
        }

        /// <summary>
        /// Sends one line of a modem's dialog and waits for the answer expected.
        /// </summary>
        protected bool ModemStep(string request, string expectedAnswer, int percentage)
        {
            Send(Encoding.ASCII.GetBytes(request + "\r"));
            string answer = string.Empty;
            byte[] buffer = new byte[256];
            DateTime until = DateTime.Now.AddMilliseconds(MODEM_ANSWER_TIMEOUT_MS);
            int count;
            while (!answer.Contains(expectedAnswer) && (count = Receive(buffer, until)) > 0)
            {
                answer += Encoding.ASCII.GetString(buffer, 0, count);
            }
            _modemRequest = request;
            _modemAnswer = answer.Trim();
            OnDeviceCommandProcessing(new DeviceCommandProgress(DeviceCommand.Connect, percentage, _modemRequest, _modemAnswer));
            return answer.Contains(expectedAnswer);
        }

        #endregion
        #region Frames

        private class RefusedException : Exception
        {
            public RefusedException(string error) : base(error) { }
        }

        /// <summary>
        /// Sends a frame and returns the device's answer code and payload, sending again up to
        /// MESSAGE_RETRY_COUNT times when no valid reply comes within SingleMessageTimeout.
        /// </summary>
        private EN_ErrorCode Exchange(EN_CommandCode command, byte[] payload, out byte[] reply)
        {
            Controller owner = LinkOwner;
            byte[] buffer = new byte[256];
            DestinationAddress = (byte)Address;
            for (int attempt = 0; attempt < MESSAGE_RETRY_COUNT; attempt++)
            {
                ResetRx();
                owner.Send(CreateMessage(DestinationAddress, command, payload));
                DateTime until = DateTime.Now.AddMilliseconds(SingleMessageTimeout);
                int count;
                while ((count = owner.Receive(buffer, until)) > 0)
                {
                    for (int i = 0; i < count; i++)
                    {
                        if (FetchRxMessage(buffer, i, 1))
                        {
                            byte source = 0;
                            EN_ErrorCode code = EN_ErrorCode.GENERAL_ERROR;
                            reply = new byte[0];
                            GetLastRxMessage(ref source, ref code, ref reply);
                            owner._lastExchange = DateTime.Now;
                            return code;
                        }
                    }
                }
            }
            throw new TimeoutException();
        }

        private byte[] Ask(EN_CommandCode command, byte[] payload)
        {
            byte[] reply;
            EN_ErrorCode code = Exchange(command, payload, out reply);
            if (code != EN_ErrorCode.OK)
            {
                throw new RefusedException(code.ToString());
            }
            return reply;
        }

        private byte[] ReadMemory(byte[] request)
        {
            return Ask(EN_CommandCode.MEMORY_READ, request);
        }

        private void WriteMemory(byte[] request)
        {
            Ask(EN_CommandCode.MEMORY_WRITE, request);
        }

        private int ReadWord(byte[] request)
        {
            byte[] word = ReadMemory(request);
            return MAKEWORD(word[0], word[1]);
        }

        /// <summary>
        /// Writes a command into CMD, waits while STATUS is busy, then fails on what ERROR holds.
        /// </summary>
        private void RunCommand(EN_CMD_Code command)
        {
            WriteMemory(CMD_Send(command));
            for (int poll = 0; ReadMemory(STATUS_Read())[0] != 0; poll++)
            {
                if (poll == STATUS_POLLS)
                {
                    throw new TimeoutException();
                }
                Thread.Sleep(100);
            }
            EN_ErrorCode error = (EN_ErrorCode)ReadMemory(ERROR_Read())[0];
            if (error != EN_ErrorCode.OK)
            {
                throw new RefusedException(error.ToString());
            }
        }

        /// <summary>
        /// Reads the image that the last copy command left in MEM1, in chunks.
        /// </summary>
        private byte[] ReadMem1()
        {
            byte[] image = new byte[ReadWord(MEM1_SIZE_Read())];
            for (int offset = 0; offset < image.Length; offset += MEM1_CHUNK)
            {
                Step(100 * offset / image.Length);
                ReadMemory(MEM1_Read(offset, Math.Min(MEM1_CHUNK, image.Length - offset))).CopyTo(image, offset);
            }
            return image;
        }

        private void WriteMem1(byte[] image)
        {
            for (int offset = 0; offset < image.Length; offset += MEM1_CHUNK)
            {
                Step(100 * offset / image.Length);
                WriteMemory(MEM1_Write(offset, image.Skip(offset).Take(MEM1_CHUNK).ToArray()));
            }
        }

        #endregion
        #region Commands

        /// <summary>
        /// Runs a command on a worker thread; false when one is running or there is no link.
        /// </summary>
        private bool Run(DeviceCommand command, Action work)
        {
            lock (_received)
            {
                if (_running || LinkOwner._link == null)
                {
                    return false;
                }
                _running = true;
            }
            _abort = false;
            _command = command;
            new Thread(() =>
            {
                OnDeviceCommandStarted(command);
                DeviceCommandOutcome outcome = DeviceCommandOutcome.Error;
                DeviceCommandError error = DeviceCommandError.Success;
                try
                {
                    Step(0);
                    work();
                    Progress(100);
                    outcome = DeviceCommandOutcome.Success;
                }
                catch (OperationCanceledException)
                {
                    outcome = DeviceCommandOutcome.Aborted;
                }
                catch (TimeoutException)
                {
                    error = DeviceCommandError.Timeout;
                }
                catch (IOException)
                {
                    error = DeviceCommandError.LinkLost;
                    UnConnect();
                }
                catch (Exception)
                {
                    // Refused by the device, or an image that does not decode.
                }
                // Cleared first, so that a handler can start the next command.
                _running = false;
                OnDeviceCommandCompleted(new DeviceCommandRun(command, outcome, error));
            }) { IsBackground = true }.Start();
            return true;
        }

        /// <summary>
        /// Reports progress of the running command, which ends there when it was aborted.
        /// </summary>
        private void Step(int percentage)
        {
            if (_abort)
            {
                throw new OperationCanceledException();
            }
            Progress(percentage);
        }

        private void Progress(int percentage)
        {
            OnDeviceCommandProcessing(new DeviceCommandProgress(_command, percentage, LinkOwner._modemRequest, LinkOwner._modemAnswer));
        }

        /// <summary>
        /// False while a command runs.
        /// </summary>
        public bool CanClose()
        {
            return !_running;
        }

        /// <summary>
        /// The running command ends as Aborted at its next step.
        /// </summary>
        public void AbortLastCommand()
        {
            _abort = true;
        }

        /// <summary>
        /// A slave logs in to its master first.
        /// </summary>
        public bool Login()
        {
            return Run(DeviceCommand.Login, () =>
            {
                if (LinkOwner != this)
                {
                    MasterController.Ask(EN_CommandCode.LOGIN, Text(MasterController.Password, PASSWORD_LENGTH));
                    Step(50);
                }
                Ask(EN_CommandCode.LOGIN, Text(Password, PASSWORD_LENGTH));
                IsConnected = true;
            });
        }

        public bool Logout()
        {
            return Run(DeviceCommand.Logout, () =>
            {
                // Not connected whatever the device answers: it may have dropped an idle login already.
                try
                {
                    Ask(EN_CommandCode.LOGOUT, null);
                }
                finally
                {
                    IsConnected = false;
                }
            });
        }

        public bool ReadVersion()
        {
            return Run(DeviceCommand.ReadVersion, () => Version = Encoding.ASCII.GetString(Ask(EN_CommandCode.VERSION, null)));
        }

        public bool GetNumberOfTransmitters()
        {
            return Run(DeviceCommand.GetNumberOfTransmitters, () => NumTransmittersInDB = ReadWord(NTX_Read()));
        }

        public bool GetNumberOfFreeTransmitters()
        {
            return Run(DeviceCommand.GetNumberOfFreeTransmitters, () => NumFreeTransmittersSlotsInDB = ReadWord(NTX_FREE_Read()));
        }

        public bool SetDateTime(DateTime dateTime)
        {
            return Run(DeviceCommand.SetDateTime, () =>
            {
                WriteMemory(PARAMS_SetDateTime(dateTime));
                RunCommand(EN_CMD_Code.SET_DATE_TIME);
            });
        }

        /// <summary>
        /// Shows TextToWriteToLcd on the device's display.
        /// </summary>
        public bool TestLcd()
        {
            return Run(DeviceCommand.Test, () =>
            {
                WriteMemory(PARAMS_SetLcdText(TextToWriteToLcd));
                RunCommand(EN_CMD_Code.DISPLAY_TEXT);
            });
        }

        public bool ReadConfiguration()
        {
            return Run(DeviceCommand.ReadConfiguration, () =>
            {
                RunCommand(EN_CMD_Code.COPY_CONFIG_TO_MEM1);
                byte[] image = ReadMem1();
                if (image.Length != EncodeConfiguration().Length)
                {
                    throw new InvalidDataException();
                }
                DecodeConfiguration(new BinaryReader(new MemoryStream(image)));
                ConfigImage = BitConverter.ToString(image).Replace("-", string.Empty);
            });
        }

        public bool WriteConfiguration()
        {
            return Run(DeviceCommand.WriteConfiguration, () =>
            {
                byte[] image = EncodeConfiguration();
                WriteMem1(image);
                WriteMemory(PARAMS_SetConfigurationSizeAndCrc(image.Length, CalcCrc(image, 0, image.Length)));
                RunCommand(EN_CMD_Code.WRITE_CONFIG_FROM_MEM1);
            });
        }

        public bool ReadUsers()
        {
            return Run(DeviceCommand.ReadUsers, () =>
            {
                RunCommand(EN_CMD_Code.COPY_TRANSMITTERS_DB_TO_MEM1);
                BinaryReader reader = new BinaryReader(new MemoryStream(ReadMem1()));
                Dictionary<int, RalrefenUser> users = new Dictionary<int, RalrefenUser>();
                while (reader.BaseStream.Position < reader.BaseStream.Length)
                {
                    users.Add(users.Count + 1, DecodeUser(reader));
                }
                RalrefenUsers = users;
            });
        }

        /// <summary>
        /// Replaces the device's transmitter database with RalrefenUsers.
        /// </summary>
        public bool WriteUsers()
        {
            return Run(DeviceCommand.WriteUsers, () =>
            {
                MemoryStream stream = new MemoryStream();
                BinaryWriter writer = new BinaryWriter(stream);
                foreach (RalrefenUser user in RalrefenUsers.Values)
                {
                    EncodeUser(writer, user);
                }
                byte[] image = stream.ToArray();
                WriteMem1(image);
                WriteMemory(PARAMS_SetTransmitterDBSizeAndCrc(RalrefenUsers.Count, image.Length, CalcCrc(image, 0, image.Length)));
                RunCommand(EN_CMD_Code.WRITE_TRANSMITTERS_DB_FROM_MEM1);
            });
        }

        public bool ReadAllEvents()
        {
            return Run(DeviceCommand.ReadEvents, () => ReadEvents(EN_CMD_Code.COPY_EVENTS_TO_MEM1));
        }

        /// <summary>
        /// The events from a date on; the date goes to PARAMS in the SET_DATE_TIME layout.
        /// </summary>
        public bool ReadEventsSince(DateTime since)
        {
            return Run(DeviceCommand.ReadEventsSince, () =>
            {
                WriteMemory(PARAMS_SetDateTime(since));
                ReadEvents(EN_CMD_Code.COPY_EVENTS_FROM_DATE_TO_MEM1);
            });
        }

        /// <summary>
        /// LastEventDateTime becomes the newest event read or, when none came, the device's last.
        /// </summary>
        private void ReadEvents(EN_CMD_Code copy)
        {
            RunCommand(copy);
            BinaryReader reader = new BinaryReader(new MemoryStream(ReadMem1()));
            Dictionary<int, RalrefenEvent> events = new Dictionary<int, RalrefenEvent>();
            while (reader.BaseStream.Position < reader.BaseStream.Length)
            {
                events.Add(events.Count + 1, DecodeEvent(reader));
            }
            RalrefenEvents = events;
            LastEventDateTime = events.Count > 0 ? events.Values.Max(e => e.EventDate) : DateOf(ReadMemory(LAST_LOG_Read()));
        }

        #endregion
        #region Records

        /// <summary>
        /// Configuration image: Password (10), PassCode (5), Address, Group, ControllerType, Apb,
        /// Buzzer, UsbMode, Rs232ComMode, DelayBeforReply (2), FacilityCode (5); relays 1..4: OpMode, ReaderType, TimeValue (2); time programs 1..9: UsedSubZones,
        /// ValidDays, then each sub-zone's start and end in minutes from midnight (2 + 2). Texts
        /// are ASCII padded with NULs, words little-endian.
        /// </summary>
        private byte[] EncodeConfiguration()
        {
            MemoryStream stream = new MemoryStream();
            BinaryWriter writer = new BinaryWriter(stream);
            writer.Write(Text(Password, PASSWORD_LENGTH));
            writer.Write(Text(PassCode, 5));
            writer.Write(new[] { (byte)Address, (byte)Group, (byte)ControllerType, (byte)Apb, (byte)(Buzzer ? 1 : 0), (byte)UsbMode, (byte)Rs232ComMode });
            writer.Write((ushort)DelayBeforReply);
            writer.Write(Text(FacilityCode, 5));
            foreach (ControllerRelay relay in Relays.Values)
            {
                writer.Write(new[] { (byte)relay.OpMode, (byte)relay.ReaderType });
                writer.Write((ushort)relay.TimeValue);
            }
            foreach (TimePeriod period in Schedule.TimePeriods.Values)
            {
                writer.Write(new[] { (byte)period.UsedSubZones, (byte)period.ValidDays });
                foreach (TimeRange range in period.SubZones.Values)
                {
                    writer.Write((ushort)range.StartTime.TotalMinutes);
                    writer.Write((ushort)range.EndTime.TotalMinutes);
                }
            }
            return stream.ToArray();
        }

        private void DecodeConfiguration(BinaryReader reader)
        {
            Password = Text(reader, PASSWORD_LENGTH);
            PassCode = Text(reader, 5);
            Address = reader.ReadByte();
            Group = reader.ReadByte();
            ControllerType = (ControllerType)reader.ReadByte();
            Apb = (ApbMode)reader.ReadByte();
            Buzzer = reader.ReadByte() != 0;
            UsbMode = (UsbVirtualComMode)reader.ReadByte();
            Rs232ComMode = reader.ReadByte();
            DelayBeforReply = reader.ReadUInt16();
            FacilityCode = Text(reader, 5);
            foreach (ControllerRelay relay in Relays.Values)
            {
                relay.OpMode = (RelayOperationMode)reader.ReadByte();
                relay.ReaderType = (RelayReaderType)reader.ReadByte();
                relay.TimeValue = reader.ReadUInt16();
            }
            foreach (TimePeriod period in Schedule.TimePeriods.Values)
            {
                period.UsedSubZones = reader.ReadByte();
                period.ValidDays = (PeriodValidity)reader.ReadByte();
                foreach (TimeRange range in period.SubZones.Values)
                {
                    range.StartTime = TimeSpan.FromMinutes(reader.ReadUInt16());
                    range.EndTime = TimeSpan.FromMinutes(reader.ReadUInt16());
                }
            }
        }

        /// <summary>
        /// User record (12 bytes): DeviceUserType, TransmitterType, Status, ScheduleId, the code
        /// (4, see CodeValue), then the relay of buttons 1..4.
        /// </summary>
        private static void EncodeUser(BinaryWriter writer, RalrefenUser user)
        {
            writer.Write(new[] { (byte)user.DeviceUserType, (byte)user.TransmitterType, (byte)user.Status, (byte)user.ScheduleId });
            writer.Write(CodeValue(user.Code, user.DeviceUserType == DeviceUserType.Transmitter));
            writer.Write(user.ButtonRelays.Select(relay => (byte)relay).ToArray());
        }

        private static RalrefenUser DecodeUser(BinaryReader reader)
        {
            byte[] fields = reader.ReadBytes(4);
            bool transmitter = (DeviceUserType)fields[0] == DeviceUserType.Transmitter;
            string code = CodeText(reader.ReadUInt32(), transmitter);
            RalrefenUser user = transmitter ? RalrefenUser.NewTransmitter(code, 0, 0, 0, 0) : RalrefenUser.NewWiegand(code);
            user.TransmitterType = (TransmitterType)fields[1];
            user.Status = (UserStatus)fields[2];
            user.ScheduleId = fields[3];
            for (int i = 0; i < user.ButtonRelays.Length; i++)
            {
                user.ButtonRelays[i] = reader.ReadByte();
            }
            return user;
        }

        /// <summary>
        /// Event record (16 bytes): the date in the SET_DATE_TIME layout (7), the event type, the
        /// code (4: a transmitter's for type 0, a Wiegand one for type 1), then the relays, the
        /// transmitter buttons and the controller's buttons as bit masks, and a spare byte.
        /// </summary>
        private RalrefenEvent DecodeEvent(BinaryReader reader)
        {
            RalrefenEvent ralrefenEvent = new RalrefenEvent(DateOf(reader.ReadBytes(7)));
            ralrefenEvent.EventType = (RalrefenEventType)reader.ReadByte();
            ralrefenEvent.SourceDeviceCode = CodeText(reader.ReadUInt32(), ralrefenEvent.EventType == RalrefenEventType.Transmitter);
            byte[] masks = reader.ReadBytes(4);
            ralrefenEvent.Relays = masks[0];
            ralrefenEvent.TransmitterButtons = masks[1];
            ralrefenEvent.RalrefenButtons = masks[2];
            return ralrefenEvent;
        }

        /// <summary>
        /// A transmitter code "PPP-SSSSS" is PPP * 65536 + SSSSS, a Wiegand code its decimal
        /// value; 0 is no code.
        /// </summary>
        private static uint CodeValue(string code, bool transmitter)
        {
            int value;
            Wiegand.TryParse(code, transmitter ? WiegandCodeFormat.Notation : WiegandCodeFormat.Decimal, out value);
            return (uint)value;
        }

        private static string CodeText(uint value, bool transmitter)
        {
            return value == 0 ? string.Empty : Wiegand.Write((int)value, transmitter ? WiegandCodeFormat.Notation : WiegandCodeFormat.Decimal);
        }

        private DateTime DateOf(byte[] date)
        {
            try
            {
                return new DateTime(MAKEWORD(date[5], date[6]), date[4], date[3], date[2], date[1], date[0]);
            }
            catch (ArgumentOutOfRangeException)
            {
                return DateTime.MinValue;
            }
        }

        private static byte[] Text(string text, int length)
        {
            byte[] bytes = new byte[length];
            Encoding.ASCII.GetBytes(text, 0, Math.Min(text.Length, length), bytes, 0);
            return bytes;
        }

        private static string Text(BinaryReader reader, int length)
        {
            return Encoding.ASCII.GetString(reader.ReadBytes(length)).TrimEnd('\0');
        }

        #endregion
    }
}
