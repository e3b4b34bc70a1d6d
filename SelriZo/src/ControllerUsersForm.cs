/*
 * Lists the users of the open site who belong to the current controller's group, using the base
 * list form's grid and reporting that it edits no users. One lazily created instance is shared. On
 * load it subscribes to controller changes and to controller saves and deletes, and each of these
 * reloads the grid.
 */
using System;
using System.Data;
using SelriZo.Common;

namespace SelriZo
{
    /// <summary>
    /// Singleton list of the site's users in the current controller's group. It lists and opens
    /// users as UsersListForm does, follows the current controller and its updates, and edits nothing.
    /// </summary>
    public partial class ControllerUsersForm : UsersListForm
    {
        private static ControllerUsersForm _instance;

        public static new ControllerUsersForm Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new ControllerUsersForm();
                }
                return _instance;
            }
        }

        private ControllerUsersForm()
        {
            InitializeComponent();
        }

        protected override DataTable GetUsersList()
        {
            // With no open site or no current controller there is no group to filter by, so no
            // list is returned.
            if (CurrentSession.CurrentSite == null || CurrentSession.CurrentController == null)
            {
                return null;
            }
            return CurrentSession.CurrentSite.GetSiteUsersListByRalrefenGroup(CurrentSession.CurrentController.Group);
        }

        protected override bool EditsUsers
        {
            get { return false; }
        }

        private void ControllerUsersForm_Load(object sender, EventArgs e)
        {
            // Both events go to one handler, because a new current controller or a saved or
            // deleted controller can change which group applies.
            CurrentSession.CurrentControllerChanged += new EventHandler<EventArgs<Controller>>(CurrentSession_CurrentControllerChanged);
            CurrentSession.ControllerUpdatedOrDeleted += new EventHandler<EventArgs<Controller>>(CurrentSession_CurrentControllerChanged);
        }

        void CurrentSession_CurrentControllerChanged(object sender, EventArgs<Controller> e)
        {
            RefreshGrid();
        }
    }
}
