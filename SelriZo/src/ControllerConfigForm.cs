/*
 * Shows the session's current controller in a single shared form and writes edits back to it and
 * to the database. On Load the lists are filled in the current language, the boxes are filled from
 * the controller, Save is shown or hidden by grant level, and the form then follows session
 * events. Save runs the checks, copies the boxes into the same controller object and writes it; if
 * the controller type or the communication type changed, the site's copy is reloaded and set again
 * as current. Which connection boxes are enabled depends on IsSlave and the chosen communication
 * type, and CheckData reads those Enabled flags, so SetConnectionFieldsState must run before any
 * check. The four relay rows live in parallel arrays where index r is relay r+1.
 */
using System;
using System.Collections.Generic;
using System.IO.Ports;
using System.Windows.Forms;
using SelriZo.AccessPersistence;
using SelriZo.Common;
using SelriZo.Dictionary;

namespace SelriZo
{
    /// <summary>
    /// Singleton page that edits the stored configuration of the session's current controller:
    /// main data, how it is reached, operating options and relays.
    /// </summary>
    public partial class ControllerConfigForm : Form
    {
        /// <summary>
        /// Set on the first read of Instance; nothing in this class sets it back to null.
        /// </summary>
        private static ControllerConfigForm _instance;
        /// <summary>
        /// The four relay arrays are read together by index, and the loops take relayModes.Length
        /// as the bound, so all four must keep the same length and the same relay order.
        /// </summary>
        private TextBox[] relayDescriptions;
        private ComboBox[] relayModes;
        private TextBox[] relayTimes;
        private ComboBox[] relayReaders;

        /// <summary>
        /// Created on first access; every caller shares the same page.
        /// </summary>
        public static ControllerConfigForm Instance
        {
            get
            {
                // The first read runs the constructor, which also fills the list of serial ports.
                if (_instance == null)
                {
                    _instance = new ControllerConfigForm();
                }
                return _instance;
            }
        }

        private ControllerConfigForm()
        {
            InitializeComponent();
            relayDescriptions = new TextBox[] { txtRelayDescription1, txtRelayDescription2, txtRelayDescription3, txtRelayDescription4 };
            relayModes = new ComboBox[] { cboRelayMode1, cboRelayMode2, cboRelayMode3, cboRelayMode4 };
            relayTimes = new TextBox[] { txtRelayTime1, txtRelayTime2, txtRelayTime3, txtRelayTime4 };
            relayReaders = new ComboBox[] { cboRelayReader1, cboRelayReader2, cboRelayReader3, cboRelayReader4 };
            // The port list is read only here, when the form is built. GetObjectData sets
            // cboPort.Text directly, so a stored port that is not in this list still shows.
            cboPort.Items.AddRange(SerialPort.GetPortNames());
        }

        #region Shared with NewControllerForm

        /// <summary>
        /// A controller is told apart by its address and group, the pair the masters list shows as
        /// [address/group]: address 5 in group 12 gives 5012.
        /// </summary>
        internal static int BuildHashKey(int address, int group)
        {
            // Distinct pairs give distinct keys only while the group stays between 0 and 999:
            // address 1 in group 1000 and address 2 in group 0 both give 2000.
            return address * 1000 + group;
        }

        /// <summary>
        /// Reports the first failed rule and focuses its box; always returns false.
        /// </summary>
        internal static bool CheckFailed(Control ctrl, short messageId)
        {
            // The first argument is the message text and the second is the caption, which is
            // always the text for CHECK_INPUT_DATA.
            MessageBox.Show(DictionaryHelper.GetString(messageId),
                DictionaryHelper.GetString(DictionaryConstants.CHECK_INPUT_DATA),
                MessageBoxButtons.OK, MessageBoxIcon.Warning);
            ctrl.Focus();
            // Returning false lets every check write return CheckFailed(...) and stop at its first
            // failing rule.
            return false;
        }

