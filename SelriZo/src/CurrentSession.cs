using System;
using System.Threading;
using SelriZo.Common;
using SelriZo.Dictionary;
using SelriZo.Properties;

namespace SelriZo
{
    /// <summary>
    /// The program's shared state: the open site, its current controller and user, the login, the
    /// language, the code formats and the real-time mode. Each setter raises its change event only
    /// when the value changes; the forms follow the state through these events.
    /// </summary>
    internal static class CurrentSession
    {
        private static SitePresenter _currentSite;
        private static Controller _currentController;
        private static User _currentUser;
        private static string _currentLanguage;
        private static bool _realTimeEvents;
        private static WiegandCodeFormat _wiegandFormat = WiegandCodeFormat.Decimal;
        private static WiegandCodeFormat _transmitterFormat = WiegandCodeFormat.Hex;

        /// <summary>
        /// The blink of the real-time indicator, and the connected-time tick. Windows Forms timers
        /// tick on the thread that runs the forms.
        /// </summary>
        private static System.Windows.Forms.Timer _synchroTimer;
        private static System.Windows.Forms.Timer _connectionTimer;
        private static bool _synchroState;
        private static DateTime _connectedSince;

        /// <summary>
        /// The thread that set the current controller, where its connection changes are relayed.
        /// </summary>
        private static Thread _uiThread;
        private static SynchronizationContext _uiContext;

        #region events
        public static event EventHandler<EventArgs<SitePresenter>> CurrentSiteChanged;
        public static event EventHandler<EventArgs<Controller>> CurrentControllerChanged;
        public static event EventHandler<EventArgs<User>> CurrentUserChanged;
        public static event EventHandler<EventArgs<Controller>> CurrentControllerConfigurationChanged;
        public static event EventHandler<EventArgs<bool>> CurrentControllerConnectionStateChanged;
        public static event EventHandler<EventArgs<TimeSpan>> CurrentControllerConnectionElapsedTimeTick;
        public static event EventHandler<EventArgs<Controller>> ControllerUpdatedOrDeleted;
        public static event SignalEventHandler LanguageChanged;
        public static event EventHandler<EventArgs<bool>> RealTimeEventsChanged;
        public static event EventHandler<EventArgs<bool>> RealTimeEventsSynchroTick;
        public static event EventHandler<EventArgs<int>> NewRealTimeEvent;
        public static event SignalEventHandler WiegandFormatChanged;
        public static event SignalEventHandler TransmitterFormatChanged;
        public static event EventHandler<EventArgs<User>> NewUserAdded;
        public static event EventHandler<EventArgs<bool>> UserUpdatedOrDeleted;
        #endregion

        #region properties
        /// <summary>
        /// The controller and the user belong to the site, so they are cleared first, each with
        /// its own change event. The site's groups are reloaded before CurrentSiteChanged.
        /// </summary>
        public static SitePresenter CurrentSite
        {
            get { return _currentSite; }
            set
            {
                if (_currentSite == value) return;
                CurrentController = null;
                CurrentUser = null;
                _currentSite = value;
                UiDataSources.LoadSiteGroups();
                if (CurrentSiteChanged != null) CurrentSiteChanged(null, new EventArgs<SitePresenter>(value));
            }
        }

        /// <summary>
        /// The session follows the connection state of the current controller only.
        /// </summary>
        public static Controller CurrentController
        {
            get { return _currentController; }
            set
            {
                if (_currentController == value) return;
                if (_currentController != null)
                {
                    _currentController.ConnectionStateChanged -= CurrentController_ConnectionStateChanged;
                    StopConnectionTimer();
                }
                _currentController = value;
                if (_currentController != null)
                {
                    _uiThread = Thread.CurrentThread;
                    _uiContext = SynchronizationContext.Current;
                    _currentController.ConnectionStateChanged += CurrentController_ConnectionStateChanged;
                }
                // The site counts a device as connected while its current controller is.
                if (_currentSite != null) _currentSite.HasDeviceConnected = _currentController != null && _currentController.IsConnected;
                if (CurrentControllerChanged != null) CurrentControllerChanged(null, new EventArgs<Controller>(value));
            }
        }

        public static User CurrentUser
        {
            get { return _currentUser; }
            set
            {
                if (_currentUser == value) return;
                _currentUser = value;
                if (CurrentUserChanged != null) CurrentUserChanged(null, new EventArgs<User>(value));
            }
        }

        public static GrantLevel CurrentGrantLevel { get; set; }

        public static string CurrentSiteUser { get; set; }

        /// <summary>
        /// The name of a language file in DICTIONARIES. A file that cannot be loaded keeps the
        /// language and texts in use. Otherwise the lists are rebuilt in the new language before
        /// LanguageChanged, because its handlers rebind their combos to them, and the choice is
        /// saved in the user settings.
        /// </summary>
        public static string CurrentLanguage
        {
            get { return _currentLanguage; }
            set
            {
                if (!DictionaryHelper.LoadDictionary(value)) return;
                _currentLanguage = value;
                UiDataSources.Load();
                Settings.Default.CurrentLanguage = value;
                Settings.Default.Save();
                if (LanguageChanged != null) LanguageChanged();
            }
        }

