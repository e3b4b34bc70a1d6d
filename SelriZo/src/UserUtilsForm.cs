/*
 * Adds many placeholder users to the current site in one go, from a numeric range of either
 * transmitter codes or Wiegand card codes. One shared form instance gathers the common groups and
 * time schedule, the per-button groups and relays, and the code range. A check method validates
 * these inputs, a template User is filled from them, and the site returns a BackgroundWorker that
 * does the inserts. Progress arrives through the site's BatchItemAdded event and ends in one of
 * the two completion handlers. In transmitter-plus-Wiegand mode the Wiegand range is derived from
 * the transmitter codes. Session events keep the texts, the Wiegand display format and the command
 * panel in step.
 */
using SelriZo.Common;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using SelriZo.Dictionary;

namespace SelriZo
{
    public partial class UserUtilsForm : Form
    {
        /// <summary>
        /// Upper limit on end minus start plus one, checked before anything is sent to the site.
        /// For example, a range from 4000 to 7000 is 3001 items and is refused, while 4000 to 6999
        /// passes.
        /// </summary>
        private const int MAX_BATCH_SIZE = 3000;

        /// <summary>
        /// Raised only while SetupCombos binds data sources. Binding fires SelectedValueChanged on
        /// the group combos, and this flag makes UpdateAvailableGroups ignore those calls until
        /// every combo has its source.
        /// </summary>
        private bool loadTime;

        /// <summary>
        /// Distinct non-zero group IDs, mapped to their descriptions, taken from the four common
        /// group combos. It is sorted by ID and is the shared list shown in every transmitter
        /// button's group combo.
        /// </summary>
        private SortedList<int, string> _availableGroups = new SortedList<int, string>();

        /// <summary>
        /// Worker handed back by the site for the running batch, or null when no batch is running.
        /// The completion handlers dispose it and null it, and Abort only acts while it is set.
        /// </summary>
        private BackgroundWorker worker;

        /// <summary>
        /// Default adds transmitters and Wiegand cards as separate batches. TransmitterPlusWiegand
        /// adds, with each transmitter, a card whose code is derived from the transmitter code.
        /// </summary>
        private enum BatchMode : int
        {
            Default = 0,
            TransmitterPlusWiegand = 1
        }

        #region Headers

        /// <summary>
        /// Backing field of CurrentBatchMode. Writing it directly skips the appearance update done
        /// by the property setter.
        /// </summary>
        private BatchMode _currentBatchMode;

        #endregion

        #region Singleton Pattern Implementation

        private static UserUtilsForm _instance;

        /// <summary>
        /// The form is created on first access and the same object is returned on every later
        /// access. The constructor is private, so this is the only way to get one.
        /// </summary>
        public static UserUtilsForm Instance
        {
            get
            {
                if (_instance == null) _instance = new UserUtilsForm();
                return _instance;
            }
        }

        #endregion

        private UserUtilsForm()
        {
            // The controls must exist before StartFormLogics binds and localizes them.
            InitializeComponent();
            
            StartFormLogics();
            // Set through the property, not the field, so the button height, its text and the
            // Wiegand group state are applied at start.
            CurrentBatchMode = BatchMode.Default;
        }

        private void UserUtilsForm_Load(object sender, EventArgs e)
        {
            
        }
        
        /// <summary>
        /// Binds combos first, so that UpdateAvailableGroups, run after loadTime is cleared, can
        /// read real selections and fill the button group lists. Localization and the default
        /// transmitter type follow. The command panel is disabled while the session streams
        /// real-time events.
        /// </summary>
        private void StartFormLogics()
        {
            SetupCombos();
            SetupWiegandFormat();
            UpdateAvailableGroups();
            LocalizeThis();
            cboType.SelectedValue = TransmitterType.Transmitter;
            pnlCommands.Enabled = !CurrentSession.RealTimeEvents;

            #region Start referencia subscripitions

            // These session subscriptions are never removed here. The form lives as a singleton,
            // so they last as long as that instance.
            CurrentSession.LanguageChanged += new SignalEventHandler(CurrentSession_LanguageChanged);
            CurrentSession.RealTimeEventsChanged += new EventHandler<EventArgs<bool>>(CurrentSession_RealTimeEventsChanged);
            CurrentSession.WiegandFormatChanged += new SignalEventHandler(CurrentSession_WiegandFormatChanged);

            #endregion
        }
        
        private void CurrentSession_WiegandFormatChanged()
        {
            SetupWiegandFormat();
        }

        private void CurrentSession_RealTimeEventsChanged(object sender, EventArgs<bool> e)
        {
            // Commands are usable only when real-time events are off. This keeps the same rule
            // that StartFormLogics and StopActivityShow use.
            pnlCommands.Enabled = !e.Value;
        }

