/*
 * Each test runs the site database code against throwaway copies of the built database files, in a
 * folder of its own that Dispose deletes. The constructor starts a WinForms timer that records and
 * closes any modal box, so error boxes from DBConnection cannot hang a test. NewSite copies the
 * template and points DBConnection at the copy, and it has to run before SiteConfiguration calls
 * or Count. The tests then write through SiteConfiguration, count rows of the linked tables, and,
 * where no error is expected, check that no box appeared.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using SelriZo;
using SelriZo.AccessPersistence;
using SelriZo.Common;
using Xunit;

// The forms, the session and DBConnection's connection are shared static state, and a modal box
// disables every open form: the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace SiteManager.Tests
{
    /// <summary>
    /// Runs alone: DBConnection holds one static connection, and its message boxes, being modal,
    /// disable the forms of tests running beside them.
    /// </summary>
    [CollectionDefinition("Database", DisableParallelization = true)]
    public class DatabaseCollection
    {
    }

    /// <summary>
    /// The site and system databases through SiteConfiguration and DBConnection, on copies of the
    /// built TEMPLATE_SITE/Default.mdb and APPDATA/Sm.mdb.
    /// </summary>
    [Collection("Database")]
    public class DatabaseTests : IDisposable
    {
        /// <summary>
        /// The test assembly's base directory, under which Copy looks for the built TEMPLATE_SITE
        /// and APPDATA files.
        /// </summary>
        private static readonly string Output = AppDomain.CurrentDomain.BaseDirectory;
        /// <summary>
        /// xUnit builds a new instance for each test, so each test gets a fresh folder. The "N"
        /// format gives 32 hex digits with no dashes.
        /// </summary>
        private readonly string _folder = Path.Combine(Path.GetTempPath(), "sm-db-" + Guid.NewGuid().ToString("N"));
        /// <summary>
        /// Captions of the boxes the timer closed. An empty list means nothing was reported.
        /// </summary>
        private readonly List<string> _messages = new List<string>();
        /// <summary>
        /// A WinForms timer, firing every 100 ms on the thread that runs the message loop.
        /// </summary>
        private readonly Timer _closer = new Timer { Interval = 100 };

        public DatabaseTests()
        {
            Directory.CreateDirectory(_folder);
            // DBConnection reports errors in message boxes: record their captions and close them.
            // The timer ticks on this thread, in the box's message loop.
            _closer.Tick += (s, e) =>
            {
                // ToList takes a snapshot first, because closing a form changes
                // Application.OpenForms during the loop. InvokeRequired being false keeps to forms
                // owned by this thread, so Close is called on their own thread.
                foreach (Form box in Application.OpenForms.Cast<Form>().Where(f => f.Modal && !f.InvokeRequired).ToList())
                {
                    _messages.Add(box.Text);
                    // Closing the box ends its ShowDialog, and the database call that raised it
                    // goes on.
                    box.Close();
                }
            };
            // Started before any test body runs, so a box from the very first database call is
            // caught.
            _closer.Start();
        }

        public void Dispose()
        {
            _closer.Dispose();
            // Connections are freed before the folder is deleted, so no open connection still
            // holds one of its files.
            SiteConfiguration.FreeAllConnections(true);
            Directory.Delete(_folder, true);
        }

        /// <summary>
        /// File.Copy does not overwrite, so two copies within one test need different names.
        /// </summary>
        private string Copy(string builtFile, string name)
        {
            string path = Path.Combine(_folder, name);
            File.Copy(Path.Combine(Output, builtFile), path);
            return path;
        }

        private string NewSite(string name)
        {
            string path = Copy(Path.Combine("TEMPLATE_SITE", "Default.mdb"), name + ".mdb");
            DBConnection.DbName = path;
            return path;
        }

        /// <summary>
        /// The table name is pasted into the SQL, so only fixed names from the tests go here.
        /// </summary>
        private static int Count(string table)
        {
            return DBConnection.ExecScalarIntCommand("SELECT COUNT(*) FROM " + table);
        }

        [Fact]
        public void DeletedControllerTakesItsTimeProgramsAndRelaysAlong()
        {
            NewSite("Controllers");
            TcpIpController controller = new TcpIpController { ControllerName = "Gate", Address = 5 };
            Assert.Equal(DatabaseOpOutcome.Success, SiteConfiguration.WriteCompleteControllerToDb(controller));
            // One zone row for each period and subzone is written along with the controller.
            Assert.Equal(TimeSchedule.PERIODS_NUMBER * TimePeriod.SUBZONES_NUMBER, Count("TimePeriodZones"));

            Assert.Equal(DatabaseOpOutcome.Success, SiteConfiguration.DeleteControllerFromDb(controller.Id));
            // Counts are never negative, so the sum is zero only when all three tables are empty.
            Assert.Equal(0, Count("ControllerPeriods") + Count("TimePeriodZones") + Count("ControllerRelays"));
            Assert.Empty(_messages);
        }

        [Fact]
        public void UserWithItsDevicesIsFoundByCodeAndDeletedWithThem()
        {
            NewSite("Users");
            User user = new User { FirstName = "Ann", LastName = "Lee", Notes = "007" };
            user.RalrefenGroups[1] = 5;
            user.RalrefenGroups[2] = 3;
            user.Transmitters[1].Code = "012-00123";
            user.Transmitters[1].Type = TransmitterType.Personal;
            user.Transmitters[1].Buttons[2].Relay = 4;
            user.Transmitters[1].Buttons[2].RalrefenGroup = 3;
            user.Wiegands[1].Code = "00001234";
            user.Wiegands[1].RalrefenGroups[1] = 3;
            user.Wiegands[1].RalrefenGroups[2] = 3;
            user.Wiegands[2].Code = "00005678"; // as the forms save it: the groups stand on card 1
            Assert.Equal(DatabaseOpOutcome.Success, SiteConfiguration.WriteUserToDb(user));
            // A second write of the same user must also succeed. The code lists below show it adds
            // no extra devices.
            Assert.Equal(DatabaseOpOutcome.Success, SiteConfiguration.WriteUserToDb(user));

            User read = SiteConfiguration.GetUserByTransmitterCode("012-00123");
            // The groups are written as 5 then 3, but the assertion expects them read back as 3
            // then 5.
            Assert.Equal(new object[] { user.Id, "Lee", "007", 3, 5 },
                new object[] { read.Id, read.LastName, read.Notes, read.RalrefenGroups[1], read.RalrefenGroups[2] });
            Assert.Equal(TransmitterType.Personal, read.Transmitters[1].Type);
            Assert.Equal(new[] { 4, 3 }, new[] { read.Transmitters[1].Buttons[2].Relay, read.Transmitters[1].Buttons[2].RalrefenGroup });
            Assert.Equal("00001234", read.Wiegands[1].Code);
            // Card 1 was given group 3 twice, and the second slot reads back as 0.
            Assert.Equal(new[] { 3, 0 }, new[] { read.Wiegands[1].RalrefenGroups[1], read.Wiegands[1].RalrefenGroups[2] });
            Assert.Equal(user.Id, SiteConfiguration.GetUserByWiegandCode("00001234").Id);
            Assert.Null(SiteConfiguration.GetUserByWiegandCode("00009999"));
            // The code "00123" in family "012" lies between "00100" and "00200". For cards,
            // "00001234" is in range and "00005678" is not, so each count is 1.
            Assert.Equal(1, SiteConfiguration.CountExistentTransmittersByRange("00100", "00200", "012"));
            Assert.Equal(1, SiteConfiguration.CountExistentWiegandsByRange("00001000", "00002000"));

            // What a controller of group 3 gets: the transmitter with its button's relay, and both cards;
            // one of group 5 (the user's, not the cards') gets the transmitter alone.
            List<RalrefenUser> device = SiteConfiguration.GetSiteRalrefenUsers(3).Values.ToList();
            Assert.Equal(new[] { "012-00123", "00001234", "00005678" }, device.Select(u => u.Code));
            Assert.Equal(new[] { "012-00123" }, SiteConfiguration.GetSiteRalrefenUsers(5).Values.Select(u => u.Code));
            // Button 2's relay sits at index 1, so the array is 0, 4, 0, 0.
            Assert.Equal(new[] { 0, 4, 0, 0 }, device[0].ButtonRelays);
            Assert.Equal(new[] { "00001234", "012-00123" },
                new[] { SiteConfiguration.GetSiteUsersList().Rows[0]["Wiegand1"], SiteConfiguration.GetSiteUsersListByRalrefenGroup(5).Rows[0]["Transmitter1"] });

            Assert.Equal(DatabaseOpOutcome.Success, SiteConfiguration.DeleteUserFromDb(user.Id));
            // Deleting the user must also empty all five tables that hold its groups, devices and
            // buttons.
            Assert.Equal(0, Count("UserGroups") + Count("UserTransmitters") + Count("TransmitterButtons")
                + Count("UserWiegands") + Count("WiegandGroups"));
            // An unknown code gives an ID of 0 here, where the lookup by card code gives null.
            Assert.Equal(0, SiteConfiguration.GetUserIdByTransmitterCode("012-00123"));
            Assert.Empty(_messages);
        }

        [Fact]
        public void MissingSiteFileIsReportedAndNotCreated()
        {
            string path = Path.Combine(_folder, "Gone.mdb");
            // A missing file gives a site with Id 0, creates no file, and shows exactly one box
            // with this caption.
            Site site = SiteConfiguration.GetSiteFromDb(path, true);
            Assert.Equal(0, site.Id);
            Assert.False(File.Exists(path));
            Assert.Equal(new[] { "Errore accesso database" }, _messages);
        }
    }
}
