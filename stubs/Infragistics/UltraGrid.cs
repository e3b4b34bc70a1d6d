// Stand-in for the commercial WinForms data grid used by UiControls: a control hosting a
// DataGridView, with the column layout, value lists, conditional colours, selection and events
// that UiControls calls. Only those members.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Infragistics.Win.UltraWinGrid
{
    /// <summary>
    /// Shows bound data in a read-only WinForms DataGridView behind the grid's object model.
    /// Setting DataSource binds the view, first copying a plain enumeration into a List of its item
    /// type. On each bind, SyncColumns pairs band 0's columns with the view's columns by key,
    /// reapplies the sort and raises InitializeRow for every row. Column, header and appearance
    /// settings reach the view column through UltraGridColumn.Apply, which Appearance changes also
    /// trigger. Cell text and colours come from CellFormatting, through the column's value list,
    /// Format and value-based appearances. Rows, selections, cells and the active row are thin
    /// wrappers built anew on each access.
    /// </summary>
    public enum SelectType { Default, Single, Extended }
    public enum AutoFitStyle { None, ResizeAllColumns }
    public enum ColumnStyle { Default, DropDownList }
    public enum SortIndicator { None, Ascending, Descending }
    public enum RefreshRow { RefreshDisplay }
    public enum AllowAddNew { Default, No }
    public enum AllowColMoving { Default, NotAllowed }
    public enum AllowColSwapping { Default, NotAllowed }
    public enum CellClickAction { Default, RowSelect }
    public enum HeaderClickAction { Default, SortMulti }
    public enum ScrollBounds { Default, ScrollToFill }
    public enum ScrollStyle { Default, Immediate }
    public enum ViewStyle { Default, SingleBand }
    public enum ViewStyleBand { Default, OutlookGroupBy }

    public delegate void InitializeRowEventHandler(object sender, InitializeRowEventArgs e);

    public class InitializeRowEventArgs : EventArgs
    {
        public InitializeRowEventArgs(UltraGridRow row) { Row = row; }
        public UltraGridRow Row { get; private set; }
    }

    /// <summary>
    /// Carries no row in this stub, whereas the real event arguments give the row that was
    /// double-clicked.
    /// </summary>
    public class DoubleClickRowEventArgs : EventArgs
    {
    }

    /// <summary>
    /// The grid keeps the DataSource object it is given and binds the DataGridView to it (a bare
    /// enumeration, such as a dictionary's values, through a list copied from it). Band 0 holds one
    /// UltraGridColumn per bound column, kept by key across rebinding, so its settings stay.
    /// Read-only, whole-row selection, no add or delete rows, as RichGrid's designer asks.
    /// </summary>
    public class UltraGrid : Control, ISupportInitialize
    {
        internal readonly DataGridView View = new DataGridView();
        private readonly UltraGridLayout layout;
        private object dataSource;
        private int activeRowIndex = -1;

        public UltraGrid()
        {
            layout = new UltraGridLayout(this);
            View.Dock = DockStyle.Fill;
            View.ReadOnly = true;
            View.EditMode = DataGridViewEditMode.EditProgrammatically;
            View.AllowUserToAddRows = false;
            View.AllowUserToDeleteRows = false;
            View.AllowUserToResizeRows = false;
            View.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            View.BackgroundColor = SystemColors.Window;
            View.DataError += (s, e) => e.ThrowException = false;
            View.CellFormatting += View_CellFormatting;
            View.CellPainting += View_CellPainting;
            View.CurrentCellChanged += View_CurrentCellChanged;
            View.CellDoubleClick += (s, e) => { if (e.RowIndex >= 0 && DoubleClickRow != null) DoubleClickRow(this, new DoubleClickRowEventArgs()); };
            View.DataBindingComplete += (s, e) => SyncColumns();
            Controls.Add(View);
        }

        public event EventHandler<DoubleClickRowEventArgs> DoubleClickRow;
        public event System.EventHandler AfterRowActivate;
        public event InitializeRowEventHandler InitializeRow;

        public UltraGridLayout DisplayLayout { get { return layout; } }
        public RowsCollection Rows { get { return new RowsCollection(View); } }
        public SelectedItems Selected { get { return new SelectedItems(View); } }
        /// <summary>
        /// Stored but unused in this stub, whereas the real grid draws with the named style set
        /// from the loaded application style library.
        /// </summary>
        public string StyleSetName { get; set; }

        public object DataSource
        {
            get { return dataSource; }
            set
            {
                dataSource = value;
                View.DataSource = Bindable(value);
                SyncColumns();
                // No row is active until one is activated.
                View.CurrentCell = null;
            }
        }

        public UltraGridRow ActiveRow
        {
            get { return View.CurrentRow == null ? null : new UltraGridRow(View.CurrentRow); }
        }

        public void BeginInit() { }
        public void EndInit() { }

        private static object Bindable(object source)
        {
            IEnumerable items = source as IEnumerable;
            if (items == null || source is IList || source is IListSource || source is string) return source;
            Type itemType = typeof(object);
            foreach (Type i in source.GetType().GetInterfaces())
                if (i.IsGenericType && i.GetGenericTypeDefinition() == typeof(IEnumerable<>)) itemType = i.GetGenericArguments()[0];
            IList list = (IList)Activator.CreateInstance(typeof(List<>).MakeGenericType(itemType));
            foreach (object item in items) list.Add(item);
            return list;
        }

        /// <summary>Band 0 follows the bound columns; a column seen before keeps its settings.</summary>
        private void SyncColumns()
        {
            ColumnsCollection columns = layout.Bands[0].Columns;
            List<UltraGridColumn> bound = new List<UltraGridColumn>();
            foreach (DataGridViewColumn c in View.Columns)
            {
                string key = string.IsNullOrEmpty(c.DataPropertyName) ? c.Name : c.DataPropertyName;
                UltraGridColumn column = columns.Exists(key) ? columns[key] : new UltraGridColumn(key);
                column.Attach(this, c);
                bound.Add(column);
            }
            columns.Reset(bound);
            ApplySort();
            if (InitializeRow != null)
                foreach (UltraGridRow row in Rows) InitializeRow(this, new InitializeRowEventArgs(row));
        }

        private IBindingList SortableList()
        {
            if (View.DataSource == null || BindingContext == null) return null;
            CurrencyManager manager = BindingContext[View.DataSource] as CurrencyManager;
            IBindingList list = manager == null ? null : manager.List as IBindingList;
            return list != null && list.SupportsSorting ? list : null;
        }

        internal void ApplySort()
        {
            // Nothing sorts unless the bound list is an IBindingList that supports sorting, so a
            // plain list or a copied enumeration stays unsorted here, whereas the real grid sorts
            // its own rows whatever the source.
            if (SortableList() == null) return;
            foreach (UltraGridColumn column in layout.Bands[0].Columns)
                if (column.SortIndicator != SortIndicator.None && column.Bound != null)
                {
                    View.Sort(column.Bound, column.SortIndicator == SortIndicator.Ascending ? ListSortDirection.Ascending : ListSortDirection.Descending);
                    return;
                }
        }

        internal void RemoveSort()
        {
            IBindingList list = SortableList();
            if (list != null && list.IsSorted) list.RemoveSort();
        }

        private void View_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
        {
            if (e.RowIndex < 0 || e.ColumnIndex < 0) return;
            UltraGridColumn column = View.Columns[e.ColumnIndex].Tag as UltraGridColumn;
            if (column == null) return;
            object value = e.Value;
            string text = column.TextOf(value);
            if (View.Columns[e.ColumnIndex] is DataGridViewTextBoxColumn)
            {
                e.Value = text;
                e.FormattingApplied = true;
            }
            Appearance match = column.ValueBasedAppearance == null ? null : column.ValueBasedAppearance.Find(value, text);
            if (match != null)
            {
                if (!match.BackColor.IsEmpty) e.CellStyle.BackColor = e.CellStyle.SelectionBackColor = match.BackColor;
                if (!match.ForeColor.IsEmpty) e.CellStyle.ForeColor = e.CellStyle.SelectionForeColor = match.ForeColor;
            }
        }

        /// <summary>Mono draws every header caption on the left: aligned ones are drawn here.</summary>
        private void View_CellPainting(object sender, DataGridViewCellPaintingEventArgs e)
        {
            if (e.RowIndex != -1 || e.ColumnIndex < 0) return;
            DataGridViewColumnHeaderCell header = View.Columns[e.ColumnIndex].HeaderCell;
            TextFormatFlags flags = TextFormatFlags.VerticalCenter | TextFormatFlags.EndEllipsis;
            if (header.Style.Alignment == DataGridViewContentAlignment.MiddleCenter) flags |= TextFormatFlags.HorizontalCenter;
            else if (header.Style.Alignment == DataGridViewContentAlignment.MiddleRight) flags |= TextFormatFlags.Right;
            else if (header.Style.Alignment != DataGridViewContentAlignment.MiddleLeft) return;
            e.Paint(e.ClipBounds, e.PaintParts & ~DataGridViewPaintParts.ContentForeground);
            Rectangle text = new Rectangle(e.CellBounds.X + 2, e.CellBounds.Y, e.CellBounds.Width - 18, e.CellBounds.Height);
            TextRenderer.DrawText(e.Graphics, Convert.ToString(e.FormattedValue), e.CellStyle.Font, text, e.CellStyle.ForeColor, flags);
            if (header.SortGlyphDirection != SortOrder.None)
            {
                int x = e.CellBounds.Right - 13, y = e.CellBounds.Y + e.CellBounds.Height / 2;
                int d = header.SortGlyphDirection == SortOrder.Ascending ? -1 : 1;
                using (Brush brush = new SolidBrush(e.CellStyle.ForeColor))
                    e.Graphics.FillPolygon(brush, new[] { new Point(x, y - 2 * d), new Point(x + 8, y - 2 * d), new Point(x + 4, y + 2 * d) });
            }
            e.Handled = true;
        }

        private void View_CurrentCellChanged(object sender, EventArgs e)
        {
            int index = View.CurrentCell == null ? -1 : View.CurrentCell.RowIndex;
            if (index == activeRowIndex) return;
            activeRowIndex = index;
            if (index >= 0 && AfterRowActivate != null) AfterRowActivate(this, EventArgs.Empty);
        }

        internal static DataGridViewContentAlignment Align(HAlign align)
        {
            switch (align)
            {
                case HAlign.Left: return DataGridViewContentAlignment.MiddleLeft;
                case HAlign.Center: return DataGridViewContentAlignment.MiddleCenter;
                case HAlign.Right: return DataGridViewContentAlignment.MiddleRight;
                default: return DataGridViewContentAlignment.NotSet;
            }
        }
    }

    public class UltraGridLayout
    {
        private readonly UltraGrid grid;
        private readonly UltraGridOverride gridOverride;
        private readonly BandsCollection bands = new BandsCollection();
        private readonly GridGroupByBox groupByBox = new GridGroupByBox();
        private AutoFitStyle autoFitStyle;

        internal UltraGridLayout(UltraGrid grid)
        {
            this.grid = grid;
            gridOverride = new UltraGridOverride(grid);
        }

        public UltraGridOverride Override { get { return gridOverride; } }
        public BandsCollection Bands { get { return bands; } }
        public BandsCollection BandsSerializer { get { return bands; } }
        public GridGroupByBox GroupByBox { get { return groupByBox; } }
        /// <summary>
        /// These layout values, like most override settings and all group-by box settings, are only
        /// stored in this stub and change nothing on screen, whereas the real grid draws with them.
        /// </summary>
        public DefaultableBoolean CaptionVisible { get; set; }
        public Color DefaultSelectedBackColor { get; set; }
        public Color DefaultSelectedForeColor { get; set; }
        public int MaxColScrollRegions { get; set; }
        public int MaxRowScrollRegions { get; set; }
        public ScrollBounds ScrollBounds { get; set; }
        public ScrollStyle ScrollStyle { get; set; }
        public ViewStyle ViewStyle { get; set; }
        public ViewStyleBand ViewStyleBand { get; set; }

        /// <summary>
        /// Dotted is drawn as a solid single line in this stub and read back as Solid, unlike the
        /// real grid, which draws a dotted border.
        /// </summary>
        public UIElementBorderStyle BorderStyle
        {
            get { return grid.View.BorderStyle == System.Windows.Forms.BorderStyle.None ? UIElementBorderStyle.None : UIElementBorderStyle.Solid; }
            set { grid.View.BorderStyle = value == UIElementBorderStyle.None ? System.Windows.Forms.BorderStyle.None : System.Windows.Forms.BorderStyle.FixedSingle; }
        }

        public AutoFitStyle AutoFitStyle
        {
            get { return autoFitStyle; }
            set
            {
                autoFitStyle = value;
                grid.View.AutoSizeColumnsMode = value == AutoFitStyle.ResizeAllColumns ? DataGridViewAutoSizeColumnsMode.Fill : DataGridViewAutoSizeColumnsMode.None;
            }
        }
    }

    public class UltraGridOverride
    {
        private readonly UltraGrid grid;
        private DefaultableBoolean rowSelectors;
        private SelectType selectTypeRow;

        internal UltraGridOverride(UltraGrid grid) { this.grid = grid; }

        public DefaultableBoolean RowSelectors
        {
            get { return rowSelectors; }
            set { rowSelectors = value; grid.View.RowHeadersVisible = value != DefaultableBoolean.False; }
        }

        public SelectType SelectTypeRow
        {
            get { return selectTypeRow; }
            set { selectTypeRow = value; grid.View.MultiSelect = value == SelectType.Extended; }
        }

        public AllowAddNew AllowAddNew { get; set; }
        public AllowColMoving AllowColMoving { get; set; }
        public AllowColSwapping AllowColSwapping { get; set; }
        public DefaultableBoolean AllowDelete { get; set; }
        public DefaultableBoolean AllowGroupBy { get; set; }
        public DefaultableBoolean AllowUpdate { get; set; }
        public UIElementBorderStyle BorderStyleCell { get; set; }
        public UIElementBorderStyle BorderStyleRow { get; set; }
        public Appearance CardAreaAppearance { get; set; }
        public Appearance CellAppearance { get; set; }
        public CellClickAction CellClickAction { get; set; }
        public int CellPadding { get; set; }
        public Appearance GroupByRowAppearance { get; set; }
        public Appearance HeaderAppearance { get; set; }
        public HeaderClickAction HeaderClickAction { get; set; }
        public HeaderStyle HeaderStyle { get; set; }
        public Appearance RowAppearance { get; set; }
        public Appearance TemplateAddRowAppearance { get; set; }
    }

    public class GridGroupByBox
    {
        public Appearance Appearance { get; set; }
        public Appearance BandLabelAppearance { get; set; }
        public Appearance PromptAppearance { get; set; }
        public UIElementBorderStyle BorderStyle { get; set; }
        public bool Hidden { get; set; }
    }

    /// <summary>Band 0 exists before anything is bound.</summary>
    public class BandsCollection
    {
        private readonly List<UltraGridBand> bands = new List<UltraGridBand>();

        public UltraGridBand this[int index]
        {
            get
            {
                if (bands.Count == 0) bands.Add(new UltraGridBand("Band 0", -1));
                return bands[index];
            }
        }

        public void Add(UltraGridBand band) { bands.Add(band); }
    }

    public class UltraGridBand
    {
        private readonly ColumnsCollection columns = new ColumnsCollection();

        /// <summary>
        /// Both arguments are ignored in this stub, whereas the real band keeps its key and its
        /// parent band.
        /// </summary>
        public UltraGridBand(string key, int parentIndex) { }

        public ColumnsCollection Columns { get { return columns; } }
        public SortedColumnsCollection SortedColumns { get { return new SortedColumnsCollection(columns); } }
    }

    public class SortedColumnsCollection
    {
        private readonly ColumnsCollection columns;

        internal SortedColumnsCollection(ColumnsCollection columns) { this.columns = columns; }

        public void Clear()
        {
            foreach (UltraGridColumn column in columns) column.ClearSort();
        }
    }

    /// <summary>Columns of a band; keys are compared without case.</summary>
    public class ColumnsCollection : IEnumerable<UltraGridColumn>
    {
        private List<UltraGridColumn> columns = new List<UltraGridColumn>();

        public int Count { get { return columns.Count; } }
        public UltraGridColumn this[int index] { get { return columns[index]; } }

        public UltraGridColumn this[string key]
        {
            get
            {
                UltraGridColumn found = columns.Find(c => string.Equals(c.Key, key, StringComparison.OrdinalIgnoreCase));
                if (found == null) throw new ArgumentException("No column " + key);
                return found;
            }
        }

        public bool Exists(string key)
        {
            return columns.Exists(c => string.Equals(c.Key, key, StringComparison.OrdinalIgnoreCase));
        }

        public void AddRange(object[] items)
        {
            foreach (object item in items) columns.Add((UltraGridColumn)item);
        }

        internal void Reset(List<UltraGridColumn> bound) { columns = bound; }

        public IEnumerator<UltraGridColumn> GetEnumerator() { return columns.GetEnumerator(); }
        IEnumerator IEnumerable.GetEnumerator() { return columns.GetEnumerator(); }
    }

    public class UltraGridColumnHeader
    {
        private readonly UltraGridColumn column;
        private readonly Appearance appearance = new Appearance();
        private string caption;

        internal UltraGridColumnHeader(UltraGridColumn column)
        {
            this.column = column;
            appearance.Changed += (s, e) => column.Apply();
        }

        public Appearance Appearance { get { return appearance; } }
        /// <summary>
        /// Stored only, so the view keeps the bound column order, unlike the real grid, which
        /// places columns by this position.
        /// </summary>
        public int VisiblePosition { get; set; }

        /// <summary>The column's key until a caption is set.</summary>
        public string Caption
        {
            get { return caption ?? column.Key; }
            set { caption = value; column.Apply(); }
        }
    }

    public class UltraGridColumn
    {
        private readonly UltraGridColumnHeader header;
        private readonly Appearance cellAppearance = new Appearance();
        private UltraGrid grid;
        private bool hidden;
        private int width;
        private SortIndicator sortIndicator;
        internal DataGridViewColumn Bound;

        public UltraGridColumn(string key)
        {
            Key = key;
            header = new UltraGridColumnHeader(this);
            cellAppearance.Changed += (s, e) => Apply();
        }

        public string Key { get; private set; }
        public UltraGridColumnHeader Header { get { return header; } }
        public Appearance CellAppearance { get { return cellAppearance; } }
        public string Format { get; set; }
        /// <summary>
        /// Stored only in this stub, whereas the real grid gives a DropDownList column a drop-down
        /// list editor.
        /// </summary>
        public ColumnStyle Style { get; set; }
        public UltraDropDown ValueList { get; set; }
        public ConditionValueAppearance ValueBasedAppearance { get; set; }
        public bool Hidden { get { return hidden; } set { hidden = value; Apply(); } }
        public int Width { get { return width; } set { width = value; Apply(); } }

        /// <summary>Sorts the grid by this column.</summary>
        public SortIndicator SortIndicator
        {
            get { return sortIndicator; }
            set
            {
                // Setting an indicator sorts by the first column in band order that has one, so
                // only one column sorts at a time here, whereas the real grid can sort by several
                // columns.
                sortIndicator = value;
                if (grid != null) grid.ApplySort();
            }
        }

        internal void ClearSort()
        {
            sortIndicator = SortIndicator.None;
            if (grid != null) grid.RemoveSort();
        }

        internal void Attach(UltraGrid owner, DataGridViewColumn column)
        {
            grid = owner;
            Bound = column;
            column.Tag = this;
            Apply();
        }

        internal void Apply()
        {
            if (Bound == null) return;
            Bound.Visible = !hidden;
            Bound.HeaderText = header.Caption;
            if (width > 0) Bound.Width = width;
            Bound.HeaderCell.Style.Alignment = UltraGrid.Align(header.Appearance.TextHAlign);
            Bound.DefaultCellStyle.Alignment = UltraGrid.Align(cellAppearance.TextHAlign);
        }

        /// <summary>The text a cell shows: its value list entry, else its value in Format.</summary>
        internal string TextOf(object value)
        {
            if (value == null || value is DBNull) return string.Empty;
            string text = ValueList == null ? null : ValueList.TextOf(value);
            if (text != null) return text;
            IFormattable formattable = value as IFormattable;
            if (formattable != null && !string.IsNullOrEmpty(Format))
            {
                try { return formattable.ToString(Format, null); }
                catch (FormatException) { }
            }
            return value.ToString();
        }
    }

    /// <summary>A value list: the cell value is looked up under ValueMember and shown as DisplayMember.</summary>
    public class UltraDropDown
    {
        public object DataSource { get; set; }
        public string DisplayMember { get; set; }
        public string ValueMember { get; set; }

        internal string TextOf(object value)
        {
            IEnumerable items = DataSource as IEnumerable;
            if (items == null) return null;
            foreach (object item in items)
            {
                PropertyDescriptorCollection properties = TypeDescriptor.GetProperties(item);
                if (SameValue(properties[ValueMember].GetValue(item), value))
                    return Convert.ToString(properties[DisplayMember].GetValue(item));
            }
            return null;
        }

        /// <summary>Equal, or both whole numbers (enums included) of the same value.</summary>
        private static bool SameValue(object a, object b)
        {
            return object.Equals(a, b) || (IsWhole(a) && IsWhole(b) && Convert.ToInt64(a) == Convert.ToInt64(b));
        }

        private static bool IsWhole(object o)
        {
            if (o == null) return false;
            TypeCode code = Type.GetTypeCode(o.GetType());
            return code >= TypeCode.SByte && code <= TypeCode.Int64;
        }
    }

    public class RowsCollection : IEnumerable<UltraGridRow>
    {
        private readonly DataGridView view;

        internal RowsCollection(DataGridView view) { this.view = view; }

        public int Count { get { return view.Rows.Count; } }
        public UltraGridRow this[int index] { get { return new UltraGridRow(view.Rows[index]); } }

        public IEnumerator<UltraGridRow> GetEnumerator()
        {
            foreach (DataGridViewRow row in view.Rows) yield return new UltraGridRow(row);
        }

        IEnumerator IEnumerable.GetEnumerator() { return GetEnumerator(); }
    }

    public class SelectedItems
    {
        private readonly DataGridView view;

        internal SelectedItems(DataGridView view) { this.view = view; }

        public SelectedRowsCollection Rows { get { return new SelectedRowsCollection(view); } }
    }

    /// <summary>The selected rows in display order.</summary>
    public class SelectedRowsCollection : IEnumerable<UltraGridRow>
    {
        private readonly DataGridView view;

        internal SelectedRowsCollection(DataGridView view) { this.view = view; }

        public void Clear() { view.ClearSelection(); }

        public IEnumerator<UltraGridRow> GetEnumerator()
        {
            foreach (DataGridViewRow row in view.Rows)
                if (row.Selected) yield return new UltraGridRow(row);
        }

        IEnumerator IEnumerable.GetEnumerator() { return GetEnumerator(); }
    }

    public class UltraGridRow
    {
        private readonly DataGridViewRow row;

        internal UltraGridRow(DataGridViewRow row) { this.row = row; }

        public CellsCollection Cells { get { return new CellsCollection(row); } }
        public bool Selected { get { return row.Selected; } set { row.Selected = value; } }

        /// <summary>The bound list keeps the sort order itself.</summary>
        public void RefreshSortPosition() { }

        /// <summary>Makes this the active row on its first visible cell, scrolled into view.</summary>
        public bool Activate()
        {
            foreach (DataGridViewCell cell in row.Cells)
                if (cell.Visible)
                {
                    row.DataGridView.CurrentCell = cell;
                    return true;
                }
            return false;
        }

        public string GetCellText(UltraGridColumn column)
        {
            return column.TextOf(row.Cells[column.Bound.Index].Value);
        }

        public void Refresh(RefreshRow action)
        {
            row.DataGridView.InvalidateRow(row.Index);
        }
    }

    public class CellsCollection
    {
        private readonly DataGridViewRow row;

        internal CellsCollection(DataGridViewRow row) { this.row = row; }

        public UltraGridCell this[string key]
        {
            get
            {
                foreach (DataGridViewCell cell in row.Cells)
                {
                    UltraGridColumn column = cell.OwningColumn.Tag as UltraGridColumn;
                    if (column != null && string.Equals(column.Key, key, StringComparison.OrdinalIgnoreCase))
                        return new UltraGridCell(cell, column);
                }
                throw new ArgumentException("No column " + key);
            }
        }
    }

    public class UltraGridCell
    {
        private readonly DataGridViewCell cell;
        private readonly UltraGridColumn column;

        internal UltraGridCell(DataGridViewCell cell, UltraGridColumn column)
        {
            this.cell = cell;
            this.column = column;
        }

        public object Value { get { return cell.Value; } }
        public string Text { get { return column.TextOf(cell.Value); } }
    }
}