        /// <summary>
        /// The rules both screens share: a name, a location, whole numbers for address and group,
        /// and no other controller of the site with the same address and group.
        /// </summary>
        internal static bool CheckMainData(TextBox name, TextBox location, TextBox address, TextBox group, int controllerId)
        {
            // The checks run in the order of the form, so the first blank or bad box is the one
            // reported. Trim makes a name made only of spaces count as empty.
            if (name.Text.Trim().Length == 0)
                return CheckFailed(name, DictionaryConstants.PLEASE_TYPE_CONTROLLER_NAME);
            if (location.Text.Trim().Length == 0)
                return CheckFailed(location, DictionaryConstants.PLEASE_TYPE_CONTROLLER_LOCATION);
            // Both numbers must pass IsValidInteger before the int.Parse calls below use them.
            if (!UIUtils.IsValidInteger(address.Text))
                return CheckFailed(address, DictionaryConstants.CHECK_INPUT_DATA);
            if (!UIUtils.IsValidInteger(group.Text))
                return CheckFailed(group, DictionaryConstants.CHECK_INPUT_DATA);
            int hashKey = BuildHashKey(int.Parse(address.Text), int.Parse(group.Text));
            // The edited controller's id goes in with the key. Any count above zero rejects the
            // pair, and focus goes to the address box.
            if (CurrentSession.CurrentSite.CountExistentControllersByHashKey(hashKey, controllerId) > 0)
                return CheckFailed(address, DictionaryConstants.A_CONTROLLER_WITH_SAME_DATA_ALREADY_EXISTS);
            return true;
        }

        #endregion

        #region Event handlers

        /// <summary>
        /// The page may be built while the current controller is being set, so it reads the
        /// controller here and only then follows the session.
        /// </summary>
        private void ControllerConfigForm_Load(object sender, EventArgs e)
        {
            // The combo sources must be bound before GetObjectData sets their SelectedValue.
            // Without a source, a selection has nothing to match.
            LocalizeThis();
            if (CurrentSession.CurrentController != null)
            {
                GetObjectData();
            }
            // The grant level is applied even when there is no current controller yet.
            ProcessGrantLevel();
            // From here on, a controller switch refills the boxes and reapplies the grant level, a
            // configuration change refills them, a language change relabels them, and real-time
            // events lock the command panel.
            CurrentSession.CurrentControllerChanged += CurrentSession_CurrentControllerChanged;
            CurrentSession.CurrentControllerConfigurationChanged += CurrentSession_CurrentControllerConfigurationChanged;
            CurrentSession.LanguageChanged += CurrentSession_LanguageChanged;
            CurrentSession.RealTimeEventsChanged += CurrentSession_RealTimeEventsChanged;
        }

        void CurrentSession_CurrentControllerChanged(object sender, EventArgs<Controller> e)
        {
            // When the current controller becomes null, for example during the reload in
            // btnSave_Click, the boxes keep their old values and only the grant level is applied.
            if (CurrentSession.CurrentController != null)
            {
                GetObjectData();
            }
            ProcessGrantLevel();
        }

        void CurrentSession_CurrentControllerConfigurationChanged(object sender, EventArgs<Controller> e)
        {
            // The refill reads CurrentSession.CurrentController, not e.Value. e.Value only decides
            // whether a refill happens.
            if (e.Value != null)
            {
                GetObjectData();
            }
        }

        void CurrentSession_LanguageChanged()
        {
            LocalizeThis();
        }

        void CurrentSession_RealTimeEventsChanged(object sender, EventArgs<bool> e)
        {
            // The commands panel is disabled while real-time events are on, that is, when e.Value
            // is true.
            pnlCommands.Enabled = !e.Value;
        }

        private void cboType_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The enabled connection boxes are worked out again whenever this selection changes.
            SetConnectionFieldsState();
        }

