using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using SelriZo;
using SelriZo.AccessPersistence;
using SelriZo.Common;
using Xunit;

namespace SiteManager.Tests
{
    /// <summary>
    /// The session is static state, so these tests run one at a time in their own collection.
    /// </summary>
    [Collection("Session")]
    public class SessionTests
    {
        private class TestController : Controller
        {
            public void Report(bool connected) { IsConnected = connected; }
        }

        private static string CopyTemplate(string name = "SessionTestSite")
        {
            string file = Path.Combine(Path.GetTempPath(), name + ".mdb");
            File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "TEMPLATE_SITE", "Default.mdb"), file, true);
            return file;
        }

        [Fact]
        public void ConnectionStateIsRelayedFromTheCurrentControllerOnly()
        {
            var first = new TestController();
            var second = new TestController();
            var seen = new List<bool>();
            EventHandler<EventArgs<bool>> handler = (s, e) => seen.Add(e.Value);
            CurrentSession.CurrentControllerConnectionStateChanged += handler;
            // Controllers are chosen within an open site, whose pages follow them.
            string file = CopyTemplate();
            try
            {
                CurrentSession.CurrentSite = new SitePresenter(file);
                CurrentSession.CurrentController = first;
                first.Report(true);
                CurrentSession.CurrentController = second;
                first.Report(false);
                second.Report(true);
                second.Report(false);
                Assert.Equal(new[] { true, true, false }, seen);
            }
            finally
            {
                CurrentSession.CurrentControllerConnectionStateChanged -= handler;
                CurrentSession.CurrentSite = null;
                SiteConfiguration.FreeAllConnections(true);
                File.Delete(file);
            }
        }

        /// <summary>
        /// Opening a site drops the controller and user of the one before, then announces the site
        /// with the groups of its controllers already loaded.
        /// </summary>
        [Fact]
        public void SiteChangeClearsControllerAndUserThenRaisesSiteChangedWithTheSiteGroups()
        {
            string before = CopyTemplate("SessionTestSiteBefore");
            string file = CopyTemplate();
            var events = new List<string>();
            EventHandler<EventArgs<Controller>> onController = (s, e) => events.Add("controller " + (e.Value == null));
            EventHandler<EventArgs<User>> onUser = (s, e) => events.Add("user " + (e.Value == null));
            EventHandler<EventArgs<SitePresenter>> onSite = (s, e) => events.Add("site " + string.Join(",",
                UiDataSources.RalrefenGroups.Rows.Cast<DataRow>().Select(r => r["ID"])));
            try
            {
                // The site before, with a controller of group 3 chosen and a user of that group open.
                var first = new SitePresenter(before);
                Assert.True(first.AddController(new Controller { ControllerName = "Door", Group = 3 }));
                CurrentSession.CurrentSite = first;
                var user = new User();
                user.RalrefenGroups[1] = 3;
                CurrentSession.CurrentController = new Controller();
                CurrentSession.CurrentUser = user;
                // As the sites list opens a site: the new one is read just before it becomes current.
                var site = new SitePresenter(file);
                Assert.True(site.AddController(new Controller { ControllerName = "Gate", Group = 7 }));
                CurrentSession.CurrentControllerChanged += onController;
                CurrentSession.CurrentUserChanged += onUser;
                CurrentSession.CurrentSiteChanged += onSite;

                CurrentSession.CurrentSite = site;

                Assert.Equal(new[] { "controller True", "user True", "site 0,7" }, events);
                Assert.Equal(new object[] { 7 }, UiDataSources.RalrefenActiveGroups.Rows.Cast<DataRow>().Select(r => r["ID"]).ToArray());
            }
            finally
            {
                CurrentSession.CurrentControllerChanged -= onController;
                CurrentSession.CurrentUserChanged -= onUser;
                CurrentSession.CurrentSiteChanged -= onSite;
                CurrentSession.CurrentSite = null;
                SiteConfiguration.FreeAllConnections(true);
                File.Delete(file);
                File.Delete(before);
            }
        }
    }
}
