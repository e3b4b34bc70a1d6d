using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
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
    /// The site and user screens on a copy of the built site template holding one controller of
    /// group 12, opened as the program opens a site. Modal dialogs are driven step by step.
    /// </summary>
    [Collection("Database")]
    public class ScreensSiteTests : IDisposable
    {
        private static readonly string Output = AppDomain.CurrentDomain.BaseDirectory;
        private readonly string _folder = Path.Combine(Path.GetTempPath(), "sm-site-" + Guid.NewGuid().ToString("N"));
        private readonly Controller _controller = new TcpIpController { ControllerName = "Gate", Group = 12, Address = 1 };

        /// <summary>
        /// The program finds its sites and template from its own files; under the test host they
        /// are the test folder and the built template.
        /// </summary>
        private static void SetFolders(string sites)
        {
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
            Assert.True(CurrentSession.CurrentSite.AddController(_controller));
            // As a new controller does, so that its group can be chosen.
            CurrentSession.OnControllerUpdatedOrDeleted(_controller);
        }

        public void Dispose()
        {
            CurrentSession.CurrentSite = null;
            SiteConfiguration.FreeAllConnections(true);
            SetFolders(Output);
            Directory.Delete(_folder, true);
        }

        private static T Ctl<T>(Control root, string name) where T : Control
        {
            return (T)root.Controls.Find(name, true).Single();
        }

        private static T Open<T>() where T : Form
        {
            return Application.OpenForms.OfType<T>().FirstOrDefault();
        }

        /// <summary>The open message box (Mono's own form), or null.</summary>
        private static Form Box()
        {
            return Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.GetType().Name == "MessageBoxForm");
        }

        /// <summary>
        /// Clicks a button by name or text once the form is there. The click is posted, so a modal
        /// box it opens does not hold up the step timer.
        /// </summary>
        private static bool Click(Form form, string button)
        {
            if (form == null) return false;
            Button b = form.Controls.Find(button, true).OfType<Button>().FirstOrDefault()
                ?? form.Controls.Cast<Control>().OfType<Button>().First(c => c.Text == button);
            form.BeginInvoke((MethodInvoker)b.PerformClick);
            return true;
        }

        /// <summary>
        /// Runs each step on a timer until it returns true, then the next, and waits for the
        /// dialogs to close; modal loops keep the timer ticking. Past the time limit the open
        /// dialogs are closed.
        /// </summary>
        private static void Run(params Func<bool>[] steps)
        {
            int next = 0;
            DateTime end = DateTime.Now.AddSeconds(30);
            var timer = new Timer { Interval = 50 };
            timer.Tick += (s, e) =>
            {
                if (next < steps.Length && steps[next]()) next++;
                if (DateTime.Now > end) foreach (Form f in Application.OpenForms.Cast<Form>().Where(f => f.Modal).ToList()) f.Close();
            };
            timer.Start();
            while ((next < steps.Length || Application.OpenForms.Cast<Form>().Any(f => f.Modal)) && DateTime.Now < end.AddSeconds(5))
            {
                Application.DoEvents();
                Thread.Sleep(10);
            }
            timer.Dispose();
            Assert.Equal(steps.Length, next);
        }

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
        public void MainWindowOpensOnTheSitesListInTheChosenLanguageAndShowsTheSiteGroupsOnceASiteOpens()
        {
            // The run-time files the build puts beside the program, put beside the test host.
            string[] files = { Path.Combine("DICTIONARIES", "English.dict"), Path.Combine("APPDATA", "Sm.mdb") };
            string[] placed = files.Select(f => Path.Combine(Application.StartupPath, f)).Where(f => !File.Exists(f)).ToArray();
            foreach (string file in files)
            {
                string target = Path.Combine(Application.StartupPath, file);
                Directory.CreateDirectory(Path.GetDirectoryName(target));
                if (!File.Exists(target)) File.Copy(Path.Combine(Output, file), target);
            }
            SitePresenter site = CurrentSession.CurrentSite;
            CurrentSession.CurrentSite = null;
            try
            {
                Program.LoadSystemData();
                var form = new ContainerForm();
                form.Show();
                var bar = Ctl<ExplorerBar>(form, "ebLeft");
                Assert.Equal(new[] { "SITE_LIST" }, bar.Groups.Values.Where(g => g.Visible).Select(g => g.Key));
                Assert.Equal(File.ReadAllLines(Path.Combine(Output, files[0])).First(l => l.StartsWith("1021\t")).Substring(5),
                    bar.Groups["SITE_LIST"].Text);
                Assert.True(SitesListForm.Instance.Visible && SitesListForm.Instance.Parent != null);

                CurrentSession.CurrentSite = site;
                Assert.True(bar.Groups["CURRENT_SITE"].Visible);
                Assert.False(bar.Groups["CURRENT_CONTROLLER"].Visible);

                // Quitting asks first, then closes the site. The pages are shared by the tests, so
                // they are taken out of the window before it goes.
                Ctl<Panel>(form, "pnlBody").Controls.Clear();
                Run(() => { form.BeginInvoke((MethodInvoker)form.Close); return true; }, () => Click(Box(), "OK"));
                Assert.True(form.IsDisposed);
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
            Run(() => Click(list, "btnNew"), fill("Site"), () => Click(Box(), "OK"), fill("North Gate"));

            Assert.True(File.Exists(Path.Combine(_folder, "North Gate.mdb")));
            Assert.Equal("North Gate", CurrentSession.CurrentSite.Site.SiteName);
            // Read back from the new file.
            Assert.Equal("secret", CurrentSession.CurrentSite.Site.ConfiguratorPwd);
        }

        [Fact]
        public void SiteUsersAreAddedOpenedDeletedAndAllDeleted()
        {
            var page = UsersListForm.Instance;
            page.Show();
            Run(() => Click(page, "btnNew"),
                () =>
                {
                    var f = Open<UserEditForm>();
                    if (f == null) return false;
                    Ctl<TextBox>(f, "txtFirstName").Text = "Ada";
                    Ctl<TextBox>(f, "txtLastName").Text = "Lovelace";
                    Ctl<ComboBox>(f, "cboGroup1").SelectedValue = 12;
                    return Click(f, "btnSave");
                },
                () => Click(Box(), "OK"));
            Ctl<Button>(page, "btnOpen").PerformClick();
            Assert.Equal("Ada", CurrentSession.CurrentUser.FirstName);

            Run(() => Click(page, "btnDelete"), () => Click(Box(), "OK"));
            Assert.Null(CurrentSession.CurrentUser);
            Assert.Equal(0, CurrentSession.CurrentSite.UsersList.Rows.Count);

            AddUser("Bob", 12, "");
            AddUser("Carl", 3, "");
            Run(() => Click(page, "btnDeleteAll"), () => Click(Box(), "OK"));
            Assert.Equal(0, CurrentSession.CurrentSite.UsersList.Rows.Count);
            Assert.False(Ctl<RichGrid>(page, "rgGrid").HasActiveRow);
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
            Assert.False(grid.SelectRowByColumnValue("FirstName", "Out"));
            Assert.True(grid.SelectRowByColumnValue("FirstName", "In"));
            Ctl<Button>(page, "btnOpen").PerformClick();
            Assert.Equal("In", CurrentSession.CurrentUser.FirstName);

            var other = new TcpIpController { ControllerName = "Back", Group = 3, Address = 2 };
            Assert.True(CurrentSession.CurrentSite.AddController(other));
            CurrentSession.CurrentController = other;
            Assert.True(grid.SelectRowByColumnValue("FirstName", "Out"));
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
                Ctl<TabControl>(page, "tabControl1").SelectedIndex = 1;
                CurrentSession.CurrentUser = CurrentSession.CurrentSite.GetUser(user.Id);
                var card1 = Ctl<UcWiegandCard>(page, "ucWiegandCard1");
                var card2 = Ctl<UcWiegandCard>(page, "ucWiegandCard2");
                Assert.Equal("012-00100", Ctl<MaskedTextBox>(card1, "txtNotationCode").Text);

                var typed = Ctl<MaskedTextBox>(card2, "txtNotationCode");
                typed.Focus();
                typed.Text = "001-0";
                Run(() => Click(page, "btnSave"), () => Click(Box(), "OK"));
                Assert.Equal("", CurrentSession.CurrentSite.GetUser(user.Id).Wiegands[2].Code);

                typed.Focus();
                typed.Text = "001-00001";
                Run(() => Click(page, "btnSave"), () => Click(Box(), "OK"));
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
            File.WriteAllText(path, DictionaryConstants.EDIT + "\tModifica\r\n");
            var page = UsersListForm.Instance;
            page.Show();
            try
            {
                Run(() => { page.BeginInvoke((MethodInvoker)UIUtils.ChooseNewLanguage); return true; },
                    () =>
                    {
                        var f = Open<ChangeLanguageForm>();
                        if (f == null) return false;
                        Ctl<ComboBox>(f, "cboLanguage").SelectedItem = "J20Language";
                        return Click(f, "btnOk");
                    });
                Assert.Equal("Modifica", Ctl<Button>(page, "btnOpen").Text);
                Assert.Equal("J20Language", Settings.Default.CurrentLanguage);
            }
            finally
            {
                File.Delete(path);
                Settings.Default.CurrentLanguage = "English";
                Settings.Default.Save();
            }

            using (var about = new AboutForm())
            {
                about.Show();
                Assert.Equal("Site Manager", Ctl<Label>(about, "lblProduct").Text);
            }
        }
    }
}
