using System;
using System.Collections.Generic;
using System.Data;
using SelriZo.Common;
using SelriZo.Dictionary;

namespace SelriZo
{
    /// <summary>
    /// The lists that combos and grid columns bind to, with texts in the current language.
    /// CurrentSession rebuilds them on a language change, before LanguageChanged, and reloads the
    /// groups when the site changes. The lists keep one order in every language.
    /// </summary>
    internal static class UiDataSources
    {
        private static readonly DataTable _ralrefenGroups = NewGroupsTable();
        private static readonly DataTable _ralrefenActiveGroups = NewGroupsTable();

        public static bool DataSourcesInitializationComplete { get; private set; }

        public static IDictionary<AccessType, string> AccessTypes { get; private set; }
        public static IDictionary<GrantLevel, string> GrantLevels { get; private set; }
        public static IDictionary<WiegandCodeFormat, string> WiegandCodeFormats { get; private set; }
        public static IDictionary<TransmitterType, string> TransmitterTypes { get; private set; }
        public static IDictionary<int, string> ButtonRelays { get; private set; }
        public static IDictionary<int, string> TimeSchedules { get; private set; }
        public static IDictionary<UserStatus, string> UserStatuses { get; private set; }
        public static IDictionary<ControllerType, string> ControllerTypes { get; private set; }
        public static IDictionary<CommunicationType, string> CommunicationTypes { get; private set; }
        public static IDictionary<UsbVirtualComMode, string> UsbModes { get; private set; }
        public static IDictionary<DeviceCommand, string> DeviceCommands { get; private set; }
        public static IDictionary<DeviceCommandStatus, string> DeviceCommandStatuses { get; private set; }
        public static IDictionary<DeviceCommandOutcome, string> DeviceCommandOutcomes { get; private set; }
        public static IDictionary<DeviceCommandError, string> DeviceCommandErrors { get; private set; }
        public static IDictionary<RalrefenEventType, string> EventTypes { get; private set; }
        public static IDictionary<RalrefenEventSource, string> EventSources { get; private set; }
        public static IDictionary<RalrefenEventTypeSelection, string> RalrefenEventTypeSelectionItems { get; private set; }
        public static IDictionary<DateRangeSelection, string> DateRangeSelectionItems { get; private set; }
        public static IDictionary<ModemCommand, string> ModemCommands { get; private set; }

        /// <summary>
        /// The site's groups, columns ID and Description: 0 (none) and the group of each of the
        /// site's controllers. The tables stay the same objects, so the combos bound to them
        /// follow a reload.
        /// </summary>
        public static DataTable RalrefenGroups { get { return _ralrefenGroups; } }

        /// <summary>
        /// The same groups without 0, for the first group of a user, which must be a real group.
        /// </summary>
        public static DataTable RalrefenActiveGroups { get { return _ralrefenActiveGroups; } }

