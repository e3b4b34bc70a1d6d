/*
 * Shows the current site's events for today in a RichGrid, with a left panel for the selected
 * row's user picture and real-time status and a right panel of action buttons. The grid is bound
 * once, on Load, to a BindingSource over TodayEventsList. After that every refresh only swaps that
 * BindingSource's DataSource, either to TodayRefreshedEventsList for a full reload or to
 * TodayUpdatedEventsList for an update. Session events drive these refreshes, the button states
 * and the sort order. The grid's active row drives which user picture is shown.
 */
namespace SelriZo
{
	using System;
	using System.Collections.Generic;
	using System.ComponentModel;
	using System.Data;
	using System.Drawing;
	using System.Text;
	using System.Windows.Forms;

	using UiControls;

	/// <summary>
	/// Singleton administration window for today's site events; wires itself to CurrentSession
	/// events when it loads.
	/// </summary>
	public class SiteEventsViewerForm : System.Windows.Forms.Form
	{
		/// <summary>
		/// Null until Instance is first read; after that it holds the one form that Instance
		/// returns.
		/// </summary>
		private static SiteEventsViewerForm _instance;

		private IContainer components;
		private Panel panel1;
		private Button btnDelete;
		private Button btnReport;
		private Button btnRefreshList;
		private Button btnClose;
		private Button btnOpen;
		private Panel pnlLeft;
		/// <summary>
		/// Its DataSource is the BindingSource created in SetupGridData, and both RefreshGrid
		/// overloads cast it back to that type.
		/// </summary>
		private UiControls.RichGrid rgGrid;
		/// <summary>
		/// Shows the active row's user picture; its visibility follows chkShowUser.
		/// </summary>
		private PictureBox picUser;
		/// <summary>
		/// Visible only in real-time mode, and toggled again by each synchro tick.
		/// </summary>
		private PictureBox picRealtimeEvents;
		private CheckBox chkShowUser;
		private Button btnStopRealtimeEvents;
		
