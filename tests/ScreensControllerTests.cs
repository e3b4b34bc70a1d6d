/*
 * Drives the controller pages, the event merge dialog, the refresh-rate box and the modem editor
 * through their own controls. It then checks what reached the site or system database and the
 * session. xUnit builds a new instance for each test, so each test gets its own temporary folder
 * and site file. A Windows Forms timer started in the constructor sweeps the open modal forms.
 * Forms the `_dialog` hook claims are left to it; the rest are recorded by caption in `_boxes` and
 * closed, so tests compare those captions with dictionary texts afterwards. Protected key handlers
 * are reached through reflection to imitate typing.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using SelriZo;
using SelriZo.AccessPersistence;
using SelriZo.Common;
using SelriZo.Dictionary;
using SelriZo.USER_CONTROLS;
using UiControls;
using Xunit;

namespace SiteManager.Tests
{
    /// <summary>
    /// The controller screens on a copy of the built site template, with the session's current
    /// site and controller set as the program sets them. Modal boxes are answered by a timer.
    /// </summary>
    [Collection("Database")]
    public class ScreensControllerTests : IDisposable
    {
        /// <summary>
        /// The test host's base directory, where the build puts the template site and the system
        /// database that the tests copy.
        /// </summary>
        private static readonly string Output = AppDomain.CurrentDomain.BaseDirectory;
        /// <summary>
        /// A Guid-named folder per test instance, so site files from other instances do not
        /// collide; Dispose deletes it with everything in it.
        /// </summary>
        private readonly string _folder = Path.Combine(Path.GetTempPath(), "sm-ctrl-" + Guid.NewGuid().ToString("N"));
        /// <summary>
        /// Captions of the modal forms the timer closed, in the order they were closed; the tests
        /// compare them with dictionary strings.
        /// </summary>
        private readonly List<string> _boxes = new List<string>();
        /// <summary>
        /// A Windows Forms timer only ticks while messages are pumped: by a modal dialog's own
        /// loop, or by DoEvents in Pump. It sweeps every 100 ms.
        /// </summary>
        private readonly Timer _closer = new Timer { Interval = 100 };
        /// <summary>Fills a modal dialog that is not a message box; returns false to leave it open.</summary>
        private Func<Form, bool> _dialog = f => false;

        public ScreensControllerTests()
        {
            Directory.CreateDirectory(_folder);
            // The open forms are copied with ToList before the loop, because closing a form
            // changes Application.OpenForms while it is being enumerated. Forms that need Invoke
            // are skipped, as they belong to another thread.
            _closer.Tick += (s, e) =>
            {
                foreach (Form box in Application.OpenForms.Cast<Form>().Where(f => f.Modal && !f.InvokeRequired).ToList())
                {
                    // When the hook returns true, the form is left to it and not recorded; every
                    // other modal form is treated as a message box.
                    if (_dialog(box)) continue;
                    _boxes.Add(box.Text);
                    box.Close();
                }
            };
            _closer.Start();
            // As the program's start does before the first form.
            UiDataSources.Load();
            string site = Path.Combine(_folder, "Site.mdb");
            // The template is copied and never opened in place, so the tests can write to the site
            // freely. File.Copy throws if the target exists, which cannot happen in the fresh Guid
            // folder.
            File.Copy(Path.Combine(Output, "TEMPLATE_SITE", "Default.mdb"), site);
            CurrentSession.CurrentGrantLevel = GrantLevel.Configurator;
            // Opening the copy makes it the session's current site, which the controller pages and
            // SiteConfiguration calls below work on.
            CurrentSession.CurrentSite = new SitePresenter(site);
        }

        /// <summary>
        /// The site is closed and pooled connections freed before the folder is deleted, so no
        /// connection still refers to the file being removed.
        /// </summary>
        public void Dispose()
        {
            CurrentSession.CurrentSite = null;
            _closer.Dispose();
            SiteConfiguration.FreeAllConnections(true);
            Directory.Delete(_folder, true);
        }

        /// <summary>
        /// Searches the whole control tree under root. Single throws when the name is missing or
        /// appears twice, so a renamed control fails the test at once.
        /// </summary>
        private static T Ctl<T>(Control root, string name) where T : Control
        {
            return (T)root.Controls.Find(name, true).Single();
        }

        private static void Type(Control root, string name, string text)
        {
            Ctl<Control>(root, name).Text = text;
        }

        /// <summary>
        /// Pumps messages until done holds or 20 seconds pass, sleeping 20 ms between rounds so
        /// that background work can report back. The final assertion fails the test on a timeout.
        /// </summary>
        private static void Pump(Func<bool> done)
        {
            DateTime end = DateTime.Now.AddSeconds(20);
            while (!done() && DateTime.Now < end)
            {
                Application.DoEvents();
                System.Threading.Thread.Sleep(20);
            }
            Assert.True(done());
        }

        private static string Text(short id)
        {
            return DictionaryHelper.GetString(id);
        }

        /// <summary>
        /// Adds a TCP/IP controller with address 5 and group 12 to the site and makes it current.
        /// AddController must return true, or the test stops here.
        /// </summary>
        private static Controller AddCurrentController()
        {
            var controller = new TcpIpController
            {
                ControllerName = "Gate", Location = "Lobby", Address = 5, Group = 12, HashKey = 5012,
                Password = "0123456789", PassCode = "12345", IpAddress = "127.0.0.1", TcpPort = 4001
            };
            Assert.True(CurrentSession.CurrentSite.AddController(controller));
            CurrentSession.CurrentController = controller;
            return controller;
        }

        [Fact]
        public void NewControllerFromTheListIsSavedAndSelectedAndASecondWithTheSameAddressAndGroupIsRefused()
        {
            // The list is a shared singleton page. It is shown so that its grid is built and
            // bound, and it is hidden at the end for the tests that follow.
            var list = ControllersListForm.Instance;
            list.Show();
            // Each dialog is filled and confirmed once; one still open after that was refused, and is closed.
            var filled = new HashSet<Form>();
            _dialog = f =>
            {
                if (!(f is NewControllerForm)) return false;
                // HashSet.Add returns false the second time the same dialog is seen, which means
                // OK did not close it; that is how a refused save is recognised.
                if (!filled.Add(f))
                {
                    f.Close();
                    return true;
                }
                // filled.Count makes the first dialog's name "Gate 1" and a second one's "Gate 2".
                Type(f, "txtName", "Gate " + filled.Count);
                Type(f, "txtLocation", "Lobby");
                Type(f, "txtAddress", "5");
                Type(f, "txtGroup", "12");
                Ctl<ComboBox>(f, "cboCommunicationType").SelectedValue = CommunicationType.Serial;
                // Clicked from the dialog's loop, not inside this tick, so the timer can answer the
                // box that OK may open.
                f.BeginInvoke((Action)(() => Ctl<Button>(f, "btnOk").PerformClick()));
                return true;
            };
            // PerformClick opens the dialog modally and returns only after the timer's hook has
            // filled it, confirmed it and, when it stayed open, closed it.
            Ctl<Button>(list, "btnNew").PerformClick();

            // The controller is read back through the Id of the grid's active row. This shows the
            // new controller was saved and also selected in the list.
            var saved = SiteConfiguration.GetController((int)Ctl<RichGrid>(list, "rgGrid").GetActiveRowColumnValue("Id"));
            Assert.Equal("Gate 1", saved.ControllerName);
            Assert.IsType<SerialController>(saved);
            Assert.Equal(5012, saved.HashKey);

            // The second dialog repeats address 5 and group 12. Single also proves that the first
            // save opened no box the timer had to close, and the table still holds one row.
            Ctl<Button>(list, "btnNew").PerformClick();
            Assert.Equal(Text(DictionaryConstants.CHECK_INPUT_DATA), _boxes.Single());
            Assert.Equal(1, DBConnection.ExecScalarIntCommand("SELECT COUNT(*) FROM Controllers"));
            list.Hide();
        }

        [Fact]
        public void ConfigurationEditedOnTheCurrentControllerIsSavedAndAShortPasswordIsRefused()
        {
            var controller = AddCurrentController();
            var updated = new List<Controller>();
            // Collects every controller passed with ControllerUpdatedOrDeleted. The handler is
            // detached in finally because the session's static event outlives the page and the
            // test.
            EventHandler<SelriZo.Common.EventArgs<Controller>> onUpdate = (s, e) => updated.Add(e.Value);
            CurrentSession.ControllerUpdatedOrDeleted += onUpdate;
            var page = ControllerConfigForm.Instance;
            page.Show();
            try
            {
                Assert.Equal("Gate", Ctl<TextBox>(page, "txtName").Text);
                // Nine digits, against the ten the controller was created with. The refused save
                // must raise no update event, as the next assertion checks.
                Type(page, "txtPassword", "012345678");
                Ctl<Button>(page, "btnSave").PerformClick();
                Assert.Equal(Text(DictionaryConstants.CHECK_INPUT_DATA), _boxes.Last());
                Assert.Empty(updated);

                Type(page, "txtPassword", "9876543210");
                Type(page, "txtRelayDescription2", "Garage");
                // The fields with suffix 2 are checked later through saved.Relays[2], so they must
                // map to relay key 2.
                Ctl<ComboBox>(page, "cboRelayMode2").SelectedValue = RelayOperationMode.Timed;
                Type(page, "txtRelayTime2", "7");
                Ctl<ComboBox>(page, "cboCommunicationType").SelectedValue = CommunicationType.Serial;
                // The port and baud rate are typed as combo box text and not picked from a list;
                // 9600 is read back as a number.
                Type(page, "cboPort", "/dev/ttyS1");
                Type(page, "cboBaudRate", "9600");
                Ctl<Button>(page, "btnSave").PerformClick();
                Assert.Equal(Text(DictionaryConstants.SAVE_CONTROLLER_CONFIG), _boxes.Last());

                // The values are read back from the database, not from the object in memory, so
                // each asserted field went through the save.
                var saved = SiteConfiguration.GetController(controller.Id);
                Assert.Equal("9876543210", saved.Password);
                Assert.Equal("Garage", saved.Relays[2].Description);
                Assert.Equal(RelayOperationMode.Timed, saved.Relays[2].OpMode);
                Assert.Equal(7, saved.Relays[2].TimeValue);
                Assert.Equal("/dev/ttyS1", saved.ComPort);
                Assert.Equal(9600, saved.BaudRate);
                // A new channel makes the current controller the object of its new class.
                Assert.IsType<SerialController>(CurrentSession.CurrentController);
                // Same shows that the event carried the session's new current object, and Single
                // shows that one successful save raised exactly one event.
                Assert.Same(CurrentSession.CurrentController, updated.Single());
            }
            finally
            {
                CurrentSession.ControllerUpdatedOrDeleted -= onUpdate;
                page.Hide();
            }
        }

        [Fact]
        public void TimeProgramEditedInThePeriodEditorIsSaved()
        {
            var controller = AddCurrentController();
            var form = ControllerScheduleForm.Instance;
            form.Show();
            try
            {
                var editor = Ctl<UcTimePeriod>(form, "ucPeriod");
                // Day boxes 1 and 3 are expected to come back as Monday | Wednesday in the saved
                // period's ValidDays.
                Ctl<CheckBox>(editor, "chkDay1").Checked = true;
                Ctl<CheckBox>(editor, "chkDay3").Checked = true;
                // One sub-zone in use, so only start 1 and end 1 matter; they are read back from
                // SubZones[1].
                Ctl<NumericUpDown>(editor, "nudSubZonesUsed").Value = 1;
                Ctl<TimeSpanEditor>(editor, "tseStart1").TimeValue = new TimeSpan(8, 30, 0);
                Ctl<TimeSpanEditor>(editor, "tseEnd1").TimeValue = new TimeSpan(12, 0, 0);
                // OK saves the schedule, and the program shown, number 1, is then read from the
                // database as TimePeriods[1].
                Ctl<Button>(form, "btnOk").PerformClick();

                var period = SiteConfiguration.GetController(controller.Id).Schedule.TimePeriods[1];
                Assert.Equal(PeriodValidity.Monday | PeriodValidity.Wednesday, period.ValidDays);
                Assert.Equal(1, period.UsedSubZones);
                Assert.Equal(new TimeSpan(8, 30, 0), period.SubZones[1].StartTime);
                Assert.Equal(new TimeSpan(12, 0, 0), period.SubZones[1].EndTime);

                // Read from the controller while program 2 is shown, the configuration is kept.
                var second = Ctl<RadioButton>(form, "radioButton2");
                // The radio button gets focus before it is checked, as a click would give it.
                second.Focus();
                second.Checked = true;
                controller.Schedule.TimePeriods[2].ValidDays = PeriodValidity.Friday;
                // Raising the change by hand makes the open page react to a new configuration. Had
                // the page written its shown program 2 back over it, ValidDays would no longer be
                // Friday.
                CurrentSession.OnCurrentControllerConfigurationChanged();
                Assert.Equal(PeriodValidity.Friday, controller.Schedule.TimePeriods[2].ValidDays);
            }
            finally
            {
                form.Hide();
            }
        }

        /// <summary>
        /// An end time typed below the start time is raised to it, as the editor keeps its
        /// value at or above its minimum.
        /// </summary>
        [Fact]
        public void EndTimeTypedBelowTheStartTimeIsRaisedToIt()
        {
            AddCurrentController();
            var form = ControllerScheduleForm.Instance;
            form.Show();
            try
            {
                var editor = Ctl<UcTimePeriod>(form, "ucPeriod");
                Ctl<NumericUpDown>(editor, "nudSubZonesUsed").Value = 1;
                Ctl<TimeSpanEditor>(editor, "tseStart1").TimeValue = new TimeSpan(8, 30, 0);
                var end = Ctl<TimeSpanEditor>(editor, "tseEnd1");
                end.TimeValue = new TimeSpan(12, 0, 0);
                // The TimeSpanEditor holds its DateTimePicker inside its first child control;
                // Single fails if that layout changes.
                var picker = end.Controls[0].Controls.OfType<DateTimePicker>().Single();
                picker.Focus();
                // OnKeyDown and OnKeyPress are protected, so Invoke calls them by reflection. The
                // keys leave an end time below the 8:30 start, and the assertion expects 8:30 in
                // its place.
                Invoke(picker, "OnKeyDown", new KeyEventArgs(Keys.Right));
                foreach (char c in "07") Press(picker, c);
                Assert.Equal(new TimeSpan(8, 30, 0), end.TimeValue);
            }
            finally
            {
                form.Hide();
            }
        }

        [Fact]
        public void EventsReadFromTheControllerAreMergedOnceIntoTheSite()
        {
            AddCurrentController();
            var events = new Dictionary<int, RalrefenEvent>
            {
                { 1, new RalrefenEvent(new DateTime(2024, 3, 5, 8, 40, 0)) { EventType = RalrefenEventType.Wiegand, SourceDeviceCode = "00786532" } },
                { 2, new RalrefenEvent(new DateTime(2024, 3, 5, 9, 15, 0)) { EventType = RalrefenEventType.Transmitter, SourceDeviceCode = "012-00100" } }
            };
            // As on the program's UI thread, the merge worker reports back to this thread.
            var context = System.Threading.SynchronizationContext.Current;
            System.Threading.SynchronizationContext.SetSynchronizationContext(new WindowsFormsSynchronizationContext());
            var today = new Dictionary<int, RalrefenEvent>
            {
                { 1, new RalrefenEvent(DateTime.Today.AddHours(6)) { EventType = RalrefenEventType.Wiegand, SourceDeviceCode = "00786532" } }
            };
            // Runs 1 and 2 merge the same two March events; run 3 merges only the event dated 6:00
            // today.
            for (int run = 1; run <= 3; run++)
            {
                if (run == 3)
                {
                    // Read again from 6:00 today, only the controller's events are replaced: the
                    // site's own stay listed, the one after 6:00 logged before the one before it.
                    EventLogger.LogHostEvent(RalrefenEventType.Quit, DateTime.Today.AddHours(12));
                    EventLogger.LogHostEvent(RalrefenEventType.Quit, DateTime.Today);
                    // Both host events are listed for today before the third merge, so the final
                    // count can show they survived it.
                    Assert.Equal(2, CurrentSession.CurrentSite.TodayUpdatedEventsList.Rows.Count);
                }
                // The form takes the dictionary of events as read from a controller. It is
                // disposed after each run, so each run opens a new one.
                using (var merge = new MergeRalrefenEventsForm(run < 3 ? events : today))
                {
                    merge.Show();
                    Ctl<Button>(merge, "btnMerge").PerformClick();
                    // Each merge ends with one box, so after run n exactly n captions are
                    // recorded. The worker's report arrives through the Forms context set above.
                    Pump(() => _boxes.Count == run);
                }
            }
            System.Threading.SynchronizationContext.SetSynchronizationContext(context);
            Assert.All(_boxes, b => Assert.Equal(Text(DictionaryConstants.MERGE_RALREFEN_EVENTS_TO_DB), b));
            // The window from 5 to 6 March holds two rows after two merges of the same two events,
            // so the repeated merge added nothing.
            Assert.Equal(2, SiteConfiguration.GetSiteEventsList((int)RalrefenEventTypeSelection.All, new DateTime(2024, 3, 5), new DateTime(2024, 3, 6)).Rows.Count);
            // Three rows today: the two host Quit events at 00:00 and 12:00, plus the one
            // controller event at 6:00.
            Assert.Equal(3, CurrentSession.CurrentSite.TodayEventsList.Rows.Count);
        }

        /// <summary>
        /// A rate typed over the whole box is taken as it is typed, and raised to the minimum once
        /// complete.
        /// </summary>
        [Fact]
        public void RefreshRateTypedOverTheBoxIsRaisedToTheMinimum()
        {
            // As the connection page opens it for real-time events.
            using (var form = new RealTimeRefreshRateForm(30, 10, 270))
            {
                form.Show();
                var box = Ctl<MaskedTextBox>(form, "txtRefreshRate");
                box.Focus();
                box.SelectAll();
                // Typing 005 over the whole selection gives 5, below the minimum. Once all three
                // positions are filled, the rate becomes 10 and the box shows it zero-padded as
                // 010.
                foreach (char c in "005") Press(box, c);
                Assert.Equal(10, form.RefreshRate);
                Assert.Equal("010", box.Text);
                // A middle position left empty is skipped, while typing and on leaving the box.
                box.SelectAll();
                // The characters '1', space and '8' leave the middle position empty. The rate
                // reads as 18, not 108 or 1.
                foreach (char c in "1 8") Press(box, c);
                Assert.Equal(18, form.RefreshRate);
                var leaving = new System.ComponentModel.CancelEventArgs();
                // OnValidating runs the check made on leaving the box. Cancel stays false, so
                // focus could leave with 18.
                Invoke(box, "OnValidating", leaving);
                Assert.False(leaving.Cancel);
            }
        }

        /// <summary>A key typed into the control, as its key handlers receive it.</summary>
        private static void Press(Control control, char c)
        {
            Invoke(control, "OnKeyPress", new KeyPressEventArgs(c));
        }

        /// <summary>
        /// Reflection finds the protected handler on Control by name. MethodInfo.Invoke on a
        /// virtual method runs the control's own override, so TextBox and picker subclasses handle
        /// the key as they would for real input.
        /// </summary>
        private static void Invoke(Control control, string handler, EventArgs e)
        {
            typeof(Control).GetMethod(handler, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).Invoke(control, new object[] { e });
        }

        [Fact]
        public void ModemScriptEditedInTheModemEditorIsSaved()
        {
            string system = Path.Combine(_folder, "Sm.mdb");
            // The system database is copied into the test folder too, and
            // DBConnection.SystemDbName points at the copy so the modem save does not touch the
            // built file.
            File.Copy(Path.Combine(Output, "APPDATA", "Sm.mdb"), system);
            DBConnection.SystemDbName = system;
            // The modem without a script of its own shows the template's.
            SiteConfiguration.PopulateModemsData(new Dictionary<string, string> { { "", "" }, { "COM1", "TEMPLATE MODEM" }, { "COM2", "Hayes" } });
            var form = SystemModemsForm.Instance;
            form.Show();
            try
            {
                // Row index 1 is the modem on COM2, as the port box confirms before anything is
                // edited.
                Ctl<RichGrid>(form, "rgGrid").SelectRowByRowIndex(1);
                var editor = Ctl<UcControllerModem>(form, "ucControllerModem1");
                Assert.Equal("COM2", Ctl<ComboBox>(editor, "cboPort").Text);
                Type(Ctl<UcModemDialogItem>(editor, "ucItem1"), "txtSend", "ATZ1");
                // The second step is dropped: the script keeps the rows in use, keyed again from 1.
                Ctl<CheckBox>(Ctl<UcModemDialogItem>(editor, "ucItem2"), "chkInUse").Checked = false;
                Ctl<Button>(form, "btnSave").PerformClick();

                // A fresh object is filled from the system database by modem name and port, so the
                // values asserted come from the save.
                var saved = new ControllerModem("Hayes", "COM2");
                SiteConfiguration.GetSystemModemDialogItems(saved);
                Assert.Equal(new[] { "ATZ1", "ATDT" }, saved.DialogItems.Values.Select(i => i.CommandToSend));
                // Key 2 holds the Dial step once the dropped step's key has been reused.
                Assert.Equal(ModemCommand.Dial, saved.DialogItems[2].Command);
            }
            finally
            {
                form.Hide();
            }
        }
    }
}