        private void CurrentSession_LanguageChanged()
        {
            LocalizeThis();
            // Rebinding is needed because the relay and type lists hold localized display texts.
            // The helpers below keep each combo's current selection.
            UpdateComboSourcesForLanguage();
        }

        private void UpdateComboSourcesForLanguage()
        {
            for (int i = 1; i <= 4; i++)
            {
                // The buttons are found by control name, so uctb1 to uctb4 must keep those names
                // inside grpTransmitters.
                UcTransmitterButton uctb = grpTransmitters.Controls[string.Format("uctb{0}", i)] as UcTransmitterButton;
                UpdateButtonRelaysComboLanguage(uctb.cboRelay);
            }

            UpdateTypeComboLanguage(cboType);
        }

        private static void UpdateButtonRelaysComboLanguage(ComboBox combo)
        {
            // Expects the combo to have a selection. The unboxing cast to int needs a non-null
            // SelectedValue, which is then restored after the source is rebuilt with new texts.
            int sel = (int)combo.SelectedValue;
            UIUtils.SetupComboSource<int>(combo, UiDataSources.ButtonRelays);
            combo.SelectedValue = sel;
        }

        private static void UpdateTypeComboLanguage(ComboBox combo)
        {
            // Same pattern as the relay combo: keep the selected enum value, rebuild the localized
            // source, then select the value again.
            TransmitterType sel = (TransmitterType)combo.SelectedValue;
            UIUtils.SetupComboSource<TransmitterType>(combo, UiDataSources.TransmitterTypes);
            combo.SelectedValue = sel;
        }
        
        private void LocalizeThis()
        {
            lblGroups.Text = DictionaryHelper.GetString(DictionaryConstants.GROUPS) + ":";
            lblTimeSchedule.Text = DictionaryHelper.GetString(DictionaryConstants.TIME_SCHEDULE) + ":";

            grpTransmitters.Text = DictionaryHelper.GetString(DictionaryConstants.ADD_TRANSMITTERS_BATCH);
            label1.Text = DictionaryHelper.GetString(DictionaryConstants.END_CODE) + ":";
            label4.Text = DictionaryHelper.GetString(DictionaryConstants.START_CODE) + ":";

            // The shown format name is looked up by the session's current Wiegand format, the same
            // way SetupWiegandFormat does it.
            lblWiegandFormat.Text = string.Format("({0})", UiDataSources.WiegandCodeFormats[CurrentSession.WiegandFormat]); ;

            grpCommondata.Text = DictionaryHelper.GetString(DictionaryConstants.COMMON_DATA);
            grpWiegands.Text = DictionaryHelper.GetString(DictionaryConstants.ADD_WIEGANDS_BATCH);
            label5.Text = DictionaryHelper.GetString(DictionaryConstants.END_CODE) + ":";
            label6.Text = DictionaryHelper.GetString(DictionaryConstants.START_CODE) + ":";
            btnAddWiegands.Text = DictionaryHelper.GetString(DictionaryConstants.ADD_WIEGANDS);
            grpCurrentActivity.Text = DictionaryHelper.GetString(DictionaryConstants.CURRENT_ACTIVITY_PROGRESS);
            btnAbort.Text = DictionaryHelper.GetString(DictionaryConstants.ABORT);

            // The letters A to D map to button slots 1 to 4. PutTransmittersFormData uses the same
            // order.
            uctb1.Text = DictionaryHelper.GetString(DictionaryConstants.BUTTON) + " A";
            uctb2.Text = DictionaryHelper.GetString(DictionaryConstants.BUTTON) + " B";
            uctb3.Text = DictionaryHelper.GetString(DictionaryConstants.BUTTON) + " C";
            uctb4.Text = DictionaryHelper.GetString(DictionaryConstants.BUTTON) + " D";

            lblType.Text = DictionaryHelper.GetString(DictionaryConstants.TYPE) + ":";
            chkIncludeWiegand.Text = DictionaryHelper.GetString(DictionaryConstants.INCLUDE_WIEGANDS);
            // The text follows the current batch mode, so a language change does not undo the
            // plus-Wiegand label set by SetupBatchModeAppearance.
            btnAddTransmitters.Text = _currentBatchMode.Equals(BatchMode.Default) ? DictionaryHelper.GetString(DictionaryConstants.ADD_TRANSMITTERS) : DictionaryHelper.GetString(DictionaryConstants.ADD_TRANSMITTERS_PLUS_WIEGANDS);
        }

        #region Control Properties

        private SortedList<int, string> AvailableGroups
        {
            get { return _availableGroups; }
            set { _availableGroups = value; }
        }

        private BatchMode CurrentBatchMode
        {
            get { return _currentBatchMode; }
            set 
            { 
                _currentBatchMode = value;
                // Every assignment refreshes the layout, even when the value does not change.
                SetupBatchModeAppearance();
            }
        }
        #endregion