        /// <summary>
        /// Builds every list from the texts loaded now; the flag is set at the end.
        /// </summary>
        internal static void Load()
        {
            AccessTypes = Texts<AccessType>(
                AccessType.Configurator, DictionaryConstants.CONFIGURATOR,
                AccessType.User, DictionaryConstants.USER);
            GrantLevels = Texts<GrantLevel>(
                GrantLevel.Configurator, DictionaryConstants.CONFIGURATOR,
                GrantLevel.User1, DictionaryConstants.USER_1,
                GrantLevel.User2, DictionaryConstants.USER_2,
                GrantLevel.User3, DictionaryConstants.USER_3);
            // The formats a code can be shown in; DecNoFormat is only typed in batch mode.
            WiegandCodeFormats = Texts<WiegandCodeFormat>(
                WiegandCodeFormat.Decimal, DictionaryConstants.DECIMAL,
                WiegandCodeFormat.Hex, DictionaryConstants.HEXADECIMAL,
                WiegandCodeFormat.Notation, DictionaryConstants.NOTATION,
                WiegandCodeFormat.Wiegand40Bits, DictionaryConstants.WIEGAND_40_BITS);
            TransmitterTypes = Texts<TransmitterType>(
                TransmitterType.Transmitter, DictionaryConstants.RF_USER,
                TransmitterType.Personal, DictionaryConstants.USER_);
            // Relay 0 is no relay.
            ButtonRelays = Texts<int>(
                0, DictionaryConstants.NONE,
                1, DictionaryConstants.RELAY_1,
                2, DictionaryConstants.RELAY_2,
                3, DictionaryConstants.RELAY_3,
                4, DictionaryConstants.RELAY_4);
            // Time schedule 0 is no schedule; 1 to 9 are the controller's time programs.
            TimeSchedules = new SortedList<int, string>();
            for (int i = 0; i <= TimeSchedule.PERIODS_NUMBER; i++) TimeSchedules.Add(i, i.ToString());
            UserStatuses = Texts<UserStatus>(
                UserStatus.Enabled, DictionaryConstants.ENABLED,
                UserStatus.Disabled, DictionaryConstants.DISABLED);
            // A slave is reached through its master, a CloneController.
            ControllerTypes = Texts<ControllerType>(
                ControllerType.Controller, DictionaryConstants.CONTROLLER,
                ControllerType.CloneController, DictionaryConstants.MASTER,
                ControllerType.SlaveController, DictionaryConstants.SLAVE);
            CommunicationTypes = Texts<CommunicationType>(
                CommunicationType.Tcpip, DictionaryConstants.TCP_IP,
                CommunicationType.Serial, DictionaryConstants.SERIAL,
                CommunicationType.Usb, DictionaryConstants.USB,
                CommunicationType.Modem, DictionaryConstants.MODEM);
            UsbModes = Texts<UsbVirtualComMode>(
                UsbVirtualComMode.Disabled, DictionaryConstants.USBMODE_DISABLED,
                UsbVirtualComMode.Log, DictionaryConstants.USBMODE_LOG,
                UsbVirtualComMode.Modem, DictionaryConstants.USBMODE_MODEM,
                UsbVirtualComMode.Net, DictionaryConstants.USBMODE_NET);
            // DoorOpen, DoorClose and LockUnlock are never sent, and have no text.
            DeviceCommands = Texts<DeviceCommand>(
                DeviceCommand.Connect, DictionaryConstants.DEV_C_CONNECT,
                DeviceCommand.Login, DictionaryConstants.DEV_C_LOGIN,
                DeviceCommand.Logout, DictionaryConstants.DEV_C_LOGOUT,
                DeviceCommand.Test, DictionaryConstants.DEV_C_WRITE_LCD,
                DeviceCommand.ReadVersion, DictionaryConstants.DEV_C_VERSION,
                DeviceCommand.SetDateTime, DictionaryConstants.DEV_C_DATETIME,
                DeviceCommand.ReadEvents, DictionaryConstants.DEV_C_READ_ALL_EVENTS,
                DeviceCommand.ReadEventsSince, DictionaryConstants.DEV_C_READ_NEW_EVENTS,
                DeviceCommand.ReadConfiguration, DictionaryConstants.DEV_C_READ_CONFIG,
                DeviceCommand.ReadUsers, DictionaryConstants.DEV_C_READ_TX_DEVICES,
                DeviceCommand.WriteUsers, DictionaryConstants.DEV_C_WRITE_TX_DEVICES,
                DeviceCommand.GetNumberOfTransmitters, DictionaryConstants.DEV_C_READ_NR_TX,
                DeviceCommand.GetNumberOfFreeTransmitters, DictionaryConstants.DEV_C_READ_NR_TX_FREE,
                DeviceCommand.WriteConfiguration, DictionaryConstants.DEV_C_WRITE_CONFIG);
            DeviceCommandStatuses = Texts<DeviceCommandStatus>(
                DeviceCommandStatus.Initiating, DictionaryConstants.DEV_C_S_STARTED,
                DeviceCommandStatus.Executing, DictionaryConstants.DEV_C_S_PROCESSING,
                DeviceCommandStatus.Completed, DictionaryConstants.DEV_C_S_COMPLETED,
                DeviceCommandStatus.UnableToRun, DictionaryConstants.DEV_C_S_ERROR);
            DeviceCommandOutcomes = Texts<DeviceCommandOutcome>(
                DeviceCommandOutcome.Success, DictionaryConstants.DEV_C_O_SUCCESSFUL,
                DeviceCommandOutcome.Error, DictionaryConstants.DEV_C_O_UNSUCCESSFUL,
                DeviceCommandOutcome.Aborted, DictionaryConstants.DEV_C_O_ABORT_REQUEST);
            DeviceCommandErrors = Texts<DeviceCommandError>(
                DeviceCommandError.Success, DictionaryConstants.DEV_C_E_OK,
                DeviceCommandError.LinkLost, DictionaryConstants.DEV_C_E_LINKLOST,
                DeviceCommandError.Timeout, DictionaryConstants.DEV_C_E_TIMEOUT);
            // Event type ids follow the EE_ texts, from the transmitter event (0) to the log-out
            // (16); the device writes the ids between them too. Quit is the end of a session.
            EventTypes = new Dictionary<RalrefenEventType, string>();
            for (int i = 0; i <= (int)RalrefenEventType.HostUserLogOut; i++)
            {
                EventTypes.Add((RalrefenEventType)i, DictionaryHelper.GetString((short)(DictionaryConstants.EE_FENRETOR_TRANSMISSION + i)));
            }
            EventTypes.Add(RalrefenEventType.Quit, DictionaryHelper.GetString(DictionaryConstants.SESSION_END));
            EventSources = Texts<RalrefenEventSource>(
                RalrefenEventSource.Host, DictionaryConstants.HOST,
                RalrefenEventSource.Controller, DictionaryConstants.CONTROLLER);
            RalrefenEventTypeSelectionItems = Texts<RalrefenEventTypeSelection>(
                RalrefenEventTypeSelection.Host, DictionaryConstants.HOST,
                RalrefenEventTypeSelection.AccessControl, DictionaryConstants.ACCESS_CONTROL,
                RalrefenEventTypeSelection.All, DictionaryConstants.ALL_EVENTS);
            DateRangeSelectionItems = Texts<DateRangeSelection>(
                DateRangeSelection.Today, DictionaryConstants.TODAY,
                DateRangeSelection.LastWeek, DictionaryConstants.LAST_WEEK,
                DateRangeSelection.LastMonth, DictionaryConstants.LAST_MONTH,
                DateRangeSelection.LastYear, DictionaryConstants.LAST_YEAR);
            ModemCommands = Texts<ModemCommand>(
                ModemCommand.Init, DictionaryConstants.MODEM_INIT_STRING,
                ModemCommand.Dial, DictionaryConstants.MODEM_DIAL_STRING,
                ModemCommand.NotSet, DictionaryConstants.MODEM_UNDEFINED_STRING);
            // The group rows stay; only their texts follow the language.
            LocalizeGroups(_ralrefenGroups);
            LocalizeGroups(_ralrefenActiveGroups);
            DataSourcesInitializationComplete = true;
        }

