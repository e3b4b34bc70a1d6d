/*
 * Shows the current session's site record in an editable form, lists the saved copies of its file
 * in a grid, and offers update, save-copy, restore, delete and open-backups-folder commands. Every
 * handler reads CurrentSession.CurrentSite and CurrentSession.CurrentGrantLevel when it runs; the
 * form keeps no site state of its own beyond its controls. GetObjectData copies the site into the
 * boxes and rebinds the grid. An update runs CheckData, then PutObjectData, then the database
 * write. The form is reached through Instance. It listens for site changes from construction, and
 * for language and real-time-event changes only after its first Load. Restore and delete close the
 * site and connection before touching its file, then replace or clear the session's current site.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Data;
using System.Windows.Forms;
using UiControls;
using SelriZo.Dictionary;
using SelriZo.Common;
using SelriZo.AccessPersistence;

namespace SelriZo
{
    public class SiteInfoForm : Form
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.Container components = null;
        /// <summary>
        /// Runs btnUpdate_Click; like the other command buttons it sits on pnlCommands, so
        /// disabling the panel during real-time events disables it too.
        /// </summary>
        internal System.Windows.Forms.Button btnUpdate;

        internal System.Windows.Forms.Label lblUser1Pwd;
        internal System.Windows.Forms.TextBox txtUser1Pwd;
        /// <summary>
        /// Hidden at design time, yet GetObjectData still loads it and PutObjectData writes it
        /// back, so the stored User2 password passes through an update unchanged; txtUser3Pwd
        /// behaves the same way.
        /// </summary>
        internal System.Windows.Forms.TextBox txtUser2Pwd;
        internal System.Windows.Forms.Label label6;
        internal System.Windows.Forms.TextBox txtUser3Pwd;
        internal System.Windows.Forms.Label label7;
        internal System.Windows.Forms.Label lblDescription;
        internal System.Windows.Forms.Label lblConfiguratorPwd2;
        internal System.Windows.Forms.Label lblConfiguratorpwd;
        internal System.Windows.Forms.Label lblSiteName;
        internal System.Windows.Forms.TextBox txtDescription;
        /// <summary>
        /// Retype box for the configurator password; CheckData compares it with txtPassword1, and
        /// its value is never written to the site.
        /// </summary>
        internal System.Windows.Forms.TextBox txtPassword2;
        internal TextBox txtPassword1;
        /// <summary>
        /// Read-only; the site name shown here is also the key for the saved-copies list and the
        /// backup, restore and delete file operations.
        /// </summary>
        internal System.Windows.Forms.TextBox txtSitename;
        private GroupBox grpMainData;
        private GroupBox grpSavedCopies;
        internal System.Windows.Forms.Button btnSaveCopy;
        internal System.Windows.Forms.Button btnRestoreCopy;
        private Panel pnlCommands;
        /// <summary>
        /// Single-select grid bound in RefreshGrid; SetupGridLayout styles its Filename, Size and
        /// LastSaveDate columns, and the active row's Filename is the restore source.
        /// </summary>
        private RichGrid rgGrid;
        private Button btnDelete;
        /// <summary>
        /// Hidden unless the grant level is Configurator, as set in ProcessGrantLevel.
        /// </summary>
        private LinkLabel llblBackupsFolder;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            btnUpdate = new Button();
            lblUser1Pwd = new Label();
            txtUser1Pwd = new TextBox();
            txtUser2Pwd = new TextBox();
            label6 = new Label();
            txtUser3Pwd = new TextBox();
            label7 = new Label();
            lblDescription = new Label();
            lblConfiguratorPwd2 = new Label();
            lblConfiguratorpwd = new Label();
            lblSiteName = new Label();
            txtDescription = new TextBox();
            txtPassword2 = new TextBox();
            txtPassword1 = new TextBox();
            txtSitename = new TextBox();
            grpMainData = new GroupBox();
            grpSavedCopies = new GroupBox();
            rgGrid = new RichGrid();
            btnSaveCopy = new Button();
            btnRestoreCopy = new Button();
            pnlCommands = new Panel();
            btnDelete = new Button();
            llblBackupsFolder = new LinkLabel();
            grpMainData.SuspendLayout();
            grpSavedCopies.SuspendLayout();
            pnlCommands.SuspendLayout();
            SuspendLayout();
            // 
            // btnUpdate
            // 
            btnUpdate.Location = new System.Drawing.Point(20, 28);
            btnUpdate.Name = "btnUpdate";
            btnUpdate.Size = new System.Drawing.Size(75, 36);
            btnUpdate.TabIndex = 0;
            btnUpdate.Text = "@Update";
            btnUpdate.UseVisualStyleBackColor = true;
            btnUpdate.Click += new System.EventHandler(btnUpdate_Click);
            // 
            // lblUser1Pwd
            // 
            lblUser1Pwd.AutoSize = true;
            lblUser1Pwd.Location = new System.Drawing.Point(25, 110);
            lblUser1Pwd.Name = "lblUser1Pwd";
            lblUser1Pwd.Size = new System.Drawing.Size(100, 13);
            lblUser1Pwd.TabIndex = 28;
            lblUser1Pwd.Text = "@User 1 password:";
            // 
            // txtUser1Pwd
            // 
            txtUser1Pwd.Location = new System.Drawing.Point(203, 107);
            txtUser1Pwd.Name = "txtUser1Pwd";
            txtUser1Pwd.Size = new System.Drawing.Size(139, 20);
            txtUser1Pwd.TabIndex = 3;
            // 
            // txtUser2Pwd
            // 
            txtUser2Pwd.Location = new System.Drawing.Point(444, 50);
            txtUser2Pwd.Name = "txtUser2Pwd";
            txtUser2Pwd.Size = new System.Drawing.Size(139, 20);
            txtUser2Pwd.TabIndex = 4;
            txtUser2Pwd.Visible = false;
            // 
            // label6
            // 
            label6.AutoSize = true;
            label6.Location = new System.Drawing.Point(391, 53);
            label6.Name = "label6";
            label6.Size = new System.Drawing.Size(100, 13);
            label6.TabIndex = 28;
            label6.Text = "@User 2 password:";
            label6.Visible = false;
            // 
            // txtUser3Pwd
            // 
            txtUser3Pwd.Location = new System.Drawing.Point(444, 76);
            txtUser3Pwd.Name = "txtUser3Pwd";
            txtUser3Pwd.Size = new System.Drawing.Size(139, 20);
            txtUser3Pwd.TabIndex = 5;
            txtUser3Pwd.Visible = false;
            // 
            // label7
            // 
            label7.AutoSize = true;
            label7.Location = new System.Drawing.Point(391, 79);
            label7.Name = "label7";
            label7.Size = new System.Drawing.Size(100, 13);
            label7.TabIndex = 28;
            label7.Text = "@User 3 password:";
            label7.Visible = false;
            // 
            // lblDescription
            // 
            lblDescription.AutoSize = true;
            lblDescription.Location = new System.Drawing.Point(25, 163);
            lblDescription.Name = "lblDescription";
            lblDescription.Size = new System.Drawing.Size(74, 13);
            lblDescription.TabIndex = 36;
            lblDescription.Text = "@Description:";
            // 
            // lblConfiguratorPwd2
            // 
            lblConfiguratorPwd2.AutoSize = true;
            lblConfiguratorPwd2.Location = new System.Drawing.Point(25, 83);
            lblConfiguratorPwd2.Name = "lblConfiguratorPwd2";
            lblConfiguratorPwd2.Size = new System.Drawing.Size(165, 13);
            lblConfiguratorPwd2.TabIndex = 34;
            lblConfiguratorPwd2.Text = "@Re-type configurator password:";
            // 
            // lblConfiguratorpwd
            // 
            lblConfiguratorpwd.AutoSize = true;
            lblConfiguratorpwd.Location = new System.Drawing.Point(25, 57);
            lblConfiguratorpwd.Name = "lblConfiguratorpwd";
            lblConfiguratorpwd.Size = new System.Drawing.Size(126, 13);
            lblConfiguratorpwd.TabIndex = 35;
            lblConfiguratorpwd.Text = "@Configurator password:";
            // 
            // lblSiteName
            // 
            lblSiteName.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            lblSiteName.Location = new System.Drawing.Point(25, 27);
            lblSiteName.Name = "lblSiteName";
            lblSiteName.Size = new System.Drawing.Size(162, 20);
            lblSiteName.TabIndex = 33;
            lblSiteName.Text = "@Name:";
            // 
            // txtDescription
            // 
            txtDescription.Location = new System.Drawing.Point(203, 136);
            txtDescription.Multiline = true;
            txtDescription.Name = "txtDescription";
            txtDescription.Size = new System.Drawing.Size(326, 80);
            txtDescription.TabIndex = 6;
            // 
            // txtPassword2
            // 
            txtPassword2.Location = new System.Drawing.Point(203, 80);
            txtPassword2.Name = "txtPassword2";
            txtPassword2.PasswordChar = '*';
            txtPassword2.Size = new System.Drawing.Size(139, 20);
            txtPassword2.TabIndex = 2;
            // 
            // txtPassword1
            // 
            txtPassword1.Location = new System.Drawing.Point(203, 54);
            txtPassword1.Name = "txtPassword1";
            txtPassword1.PasswordChar = '*';
            txtPassword1.Size = new System.Drawing.Size(139, 20);
            txtPassword1.TabIndex = 1;
            // 
            // txtSitename
            // 
            txtSitename.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            txtSitename.Location = new System.Drawing.Point(203, 24);
            txtSitename.Name = "txtSitename";
            txtSitename.ReadOnly = true;
            txtSitename.Size = new System.Drawing.Size(326, 23);
            txtSitename.TabIndex = 0;
            // 
            // grpMainData
            // 
            grpMainData.Controls.Add(txtSitename);
            grpMainData.Controls.Add(lblDescription);
            grpMainData.Controls.Add(txtUser1Pwd);
            grpMainData.Controls.Add(lblConfiguratorPwd2);
            grpMainData.Controls.Add(txtUser2Pwd);
            grpMainData.Controls.Add(lblConfiguratorpwd);
            grpMainData.Controls.Add(txtUser3Pwd);
            grpMainData.Controls.Add(lblSiteName);
            grpMainData.Controls.Add(lblUser1Pwd);
            grpMainData.Controls.Add(txtDescription);
            grpMainData.Controls.Add(label6);
            grpMainData.Controls.Add(txtPassword2);
            grpMainData.Controls.Add(label7);
            grpMainData.Controls.Add(txtPassword1);
            grpMainData.Location = new System.Drawing.Point(12, 12);
            grpMainData.Name = "grpMainData";
            grpMainData.Size = new System.Drawing.Size(589, 240);
            grpMainData.TabIndex = 0;
            grpMainData.TabStop = false;
            grpMainData.Text = "@Main data";
            // 
            // grpSavedCopies
            // 
            grpSavedCopies.Anchor = ((AnchorStyles.Top | AnchorStyles.Bottom) | AnchorStyles.Left);
            grpSavedCopies.Controls.Add(rgGrid);
            grpSavedCopies.Location = new System.Drawing.Point(12, 258);
            grpSavedCopies.Name = "grpSavedCopies";
            grpSavedCopies.Size = new System.Drawing.Size(589, 279);
            grpSavedCopies.TabIndex = 1;
            grpSavedCopies.TabStop = false;
            grpSavedCopies.Text = "@Saved copies";
            // 
            // rgGrid
            // 
            rgGrid.AutoFitColumns = false;
            rgGrid.CsvExportDialogFilter = "CSV format files ";
            rgGrid.CsvExportDialogTitle = "Creating CSV file";
            rgGrid.DataSource = null;
            rgGrid.Dock = DockStyle.Fill;
            rgGrid.Location = new System.Drawing.Point(3, 16);
            rgGrid.MessageExportCompleted = "Export completed for file\n <{0}>";
            rgGrid.MessageExportError = "Error creating file <{0}>";
            rgGrid.MultiSelect = false;
            rgGrid.Name = "rgGrid";
            rgGrid.NegativeColor = Color.Red;
            rgGrid.PositiveColor = Color.DarkGreen;
            rgGrid.ShowRowSelectors = false;
            rgGrid.Size = new System.Drawing.Size(583, 260);
            rgGrid.Style = GridStyle.Default;
            rgGrid.TabIndex = 3;
            rgGrid.TitleExportCompleted = "Export completed";
            rgGrid.TitleExportError = "I/O error";
            // 
            // btnSaveCopy
            // 
            btnSaveCopy.Location = new System.Drawing.Point(20, 285);
            btnSaveCopy.Name = "btnSaveCopy";
            btnSaveCopy.Size = new System.Drawing.Size(75, 36);
            btnSaveCopy.TabIndex = 1;
            btnSaveCopy.Text = "@Save a copy";
            btnSaveCopy.UseVisualStyleBackColor = true;
            btnSaveCopy.Click += new System.EventHandler(btnSaveCopy_Click);
            // 
            // btnRestoreCopy
            // 
            btnRestoreCopy.Location = new System.Drawing.Point(20, 342);
            btnRestoreCopy.Name = "btnRestoreCopy";
            btnRestoreCopy.Size = new System.Drawing.Size(75, 36);
            btnRestoreCopy.TabIndex = 2;
            btnRestoreCopy.Text = "@Restore saved copy";
            btnRestoreCopy.UseVisualStyleBackColor = true;
            btnRestoreCopy.Click += new System.EventHandler(btnRestoreCopy_Click);
            // 
            // pnlCommands
            // 
            pnlCommands.BackColor = System.Drawing.Color.LightSlateGray;
            pnlCommands.Controls.Add(llblBackupsFolder);
            pnlCommands.Controls.Add(btnDelete);
            pnlCommands.Controls.Add(btnRestoreCopy);
            pnlCommands.Controls.Add(btnSaveCopy);
            pnlCommands.Controls.Add(btnUpdate);
            pnlCommands.Dock = DockStyle.Right;
            pnlCommands.Location = new System.Drawing.Point(626, 0);
            pnlCommands.Name = "pnlCommands";
            pnlCommands.Size = new System.Drawing.Size(118, 549);
            pnlCommands.TabIndex = 2;
            // 
            // btnDelete
            // 
            btnDelete.Location = new System.Drawing.Point(20, 92);
            btnDelete.Name = "btnDelete";
            btnDelete.Size = new System.Drawing.Size(75, 36);
            btnDelete.TabIndex = 3;
            btnDelete.Text = "@Delete";
            btnDelete.UseVisualStyleBackColor = true;
            btnDelete.Click += new System.EventHandler(btnDelete_Click);
            // 
            // llblBackupsFolder
            // 
            llblBackupsFolder.AutoSize = true;
            llblBackupsFolder.LinkColor = Color.LightSkyBlue;
            llblBackupsFolder.Location = new System.Drawing.Point(20, 406);
            llblBackupsFolder.Name = "llblBackupsFolder";
            llblBackupsFolder.Size = new System.Drawing.Size(89, 13);
            llblBackupsFolder.TabIndex = 4;
            llblBackupsFolder.TabStop = true;
            llblBackupsFolder.Text = "@Backups folder";
            llblBackupsFolder.LinkClicked += new LinkLabelLinkClickedEventHandler(llblBackupsFolder_LinkClicked);
            // 
            // SiteInfoForm
            // 
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new System.Drawing.Size(744, 549);
            Controls.Add(pnlCommands);
            Controls.Add(grpSavedCopies);
            Controls.Add(grpMainData);
            Name = "SiteInfoForm";
            Text = "SiteInfoForm";
            Load += new System.EventHandler(SiteInfoForm_Load);
            grpMainData.ResumeLayout(false);
            grpMainData.PerformLayout();
            grpSavedCopies.ResumeLayout(false);
            pnlCommands.ResumeLayout(false);
            pnlCommands.PerformLayout();
            ResumeLayout(false);

        }
        #endregion

        private static SiteInfoForm _instance=null;
        public static SiteInfoForm Instance
        {
            // Created on first access; the private constructor keeps this the only instance.
            get{if (_instance == null) _instance = new SiteInfoForm();return _instance;}
        }

        private SiteInfoForm()
        {        
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();

            // Attached in the constructor, so the single instance follows site changes for the
            // rest of the application's life.
            CurrentSession.CurrentSiteChanged += CurrentSession_CurrentSiteChanged;
        }
        /// <summary>
        /// Reloading the boxes here overwrites any edits the user typed but has not yet saved with
        /// btnUpdate.
        /// </summary>
        private void CurrentSession_CurrentSiteChanged(object sender, Common.EventArgs<SitePresenter> e)
        {
            // A null site is skipped because GetObjectData and ProcessGrantLevel both read
            // CurrentSession.CurrentSite; DeleteSite sets the current site to null.
            if (e.Value != null) { GetObjectData(); ProcessGrantLevel(); }
        }
        /// <summary>
        /// GetObjectData binds the grid before SetupGridLayout styles its columns by name, and
        /// LocalizeThis runs last so it replaces the design-time texts.
        /// </summary>
        private void SiteInfoForm_Load(object sender, EventArgs e)
        {
            GetObjectData();
            SetupGridLayout();
            ProcessGrantLevel();
            LocalizeThis();
            // Attached in Load, so these handlers run only after the form has been loaded once.
            CurrentSession.LanguageChanged += CurrentSession_LanguageChanged;
            CurrentSession.RealTimeEventsChanged += CurrentSession_RealTimeEventsChanged;
        }
        /// <summary>
        /// Only the panel's Enabled state changes here, while ProcessGrantLevel sets the Visible
        /// state of the buttons inside it, so neither setting undoes the other.
        /// </summary>
        private void CurrentSession_RealTimeEventsChanged(object sender, Common.EventArgs<bool> e)
        {
            // While real-time events are running, the whole command panel is disabled, so no
            // update, save, restore or delete can start.
            pnlCommands.Enabled = !e.Value;
        }
        /// <summary>
        /// Parameterless handler; re-running LocalizeThis lets the open form switch language
        /// without being reloaded.
        /// </summary>
        private void CurrentSession_LanguageChanged()
        {
            LocalizeThis();
        }

        /// <summary>
        /// Replaces each design-time "@..." text with the dictionary string for the current
        /// language; labels get a trailing colon here, while buttons, group titles and the link do
        /// not.
        /// </summary>
        private void LocalizeThis()
        {
            //set buttons labels   
            //top commands
            btnUpdate.Text = DictionaryHelper.GetString(DictionaryConstants.UPDATE);
            lblUser1Pwd.Text = DictionaryHelper.GetString(DictionaryConstants.USER_1_PASSWORD) + ":";
            label6.Text = DictionaryHelper.GetString(DictionaryConstants.USER_2_PASSWORD) + ":";
            label7.Text = DictionaryHelper.GetString(DictionaryConstants.USER_3_PASSWORD) + ":";
            lblDescription.Text = DictionaryHelper.GetString(DictionaryConstants.DESCRIPTION) + ":";
            lblConfiguratorPwd2.Text = DictionaryHelper.GetString(DictionaryConstants.RE_TYPE_CONFIGURATOR_PASSWORD) + ":";
            lblConfiguratorpwd.Text = DictionaryHelper.GetString(DictionaryConstants.CONFIGURATOR_PASSWORD) + ":";
            lblSiteName.Text = DictionaryHelper.GetString(DictionaryConstants.NAME) + ":";
            grpMainData.Text = DictionaryHelper.GetString(DictionaryConstants.MAIN_DATA);
            grpSavedCopies.Text = DictionaryHelper.GetString(DictionaryConstants.SAVED_COPIES);
            btnSaveCopy.Text = DictionaryHelper.GetString(DictionaryConstants.SAVE_A_COPY);
            btnRestoreCopy.Text = DictionaryHelper.GetString(DictionaryConstants.RESTORE_SAVED_COPY);
            btnDelete.Text = DictionaryHelper.GetString(DictionaryConstants.DELETE);
            llblBackupsFolder.Text = DictionaryHelper.GetString(DictionaryConstants.SITES_BACKUP_FOLDER);
            // Grid headers are captioned again so they follow a language change.
            UIUtils.SetupColumnsHeaderCaption(rgGrid);
        }
        /// <summary>
        /// Requires CurrentSession.CurrentSite to be set, since every line dereferences it;
        /// RefreshGrid reads it again for the site name.
        /// </summary>
        private void GetObjectData()
        {
            txtDescription.Text = CurrentSession.CurrentSite.Site.Description;
            txtPassword1.Text = CurrentSession.CurrentSite.Site.ConfiguratorPwd;
            // The retype box is filled with the stored password, so CheckData passes until the
            // user edits one of the two boxes.
            txtPassword2.Text = txtPassword1.Text;
            txtSitename.Text = CurrentSession.CurrentSite.Site.SiteName;
            txtUser1Pwd.Text = CurrentSession.CurrentSite.Site.User1Pwd;
            txtUser2Pwd.Text = CurrentSession.CurrentSite.Site.User2Pwd;
            txtUser3Pwd.Text = CurrentSession.CurrentSite.Site.User3Pwd;
            RefreshGrid();
        }
        /// <summary>
        /// Only the configurator password is checked; description and user passwords may be empty.
        /// The first failing rule is reported and its box focused: empty password, empty retype,
        /// then a mismatch (ordinal, case-sensitive).
        /// </summary>
        private bool CheckData()
        {
            Control ctrl = null;
            string caption = DictionaryHelper.GetString(DictionaryConstants.CHECKINPUT_DATA);
            string message = string.Empty;
            // Example: with "abc" and "ABC" both boxes are non-empty, so the third test compares
            // them, finds them different and focuses txtPassword2.
            if (String.IsNullOrEmpty(txtPassword1.Text))
            {
                ctrl = txtPassword1;
                message = DictionaryHelper.GetString(DictionaryConstants.PLEASE_TYPE_CONFIGURATOR_PASSWORD);
            }
            else if (String.IsNullOrEmpty(txtPassword2.Text))
            {
                ctrl = txtPassword2;
                message = "@Please re-type configurator password.";
            }
            else if (!txtPassword1.Text.Equals(txtPassword2.Text))
            {
                ctrl = txtPassword2;
                message = DictionaryHelper.GetString(DictionaryConstants.TYPED_PASSWORDS_ARE_DIFFERENT);
            }
            // A non-empty message is the failure signal; the empty default means every rule
            // passed.
            if (!String.IsNullOrEmpty(message))
            {
                MessageBox.Show(message, caption, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                // ctrl is set in every branch that sets a message.
                ctrl.Focus();
                return false;
            }
            return true;
        }
        /// <summary>
        /// Changes only the in-memory site object and saves nothing; btnUpdate_Click calls it after
        /// CheckData succeeds and then writes to the database.
        /// </summary>
        private void PutObjectData()
        {        
            // The site name comes from a read-only box, so it is written back unchanged.
            CurrentSession.CurrentSite.Site.SiteName = txtSitename.Text;
            CurrentSession.CurrentSite.Site.ConfiguratorPwd = txtPassword1.Text;
            CurrentSession.CurrentSite.Site.Description = txtDescription.Text;
            CurrentSession.CurrentSite.Site.User1Pwd = txtUser1Pwd.Text;
            CurrentSession.CurrentSite.Site.User2Pwd = txtUser2Pwd.Text;
            CurrentSession.CurrentSite.Site.User3Pwd = txtUser3Pwd.Text;
        }
        /// <summary>
        /// Configurator sees every command and edits every field. UserN may edit only its own
        /// password, shown in clear; other user passwords stay masked and disabled.
        /// </summary>
        private void ProcessGrantLevel()
        {
            // Read fresh on each call; the method runs on Load and on each non-null site change.
            var grant = CurrentSession.CurrentGrantLevel;
            btnRestoreCopy.Visible = grant.Equals(GrantLevel.Configurator);
            btnSaveCopy.Visible = grant.Equals(GrantLevel.Configurator);
            btnDelete.Visible = grant.Equals(GrantLevel.Configurator);
            llblBackupsFolder.Visible = grant.Equals(GrantLevel.Configurator);
            txtDescription.Enabled = grant.Equals(GrantLevel.Configurator);
            txtPassword1.Enabled = grant.Equals(GrantLevel.Configurator);
            txtPassword2.Enabled = grant.Equals(GrantLevel.Configurator);
            // Example: at User1 only txtUser1Pwd is enabled and shown in clear, while the
            // description, both configurator boxes and the other user boxes are disabled, and
            // save, restore, delete and the folder link are hidden.
            txtUser1Pwd.Enabled = (grant.Equals(GrantLevel.Configurator) || grant.Equals(GrantLevel.User1));
            txtUser2Pwd.Enabled = (grant.Equals(GrantLevel.Configurator) || grant.Equals(GrantLevel.User2));
            txtUser3Pwd.Enabled = (grant.Equals(GrantLevel.Configurator) || grant.Equals(GrantLevel.User3));
            // A PasswordChar of (char)0 turns masking off.
            txtUser1Pwd.PasswordChar = (grant.Equals(GrantLevel.Configurator) || grant.Equals(GrantLevel.User1))?(char)0:'*';
            txtUser2Pwd.PasswordChar = (grant.Equals(GrantLevel.Configurator) || grant.Equals(GrantLevel.User2)) ? (char)0 : '*';
            txtUser3Pwd.PasswordChar = (grant.Equals(GrantLevel.Configurator) || grant.Equals(GrantLevel.User3)) ? (char)0 : '*';
        }
        /// <summary>
        /// Columns are matched by name, so the saved-copies list bound in RefreshGrid must carry
        /// Filename, Size and LastSaveDate for this styling to apply.
        /// </summary>
        private void SetupGridLayout()
        {
            rgGrid.SetColumnAppearance("Filename", true, DictionaryHelper.GetString(DictionaryConstants.FILE_NAME), 300,
                RichGridAlignment.Left, RichGridAlignment.Center, string.Empty);
            rgGrid.SetColumnAppearance("Size", true, DictionaryHelper.GetString(DictionaryConstants.SIZE), -1,
                RichGridAlignment.Left, RichGridAlignment.Left, string.Empty);
            // "G" is the general date/time format: short date plus long time.
            rgGrid.SetColumnAppearance("LastSaveDate", true, DictionaryHelper.GetString(DictionaryConstants.LAST_SAVE_DATE), 150,
                RichGridAlignment.Left, RichGridAlignment.Left, "G");
            UIUtils.SetupColumnsHeaderCaption(rgGrid);
        }
        /// <summary>
        /// Public, so other code can reload the list; it takes the site name from the session, not
        /// from txtSitename.
        /// </summary>
        public void RefreshGrid()
        {
            // The grid lists the saved copies found for the current site name.
            rgGrid.DataSource = UIUtils.GetSiteSavesList(CurrentSession.CurrentSite.Site.SiteName);
        }

        /// <summary>
        /// The backup runs at once, with no confirmation and no CanClose check.
        /// </summary>
        private void btnSaveCopy_Click(object sender, EventArgs e)
        {
            // The grid is refreshed after the backup so the new copy appears.
            UIUtils.BackupSiteFile(CurrentSession.CurrentSite.Site.SiteName);
            RefreshGrid();
        }

        private void btnRestoreCopy_Click(object sender, EventArgs e)
        {
            if (rgGrid.HasActiveRow)
            {
                // Captured before the site is closed and replaced; it is reused both as the
                // restore target and to rebuild the site's path.
                string siteName = CurrentSession.CurrentSite.Site.SiteName;
                // The restore source is the Filename column of the selected row; nothing happens
                // if no row is active.
                string filename = rgGrid.GetActiveRowColumnValue("Filename").ToString();
                var msg = string.Format("@Replace current site database using saved copy from \n\n<{0}> ?", filename);
                DialogResult res = MessageBox.Show(msg, DictionaryHelper.GetString(DictionaryConstants.RESTORE_SAVED_COPY), 
                    MessageBoxButtons.OKCancel, MessageBoxIcon.Question);
                if (res.Equals(DialogResult.Cancel))
                    return;
                // Order matters: the site and then the database connection are closed before the
                // file is replaced, and the restore is abandoned if the site refuses to close. The
                // site's Close has freed the connection, so CloseConnection finds nothing to close.
                if (!CurrentSession.CurrentSite.Close())
                    return;
                DBConnection.CloseConnection();
                // Takes the chosen copy and the site name; the current site is not reopened until
                // after the success message is shown.
                UIUtils.RestoreSiteFile(filename, siteName);
                MessageBox.Show(DictionaryHelper.GetString(DictionaryConstants.DATABASE_SUCCESSFULLY_RESTORED), DictionaryHelper.GetString(DictionaryConstants.RESTORE_SAVED_COPY),
                    MessageBoxButtons.OK, MessageBoxIcon.Information);
                // A new SitePresenter is built from the site's path and made current, so the
                // session reads the restored file rather than the closed one.
                string siteFullName = UIUtils.SitePathFromName(siteName);
                CurrentSession.CurrentSite = new SitePresenter(siteFullName);
            }
        }

        /// <summary>
        /// A CheckData failure returns before anything changes; after it passes, the site object is
        /// updated, then written to the database.
        /// </summary>
        private void btnUpdate_Click(object sender, EventArgs e)
        {
            if (CheckData())
            {
                PutObjectData();
                // The site object is already updated in memory; a failed write leaves it different
                // from the database.
                var res = SiteConfiguration.WriteSiteInfoToDb(CurrentSession.CurrentSite.Site);
                if (res.Equals(DatabaseOpOutcome.Success))
                    MessageBox.Show(DictionaryHelper.GetString(DictionaryConstants.DATA_UPDATED_SUCCESSFULLY), "Data updated", 
                        MessageBoxButtons.OK,MessageBoxIcon.Information);
                else
                    MessageBox.Show(DictionaryHelper.GetString(DictionaryConstants.DATA_UPDATE_FAILED), "Data updated", 
                        MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        private void btnDelete_Click(object sender, EventArgs e)
        {
            DeleteSite();
        }

        /// <summary>
        /// Works on the current site in place: confirmation, connection close, site close, file
        /// deletion through UIUtils, then clearing the session's site.
        /// </summary>
        private void DeleteSite()
        {
            string Title = DictionaryHelper.GetString(DictionaryConstants.DELETE_SITE);
            // If the site cannot be closed, only a warning is shown; nothing is closed or deleted.
            if (!CurrentSession.CurrentSite.CanClose())
            {
                MessageBox.Show(DictionaryHelper.GetString(DictionaryConstants.REAL_TIME_EVENTS), DictionaryHelper.GetString(DictionaryConstants.OPERATION), MessageBoxButtons.OK,
                    MessageBoxIcon.Warning);
                return;
            }
            var cfmMessage = DictionaryHelper.GetString(DictionaryConstants.DELETE_CURRENT_SITE_Q);
            DialogResult res = MessageBox.Show(cfmMessage, Title,
                MessageBoxButtons.OKCancel, MessageBoxIcon.Question);
            if (res.Equals(DialogResult.Cancel))
                return;
            // Runs only after the user confirms with OK and CanClose has returned true.
            DBConnection.CloseConnection();
            CurrentSession.CurrentSite.HasUserLogged = false;
            CurrentSession.CurrentSite.Close();
            UIUtils.DeleteSite(CurrentSession.CurrentSite);
            // Clearing the current site is the last step, after the files are deleted; the
            // site-changed handler above ignores the null.
            CurrentSession.CurrentSite = null;         
        }

        /// <summary>
        /// Opens UIUtils.SitesCopiesFolder; the link is visible only to the Configurator grant
        /// level.
        /// </summary>
        private void llblBackupsFolder_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            string destination = UIUtils.SitesCopiesFolder;
            // Starting a folder path through the shell opens it in the file explorer.
            Process.Start(new ProcessStartInfo()
            {
                FileName = destination
            });
        }
    }
}