        #region Controls SetEnable GET

        /// <summary>
        /// In plus-Wiegand mode the Wiegand group and its button are disabled, because the card
        /// range is filled from the transmitter codes. The card inputs switch to plain decimal, and
        /// the transmitter button grows from 40 to 66 pixels to fit its longer label. The Default
        /// branch re-enables the group but does not touch the input format or the codes already
        /// shown.
        /// </summary>
        private void SetupBatchModeAppearance()
        {
            switch (_currentBatchMode)
            {
                case BatchMode.Default:
                    btnAddTransmitters.Text = DictionaryHelper.GetString(DictionaryConstants.ADD_TRANSMITTERS);
                    btnAddTransmitters.Height = 40;
                    grpWiegands.Enabled = true;
                    btnAddWiegands.Enabled = true;
                    break;
                case BatchMode.TransmitterPlusWiegand:
                    btnAddTransmitters.Text = DictionaryHelper.GetString(DictionaryConstants.ADD_TRANSMITTERS_PLUS_WIEGANDS);
                    btnAddTransmitters.Height = 66;
                    grpWiegands.Enabled = false;
                    btnAddWiegands.Enabled = false;
                    ucWiegandStartCode.CodeInputFormat = WiegandCodeFormat.DecNoFormat;
                    ucWiegandEndCode.CodeInputFormat = WiegandCodeFormat.DecNoFormat;
                    TryShowIncludedWiegandCode();
                    break;
            }
        }

        #endregion
        #region aux

        private void SetupCombos()
        {
            // Suppresses UpdateAvailableGroups while the group combos get their sources. Otherwise
            // each binding would rebuild the button lists from half-bound combos.
            loadTime = true;
            UIUtils.SetupComboSource<int>(cboTimeSchedule, UiDataSources.TimeSchedules);

            // The first group slot lists only active groups, while slots 2 to 4 list all groups.
            // CheckCommonData requires that first slot to be set.
            UIUtils.SetupComboSource(cboGroup1, UiDataSources.RalrefenActiveGroups);
            UIUtils.SetupComboSource(cboGroup2, UiDataSources.RalrefenGroups);
            UIUtils.SetupComboSource(cboGroup3, UiDataSources.RalrefenGroups);
            UIUtils.SetupComboSource(cboGroup4, UiDataSources.RalrefenGroups);

            // All four button relay combos share one relay list, and cboType gets the transmitter
            // types. The designer's fixed time schedule items are replaced by the bound list on
            // the line above.
            UIUtils.SetupComboSource<int>(uctb1.cboRelay, UiDataSources.ButtonRelays);
            UIUtils.SetupComboSource<int>(uctb2.cboRelay, UiDataSources.ButtonRelays);
            UIUtils.SetupComboSource<int>(uctb3.cboRelay, UiDataSources.ButtonRelays);
            UIUtils.SetupComboSource<int>(uctb4.cboRelay, UiDataSources.ButtonRelays);
            UIUtils.SetupComboSource<TransmitterType>(cboType, UiDataSources.TransmitterTypes);

            loadTime = false;
        }

        private void SetupWiegandFormat()
        {
            // Both card controls display codes in the session's chosen format. Called at start and
            // on every WiegandFormatChanged event.
            ucWiegandStartCode.CodeShowFormat = CurrentSession.WiegandFormat;
            ucWiegandEndCode.CodeShowFormat = CurrentSession.WiegandFormat;
            lblWiegandFormat.Text = string.Format("({0})", UiDataSources.WiegandCodeFormats[CurrentSession.WiegandFormat]);
        }

        private void UpdateAvailableGroups()
        {
            // Returns at once during SetupCombos. StartFormLogics calls this method again once
            // binding is done.
            if (loadTime) return;

            ComboBox combo;
            string cboName = string.Empty;

            _availableGroups.Clear();

            for (int ix = 1; ix <= 4; ix++)
            {
                cboName = string.Format("cboGroup{0}", ix);
                combo = grpCommondata.Controls[cboName] as ComboBox;
                if (combo != null)
                {
                    if (combo.SelectedValue != null)
                    {
                        // The group combos are bound to data rows, so the ID and Description
                        // columns are read from the selected DataRowView. ID 0 is left out, and a
                        // group chosen in more than one slot is listed once. For example, slots
                        // holding 3, 0, 5 and 3 give the list {3, 5}.
                        int comboSelectedValue = (int)((System.Data.DataRowView)combo.SelectedItem)["ID"];
                        if (!_availableGroups.ContainsKey(comboSelectedValue)) 
                            if (comboSelectedValue != 0)
                            { 
                                _availableGroups.Add(comboSelectedValue, ((System.Data.DataRowView)combo.SelectedItem)["Description"].ToString()); 
                            }
                    }
                }
            }

            string innerCombo;
            UcTransmitterButton utb;
            for (int i = 1; i <= 4; i++)
            {
                innerCombo = string.Format("uctb{0}", i);
                utb = grpTransmitters.Controls[innerCombo] as UcTransmitterButton;
                // Each button's group combo is rebound to the rebuilt list. A button can therefore
                // only target groups chosen in the common data.
                if (utb != null) UpdateComboSource(utb.cboGroup);
            }
        }

