/*
 * Edits one User in a two-tab dialog: names, contact data, notes, picture, status, time schedule
 * and four groups on the first tab, and on the second three transmitters, three Wiegand cards, a
 * four-button layout and card groups. GetObjectData copies the user into the controls.
 * PutObjectData copies them back, and SaveUser calls it through CheckData only when every check
 * passes, then passes the user to the current site. The four group combos feed the button and card
 * group lists through UpdateAvailableGroups, which the loadTime flag holds off while combos are
 * being bound. The shared Instance follows the session's user, language and Wiegand format through
 * its event subscriptions.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using System.IO;
using SelriZo.Dictionary;
using SelriZo.Common;

using System.Collections;

namespace SelriZo
{
    public partial class UserDetailForm : Form
    {
        /// <summary>
        /// Number of transmitter and card slots.
        /// </summary>
        private const int MAX_DEVICES_NUM = 3;

        #region private data

        /// <summary>
        /// True only inside SetupCombos, so the SelectedValueChanged handlers that the designer
        /// wires to the group combos do not rebuild group lists against half-bound combos.
        /// </summary>
        private bool loadTime;
        /// <summary>
        /// The user being edited; the form writes into this object directly, so PutObjectData
        /// changes it before the site saves it.
        /// </summary>
        private User _currentUser = null;
        /// <summary>
        /// Picture file name shown and pending for the user; it is copied into PictureFilename only
        /// when the data is saved, so a discarded edit leaves the user's picture unchanged.
        /// </summary>
        private string _temporaryPictureName = null;
        private FormView _view;
        /// <summary>
        /// Shared form handed out by Instance; created once on first access and then reused.
        /// </summary>
        private static UserDetailForm _instance = null;

        private SortedList<int, string> _availableValidGroups = new SortedList<int, string>();    // ID Groups by combos 1..4 selections (No 0)
        private SortedList<int, string> _availableGroups = new SortedList<int, string>();         // ID Groups by combos 1..4 selections (include 0)
        private string _userPicture = String.Empty;


        #endregion

        #region Singleton

        /// <summary>
        /// Used only by Instance; StartFormLogics subscribes this form to session events.
        /// </summary>
        private UserDetailForm()
        {
            InitializeComponent();
            StartFormLogics();
        }

        /// <summary>
        /// Creates the shared form on first access and returns that same object on every later
        /// access.
        /// </summary>
        public static UserDetailForm Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new UserDetailForm();
                }
                return _instance;
            }
        }

        #endregion

        #region Constructor

        /// <summary>
        /// Builds a form for the given user without localizing it, setting the Wiegand format or
        /// subscribing to session events. Combos are bound first so the SelectedValue assignments
        /// made when CurrentUser loads the user have lists to match against.
        /// </summary>
        public UserDetailForm(User user)
        {
            InitializeComponent();
            SetupCombos();
            CurrentUser = user;
        }

        #endregion

        #region setup combos

        /// <summary>
        /// Binds the fixed lists: time schedules, statuses, the active group list for the first
        /// group combo, the full group list for the other three, and relay lists for the four
        /// button controls.
        /// </summary>
        private void SetupCombos()
        {
            loadTime = true;

            UIUtils.SetupComboSource<int>(cboTimeSchedule, UiDataSources.TimeSchedules);
            UIUtils.SetupComboSource<UserStatus>(cboStatus, UiDataSources.UserStatuses);

            UIUtils.SetupComboSource(cboGroup1, UiDataSources.RalrefenActiveGroups);
            UIUtils.SetupComboSource(cboGroup2, UiDataSources.RalrefenGroups);
            UIUtils.SetupComboSource(cboGroup3, UiDataSources.RalrefenGroups);
            UIUtils.SetupComboSource(cboGroup4, UiDataSources.RalrefenGroups);

            UIUtils.SetupComboSource<int>(uctb1.cboRelay, UiDataSources.ButtonRelays);
            UIUtils.SetupComboSource<int>(uctb2.cboRelay, UiDataSources.ButtonRelays);
            UIUtils.SetupComboSource<int>(uctb3.cboRelay, UiDataSources.ButtonRelays);
            UIUtils.SetupComboSource<int>(uctb4.cboRelay, UiDataSources.ButtonRelays);

            loadTime = false;
        }

        #endregion

        /// <summary>
        /// Applies the session's Wiegand format for both display and input to each card control
        /// found by name; a missing control is skipped.
        /// </summary>
        private void SetupWiegandFormat()
        {
            for (int index = 1; index <= MAX_DEVICES_NUM; index++)
            {
                UcWiegandCard uc = grpWiegands.Controls[string.Format("ucWiegandCard{0}", index)] as UcWiegandCard;
                if (uc != null)
                {
                    uc.CodeShowFormat = CurrentSession.WiegandFormat;
                    uc.CodeInputFormat = CurrentSession.WiegandFormat;
                }
            }
        }

        #region properties


        #region User
        /// <summary>
        /// Setting a non-null user loads it into the controls at once; setting null only clears the
        /// field and leaves the controls showing the previous user.
        /// </summary>
        public User CurrentUser
        {
            get { return this._currentUser; }
            set
            {
                this._currentUser = value;
                if (this._currentUser != null)
                {
                    this.GetObjectData();
                }
            }
        }

        private void SetFormView()
        {
            if (_currentUser.Id != 0)
            {
                this.View = FormView.AddNew;
            }
            else
            {
                this.View = FormView.Edit;
            }
        }

        private SortedList<int, string> AvailableGroups
        {
            get { return _availableGroups; }
            set { _availableGroups = value; }
        }

        #endregion

        #endregion

        #region UI management

        #region fields

        /// <summary>
        /// Setting the view also sets the save button's text, ADD for AddNew and UPDATE otherwise.
        /// </summary>
        public FormView View
        {
            get { return _view; }
            set
            {
                _view = value;
                this.SetFormViewAppearance();
            }
        }

        protected string UserPicture
        {
            get { return _currentUser.PictureFilename; }
            set
            {
                _currentUser.PictureFilename = value ?? String.Empty;
                this.ShowUserPicture();
            }
        }

        /// <summary>
        /// Setting a non-empty name loads that image into the picture box; null or empty clears it.
        /// </summary>
        private string TemporaryPictureName
        {
            get { return _temporaryPictureName; }
            set
            {
                _temporaryPictureName = value;

                if (!String.IsNullOrEmpty(_temporaryPictureName))
                {
                    picUserPicture.Image = UIUtils.ReadUserImage(_temporaryPictureName);
                }
                else
                {
                    picUserPicture.Image = null;
                }
            }
        }

        private void ShowUserPicture()
        {
            if (!String.IsNullOrEmpty(_currentUser.PictureFilename))
            {
                picUserPicture.Image = UIUtils.ReadUserImage(_currentUser.PictureFilename);
            }
            else
            {
                picUserPicture.Image = null;
            }
        }

        private void SetFormViewAppearance()
        {
            if (this._view.Equals(FormView.AddNew))
            {
                this.btnSave.Text = DictionaryHelper.GetString(DictionaryConstants.ADD);
            }
            else
            {
                this.btnSave.Text = DictionaryHelper.GetString(DictionaryConstants.UPDATE);
            }
        }
        #endregion

        #region form data handling

        /// <summary>
        /// Groups are loaded first and UpdateAvailableGroups runs before the button and card group
        /// combos are set, because those combos take their lists from the four group selections.
        /// Device slots and groups are read with 1-based indexes.
        /// </summary>
        private void GetObjectData()
        {
            txtFirstName.Text = _currentUser.FirstName;
            txtLastName.Text = _currentUser.LastName;
            txtAddress.Text = _currentUser.Address;
            txtMobile.Text = _currentUser.Mobile;
            txtPhone.Text = _currentUser.Phone;
            txtNotes.Text = _currentUser.Notes;

            cboTimeSchedule.SelectedValue = _currentUser.TimeScheduleId;
            cboStatus.SelectedValue = _currentUser.Status;
            TemporaryPictureName = _currentUser.PictureFilename;

            for (int index = 1; index <= 4; index++)
            {
                // Controls are found by name, so the designer names with their 1-based suffixes
                // must stay as they are.
                ComboBox cb = grpTechnicalData.Controls[String.Format("cboGroup{0}", index)] as ComboBox;
                cb.SelectedValue = _currentUser.RalrefenGroups[index];
                // A group that no controller has any more is not listed: pick the first (force it).
                if (cb.SelectedIndex < 0 && cb.Items.Count > 0) cb.SelectedIndex = 0;
            }

            // Rebuilds the button and card group lists from the group selections just made, so the
            // values set below can be found in them.
            this.UpdateAvailableGroups();

            // These flags record whether any slot holds a code; they decide below whether button
            // groups and card groups are loaded.
            bool anyTransmitter = false;
            bool anyWiegand = false;

            for (int index = 1; index <= MAX_DEVICES_NUM; index++)
            {
                UcTransmitter uc = grpTransmitterCodes.Controls[String.Format("ucTransmitter{0}", index)] as UcTransmitter;
                uc.Transmitter = _currentUser.Transmitters[index];
                if (!String.IsNullOrEmpty(_currentUser.Transmitters[index].Code))
                {
                    anyTransmitter = true;
                }

                UcWiegandCard uc2 = grpWiegands.Controls[String.Format("ucWiegandCard{0}", index)] as UcWiegandCard;
                uc2.Code = _currentUser.Wiegands[index].Code;
                if (!String.IsNullOrEmpty(_currentUser.Wiegands[index].Code))
                {
                    anyWiegand = true;
                } 
            }


            // Button settings are read only from transmitter slot 1; PutObjectData writes the same
            // layout into every slot.
            if (anyTransmitter)
            {
                for (int index = 1; index <= 4; index++)
                {
                    UcTransmitterButton uc = grpButtonsLayout.Controls[String.Format("uctb{0}", index)] as UcTransmitterButton;
                    uc.cboGroup.SelectedValue = _currentUser.Transmitters[1].Buttons[index].RalrefenGroup;
                    uc.cboRelay.SelectedValue = _currentUser.Transmitters[1].Buttons[index].Relay;
                }
            }
            else
            {
                // Without any transmitter code only the relays are loaded; the button group combos
                // keep what UpdateComboSource left selected.
                for (int index = 1; index <= 4; index++)
                {
                    UcTransmitterButton uc = grpButtonsLayout.Controls[String.Format("uctb{0}", index)] as UcTransmitterButton;
                    uc.cboRelay.SelectedValue = _currentUser.Transmitters[1].Buttons[index].Relay;
                }
            }

            // Card groups are kept only on card slot 1 and are loaded only if some card has a
            // code.
            if (anyWiegand)
            {
                for (int index = 1; index <= 4; index++)
                {
                    ComboBox cb = grpWiegands.Controls[string.Format("cboWiegandGroup{0}", index)] as ComboBox;
                    cb.SelectedValue = _currentUser.Wiegands[1].RalrefenGroups[index];
                }
            }
        }

        /// <summary>
        /// Reverses GetObjectData. The casts of SelectedValue to int and UserStatus rely on each of
        /// those combos having a selection.
        /// </summary>
        private void PutObjectData()
        {
            _currentUser.FirstName = txtFirstName.Text;
            _currentUser.LastName = txtLastName.Text;
            _currentUser.Address = txtAddress.Text;
            _currentUser.Mobile = txtMobile.Text;
            _currentUser.Phone = txtPhone.Text;
            _currentUser.Notes = txtNotes.Text;

            _currentUser.TimeScheduleId = (int)cboTimeSchedule.SelectedValue;
            _currentUser.Status = (UserStatus)cboStatus.SelectedValue;
            // Empty after the delete-picture button, so saving removes the picture name from the
            // user.
            _currentUser.PictureFilename = TemporaryPictureName;

            for (int index = 1; index <= 4; index++)
            {
                ComboBox cb = grpTechnicalData.Controls[String.Format("cboGroup{0}", index)] as ComboBox;
                _currentUser.RalrefenGroups[index] = (int)cb.SelectedValue;
            }

            bool anyTransmitter = false;
            bool anyWiegand = false;

            for (int index = 1; index <= MAX_DEVICES_NUM; index++)
            {
                UcTransmitter uc = grpTransmitterCodes.Controls[String.Format("ucTransmitter{0}", index)] as UcTransmitter;
                _currentUser.Transmitters[index].Code = uc.Transmitter.Code;
                _currentUser.Transmitters[index].Type = uc.Transmitter.Type;
                if (!String.IsNullOrEmpty(uc.Transmitter.Code))
                {
                    anyTransmitter = true;
                }

                UcWiegandCard uc2 = grpWiegands.Controls[String.Format("ucWiegandCard{0}", index)] as UcWiegandCard;
                _currentUser.Wiegands[index].Code = uc2.Code;
                if (!String.IsNullOrEmpty(_currentUser.Wiegands[index].Code))
                {
                    anyWiegand = true;
                }
            }

            // Each of the three transmitter slots receives the same four button groups and relays
            // from the single button layout, and only when some transmitter code is present.
            if (anyTransmitter)
            {
                for (int device = 1; device <= MAX_DEVICES_NUM; device++)
                {
                    for (int index = 1; index <= 4; index++)
                    {
                        UcTransmitterButton uc = grpButtonsLayout.Controls[String.Format("uctb{0}", index)] as UcTransmitterButton;
                        _currentUser.Transmitters[device].Buttons[index].RalrefenGroup = (int)uc.cboGroup.SelectedValue;
                        _currentUser.Transmitters[device].Buttons[index].Relay = (int)uc.cboRelay.SelectedValue;
                    }
                }
            }

            // The four card groups are stored on card slot 1 only.
            if (anyWiegand)
            {
                for (int index = 1; index <= 4; index++)
                {
                     ComboBox cb = grpWiegands.Controls[String.Format("cboWiegandGroup{0}", index)] as ComboBox;
                     _currentUser.Wiegands[1].RalrefenGroups[index] = (int)cb.SelectedValue;
                }
            }
        }

        #endregion

        #region select image button

        private void btnSelectPicture_Click(object sender, EventArgs e)
        {
            this.SelectImageFile();
        }

        /// <summary>
        /// Cancelling the dialog leaves the picture as it was. On OK the chosen file is handed to
        /// UIUtils.SaveUserImage, and only the file name without its folder is kept.
        /// </summary>
        private void SelectImageFile()
        {
            using (OpenFileDialog fileDialog = new OpenFileDialog())
            {
                string filter = "@Picture files (*.BMP;*.JPG;*.GIF;*.PNG)|*.BMP;*.JPG;*.GIF;*.PNG";
                fileDialog.Filter = filter;
                fileDialog.Title = DictionaryHelper.GetString(DictionaryConstants.SELECT_USER_PICTURE);
                fileDialog.Multiselect = false;
                DialogResult result = fileDialog.ShowDialog();
                if (!result.Equals(DialogResult.OK))
                {
                    return;
                }
                UIUtils.SaveUserImage(fileDialog.FileName);
                TemporaryPictureName = Path.GetFileName(fileDialog.FileName);
            }
        }

        #endregion

        /// <summary>
        /// Returns the 1-based slot of the first code already seen in an earlier slot, or 0 if
        /// none; empty codes are skipped. For example, codes "12", "", "12" return 3.
        /// </summary>
        private int DuplicateWiegandCodeExists()
        {
            int returnValue = 0;

            List<string> codes = new List<string>();

            for (int index = 1; index <= MAX_DEVICES_NUM; index++)
            {
                UcWiegandCard uc = grpWiegands.Controls[String.Format("ucWiegandCard{0}", index)] as UcWiegandCard;
                string code = uc.Code;
                
                if (!String.IsNullOrEmpty(code))
                {
                    if(codes.Contains(code))
                    {
                        returnValue = index;
                        break;
                    }
                    codes.Add(code);
                }
            }

            return returnValue;
        }

        /// <summary>
        /// Same scan as the Wiegand check over the transmitter codes: the slot of the first repeat,
        /// or 0.
        /// </summary>
        private int DuplicateTransmitterCodeExists()
        {
            int returnValue = 0;

            List<string> codes = new List<string>();

            for (int index = 1; index <= MAX_DEVICES_NUM; index++)
            {
                UcTransmitter uc = grpTransmitterCodes.Controls[String.Format("ucTransmitter{0}", index)] as UcTransmitter;
                string code = uc.Transmitter.Code;

                if (!String.IsNullOrEmpty(code))
                {
                    if (codes.Contains(code))
                    {
                        returnValue = index;
                        break;
                    }
                    codes.Add(code);
                }
            }

            return returnValue;
        }

        /// <summary>
        /// Returns the first card slot whose control fails its own CheckData, or 0 when all pass.
        /// </summary>
        private int IncompleteWiegandCodeExists()
        {
            int returnValue = 0;

            {
                for (int index = 1; index <= MAX_DEVICES_NUM; index++)
                {
                    UcWiegandCard uc2 = grpWiegands.Controls[String.Format("ucWiegandCard{0}", index)] as UcWiegandCard;
                    if (!uc2.CheckData())
                    {
                        returnValue = index;
                        break;
                    }
                }
            }

            return returnValue;
        }

        /// <summary>
        /// Returns the first transmitter slot whose control fails its own CheckData, or 0 when all
        /// pass.
        /// </summary>
        private int IncompleteTransmitterCodeExists()
        {
            int returnValue = 0;

            {
                for (int index = 1; index <= MAX_DEVICES_NUM; index++)
                {
                    UcTransmitter uc = grpTransmitterCodes.Controls[String.Format("ucTransmitter{0}", index)] as UcTransmitter;
                    if (!uc.CheckData())
                    {
                        returnValue = index;
                        break;
                    }
                }
            }

            return returnValue;
        }

        #region Available Groups

        private void AvailableGroupsChanged(object sender, EventArgs e)
        {
            UpdateAvailableGroups();
        }

        /// <summary>
        /// Collects the distinct groups chosen in the four group combos. For selections with IDs 5,
        /// 0, 5, 7, _availableGroups becomes {0, 5, 7} and _availableValidGroups becomes {5, 7};
        /// the repeated 5 is added once.
        /// </summary>
        private void UpdateAvailableGroups()
        {
            if (loadTime)
            {
                // Not ready, don't do anything.
                return;
            }

            string controlName = String.Empty;
            ComboBox cbo;


            // Clean up before creating the lists.
            _availableGroups.Clear();
            _availableValidGroups.Clear();
            // Key 0 is added before the loop, so a group combo set to ID 0 is skipped by
            // ContainsKey and never reaches the valid list.
            _availableGroups.Add(0,string.Empty);   // Always available (Exist-only in W.44 lists)

            // Add technical data controls key/value pairs:
            for (int index = 1; index <= 4; index++)
            {
                controlName = String.Format("cboGroup{0}", index);
                cbo = grpTechnicalData.Controls[controlName] as ComboBox;

                if (cbo != null && cbo.SelectedValue != null)
                {
                    // The cast expects the group combos to be bound to rows with ID and
                    // Description columns.
                    int key = (int)(((DataRowView)cbo.SelectedItem)["ID"]);
                    if (!_availableGroups.ContainsKey(key))
                    {
                        _availableGroups.Add(key,
                            ((DataRowView)cbo.SelectedItem)["Description"].ToString());
                        if (key != 0)   // Exclude 0 for buttons.
                        {
                            _availableValidGroups.Add(key,
                                ((DataRowView)cbo.SelectedItem)["Description"].ToString());
                        }
                    }
                }
            }

            // Update the buttons' combo:
            for (int index = 1; index <= 4; index++)
            {
                controlName = String.Format("uctb{0}", index);
                UcTransmitterButton uc = grpButtonsLayout.Controls[controlName] as UcTransmitterButton;
                if (uc != null)
                {
                    // Button combos list only the nonzero groups.
                    UpdateComboSource(uc.cboGroup, true);   // For buttons.
                }
                
                controlName = String.Format("cboWiegandGroup{0}", index);
                ComboBox combo = grpWiegands.Controls[controlName] as ComboBox;
                if (combo != null)
                {
                    // Only the first card group combo is limited to nonzero groups; the other
                    // three also list 0.
                    UpdateComboSource(combo, index == 1);       // First one is valid, rest is always zero, pick the initial loaded one.
                }
            }
        }

        /// <summary>
        /// Rebinds a combo to one of the two group lists through a new BindingSource, so its items
        /// are the list's key/value pairs, shown by Value and selected by Key.
        /// </summary>
        private void UpdateComboSource(ComboBox combo, bool validGroupsOnly)
        {
            // Save current selection for later.
            object value = combo.SelectedItem;

            // Redefine the items: set data source for the combo: use a BindingSource object.
            BindingSource source = new BindingSource();
            if (validGroupsOnly)
            {
                source.DataSource = _availableValidGroups;
            }
            else
            {
                source.DataSource = _availableGroups;
            }

            combo.DataSource = source;
            combo.DisplayMember = "Value";
            combo.ValueMember = "Key";

            // Restore the previous selection, or pick the first item when it is no longer listed.
            if (value != null)
            {
                // The saved item is a key/value pair, so it is found again only when both the ID
                // and the description are unchanged.
                if (combo.Items.Contains(value))
                {
                    combo.SelectedItem = value;
                }
                else if (combo.Items.Count > 0)     // None left on a site without a controller.
                {
                    combo.SelectedIndex = 0;   // Pick the first (force it)
                }
            }
        }

        #endregion

        #endregion

        #region button handling

        /// <summary>
        /// Validation and the copy into the user happen inside SaveUser through CheckData.
        /// </summary>
        private void btnSave_Click(object sender, EventArgs e)
        {
            SaveUser();
        }

        /// <summary>
        /// Stops if any check fails, leaving the user object untouched. Otherwise the user is
        /// already updated by PutObjectData when it reaches AddUpdateUser.
        /// </summary>
        private void SaveUser()
        {
            if (!CheckData()) return;

            int userId = _currentUser.Id;

            // Unsubscribe event handler.
            CurrentSession.CurrentUserChanged -= new EventHandler<EventArgs<User>>(CurrentSession_CurrentUserChanged);

            string message;
            MessageBoxIcon icon;

            // The same success text is shown whether the user was added or updated.
            if (CurrentSession.CurrentSite.AddUpdateUser(_currentUser))
            {
                message = DictionaryHelper.GetString(DictionaryConstants.USER_SUCCESSFULLY_UPDATED);
                icon = MessageBoxIcon.Asterisk;
            }
            else
            {
                message = DictionaryHelper.GetString(DictionaryConstants.ERROR_SAVING_USER);
                icon = MessageBoxIcon.Exclamation;
            }

            MessageBox.Show(message, DictionaryHelper.GetString(DictionaryConstants.SAVE_USER), MessageBoxButtons.OK, icon);
            
            // Subscribe the event handler again, on the singleton only: the form taking a user never had it.
            if (this == _instance)
                CurrentSession.CurrentUserChanged += new EventHandler<EventArgs<User>>(CurrentSession_CurrentUserChanged);
        }

        /// <summary>
        /// Checks stop at the first problem, in this order: first name, last name, group, transmitter
        /// completeness, transmitter duplicates, card completeness, card duplicates. Only that
        /// message is shown, and focus moves to its control.
        /// </summary>
        private bool CheckData()
        {
            // The first failing check sets both the message and the control to focus; later checks
            // run only when earlier ones pass.
            Control focusCtrl = null;
            string caption = DictionaryHelper.GetString(DictionaryConstants.CHECK_INPUT_DATA);
            string errorMessage = string.Empty;

            // Mandatory fields
            if (string.IsNullOrEmpty(txtFirstName.Text))
            {
                focusCtrl = txtFirstName;
                errorMessage = DictionaryHelper.GetString(DictionaryConstants.PLEASE_TYPE_USER_FIRST_NAME);
            }
            else if (string.IsNullOrEmpty(txtLastName.Text))
            {
                focusCtrl = txtLastName;
                errorMessage = DictionaryHelper.GetString(DictionaryConstants.PLEASE_TYPE_USER_LAST_NAME);
            }
            else if (cboGroup1.SelectedValue == null)
            {
                // Only a controller of the site gives a group to choose.
                focusCtrl = cboGroup1;
                errorMessage = DictionaryHelper.GetString(DictionaryConstants.NO_CONTROLLER_SELECTED);
            }
            else
            {
                int tControl;

                // The assignment inside the condition keeps the slot number, which names the
                // control that gets focus.
                if ((tControl = this.IncompleteTransmitterCodeExists()) != 0)

                {
                    focusCtrl = grpTransmitterCodes.Controls[String.Format("ucTransmitter{0}", tControl)];
                    errorMessage = DictionaryHelper.GetString(DictionaryConstants.INCORRECT_TRANSMITTER_CODE);
                }
                else if ((tControl = this.DuplicateTransmitterCodeExists()) != 0)  
                {
                    focusCtrl = grpTransmitterCodes.Controls[String.Format("ucTransmitter{0}", tControl)];
                    errorMessage = DictionaryHelper.GetString(DictionaryConstants.IDENTICAL_TRANSMITTER_CODES);
                }
                else if ((tControl = this.IncompleteWiegandCodeExists()) != 0)  
                {
                    focusCtrl = grpWiegands.Controls[String.Format("ucWiegandCard{0}", tControl)];
                    errorMessage = DictionaryHelper.GetString(DictionaryConstants.INCORRECT_WIEGAND_CODE);
                }
                else if ((tControl = this.DuplicateWiegandCodeExists()) != 0)  
                {
                    focusCtrl = grpWiegands.Controls[String.Format("ucWiegandCard{0}", tControl)];
                    errorMessage = DictionaryHelper.GetString(DictionaryConstants.IDENTICAL_WIEGAND_CODES);
                }
            }

            if (!String.IsNullOrEmpty(errorMessage))
            {
                MessageBox.Show(errorMessage, caption, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                focusCtrl.Focus();
                return false;
            }

            // Reached only when no message was set, so the controls are copied into the user only
            // after every check passes.
            PutObjectData();

            return true;
        }

        /// <summary>
        /// Puts the cursor in the first name box each time the form loads.
        /// </summary>
        private void UserDetailForm_Load(object sender, EventArgs e)
        {
            this.txtFirstName.Focus();
        }

        #endregion

        #region Start form's logics

        /// <summary>
        /// Order matters: combos are bound and the card format set before the user is loaded, and
        /// View comes after LocalizeThis so the save button shows the view's text rather than the
        /// generic SAVE text.
        /// </summary>
        private void StartFormLogics()
        {
            SetupCombos();
            SetupWiegandFormat();
            LocalizeThis();
            View = FormView.Edit;
            CurrentUser = CurrentSession.CurrentUser;
            CurrentSession.CurrentUserChanged += new EventHandler<SelriZo.Common.EventArgs<SelriZo.Common.User>>(CurrentSession_CurrentUserChanged);
            // Subscribe to LanguageChanged event.
            CurrentSession.LanguageChanged += new SignalEventHandler(CurrentSession_LanguageChanged);
            CurrentSession.WiegandFormatChanged += new SignalEventHandler(CurrentSession_WiegandFormatChanged);
        }

        /// <summary>
        /// Reapplies the format to the card controls and repeats the format name in the code
        /// header.
        /// </summary>
        void CurrentSession_WiegandFormatChanged()
        {
            SetupWiegandFormat();
            lblWiegandCode.Text = String.Format("{0} ({1})",
                DictionaryHelper.GetString(DictionaryConstants.CODE), UiDataSources.WiegandCodeFormats[CurrentSession.WiegandFormat]);
        }

        /// <summary>
        /// Relabels the form, then rebinds the combos whose item texts come from translated lists.
        /// </summary>
        void CurrentSession_LanguageChanged()
        {
            LocalizeThis();
            UpdateComboSourcesForLanguage();
        }

        /// <summary>
        /// Relays are restored by value. Status is restored by position, because its list is
        /// rebuilt in the same order.
        /// </summary>
        private void UpdateComboSourcesForLanguage()
        {
            for (int index = 1; index <= 4; index++)
            {
                UcTransmitterButton uc = grpButtonsLayout.Controls[string.Format("uctb{0}", index)] as UcTransmitterButton;
                UpdateComboLanguage(uc.cboRelay);
            }

            int statusComboIndex = cboStatus.SelectedIndex;
            UIUtils.SetupComboSource<UserStatus>(cboStatus, UiDataSources.UserStatuses);
            cboStatus.SelectedIndex = statusComboIndex;
        }

        /// <summary>
        /// Relies on the combo having a selected relay before it is rebound.
        /// </summary>
        private static void UpdateComboLanguage(ComboBox combo)
        {
            int index = (int)combo.SelectedValue;
            UIUtils.SetupComboSource<int>(combo, UiDataSources.ButtonRelays);
            combo.SelectedValue = index;
        }


        /// <summary>
        /// Sets every caption from the dictionary; the four button controls are named A to D in
        /// uctb1 to uctb4 order.
        /// </summary>
        private void LocalizeThis()
        {
            tabPage1.Text = DictionaryHelper.GetString(DictionaryConstants.GENERAL_DATA);
            grpTechnicalData.Text = DictionaryHelper.GetString(DictionaryConstants.TECHNICAL_DATA);
            lblGroups.Text = DictionaryHelper.GetString(DictionaryConstants.GROUPS) + ":";
            lblStatus.Text = DictionaryHelper.GetString(DictionaryConstants.STATUS) + ":";
            lblTimeSchedule.Text = DictionaryHelper.GetString(DictionaryConstants.TIME_SCHEDULE) + ":";
            grpPersonalData.Text = DictionaryHelper.GetString(DictionaryConstants.PERSONAL_DATA);
            lblNotes.Text = DictionaryHelper.GetString(DictionaryConstants.NOTES) + ":";
            lblAddress.Text = DictionaryHelper.GetString(DictionaryConstants.ADDRESS) + ":";
            lblFirstName.Text = DictionaryHelper.GetString(DictionaryConstants.FIRST_NAME) + ":";
            lblLastName.Text = DictionaryHelper.GetString(DictionaryConstants.LAST_NAME) + ":";
            lblMobile.Text = DictionaryHelper.GetString(DictionaryConstants.MOBILE) + ":";
            btnSelectPicture.Text = DictionaryHelper.GetString(DictionaryConstants.SELECT_PICTURE);
            lblPhone.Text = DictionaryHelper.GetString(DictionaryConstants.PHONE) + ":";
            tabPage2.Text = DictionaryHelper.GetString(DictionaryConstants.DEVICES);
            grpWiegands.Text = DictionaryHelper.GetString(DictionaryConstants.WIEGAND_CARDS);
            label3.Text = DictionaryHelper.GetString(DictionaryConstants.HEX_CODE);
            lblWiegandCode.Text = String.Format("{0} ({1})", 
                DictionaryHelper.GetString(DictionaryConstants.CODE), UiDataSources.WiegandCodeFormats[CurrentSession.WiegandFormat]);
            lblWiegandGroups.Text = DictionaryHelper.GetString(DictionaryConstants.GROUPS);
            grpTransmitterCodes.Text = DictionaryHelper.GetString(DictionaryConstants.TRANSMITTER_CODES);
            lblTrasmitterType.Text = DictionaryHelper.GetString(DictionaryConstants.TYPE);
            lblCodes.Text = DictionaryHelper.GetString(DictionaryConstants.CODE);
            grpButtonsLayout.Text = DictionaryHelper.GetString(DictionaryConstants.BUTTONS);
            btnSave.Text = DictionaryHelper.GetString(DictionaryConstants.SAVE);
            btnClose.Text = DictionaryHelper.GetString(DictionaryConstants.CLOSE);
            
            uctb1.Text = DictionaryHelper.GetString(DictionaryConstants.BUTTON) + " A";
            uctb2.Text = DictionaryHelper.GetString(DictionaryConstants.BUTTON) + " B";
            uctb3.Text = DictionaryHelper.GetString(DictionaryConstants.BUTTON) + " C";
            uctb4.Text = DictionaryHelper.GetString(DictionaryConstants.BUTTON) + " D";
        }

        #endregion

        #region CurrentSession event handlers

        /// <summary>
        /// Loads the session's new current user into the form; SaveUser detaches this handler while
        /// it saves.
        /// </summary>
        void CurrentSession_CurrentUserChanged(object sender, EventArgs<User> e)
        {
            CurrentUser = e.Value;
        }

        #endregion

        private void btnClose_Click(object sender, EventArgs e)
        {
            // Setting DialogResult closes the form when it is shown as a dialog and marks the
            // result as cancelled.
            DialogResult = DialogResult.Cancel;
        }

        /// <summary>
        /// Only clears the picture on screen; the user loses its picture name when the data is
        /// saved.
        /// </summary>
        private void btnDeletePicture_Click(object sender, EventArgs e)
        {
            TemporaryPictureName = string.Empty;
        }

    }
}
