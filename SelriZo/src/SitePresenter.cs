/*
 * Wraps one site loaded from a database file and sits between the forms and SiteConfiguration,
 * which does all the database work. Writes go to the database first, and the in-memory Site
 * dictionaries change only when that write reports Success. Users, controllers and today's events
 * are exposed as DataTables; today's events are cached and grown by fetching rows past the highest
 * cached ID. Batch inserts of transmitters or Wiegand codes run either on the calling thread,
 * pumping messages, or on a BackgroundWorker, and report running counts through BatchItemAdded.
 * Close goes through CanClose, which is blocked by the current controller, pending changes or a
 * connected device.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Globalization;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using SelriZo.AccessPersistence;
using SelriZo.Common;

namespace SelriZo {
    internal class SitePresenter {
        /// <summary>
        /// Backing delegate for BatchItemAdded. OnBatchItemAdded raises it with a running count of
        /// inserted users, not a percentage.
        /// </summary>
        private EventHandler<EventArgs<int>> _batchItemAdded;
        private Site _site;
        private Controller _currentController;
        private User _currentUser;
        private bool _hasUserLogged;
        /// <summary>
        /// Set from outside through HasPendingChanges. While true, CanClose returns false.
        /// </summary>
        private bool _hasPendingChanges;
        /// <summary>
        /// Set from outside through HasDeviceConnected. While true, CanClose returns false.
        /// </summary>
        private bool _hasDeviceConnected;

        private DataTable _usersList;
        private DataTable _controllersList;
        /// <summary>
        /// Cached today's events. RefreshTodayEventsList grows it, and
        /// DeleteControllerEventsFromDate replaces it with a new table.
        /// </summary>
        private DataTable _todayEventsList;

        /// <summary>
        /// The Synchronized accessors lock on this instance, so subscribing and unsubscribing are
        /// serialised. Raising the event in OnBatchItemAdded takes no lock.
        /// </summary>
        public event EventHandler<EventArgs<int>> BatchItemAdded {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add { _batchItemAdded += value; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove { _batchItemAdded -= value; }
        }

        internal SitePresenter(string siteDbPath) {
            // The shared connection is reset to null before the site is read from siteDbPath.
            DBConnection.Connection = null;
            _site = SiteConfiguration.GetSiteFromDb(siteDbPath, false);
        }

        public bool CanClose() {
            bool canClose = true;
            // The current controller's veto counts only when the session has a controller.
            if (CurrentSession.CurrentController != null) {
                canClose = CurrentSession.CurrentController.CanClose();
            }
            canClose = canClose && !_hasPendingChanges && !_hasDeviceConnected;
            return canClose;
        }

        /// <summary>
        /// When CanClose refuses, nothing is logged or freed and the method returns false.
        /// Otherwise the logout event is written only if a user was logged in. The flag is then
        /// cleared, so a second Close logs nothing more, and the database connection is released.
        /// </summary>
        public bool Close() {
            bool closed = false;
            if (CanClose()) {
                if (_hasUserLogged) {
                    EventLogger.LogHostEvent(RalrefenEventType.HostUserLogOut, DateTime.Now);
                    _hasUserLogged = false;
                }
                SiteConfiguration.FreeDbConnection();
                closed = true;
            }
            return closed;
        }

        public bool AddController(Controller newController) {
            // The controller enters _site.Controllers under its Id only after the complete
            // controller write succeeds.
            DatabaseOpOutcome dbOpOutcome = SiteConfiguration.WriteCompleteControllerToDb(newController);
            if (dbOpOutcome.Equals(DatabaseOpOutcome.Success)) {
                _site.Controllers.Add(newController.Id, newController);
                return true;
            }
            return false;
        }

        public bool AddUpdateUser(User user) {
            // Whether the user is new is decided from Id before the write. A new user is then
            // added under user.Id as it stands after WriteUserToDb.
            bool userIsNew = user.Id == 0;
            bool success = false;
            DatabaseOpOutcome opOutcome = SiteConfiguration.WriteUserToDb(user);
            if (opOutcome.Equals(DatabaseOpOutcome.Success)) {
                success = true;
            }
            if (success) {
                if (userIsNew) {
                    // New users go into the session's current site rather than _site, and the
                    // session is then told about the addition.
                    CurrentSession.CurrentSite.Site.Users.Add(user.Id, user);
                    CurrentSession.OnNewUserAdded(user);
                }
                else {
                    CurrentSession.OnUserUpdatedOrDeleted(false);
                }
            }
            return success;
        }

        public bool DeleteController(int id) {
            // The database delete comes first. The controller stays in memory if that delete
            // fails.
            if (SiteConfiguration.DeleteControllerFromDb(id).Equals(DatabaseOpOutcome.Success)) {
                _site.RemoveController(id);
                return true;
            }
            return false;
        }

        public bool HasUserLogged {
            get { return _hasUserLogged; }
            set { _hasUserLogged = value; }
        }

        public bool HasPendingChanges {
            get { return _hasPendingChanges; }
            set { _hasPendingChanges = value; }
        }

        public bool HasDeviceConnected {
            get { return _hasDeviceConnected; }
            set { _hasDeviceConnected = value; }
        }

        public Site Site {get { return _site; }}

        public Controller CurrentController {
            get { return _currentController; }
            set { _currentController = value; }
        }

        public User CurrentUser {
            get { return _currentUser; }
            set { _currentUser = value; }
        }

        public DataTable UsersList {
            // Both branches rebuild the table. Every read runs a fresh query using the session's
            // current Wiegand and transmitter formats.
            get {
                if (_usersList == null) {
                    _usersList = GetSiteUsersList(CurrentSession.WiegandFormat, CurrentSession.TransmitterFormat);
                }
                else {
                    _usersList = GetSiteUsersList(CurrentSession.WiegandFormat, CurrentSession.TransmitterFormat);
                }
                return _usersList;
            }
        }

        public DataTable ControllersList {
            // Every read queries the database again, so the table reflects the latest stored
            // controllers.
            get {
                if (_controllersList == null) {
                    _controllersList = GetSiteControllersList();
                }
                else {
                    _controllersList = GetSiteControllersList();
                }
                return _controllersList;
            }
        }

        public int TodayEventsLastId {
            // Refreshes incrementally, then takes the highest ID, or 0 when there are no rows. For
            // example, cached IDs 3, 7 and 5 give 7.
            get {
                RefreshTodayEventsList(false);
                if (TodayEventsList.Rows.Count > 0) {
                    return (int)(_todayEventsList.Compute("Max(ID)",string.Empty)??0);
                }
                return 0;
            }
        }

        public DataTable TodayEventsList {
            // Loaded once, on first access, and never refreshed by this getter.
            // TodayUpdatedEventsList and TodayRefreshedEventsList do the refreshing.
            get {
                if (_todayEventsList == null) {
                    _todayEventsList = GetSiteTodayEventsList();
                }
                return _todayEventsList;
            }
        }

        public DataTable TodayUpdatedEventsList {
            get {
                // Fetches only events newer than the cached highest ID, via
                // RefreshTodayEventsList(false).
                RefreshTodayEventsList(false);                
                return _todayEventsList;                
            }
        }

        public DataTable TodayRefreshedEventsList {
            get {
                // Discards the cache and reloads every event of the day.
                RefreshTodayEventsList(true);
                return _todayEventsList;
            }
        }

        /// <summary>
        /// Reloads fully when there is no cache, when the cache is empty, or when asked to.
        /// Otherwise it fetches rows past the cached maximum ID and merges them in; a cached
        /// maximum of 42, for example, fetches with lastId 42. Merge matches rows by primary key if
        /// the table has one and appends them otherwise. AcceptChanges then marks the merged rows
        /// Unchanged.
        /// </summary>
        public void RefreshTodayEventsList(bool reloadWholeList) {
            if (_todayEventsList == null || _todayEventsList.Rows.Count == 0 || reloadWholeList) {
                _todayEventsList = GetSiteTodayEventsList();
            }
            else {
                int lastId = 0;
                // Always true here, since an empty cache took the full-reload branch above.
                if (_todayEventsList.Rows.Count > 0) {
                    lastId = (int)(_todayEventsList.Compute("Max(ID)", string.Empty) ?? 0);
                }
                DataTable refreshedTable = GetSiteTodayEventsList(lastId);
                _todayEventsList.Merge(refreshedTable);
                _todayEventsList.AcceptChanges();
            }
        }

        internal void LogEvent(RalrefenEvent ralrefenEvent) {
            // Only after the logger reports success, the whole day's list is fetched and merged
            // into the cache. Going through TodayEventsList loads the cache first if it is still
            // null.
            if (EventLogger.LogEvent(ralrefenEvent)) {
                DataTable refreshedTable = GetSiteTodayEventsList();
                TodayEventsList.Merge(refreshedTable);
                TodayEventsList.AcceptChanges();
            }
        }

        private DataTable GetSiteTodayEventsList() {
            // Both overloads pass the session's Wiegand and transmitter formats through to the
            // query.
            return SiteConfiguration.GetSiteTodayEventsList(CurrentSession.WiegandFormat, CurrentSession.TransmitterFormat);
        }

        private DataTable GetSiteTodayEventsList(int lastId) {
            return SiteConfiguration.GetSiteTodayEventsList(lastId, CurrentSession.WiegandFormat, CurrentSession.TransmitterFormat);
        }

        internal DataTable GetSiteEventsList(int ralrefenEventType, DateTime fromDate, DateTime toDate) {
            return SiteConfiguration.GetSiteEventsList(ralrefenEventType, fromDate, toDate,
                CurrentSession.WiegandFormat, CurrentSession.TransmitterFormat);
        }

        internal DataTable GetSiteUsersListByRalrefenGroup(int group) {
            return SiteConfiguration.GetSiteUsersListByRalrefenGroup(group, CurrentSession.WiegandFormat, CurrentSession.TransmitterFormat);
        }

        /// <summary>
        /// Overload without formats, passing nothing on to SiteConfiguration.
        /// </summary>
        static DataTable GetSiteUsersList() {
            return SiteConfiguration.GetSiteUsersList();
        }

        static DataTable GetSiteUsersList(WiegandCodeFormat wiegandFormat,WiegandCodeFormat transmitterFormat) {
            return SiteConfiguration.GetSiteUsersList(wiegandFormat,transmitterFormat);
        }

        private static DataTable GetSiteControllersList() {
            return SiteConfiguration.GetSiteControllersList();
        }

        /// <summary>
        /// Loads the controller only if it is not already cached. Nothing is returned, so callers
        /// read Site.Controllers[id] afterwards.
        /// </summary>
        public void GetController(int id) {
            if (!Site.Controllers.ContainsKey(id)) {
                Controller controller = SiteConfiguration.GetController(id);
                Site.Controllers.Add(id, controller);
            }
        }

        /// <summary>
        /// Always reloads from the database and replaces any cached entry. References held to an
        /// earlier User object are not updated.
        /// </summary>
        public User GetUser(int id) {
            User user = SiteConfiguration.GetUser(id);
            if (!Site.Users.ContainsKey(id)) {
                Site.Users.Add(id, user);
            }
            else {
                Site.Users[id] = user;
            }
            return Site.Users[id];
        }

        public int CountExistentControllersByHashKey(int hashkey, int excludeId) {
            return SiteConfiguration.CountExistentControllersByHashKey(hashkey,excludeId);
        }

        public int CountExistentTransmittersByRange(string rangeStartSuffix, string rangeEndSuffix, string rangePrefix) {
            return SiteConfiguration.CountExistentTransmittersByRange(rangeStartSuffix,rangeEndSuffix,rangePrefix);
        }

        public int CountExistentWiegandsByRange(string rangeStartCode, string rangeEndCode) {
            return SiteConfiguration.CountExistentWiegandsByRange(rangeStartCode, rangeEndCode);
        }

        /// <summary>
        /// Runs on the calling thread and reuses one User object for every row. It stops at the
        /// first failed write and returns how many rows were inserted. Progress is raised, and
        /// messages pumped, every 10 inserts, so a run of 25 reports 10 and 20 and then returns 25.
        /// </summary>
        internal int BatchInsertTransmitters_Direct(User user, int startPrefix, int endPrefix, string codeSuffix) {
            int progress = 0;
            for (int prefix = startPrefix; prefix <= endPrefix; prefix++) {
                user.Id = 0; //ensure new user inserted into database
                // Five-digit zero-padded prefix, then the suffix: prefix 42 with suffix "AB" gives
                // "00042-AB".
                user.Transmitters[1].Code = string.Format("{0:00000}-{1}", prefix, codeSuffix);
                if (!SiteConfiguration.WriteUserToDb(user).Equals(DatabaseOpOutcome.Success)) {
                    break;
                }
                progress++;
                if (progress % 10 == 0) {
                    OnBatchItemAdded(progress);
                    Application.DoEvents();
                }
            }
            return progress;
        }

        /// <summary>
        /// The worker is already running when it is returned. The caller cancels through
        /// CancelAsync and reads the inserted count from Result in RunWorkerCompleted. The
        /// arguments are packed into an object array and unpacked by position in DoWork.
        /// </summary>
        internal BackgroundWorker BatchInsertTransmitters(User user, int startSuffix, int endSuffix, string codePrefix,bool wiegandIncluded) {
            var arg = new object[]{user,startSuffix,endSuffix,codePrefix,wiegandIncluded };
            var worker = new BackgroundWorker();
            worker.WorkerSupportsCancellation = true;
            worker.WorkerReportsProgress = true;
            worker.DoWork += delegate(object s, DoWorkEventArgs args) {
                var arr = args.Argument as object[];
                var newUser = arr[0] as User;
                var start=(int)arr[1];
                var end=(int)arr[2];
                var prefix=(string)arr[3];
                var includeWiegand=(bool)arr[4];
                int progress = 0;
                for (int suffix = start; suffix <= end; suffix++) {
                    // Checked before each insert. On cancellation the handler returns without
                    // setting Result.
                    if (worker.CancellationPending) {
                        args.Cancel = true;
                        return;
                    }
                    newUser.Id = 0; //ensure new user inserted into database
                    // Prefix, then a five-digit zero-padded suffix: "ABC" with suffix 7 gives
                    // "ABC-00007". This is the reverse order of BatchInsertTransmitters_Direct.
                    newUser.Transmitters[1].Code = string.Format("{0}-{1:00000}", prefix, suffix);
                    if (includeWiegand) {
                        // The Wiegand code is derived from the transmitter code just built, in the
                        // 40-bit format.
                        newUser.Wiegands[1].Code = Wiegand.GetCode(newUser.Transmitters[1].Code,
                                                                        WiegandCodeFormat.Wiegand40Bits);
                    }
                    if (!SiteConfiguration.WriteUserToDb(newUser).Equals(DatabaseOpOutcome.Success)) {
                        break;
                    }
                    progress++;
                    // The running count travels as ProgressPercentage. BackgroundWorker raises
                    // ProgressChanged on the synchronization context captured by RunWorkerAsync.
                    worker.ReportProgress(progress);
                }
                args.Result = progress;
            };
            worker.ProgressChanged += delegate(object s, ProgressChangedEventArgs args) {
                OnBatchItemAdded(args.ProgressPercentage);
            };
            worker.RunWorkerAsync(arg);
            return worker;
        }

        /// <summary>
        /// Same worker pattern as BatchInsertTransmitters, with one Wiegand code per user.
        /// </summary>
        internal BackgroundWorker BatchInsertWiegands(User user, int startCode, int endCode) {
            var arg=new object[] {user, startCode, endCode};
            var worker=new BackgroundWorker();
            worker.WorkerSupportsCancellation = true;
            worker.WorkerReportsProgress = true;
            worker.DoWork += delegate(object s, DoWorkEventArgs args) {
                var arr=args.Argument as object[];
                var newUser=arr[0] as User;
                var start = (int)arr[1];
                var end = (int)arr[2];
                int progress=0;
                for (int wiegand = start; wiegand <= end; wiegand++) {
                    if (worker.CancellationPending) {
                        args.Cancel = true;
                        return;
                    }
                    newUser.Id = 0; //ensure new user inserted into database
                    // Codes are zero-padded to eight digits: 1234 gives "00001234".
                    user.Wiegands[1].Code = wiegand.ToString(format: "00000000");
                    if (!SiteConfiguration.WriteUserToDb(newUser).Equals(DatabaseOpOutcome.Success)) {
                        break;
                    }
                    progress++;
                    worker.ReportProgress(progress);
                }
                args.Result = progress;
            };
            worker.ProgressChanged += delegate(object s, ProgressChangedEventArgs args) {
                OnBatchItemAdded(args.ProgressPercentage);
            };
            worker.RunWorkerAsync(arg);
            return worker;
        }

        /// <summary>
        /// Calling-thread variant. It stops at the first failed write and raises progress, pumping
        /// messages, every 10 inserts.
        /// </summary>
        internal int BatchInsertWiegands_Direct(User user, int startCode, int endCode) {
            int progress = 0;
            for (int wiegand = startCode; wiegand <= endCode; wiegand++) {
                user.Id = 0; //ensure new user inserted into database
                user.Wiegands[1].Code = wiegand.ToString("00000000");
                if (!SiteConfiguration.WriteUserToDb(user).Equals(DatabaseOpOutcome.Success)) {
                    break;
                }
                progress++;
                if (progress % 10 == 0) {
                    OnBatchItemAdded(progress);
                    Application.DoEvents();
                }
            }
            return progress;
        }

        /// <summary>
        /// The sender is always null; handlers get the count from the event args.
        /// </summary>
        protected void OnBatchItemAdded(int prog) {
            if (_batchItemAdded != null) {
                _batchItemAdded(null, new EventArgs<int>(prog));
            }
        }

        internal void DeleteUsers(List<object> selectedIds) {
            // Each delete runs inside the StartBatchDbOp/EndBatchDbOp bracket. Each element is
            // unboxed to int by the foreach, so a non-int element throws InvalidCastException.
            SiteConfiguration.StartBatchDbOp();
            foreach (int idToDel in selectedIds) {
                // The user is dropped from the in-memory site only once the database delete
                // succeeded.
                if (SiteConfiguration.DeleteUserFromDb(idToDel).Equals(DatabaseOpOutcome.Success)) {
                    Site.Users.Remove(idToDel);
                }
            }
            SiteConfiguration.EndBatchDbOp();
            // The session is notified once, with true, after all deletes, whether or not each of
            // them succeeded.
            CurrentSession.OnUserUpdatedOrDeleted(true);
        }

        internal bool DeleteAllEvents() {
            // The cached events are cleared before the database delete and stay cleared whatever
            // its outcome. The return value is the database result.
            if (_todayEventsList != null) {
                _todayEventsList.Clear();
            }
            return SiteConfiguration.DeleteAllEventsFromDb();
        }

        internal bool DeleteAllUsers() {
            // The cached user table is cleared before the database delete, whatever its outcome.
            if (_usersList != null) {
                _usersList.Clear();
            }
            return SiteConfiguration.DeleteAllUsersFromDb();
        }

        internal void CheckUpdateSiteVersion() {
            SiteConfiguration.CheckUpdateSiteVersion();
        }

        internal void DeleteControllerEventsFromDate(DateTime dateTime, Controller controller) {
            if (_todayEventsList != null) {
                // Dates inside #...# in a DataTable filter are read with invariant formatting; 5
                // March at 14:00 becomes "03/05/2024 14:00:00". The filter matches that
                // controller's events at or after the given time.
                string filter = string.Format("EventDate >= #{0}# AND SourceDeviceId = {1}",
                    dateTime.ToString("MM/dd/yyyy HH:mm:ss", CultureInfo.InvariantCulture), controller.Id);
                // Rows are removed from a copy, and the field then points to a new table. Anyone
                // holding the old table keeps its rows. Only the cache changes here: the callers
                // delete the database's events themselves.
                var currentTable = _todayEventsList.Copy();
                var rows = currentTable.Select(filter);
                foreach (DataRow row in rows) {
                    row.Delete();
                }
                currentTable.AcceptChanges();
                _todayEventsList = currentTable.Copy();
            }
        }
    }
}