        private void AvailableGroupsChanged(object sender, EventArgs e)
        {
            UpdateAvailableGroups();
        }

        /// <summary>
        /// A new BindingSource is made on every call so the combo picks up the rebuilt list. The
        /// earlier pick is kept if an equal key/value pair is still listed; otherwise the first
        /// entry, if any, is chosen.
        /// </summary>
        private void UpdateComboSource(ComboBox combo)
        {
            // The item is a boxed KeyValuePair. Contains compares it by value, so a match needs
            // both the same ID and the same description.
            object prevSel = combo.SelectedItem;

            BindingSource bs = new System.Windows.Forms.BindingSource();
            bs.DataSource = _availableGroups;

            combo.DataSource = bs;
            combo.DisplayMember = "Value";
            combo.ValueMember = "Key";

            // On the first bind there is no earlier item, and the selection is left to whatever
            // the binding chooses.
            if (prevSel != null)
            {
                if (combo.Items.Contains(prevSel))
                {
                    combo.SelectedItem = prevSel;
                }
                else if (combo.Items.Count > 0)
                {
                    combo.SelectedIndex = 0;
                }
            }
        }
        #endregion

        #region Check data validity

        private bool CheckCommonData()
        {
            // Every user of a batch takes the first group, which only a controller of the site gives.
            if (cboGroup1.SelectedValue != null) return true;
            // Reports the missing first group and moves focus to that combo.
            MessageBox.Show(DictionaryHelper.GetString(DictionaryConstants.NO_CONTROLLER_SELECTED), DictionaryHelper.GetString(DictionaryConstants.CHECK_INPUT_DATA), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            cboGroup1.Focus();
            return false;
        }

        private bool CheckTransmittersData()
        {
            bool result;
            Control errorCtrl = null;

            string message = DictionaryHelper.GetString(DictionaryConstants.CHECK_INPUT_DATA);
            string error = string.Empty;

            // If the common check fails it has already shown its own message. The error text stays
            // empty, so no second box appears and false is returned.
            result = CheckCommonData();

            if (result)
            {
                #region TransmitterStartCode Checkings
                
                // Each step runs only if all earlier ones passed, so just the first problem is
                // reported. MaskFull comes before int.Parse, which makes the parse safe. A full
                // prefix mask is three digits, range-checked to 1–255, and a full suffix mask is
                // five digits, checked up to 65535.
                if (!txtTransmittersStartCodePrefix.MaskFull)
                {
                    errorCtrl = txtTransmittersStartCodePrefix;
                    error = DictionaryHelper.GetString(DictionaryConstants.PLEASE_TYPE_TRANSMITTER_START_CODE_PREFIX);
                }
                else if (int.Parse(txtTransmittersStartCodePrefix.Text) < 1 || int.Parse(txtTransmittersStartCodePrefix.Text) > 255)
                {
                    errorCtrl = txtTransmittersStartCodePrefix;
                    error = DictionaryHelper.GetString(DictionaryConstants.INCORRECT_TRANSMITTER_CODE);
                }
                else if (!txtTransmittersStartCodeSuffix.MaskFull)
                {
                    errorCtrl = txtTransmittersStartCodeSuffix;
                    error = DictionaryHelper.GetString(DictionaryConstants.PLEASE_TYPE_TRANSMITTER_START_CODE_SUFFIX);
                }
                else if (int.Parse(txtTransmittersStartCodeSuffix.Text) > 65535)
                {
                    errorCtrl = txtTransmittersStartCodeSuffix;
                    error = DictionaryHelper.GetString(DictionaryConstants.INCORRECT_TRANSMITTER_CODE);
                }

                #endregion

                #region TransmitterEndCode Checkings

                else if (!txtTransmittersEndCodePrefix.MaskFull)
                {
                    errorCtrl = txtTransmittersEndCodePrefix;
                    error = DictionaryHelper.GetString(DictionaryConstants.PLEASE_TYPE_TRANSMITTER_END_CODE_PREFIX);
                }
                else if (int.Parse(txtTransmittersEndCodePrefix.Text) < 1 || int.Parse(txtTransmittersEndCodePrefix.Text) > 255)
                {
                    errorCtrl = txtTransmittersEndCodePrefix;
                    error = DictionaryHelper.GetString(DictionaryConstants.INCORRECT_TRANSMITTER_CODE);
                }
                else if (!txtTransmittersEndCodeSuffix.MaskFull)
                {
                    errorCtrl = txtTransmittersEndCodeSuffix;
                    error = DictionaryHelper.GetString(DictionaryConstants.PLEASE_TYPE_TRANSMITTER_END_CODE_SUFFIX);
                }
                else if (int.Parse(txtTransmittersEndCodeSuffix.Text) > 65535)
                {
                    errorCtrl = txtTransmittersEndCodeSuffix;
                    error = DictionaryHelper.GetString(DictionaryConstants.INCORRECT_TRANSMITTER_CODE);
                }

                #endregion

                else if (int.Parse(txtTransmittersEndCodePrefix.Text) < int.Parse(txtTransmittersStartCodePrefix.Text))
                {
                    errorCtrl = txtTransmittersEndCodePrefix;
                    error = DictionaryHelper.GetString(DictionaryConstants.END_CODE_PREFIX_MUST_BE_GREATER_THAN_START_CODE_PREFIX);
                }
                else if (int.Parse(txtTransmittersEndCodeSuffix.Text) < int.Parse(txtTransmittersStartCodeSuffix.Text))
                {
                    errorCtrl = txtTransmittersEndCodeSuffix;
                    error = DictionaryHelper.GetString(DictionaryConstants.END_CODE_PREFIX_MUST_BE_GREATER_THAN_START_CODE_PREFIX);
                }
            }

            // The control that failed gets focus after the message is closed.
            if (!string.IsNullOrEmpty(error))
            {
                MessageBox.Show(error, message, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                errorCtrl.Focus();
                result = false;
            }
            return result;
        }

        private bool CheckWiegandsData()
        {
            bool result;
            Control errorCtrl = null;

            string message = DictionaryHelper.GetString(DictionaryConstants.CHECK_INPUT_DATA);
            string error = string.Empty;

            result = CheckCommonData();

            if (result)
            {
                // CheckData lets an empty card pass, as the user forms need for unused slots.
                if (string.IsNullOrEmpty(ucWiegandStartCode.Code.Trim()) || !ucWiegandStartCode.CheckData())
                {
                    errorCtrl = ucWiegandStartCode;
                    error = DictionaryHelper.GetString(DictionaryConstants.PLEASE_TYPE_WIEGAND_START_CODE);
                }
                else if (string.IsNullOrEmpty(ucWiegandEndCode.Code.Trim()) || !ucWiegandEndCode.CheckData())
                {
                    errorCtrl = ucWiegandEndCode;
                    error = DictionaryHelper.GetString(DictionaryConstants.PLEASE_TYPE_WIEGAND_END_CODE);
                }
                else if (int.Parse(ucWiegandEndCode.Code) < int.Parse(ucWiegandStartCode.Code))
                {
                    errorCtrl = ucWiegandEndCode;
                    error = DictionaryHelper.GetString(DictionaryConstants.END_CODE_MUST_BE_GREATER_THAN_START_CODE);
                }
            }

            if (!string.IsNullOrEmpty(error))
            {
                MessageBox.Show(error, message, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                errorCtrl.Focus();
                result = false;
            }
            return result;
        }
        #endregion

        #region Backgound Work Code

        private void btnAddTransmitters_Click(object sender, EventArgs e)
        {
            BatchAddTransmitters();
        }

        /// <summary>
        /// Steps, in order: validate, size check, duplicate check against the site, template user,
        /// confirmation, then start the worker. Any failed step returns before the progress view is
        /// shown.
        /// </summary>
        private void BatchAddWiegands()
        {
            string info;
            string message = DictionaryHelper.GetString(DictionaryConstants.CHECK_INPUT_DATA);

            if (!CheckWiegandsData()) return;
            string startCodeData = ucWiegandStartCode.Code;
            string endCodeData = ucWiegandEndCode.Code;

            int startCode = int.Parse(startCodeData);
            int endCode = int.Parse(endCodeData);
            // Both ends are inclusive. For example, 1000 to 1099 gives 100 cards.
            int count = endCode - startCode + 1;
            if (count > MAX_BATCH_SIZE)
            {
                info = string.Format(DictionaryHelper.GetString(DictionaryConstants.MAXIMUM_BATCH_SIZE_IS_N_WIEGAND_CARDS), MAX_BATCH_SIZE);
                MessageBox.Show(info, message, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return;
            }

            // The site is asked with the code strings as typed. Any card already in range stops
            // the whole batch, rather than skipping those codes.
            int existentRangeCount = CurrentSession.CurrentSite.CountExistentWiegandsByRange(startCodeData, endCodeData);
            if (existentRangeCount > 0)
            {
                info = string.Format(DictionaryHelper.GetString(DictionaryConstants.WIEGANDS_N_ALREADY_EXISTENT), existentRangeCount);
                MessageBox.Show(info, message, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return;
            }

            message = DictionaryHelper.GetString(DictionaryConstants.OPERATION_COMPLETED);
            User user = new User();
            PutWiegandsFormData(user);

            info = string.Format(DictionaryHelper.GetString(DictionaryConstants.WIEGANDS_N_GOING_TO_BE_ADDED), count);
            // Dictionary texts hold a literal backslash-n. It is turned into a real line break for
            // the message box.
            info = info.Replace("\\n", "\n");
            if (MessageBox.Show(info, DictionaryHelper.GetString(DictionaryConstants.ADD_WIEGAND_CARDS),
            MessageBoxButtons.OKCancel, MessageBoxIcon.Question).Equals(System.Windows.Forms.DialogResult.Cancel))
                return;

            // The progress view is shown and the commands are disabled before the worker is
            // requested. The catch hides the view again if the site call throws.
            StartActivityShow(count);
            try
            {
                worker = CurrentSession.CurrentSite.BatchInsertWiegands(user, startCode, endCode);
                // This completion handler is what disposes the worker and re-enables the commands.
                worker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(wiegandsWorker_RunWorkerCompleted);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, DictionaryHelper.GetString(DictionaryConstants.GENERAL_EXCEPTION), MessageBoxButtons.OK, MessageBoxIcon.Error);
                StopActivityShow();

            }
        }

        private void BatchAddTransmitters()
        {
            string info;
            string message = DictionaryHelper.GetString(DictionaryConstants.CHECK_INPUT_DATA);

            if (!CheckTransmittersData()) return;
            // Only the five-digit suffixes form the numeric range. The start prefix is sent
            // separately as the model code for both the duplicate check and the insert. For
            // example, 045-00010 to 045-00019 gives count 10 with model 045.
            string startCodeData = txtTransmittersStartCodeSuffix.Text;
            string endCodeData = txtTransmittersEndCodeSuffix.Text;
            string transmittersModelCode = txtTransmittersStartCodePrefix.Text;
            int startCode = int.Parse(startCodeData);
            int endCode = int.Parse(endCodeData);
            int count = endCode - startCode + 1;
            if (count > MAX_BATCH_SIZE)
            {
                info = string.Format(DictionaryHelper.GetString(DictionaryConstants.MAXIMUM_BATCH_SIZE_IS_N_TRANSMITTERS), MAX_BATCH_SIZE);
                MessageBox.Show(info, message, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return;
            }

            int existentRangeCount = CurrentSession.CurrentSite.CountExistentTransmittersByRange(startCodeData, endCodeData, transmittersModelCode);
            if (existentRangeCount > 0)
            {
                info = string.Format(DictionaryHelper.GetString(DictionaryConstants.TRANSMITTERS_N_ALREADY_EXISTENT), existentRangeCount);
                MessageBox.Show(info, message, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return;
            }

            if (this._currentBatchMode.Equals(BatchMode.TransmitterPlusWiegand))
            {
                // In plus mode the derived card codes shown in the Wiegand controls are checked
                // too. A conflict on either kind of code stops the batch.
                existentRangeCount = CurrentSession.CurrentSite.CountExistentWiegandsByRange(ucWiegandStartCode.Code, ucWiegandEndCode.Code);
                if (existentRangeCount > 0)
                {
                    info = string.Format(DictionaryHelper.GetString(DictionaryConstants.WIEGANDS_N_ALREADY_EXISTENT), existentRangeCount);
                    MessageBox.Show(info, message, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    return;
                }

            }
            User user = new User();
            PutTransmittersFormData(user);

            info = string.Format(DictionaryHelper.GetString(DictionaryConstants.TRANSMITTERS_N_GOING_TO_BE_ADDED), count);
            info = info.Replace("\\n", "\n");
            if (MessageBox.Show(info, DictionaryHelper.GetString(DictionaryConstants.ADD_TRANSMITTERS),
            MessageBoxButtons.OKCancel, MessageBoxIcon.Question).Equals(System.Windows.Forms.DialogResult.Cancel))
                return;

            StartActivityShow(count);
            try
            {
                // The last argument tells the site to add a derived card with each transmitter.
                worker = CurrentSession.CurrentSite.BatchInsertTransmitters(user, startCode, endCode, transmittersModelCode, _currentBatchMode.Equals(BatchMode.TransmitterPlusWiegand));
                worker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(transmittersWorker_RunWorkerCompleted);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, DictionaryHelper.GetString(DictionaryConstants.GENERAL_EXCEPTION), MessageBoxButtons.OK, MessageBoxIcon.Error);
                StopActivityShow();
            }
        }

        private void transmittersWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            string info = string.Empty;

            try
            {
                // Reading e.Result throws when the work ended in an error. That case falls into
                // the catch below and is reported with the same aborted text as a user cancel.
                if (e.Cancelled)
                {
                    info = string.Format(DictionaryHelper.GetString(DictionaryConstants.PROCESS_ABORTED_BY_USER));
                }
                else
                {
                    int addedItems = (int)e.Result;

                    // The label is chosen by the mode at completion time, not by the mode used
                    // when the batch started.
                    if (_currentBatchMode.Equals(BatchMode.Default))
                        info = string.Format(DictionaryHelper.GetString(DictionaryConstants.TRANSMITTERS_N_SUCCESSFULLY_ADDED), addedItems);
                    else
                        info = string.Format(DictionaryHelper.GetString(DictionaryConstants.TRANSMITTERS_PLUS_WIEGANDS_N_SUCCESSFULLY_ADDED), addedItems);
                }
            }
            catch (Exception)
            {
                info = string.Format(DictionaryHelper.GetString(DictionaryConstants.PROCESS_ABORTED_BY_USER));
            }
            finally
            {
                // Runs on every outcome. It shows the message, removes the progress view, releases
                // the worker so Abort does nothing afterwards, and signals a new user so listeners
                // refresh.
                MessageBox.Show(info, DictionaryHelper.GetString(DictionaryConstants.PROCESS_COMPLETED), MessageBoxButtons.OK, MessageBoxIcon.Information);
                StopActivityShow();
                worker.Dispose();
                worker = null;
                // A blank User is passed; it serves only as the signal for listeners.
                CurrentSession.OnNewUserAdded(new User());
            }
        }

        private void wiegandsWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            string info = string.Empty;

            try
            {
                if (e.Cancelled)
                {
                    info = string.Format(DictionaryHelper.GetString(DictionaryConstants.PROCESS_ABORTED_BY_USER));
                }
                else
                {
                    // The result is the number of cards the worker reports as added. It may be
                    // lower than the requested count.
                    int addedItems = (int)e.Result;
                    info = string.Format(DictionaryHelper.GetString(DictionaryConstants.WIEGANDS_N_SUCCESSFULLY_ADDED), addedItems);
                }
            }
            catch (Exception)
            {
                info = string.Format(DictionaryHelper.GetString(DictionaryConstants.PROCESS_ABORTED_BY_USER));
            }
            finally
            {
                // Same cleanup as the transmitter handler: message, progress view off, worker
                // released, user-added signal.
                MessageBox.Show(info, DictionaryHelper.GetString(DictionaryConstants.PROCESS_COMPLETED), MessageBoxButtons.OK, MessageBoxIcon.Information);
                StopActivityShow();
                worker.Dispose();
                worker = null;
                CurrentSession.OnNewUserAdded(new User());
            }
        }

        private void StartActivityShow(int maxItems)
        {
            grpCurrentActivity.Visible = true;

            pbActivity.Minimum = 0;
            pbActivity.Value = 0;
            // The bar's maximum is the requested item count. BatchItemAdded values are read as the
            // number of items done so far.
            pbActivity.Maximum = maxItems;

            CurrentSession.CurrentSite.BatchItemAdded += new System.EventHandler<EventArgs<int>>(CurrentSite_BatchItemAdded);
            // Disabling the panel blocks a second batch while this one runs. StopActivityShow
            // restores it.
            pnlCommands.Enabled = false;
        }

        private void CurrentSite_BatchItemAdded(object sender, EventArgs<int> e)
        {
            // ProgressBar.Value rejects numbers outside the range set in StartActivityShow, so the
            // site must report counts from 0 to the requested count.
            pbActivity.Value = e.Value;
            lblActivity.Text = e.Value.ToString();
        }

        private void StopActivityShow()
        {
            grpCurrentActivity.Visible = false;
            // A new delegate still removes the handler added earlier, because delegates compare by
            // target and method.
            CurrentSession.CurrentSite.BatchItemAdded -= new System.EventHandler<EventArgs<int>>(CurrentSite_BatchItemAdded);
            Cursor = Cursors.Default;
            pnlCommands.Enabled = !CurrentSession.RealTimeEvents;
        }

        #endregion

        private void PutTransmittersFormData(User user)
        {
            PutCommonUserData(user);
            // The batch template fills transmitter slot 1 only. The type and the groups and relays
            // of buttons 1 to 4 are read from the matching uctb controls.
            user.Transmitters[1].Type = (TransmitterType)cboType.SelectedValue;
            for (int i = 1; i <= 4; i++)
            {
                UcTransmitterButton ucTrb = grpTransmitters.Controls[string.Format("uctb{0}", i)] as UcTransmitterButton;
                // A button's group value comes from _availableGroups, so it is always one of the
                // non-zero groups chosen in the common data.
                user.Transmitters[1].Buttons[i].RalrefenGroup = (int)ucTrb.cboGroup.SelectedValue;
                user.Transmitters[1].Buttons[i].Relay = (int)ucTrb.cboRelay.SelectedValue;
            }
            if (_currentBatchMode.Equals(BatchMode.TransmitterPlusWiegand)) PutWiegandGroupsInfo(user);
        }

        private void PutWiegandsFormData(User user)
        {
            PutCommonUserData(user);
            PutWiegandGroupsInfo(user);
        }

        private void PutWiegandGroupsInfo(User user)
        {
            for (int ix = 1; ix <= 4; ix++ )
            {
                // Card slot 1 takes the raw selections of all four common group combos, including
                // zero values, unlike the deduplicated button list.
                user.Wiegands[1].RalrefenGroups[ix] = (int)(grpCommondata.Controls[string.Format("cboGroup{0}", ix)] as ComboBox).SelectedValue;
            }
        }

        private void PutCommonUserData(User user)
        {
            // Id 0 and fixed dictionary texts mark each inserted user as a generic batch entry.
            // The site is expected to give real ids.
            user.Id = 0;
            user.FirstName = DictionaryHelper.GetString(DictionaryConstants.GENERIC_USER);
            user.LastName = DictionaryHelper.GetString(DictionaryConstants.UNDEFINED);
            user.Address = DictionaryHelper.GetString(DictionaryConstants.BATCH_INSERTED);
            user.TimeScheduleId = (int)cboTimeSchedule.SelectedValue;
            user.Status = UserStatus.Enabled;
            for (int i = 1; i <= 4; i++)
            {
                // Group slots 1 to 4 copy the common combos in order, found by their cboGroup
                // names.
                user.RalrefenGroups[i] = (int)(grpCommondata.Controls[string.Format("cboGroup{0}", i)] as ComboBox).SelectedValue;
            }
        }

        private void txtTransmittersStartCodePrefix_TextChanged(object sender, System.EventArgs e)
        {
            // Start and end prefixes are kept identical, so one batch always has a single model
            // prefix.
            txtTransmittersEndCodePrefix.Text = txtTransmittersStartCodePrefix.Text;
            TryShowIncludedWiegandCode();
        }

        private void TryShowIncludedWiegandCode()
        {
            // Does nothing in Default mode. In plus mode the card fields mirror the transmitter
            // range.
            if (_currentBatchMode.Equals(BatchMode.TransmitterPlusWiegand))
            {
                string newCode;
                
                if (txtTransmittersStartCodePrefix.MaskFull && txtTransmittersStartCodeSuffix.MaskFull)
                {
                    // The prefix and suffix are joined as, for example, 045-00010. That text is
                    // converted to a plain decimal card code.
                    newCode = string.Format("{0}-{1}", txtTransmittersStartCodePrefix.Text, txtTransmittersStartCodeSuffix.Text);
                    ucWiegandStartCode.Code = Wiegand.GetCode(newCode, WiegandCodeFormat.DecNoFormat);
                }
                else
                {
                    // An incomplete transmitter code clears the derived card code, so stale values
                    // cannot be shown.
                    ucWiegandStartCode.Code = string.Empty;
                }

                if (txtTransmittersEndCodePrefix.MaskFull && txtTransmittersEndCodeSuffix.MaskFull)
                {
                    newCode = string.Format("{0}-{1}", txtTransmittersEndCodePrefix.Text, txtTransmittersEndCodeSuffix.Text);
                    ucWiegandEndCode.Code = Wiegand.GetCode(newCode, WiegandCodeFormat.DecNoFormat);
                }
                else
                {
                    ucWiegandEndCode.Code = string.Empty;
                }
            }
        }

        private void txtTransmittersEndCodePrefix_TextChanged(object sender, EventArgs e)
        {
            // The mirror of the start prefix handler, so editing either prefix box updates the
            // other.
            txtTransmittersStartCodePrefix.Text = txtTransmittersEndCodePrefix.Text;
            TryShowIncludedWiegandCode();
        }

        private void btnAddWiegands_Click(object sender, EventArgs e)
        {
            BatchAddWiegands();
        }

        private void btnAbort_Click(object sender, EventArgs e)
        {
            // Only requests cancellation. The batch stops when the worker notices the request, and
            // the completion handler then reports it as cancelled.
            if (worker != null) worker.CancelAsync();
        }

        private void chkIncludeWiegand_CheckedChanged(object sender, System.EventArgs e)
        {
            // Goes through the property, so the layout and the derived card codes update at once.
            CurrentBatchMode = (chkIncludeWiegand.Checked? BatchMode.TransmitterPlusWiegand: BatchMode.Default);
        }

        private void txtTransmittersCodeSuffix_TextChanged(object sender, EventArgs e)
        {
            // Shared by both suffix boxes, so any suffix edit refreshes the derived card codes.
            TryShowIncludedWiegandCode();
        }
    }
}
