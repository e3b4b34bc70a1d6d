/*
 * Lists the current site's users in a grid and lets the operator open, add and delete them. The
 * grid is bound through one BindingSource set up on Load, so later refreshes only swap that
 * source's table and keep the column setup. Load also subscribes to session events: site changes,
 * added, updated or deleted users, and code format changes all lead to RefreshGrid, and language
 * changes relabel the form. Opening a row, by button or double click, sets
 * CurrentSession.CurrentUser. Subclasses can override GetUsersList and EditsUsers to list other
 * users without the edit buttons.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using UiControls;
using SelriZo.Dictionary;
using SelriZo.Common;

namespace SelriZo
{
    /// <summary>
    /// Singleton list of the current site's users. Opening a row makes it the session's current
    /// user; New, Delete and Delete all are for the Configurator.
    /// </summary>
    public partial class UsersListForm : Form
    {
        #region Members

        /// <summary>
        /// Created on the first read of Instance; every later read returns this same form.
        /// </summary>
        private static UsersListForm _instance;

        public static UsersListForm Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new UsersListForm();
                }
                return _instance;
            }
        }

        #endregion Members

        #region Constructor

        /// <summary>
        /// Protected, so outside code has to go through Instance while subclasses can still
        /// construct themselves.
        /// </summary>
        protected UsersListForm()
        {
            InitializeComponent();
        }

        #endregion Constructor

        #region Helper_Methods

        /// <summary>
        /// The users this page lists, or null when there is nothing to list.
        /// </summary>
        protected virtual DataTable GetUsersList()
        {
            // With no site open this is null: SetupGrid then binds an empty source, and
            // RefreshGrid keeps whatever table is already bound.
            return CurrentSession.CurrentSite != null ? CurrentSession.CurrentSite.UsersList : null;
        }

        /// <summary>
        /// False on pages that only list and open users.
        /// </summary>
        protected virtual bool EditsUsers
        {
            // When an override returns false, ProcessGrantLevel hides New, Delete and Delete all
            // even for the Configurator.
            get { return true; }
        }

        /// <summary>
        /// Makes the grid's active row the session's current user; the container then shows its
        /// details.
        /// </summary>
        private void SetCurrent()
        {
            if (rgGrid.HasActiveRow)
            {
                // The ID cell is cast straight to int, so the bound table's ID column must hold
                // ints. The user is looked up in the current site, which is open whenever the grid
                // has rows to pick.
                int id = (int)rgGrid.GetActiveRowColumnValue("ID");
                CurrentSession.CurrentUser = CurrentSession.CurrentSite.GetUser(id);
            }
        }

        private void SetupGrid()
        {
            // RefreshGrid casts the grid's DataSource back to BindingSource, so it has to stay
            // this BindingSource.
            BindingSource bs = new BindingSource();
            bs.DataSource = GetUsersList();
            this.rgGrid.DataSource = bs;

            foreach (string column in new string[] { "ID", "TimeScheduleID", "PictureFilename", "Notes" })
            {
                // Hidden columns: visibility false, with width -1.
                rgGrid.SetColumnAppearance(column, false, string.Empty, -1, RichGridAlignment.Default, RichGridAlignment.Default, string.Empty);
            }
            // Narrow columns, so that the codes fit beside the names.
            foreach (string column in new string[] { "FirstName", "LastName", "Address" })
            {
                rgGrid.SetColumnAppearance(column, true, string.Empty, 100, RichGridAlignment.Left, RichGridAlignment.Left, string.Empty);
            }
            foreach (string column in new string[] { "Phone", "Mobile", "Status", "Transmitter1", "Transmitter2", "Transmitter3", "Wiegand1", "Wiegand2", "Wiegand3" })
            {
                rgGrid.SetColumnAppearance(column, true, string.Empty, 72, RichGridAlignment.Center, RichGridAlignment.Center, string.Empty);
            }
            UIUtils.SetupColumnsHeaderCaption(rgGrid);
        }

        /// <summary>
        /// Rebinds the grid and keeps the active row by ID, falling back to the current user.
        /// </summary>
        public void RefreshGrid()
        {
            // An ID of 0 means there is no row to restore. For example, if the row with ID 7 was
            // active and user 7 has since been deleted, the lookup for 7 fails and the current
            // user's row is selected instead. If no row was active, no row is selected here.
            int activeId = 0;
            if (rgGrid.HasActiveRow)
            {
                activeId = (int)rgGrid.GetActiveRowColumnValue("ID");
            }
            DataTable users = GetUsersList();
            if (users != null)
            {
                (rgGrid.DataSource as BindingSource).DataSource = users;
            }
            if ((activeId != 0) && (!rgGrid.SelectRowByColumnValue("ID", activeId.ToString())))
            {
                if (CurrentSession.CurrentUser != null)
                {
                    rgGrid.SelectRowByColumnValue("ID", CurrentSession.CurrentUser.Id.ToString());
                }
            }
        }

        #endregion Helper_Methods

        #region Event_Handlers

        private void UsersListForm_Load(object sender, EventArgs e)
        {
            SetupGrid();
            ProcessGrantLevel();
            // These are attached after SetupGrid, so any RefreshGrid they trigger finds the
            // BindingSource in place.
            CurrentSession.CurrentSiteChanged += new EventHandler<SelriZo.Common.EventArgs<SitePresenter>>(CurrentSession_CurrentSiteChanged);
            CurrentSession.NewUserAdded += new EventHandler<SelriZo.Common.EventArgs<User>>(CurrentSession_NewUserAdded);
            CurrentSession.UserUpdatedOrDeleted += new EventHandler<SelriZo.Common.EventArgs<bool>>(CurrentSession_UserUpdatedOrDeleted);
            // Codes are formatted into the list, so a format change reloads it.
            CurrentSession.WiegandFormatChanged += new SignalEventHandler(RefreshGrid);
            CurrentSession.TransmitterFormatChanged += new SignalEventHandler(RefreshGrid);
            LocalizeThis();
            CurrentSession.LanguageChanged += new SignalEventHandler(LocalizeThis);
            // Commands are locked while real-time events run; the handler below keeps this in step
            // when that mode changes.
            pnlCommands.Enabled = !CurrentSession.RealTimeEvents;
            CurrentSession.RealTimeEventsChanged += new EventHandler<SelriZo.Common.EventArgs<bool>>(CurrentSession_RealTimeEventsChanged);
        }

        void CurrentSession_RealTimeEventsChanged(object sender, SelriZo.Common.EventArgs<bool> e)
        {
            pnlCommands.Enabled = !e.Value;
        }

        void CurrentSession_NewUserAdded(object sender, SelriZo.Common.EventArgs<User> e)
        {
            RefreshGrid();
        }

        void CurrentSession_UserUpdatedOrDeleted(object sender, SelriZo.Common.EventArgs<bool> e)
        {
            RefreshGrid();
        }

        void CurrentSession_CurrentSiteChanged(object sender, SelriZo.Common.EventArgs<SitePresenter> e)
        {
            RefreshGrid();
            ProcessGrantLevel();
        }

        private void LocalizeThis()
        {
            btnOpen.Text = DictionaryHelper.GetString(DictionaryConstants.EDIT);
            btnNew.Text = DictionaryHelper.GetString(DictionaryConstants.NEW);
            btnDelete.Text = DictionaryHelper.GetString(DictionaryConstants.DELETE_USERS);
            btnDeleteAll.Text = DictionaryHelper.GetString(DictionaryConstants.DELETE_ALL);
            btnRefreshList.Text = DictionaryHelper.GetString(DictionaryConstants.REFRESH_LIST);
            UIUtils.SetupColumnsHeaderCaption(rgGrid);
            UIUtils.LocalizeGridMessages(rgGrid);
            // UiDataSources.UserStatuses is rebuilt before LanguageChanged, so the Status texts
            // set here are already in the new language.
            rgGrid.SetColumnValueList("Status", UIUtils.UserStatusDictToList(UiDataSources.UserStatuses));
        }

        private void btnOpen_Click(object sender, EventArgs e)
        {
            SetCurrent();
        }

        private void rgGrid_DoubleClickRow(object sender)
        {
            SetCurrent();
        }

        private void btnRefreshList_Click(object sender, EventArgs e)
        {
            RefreshGrid();
        }

        /// <summary>
        /// The dialog saves the user itself; the new-user event refreshes the list.
        /// </summary>
        private void btnNew_Click(object sender, EventArgs e)
        {
            User user = new User();
            // The first Groups box lists only the active groups: the user starts in the current
            // controller's group, else in the first active one.
            DataRowCollection groups = UiDataSources.RalrefenActiveGroups.Rows;
            // For example, if the current controller is in group 3, the user starts in group 3.
            // With no current controller, or a controller in group 0, the user gets the first
            // active group, which is the lowest number because LoadSiteGroups adds them in sorted
            // order. With no active groups, the User default stays.
            if (CurrentSession.CurrentController != null && CurrentSession.CurrentController.Group != 0) user.RalrefenGroups[1] = CurrentSession.CurrentController.Group;
            else if (groups.Count > 0) user.RalrefenGroups[1] = (int)groups[0]["ID"];
            UserEditForm frm = new UserEditForm(user);
            if (frm.ShowDialog(this).Equals(DialogResult.OK))
            {
                // Selects the saved user's row by its Id once the dialog returns OK.
                rgGrid.SelectRowByColumnValue("ID", user.Id.ToString());
            }
            // A form shown with ShowDialog is not disposed when it closes, so it is disposed here.
            frm.Dispose();
        }

        private void btnDelete_Click(object sender, EventArgs e)
        {
            List<object> ids = rgGrid.GetSelectedRowsColumnValues("ID");
            // With nothing selected, no confirmation is shown and nothing is deleted.
            if (ids.Count == 0) return;
            DialogResult res = MessageBox.Show(DictionaryHelper.GetString(DictionaryConstants.CONFIRM_USERS_DELETE),
                DictionaryHelper.GetString(DictionaryConstants.DELETE_USERS),
                MessageBoxButtons.OKCancel, MessageBoxIcon.Question);
            if (res.Equals(DialogResult.Cancel)) return;
            // A deleted current user is cleared before the lists refresh.
            if (CurrentSession.CurrentUser != null && ids.Contains(CurrentSession.CurrentUser.Id))
            {
                CurrentSession.CurrentUser = null;
            }
            CurrentSession.CurrentSite.DeleteUsers(ids);
        }

        private void btnDeleteAll_Click(object sender, EventArgs e)
        {
            DialogResult res = MessageBox.Show(DictionaryHelper.GetString(DictionaryConstants.DELETE_ALL_USERS_Q),
                DictionaryHelper.GetString(DictionaryConstants.DELETE_ALL),
                MessageBoxButtons.OKCancel, MessageBoxIcon.Question);
            if (res.Equals(DialogResult.Cancel)) return;
            // The current user is cleared first, so nothing keeps showing a user that is about to
            // be removed.
            CurrentSession.CurrentUser = null;
            CurrentSession.CurrentSite.DeleteAllUsers();
            // DeleteAllUsers raises no event of its own, so the user lists are told here.
            CurrentSession.OnUserUpdatedOrDeleted(true);
        }

        #endregion Event_Handlers

        #region processor_UI_methods

        private void ProcessGrantLevel()
        {
            // Both conditions are needed to show the edit buttons. This runs on Load and on each
            // site change.
            bool canEdit = EditsUsers && CurrentSession.CurrentGrantLevel.Equals(GrantLevel.Configurator);
            btnNew.Visible = canEdit;
            btnDelete.Visible = canEdit;
            btnDeleteAll.Visible = canEdit;
        }

        #endregion processor_UI_methods
    }
}
