/*
 * Shows the controllers of the session's current site in a grid as a single-instance window. From
 * it the user can make a row the session's current controller, create a controller through a
 * dialog, delete the selected one, or reload the list. On Load it binds the grid, lays out the
 * columns, hides the configurator-only buttons, translates the captions and subscribes to session
 * events. It shares the current site, current controller and grant level through CurrentSession.
 * RefreshGrid re-points the BindingSource that SetupGridData installs, so the grid must be set up
 * before any refresh runs while a site exists.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using UiControls;
using SelriZo.Dictionary;
using SelriZo.Common;

namespace SelriZo
{
    public class ControllersListForm : Form
    {

        #region Members

        /// <summary>
        /// Backing field for Instance. The constructor is private, so Instance is the only way to
        /// get the form.
        /// </summary>
        private static ControllersListForm _instance;

        private System.ComponentModel.IContainer components = null;
        private Panel pnlCommands;
        private Button btnDelete;
        private Button btnNew;
        private Button btnClose;
        private Button btnOpen;
        private Button btnRefreshList;
        private RichGrid rgGrid;

        public static ControllersListForm Instance
        {
            get
            {
                // Closing a non-modal form disposes it, and a disposed form cannot be shown again,
                // so a fresh one is built in that case.
                if (_instance == null || _instance.IsDisposed)
                {
                    _instance = new ControllersListForm();
                }

                return _instance;
            }
        }

        #endregion Members

        #region Constructor

        static ControllersListForm() { }
	    
        private ControllersListForm()
        {
            InitializeComponent();
        }
        #endregion Constructor

        #region Button_Handlers
        
        private void btnOpen_Click(object sender, EventArgs e)
        {
            SetCurrent();
        }

        #endregion Button_Handlers

        #region Helper_Methods

        /// <summary>
        /// Does nothing when no row is active. It won't replace a current controller whose CanClose
        /// returns false. Otherwise it asks the site for the controller by the row's Id, then takes
        /// it from Site.Controllers. The Id cell must hold a boxed int, or the cast throws.
        /// </summary>
        private void SetCurrent()
        {
            if (rgGrid.HasActiveRow)
            {
                int id = (int)rgGrid.GetActiveRowColumnValue("Id");
                if (CurrentSession.CurrentController != null && !CurrentSession.CurrentController.CanClose())
                {
                    MessageBox.Show(DictionaryHelper.GetString(
                            DictionaryConstants.CURRENT_CONTROLLER_IS_CONNECTED),
                            DictionaryHelper.GetString(
                            DictionaryConstants.RUNNING_ACTIVITIES),
                            MessageBoxButtons.OK,
                            MessageBoxIcon.Warning);
                    return;
                }
                // reload the controller if it exists already
                CurrentSession.CurrentSite.GetController(id);
                CurrentSession.CurrentController = CurrentSession.CurrentSite.Site.Controllers[id];
            }
        }

        private void SetupGrid()
        {
            SetupGridData();
            SetupGridLayout();
        }

        /// <summary>
        /// A new BindingSource wraps the site's list. Later refreshes swap only its DataSource, so
        /// the grid stays bound to the same BindingSource.
        /// </summary>
        private void SetupGridData()
        {
            BindingSource bs = new BindingSource();
            bs.DataSource = CurrentSession.CurrentSite.ControllersList;
            this.rgGrid.DataSource = bs;
        }

        /// <summary>
        /// Sets width, visibility and alignment for the shown columns, then the header captions.
        /// ControllerType and CommunicationType also get value lists in LocalizeThis.
        /// </summary>
        private void SetupGridLayout()
        {
            rgGrid.SetColumnAppearance("DeviceName", true, string.Empty, 250, RichGridAlignment.Left, RichGridAlignment.Center, string.Empty);
            rgGrid.SetColumnAppearance("Description", true, string.Empty, 250, RichGridAlignment.Left, RichGridAlignment.Center, string.Empty);
            rgGrid.SetColumnAppearance("Location", true, string.Empty, 250, RichGridAlignment.Left, RichGridAlignment.Center, string.Empty);
            rgGrid.SetColumnAppearance("Address", true, string.Empty, 80, RichGridAlignment.Left, RichGridAlignment.Left, string.Empty);
            rgGrid.SetColumnAppearance("ControllerType", true, string.Empty, 150, RichGridAlignment.Left, RichGridAlignment.Center, string.Empty);
            rgGrid.SetColumnAppearance("CommunicationType", true, string.Empty, 150, RichGridAlignment.Left, RichGridAlignment.Center, string.Empty);
            rgGrid.SetColumnAppearance("Group", true, string.Empty, 80, RichGridAlignment.Left, RichGridAlignment.Left, string.Empty);
            UIUtils.SetupColumnsHeaderCaption(rgGrid);
        }

        /// <summary>
        /// Remembers the active row's ID, rebinds to the site's current list when a site exists,
        /// then tries to select that ID again. If that row is gone, it falls back to the current
        /// controller's row. For example, with row 7 active and controller 7 deleted while
        /// controller 3 is current, row 3 ends up selected. An activeId of 0 means no row was
        /// active, and then no row is reselected.
        /// </summary>
        public void RefreshGrid()
        {
            int activeId = 0;
            if (rgGrid.HasActiveRow)
            {
                activeId = (int)rgGrid.GetActiveRowColumnValue("ID");
            }
            if (CurrentSession.CurrentSite != null)
            {
                (rgGrid.DataSource as BindingSource).DataSource
                    = CurrentSession.CurrentSite.ControllersList;
            }
            // SelectRowByColumnValue matches on the string form of the ID and returns whether a
            // row was found. The fallback runs only when it returns false.
            if ((activeId != 0) && (!rgGrid.SelectRowByColumnValue("ID", activeId.ToString())))
            {
                if (CurrentSession.CurrentController != null)
                {
                    rgGrid.SelectRowByColumnValue("ID", CurrentSession.CurrentController.Id.ToString());
                }
            }
        }

        #endregion Helper_Methods

        #region Event_Handlers

        /// <summary>
        /// SetupGrid runs before the event subscriptions, so a site-changed or controller-updated
        /// event can't reach RefreshGrid before the BindingSource exists. LocalizeThis also runs
        /// after SetupGrid, because it sets value lists on grid columns.
        /// </summary>
        private void ControllerListForm_Load(object sender, EventArgs e)
        {
            SetupGrid();
            ProcessGrantLevel();
            CurrentSession.CurrentSiteChanged += new EventHandler<Common.EventArgs<SitePresenter>>(CurrentSession_CurrentSiteChanged);
            CurrentSession.ControllerUpdatedOrDeleted += new EventHandler<Common.EventArgs<SelriZo.Common.Controller>>(CurrentSession_ControllerUpdatedOrDeleted);
            LocalizeThis();
            CurrentSession.LanguageChanged += new SignalEventHandler(CurrentSession_LanguageChanged);
            CurrentSession.RealTimeEventsChanged += new EventHandler<Common.EventArgs<bool>>(CurrentSession_RealTimeEventsChanged);
        }

        void CurrentSession_RealTimeEventsChanged(object sender, Common.EventArgs<bool> e)
        {
            // While real-time events are on, the whole command panel is disabled, which blocks Set
            // current, New, Delete and Refresh.
            pnlCommands.Enabled = !e.Value;
        }

        void CurrentSession_LanguageChanged()
        {
            LocalizeThis();
        }

        /// <summary>
        /// Replaces the designer's placeholder captions and redoes the column headers. It also
        /// rebuilds the two value lists from UiDataSources, so each language change shows those
        /// columns in the new language.
        /// </summary>
        private void LocalizeThis()
        {
            btnDelete.Text = DictionaryHelper.GetString(
                DictionaryConstants.DELETE);

            btnNew.Text = DictionaryHelper.GetString(
                DictionaryConstants.NEW);

            btnRefreshList.Text = DictionaryHelper.GetString(
                DictionaryConstants.REFRESH_LIST);

            btnClose.Text = DictionaryHelper.GetString(
                DictionaryConstants.CLOSE);

            btnOpen.Text = DictionaryHelper.GetString(
                DictionaryConstants.SET_CURRENT);
            UIUtils.SetupColumnsHeaderCaption(rgGrid);
            rgGrid.SetColumnValueList("ControllerType", UIUtils.ControllerTypeDictToList(UiDataSources.ControllerTypes));
            rgGrid.SetColumnValueList("CommunicationType", UIUtils.CommunicationTypeDictToList(UiDataSources.CommunicationTypes));
        }

        void CurrentSession_ControllerUpdatedOrDeleted(object sender, Common.EventArgs<SelriZo.Common.Controller> e)
        {
            RefreshGrid();
        }

        /// <summary>
        /// A new site can come with a different grant level, so the button visibility is checked
        /// again after rebinding.
        /// </summary>
        void CurrentSession_CurrentSiteChanged(object sender, Common.EventArgs<SitePresenter> e)
        {
            RefreshGrid();
            ProcessGrantLevel();
        }

        private void btnRefreshList_Click(object sender, EventArgs e)
        {
            RefreshGrid();
        }


        /// <summary>
        /// Hands a fresh Controller to the dialog. After OK, the list is refreshed and the row with
        /// that object's Id is selected. A form shown with ShowDialog is not disposed on close, so
        /// it is disposed here.
        /// </summary>
        private void btnNew_Click(object sender, EventArgs e)
        {
            SelriZo.Common.Controller controller = new Common.Controller();
            NewControllerForm frm = new NewControllerForm(controller);
            DialogResult res = frm.ShowDialog(this);
            if (res.Equals(System.Windows.Forms.DialogResult.OK))
            {
                RefreshGrid();
                rgGrid.SelectRowByColumnValue("Id", controller.Id.ToString());
            }
            frm.Dispose();
        }


        private void btnDelete_Click(object sender, EventArgs e)
        {
            DeleteController();
        }

        /// <summary>
        /// Checks in this order: a row must be active (warned with an empty caption), the user must
        /// confirm, and the target must not be a current controller whose CanClose is false. Only
        /// then is the site asked to delete. If DeleteController returns false, no message is shown
        /// and the grid is left as it is.
        /// </summary>
        private void DeleteController()
        {
            string tCaption = string.Empty;

            if (!rgGrid.HasActiveRow)
            {

                MessageBox.Show(DictionaryHelper.GetString(
                    DictionaryConstants.NO_CONTROLLER_SELECTED),
                    tCaption,
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Warning);
                return;
            }

            DialogResult cRes = MessageBox.Show(DictionaryHelper.GetString(
                DictionaryConstants.DELETE_SELECTED_CONTROLLER_Q),
                DictionaryHelper.GetString(DictionaryConstants.DELETE_CONTROLLER),
                MessageBoxButtons.OKCancel,
                MessageBoxIcon.Question);

            // Only Cancel aborts. Closing the box with its close button also returns Cancel.
            if (cRes.Equals(DialogResult.Cancel)) return;

            int id = (int)rgGrid.GetActiveRowColumnValue("Id");

            if ((CurrentSession.CurrentController != null) && (CurrentSession.CurrentController.Id == id) && (!CurrentSession.CurrentController.CanClose()))
            {
                MessageBox.Show(DictionaryHelper.GetString(
                    DictionaryConstants.THE_CONTROLLER_BEING_DELETED_IS_CURRENTLY_CONNECTED),
                    DictionaryHelper.GetString(
                    DictionaryConstants.RUNNING_ACTIVITIES),
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Warning);
                return;
            }

           
            if (CurrentSession.CurrentSite.DeleteController(id))
            {
                if (CurrentSession.CurrentController != null)
                {
                    // if current controller is the deleted one, make it null
                    if (!CurrentSession.CurrentSite.Site.Controllers.ContainsKey(CurrentSession.CurrentController.Id))
                        CurrentSession.CurrentController = null;
                }
                // Tells other subscribers the list changed, passing null instead of a controller.
                // This form's own handler refreshes the grid in response as well.
                CurrentSession.OnControllerUpdatedOrDeleted(null);
                MessageBox.Show(DictionaryHelper.GetString(
                    DictionaryConstants.CONTROLLER_SUCCESSFULLY_DELETED),
                    DictionaryHelper.GetString(DictionaryConstants.DELETE_CONTROLLER),
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Information);

                RefreshGrid();
            }
        }
        private void rgGrid_DoubleClickRow(object sender)
        {
            SetCurrent();
        }
        #endregion Event_Handlers

        #region processor_UI_methods
        /// <summary>
        /// Only the Configurator level sees New and Delete. Every other level has them hidden.
        /// </summary>
        private void ProcessGrantLevel()
        {
            GrantLevel level = CurrentSession.CurrentGrantLevel;

            btnNew.Visible = level.Equals(GrantLevel.Configurator);
            btnDelete.Visible = level.Equals(GrantLevel.Configurator);
        }
        #endregion processor_UI_methods

        #region Designer

        /// <summary>
        /// Disposes the designer container along with the form.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The command panel is docked right at 118 pixels wide and the grid fills the rest. The
        /// "@" captions are placeholders that LocalizeThis overwrites on Load. btnClose is hidden
        /// and has no Click handler.
        /// </summary>
        private void InitializeComponent()
        {
            this.pnlCommands = new Panel();
            this.btnDelete = new Button();
            this.btnNew = new Button();
            this.btnRefreshList = new Button();
            this.btnClose = new Button();
            this.btnOpen = new Button();
            this.rgGrid = new RichGrid();
            this.pnlCommands.SuspendLayout();
            this.SuspendLayout();
            // 
            // pnlCommands
            // 
            this.pnlCommands.BackColor = Color.LightSlateGray;
            this.pnlCommands.Controls.Add(this.btnDelete);
            this.pnlCommands.Controls.Add(this.btnNew);
            this.pnlCommands.Controls.Add(this.btnRefreshList);
            this.pnlCommands.Controls.Add(this.btnClose);
            this.pnlCommands.Controls.Add(this.btnOpen);
            this.pnlCommands.Dock = DockStyle.Right;
            this.pnlCommands.Location = new Point(544, 0);
            this.pnlCommands.Name = "pnlCommands";
            this.pnlCommands.Size = new Size(118, 551);
            this.pnlCommands.TabIndex = 0;
            // 
            // btnDelete
            // 
            this.btnDelete.Location = new Point(20, 185);
            this.btnDelete.Name = "btnDelete";
            this.btnDelete.Size = new Size(75, 36);
            this.btnDelete.TabIndex = 2;
            this.btnDelete.Text = "@Delete";
            this.btnDelete.UseVisualStyleBackColor = true;
            this.btnDelete.Click += new System.EventHandler(this.btnDelete_Click);
            // 
            // btnNew
            // 
            this.btnNew.Location = new Point(20, 143);
            this.btnNew.Name = "btnNew";
            this.btnNew.Size = new Size(75, 36);
            this.btnNew.TabIndex = 2;
            this.btnNew.Text = "@New";
            this.btnNew.UseVisualStyleBackColor = true;
            this.btnNew.Click += new System.EventHandler(this.btnNew_Click);
            // 
            // btnRefreshList
            // 
            this.btnRefreshList.Location = new Point(20, 227);
            this.btnRefreshList.Name = "btnRefreshList";
            this.btnRefreshList.Size = new Size(75, 36);
            this.btnRefreshList.TabIndex = 1;
            this.btnRefreshList.Text = "@Refresh list";
            this.btnRefreshList.UseVisualStyleBackColor = true;
            this.btnRefreshList.Click += new System.EventHandler(this.btnRefreshList_Click);
            // 
            // btnClose
            // 
            this.btnClose.Location = new Point(20, 448);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new Size(75, 36);
            this.btnClose.TabIndex = 1;
            this.btnClose.Text = "@Close";
            this.btnClose.UseVisualStyleBackColor = true;
            this.btnClose.Visible = false;
            // 
            // btnOpen
            // 
            this.btnOpen.Location = new Point(20, 28);
            this.btnOpen.Name = "btnOpen";
            this.btnOpen.Size = new Size(75, 36);
            this.btnOpen.TabIndex = 0;
            this.btnOpen.Text = "@Set current";
            this.btnOpen.UseVisualStyleBackColor = true;
            this.btnOpen.Click += new System.EventHandler(this.btnOpen_Click);
            // 
            // rgGrid
            // 
            this.rgGrid.CsvExportDialogFilter = "CSV format files ";
            this.rgGrid.CsvExportDialogTitle = "Creating CSV file";
            this.rgGrid.DataSource = null;
            this.rgGrid.Dock = DockStyle.Fill;
            this.rgGrid.Location = new Point(0, 0);
            this.rgGrid.MessageExportCompleted = "Export completed for file\n <{0}>";
            this.rgGrid.MessageExportError = "Error creating file <{0}>";
            this.rgGrid.MultiSelect = false;
            this.rgGrid.Name = "rgGrid";
            this.rgGrid.NegativeColor = Color.Red;
            this.rgGrid.PositiveColor = Color.DarkGreen;
            this.rgGrid.ShowRowSelectors = false;
            this.rgGrid.Size = new Size(544, 551);
            this.rgGrid.Style = GridStyle.Default;
            this.rgGrid.TabIndex = 2;
            this.rgGrid.TitleExportCompleted = "Export completed";
            this.rgGrid.TitleExportError = "I/O error";
            this.rgGrid.DoubleClickRow += new UiControls.EventHandler(this.rgGrid_DoubleClickRow);
            // 
            // ControllersListForm
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(662, 551);
            this.Controls.Add(this.rgGrid);
            this.Controls.Add(this.pnlCommands);
            this.Name = "ControllersListForm";
            this.Text = "ControllerListForm";
            this.Load += new System.EventHandler(this.ControllerListForm_Load);
            this.pnlCommands.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion Designer

    }
}
