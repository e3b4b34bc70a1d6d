using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;
using SelriZo.AccessPersistence;
using SelriZo.Common;
using SelriZo.Dictionary;
using UiControls;

namespace SelriZo {
   /// <summary>
   /// Lists events read from the controller and merges them into the site database on a
   /// background worker, marking each grid row "Done" or "Failed". Each event is written by the
   /// same code as the real-time merge of ControllerConnectForm.
   /// </summary>
   public partial class MergeRalrefenEventsForm : Form {
      private readonly BackgroundWorker worker = new BackgroundWorker();
      private Dictionary<int, RalrefenEvent> _events;
      private DataTable eventsTable;

      public MergeRalrefenEventsForm() {
         InitializeComponent();
         pnlProgress.Visible = false;
         InitEventsTable();
         SetupGridData();
         SetupGridLayout();
         LocalizeThis();
         worker.WorkerSupportsCancellation = true;
         worker.WorkerReportsProgress = true;
         worker.DoWork += new DoWorkEventHandler(this.worker_DoWork);
         worker.ProgressChanged += new ProgressChangedEventHandler(this.worker_ProgressChanged);
         worker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(this.worker_RunWorkerCompleted);
      }

      public MergeRalrefenEventsForm(Dictionary<int, RalrefenEvent> events) : this() {
         RalrefenEvents = events;
      }

      public Dictionary<int, RalrefenEvent> RalrefenEvents {
         get { return _events; }
         set { _events = value; FillEventsTable(); }
      }

      private void LocalizeThis() {
         Text = DictionaryHelper.GetString(DictionaryConstants.MERGE_RALREFEN_EVENTS_TO_DB);
         btnAbort.Text = DictionaryHelper.GetString(DictionaryConstants.ABORT);
         btnClose.Text = DictionaryHelper.GetString(DictionaryConstants.CLOSE);
         btnMerge.Text = DictionaryHelper.GetString(DictionaryConstants.MERGE_TO_DB);
      }

      private void InitEventsTable() {
         eventsTable = new DataTable();
         eventsTable.Columns.Add("Id", typeof(int));
         eventsTable.Columns.Add("EventDate", typeof(DateTime));
         eventsTable.Columns.Add("EventTypeId", typeof(int));
         eventsTable.Columns.Add("SourceDeviceCode", typeof(string));
         eventsTable.Columns.Add("Process", typeof(string));
      }

      /// <summary>
      /// Rows follow the keys 1..Count, oldest first, as the merge expects.
      /// </summary>
      private void FillEventsTable() {
         eventsTable.Rows.Clear();
         for (int key = 1; key <= RalrefenEvents.Count; key++) {
            RalrefenEvent ralrefenEvent = RalrefenEvents[key];
            eventsTable.Rows.Add(key, ralrefenEvent.EventDate, (int)ralrefenEvent.EventType, ralrefenEvent.SourceDeviceCode);
         }
         // The merge starts from the first event's date, so an empty read has nothing to merge.
         btnMerge.Enabled = RalrefenEvents.Count > 0;
      }

      private void SetupGridData() {
         BindingSource bs = new BindingSource();
         bs.DataSource = eventsTable;
         rgGrid.DataSource = bs;
      }

      private void SetupGridLayout() {
         rgGrid.SetColumnAppearance("Id", true, string.Empty, 60, RichGridAlignment.Center, RichGridAlignment.Center, string.Empty);
         rgGrid.SetColumnAppearance("EventDate", true, string.Empty, 140, RichGridAlignment.Center, RichGridAlignment.Left, "G");
         rgGrid.SetColumnAppearance("EventTypeId", true, string.Empty, 180, RichGridAlignment.Center, RichGridAlignment.Left, string.Empty);
         rgGrid.SetColumnAppearance("SourceDeviceCode", true, string.Empty, 120, RichGridAlignment.Center, RichGridAlignment.Center, string.Empty);
         rgGrid.SetColumnAppearance("Process", true, string.Empty, 100, RichGridAlignment.Center, RichGridAlignment.Left, string.Empty);
         rgGrid.SetColumnValueList("EventTypeId", UIUtils.EventTypeDictToList(UiDataSources.EventTypes));
         UIUtils.SetupColumnsHeaderCaption(rgGrid);
      }

      private void btnMerge_Click(object sender, EventArgs e) {
         foreach (DataRow row in eventsTable.Rows) {
            row["Process"] = null;
         }
         pnlProgress.Visible = true;
         pbarProgress.Minimum = 0;
         pbarProgress.Value = 0;
         pbarProgress.Maximum = eventsTable.Rows.Count;
         lblPercProgress.Text = string.Empty;
         pnlOkClose.Enabled = false;
         worker.RunWorkerAsync();
      }

      /// <summary>
      /// As in MergeRalrefenUsersForm: the magnitude of the progress value is the 1-based row
      /// number and its sign the outcome.
      /// </summary>
      private void worker_ProgressChanged(object sender, ProgressChangedEventArgs e) {
         int progress = Math.Abs(e.ProgressPercentage);
         pbarProgress.Value = progress;
         lblPercProgress.Text = string.Format("{0}/{1}", progress, eventsTable.Rows.Count);
         eventsTable.Rows[progress - 1]["Process"] = e.ProgressPercentage < 0 ? "Failed" : "Done";
      }

      private void worker_DoWork(object sender, DoWorkEventArgs args) {
         int totalEvents = eventsTable.Rows.Count;
         SiteConfiguration.StartBatchDbOp();
         // As in the real-time merge, the controller's stored events from the first event's date
         // on are deleted first, so the events read are not stored twice.
         SiteConfiguration.DeleteControllerEventsFromDate(RalrefenEvents[1].EventDate, CurrentSession.CurrentController.Id);
         CurrentSession.CurrentSite.DeleteControllerEventsFromDate(RalrefenEvents[1].EventDate, CurrentSession.CurrentController);
         int processed;
         for (processed = 0; processed < totalEvents; processed++) {
            if (worker.CancellationPending) {
               SiteConfiguration.EndBatchDbOp();
               args.Cancel = true;
               return;
            }
            int key = (int)eventsTable.Rows[processed]["Id"];
            bool wasMerged = ControllerConnectForm.MergeSingleRalrefenEvent(RalrefenEvents[key]);
            worker.ReportProgress(wasMerged ? (processed + 1) : -(processed + 1));
         }
         SiteConfiguration.EndBatchDbOp();
         args.Result = processed;
      }

      /// <summary>
      /// Reading e.Result rethrows a worker failure, which is reported as cancelled. The event
      /// views are told in every case, since some events may already be written.
      /// </summary>
      private void worker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e) {
         string msg = DictionaryHelper.GetString(DictionaryConstants.PROCESS_ABORTED_BY_USER);
         try {
            if (!e.Cancelled) {
               msg = string.Format(DictionaryHelper.GetString(DictionaryConstants.PROCESS_COMPLETED), (int)e.Result);
            }
         } catch (Exception) {
         } finally {
            MessageBox.Show(msg, DictionaryHelper.GetString(DictionaryConstants.MERGE_RALREFEN_EVENTS_TO_DB), MessageBoxButtons.OK,
               MessageBoxIcon.Asterisk);
            pnlProgress.Visible = false;
            pnlOkClose.Enabled = true;
            CurrentSession.OnNewRealTimeEvent();
         }
      }

      private void btnAbort_Click(object sender, EventArgs e) {
         worker.CancelAsync();
      }

      private void btnClose_Click(object sender, EventArgs e) {
         Close();
      }
   }
}
