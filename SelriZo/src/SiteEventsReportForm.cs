/*
 * Lists the current site's events in a grid, filtered by event type and by a date span held in two
 * pickers, and exports the grid to CSV. On load the combos are bound to their enum item lists, and
 * the grid is bound to a query whose From and To coincide so its columns exist. The columns are
 * then configured and the texts localized. Choosing a date range assigns the DateRange property,
 * whose setter recomputes both pickers through SetDates. The Report button queries the site again
 * with the selected event type and the picker values as they stand, replacing the grid's data
 * source.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Collections.Generic;
using System.Text;
using System.Data;
using SelriZo.Common;
using SelriZo.Dictionary;
using UiControls;

namespace SelriZo
{
    /// <summary>
    /// Lists the current site's events, filtered by event type and a From/To date range, and
    /// exports the grid to CSV.
    /// </summary>
    public class SiteEventsReportForm : Form
    {

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Panel panel1;
        private Button btnReport;
        private RichGrid rgGrid;
        private System.Windows.Forms.Panel pnlLeft;
        internal System.Windows.Forms.ComboBox cboDateRangeType;
        internal System.Windows.Forms.Label lblDateRangeType;
        internal System.Windows.Forms.ComboBox cboEventsType;
        internal System.Windows.Forms.Label lblEventsType;
        internal System.Windows.Forms.Label lblTo;
        internal System.Windows.Forms.Label lblFrom;
        private System.Windows.Forms.DateTimePicker dtpToDate;
        private System.Windows.Forms.DateTimePicker dtpFromDate;
        private Button btnExportCsv;

        public SiteEventsReportForm()
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();
        }

        #region Component Designer generated code
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            // Only an explicit dispose releases the component container; a call with disposing
            // false goes straight to the base class.
            if( disposing )
            {
                if(components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose( disposing );
        }
        #region Windows Form Designer generated code
		/// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.panel1 = new System.Windows.Forms.Panel();
            this.btnExportCsv = new System.Windows.Forms.Button();
            this.btnReport = new System.Windows.Forms.Button();
            this.rgGrid = new UiControls.RichGrid();
            this.pnlLeft = new System.Windows.Forms.Panel();
            this.dtpToDate = new System.Windows.Forms.DateTimePicker();
            this.cboDateRangeType = new System.Windows.Forms.ComboBox();
            this.dtpFromDate = new System.Windows.Forms.DateTimePicker();
            this.lblTo = new System.Windows.Forms.Label();
            this.lblDateRangeType = new System.Windows.Forms.Label();
            this.lblFrom = new System.Windows.Forms.Label();
            this.cboEventsType = new System.Windows.Forms.ComboBox();
            this.lblEventsType = new System.Windows.Forms.Label();
            this.panel1.SuspendLayout();
            this.pnlLeft.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.Color.LightSlateGray;
            this.panel1.Controls.Add(this.btnExportCsv);
            this.panel1.Controls.Add(this.btnReport);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Right;
            this.panel1.Location = new System.Drawing.Point(831, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(118, 501);
            this.panel1.TabIndex = 1;
            // 
            // btnExportCsv
            // 
            this.btnExportCsv.Location = new System.Drawing.Point(20, 92);
            this.btnExportCsv.Name = "btnExportCsv";
            this.btnExportCsv.Size = new System.Drawing.Size(75, 36);
            this.btnExportCsv.TabIndex = 3;
            this.btnExportCsv.Text = "@Export to Csv";
            this.btnExportCsv.UseVisualStyleBackColor = true;
            this.btnExportCsv.Click += new System.EventHandler(this.btnExportCsv_Click);
            // 
            // btnReport
            // 
            this.btnReport.Location = new System.Drawing.Point(20, 24);
            this.btnReport.Name = "btnReport";
            this.btnReport.Size = new System.Drawing.Size(75, 36);
            this.btnReport.TabIndex = 2;
            this.btnReport.Text = "@Report";
            this.btnReport.UseVisualStyleBackColor = true;
            this.btnReport.Click += new System.EventHandler(this.btnReport_Click);
            // 
            // rgGrid
            // 
            this.rgGrid.CsvExportDialogFilter = "CSV format files ";
            this.rgGrid.CsvExportDialogTitle = "Creating CSV file";
            this.rgGrid.DataSource = null;
            this.rgGrid.Dock = System.Windows.Forms.DockStyle.Fill;
            this.rgGrid.Location = new System.Drawing.Point(0, 60);
            this.rgGrid.MessageExportCompleted = "Export completed for file\n <{0}>";
            this.rgGrid.MessageExportError = "Error creating file <{0}>";
            this.rgGrid.MultiSelect = false;
            this.rgGrid.Name = "rgGrid";
            this.rgGrid.ShowRowSelectors = false;
            this.rgGrid.Size = new System.Drawing.Size(831, 441);
            this.rgGrid.TabIndex = 3;
            this.rgGrid.TitleExportCompleted = "Export completed";
            this.rgGrid.TitleExportError = "I/O error";
            // 
            // pnlLeft
            // 
            this.pnlLeft.BackColor = System.Drawing.Color.Beige;
            this.pnlLeft.Controls.Add(this.dtpToDate);
            this.pnlLeft.Controls.Add(this.cboDateRangeType);
            this.pnlLeft.Controls.Add(this.dtpFromDate);
            this.pnlLeft.Controls.Add(this.lblTo);
            this.pnlLeft.Controls.Add(this.lblDateRangeType);
            this.pnlLeft.Controls.Add(this.lblFrom);
            this.pnlLeft.Controls.Add(this.cboEventsType);
            this.pnlLeft.Controls.Add(this.lblEventsType);
            this.pnlLeft.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnlLeft.Location = new System.Drawing.Point(0, 0);
            this.pnlLeft.Name = "pnlLeft";
            this.pnlLeft.Size = new System.Drawing.Size(831, 60);
            this.pnlLeft.TabIndex = 2;
            // 
            // dtpToDate
            // 
            this.dtpToDate.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            this.dtpToDate.Location = new System.Drawing.Point(711, 22);
            this.dtpToDate.Name = "dtpToDate";
            this.dtpToDate.Size = new System.Drawing.Size(78, 20);
            this.dtpToDate.TabIndex = 77;
            // 
            // cboDateRangeType
            // 
            this.cboDateRangeType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboDateRangeType.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cboDateRangeType.FormattingEnabled = true;
            this.cboDateRangeType.Items.AddRange(new object[] {
            "ENABLED",
            "DISABLED"});
            this.cboDateRangeType.Location = new System.Drawing.Point(360, 21);
            this.cboDateRangeType.Name = "cboDateRangeType";
            this.cboDateRangeType.Size = new System.Drawing.Size(137, 21);
            this.cboDateRangeType.TabIndex = 73;
            this.cboDateRangeType.SelectedValueChanged += new System.EventHandler(this.cboDateRangeType_SelectedValueChanged);
            // 
            // dtpFromDate
            // 
            this.dtpFromDate.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            this.dtpFromDate.Location = new System.Drawing.Point(585, 22);
            this.dtpFromDate.Name = "dtpFromDate";
            this.dtpFromDate.Size = new System.Drawing.Size(78, 20);
            this.dtpFromDate.TabIndex = 77;
            // 
            // lblTo
            // 
            this.lblTo.Location = new System.Drawing.Point(666, 22);
            this.lblTo.Name = "lblTo";
            this.lblTo.Size = new System.Drawing.Size(40, 20);
            this.lblTo.TabIndex = 76;
            this.lblTo.Text = "@To:";
            this.lblTo.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lblDateRangeType
            // 
            this.lblDateRangeType.Location = new System.Drawing.Point(252, 24);
            this.lblDateRangeType.Name = "lblDateRangeType";
            this.lblDateRangeType.Size = new System.Drawing.Size(102, 13);
            this.lblDateRangeType.TabIndex = 74;
            this.lblDateRangeType.Text = "@Date range:";
            this.lblDateRangeType.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // lblFrom
            // 
            this.lblFrom.Location = new System.Drawing.Point(517, 22);
            this.lblFrom.Name = "lblFrom";
            this.lblFrom.Size = new System.Drawing.Size(62, 20);
            this.lblFrom.TabIndex = 75;
            this.lblFrom.Text = "@From:";
            this.lblFrom.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // cboEventsType
            // 
            this.cboEventsType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboEventsType.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cboEventsType.FormattingEnabled = true;
            this.cboEventsType.Items.AddRange(new object[] {
            "ENABLED",
            "DISABLED"});
            this.cboEventsType.Location = new System.Drawing.Point(78, 21);
            this.cboEventsType.Name = "cboEventsType";
            this.cboEventsType.Size = new System.Drawing.Size(168, 21);
            this.cboEventsType.TabIndex = 73;
            // 
            // lblEventsType
            // 
            this.lblEventsType.Location = new System.Drawing.Point(15, 24);
            this.lblEventsType.Name = "lblEventsType";
            this.lblEventsType.Size = new System.Drawing.Size(51, 13);
            this.lblEventsType.TabIndex = 74;
            this.lblEventsType.Text = "@Status:";
            this.lblEventsType.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // SiteEventsReportForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(949, 501);
            this.Controls.Add(this.rgGrid);
            this.Controls.Add(this.pnlLeft);
            this.Controls.Add(this.panel1);
            this.Name = "SiteEventsReportForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "SiteEventsReportForm";
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            this.Load += new System.EventHandler(this.SiteEventsReportForm_Load);
            this.panel1.ResumeLayout(false);
            this.pnlLeft.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion
        #endregion

        /// <summary>
        /// Starts at the enum's default (zero) value. Writing this field directly skips SetDates,
        /// so the pickers change only when the property is assigned.
        /// </summary>
        private DateRangeSelection _dateRange = new DateRangeSelection();
        private DateRangeSelection DateRange
        {
            get
            {
                return _dateRange;
            }
            set
            {
                _dateRange = value;
                // Assigning a range overwrites any dates the user typed into both pickers.
                SetDates();
            }
        }
        
        /// <summary>
        /// Recomputes both pickers from DateRange relative to DateTime.Today. From is midnight at
        /// the start of the chosen span, and To is always the last second of today whatever range
        /// is chosen.
        /// </summary>
        private void SetDates()
        {
            // Today carries no time part, so year, month and day below start as today's date and
            // are shifted only by the cases that step back.
            DateTime now = DateTime.Today;
            DateTime dFrom;
            // The range ends at 23:59:59 today so events from the whole current day are included.
            DateTime dTo = new DateTime(now.Year, now.Month, now.Day, 23, 59, 59);
            int year = now.Year;
            int month = now.Month;
            int day = now.Day;
            // Today and the default branch give the same span, midnight today to 23:59:59 today.
            switch (DateRange)
            {
                case DateRangeSelection.LastYear:
                    year = now.Year - 1;
                    // The day is clamped to the month's length one year back. For example, 29 Feb
                    // 2024 becomes 28 Feb 2023.
                    if (DateTime.DaysInMonth(year, month) < day)
                    {
                        day = DateTime.DaysInMonth(year, month);
                    }
                    // For example, on 15 Jun 2024 this gives From 15 Jun 2023 00:00, and the range
                    // runs to 15 Jun 2024 23:59:59.
                    dFrom = new DateTime(year, month, day, 0, 0, 0);
                    break;
                case DateRangeSelection.LastMonth:
                    // January steps back to December of the previous year. December has 31 days,
                    // so no clamping is needed.
                    if (now.Month == 1)
                    {
                        year = now.Year - 1;
                        month = 12;
                    }
                    else
                    {
                        month = now.Month - 1;
                        // The day is clamped to the shorter previous month. For example, 31 Mar
                        // becomes 28 or 29 Feb.
                        if (DateTime.DaysInMonth(year, month) < day)
                        {
                            day = DateTime.DaysInMonth(year, month);
                        }
                    }
                    // For example, on 10 Jan 2024 the January branch gives From 10 Dec 2023 00:00.
                    dFrom = new DateTime(year, month, day, 0, 0, 0);
                    break;
                case DateRangeSelection.LastWeek:
                    // This starts at midnight seven days ago. For example, Wednesday 00:00 becomes
                    // the previous Wednesday 00:00.
                    dFrom = new DateTime(now.Year, now.Month, now.Day, 0, 0, 0).Subtract(TimeSpan.FromDays(7));
                    // Subtract handles crossing a month or year boundary, so this case needs no
                    // clamping. For example, 3 Jan 2024 gives 27 Dec 2023 00:00.
                    break;
                case DateRangeSelection.Today:
                    dFrom = new DateTime(year, month, day, 0, 0, 0);
                    break;
                // Any other selection behaves like Today.
                default:
                    dFrom = new DateTime(year, month, day, 0, 0, 0);
                    break;
            }
            this.dtpFromDate.Value = dFrom;
            this.dtpToDate.Value = dTo;
        }

        /// <summary>
        /// The order here matters. The combos are bound first, then the grid data and layout are
        /// set up, then the default selections are made, and localization runs last, replacing the
        /// designer texts of the buttons and labels.
        /// </summary>
        private void SiteEventsReportForm_Load(object sender, EventArgs e)
        {
            // Combo sources must be bound before SelectedValue is assigned below.
            SetupCombos();
            SetupGrid();
            // RefreshGrid later casts this value to int, so the event-type combo is given a
            // selection before any report can run.
            cboEventsType.SelectedValue = RalrefenEventTypeSelection.All;
            // This raises SelectedValueChanged, which already sets the pickers to today. The next
            // lines set the same values again.
            cboDateRangeType.SelectedValue = DateRangeSelection.Today;
            DateTime now = DateTime.Today;
            dtpFromDate.Value = new DateTime(now.Year, now.Month, now.Day, 0, 0, 0);
            dtpToDate.Value = new DateTime(now.Year, now.Month, now.Day, 23, 59, 59);
            LocalizeThis();
        }

        /// <summary>
        /// Replaces each button and label text with its dictionary string, adding a colon to the
        /// labels, and sets both pickers to the current culture's short date pattern.
        /// </summary>
        private void LocalizeThis()
        {
            this.btnExportCsv.Text = DictionaryHelper.GetString(DictionaryConstants.EXPORT_TO_CSV);
            this.btnReport.Text = DictionaryHelper.GetString(DictionaryConstants.REPORT);
            this.lblTo.Text = DictionaryHelper.GetString(DictionaryConstants.TO) + ":";
            this.lblDateRangeType.Text = DictionaryHelper.GetString(DictionaryConstants.DATE_RANGE) + ":";
            this.lblFrom.Text = DictionaryHelper.GetString(DictionaryConstants.FROM) + ":";
            this.lblEventsType.Text = DictionaryHelper.GetString(DictionaryConstants.STATUS) + ":";
            // The pickers show only the culture's short date, but Value still carries the time
            // part set by SetDates.
            dtpFromDate.Format = DateTimePickerFormat.Custom;
            dtpFromDate.CustomFormat = Application.CurrentCulture.DateTimeFormat.ShortDatePattern;
            dtpToDate.Format = DateTimePickerFormat.Custom;
            dtpToDate.CustomFormat = Application.CurrentCulture.DateTimeFormat.ShortDatePattern; 
            // The grid's export dialog titles and messages set in the designer are passed to
            // UIUtils for localization as well.
            UIUtils.LocalizeGridMessages(this.rgGrid);
        }

        /// <summary>
        /// Binds the event-type and date-range combos to their enum item lists through UIUtils.
        /// This must run before any SelectedValue is assigned.
        /// </summary>
        private void SetupCombos()
        {
            UIUtils.SetupComboSource<RalrefenEventTypeSelection>(this.cboEventsType, UiDataSources.RalrefenEventTypeSelectionItems);
            UIUtils.SetupComboSource<DateRangeSelection>(this.cboDateRangeType, UiDataSources.DateRangeSelectionItems);
        }

        /// <summary>
        /// Called once from Load, after the combos are bound and before the default selections are
        /// made.
        /// </summary>
        private void SetupGrid()
        {
            // Data is bound first so the named columns exist when the layout step configures them.
            SetupGridData();
            SetupGridLayout();
        }

        /// <summary>
        /// The query runs against CurrentSession.CurrentSite, so a current site must be set before
        /// the form loads.
        /// </summary>
        private void SetupGridData()
        {
            // The initial load uses a From and To of the same instant, 1900-01-01, only to give
            // the grid its columns.
            rgGrid.DataSource = CurrentSession.CurrentSite.GetSiteEventsList(-1, new DateTime(1900, 1, 1), new DateTime(1900, 1, 1));
        }

        private void SetupGridLayout()
        {
            
            // The two ID columns get value lists built from the event type and event source
            // dictionaries.
            rgGrid.SetColumnValueList("EventTypeId", UIUtils.EventTypeDictToList(UiDataSources.EventTypes));
            rgGrid.SetColumnValueList("SourceTypeId", UIUtils.EventSourceDictToList(UiDataSources.EventSources));

            // Each column name here must match a column returned by GetSiteEventsList. The true
            // flag shows the column, whereas the calls below that pass false hide theirs.
            rgGrid.SetColumnAppearance("LongName", true, string.Empty, 150, RichGridAlignment.Center, RichGridAlignment.Left, string.Empty);
            rgGrid.SetColumnAppearance("SourceDeviceCode", true, string.Empty, 100, RichGridAlignment.Center, RichGridAlignment.Left, string.Empty);
            rgGrid.SetColumnAppearance("ID", true, string.Empty, 50, RichGridAlignment.Center, RichGridAlignment.Right, string.Empty);
            rgGrid.SetColumnAppearance("UserName", true, string.Empty, 100, RichGridAlignment.Center, RichGridAlignment.Left, string.Empty);
            rgGrid.SetColumnAppearance("Location", true, string.Empty, 100, RichGridAlignment.Center, RichGridAlignment.Left, string.Empty);
            // "G" is the standard .NET general date/time format, so EventDate shows both the date
            // and the time.
            rgGrid.SetColumnAppearance("EventDate", true, string.Empty, 120, RichGridAlignment.Center, RichGridAlignment.Center, "G");
            rgGrid.SetColumnAppearance("SourceDeviceAddress", true, string.Empty, 70, RichGridAlignment.Center, RichGridAlignment.Center, "T");
            rgGrid.SetColumnAppearance("SiteGroup", true, string.Empty, 80, RichGridAlignment.Center, RichGridAlignment.Center, string.Empty);
            rgGrid.SetColumnAppearance("SourceTypeId", true, string.Empty, 120, RichGridAlignment.Center, RichGridAlignment.Left, string.Empty);
            rgGrid.SetColumnAppearance("Source", true, string.Empty, 100, RichGridAlignment.Center, RichGridAlignment.Left, string.Empty);
            rgGrid.SetColumnAppearance("SourceAddress", true, string.Empty, 100, RichGridAlignment.Center, RichGridAlignment.Center, string.Empty);
            rgGrid.SetColumnAppearance("DeviceName", true, string.Empty, 100, RichGridAlignment.Center, RichGridAlignment.Left, string.Empty);
            rgGrid.SetColumnAppearance("Details", true, string.Empty, 100, RichGridAlignment.Center, RichGridAlignment.Left, string.Empty);
            rgGrid.SetColumnAppearance("EventTypeId", true, string.Empty, 200, RichGridAlignment.Center, RichGridAlignment.Left, string.Empty);


            // These columns stay in the data source but are hidden.
            rgGrid.SetColumnAppearance("UserId", false, string.Empty, 100, RichGridAlignment.Center, RichGridAlignment.Center, string.Empty);
            rgGrid.SetColumnAppearance("PictureFilename", false, string.Empty, 100, RichGridAlignment.Center, RichGridAlignment.Center, string.Empty);
            rgGrid.SetColumnAppearance("SourceDeviceId", false, string.Empty, 100, RichGridAlignment.Center, RichGridAlignment.Center, string.Empty);

            // Header captions are set only after every column has been configured.
            UIUtils.SetupColumnsHeaderCaption(rgGrid);
            // The sort key depends on the session setting: event ID for real-time events, event
            // date otherwise.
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
        /// Called by the Report button, and public so other code can rerun the query. It needs a
        /// selected event type, because a null SelectedValue cannot be unboxed to int. Each call
        /// replaces the whole data source.
        /// </summary>
        public void RefreshGrid()
        {
            // The query uses the picker values as they stand, so manual date edits are honoured
            // over the chosen range.
            rgGrid.DataSource = CurrentSession.CurrentSite.GetSiteEventsList((int)this.cboEventsType.SelectedValue, dtpFromDate.Value, dtpToDate.Value);
        }

        /// <summary>
        /// Runs on load when the default range is selected, and again whenever the user picks
        /// another range.
        /// </summary>
        private void cboDateRangeType_SelectedValueChanged(object sender, EventArgs e)
        {
            // SelectedValue can be null while the source is rebinding. The item cast relies on the
            // KeyValuePair list bound by SetupComboSource.
            if (cboDateRangeType.SelectedValue != null)
            {
                // Assigning through the property rather than the field is what runs SetDates and
                // rewrites both pickers.
                DateRange = ((System.Collections.Generic.KeyValuePair<DateRangeSelection, string>)cboDateRangeType.SelectedItem).Key;
            }
        }

        private void btnReport_Click(object sender, EventArgs e)
        {
            RefreshGrid();
        }

        private void btnExportCsv_Click(object sender, EventArgs e)
        {
            // This exports whatever the grid currently holds, which is the last report that was
            // run.
            rgGrid.ExportToCsv();
        }

       
    }
}
