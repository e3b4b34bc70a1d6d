/*
 * Wraps an Infragistics UltraGrid in a UserControl set up as a read-only, single-band list where a
 * click selects a whole row, and exposes a smaller API around it. Callers bind data through
 * DataSource, then shape columns by key (visibility, captions, widths, alignment, formats,
 * drop-down value lists). Every column method looks keys up in band 0 and silently ignores unknown
 * ones, so it only has an effect once the bound data supplies those columns. Conditional colouring
 * is built in two steps: AddFormatCondition fills one shared condition set, and
 * SetColumnConditionalAppearance attaches that same set to a column. ExportToCsv writes the grid's
 * displayed text to a user-chosen file.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Infragistics.Win;
using Infragistics.Win.AppStyling;
using Infragistics.Win.UltraWinGrid;
using System.Reflection;
using System.IO;
using Appearance = Infragistics.Win.Appearance;

namespace UiControls
{
    public partial class RichGrid : UserControl
    {
        #region Events

        /// <summary>
        /// Raised from the inner grid's DoubleClickRow handler, with this control as the sender.
        /// </summary>
        public event EventHandler DoubleClickRow;
        /// <summary>
        /// Raised from the inner grid's AfterRowActivate handler, so it also fires when
        /// SelectRowByColumnValue or SelectRowByRowIndex activates a row.
        /// </summary>
        public event EventHandler ActiveRowChanged;

        #endregion

        #region Fields

        /// <summary>
        /// One condition set shared by every column passed to SetColumnConditionalAppearance, so
        /// adding or clearing conditions affects all of those columns at once.
        /// </summary>
        private ConditionValueAppearance conditionValueAppearance = new ConditionValueAppearance();

        private bool _multiSelect;

        /// <summary>
        /// Back colour for cells matching Positive conditions; it is copied into positiveAppearance
        /// by the constructor and by PositiveColor.
        /// </summary>
        private Color _positiveColor = Color.DarkGreen;
        private Color _negativeColor = Color.Red;

        /// <summary>
        /// The constructor copies the field default colours in as back colours; the PositiveColor
        /// and NegativeColor setters replace them.
        /// </summary>
        private Appearance positiveAppearance = new Appearance();
        /// <summary>
        /// Used for every condition whose type is not Positive.
        /// </summary>
        private Appearance negativeAppearance = new Appearance();

        private object _dataSource;

        private string _csvExportDialogTitle = "Creating CSV file";
        private string _csvExportDialogFilter = "CSV format files ";
        /// <summary>
        /// The {0} placeholder receives the chosen file name through string.Format in ExportToCsv.
        /// </summary>
        private string _messageExportCompleted = "Export completed for file\n <{0}>";
        private string _titleExportCompleted = "Export completed";
        private string _messageExportError = "Error creating file <{0}>";
        private string _titleExportError = "I/O error";

        private bool _showRowSelectors;

        private GridStyle _style;

        /// <summary>
        /// Reused by GetColumnNames on each call, so every list returned by ColumnNames is this
        /// same instance and is refilled on the next read.
        /// </summary>
        private List<string> _columnNames = new List<string>();

        private bool _autoFitColumns;

        #endregion

        #region Constructors

        /// <summary>
        /// LoadGridStyle must run before Style is set, because the Style setter picks a style set
        /// by name and that name is looked up in the styling library loaded here.
        /// </summary>
        public RichGrid()
        {
            InitializeComponent();
            // Hooked in code, unlike AfterRowActivate and InitializeRow, which the designer wires.
            grid.DoubleClickRow += grid_DoubleClickRow;

            LoadGridStyle();
            Style = GridStyle.Default;
            positiveAppearance.ForeColor = Color.White;
            negativeAppearance.ForeColor = Color.White;
            positiveAppearance.BackColor = _positiveColor;
            negativeAppearance.BackColor = _negativeColor;

            // Setting the property rather than the field also writes AutoFitStyle.None to the
            // grid, so the grid's layout and the field agree from the start.
            AutoFitColumns = false;
        }

        /// <summary>
        /// Reads the embedded .isl styling library from this assembly and hands it to the static
        /// StyleManager; the stream is disposed as soon as loading returns.
        /// </summary>
        private void LoadGridStyle()
        {
            Assembly _assembly = Assembly.GetExecutingAssembly();
            using (Stream _styleFileStream = _assembly.GetManifestResourceStream("UiControls.SelriZo.isl"))
            {
                StyleManager.Load(_styleFileStream);
            }
        }
        #endregion

        #region Event handlers

        private void grid_DoubleClickRow(object sender, DoubleClickRowEventArgs e)
        {
            OnDoubleClickRow();
        }

        #endregion

        #region Properties

        public object DataSource
        {
            get { return grid.DataSource; }
            set { grid.DataSource = value; }
        }

        public bool HasActiveRow
        {
            // True while the inner grid has an active row; no row is active before binding or
            // after the active row is cleared.
            get { return !(grid.ActiveRow == null); }
        }

        public bool ShowRowSelectors
        {
            // Any value other than False counts as shown, so DefaultableBoolean.Default also reads
            // as true; the designer starts it at False, so the initial value is false.
            get { return
                    !grid.DisplayLayout.Override.RowSelectors.Equals(
                                                DefaultableBoolean.False);
            }
            set
            {
                grid.DisplayLayout.Override.RowSelectors =
                                    value ? DefaultableBoolean.True : DefaultableBoolean.False;
            }
        }

        public bool MultiSelect
        {
            get
            {
                // Only Extended counts as multi-select; Single, and any other SelectType set
                // directly on the grid, reads as false.
                return 
                    grid.DisplayLayout.Override.SelectTypeRow.Equals(
                                                    SelectType.Extended);
            }
            set
            {
                grid.DisplayLayout.Override.SelectTypeRow = value ? SelectType.Extended
                                                                  : SelectType.Single;
            }
        }

        public List<string> ColumnNames { get { return GetColumnNames(); } }

        public string CsvExportDialogTitle
        {
            get { return _csvExportDialogTitle; }
            set
            {
                _csvExportDialogTitle = value;
            }
        }

        public string CsvExportDialogFilter
        {
            get { return _csvExportDialogFilter; }
            set { _csvExportDialogFilter = value; }
        }

        public string MessageExportCompleted
        {
            get { return _messageExportCompleted; }
            set
            {
                // Turns the two-character sequence backslash-n, as typed in a property grid, into
                // a real line break, so "Done\nfile {0}" shows on two lines; a null value throws
                // NullReferenceException here.
                _messageExportCompleted = value.Replace(@"\n", "\n");
            }
        }

        public string TitleExportCompleted
        {
            get { return _titleExportCompleted; }
            set
            {
                _titleExportCompleted = value;
            }
        }

        public string MessageExportError
        {
            get { return _messageExportError; }
            set
            {
                // Same backslash-n conversion as MessageExportCompleted; the {0} placeholder
                // receives the file name.
                _messageExportError = value.Replace(@"\n", "\n");
            }
        }

        public string TitleExportError
        {
            get { return _titleExportError; }
            set
            {
                _titleExportError = value;
            }
        }

        public Color PositiveColor
        {
            get { return _positiveColor; }
            set
            {
                _positiveColor = value;
                // Changes the same Appearance instance that AddFormatCondition registers, so
                // conditions added earlier use the new colour as well.
                positiveAppearance.BackColor = _positiveColor;
            }
        }

        public Color NegativeColor
        {
            get { return _negativeColor; }
            set
            {
                _negativeColor = value;
                negativeAppearance.BackColor = _negativeColor;
            }
        }

        public GridStyle Style
        {
            get { return _style; }
            set
            {
                _style = value;
                // GridStyle.Default maps to the "Rich" style set and Activity maps to "Default",
                // so the enum names and style set names do not match; any other value falls back
                // to "Rich".
                switch (_style)
                {
                    case GridStyle.Default:
                        grid.StyleSetName = "Rich";
                        break;
                    case GridStyle.Activity:
                        grid.StyleSetName = "Default";
                        break;
                    default:
                        grid.StyleSetName = "Rich";
                        break;
                }
            }
        }

        public bool AutoFitColumns
        {
            get { return _autoFitColumns; }
            set
            {
                _autoFitColumns = value;
                // When true, the grid resizes every column to fill its width, and
                // SetColumnAppearance then ignores explicit widths.
                grid.DisplayLayout.AutoFitStyle = _autoFitColumns ? AutoFitStyle.ResizeAllColumns : AutoFitStyle.None;
            }
        }

        #endregion

        #region Methods

        private List<string> GetColumnNames()
        {
            // Cleared first, so with no data source the result is an empty list rather than stale
            // names.
            _columnNames.Clear();
            if (grid.DataSource != null)
                foreach (UltraGridColumn col in grid.DisplayLayout.Bands[0].Columns)
                    _columnNames.Add(col.Key);

            return _columnNames;
        }

        private void OnDoubleClickRow()
        {
            if (DoubleClickRow != null)
                DoubleClickRow(this);
        }

        private void OnActiveRowChanged()
        {
            if (ActiveRowChanged != null)
                ActiveRowChanged(this);
        }

        /// <summary>
        /// Visibility is always applied; every other setting is skipped when given its "leave
        /// alone" value: an empty caption, width -1, RichGridAlignment.Default, or an empty format.
        /// For example, ("Amount", true, "", -1, Default, Right, "N2") only shows the column,
        /// right-aligns its cells and sets the format.
        /// </summary>
        public void SetColumnAppearance(
                                        string columnName, bool visible, string caption, int width,
                                        RichGridAlignment captionAlignment,
                                        RichGridAlignment cellAlignment, string format)
        {
            ColumnsCollection columns = grid.DisplayLayout.Bands[0].Columns;
            if (columns.Exists(columnName))
            {
                UltraGridColumn column = columns[columnName];

                column.Hidden = !visible;

                if (!string.IsNullOrEmpty(caption))
                {
                    column.Header.Caption = caption;
                }
                // The width is also skipped while AutoFitColumns is on, because auto-fit would
                // resize the column anyway.
                if ((width != -1) && !AutoFitColumns)
                {
                    column.Width = width;
                }
                if (captionAlignment != RichGridAlignment.Default)
                {
                    switch (captionAlignment)
                    {
                        case RichGridAlignment.Left:
                            column.Header.Appearance.TextHAlign = HAlign.Left;
                            break;
                        case RichGridAlignment.Center:
                            column.Header.Appearance.TextHAlign = HAlign.Center;
                            break;
                        case RichGridAlignment.Right:
                            column.Header.Appearance.TextHAlign = HAlign.Right;
                            break;
                    }
                }
                if (cellAlignment != RichGridAlignment.Default)
                {
                    switch (cellAlignment)
                    {
                        case RichGridAlignment.Left:
                            column.CellAppearance.TextHAlign = HAlign.Left;
                            break;
                        case RichGridAlignment.Center:
                            column.CellAppearance.TextHAlign = HAlign.Center;
                            break;
                        case RichGridAlignment.Right:
                            column.CellAppearance.TextHAlign = HAlign.Right;
                            break;
                    }
                }

                if (!string.IsNullOrEmpty(format))
                {
                    column.Format = format;
                }
            }
        }

        public void SetHeaderCaption(string columnName, string caption)
        {
            ColumnsCollection columns = grid.DisplayLayout.Bands[0].Columns;
            if (columns.Exists(columnName))
            {
                UltraGridColumn column = columns[columnName];
                if (!string.IsNullOrEmpty(caption))
                {
                    column.Header.Caption = caption;
                }
            }
        }

        /// <summary>
        /// Returns null when there is no active row or the column is unknown, so a null result does
        /// not tell these cases apart from a cell whose value is null.
        /// </summary>
        public object GetActiveRowColumnValue(string columnName)
        {
            if ((grid.ActiveRow != null) && grid.DisplayLayout.Bands[0].Columns.Exists(columnName))
            {
                return grid.ActiveRow.Cells[columnName].Value;
            }
            return null;
        }

        /// <summary>
        /// Never returns null; unknown columns or an empty selection give an empty list, and values
        /// follow the order of grid.Selected.Rows.
        /// </summary>
        public List<object> GetSelectedRowsColumnValues(string columnName)
        {
            List<object> values = new List<object>();
            if (grid.DisplayLayout.Bands[0].Columns.Exists(columnName) && grid.Selected.Rows != null)
            {
                foreach (UltraGridRow selectedRow in grid.Selected.Rows)
                {
                    values.Add(selectedRow.Cells[columnName].Value);
                }
            }
            return values;
        }

        /// <summary>
        /// Each call creates a new UltraDropDown bound to the pairs' Key and Value properties, so a
        /// cell holding the int key displays its string; for example, key 2 paired with "Closed"
        /// shows "Closed".
        /// </summary>
        public void SetColumnValueList(string columnName, IList<KeyValuePair<int, string>> list)
        {
            if (grid.DisplayLayout.Bands[0].Columns.Exists(columnName))
            {
                UltraDropDown ultraDropDown = new UltraDropDown();
                ultraDropDown.DataSource = list;
                ultraDropDown.DisplayMember = "Value";
                ultraDropDown.ValueMember = "Key";

                // DropDownList style limits the column to the list's entries instead of accepting
                // free text.
                grid.DisplayLayout.Bands[0].Columns[columnName].Style = Infragistics.Win.UltraWinGrid.ColumnStyle.DropDownList;
                grid.DisplayLayout.Bands[0].Columns[columnName].ValueList = ultraDropDown;
            }
        }

        /// <summary>
        /// Compares the cell's displayed Text, not its Value, so with a column Format applied,
        /// searchedValue must match the formatted text; only the first matching top-level row is
        /// selected.
        /// </summary>
        public bool SelectRowByColumnValue(string columnName, string searchedValue)
        {
            bool result = false;
            if (grid.DisplayLayout.Bands[0].Columns.Exists(columnName))
            {
                foreach (UltraGridRow row in grid.Rows)
                {
                    if (row.Cells[columnName].Text == searchedValue)
                    {
                        // Clears the previous selection first, so exactly one row ends up selected
                        // even in multi-select mode.
                        grid.Selected.Rows.Clear();
                        row.RefreshSortPosition();
                        row.Selected = true;
                        // Activation fires AfterRowActivate, which raises ActiveRowChanged.
                        row.Activate();
                        grid.Refresh();
                        result = true;
                        break;
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Returns false when rowIndex is at or past the row count, e.g. index 3 with 3 rows;
        /// unlike SelectRowByColumnValue, it does not call grid.Refresh.
        /// </summary>
        public bool SelectRowByRowIndex(int rowIndex)
        {
            bool result = false;

            if (grid.Rows.Count > rowIndex)
            {
                grid.Selected.Rows.Clear();
                grid.Rows[rowIndex].RefreshSortPosition();
                grid.Rows[rowIndex].Selected = true;
                grid.Rows[rowIndex].Activate();
                result = true;
            }
            return result;
        }

        public void SortByColumn(string columnName, bool ascending)
        {
            ColumnsCollection columns = grid.DisplayLayout.Bands[0].Columns;
            // Existing sort columns are cleared before the name is checked, so an unknown name
            // leaves the grid with no sort columns instead of the old sort.
            grid.DisplayLayout.Bands[0].SortedColumns.Clear();
            if (columns.Exists(columnName))
            {
                UltraGridColumn column = columns[columnName];
                // Setting the sort indicator is what makes this column the band's sort column, in
                // the given direction.
                column.SortIndicator = ascending ? SortIndicator.Ascending : SortIndicator.Descending;
            }
        }

        /// <summary>
        /// Asks for a target file, builds the CSV text, writes it and reports the outcome in a
        /// message box. Only the Cancel result stops before writing.
        /// </summary>
        public void ExportToCsv()
        {
            using (SaveFileDialog saveFileDialog = new SaveFileDialog())
            {
                saveFileDialog.Title = _csvExportDialogTitle;
                saveFileDialog.DefaultExt = "csv";
                // Produces a filter like "CSV format files  (*.csv)|*.csv": the label before the
                // bar is shown, and the pattern after it filters the files.
                saveFileDialog.Filter = string.Format("{0} (*.csv)|*.csv", _csvExportDialogFilter);

                DialogResult dialogResult = saveFileDialog.ShowDialog(this);
                if (dialogResult == DialogResult.Cancel)
                    return;

                string fileName = saveFileDialog.FileName;
                // BuildCsv runs outside the try, so only failures while writing the file reach the
                // error handler.
                string csvContent = BuildCsv();

                try
                {
                    // StreamWriter overwrites any existing file at this path.
                    using (TextWriter tw = new StreamWriter(fileName))
                    {
                        tw.Write(csvContent);
                        tw.Close();
                    }

                     MessageBox.Show(string.Format(_messageExportCompleted, fileName),
                    _titleExportCompleted, MessageBoxButtons.OK, MessageBoxIcon.Information); 
                }
                catch (Exception ex) when (ex is IOException || ex is UnauthorizedAccessException)
                {
                    MessageBox.Show(string.Format(_messageExportError, fileName),
                     _titleExportError, MessageBoxButtons.OK, MessageBoxIcon.Error); 
                }
            }
        }

        /// <summary>
        /// Every column in band 0 is exported, hidden ones included: the header row uses the header
        /// captions, and the data rows use each cell's displayed text, so column formats and
        /// drop-down display values appear in the file.
        /// </summary>
        private string BuildCsv()
        {
            string csvText = string.Empty;

            ColumnsCollection columns = grid.DisplayLayout.Bands[0].Columns;
            for (int i = 0; i < columns.Count; i++)
            {
                // Each field is wrapped in quotes with inner quotes doubled, so a caption 12" Pipe
                // becomes "12"" Pipe".
                csvText += string.Format("\"{0}\",", columns[i].Header.Caption.Replace("\"", "\"\""));
            }
            // Strips the trailing comma from the header. With zero columns there is none, and the
            // header line is empty.
            csvText = csvText.TrimEnd(',');
            csvText += "\n";

             for (int i = 0; i < grid.Rows.Count; i++)
             {
                 UltraGridRow row = grid.Rows[i];
                 for (int j = 0; j < columns.Count; j++)
                 {
                     // Builds each data row the same way as the header, one quoted field per
                     // column, and then strips the trailing comma.
                     csvText += string.Format("\"{0}\",", row.GetCellText(columns[j]).Replace("\"", "\"\""));
                 }
                csvText = csvText.TrimEnd(',');
                csvText += "\n";
            }
            // Drops only the final "\n", so the file has no trailing newline. For columns A,B and
            // one row x,y the result is "A","B"\n"x","y" with every field quoted and its quotes
            // doubled. With no rows, this removes the header's own newline.
            csvText = csvText.Substring(0, csvText.Length - "\n".Length);
            return csvText;
        }

        private void grid_AfterRowActivate(object sender, EventArgs e)
        {
            OnActiveRowChanged();
        }

        public void AddFormatCondition(ConditionType conditionType, object compareValue)
        {
            // Each condition tests for equality with compareValue, so a cell is coloured only when
            // its value equals compareValue.
            OperatorCondition operatorCondition = new OperatorCondition(ConditionOperator.Equals, compareValue);

            // Any type other than Positive falls through to the negative appearance.
            if (conditionType.Equals(ConditionType.Positive))
            {
                conditionValueAppearance.Add(operatorCondition, positiveAppearance);
            }
            else
            {
                conditionValueAppearance.Add(operatorCondition, negativeAppearance);
            }
        }

        public void ClearConditionalFormatData()
        {
            // Clears conditions from every column the shared set was attached to, not only one.
            conditionValueAppearance.Clear();
        }

        public void SetColumnConditionalAppearance(string columnName)
        {
            ColumnsCollection columns = grid.DisplayLayout.Bands[0].Columns;
            if (columns.Exists(columnName))
            {
                UltraGridColumn column = columns[columnName];
                // Assigns the shared set itself, so conditions added later through
                // AddFormatCondition also apply to this column.
                column.ValueBasedAppearance = conditionValueAppearance;
            }
        }

        private void grid_InitializeRow(object sender, InitializeRowEventArgs e)
        {
            // Repaints each row whenever the grid initializes it, so its cells are redrawn with
            // the current appearances.
            e.Row.Refresh(RefreshRow.RefreshDisplay);
        }
        #endregion

    }
}