        /// <summary>
        /// Refills the group tables from the current site's controllers; with no site open only
        /// the "none" group is left.
        /// </summary>
        internal static void LoadSiteGroups()
        {
            SortedList<int, int> groups = new SortedList<int, int>();
            if (CurrentSession.CurrentSite != null)
            {
                foreach (DataRow row in CurrentSession.CurrentSite.ControllersList.Rows)
                {
                    int group = Convert.ToInt32(row["Group"]);
                    if (group != 0 && !groups.ContainsKey(group)) groups.Add(group, group);
                }
            }
            // The "none" row stays: a list emptied and refilled under them leaves the combos bound
            // to it (Mono) with items that are not the list's.
            while (_ralrefenGroups.Rows.Count > 1) _ralrefenGroups.Rows.RemoveAt(1);
            _ralrefenActiveGroups.Rows.Clear();
            if (_ralrefenGroups.Rows.Count == 0) _ralrefenGroups.Rows.Add(0, DictionaryHelper.GetString(DictionaryConstants.NONE));
            foreach (int group in groups.Keys)
            {
                _ralrefenGroups.Rows.Add(group, GroupText(group));
                _ralrefenActiveGroups.Rows.Add(group, GroupText(group));
            }
        }

        private static void LocalizeGroups(DataTable groups)
        {
            foreach (DataRow row in groups.Rows)
            {
                int group = (int)row["ID"];
                row["Description"] = group == 0 ? DictionaryHelper.GetString(DictionaryConstants.NONE) : GroupText(group);
            }
        }

        private static string GroupText(int group)
        {
            return string.Format("{0} {1}", DictionaryHelper.GetString(DictionaryConstants.GROUP), group);
        }

        private static DataTable NewGroupsTable()
        {
            DataTable table = new DataTable("RalrefenGroups");
            table.Columns.Add("ID", typeof(int));
            table.Columns.Add("Description", typeof(string));
            return table;
        }

        /// <summary>
        /// Pairs of key and text id, in the order the combos show them.
        /// </summary>
        internal static IDictionary<T, string> Texts<T>(params object[] keysAndIds)
        {
            Dictionary<T, string> texts = new Dictionary<T, string>();
            for (int i = 0; i < keysAndIds.Length; i += 2)
            {
                texts.Add((T)keysAndIds[i], DictionaryHelper.GetString((short)keysAndIds[i + 1]));
            }
            return texts;
        }
    }
}
