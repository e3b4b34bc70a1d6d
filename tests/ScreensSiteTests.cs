/*
 * Exercises the site-level screens end to end: the main window and login, site creation,
 * compaction, copies and deletion, user pages and batches, event views and reports, language
 * choice, and the controller connection page against a separate ControllerDevice process. Each
 * test works on a fresh template copy in a Guid-named folder; the program's private folder fields
 * are redirected there by reflection and restored in Dispose. Steps that open modal dialogs are
 * queued in Run, which a timer advances one at a time while this thread pumps messages. Click
 * posts each click, so a dialog it opens runs its loop outside the tick that started it.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using SelriZo;
using SelriZo.AccessPersistence;
using SelriZo.Common;
using SelriZo.Dictionary;
using SelriZo.Properties;
using UiControls;
using Xunit;
using Timer = System.Windows.Forms.Timer;

namespace SiteManager.Tests
{
    /// <summary>
    /// The site, user and controller connection screens on a copy of the built site template
    /// holding one controller of group 12, opened as the program opens a site. Modal dialogs are
    /// driven step by step.
    /// </summary>
    [Collection("Database")]
    public class ScreensSiteTests : IDisposable
    {
        private static readonly string Output = AppDomain.CurrentDomain.BaseDirectory;
        private readonly string _folder = Path.Combine(Path.GetTempPath(), "sm-site-" + Guid.NewGuid().ToString("N"));
        /// <summary>
        /// One controller per test instance, in group 12, which AddUser and the batch pages also
        /// use. StartDevice later rewrites its connection data to reach the device process.
        /// </summary>
        private readonly Controller _controller = new TcpIpController { ControllerName = "Gate", Group = 12, Address = 1 };

        /// <summary>
        /// The program finds its sites and template from its own files; under the test host they
        /// are the test folder and the built template.
        /// </summary>
        private static void SetFolders(string sites)
        {
            // These are private static fields of UIUtils, so they are set by reflection. Dispose
            // sets them back to the output folder so that later tests do not point at a deleted
            // folder. The copies folder field is set to null.
            typeof(UIUtils).GetField("_sitesFolder", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, sites);
            typeof(UIUtils).GetField("_sitesCopiesFolder", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, null);
            typeof(UIUtils).GetField("_templateSitePath", BindingFlags.Static | BindingFlags.NonPublic)
                .SetValue(null, Path.Combine(Output, "TEMPLATE_SITE", "Default.mdb"));
        }

        public ScreensSiteTests()
        {
            Directory.CreateDirectory(_folder);
            SetFolders(_folder);
            UiDataSources.Load();
            string site = Path.Combine(_folder, "Site.mdb");
            File.Copy(Path.Combine(Output, "TEMPLATE_SITE", "Default.mdb"), site);
            CurrentSession.CurrentGrantLevel = GrantLevel.Configurator;
            CurrentSession.CurrentSite = new SitePresenter(site);
            // AddController must succeed; every test starts with this one controller in the site.
            Assert.True(CurrentSession.CurrentSite.AddController(_controller));
            // As a new controller does, so that its group can be chosen.
            CurrentSession.OnControllerUpdatedOrDeleted(_controller);
        }

        public void Dispose()
        {
            // The site is closed and all connections freed before the folder goes, and the folder
            // fields are set back to the output directory.
            CurrentSession.CurrentSite = null;
            SiteConfiguration.FreeAllConnections(true);
            SetFolders(Output);
            Directory.Delete(_folder, true);
        }

        private static T Ctl<T>(Control root, string name) where T : Control
        {
            return (T)root.Controls.Find(name, true).Single();
        }

        /// <summary>
        /// Gives the first open form of type T, or null. A step can therefore return false until
        /// its dialog has appeared and be retried on the next tick.
        /// </summary>
        private static T Open<T>() where T : Form
        {
            return Application.OpenForms.OfType<T>().FirstOrDefault();
        }

        /// <summary>The open message box (Mono's own form), or null.</summary>
        private static Form Box()
        {
            // Matched by runtime type name, as the message box form is the framework's own class.
            return Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.GetType().Name == "MessageBoxForm");
        }

        /// <summary>What the open message box says.</summary>
        private static string Said()
        {
            // Reads a private field of the box by reflection. It calls Box twice, so it may only
            // be used while a box is open; otherwise it throws.
            return (string)Box().GetType().GetField("msgbox_text", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(Box());
        }

        /// <summary>
        /// Clicks a button by name or text once the form is there. The click is posted, so a modal
        /// box it opens does not hold up the step timer.
        /// </summary>
        private static bool Click(Form form, string button)
        {
            // A null form means the dialog is not open yet: the step returns false and Run tries
            // it again on the next tick.
            if (form == null) return false;
            // The button is looked up by control name anywhere in the tree first. Otherwise it is
            // matched by caption among the form's direct children only, as for a message box's OK
            // button; First throws if neither finds it.
            Button b = form.Controls.Find(button, true).OfType<Button>().FirstOrDefault()
                ?? form.Controls.Cast<Control>().OfType<Button>().First(c => c.Text == button);
            form.BeginInvoke((MethodInvoker)b.PerformClick);
            return true;
        }

        /// <summary>
        /// Runs each step on a timer until it returns true, then the next, and waits for the
        /// dialogs to close; modal loops keep the timer ticking. Past the time limit the open
        /// dialogs are closed. As on the program's UI thread, workers report back to this thread.
        /// </summary>
        private static void Run(params Func<bool>[] steps)
        {
            var context = SynchronizationContext.Current;
            SynchronizationContext.SetSynchronizationContext(new WindowsFormsSynchronizationContext());
            int next = 0;
            // The steps get 30 seconds; the wait loop allows 5 more, so that dialogs closed at the
            // limit can finish closing.
            DateTime end = DateTime.Now.AddSeconds(30);
            var timer = new Timer { Interval = 50 };
            timer.Tick += (s, e) =>
            {
                // At most one step runs per tick. A step that returns false stays current and is
                // tried again 50 ms later.
                if (next < steps.Length && steps[next]()) next++;
                // Past the limit every tick closes all modal forms, so a dialog that waits forever
                // ends and the loop can finish.
                if (DateTime.Now > end) foreach (Form f in Application.OpenForms.Cast<Form>().Where(f => f.Modal).ToList()) f.Close();
            };
            timer.Start();
            // The loop waits until every step has passed and no modal form is open. Once a click
            // opens a modal dialog, DoEvents here does not return until the dialog closes, while
            // the timer keeps ticking inside the dialog's own loop.
            while ((next < steps.Length || Application.OpenForms.Cast<Form>().Any(f => f.Modal)) && DateTime.Now < end.AddSeconds(5))
            {
                Application.DoEvents();
                Thread.Sleep(10);
            }
            timer.Dispose();
            SynchronizationContext.SetSynchronizationContext(context);
            // Fails when a step never returned true, for example when a box it waited for never
            // appeared.
            Assert.Equal(steps.Length, next);
        }

        /// <summary>Names the user of the open new-user dialog and saves it.</summary>
        private static bool SaveNewUser()
        {
            var f = Open<UserEditForm>();
            if (f == null) return false;
            Ctl<TextBox>(f, "txtFirstName").Text = "Ada";
            Ctl<TextBox>(f, "txtLastName").Text = "Lovelace";
            return Click(f, "btnSave");
        }

        /// <summary>
        /// Writes a user directly to the site without any page. Group slot 1 and the group of the
        /// first card are both set to group, and an empty wiegand string stores an empty card code.
        /// </summary>
        private static User AddUser(string name, int group, string wiegand)
        {
            var user = new User { FirstName = name, LastName = "Test" };
            user.RalrefenGroups[1] = group;
            user.Wiegands[1].Code = wiegand;
            user.Wiegands[1].RalrefenGroups[1] = group;
            Assert.True(CurrentSession.CurrentSite.AddUpdateUser(user));
            return user;
        }

        [Fact]
        public void MainWindowOpensOnTheSitesListInTheChosenLanguageAndShowsTheSiteGroupsOnceASiteIsLoggedInto()
        {
            // The run-time files the build puts beside the program, put beside the test host.
            string[] files = { Path.Combine("DICTIONARIES", "English.dict"), Path.Combine("APPDATA", "Sm.mdb") };
            // Only the files missing beforehand are recorded, so finally deletes what this test
            // placed and leaves files that were already there.
            string[] placed = files.Select(f => Path.Combine(Application.StartupPath, f)).Where(f => !File.Exists(f)).ToArray();
            foreach (string file in files)
            {
                string target = Path.Combine(Application.StartupPath, file);
                Directory.CreateDirectory(Path.GetDirectoryName(target));
                if (!File.Exists(target)) File.Copy(Path.Combine(Output, file), target);
            }
            // Two passwords are written into the site file and the site is closed, so the login
            // below has to read them back from the database.
            CurrentSession.CurrentSite.Site.ConfiguratorPwd = "secret";
            CurrentSession.CurrentSite.Site.User2Pwd = "user2";
            SiteConfiguration.WriteSiteInfoToDb(CurrentSession.CurrentSite.Site);
            CurrentSession.CurrentSite = null;
            try
            {
                Program.LoadSystemData();
                var form = new ContainerForm();
                form.Show();
                var bar = Ctl<ExplorerBar>(form, "ebLeft");
                // Before any site is opened, only the site list group of the explorer bar is
                // visible.
                Assert.Equal(new[] { "SITE_LIST" }, bar.Groups.Values.Where(g => g.Visible).Select(g => g.Key));
                // The caption is the English dictionary's text for id 1021, taken from the same
                // file: Substring(5) drops the five characters "1021" plus its tab.
                Assert.Equal(File.ReadAllLines(Path.Combine(Output, files[0])).First(l => l.StartsWith("1021\t")).Substring(5),
                    bar.Groups["SITE_LIST"].Text);
                Assert.True(SitesListForm.Instance.Visible && SitesListForm.Instance.Parent != null);

                // Opened from the list: the configurator's password is refused to a user.
                Ctl<RichGrid>(SitesListForm.Instance, "rgGrid").SelectRowByColumnValue("Filename", "Site");
                // Builds a login step for a given password. It waits while an earlier box is still
                // open, so it never types into a dialog hidden behind that box.
                Func<string, Func<bool>> login = password => () =>
                {
                    var f = Open<LoginForm>();
                    if (f == null || Box() != null) return false;
                    Ctl<ComboBox>(f, "cboLoginType").SelectedValue = AccessType.User;
                    Ctl<TextBox>(f, "txtPassword").Text = password;
                    return Click(f, "btnOk");
                };
                // Four steps: Open, the first login attempt, OK on the refusal box, then the
                // second attempt with the User2 password. That attempt leaves GrantLevel.User2 as
                // the session's level.
                Run(() => Click(SitesListForm.Instance, "btnOpen"), login("secret"), () => Click(Box(), "OK"), login("user2"));
                Assert.Equal(GrantLevel.User2, CurrentSession.CurrentGrantLevel);
                Assert.Equal("Site", CurrentSession.CurrentSite.Site.SiteName);
                Assert.True(bar.Groups["CURRENT_SITE"].Visible);
                Assert.False(bar.Groups["CURRENT_CONTROLLER"].Visible);

                // Quitting asks first, then closes the site. The pages are shared by the tests, so
                // they are taken out of the window before it goes.
                Ctl<Panel>(form, "pnlBody").Controls.Clear();
                // Close is posted so that the question it asks runs outside this tick; OK answers
                // it, and the window is disposed.
                Run(() => { form.BeginInvoke((MethodInvoker)form.Close); return true; }, () => Click(Box(), "OK"));
                Assert.True(form.IsDisposed);
                // Quitting the window also cleared the session's site.
                Assert.Null(CurrentSession.CurrentSite);
            }
            finally
            {
                foreach (string file in placed) File.Delete(file);
            }
        }

        [Fact]
        public void NewSiteIsMadeFromTheTemplateWithItsNameAndPasswordAfterAnExistingNameIsRefused()
        {
            var list = SitesListForm.Instance;
            list.Show();
            // RefreshGrid lists the files of the redirected sites folder, which holds Site.mdb.
            list.RefreshGrid();
            Func<string, Func<bool>> fill = name => () =>
            {
                var f = Open<NewSiteForm>();
                if (f == null || Box() != null) return false;
                Ctl<TextBox>(f, "txtSiteName").Text = name;
                Ctl<TextBox>(f, "txtPassword1").Text = "secret";
                Ctl<TextBox>(f, "txtPassword2").Text = "secret";
                return Click(f, "btnOk");
            };
            // Marks the open site as having a logged user when the new site replaces it.
            CurrentSession.CurrentSite.HasUserLogged = true;
            // "Site" already exists, so the first fill is refused with a box. After OK, the second
            // fill creates "North Gate" and opens it.
            Run(() => Click(list, "btnNew"), fill("Site"), () => Click(Box(), "OK"), fill("North Gate"));

            // The new file takes the site's name inside the sites folder set in the constructor.
            Assert.True(File.Exists(Path.Combine(_folder, "North Gate.mdb")));
            Assert.Equal("North Gate", CurrentSession.CurrentSite.Site.SiteName);
            // Read back from the new file.
            Assert.Equal("secret", CurrentSession.CurrentSite.Site.ConfiguratorPwd);
            // The site open before was closed first: its user is logged out in it.
            DBConnection.DbName = Path.Combine(_folder, "Site.mdb");
            Assert.Equal(1, DBConnection.ExecScalarIntCommand("SELECT COUNT(*) FROM Events WHERE EventTypeId = " + (int)RalrefenEventType.HostUserLogOut));
        }

        [Fact]
        public void SiteUsersAreAddedOpenedDeletedAndAllDeleted()
        {
            var page = UsersListForm.Instance;
            page.Show();
            // New opens the edit dialog, SaveNewUser fills it and saves, and OK closes the
            // confirmation box.
            Run(() => Click(page, "btnNew"),
                SaveNewUser,
                () => Click(Box(), "OK"));
            // The only user in the list is selected, and Open makes it the session's current user.
            Ctl<Button>(page, "btnOpen").PerformClick();
            Assert.Equal("Ada", CurrentSession.CurrentUser.FirstName);

            // Delete asks first. After OK the current user is cleared and the list is empty.
            Run(() => Click(page, "btnDelete"), () => Click(Box(), "OK"));
            Assert.Null(CurrentSession.CurrentUser);
            Assert.Equal(0, CurrentSession.CurrentSite.UsersList.Rows.Count);

            // Two users in groups 12 and 3: Delete All must remove both, not only one group's, and
            // leave the grid without an active row.
            AddUser("Bob", 12, "");
            AddUser("Carl", 3, "");
            Run(() => Click(page, "btnDeleteAll"), () => Click(Box(), "OK"));
            Assert.Equal(0, CurrentSession.CurrentSite.UsersList.Rows.Count);
            Assert.False(Ctl<RichGrid>(page, "rgGrid").HasActiveRow);
        }

        /// <summary>
        /// A new user saved as it opens is in the current controller's group; a user whose group
        /// no controller has any more is shown, and saved, in the first active group, also after
        /// the groups are reloaded under the open page.
        /// </summary>
        [Fact]
        public void NewUserStartsInTheCurrentControllersGroupAndAnUnlistedGroupTakesTheFirstActiveOne()
        {
            // A second controller in group 3 gives two active groups, 12 and 3, and the event
            // makes the pages offer both.
            var other = new TcpIpController { ControllerName = "Back", Group = 3, Address = 2 };
            Assert.True(CurrentSession.CurrentSite.AddController(other));
            CurrentSession.OnControllerUpdatedOrDeleted(other);
            CurrentSession.CurrentController = _controller;
            var page = UsersListForm.Instance;
            page.Show();
            Run(() => Click(page, "btnNew"),
                SaveNewUser,
                () => Click(Box(), "OK"));
            // The user saved as it opened takes 12 from the current controller, not 3 from the one
            // added last.
            Assert.Equal(12, CurrentSession.CurrentSite.GetUser((int)CurrentSession.CurrentSite.UsersList.Rows[0]["ID"]).RalrefenGroups[1]);

            // Group 7 belongs to no controller. Saved unchanged through the detail page, the user
            // comes back with 3 as its first group, as the test expects.
            User user = AddUser("Old", 7, "");
            var detail = UserDetailForm.Instance;
            detail.Show();
            CurrentSession.CurrentUser = CurrentSession.CurrentSite.GetUser(user.Id);
            Run(() => Click(detail, "btnSave"), () => Click(Box(), "OK"));
            Assert.Equal(3, CurrentSession.CurrentSite.GetUser(user.Id).RalrefenGroups[1]);

            // The groups reloaded under the open page, as a saved controller reloads them.
            _controller.Group = 5;
            SiteConfiguration.WriteControllerConfigToDb(_controller);
            CurrentSession.OnControllerUpdatedOrDeleted(_controller);
            Ctl<TextBox>(detail, "txtFirstName").Text = "New";
            Run(() => Click(detail, "btnSave"), () => Click(Box(), "OK"));
            Assert.Equal("New", CurrentSession.CurrentSite.GetUser(user.Id).FirstName);
        }

        /// <summary>
        /// Without a controller the site has no group: New, the batch's Add and the detail's
        /// Update say so and write nothing.
        /// </summary>
        [Fact]
        public void WithoutAControllerGroupNoUserIsSaved()
        {
            User user = AddUser("Old", 12, "");
            var list = ControllersListForm.Instance;
            list.Show();
            Assert.True(Ctl<RichGrid>(list, "rgGrid").SelectRowByColumnValue("DeviceName", "Gate"));
            // Deleting the controller shows two boxes after the click, so two OK steps answer
            // them.
            Run(() => Click(list, "btnDelete"), () => Click(Box(), "OK"), () => Click(Box(), "OK"));
            Assert.Empty(CurrentSession.CurrentSite.Site.Controllers);
            var said = new List<string>();
            // Waits for a box, records its text, then closes it; the texts are compared once all
            // three attempts are done.
            Func<bool> ok = () => { if (Box() == null) return false; said.Add(Said()); return Click(Box(), "OK"); };

            var page = UsersListForm.Instance;
            page.Show();
            // After the refusal box the edit dialog stays open and is closed with its own Close
            // button.
            Run(() => Click(page, "btnNew"),
                SaveNewUser,
                ok, () => Click(Open<UserEditForm>(), "btnClose"));

            var batch = UserUtilsForm.Instance;
            batch.Show();
            // The range 012-00100 to 012-00104, five codes, would add users if a group were
            // available.
            Ctl<MaskedTextBox>(batch, "txtTransmittersStartCodePrefix").Text = "012";
            Ctl<MaskedTextBox>(batch, "txtTransmittersStartCodeSuffix").Text = "00100";
            Ctl<MaskedTextBox>(batch, "txtTransmittersEndCodeSuffix").Text = "00104";
            Run(() => Click(batch, "btnAddTransmitters"), ok);

            var detail = UserDetailForm.Instance;
            detail.Show();
            CurrentSession.CurrentUser = CurrentSession.CurrentSite.GetUser(user.Id);
            Ctl<TextBox>(detail, "txtFirstName").Text = "New";
            Run(() => Click(detail, "btnSave"), ok);

            // New, the batch Add and the detail save each showed the same no-controller text, once
            // each.
            Assert.Equal(Enumerable.Repeat(DictionaryHelper.GetString(DictionaryConstants.NO_CONTROLLER_SELECTED), 3), said);
            Assert.Equal(1, CurrentSession.CurrentSite.UsersList.Rows.Count);
            Assert.Equal("Old", CurrentSession.CurrentSite.GetUser(user.Id).FirstName);
        }

        [Fact]
        public void ControllerUsersListsTheUsersOfTheCurrentControllersGroupAndOpensOne()
        {
            AddUser("In", 12, "");
            AddUser("Out", 3, "");
            CurrentSession.CurrentController = _controller;
            var page = ControllerUsersForm.Instance;
            page.Show();
            var grid = Ctl<RichGrid>(page, "rgGrid");
            // The grid holds only group 12's users, so the group 3 user cannot be selected.
            Assert.False(grid.SelectRowByColumnValue("FirstName", "Out"));
            Assert.True(grid.SelectRowByColumnValue("FirstName", "In"));
            Ctl<Button>(page, "btnOpen").PerformClick();
            Assert.Equal("In", CurrentSession.CurrentUser.FirstName);

            var other = new TcpIpController { ControllerName = "Back", Group = 3, Address = 2 };
            Assert.True(CurrentSession.CurrentSite.AddController(other));
            // Making the group 3 controller current reloads the grid with that group's user.
            CurrentSession.CurrentController = other;
            Assert.True(grid.SelectRowByColumnValue("FirstName", "Out"));
            // Saved with a new group, as the configuration does, the same controller lists its users.
            other.Group = 12;
            // The group is changed on the object only, not written to the database; raising the
            // event is enough for the page to list group 12 again.
            CurrentSession.OnControllerUpdatedOrDeleted(other);
            Assert.True(grid.SelectRowByColumnValue("FirstName", "In"));
        }

        /// <summary>
        /// A closed site chosen in the sites list is compacted: its file shrinks and keeps its rows.
        /// </summary>
        [Fact]
        public void SiteIsCompactedFromTheSitesList()
        {
            string path = Path.Combine(_folder, "Site.mdb");
            // A hundred events with 250-character details grow the file. Deleting all but ID 1
            // leaves room to shrink while one row stays for the count.
            for (int i = 0; i < 100; i++)
            {
                SiteConfiguration.WriteRalrefenEventToDb(new RalrefenEvent(DateTime.Today) { Details = new string('x', 250) });
            }
            DBConnection.ExecCommand("DELETE FROM Events WHERE ID > 1");
            // The site is closed and its connections freed before the size is measured and the
            // file compacted.
            CurrentSession.CurrentSite = null;
            SiteConfiguration.FreeAllConnections(true);
            long size = new FileInfo(path).Length;

            var list = SitesListForm.Instance;
            list.Show();
            list.RefreshGrid();
            Ctl<RichGrid>(list, "rgGrid").SelectRowByColumnValue("Filename", "Site");
            Run(() => Click(list, "btnCompact"), () => Click(Box(), "OK"));
            Assert.True(new FileInfo(path).Length < size);
            // After compaction the file is opened directly to show that the remaining row
            // survived.
            DBConnection.DbName = path;
            Assert.Equal(1, DBConnection.ExecScalarIntCommand("SELECT COUNT(*) FROM Events"));
        }

        [Fact]
        public void SiteDetailsAreSavedCopiedAndRestoredAndTheSiteDeleted()
        {
            var page = SiteInfoForm.Instance;
            page.Show();
            // Both password boxes get the same text, so the update takes it.
            Ctl<TextBox>(page, "txtPassword1").Text = Ctl<TextBox>(page, "txtPassword2").Text = "secret";
            var description = Ctl<TextBox>(page, "txtDescription");
            description.Text = "North door";
            Run(() => Click(page, "btnUpdate"), () => Click(Box(), "OK"));
            // An earlier save is kept when the one before it was removed.
            string earlier = Path.Combine(UIUtils.SitesCopiesFolder, "Site.sav.2");
            // With no copy 1 on disk, the new copy must skip past number 2 and become Site.sav.3,
            // the one selected below.
            File.WriteAllText(earlier, "earlier");
            Ctl<Button>(page, "btnSaveCopy").PerformClick();
            Assert.Equal("earlier", File.ReadAllText(earlier));
            // The description changes after the copy was taken, so restoring copy 3 must bring
            // back "North door".
            description.Text = "Changed";
            Run(() => Click(page, "btnUpdate"), () => Click(Box(), "OK"));

            Assert.True(Ctl<RichGrid>(page, "rgGrid").SelectRowByColumnValue("Filename", "Site.sav.3"));
            // Restore asks and then reports, hence two OK steps. Both the session's site and the
            // page's text box show the restored value.
            Run(() => Click(page, "btnRestoreCopy"), () => Click(Box(), "OK"), () => Click(Box(), "OK"));
            Assert.Equal("North door", CurrentSession.CurrentSite.Site.Description);
            Assert.Equal("North door", description.Text);

            // Delete removes the open site's file and clears the session's site.
            Run(() => Click(page, "btnDelete"), () => Click(Box(), "OK"));
            Assert.Null(CurrentSession.CurrentSite);
            Assert.False(File.Exists(Path.Combine(_folder, "Site.mdb")));
        }

        [Fact]
        public void BatchAddsAUserForEachTransmitterCodeOfARangeAndAnAbortStopsIt()
        {
            var form = UserUtilsForm.Instance;
            form.Show();
            // Group 12 is chosen so that the count below, which is restricted to group 12, sees
            // these users.
            Ctl<ComboBox>(form, "cboGroup1").SelectedValue = 12;
            Ctl<MaskedTextBox>(form, "txtTransmittersStartCodePrefix").Text = "012";
            Ctl<MaskedTextBox>(form, "txtTransmittersStartCodeSuffix").Text = "00100";
            Ctl<MaskedTextBox>(form, "txtTransmittersEndCodeSuffix").Text = "00104";
            Func<bool> ok = () => Click(Box(), "OK");
            Run(() => Click(form, "btnAddTransmitters"), ok, ok);
            // Counts the transmitters of users who belong to group 12.
            Func<int> added = () => DBConnection.ExecScalarIntCommand("SELECT COUNT(*) FROM UserTransmitters WHERE UserID IN (SELECT UserID FROM UserGroups WHERE RalrefenGroup = 12)");
            Assert.Equal(5, added());
            // The end of the range is included: 00104 is stored once, as "012-00104".
            Assert.Equal(1, DBConnection.ExecScalarIntCommand("SELECT COUNT(*) FROM UserTransmitters WHERE TransmitterCode = '012-00104'"));

            Ctl<MaskedTextBox>(form, "txtTransmittersStartCodeSuffix").Text = "01000";
            Ctl<MaskedTextBox>(form, "txtTransmittersEndCodeSuffix").Text = "03999";
            // The second range, 01000 to 03999, holds 3000 codes, and Abort is clicked after the
            // first box. The upper bound 3004 = 5 + 2999 means at least one of the 3000 codes was
            // not added.
            Run(() => Click(form, "btnAddTransmitters"), ok, () => Click(form, "btnAbort"), ok);
            Assert.InRange(added(), 5, 3004);
        }

        /// <summary>
        /// A Wiegand batch with an empty start or end code asks for it and adds nothing.
        /// </summary>
        [Fact]
        public void WiegandBatchWithAnEmptyCodeAsksForIt()
        {
            var form = UserUtilsForm.Instance;
            form.Show();
            var said = new List<string>();
            Func<bool> ok = () => { if (Box() == null) return false; said.Add(Said()); return Click(Box(), "OK"); };
            // The click is made twice: first with both codes empty, then with only the start code
            // set. The two boxes are expected to show dictionary texts 1250 and 1251, in that
            // order.
            Ctl<UcWiegandCard>(form, "ucWiegandStartCode").Code = "";
            Ctl<UcWiegandCard>(form, "ucWiegandEndCode").Code = "";
            Run(() => Click(form, "btnAddWiegands"), ok);
            Ctl<UcWiegandCard>(form, "ucWiegandStartCode").Code = "00000100";
            Run(() => Click(form, "btnAddWiegands"), ok);
            Assert.Equal(new[] { DictionaryHelper.GetString(1250), DictionaryHelper.GetString(1251) }, said);
            Assert.Equal(0, CurrentSession.CurrentSite.UsersList.Rows.Count);
        }

        [Fact]
        public void SiteEventsListTodaysEventsARefreshAddsNewOnesAndDeleteEmptiesTheLog()
        {
            // One host event today, ID 1, and one yesterday, ID 2; the page lists only today's.
            EventLogger.LogHostEvent(RalrefenEventType.HostUserLogOut, DateTime.Now);
            EventLogger.LogHostEvent(RalrefenEventType.HostUserLogOut, DateTime.Now.AddDays(-1));
            // Opened again, as the program opens a site, so that the list is read now.
            CurrentSession.CurrentSite = new SitePresenter(Path.Combine(_folder, "Site.mdb"));
            var page = SiteEventsViewerForm.Instance;
            page.Show();
            var grid = Ctl<RichGrid>(page, "rgGrid");
            Assert.True(grid.SelectRowByColumnValue("ID", "1"));
            Assert.False(grid.SelectRowByColumnValue("ID", "2"));

            // ID 3 is logged after the page has loaded, so it appears only once Refresh is
            // clicked.
            EventLogger.LogHostEvent(RalrefenEventType.Quit, DateTime.Now);
            Assert.False(grid.SelectRowByColumnValue("ID", "3"));
            Ctl<Button>(page, "btnRefreshList").PerformClick();
            Assert.True(grid.SelectRowByColumnValue("ID", "3"));

            // Delete asks and then reports. Afterwards the Events table is empty, older rows
            // included, not just those shown.
            Run(() => Click(page, "btnDelete"), () => Click(Box(), "OK"), () => Click(Box(), "OK"));
            Assert.False(grid.SelectRowByColumnValue("ID", "1"));
            Assert.Equal(0, DBConnection.ExecScalarIntCommand("SELECT COUNT(*) FROM Events"));
        }

        [Fact]
        public void EventsReportFiltersByDateRangeAndSource()
        {
            // A host Quit event now and a controller Wiegand event three days ago; the expected
            // lists show them as source ids 0 and 1.
            EventLogger.LogHostEvent(RalrefenEventType.Quit, DateTime.Now);
            EventLogger.LogEvent(new RalrefenEvent(DateTime.Now.AddDays(-3))
                { EventType = RalrefenEventType.Wiegand, SourceType = RalrefenEventSource.Controller, SourceDeviceCode = "00786532", SourceDeviceId = _controller.Id });
            var viewer = SiteEventsViewerForm.Instance;
            viewer.Show();
            var sources = new List<string>();
            Run(() => Click(viewer, "btnReport"), () =>
            {
                var f = Open<SiteEventsReportForm>();
                if (f == null) return false;
                // Three filters on the open report: today with all events, last week with all
                // events, and last week with access control only.
                foreach (var filter in new[] { Tuple.Create(DateRangeSelection.Today, RalrefenEventTypeSelection.All),
                    Tuple.Create(DateRangeSelection.LastWeek, RalrefenEventTypeSelection.All),
                    Tuple.Create(DateRangeSelection.LastWeek, RalrefenEventTypeSelection.AccessControl) })
                {
                    Ctl<ComboBox>(f, "cboDateRangeType").SelectedValue = filter.Item1;
                    Ctl<ComboBox>(f, "cboEventsType").SelectedValue = filter.Item2;
                    Ctl<Button>(f, "btnReport").PerformClick();
                    // Each filter records the SourceTypeId values of the grid rows, joined by
                    // commas.
                    sources.Add(string.Join(",", ((DataTable)Ctl<RichGrid>(f, "rgGrid").DataSource).Rows.Cast<DataRow>().Select(r => r["SourceTypeId"])));
                }
                f.Close();
                return true;
            });
            // Today finds only the host event, last week finds both, and the access-control filter
            // finds only the Wiegand event.
            Assert.Equal(new[] { "0", "0,1", "1" }, sources);
        }

        /// <summary>
        /// Starts the controller stand-in and points the test's controller at it.
        /// </summary>
        private Process StartDevice()
        {
            // The device runs under mono with a port argument of 0, the same password as the
            // controller, and a version string that is later checked on the page.
            var device = Process.Start(new ProcessStartInfo("mono", "\"" + Path.Combine(Output, "ControllerDevice.exe") + "\" --port 0 --password 0123456789 --version \"SZ 1.2\"")
                { UseShellExecute = false, RedirectStandardOutput = true });
            _controller.IpAddress = "127.0.0.1";
            // ReadLine blocks until the device prints its first line; the text after that line's
            // first colon is taken as its port.
            _controller.TcpPort = int.Parse(device.StandardOutput.ReadLine().Split(':')[1]);
            _controller.Password = "0123456789";
            _controller.PassCode = "12345";
            return device;
        }

        /// <summary>
        /// True once the connection page's newest row is the command completed; its outcome is
        /// added to the list.
        /// </summary>
        private static Func<bool> Completed(ControllerConnectForm page, DeviceCommand command, List<int> outcomes)
        {
            // The rows are fetched once: the grid's DataSource is a BindingSource over a
            // DataTable, and row 0 is taken as the newest command.
            var rows = ((DataTable)((BindingSource)Ctl<RichGrid>(page, "rgGrid").DataSource).DataSource).Rows;
            return () =>
            {
                // False until the newest row has this command with Completed status.
                // Convert.ToInt32 accepts whichever integer type the columns hold; the outcome is
                // then added once, since Run stops calling the step when it returns true.
                if (rows.Count == 0 || (int)command != Convert.ToInt32(rows[0]["Command"])
                    || (int)DeviceCommandStatus.Completed != Convert.ToInt32(rows[0]["Status"])) return false;
                outcomes.Add(Convert.ToInt32(rows[0]["Outcome"]));
                return true;
            };
        }

        /// <summary>
        /// Saved as a Master on its configuration page, the controller is followed by the
        /// connection page, which logs in, reads the version and counts and shows the
        /// controller's own connection data.
        /// </summary>
        [Fact]
        public void ControllerSavedAsAMasterIsLoggedIntoFromTheConnectionPage()
        {
            var connect = ControllerConnectForm.Instance;
            var config = ControllerConfigForm.Instance;
            var outcomes = new List<int>();
            var device = StartDevice();
            try
            {
                _controller.Location = "Lobby";
                connect.Show();
                config.Show();
                // The controller is made current inside the first step, on the forms' thread, and
                // its type is chosen before Save. Login is then clicked twice: to connect, then,
                // after the count completes, to disconnect, which IsConnected confirms.
                Run(() =>
                    {
                        CurrentSession.CurrentController = _controller;
                        Ctl<ComboBox>(config, "cboControllerType").SelectedValue = ControllerType.CloneController;
                        return Click(config, "btnSave");
                    },
                    () => Click(Box(), "OK"), () => Click(connect, "btnLogin"),
                    Completed(connect, DeviceCommand.GetNumberOfFreeTransmitters, outcomes),
                    () => Click(connect, "btnLogin"), () => !CurrentSession.CurrentController.IsConnected);
            }
            finally
            {
                // The device process is killed in finally, so it ends even when Run fails.
                device.Kill();
            }
            Assert.Equal(ControllerType.CloneController, CurrentSession.CurrentController.ControllerType);
            // One outcome, since only GetNumberOfFreeTransmitters was waited for.
            Assert.Equal(new[] { (int)DeviceCommandOutcome.Success }, outcomes);
            Assert.Contains("127.0.0.1:" + _controller.TcpPort, Ctl<Label>(connect, "lblConnectionData").Text);
        }

        /// <summary>
        /// Against the controller stand-in, as a user drives the connection page: log in, test the
        /// display, set the clock, write the configuration and read it back into the site, write the
        /// group's users and merge them back once deleted from the site, start and stop real-time
        /// events, log out.
        /// </summary>
        [Fact]
        public void ControllerIsLoggedIntoTestedReadIntoTheSiteAndPolledInRealTime()
        {
            var page = ControllerConnectForm.Instance;
            var outcomes = new List<int>();
            Task<string> output;
            var device = StartDevice();
            try
            {
                // The device's remaining output is collected in the background. The read finishes
                // when the process is killed, and the result is checked for the display text
                // afterwards.
                output = device.StandardOutput.ReadToEndAsync();
                // A group 12 user with a card, later written to the device and merged back from
                // it.
                AddUser("Ada", 12, "00786532");
                page.Show();
                Func<DeviceCommand, Func<bool>> completed = command => Completed(page, command, outcomes);
                Func<string, Func<bool>> click = button => () => Click(page, button);
                // Chosen on the forms' thread, as in the program, where its connection changes are posted.
                Run(() => { CurrentSession.CurrentController = _controller; return Click(page, "btnLogin"); },
                    completed(DeviceCommand.GetNumberOfFreeTransmitters),
                    click("btnTestRalrefenLcd"), completed(DeviceCommand.Test),
                    click("btnSetRalrefenTime"), completed(DeviceCommand.SetDateTime),
                    click("btnDownloadConfig"), completed(DeviceCommand.WriteConfiguration),
                    () => { _controller.PassCode = "54321"; SiteConfiguration.WriteControllerConfigToDb(_controller); return true; },
                    click("btnUploadConfig"), completed(DeviceCommand.ReadConfiguration),
                    click("btnDownloadUsers"), completed(DeviceCommand.WriteUsers),
                    () => CurrentSession.CurrentSite.DeleteAllUsers(),
                    click("btnUploadUsers"), () => Click(Open<MergeRalrefenUsersForm>(), "btnMerge"),
                    () => Click(Box(), "OK"), () => Click(Open<MergeRalrefenUsersForm>(), "btnClose"),
                    click("btnStartStopRealTime"), () => Click(Open<RealTimeRefreshRateForm>(), "btnOk"),
                    () => CurrentSession.RealTimeEvents && _controller.CanClose(),
                    click("btnStartStopRealTime"), () => !CurrentSession.RealTimeEvents && _controller.CanClose(),
                    click("btnLogin"), () => !_controller.IsConnected);
            }
            finally
            {
                device.Kill();
            }
            // Six outcomes, one per command waited for: free transmitters, test, set time, write
            // configuration, read configuration and write users.
            Assert.Equal(Enumerable.Repeat((int)DeviceCommandOutcome.Success, 6), outcomes);
            Assert.Contains("SZ 1.2", Ctl<Label>(page, "lblConnectionData").Text);
            // The device printed what the display test sent it.
            Assert.Contains("LCD [Hello!", output.Result);
            Assert.Equal("12345", SiteConfiguration.GetController(_controller.Id).PassCode);
            Assert.NotNull(SiteConfiguration.GetUserByWiegandCode("00786532"));
        }

        /// <summary>
        /// In Notation a card shows "PPP-SSSSS" and what is typed so is stored as the decimal
        /// code; a partial code is refused.
        /// </summary>
        [Fact]
        public void UserDetailWiegandCardsShowAndTakeTheSessionFormat()
        {
            CurrentSession.WiegandFormat = WiegandCodeFormat.Notation;
            try
            {
                User user = AddUser("Ada", 12, "00786532");
                var page = UserDetailForm.Instance;
                page.Show();
                // The cards are on the second tab, which is selected before the user is loaded.
                Ctl<TabControl>(page, "tabControl1").SelectedIndex = 1;
                CurrentSession.CurrentUser = CurrentSession.CurrentSite.GetUser(user.Id);
                var card1 = Ctl<UcWiegandCard>(page, "ucWiegandCard1");
                var card2 = Ctl<UcWiegandCard>(page, "ucWiegandCard2");
                // Card 1 was stored as 00786532 and shows as 012-00100. The expected pairs fit
                // prefix × 65536 + suffix: 12 × 65536 + 100 = 786532.
                Assert.Equal("012-00100", Ctl<MaskedTextBox>(card1, "txtNotationCode").Text);

                var typed = Ctl<MaskedTextBox>(card2, "txtNotationCode");
                typed.Focus();
                // "001-0" fills only part of the mask, so the save leaves card 2 empty.
                typed.Text = "001-0";
                Run(() => Click(page, "btnSave"), () => Click(Box(), "OK"));
                Assert.Equal("", CurrentSession.CurrentSite.GetUser(user.Id).Wiegands[2].Code);

                typed.Focus();
                typed.Text = "001-00001";
                Run(() => Click(page, "btnSave"), () => Click(Box(), "OK"));
                // 1 × 65536 + 1 = 65537, stored padded to eight digits.
                Assert.Equal("00065537", CurrentSession.CurrentSite.GetUser(user.Id).Wiegands[2].Code);
            }
            finally
            {
                CurrentSession.WiegandFormat = WiegandCodeFormat.Decimal;
            }
        }

        [Fact]
        public void ChosenLanguageRelocalizesThePagesAndIsKeptAndAboutNamesTheProduct()
        {
            string path = DictionaryHelper.GetDictionaryFilePathFromName("J20Language");
            // A dictionary with one record that maps the EDIT id to "Modifica"; the list page's
            // Open button is expected to take that text.
            File.WriteAllText(path, DictionaryConstants.EDIT + "\tModifica\r\n");
            var page = UsersListForm.Instance;
            page.Show();
            try
            {
                // ChooseNewLanguage is posted, so its modal dialog runs outside the tick; the next
                // step picks the new file by name and confirms.
                Run(() => { page.BeginInvoke((MethodInvoker)UIUtils.ChooseNewLanguage); return true; },
                    () =>
                    {
                        var f = Open<ChangeLanguageForm>();
                        if (f == null) return false;
                        Ctl<ComboBox>(f, "cboLanguage").SelectedItem = "J20Language";
                        return Click(f, "btnOk");
                    });
                Assert.Equal("Modifica", Ctl<Button>(page, "btnOpen").Text);
                // The choice is written to the settings, which is why finally restores English and
                // saves it for later tests and runs.
                Assert.Equal("J20Language", Settings.Default.CurrentLanguage);
            }
            finally
            {
                File.Delete(path);
                Settings.Default.CurrentLanguage = "English";
                Settings.Default.Save();
            }

            // The About box is created fresh and disposed by using, unlike the shared singleton
            // pages.
            using (var about = new AboutForm())
            {
                about.Show();
                Assert.Equal("Site Manager", Ctl<Label>(about, "lblProduct").Text);
            }
        }
    }
}