        private void btnSave_Click(object sender, EventArgs e)
        {
            Controller controller = CurrentSession.CurrentController;
            // The null test must come first, because CheckData reads the current controller's Id.
            if (controller == null || !CheckData())
            {
                return;
            }
            // The controller object's class follows how it is reached, so a new type or channel
            // is read back from the database as a new object once saved.
            bool reload = !controller.ControllerType.Equals(cboControllerType.SelectedValue)
                || !controller.CommunicationType.Equals(cboCommunicationType.SelectedValue);
            // The boxes go into the live object before the write, so the object keeps the edits
            // even if the database write fails.
            PutObjectData(controller);
            if (SiteConfiguration.WriteControllerConfigToDb(controller).Equals(DatabaseOpOutcome.Success))
            {
                MessageBox.Show(DictionaryHelper.GetString(DictionaryConstants.CONTROLLER_CONFIG_SUCCESSFULLY_SAVED),
                    DictionaryHelper.GetString(DictionaryConstants.SAVE_CONTROLLER_CONFIG),
                    MessageBoxButtons.OK, MessageBoxIcon.Information);
                if (reload)
                {
                    // The indexer read below expects an entry under the same id again after
                    // GetController.
                    CurrentSession.CurrentSite.Site.RemoveController(controller.Id);
                    CurrentSession.CurrentSite.GetController(controller.Id);
                    // The old object already holds the new type and channel, so the pages that
                    // compare the two let it go first.
                    CurrentSession.CurrentController = null;
                    CurrentSession.CurrentController = CurrentSession.CurrentSite.Site.Controllers[controller.Id];
                }
                // After a reload this passes the new object, because CurrentController was
                // replaced just above.
                CurrentSession.OnControllerUpdatedOrDeleted(CurrentSession.CurrentController);
            }
            else
            {
                MessageBox.Show(DictionaryHelper.GetString(DictionaryConstants.ERROR_SAVING_CONTROLLER_CONFIG),
                    DictionaryHelper.GetString(DictionaryConstants.SAVE_CONTROLLER_CONFIG),
                    MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        #endregion

        #region Helper methods

        private void LocalizeThis()
        {
            btnSave.Text = DictionaryHelper.GetString(DictionaryConstants.SAVE);
            grpMainData.Text = DictionaryHelper.GetString(DictionaryConstants.MAIN_DATA);
            // Field labels get a trailing colon. Group titles, the check box and the relay column
            // headers do not.
            lblName.Text = DictionaryHelper.GetString(DictionaryConstants.CONTROLLER_NAME) + ":";
            lblDescription.Text = DictionaryHelper.GetString(DictionaryConstants.DESCRIPTION) + ":";
            lblLocation.Text = DictionaryHelper.GetString(DictionaryConstants.LOCATION) + ":";
            lblAddress.Text = DictionaryHelper.GetString(DictionaryConstants.ADDRESS) + ":";
            lblGroup.Text = DictionaryHelper.GetString(DictionaryConstants.GROUP) + ":";
            lblPassword.Text = DictionaryHelper.GetString(DictionaryConstants.PASSWORD) + ":";
            lblPassCode.Text = DictionaryHelper.GetString(DictionaryConstants.PASSCODE) + ":";
            grpConnection.Text = DictionaryHelper.GetString(DictionaryConstants.CONNECTION_DATA);
            lblControllerType.Text = DictionaryHelper.GetString(DictionaryConstants.CONTROLLER_TYPE) + ":";
            lblMaster.Text = DictionaryHelper.GetString(DictionaryConstants.MASTER_CONTROLLER) + ":";
            lblCommunicationType.Text = DictionaryHelper.GetString(DictionaryConstants.COMMUNICATION_TYPE) + ":";
            lblPort.Text = DictionaryHelper.GetString(DictionaryConstants.PORT) + ":";
            lblBaudRate.Text = DictionaryHelper.GetString(DictionaryConstants.BAUD_RATE) + ":";
            lblIpAddress.Text = DictionaryHelper.GetString(DictionaryConstants.IP_ADDRESS) + ":";
            lblTcpPort.Text = DictionaryHelper.GetString(DictionaryConstants.TCP_PORT) + ":";
            lblModemName.Text = DictionaryHelper.GetString(DictionaryConstants.MODEM_NAME) + ":";
            lblPhoneNumber.Text = DictionaryHelper.GetString(DictionaryConstants.PHONE_NUMBER) + ":";
            lblUsbMode.Text = DictionaryHelper.GetString(DictionaryConstants.USBMODE) + ":";
            grpOperatingData.Text = DictionaryHelper.GetString(DictionaryConstants.OPERATING_DATA);
            lblApb.Text = DictionaryHelper.GetString(DictionaryConstants.ANTI_PASSBACK) + ":";
            chkBuzzer.Text = DictionaryHelper.GetString(DictionaryConstants.BUZZER);
            grpRelays.Text = DictionaryHelper.GetString(DictionaryConstants.RELAY);
            lblRelayDescription.Text = DictionaryHelper.GetString(DictionaryConstants.DESCRIPTION);
            lblRelayMode.Text = DictionaryHelper.GetString(DictionaryConstants.OPERATION);
            lblRelayTime.Text = DictionaryHelper.GetString(DictionaryConstants.TIME);
            lblRelayReader.Text = DictionaryHelper.GetString(DictionaryConstants.READER);
            lblRelay1.Text = DictionaryHelper.GetString(DictionaryConstants.RELAY_1);
            lblRelay2.Text = DictionaryHelper.GetString(DictionaryConstants.RELAY_2);
            lblRelay3.Text = DictionaryHelper.GetString(DictionaryConstants.RELAY_3);
            lblRelay4.Text = DictionaryHelper.GetString(DictionaryConstants.RELAY_4);
            // The lists are rebuilt in the new language and keep their selections.
            BindCombo(cboControllerType, UiDataSources.ControllerTypes);
            BindCombo(cboCommunicationType, UiDataSources.CommunicationTypes);
            BindCombo(cboUsbMode, UiDataSources.UsbModes);
            // Texts takes pairs of an enum value and its dictionary id, in that order.
            BindCombo(cboApb, UiDataSources.Texts<ApbMode>(ApbMode.Disabled, DictionaryConstants.APB_DISABLED,
                ApbMode.Wiegand1InWiegand2Out, DictionaryConstants.APB_WIEGAND1_IN_WIEGAND2_OUT,
                ApbMode.Wiegand2InWiegand1Out, DictionaryConstants.APB_WIEGAND2_IN_WIEGAND1_OUT));
            for (int r = 0; r < relayModes.Length; r++)
            {
                // Each relay row has its own mode and reader combos, so each one is rebound on its
                // own.
                BindCombo(relayModes[r], UiDataSources.Texts<RelayOperationMode>(RelayOperationMode.Pulse, DictionaryConstants.PULSE,
                    RelayOperationMode.Step, DictionaryConstants.STEP, RelayOperationMode.Timed, DictionaryConstants.TIMED));
                BindCombo(relayReaders[r], UiDataSources.Texts<RelayReaderType>(RelayReaderType.Rf, DictionaryConstants.RF,
                    RelayReaderType.Wiegand1, DictionaryConstants.WIEGAND_1, RelayReaderType.Wiegand2, DictionaryConstants.WIEGAND_2));
            }
        }

        private static void BindCombo<T>(ComboBox combo, IDictionary<T, string> source)
        {
            // SetupComboSource replaces the source, so the selection is saved first and put back
            // afterwards. On the first bind it is null, so the combo keeps its default entry.
            object value = combo.SelectedValue;
            UIUtils.SetupComboSource<T>(combo, source);
            if (value != null) combo.SelectedValue = value;
        }

        private void GetObjectData()
        {
            // Callers check CurrentController for null before this runs.
            Controller controller = CurrentSession.CurrentController;
            txtName.Text = controller.ControllerName;
            txtDescription.Text = controller.Description;
            txtLocation.Text = controller.Location;
            txtAddress.Text = controller.Address.ToString();
            txtGroup.Text = controller.Group.ToString();
            txtPassword.Text = controller.Password;
            txtPassCode.Text = controller.PassCode;
            cboControllerType.SelectedValue = controller.ControllerType;
            // Masters are the site's other clone controllers; with none the list holds one empty
            // entry under 0.
            UIUtils.SetupComboSource<int>(cboMaster, SiteConfiguration.GetMasterControllersDictionary(controller.Id));
            cboMaster.SelectedValue = controller.MasterControllerId;
            cboCommunicationType.SelectedValue = controller.CommunicationType;
            // Port, baud rate and modem name are set through Text, so stored values show even when
            // they are not in the lists.
            cboPort.Text = controller.ComPort;
            cboBaudRate.Text = controller.BaudRate.ToString();
            txtIpAddress.Text = controller.IpAddress;
            txtTcpPort.Text = controller.TcpPort.ToString();
            // The modem list is rebuilt from SystemModems on every fill, before the stored name is
            // put into Text.
            cboModemName.Items.Clear();
            foreach (string modemName in SystemModems.Dictionary.Keys)
            {
                cboModemName.Items.Add(modemName);
            }
            cboModemName.Text = controller.ModemName;
            txtPhoneNumber.Text = controller.PhoneNumber;
            cboUsbMode.SelectedValue = controller.UsbMode;
            cboApb.SelectedValue = controller.Apb;
            chkBuzzer.Checked = controller.Buzzer;
            for (int r = 0; r < relayModes.Length; r++)
            {
                // Relays are keyed 1 to 4, so row r reads key r+1. For example, row 0 is relay 1.
                ControllerRelay relay = controller.Relays[r + 1];
                relayDescriptions[r].Text = relay.Description;
                relayModes[r].SelectedValue = relay.OpMode;
                relayTimes[r].Text = relay.TimeValue.ToString();
                relayReaders[r].SelectedValue = relay.ReaderType;
            }
            // This runs last, so the enabled boxes match the controller type and communication
            // type just set above.
            SetConnectionFieldsState();
        }

        /// <summary>
        /// Call only after CheckData, which makes every number box parse.
        /// </summary>
        private void PutObjectData(Controller controller)
        {
            // Name, location, IP address and phone number are trimmed. The description, password
            // and pass code are stored as typed, matching the untrimmed length checks in
            // CheckData.
            controller.ControllerName = txtName.Text.Trim();
            controller.Description = txtDescription.Text;
            controller.Location = txtLocation.Text.Trim();
            controller.Address = int.Parse(txtAddress.Text);
            controller.Group = int.Parse(txtGroup.Text);
            // The key is rebuilt from the saved pair: address 5 and group 12 give 5012.
            controller.HashKey = BuildHashKey(controller.Address, controller.Group);
            controller.Password = txtPassword.Text;
            controller.PassCode = txtPassCode.Text;
            controller.ControllerType = (ControllerType)cboControllerType.SelectedValue;
            // Controllers that are not slaves always store master id 0.
            controller.MasterControllerId = IsSlave ? (int)cboMaster.SelectedValue : 0;
            controller.CommunicationType = (CommunicationType)cboCommunicationType.SelectedValue;
            controller.ComPort = cboPort.Text;
            // Baud rate and TCP port change only when their boxes parse. CheckData checks them
            // only when they are enabled, so a disabled box with other text leaves the old value.
            if (UIUtils.IsValidInteger(cboBaudRate.Text)) controller.BaudRate = int.Parse(cboBaudRate.Text);
            controller.IpAddress = txtIpAddress.Text.Trim();
            if (UIUtils.IsValidInteger(txtTcpPort.Text)) controller.TcpPort = int.Parse(txtTcpPort.Text);
            controller.ModemName = cboModemName.Text;
            controller.PhoneNumber = txtPhoneNumber.Text.Trim();
            controller.UsbMode = (UsbVirtualComMode)cboUsbMode.SelectedValue;
            controller.Apb = (ApbMode)cboApb.SelectedValue;
            controller.Buzzer = chkBuzzer.Checked;
            for (int r = 0; r < relayModes.Length; r++)
            {
                ControllerRelay relay = controller.Relays[r + 1];
                relay.Description = relayDescriptions[r].Text;
                relay.OpMode = (RelayOperationMode)relayModes[r].SelectedValue;
                // This parse holds because CheckData requires all four relay time boxes to be
                // whole numbers, whatever the relay mode.
                relay.TimeValue = int.Parse(relayTimes[r].Text);
                relay.ReaderType = (RelayReaderType)relayReaders[r].SelectedValue;
            }
        }

        private bool IsSlave
        {
            // Equals is true only when SelectedValue is the same enum type and value. A null
            // selection gives false.
            get { return ControllerType.SlaveController.Equals(cboControllerType.SelectedValue); }
        }

        /// <summary>
        /// A slave is reached through its master, so it has a master and no channel of its own;
        /// other controllers use only the fields of their communication type.
        /// </summary>
        private void SetConnectionFieldsState()
        {
            // A null channel makes every communication-type test below false, which disables all
            // channel boxes for a slave. A Serial controller enables port and baud rate, Usb
            // enables port and USB mode, Tcpip enables IP address and TCP port, and Modem enables
            // modem name and phone number.
            object channel = IsSlave ? null : cboCommunicationType.SelectedValue;
            cboMaster.Enabled = IsSlave;
            cboCommunicationType.Enabled = !IsSlave;
            cboPort.Enabled = CommunicationType.Serial.Equals(channel) || CommunicationType.Usb.Equals(channel);
            cboBaudRate.Enabled = CommunicationType.Serial.Equals(channel);
            txtIpAddress.Enabled = txtTcpPort.Enabled = CommunicationType.Tcpip.Equals(channel);
            cboModemName.Enabled = txtPhoneNumber.Enabled = CommunicationType.Modem.Equals(channel);
            cboUsbMode.Enabled = CommunicationType.Usb.Equals(channel);
        }

        /// <summary>
        /// The first failing rule is reported and its box focused. Passwords have the device's
        /// fixed lengths: 10 characters, and 5 for the pass code.
        /// </summary>
        private bool CheckData()
        {
            // btnSave_Click has already checked that the current controller is not null.
            int controllerId = CurrentSession.CurrentController.Id;
            if (!CheckMainData(txtName, txtLocation, txtAddress, txtGroup, controllerId))
                return false;
            if (txtPassword.Text.Length == 0)
                return CheckFailed(txtPassword, DictionaryConstants.PLEASE_TYPE_CONTROLLER_PASSWORD);
            if (txtPassword.Text.Length != 10)
                return CheckFailed(txtPassword, DictionaryConstants.PASSWORD_LENGTH_MUST_BE_10_CHARACTERS);
            if (txtPassCode.Text.Length == 0)
                return CheckFailed(txtPassCode, DictionaryConstants.PLEASE_TYPE_CONTROLLER_PASSCODE);
            if (txtPassCode.Text.Length != 5)
                return CheckFailed(txtPassCode, DictionaryConstants.PASSCODE_LENGTH_MUST_BE_5_CHARACTERS);
            // 0 is the key of the empty entry that the masters list holds when there are no
            // masters.
            if (IsSlave && (cboMaster.SelectedValue == null || (int)cboMaster.SelectedValue == 0))
                return CheckFailed(cboMaster, DictionaryConstants.PLEASE_SELECT_MASTER_CONTROLLER);
            // The channel checks below run only for enabled boxes, so each communication type is
            // checked only on its own fields. For example, Tcpip checks the IP address and TCP
            // port but not the port or baud rate.
            if (cboPort.Enabled && cboPort.Text.Trim().Length == 0)
                return CheckFailed(cboPort, DictionaryConstants.PLEASE_SELECT_COM_PORT);
            if (cboBaudRate.Enabled && !UIUtils.IsValidInteger(cboBaudRate.Text))
                return CheckFailed(cboBaudRate, DictionaryConstants.CHECK_INPUT_DATA);
            if (txtIpAddress.Enabled && !UIUtils.IsValidIpAddress(txtIpAddress.Text.Trim()))
                return CheckFailed(txtIpAddress, DictionaryConstants.PLEASE_TYPE_A_VALID_IP_ADDRESS);
            if (txtTcpPort.Enabled && !UIUtils.IsValidInteger(txtTcpPort.Text))
                return CheckFailed(txtTcpPort, DictionaryConstants.PLEASE_TYPE_A_VALID_TCP_PORT_NUMBER);
            if (txtPhoneNumber.Enabled && txtPhoneNumber.Text.Trim().Length == 0)
                return CheckFailed(txtPhoneNumber, DictionaryConstants.PLEASE_TYPE_MODEM_NUMBER);
            foreach (TextBox relayTime in relayTimes)
            {
                if (!UIUtils.IsValidInteger(relayTime.Text))
                    return CheckFailed(relayTime, DictionaryConstants.CHECK_INPUT_DATA);
            }
            return true;
        }

        /// <summary>
        /// Only the Configurator may save.
        /// </summary>
        private void ProcessGrantLevel()
        {
            // This is applied again on Load and on every controller switch.
            btnSave.Visible = CurrentSession.CurrentGrantLevel == GrantLevel.Configurator;
        }

        #endregion
    }
}
