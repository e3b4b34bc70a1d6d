/*
 * Shows a set of RalrefenUser entries in a grid and merges each of them into the database on a
 * BackgroundWorker thread. Assigning Users fills a DataTable, which is bound to the grid through a
 * BindingSource. Merge clears the Process column, shows the progress panel and starts the worker.
 * The worker walks the table rows in order, looks each user up in Users by the row's Id, and hands
 * it to the transmitter or Wiegand merge. Each progress report carries the 1-based row number,
 * negated when that row failed, and the completion handler shows a summary and restores the
 * buttons.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Diagnostics;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using System.Windows.Forms.VisualStyles;
using SelriZo.AccessPersistence;
using SelriZo.Common;
using SelriZo.Dictionary;
using UiControls;

namespace SelriZo {
   public class MergeRalrefenUsersForm : Form {
      /// <summary>
      /// Number of group slots tried, keyed 1 to 4, both in a user's RalrefenGroups and in each
      /// Wiegand's; a slot holding 0 counts as free.
      /// </summary>
      private const int MAX_USER_GROUPS = 4;
      /// <summary>
      /// Number of buttons copied from ButtonRelays, indices 0 to 3, into transmitter Buttons, keys
      /// 1 to 4.
      /// </summary>
      private const int MAX_TRANSMITTER_BUTTONS = 4;

      /// <summary>
      /// Runs the merge off the UI thread; it is wired up in InitWorker, which the constructor
      /// calls last.
      /// </summary>
      private readonly BackgroundWorker worker = new BackgroundWorker();
      
      #region Ui related
      private System.ComponentModel.IContainer components;
      private Panel panel1;
      private Panel pnlOkClose;
      private Button btnMerge;
      private Button btnClose;
      private Button btnAbort;
      private Panel pnlProgress;
      private Label lblPercProgress;
      private VerticalProgressBar pbarProgress;
      private RichGrid rgGrid;

      protected override void Dispose(bool disposing) {
         if (disposing && components != null) {
            components.Dispose();
         }
         base.Dispose(disposing);
      }

      private void InitializeComponent() {
         this.panel1 = new System.Windows.Forms.Panel();
         this.pnlProgress = new System.Windows.Forms.Panel();
         this.lblPercProgress = new System.Windows.Forms.Label();
         this.pbarProgress = new VerticalProgressBar();
         this.btnAbort = new System.Windows.Forms.Button();
         this.pnlOkClose = new System.Windows.Forms.Panel();
         this.btnMerge = new System.Windows.Forms.Button();
         this.btnClose = new System.Windows.Forms.Button();
         this.rgGrid = new UiControls.RichGrid();
         this.panel1.SuspendLayout();
         this.pnlProgress.SuspendLayout();
         this.pnlOkClose.SuspendLayout();
         this.SuspendLayout();
         // 
         // panel1
         // 
         this.panel1.BackColor = System.Drawing.Color.LightSlateGray;
         this.panel1.Controls.Add(this.pnlProgress);
         this.panel1.Controls.Add(this.pnlOkClose);
         this.panel1.Dock = System.Windows.Forms.DockStyle.Right;
         this.panel1.Location = new System.Drawing.Point(653, 0);
         this.panel1.Name = "panel1";
         this.panel1.Size = new System.Drawing.Size(118, 476);
         this.panel1.TabIndex = 1;
         // 
         // pnlProgress
         // 
         this.pnlProgress.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left)));
         this.pnlProgress.Controls.Add(this.lblPercProgress);
         this.pnlProgress.Controls.Add(this.pbarProgress);
         this.pnlProgress.Controls.Add(this.btnAbort);
         this.pnlProgress.Location = new System.Drawing.Point(14, 159);
         this.pnlProgress.Name = "pnlProgress";
         this.pnlProgress.Size = new System.Drawing.Size(92, 305);
         this.pnlProgress.TabIndex = 3;
         // 
         // lblPercProgress
         // 
         this.lblPercProgress.ForeColor = System.Drawing.Color.Orange;
         this.lblPercProgress.Location = new System.Drawing.Point(3, 5);
         this.lblPercProgress.Name = "lblPercProgress";
         this.lblPercProgress.Size = new System.Drawing.Size(86, 23);
         this.lblPercProgress.TabIndex = 4;
         this.lblPercProgress.Text = "%";
         this.lblPercProgress.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
         // 
         // pbarProgress
         // 
         this.pbarProgress.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left)));
         this.pbarProgress.Location = new System.Drawing.Point(24, 34);
         this.pbarProgress.Name = "pbarProgress";
         this.pbarProgress.Size = new System.Drawing.Size(45, 216);
         this.pbarProgress.Step = 1;
         this.pbarProgress.Style = System.Windows.Forms.ProgressBarStyle.Continuous;
         this.pbarProgress.TabIndex = 3;
         // 
         // btnAbort
         // 
         this.btnAbort.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
         this.btnAbort.Location = new System.Drawing.Point(8, 256);
         this.btnAbort.Name = "btnAbort";
         this.btnAbort.Size = new System.Drawing.Size(75, 36);
         this.btnAbort.TabIndex = 1;
         this.btnAbort.Text = "@Abort";
         this.btnAbort.UseVisualStyleBackColor = true;
         this.btnAbort.Click += new System.EventHandler(this.btnAbort_Click);
         // 
         // pnlOkClose
         // 
         this.pnlOkClose.Controls.Add(this.btnMerge);
         this.pnlOkClose.Controls.Add(this.btnClose);
         this.pnlOkClose.Location = new System.Drawing.Point(14, 34);
         this.pnlOkClose.Name = "pnlOkClose";
         this.pnlOkClose.Size = new System.Drawing.Size(92, 117);
         this.pnlOkClose.TabIndex = 2;
         // 
         // btnMerge
         // 
         this.btnMerge.Location = new System.Drawing.Point(8, 0);
         this.btnMerge.Name = "btnMerge";
         this.btnMerge.Size = new System.Drawing.Size(75, 36);
         this.btnMerge.TabIndex = 1;
         this.btnMerge.Text = "@Merge to DB";
         this.btnMerge.UseVisualStyleBackColor = true;
         this.btnMerge.Click += new System.EventHandler(this.btnMerge_Click);
         // 
         // btnClose
         // 
         this.btnClose.Location = new System.Drawing.Point(8, 45);
         this.btnClose.Name = "btnClose";
         this.btnClose.Size = new System.Drawing.Size(75, 36);
         this.btnClose.TabIndex = 1;
         this.btnClose.Text = "@Close";
         this.btnClose.UseVisualStyleBackColor = true;
         this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
         // 
         // rgGrid
         // 
         this.rgGrid.CsvExportDialogFilter = "CSV format files ";
         this.rgGrid.CsvExportDialogTitle = "Creating CSV file";
         this.rgGrid.DataSource = null;
         this.rgGrid.Dock = System.Windows.Forms.DockStyle.Fill;
         this.rgGrid.Location = new System.Drawing.Point(0, 0);
         this.rgGrid.MessageExportCompleted = "Export completed for file\n <{0}>";
         this.rgGrid.MessageExportError = "Error creating file <{0}>";
         this.rgGrid.MultiSelect = false;
         this.rgGrid.Name = "rgGrid";
         this.rgGrid.ShowRowSelectors = false;
         this.rgGrid.Size = new System.Drawing.Size(653, 476);
         this.rgGrid.TabIndex = 3;
         this.rgGrid.TitleExportCompleted = "Export completed";
         this.rgGrid.TitleExportError = "I/O error";
         // 
         // MergeRalrefenUsersForm
         // 
         this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
         this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
         this.ClientSize = new System.Drawing.Size(771, 476);
         this.ControlBox = false;
         this.Controls.Add(this.rgGrid);
         this.Controls.Add(this.panel1);
         this.Name = "MergeRalrefenUsersForm";
         this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
         this.Text = "MergeUsersForm";
         this.panel1.ResumeLayout(false);
         this.pnlProgress.ResumeLayout(false);
         this.pnlOkClose.ResumeLayout(false);
         this.ResumeLayout(false);

      }
      #endregion

      /// <summary>
      /// InitUsersTable must run before SetupGridData binds the table and before SetupGridLayout
      /// names its columns; the progress panel stays hidden until a merge starts.
      /// </summary>
      public MergeRalrefenUsersForm() {
         InitializeComponent();
         pnlProgress.Visible = false;
         InitUsersTable();
         SetupGridData();
         SetupGridLayout();
         LocalizeThis();
         InitWorker();
      }

      private void InitWorker() {
         worker.WorkerSupportsCancellation = true;
         worker.WorkerReportsProgress = true;
         worker.DoWork += new System.ComponentModel.DoWorkEventHandler(this.worker_DoWork);
         worker.ProgressChanged += new System.ComponentModel.ProgressChangedEventHandler(this.worker_ProgressChanged);
         worker.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.worker_RunWorkerCompleted);
      }

      private void LocalizeThis() {
         Text = DictionaryHelper.GetString(DictionaryConstants.MERGE_RALREFEN_USERS_TO_DB);
         btnAbort.Text = DictionaryHelper.GetString(DictionaryConstants.ABORT);
         btnClose.Text = DictionaryHelper.GetString(DictionaryConstants.CLOSE);
         btnMerge.Text = DictionaryHelper.GetString(DictionaryConstants.MERGE_TO_DB);
      }

      /// <summary>
      /// Process stays empty until a merge writes "Done" or "Failed" into it through
      /// worker_ProgressChanged.
      /// </summary>
      private void InitUsersTable() {
         usersTable = new DataTable();
         usersTable.Columns.Add("Id", typeof(int));
         usersTable.Columns.Add("DeviceUserType", typeof(DeviceUserType));
         usersTable.Columns.Add("Code", typeof(string));
         usersTable.Columns.Add("Status", typeof(UserStatus));
         usersTable.Columns.Add("Process", typeof(string));
      }

      /// <summary>
      /// Users is assigned after the chained constructor, so usersTable already exists when the
      /// setter fills it.
      /// </summary>
      public MergeRalrefenUsersForm(Dictionary<int, RalrefenUser> users) : this() {
         Users = users;
      }

      // Members data
      #region Ui related
      private Dictionary<int, RalrefenUser> _users;
      private DataTable usersTable;

      public Dictionary<int, RalrefenUser> Users {
         get { return _users; }
         // Each assignment rebuilds the whole table; a null dictionary would throw in
         // FillUsersTable's foreach.
         set { _users = value; FillUsersTable(); }
      }

      /// <summary>
      /// Rows follow the dictionary's enumeration order, and the merge later maps each row back to
      /// its user through Id. Transmitter codes are shown as stored, and Wiegand codes are
      /// formatted with the session's Wiegand format. For any other type, Code is left unset.
      /// </summary>
      private void FillUsersTable() {
         usersTable.Rows.Clear();
         WiegandCodeFormat format = CurrentSession.WiegandFormat;
         foreach (KeyValuePair<int, RalrefenUser> item in Users) {
            DataRow row = usersTable.NewRow();
            row["Id"] = item.Key;
            row["DeviceUserType"] = item.Value.DeviceUserType;
            if (item.Value.DeviceUserType.Equals(DeviceUserType.Transmitter)) {
               row["Code"] = item.Value.Code;
            } else if (item.Value.DeviceUserType.Equals(DeviceUserType.Wiegand)) {
               row["Code"] = Wiegand.FormatCode(item.Value.Code, format);
            }
            row["Status"] = item.Value.Status;
            usersTable.Rows.Add(row);
         }
      }
      
      private void SetupGridData() {
         BindingSource bs = new BindingSource();
         bs.DataSource = usersTable;
         rgGrid.DataSource = bs;
      }
      
      private void SetupGridLayout() {
         rgGrid.SetColumnAppearance("Id", true, string.Empty, 100, RichGridAlignment.Center, RichGridAlignment.Left, string.Empty);
         rgGrid.SetColumnAppearance("DeviceUserType", true, string.Empty, 100, RichGridAlignment.Center, RichGridAlignment.Center, string.Empty);
         rgGrid.SetColumnAppearance("Code", true, string.Empty, 100, RichGridAlignment.Center, RichGridAlignment.Center, string.Empty);
         rgGrid.SetColumnAppearance("Status", true, string.Empty, 100, RichGridAlignment.Center, RichGridAlignment.Left, string.Empty);
         rgGrid.SetColumnAppearance("Process", true, string.Empty, 100, RichGridAlignment.Center, RichGridAlignment.Left, string.Empty);
         // Status values are displayed through the value list built from
         // UiDataSources.UserStatuses.
         rgGrid.SetColumnValueList("Status", UIUtils.UserStatusDictToList(UiDataSources.UserStatuses));
         UIUtils.SetupColumnsHeaderCaption(rgGrid);
      }
      #endregion

      // Event handlers section
      #region Ui related
      private void btnMerge_Click(object sender, EventArgs e) {
         // Clearing old outcomes comes first, so that rows not reached after an abort show no
         // stale result.
         ResetUserTableOutcomes();
         StartActivityShow(usersTable.Rows.Count);
         worker.RunWorkerAsync();
      }

      private void ResetUserTableOutcomes() {
         foreach (DataRow row in usersTable.Rows) {
            row["Process"] = null;
         }
      }

      /// <summary>
      /// When the worker threw, reading e.Result throws as well, so the catch branch shows the
      /// aborted message. The finally block always shows a message, re-enables the buttons and then
      /// updates the session.
      /// </summary>
      private void worker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e) {
         string msg = string.Empty;
         try {
            if (e.Cancelled) {
               msg = string.Format(DictionaryHelper.GetString(DictionaryConstants.PROCESS_ABORTED_BY_USER));
            } else {
               // Result is the count of rows processed, failures included; for example, 5 rows
               // with 2 failures report 5.
               int mergedUsers = (int)e.Result;
               msg = string.Format(DictionaryHelper.GetString(DictionaryConstants.PROCESS_COMPLETED), mergedUsers);
            }
         } catch (Exception) {
            msg = string.Format(DictionaryHelper.GetString(DictionaryConstants.PROCESS_ABORTED_BY_USER));
         } finally {
            MessageBox.Show(msg, DictionaryHelper.GetString(DictionaryConstants.PROCESS_COMPLETED), MessageBoxButtons.OK,
               MessageBoxIcon.Asterisk);         
            StopActivityShow();
            CurrentSession.OnNewUserAdded(new User());
            CurrentSession.CurrentUser = null;
         }
      }

      private void worker_ProgressChanged(object sender, ProgressChangedEventArgs e) {
         // The reported value is plus or minus the row index plus 1. For example, -3 sets the bar
         // to 3, shows "3/5" for five rows and marks row index 2 as Failed.
         int progress = Math.Abs(e.ProgressPercentage);
         pbarProgress.Value = progress;
         lblPercProgress.Text = string.Format("{0}/{1}", progress, usersTable.Rows.Count);
         usersTable.Rows[progress - 1]["Process"] = e.ProgressPercentage < 0 ? "Failed" : "Done";
      }

      private void worker_DoWork(object sender, DoWorkEventArgs args) {
         try {
            MergeRalrefenUsers(args);
         } catch {
            // A lookup or write that throws ends the batch as well, then fails the worker.
            SiteConfiguration.EndBatchDbOp();
            // Rethrowing lets RunWorkerCompleted see the error after the batch has been ended.
            throw;
         }
      }

      /// <summary>
      /// Cancellation is checked at the top of each row, before that row is merged, and the batch
      /// is ended before returning. Every Id in the table must be a key of Users, or the lookup
      /// throws. Users of any other device type keep wasMerged false and are reported as Failed.
      /// </summary>
      private void MergeRalrefenUsers(DoWorkEventArgs args) {
         bool wasMerged = false;
         int totalUsers = usersTable.Rows.Count;
         SiteConfiguration.StartBatchDbOp();
         int processed = 0;
         for (processed = 0; processed < totalUsers; processed++) {
            DataRow row = usersTable.Rows[processed];
            int key = (int)row["Id"];
            RalrefenUser ralrefenUser = Users[key];
            if (worker.CancellationPending) {
               SiteConfiguration.EndBatchDbOp();
               args.Cancel = true;
               return;
            }
            wasMerged = false;
            if (ralrefenUser.DeviceUserType.Equals(DeviceUserType.Transmitter)) {
               wasMerged = MergeTransmitterUser(ralrefenUser);
            } else if (ralrefenUser.DeviceUserType.Equals(DeviceUserType.Wiegand)) {
               wasMerged = MergeWiegandUser(ralrefenUser);
            }
            // Adding 1 keeps the value nonzero, so its sign can carry the outcome even for the
            // first row.
            worker.ReportProgress(wasMerged? (processed + 1) : -( processed + 1 ));
         }
         SiteConfiguration.EndBatchDbOp();
         args.Result = processed;
      }
      #endregion

      #region Logic
      /// <summary>
      /// Looks the user up by transmitter code, or builds a generic user with Id 0 that is treated
      /// as new. It then overwrites the schedule and status and adds the controller group to the
      /// first free slot. When the group is missing and all four slots are taken, it returns false
      /// without writing.
      /// </summary>
      private static bool MergeTransmitterUser(RalrefenUser ralrefenUser) {
         bool retval = false;
         int controllerGroup = CurrentSession.CurrentController.Group;
         User dbUser = SiteConfiguration.GetUserByTransmitterCode(ralrefenUser.Code);
         if (dbUser == null) {
            dbUser = new User();
            dbUser.Id = 0;
            dbUser.FirstName = DictionaryHelper.GetString(DictionaryConstants.GENERIC_USER);
            dbUser.LastName = DictionaryHelper.GetString(DictionaryConstants.UNDEFINED);
            dbUser.Address = DictionaryHelper.GetString(DictionaryConstants.BATCH_INSERTED) + " " + CurrentSession.CurrentController.Address.ToString();         
         }
         dbUser.TimeScheduleId = ralrefenUser.ScheduleId;
         dbUser.Status = ralrefenUser.Status;

         // Check groups
         if (!dbUser.RalrefenGroups.ContainsValue(controllerGroup)) {
            for (int n = 1; n <= MAX_USER_GROUPS; n++) {
               if (dbUser.RalrefenGroups[n] == 0) {
                  dbUser.RalrefenGroups[n] = controllerGroup;
                  retval = true;
                  break;
               }
            }
            // When the group was already present this block is skipped, and the result comes from
            // the write alone.
            if (!retval) {
               return retval;
            }
         }

         // Ok, controller group set, now check transmitter
         if (dbUser.Id != 0) {
            // If no stored transmitter matches the code, the transmitters are left unchanged, but
            // the user is still written with the new schedule, status and groups.
            foreach (Transmitter transmitter in dbUser.Transmitters.Values) {
               if (transmitter.Code.Equals(ralrefenUser.Code)) {
                  transmitter.Type = ralrefenUser.TransmitterType;
                  for (int n = 0; n < MAX_TRANSMITTER_BUTTONS; n++) {
                     // A zero relay leaves that button as it is on an existing transmitter, while
                     // a new user's transmitter takes all four relays, zeros included.
                     if (ralrefenUser.ButtonRelays[n] != 0) {
                        transmitter.Buttons[n + 1].Relay = ralrefenUser.ButtonRelays[n];
                        transmitter.Buttons[n + 1].RalrefenGroup = controllerGroup;
                     }
                  }
                  break;
               }
            }
         } else {
            Transmitter transmitter = dbUser.Transmitters[1];
            transmitter.Code = ralrefenUser.Code;
            transmitter.Type = ralrefenUser.TransmitterType;
            for (int n = 0; n < MAX_TRANSMITTER_BUTTONS; n++) {
               transmitter.Buttons[n + 1].Relay = ralrefenUser.ButtonRelays[n];
               transmitter.Buttons[n + 1].RalrefenGroup = controllerGroup;
            }
         }

         return SiteConfiguration.WriteUserToDb(dbUser, true, false).Equals(DatabaseOpOutcome.Success);
      }

      /// <summary>
      /// Follows the same user and group steps as the transmitter merge, but the group must also be
      /// recorded on the matching Wiegand. A new user gets the code and the group in slot 1 of
      /// Wiegand 1.
      /// </summary>
      private static bool MergeWiegandUser(RalrefenUser ralrefenUser) {
         bool retval = false;
         int wiegandGroup = CurrentSession.CurrentController.Group;
         User dbUser = SiteConfiguration.GetUserByWiegandCode(ralrefenUser.Code);
         if (dbUser == null) {
            dbUser = new User();
            dbUser.Id = 0;
            dbUser.FirstName = DictionaryHelper.GetString(DictionaryConstants.GENERIC_USER);
            dbUser.LastName = DictionaryHelper.GetString(DictionaryConstants.UNDEFINED);
            dbUser.Address = DictionaryHelper.GetString(DictionaryConstants.BATCH_INSERTED) + " " + CurrentSession.CurrentController.Address.ToString();
         }
         dbUser.TimeScheduleId = ralrefenUser.ScheduleId;
         dbUser.Status = ralrefenUser.Status;
         // Check groups
         if (!dbUser.RalrefenGroups.ContainsValue(wiegandGroup)) {
            for (int n = 1; n <= MAX_USER_GROUPS; n++) {
               if (dbUser.RalrefenGroups[n] == 0) {
                  dbUser.RalrefenGroups[n] = wiegandGroup;
                  retval = true;
                  break;
               }
            }
            if (!retval) {
               return retval;
            }
         }
         // Ok, controller group set, now check wiegand
         retval = false;
         if (dbUser.Id != 0) {
            foreach (Wiegand wiegand in dbUser.Wiegands.Values) {
               if (wiegand.Code.Equals(ralrefenUser.Code)) {
                  if (!wiegand.RalrefenGroups.Values.Contains(wiegandGroup)) {                     
                     for (int n = 1; n <= MAX_USER_GROUPS; n++) {
                        if (wiegand.RalrefenGroups[n] == 0) {
                           wiegand.RalrefenGroups[n] = wiegandGroup;
                           retval = true;
                           break;
                        }
                     }
                  } else {
                     // The group is already there
                     retval = true;
                  }
                  break;
               }
            }
            // Reached as false when no stored Wiegand matches the code, or when the matching one
            // has no free slot; the user is then not written.
            if (!retval) {
               return retval;
            }
         } else {
            Wiegand wiegand = dbUser.Wiegands[1];
            wiegand.Code = ralrefenUser.Code;
            wiegand.RalrefenGroups[1] = wiegandGroup;
         }

         // The write flags are the reverse of the transmitter merge's call.
         return SiteConfiguration.WriteUserToDb(dbUser, false, true).Equals(DatabaseOpOutcome.Success);
      }
      #endregion

      // Local methods
      #region Ui related
      private void StartActivityShow(int maxItems) {
         // Merge and Close are disabled while the worker runs; Abort stays usable inside the
         // progress panel. The bar's maximum is the row count, matching the 1-based row values
         // that the worker reports.
         pnlProgress.Visible = true;
         pbarProgress.Minimum = 0;
         pbarProgress.Value = 0;
         pbarProgress.Maximum = maxItems;
         lblPercProgress.Text = string.Empty;
         pnlOkClose.Enabled = false;
      }

      private void StopActivityShow() {
         pnlProgress.Visible = false;
         pnlOkClose.Enabled = true;
      }

      private void btnAbort_Click(object sender, EventArgs e) {
         // This only sets CancellationPending; the worker notices it before the next row, so the
         // row in progress is still merged and reported.
         worker.CancelAsync();
      }

      private void btnClose_Click(object sender, EventArgs e) {
         Close();
      }
      #endregion
   }
}