        /// <summary>
        /// While real-time events are on, the synchro timer blinks the indicators.
        /// </summary>
        public static bool RealTimeEvents
        {
            get { return _realTimeEvents; }
            set
            {
                if (_realTimeEvents == value) return;
                _realTimeEvents = value;
                if (_synchroTimer == null)
                {
                    _synchroTimer = new System.Windows.Forms.Timer();
                    _synchroTimer.Interval = 500;
                    _synchroTimer.Tick += SynchroTimer_Tick;
                }
                _synchroState = value;
                _synchroTimer.Enabled = value;
                if (RealTimeEventsChanged != null) RealTimeEventsChanged(null, new EventArgs<bool>(value));
            }
        }

        public static WiegandCodeFormat WiegandFormat
        {
            get { return _wiegandFormat; }
            set
            {
                if (_wiegandFormat == value) return;
                _wiegandFormat = value;
                if (WiegandFormatChanged != null) WiegandFormatChanged();
            }
        }

        public static WiegandCodeFormat TransmitterFormat
        {
            get { return _transmitterFormat; }
            set
            {
                if (_transmitterFormat == value) return;
                _transmitterFormat = value;
                if (TransmitterFormatChanged != null) TransmitterFormatChanged();
            }
        }
        #endregion

        #region notifications
        /// <summary>
        /// Tells the user lists that users were added; batch inserts pass an empty User.
        /// </summary>
        public static void OnNewUserAdded(User user)
        {
            if (NewUserAdded != null) NewUserAdded(null, new EventArgs<User>(user));
        }

        public static void OnUserUpdatedOrDeleted(bool deleted)
        {
            if (UserUpdatedOrDeleted != null) UserUpdatedOrDeleted(null, new EventArgs<bool>(deleted));
        }

        public static void OnCurrentControllerConfigurationChanged()
        {
            if (CurrentControllerConfigurationChanged != null)
                CurrentControllerConfigurationChanged(null, new EventArgs<Controller>(_currentController));
        }

        /// <summary>
        /// A saved or deleted controller may change the site's groups, so they are reloaded first.
        /// </summary>
        public static void OnControllerUpdatedOrDeleted(Controller controller)
        {
            UiDataSources.LoadSiteGroups();
            if (ControllerUpdatedOrDeleted != null) ControllerUpdatedOrDeleted(null, new EventArgs<Controller>(controller));
        }

        /// <summary>
        /// Raised after new events were merged into the site: the value is the highest event ID
        /// of today's list, or 0 when there is none.
        /// </summary>
        public static void OnNewRealTimeEvent()
        {
            int lastId = _currentSite != null ? _currentSite.TodayEventsLastId : 0;
            if (NewRealTimeEvent != null) NewRealTimeEvent(null, new EventArgs<int>(lastId));
        }
        #endregion

        #region connection relay and timers
        /// <summary>
        /// A controller may report its connection from a worker thread; the change is then posted
        /// to the forms' thread.
        /// </summary>
        private static void CurrentController_ConnectionStateChanged(object sender, EventArgs<bool> e)
        {
            if (_uiContext != null && Thread.CurrentThread != _uiThread)
            {
                // A report that arrives after the controller stopped being current is dropped.
                Controller controller = _currentController;
                _uiContext.Post(delegate { if (controller == _currentController) ConnectionStateChanged(e.Value); }, null);
            }
            else
            {
                ConnectionStateChanged(e.Value);
            }
        }

        private static void ConnectionStateChanged(bool connected)
        {
            if (_currentSite != null) _currentSite.HasDeviceConnected = connected;
            if (connected)
            {
                StartConnectionTimer();
            }
            else
            {
                StopConnectionTimer();
            }
            if (CurrentControllerConnectionStateChanged != null)
                CurrentControllerConnectionStateChanged(null, new EventArgs<bool>(connected));
        }

        private static void StartConnectionTimer()
        {
            if (_connectionTimer == null)
            {
                _connectionTimer = new System.Windows.Forms.Timer();
                _connectionTimer.Interval = 1000;
                _connectionTimer.Tick += ConnectionTimer_Tick;
            }
            _connectedSince = DateTime.Now;
            _connectionTimer.Enabled = true;
        }

        private static void StopConnectionTimer()
        {
            if (_connectionTimer != null) _connectionTimer.Enabled = false;
        }

        private static void ConnectionTimer_Tick(object sender, EventArgs e)
        {
            if (CurrentControllerConnectionElapsedTimeTick != null)
                CurrentControllerConnectionElapsedTimeTick(null, new EventArgs<TimeSpan>(DateTime.Now - _connectedSince));
        }

        private static void SynchroTimer_Tick(object sender, EventArgs e)
        {
            _synchroState = !_synchroState;
            if (RealTimeEventsSynchroTick != null) RealTimeEventsSynchroTick(null, new EventArgs<bool>(_synchroState));
        }
        #endregion
    }
}