		/// <summary>
		/// When called with disposing true, this releases the designer container, then hands over
		/// to the base form to release the rest.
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
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SiteEventsViewerForm));
			this.panel1 = new System.Windows.Forms.Panel();
			this.btnDelete = new System.Windows.Forms.Button();
			this.btnReport = new System.Windows.Forms.Button();
			this.btnRefreshList = new System.Windows.Forms.Button();
			this.btnClose = new System.Windows.Forms.Button();
			this.btnOpen = new System.Windows.Forms.Button();
			this.pnlLeft = new System.Windows.Forms.Panel();
			this.picRealtimeEvents = new System.Windows.Forms.PictureBox();
			this.chkShowUser = new System.Windows.Forms.CheckBox();
			this.picUser = new System.Windows.Forms.PictureBox();
			this.rgGrid = new UiControls.RichGrid();
			this.btnStopRealtimeEvents = new System.Windows.Forms.Button();
			this.panel1.SuspendLayout();
			this.pnlLeft.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.picRealtimeEvents)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.picUser)).BeginInit();
			this.SuspendLayout();
			// 
			// panel1
			// 
			this.panel1.BackColor = System.Drawing.Color.LightSlateGray;
			this.panel1.Controls.Add(this.btnDelete);
			this.panel1.Controls.Add(this.btnReport);
			this.panel1.Controls.Add(this.btnRefreshList);
			this.panel1.Controls.Add(this.btnClose);
			this.panel1.Controls.Add(this.btnOpen);
			this.panel1.Dock = System.Windows.Forms.DockStyle.Right;
			this.panel1.Location = new System.Drawing.Point(595, 0);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(118, 501);
			this.panel1.TabIndex = 1;
			// 
			// btnDelete
			// 
			this.btnDelete.Location = new System.Drawing.Point(20, 215);
			this.btnDelete.Name = "btnDelete";
			this.btnDelete.Size = new System.Drawing.Size(75, 36);
			this.btnDelete.TabIndex = 2;
			this.btnDelete.Text = "@Delete all events";
			this.btnDelete.UseVisualStyleBackColor = true;
			this.btnDelete.Click += new System.EventHandler(this.btnDelete_Click);
			// 
			// btnReport
			// 
			this.btnReport.Location = new System.Drawing.Point(20, 70);
			this.btnReport.Name = "btnReport";
			this.btnReport.Size = new System.Drawing.Size(75, 36);
			this.btnReport.TabIndex = 2;
			this.btnReport.Text = "@Report";
			this.btnReport.UseVisualStyleBackColor = true;
			this.btnReport.Click += new System.EventHandler(this.btnReport_Click);
			// 
			// btnRefreshList
			// 
			this.btnRefreshList.Location = new System.Drawing.Point(20, 28);
			this.btnRefreshList.Name = "btnRefreshList";
			this.btnRefreshList.Size = new System.Drawing.Size(75, 36);
			this.btnRefreshList.TabIndex = 1;
			this.btnRefreshList.Text = "@Refresh list";
			this.btnRefreshList.UseVisualStyleBackColor = true;
			this.btnRefreshList.Click += new System.EventHandler(this.btnRefreshList_Click);
			// 
			// btnClose
			// 
			this.btnClose.Location = new System.Drawing.Point(20, 344);
			this.btnClose.Name = "btnClose";
			this.btnClose.Size = new System.Drawing.Size(75, 36);
			this.btnClose.TabIndex = 1;
			this.btnClose.Text = "@Close";
			this.btnClose.UseVisualStyleBackColor = true;
			this.btnClose.Visible = false;
			// 
			// btnOpen
			// 
			this.btnOpen.Location = new System.Drawing.Point(20, 302);
			this.btnOpen.Name = "btnOpen";
			this.btnOpen.Size = new System.Drawing.Size(75, 36);
			this.btnOpen.TabIndex = 0;
			this.btnOpen.Text = "@Open";
			this.btnOpen.UseVisualStyleBackColor = true;
			this.btnOpen.Visible = false;
			// 
			// pnlLeft
			// 
			this.pnlLeft.BackColor = System.Drawing.Color.Beige;
			this.pnlLeft.Controls.Add(this.btnStopRealtimeEvents);
			this.pnlLeft.Controls.Add(this.picRealtimeEvents);
			this.pnlLeft.Controls.Add(this.chkShowUser);
			this.pnlLeft.Controls.Add(this.picUser);
			this.pnlLeft.Dock = System.Windows.Forms.DockStyle.Left;
			this.pnlLeft.Location = new System.Drawing.Point(0, 0);
			this.pnlLeft.Name = "pnlLeft";
			this.pnlLeft.Size = new System.Drawing.Size(138, 501);
			this.pnlLeft.TabIndex = 2;
			// 
			// picRealtimeEvents
			// 
			this.picRealtimeEvents.BackColor = System.Drawing.Color.Transparent;
			this.picRealtimeEvents.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
			this.picRealtimeEvents.Image = ((System.Drawing.Image)(resources.GetObject("picRealtimeEvents.Image")));
			this.picRealtimeEvents.Location = new System.Drawing.Point(35, 215);
			this.picRealtimeEvents.Name = "picRealtimeEvents";
			this.picRealtimeEvents.Size = new System.Drawing.Size(60, 61);
			this.picRealtimeEvents.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
			this.picRealtimeEvents.TabIndex = 2;
			this.picRealtimeEvents.TabStop = false;
			// 
			// chkShowUser
			// 
			this.chkShowUser.Appearance = System.Windows.Forms.Appearance.Button;
			this.chkShowUser.Checked = true;
			this.chkShowUser.CheckState = System.Windows.Forms.CheckState.Checked;
			this.chkShowUser.Location = new System.Drawing.Point(3, 151);
			this.chkShowUser.Name = "chkShowUser";
			this.chkShowUser.Size = new System.Drawing.Size(132, 24);
			this.chkShowUser.TabIndex = 1;
			this.chkShowUser.Text = "@Show user";
			this.chkShowUser.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.chkShowUser.UseVisualStyleBackColor = true;
			this.chkShowUser.CheckedChanged += new System.EventHandler(this.chkShowUser_CheckedChanged);
			// 
			// picUser
			// 
			this.picUser.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.picUser.Location = new System.Drawing.Point(3, 3);
			this.picUser.Name = "picUser";
			this.picUser.Size = new System.Drawing.Size(132, 148);
			this.picUser.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
			this.picUser.TabIndex = 0;
			this.picUser.TabStop = false;
			// 
			// rgGrid
			// 
			this.rgGrid.CsvExportDialogFilter = "CSV format files ";
			this.rgGrid.CsvExportDialogTitle = "Creating CSV file";
			this.rgGrid.DataSource = null;
			this.rgGrid.Dock = System.Windows.Forms.DockStyle.Fill;
			this.rgGrid.Location = new System.Drawing.Point(138, 0);
			this.rgGrid.MessageExportCompleted = "Export completed for file\n <{0}>";
			this.rgGrid.MessageExportError = "Error creating file <{0}>";
			this.rgGrid.MultiSelect = false;
			this.rgGrid.Name = "rgGrid";
			this.rgGrid.ShowRowSelectors = false;
			this.rgGrid.Size = new System.Drawing.Size(457, 501);
			this.rgGrid.TabIndex = 3;
			this.rgGrid.TitleExportCompleted = "Export completed";
			this.rgGrid.TitleExportError = "I/O error";
			this.rgGrid.ActiveRowChanged += new UiControls.EventHandler(this.rgGrid_ActiveRowChanged);
			// 
			// btnStopRealtimeEvents
			// 
			this.btnStopRealtimeEvents.Location = new System.Drawing.Point(3, 282);
			this.btnStopRealtimeEvents.Name = "btnStopRealtimeEvents";
			this.btnStopRealtimeEvents.Size = new System.Drawing.Size(132, 24);
			this.btnStopRealtimeEvents.TabIndex = 3;
			this.btnStopRealtimeEvents.Text = "@Stop realtime events";
			this.btnStopRealtimeEvents.UseVisualStyleBackColor = true;
			this.btnStopRealtimeEvents.Click += new System.EventHandler(this.btnStopRealtimeEvents_Click);
			// 
			// SiteEventsViewerForm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(713, 501);
			this.Controls.Add(this.rgGrid);
			this.Controls.Add(this.pnlLeft);
			this.Controls.Add(this.panel1);
			this.Name = "SiteEventsViewerForm";
			this.Text = "SiteEventsViewerForm";
			this.Load += new System.EventHandler(this.SiteEventsViewerForm_Load);
			this.panel1.ResumeLayout(false);
			this.pnlLeft.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.picRealtimeEvents)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.picUser)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// The form is created on first access and the same instance is reused after that, since
		/// the constructor is private.
		/// </summary>
		public static SiteEventsViewerForm Instance
		{
			// Creates the form on the first read. The constructor only builds controls, so site
			// data is not read until the form loads.
			get
			{
				if (_instance == null)
				{
					_instance = new SiteEventsViewerForm();
				}
				return _instance;
			}
		}

		/// <summary>
		/// Only builds the controls; grid binding, localization and subscriptions wait for Load.
		/// </summary>
		private SiteEventsViewerForm()
		{
			InitializeComponent();
		}

		/// <summary>
		/// CurrentSession.CurrentSite must already be set here, because SetupGridData reads its
		/// TodayEventsList.
		/// </summary>
		private void SiteEventsViewerForm_Load(object sender, EventArgs e)
		{
			// Binding and column layout come first, so the later steps that set grid columns act
			// on a grid that is already bound.
			SetupGrid();
			ProcessGrantLevel();

			CurrentSession.CurrentSiteChanged += new EventHandler<SelriZo.Common.EventArgs<SitePresenter>>(CurrentSession_CurrentSiteChanged);
			// Runs at once so the "@" placeholder texts from the designer are replaced even if the
			// language never changes.
			LocalizeThis();
			CurrentSession.LanguageChanged += new SelriZo.Common.SignalEventHandler(CurrentSession_LanguageChanged);

			// The real-time state is applied before subscribing, so the buttons match the session
			// even if no change event ever arrives.
			SetRealTimeAppearance(CurrentSession.RealTimeEvents);
			CurrentSession.RealTimeEventsChanged += new EventHandler<SelriZo.Common.EventArgs<bool>>(CurrentSession_RealTimeEventsChanged);
			CurrentSession.RealTimeEventsSynchroTick += new EventHandler<SelriZo.Common.EventArgs<bool>>(CurrentSession_RealTimeEventsSynchroTick);
			CurrentSession.NewRealTimeEvent += new EventHandler<SelriZo.Common.EventArgs<int>>(CurrentSession_NewRealTimeEvent);

			// Both code-format signals share one handler, which reloads the whole list.
			CurrentSession.WiegandFormatChanged += new SelriZo.Common.SignalEventHandler(CurrentSession_DeviceCodeViewFormatChanged);
			CurrentSession.TransmitterFormatChanged += new SelriZo.Common.SignalEventHandler(CurrentSession_DeviceCodeViewFormatChanged);
		}

		/// <summary>
		/// Calls the overload that loads TodayRefreshedEventsList instead of the updated list.
		/// </summary>
		void CurrentSession_DeviceCodeViewFormatChanged()
		{
			RefreshGrid(true);
		}

		void CurrentSession_RealTimeEventsSynchroTick(object sender, SelriZo.Common.EventArgs<bool> e)
		{
			// Each synchro tick shows or hides the real-time icon according to the tick value.
			picRealtimeEvents.Visible = e.Value;
		}

		/// <summary>
		/// In real-time mode only the updated list is pulled and the new event's row is selected by
		/// ID; a value of 0 means there is no row to select. Otherwise the whole list is reloaded.
		/// </summary>
		void CurrentSession_NewRealTimeEvent(object sender, SelriZo.Common.EventArgs<int> e)
		{
			if (CurrentSession.RealTimeEvents)
			{
				RefreshGrid();
				if (e.Value != 0)
				{
					// The ID is matched as text; for example, event 42 is looked up as "42" in the
					// ID column.
					rgGrid.SelectRowByColumnValue("ID", e.Value.ToString());
				}
			}
			else
			{
				RefreshGrid(true);
			}
		}

		/// <summary>
		/// Runs when the session switches real-time mode on or off. It updates buttons and icon
		/// first, then re-sorts using the same second argument that SetupGridLayout uses.
		/// </summary>
		void CurrentSession_RealTimeEventsChanged(object sender, SelriZo.Common.EventArgs<bool> e)
		{
			SetRealTimeAppearance(e.Value);
			if (e.Value)
			{
				// This sort rule must match the one in SetupGridLayout: ID in real-time mode,
				// EventDate otherwise.
				rgGrid.SortByColumn("ID", false);
			}
			else
			{
				rgGrid.SortByColumn("EventDate", false);
			}
		}

		/// <summary>
		/// Used both at Load, with the session's current value, and from the change handler.
		/// </summary>
		private void SetRealTimeAppearance(bool isRealTime)
		{
			picRealtimeEvents.Visible = isRealTime;
			btnStopRealtimeEvents.Visible = isRealTime;
			// Manual refresh and deletion stay disabled while real-time events are driving the
			// grid.
			btnRefreshList.Enabled = !isRealTime;
			btnDelete.Enabled = !isRealTime;
		}

		void CurrentSession_LanguageChanged()
		{
			LocalizeThis();
		}

		/// <summary>
		/// Each text is looked up by its constant through DictionaryHelper. This runs at Load and
		/// on every LanguageChanged, and the hidden Close and Open buttons are translated too.
		/// </summary>
		private void LocalizeThis()
		{
			btnDelete.Text = SelriZo.Dictionary.DictionaryHelper.GetString(SelriZo.Dictionary.DictionaryConstants.DELETE_ALL_EVENTS);
			btnReport.Text = SelriZo.Dictionary.DictionaryHelper.GetString(SelriZo.Dictionary.DictionaryConstants.REPORT);
			btnRefreshList.Text = SelriZo.Dictionary.DictionaryHelper.GetString(SelriZo.Dictionary.DictionaryConstants.REFRESH_LIST);
			btnClose.Text = SelriZo.Dictionary.DictionaryHelper.GetString(SelriZo.Dictionary.DictionaryConstants.CLOSE);
			btnOpen.Text = SelriZo.Dictionary.DictionaryHelper.GetString(SelriZo.Dictionary.DictionaryConstants.OPEN);
			this.chkShowUser.Text = SelriZo.Dictionary.DictionaryHelper.GetString(SelriZo.Dictionary.DictionaryConstants.SHOW_USER);
			this.btnStopRealtimeEvents.Text = SelriZo.Dictionary.DictionaryHelper.GetString(SelriZo.Dictionary.DictionaryConstants.STOP_REAL_TIME_EVENTS);

			// Lookup lists are rebuilt so that the event type and source columns show names in the
			// new language.
			rgGrid.SetColumnValueList("EventTypeId", UIUtils.EventTypeDictToList(UiDataSources.EventTypes));
			rgGrid.SetColumnValueList("SourceTypeId", UIUtils.EventSourceDictToList(UiDataSources.EventSources));
			// Header captions are reset after the value lists are replaced, so they follow the new
			// language as well.
			UIUtils.SetupColumnsHeaderCaption(rgGrid);
		}

		void CurrentSession_CurrentSiteChanged(object sender, SelriZo.Common.EventArgs<SitePresenter> e)
		{
			// Site changes are ignored while no site is current, because RefreshGrid dereferences
			// CurrentSite.
			if (CurrentSession.CurrentSite != null)
			{
				RefreshGrid();
				ProcessGrantLevel();
			}
		}

		/// <summary>
		/// Data must be bound before the layout step, because the layout addresses the bound list's
		/// columns by name.
		/// </summary>
		private void SetupGrid()
		{
			SetupGridData();
			SetupGridLayout();
		}

		/// <summary>
		/// A new BindingSource wraps the list here. This is the only place in this code that sets
		/// the grid's DataSource, which both RefreshGrid overloads rely on.
		/// </summary>
		private void SetupGridData()
		{
			BindingSource bs = new BindingSource();
			bs.DataSource = CurrentSession.CurrentSite.TodayEventsList;
			rgGrid.DataSource = bs;
		}

		/// <summary>
		/// The value lists make EventTypeId and SourceTypeId show names instead of ids. Each
		/// SetColumnAppearance call sets visibility, width, alignments and an optional .NET format
		/// string per column.
		/// </summary>
		private void SetupGridLayout()
		{
			rgGrid.SetColumnValueList("EventTypeId", UIUtils.EventTypeDictToList(UiDataSources.EventTypes));
			rgGrid.SetColumnValueList("SourceTypeId", UIUtils.EventSourceDictToList(UiDataSources.EventSources));

			rgGrid.SetColumnAppearance("ID", true, string.Empty, 50, RichGridAlignment.Center, RichGridAlignment.Right, string.Empty);
			rgGrid.SetColumnAppearance("LongName", true, string.Empty, 150, RichGridAlignment.Center, RichGridAlignment.Left, string.Empty);
			rgGrid.SetColumnAppearance("SourceDeviceCode", true, string.Empty, 100, RichGridAlignment.Center, RichGridAlignment.Left, string.Empty);
			rgGrid.SetColumnAppearance("Location", true, string.Empty, 100, RichGridAlignment.Center, RichGridAlignment.Left, string.Empty);
			// "G" is the .NET general date/time pattern, with a short date and a long time.
			rgGrid.SetColumnAppearance("EventDate", true, string.Empty, 120, RichGridAlignment.Center, RichGridAlignment.Center, "G");
			rgGrid.SetColumnAppearance("SourceDeviceAddress", true, string.Empty, 70, RichGridAlignment.Center, RichGridAlignment.Center, "T");
			rgGrid.SetColumnAppearance("SiteGroup", true, string.Empty, 80, RichGridAlignment.Center, RichGridAlignment.Center, string.Empty);
			rgGrid.SetColumnAppearance("SourceTypeId", true, string.Empty, 120, RichGridAlignment.Center, RichGridAlignment.Left, string.Empty);
			rgGrid.SetColumnAppearance("Source", true, string.Empty, 100, RichGridAlignment.Center, RichGridAlignment.Left, string.Empty);
			rgGrid.SetColumnAppearance("SourceAddress", true, string.Empty, 100, RichGridAlignment.Center, RichGridAlignment.Center, string.Empty);
			rgGrid.SetColumnAppearance("DeviceName", true, string.Empty, 100, RichGridAlignment.Center, RichGridAlignment.Left, string.Empty);
			rgGrid.SetColumnAppearance("Details", true, string.Empty, 100, RichGridAlignment.Center, RichGridAlignment.Left, string.Empty);
			rgGrid.SetColumnAppearance("EventTypeId", true, string.Empty, 200, RichGridAlignment.Center, RichGridAlignment.Left, string.Empty);
			// UserId and PictureFilename are hidden, but ShowActiveRowUserPicture still reads them
			// from the active row.
			rgGrid.SetColumnAppearance("UserId", false, string.Empty, 100, RichGridAlignment.Center, RichGridAlignment.Center, string.Empty);
			rgGrid.SetColumnAppearance("PictureFilename", false, string.Empty, 100, RichGridAlignment.Center, RichGridAlignment.Center, string.Empty);
			rgGrid.SetColumnAppearance("SourceDeviceId", false, string.Empty, 100, RichGridAlignment.Center, RichGridAlignment.Center, string.Empty);
			UIUtils.SetupColumnsHeaderCaption(rgGrid);
			// This sets the sort for the mode in effect at load; later mode switches re-sort in
			// CurrentSession_RealTimeEventsChanged.
			if (CurrentSession.RealTimeEvents)
			{
				rgGrid.SortByColumn("ID", false);
			}
			else
			{
				rgGrid.SortByColumn("EventDate", false);
			}
		}

		/// <summary>
		/// The grid must still hold the BindingSource from SetupGridData. Swapping only its
		/// DataSource keeps the column setup; this overload loads TodayRefreshedEventsList.
		/// </summary>
		public void RefreshGrid(Boolean reloadWholeList)
		{
			// If the grid does not yet hold a BindingSource, for example when this is called
			// before Load, the cast gives null and the next line throws.
			BindingSource bs = (rgGrid.DataSource as BindingSource);
			bs.DataSource = CurrentSession.CurrentSite.TodayRefreshedEventsList;
		}

		/// <summary>
		/// Loads TodayUpdatedEventsList instead of the refreshed list.
		/// </summary>
		public void RefreshGrid()
		{
			BindingSource bs = (rgGrid.DataSource as BindingSource);
			// The same cast applies here; only the list taken from the site differs.
			bs.DataSource = CurrentSession.CurrentSite.TodayUpdatedEventsList;
		}

		/// <summary>
		/// This button is enabled only outside real-time mode and always does a full reload.
		/// </summary>
		private void btnRefreshList_Click(object sender, EventArgs e)
		{
			RefreshGrid(true);
		}

		private void btnDelete_Click(object sender, EventArgs e)
		{
			DeleteAllEvents();
		}

		/// <summary>
		/// Asks for confirmation, asks the site to delete, and on success reports the deletion,
		/// clears the picture and loads the updated list.
		/// </summary>
		private void DeleteAllEvents()
		{
			string question = SelriZo.Dictionary.DictionaryHelper.GetString(SelriZo.Dictionary.DictionaryConstants.DELETE_ALL_EVENTS_FOR_CURRENT_SITE_Q);
			// Dictionary text holds the two characters "\n", which are turned into real line
			// breaks before display.
			question = question.Replace("\\n", "\n");
			// The second string is appended with no separator, so any break between the two
			// sentences must come from the dictionary text.
			question += SelriZo.Dictionary.DictionaryHelper.GetString(SelriZo.Dictionary.DictionaryConstants.ALL_SITE_EVENTS_WILL_BE_LOST);

			DialogResult res = MessageBox.Show(question,
				SelriZo.Dictionary.DictionaryHelper.GetString(SelriZo.Dictionary.DictionaryConstants.RALREFEN_SITE_MANAGER),
				MessageBoxButtons.OKCancel, MessageBoxIcon.Question);
			// Only Cancel aborts; OK goes on to delete.
			if (res.Equals(DialogResult.Cancel))
			{
				return;
			}

			// When the site reports failure, no message is shown and the grid is left as it was.
			if (CurrentSession.CurrentSite.DeleteAllEvents())
			{
				MessageBox.Show(SelriZo.Dictionary.DictionaryHelper.GetString(SelriZo.Dictionary.DictionaryConstants.EVENTS_DELETED), 
					SelriZo.Dictionary.DictionaryHelper.GetString(SelriZo.Dictionary.DictionaryConstants.RALREFEN_SITE_MANAGER),
					MessageBoxButtons.OK, MessageBoxIcon.Information);
				// The picture is cleared because the row it belonged to is gone.
				picUser.Image = null;
				// This loads the updated list, not the whole refreshed one.
				RefreshGrid();
			}
		}

		/// <summary>
		/// Runs at Load and on site changes. It only sets Visible, while SetRealTimeAppearance sets
		/// Enabled, so the button works only when both allow it.
		/// </summary>
		private void ProcessGrantLevel()
		{
			// Only configurators see the delete button; this is re-checked on every site change.
			btnDelete.Visible = CurrentSession.CurrentGrantLevel.Equals(GrantLevel.Configurator);
		}

		/// <summary>
		/// The dialog is modal. It is disposed explicitly because a form shown with ShowDialog is
		/// not disposed when it closes.
		/// </summary>
		private void btnReport_Click(object sender, EventArgs e)
		{
			SiteEventsReportForm reportForm = new SiteEventsReportForm();
			reportForm.ShowDialog(this);
			reportForm.Dispose();
		}

		/// <summary>
		/// Runs on each change of the grid's active row.
		/// </summary>
		private void rgGrid_ActiveRowChanged(object sender)
		{
			ShowActiveRowUserPicture();
		}

		/// <summary>
		/// Decides which picture file belongs to the active row and passes it to ShowUserPicture.
		/// </summary>
		private void ShowActiveRowUserPicture()
		{
			string pictureName = string.Empty;

			// With no active row an empty name is passed, which clears the picture if showing is
			// enabled.
			if (!rgGrid.HasActiveRow)
			{
				ShowUserPicture(pictureName);
				return;
			}

			// The UserId column must hold an int. Users missing from the site's Users dictionary
			// fall back to the picture file stored on the event row.
			int userId = (int)rgGrid.GetActiveRowColumnValue("UserId");
			// ContainsKey is checked first so the indexer below never receives an unknown id.
			if (CurrentSession.CurrentSite.Site.Users.ContainsKey(userId))
			{
				ShowUserPicture(CurrentSession.CurrentSite.Site.Users[userId].PictureFilename);
			}
			else
			{
				// The row's own picture file is used when the user is not in the site's
				// dictionary.
				pictureName = rgGrid.GetActiveRowColumnValue("PictureFilename").ToString();
				ShowUserPicture(pictureName);
			}
		}

		/// <summary>
		/// An empty or null name clears the image; any other name is loaded through
		/// UIUtils.ReadUserImage.
		/// </summary>
		private void ShowUserPicture(string pictureName)
		{
			// While the box is unchecked the picture is left as is; chkShowUser_CheckedChanged
			// reloads it when the box is checked again.
			if (chkShowUser.Checked)
			{
				if (!string.IsNullOrEmpty(pictureName))
				{
					picUser.Image = UIUtils.ReadUserImage(pictureName);
				}
				else
				{
					picUser.Image = null;
				}
			}
		}

		/// <summary>
		/// The picture is reloaded for the active row so that it catches up with any rows selected
		/// while the box was unchecked.
		/// </summary>
		private void chkShowUser_CheckedChanged(object sender, EventArgs e)
		{
			picUser.Visible = chkShowUser.Checked;
			ShowActiveRowUserPicture();
		}

		/// <summary>
		/// This form only switches real-time mode off; the button is visible only while the mode is
		/// on.
		/// </summary>
		private void btnStopRealtimeEvents_Click(object sender, EventArgs e)
		{
			CurrentSession.RealTimeEvents = false;
		}
	}
}
