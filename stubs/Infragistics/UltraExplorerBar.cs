// Stand-in for the commercial WinForms explorer bar used by UiControls: stacked groups with a
// header and a list of items, built over panels and flat buttons. Only the members UiControls calls.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Infragistics.Win.UltraWinExplorerBar
{
    public enum ItemDragStyle { None }
    public enum ItemHotTrackStyle { HighlightEntireItem }
    public enum UltraExplorerBarViewStyle { Office2007 }

    public delegate void GroupClickEventHandler(object sender, GroupEventArgs e);
    public delegate void ItemClickEventHandler(object sender, ItemEventArgs e);
    public delegate void ContextMenuInitializingEventHandler(object sender, CancelableContextMenuInitializingEventArgs e);

    public class GroupEventArgs : EventArgs
    {
        public GroupEventArgs(UltraExplorerBarGroup group) { Group = group; }
        public UltraExplorerBarGroup Group { get; private set; }
    }

    public class ItemEventArgs : EventArgs
    {
        public ItemEventArgs(UltraExplorerBarItem item) { Item = item; }
        public UltraExplorerBarItem Item { get; private set; }
    }

    public class CancelableContextMenuInitializingEventArgs : CancelEventArgs
    {
    }

    public class GroupSettings
    {
        private readonly GroupAppearances appearancesLarge = new GroupAppearances();
        /// <summary>
        /// These group settings are only stored in this stub, so a group can never be dragged or
        /// edited here whatever they hold, unlike Infragistics, which allows it when they are true.
        /// </summary>
        public DefaultableBoolean AllowDrag { get; set; }
        public DefaultableBoolean AllowEdit { get; set; }
        public DefaultableBoolean AllowItemDrop { get; set; }
        public DefaultableBoolean ShowExpansionIndicator { get; set; }
        public DefaultableBoolean NavigationAllowHide { get; set; }
        public GroupAppearances AppearancesLarge { get { return appearancesLarge; } }
    }

    public class GroupAppearances
    {
        private readonly Appearance headerAppearance = new Appearance();
        public Appearance HeaderAppearance { get { return headerAppearance; } }
    }

    public class ItemSettings
    {
        private readonly ItemAppearances appearancesSmall = new ItemAppearances();
        public ItemDragStyle AllowDragCopy { get; set; }
        public ItemDragStyle AllowDragMove { get; set; }
        public DefaultableBoolean AllowEdit { get; set; }
        public ItemHotTrackStyle HotTrackStyle { get; set; }
        public ItemAppearances AppearancesSmall { get { return appearancesSmall; } }
    }

    public class ItemAppearances
    {
        private readonly Appearance appearance = new Appearance();
        public Appearance Appearance { get { return appearance; } }
    }

    /// <summary>Keyed list; the owner redraws after each change. An unknown key throws.</summary>
    public class ExplorerBarCollection<T> : IEnumerable<T> where T : class
    {
        private readonly List<T> list = new List<T>();
        private readonly Func<T, string> keyOf;
        private readonly Action<T> added;
        private readonly Action changed;

        internal ExplorerBarCollection(Func<T, string> keyOf, Action<T> added, Action changed)
        {
            this.keyOf = keyOf;
            this.added = added;
            this.changed = changed;
        }

        public T this[string key]
        {
            get
            {
                T found = list.Find(x => string.Equals(keyOf(x), key, StringComparison.OrdinalIgnoreCase));
                if (found == null) throw new KeyNotFoundException(key);
                return found;
            }
        }

        public void Add(T value)
        {
            list.Add(value);
            added(value);
            changed();
        }

        public void Remove(T value)
        {
            list.Remove(value);
            changed();
        }

        public IEnumerator<T> GetEnumerator() { return list.GetEnumerator(); }
        IEnumerator IEnumerable.GetEnumerator() { return list.GetEnumerator(); }
    }

    public class UltraExplorerBarGroup
    {
        private readonly GroupSettings settings = new GroupSettings();
        private readonly ExplorerBarCollection<UltraExplorerBarItem> items;
        private string text;
        private bool visible = true;
        private bool expanded = true;
        internal UltraExplorerBar Bar;

        public UltraExplorerBarGroup(string key)
        {
            Key = key;
            items = new ExplorerBarCollection<UltraExplorerBarItem>(i => i.Key, i => i.Group = this, Redraw);
            settings.AppearancesLarge.HeaderAppearance.Changed += (s, e) => Redraw();
        }

        public string Key { get; set; }
        public GroupSettings Settings { get { return settings; } }
        public ExplorerBarCollection<UltraExplorerBarItem> Items { get { return items; } }
        public string Text { get { return text; } set { text = value; Redraw(); } }
        public bool Visible { get { return visible; } set { visible = value; Redraw(); } }
        public bool Expanded { get { return expanded; } set { expanded = value; Redraw(); } }

        internal void Redraw()
        {
            if (Bar != null) Bar.Rebuild();
        }
    }

    public class UltraExplorerBarItem
    {
        private readonly ItemSettings settings = new ItemSettings();
        private string text;
        private bool visible = true;

        public UltraExplorerBarItem(string key)
        {
            Key = key;
            settings.AppearancesSmall.Appearance.Changed += (s, e) => Redraw();
        }

        public string Key { get; set; }
        public ItemSettings Settings { get { return settings; } }
        public UltraExplorerBarGroup Group { get; internal set; }
        public string Text { get { return text; } set { text = value; Redraw(); } }
        public bool Visible { get { return visible; } set { visible = value; Redraw(); } }

        private void Redraw()
        {
            if (Group != null) Group.Redraw();
        }
    }

    /// <summary>
    /// Each visible group is a panel with a header button (click: expand or collapse, then
    /// GroupClick) over one flat button per visible item (click: ItemClick). Images are keys into
    /// ImageListLarge (headers) and ImageListSmall (items), looked up when drawn.
    /// </summary>
    public class UltraExplorerBar : Panel, ISupportInitialize
    {
        private const int Gap = 8;
        private readonly GroupSettings groupSettings = new GroupSettings();
        private readonly ItemSettings itemSettings = new ItemSettings();
        private readonly ExplorerBarCollection<UltraExplorerBarGroup> groups;
        private Appearance appearance = new Appearance();
        private ImageList imageListSmall;
        private ImageList imageListLarge;
        private Size imageSizeSmall = new Size(16, 16);
        private bool initializing;

        public UltraExplorerBar()
        {
            groups = new ExplorerBarCollection<UltraExplorerBarGroup>(g => g.Key, g => g.Bar = this, Rebuild);
            AutoScroll = true;
        }

        public event GroupClickEventHandler GroupClick;
        public event ItemClickEventHandler ItemClick;
        public event ContextMenuInitializingEventHandler ContextMenuInitializing;

        public ExplorerBarCollection<UltraExplorerBarGroup> Groups { get { return groups; } }
        public GroupSettings GroupSettings { get { return groupSettings; } }
        public ItemSettings ItemSettings { get { return itemSettings; } }
        public DefaultableBoolean AcceptsFocus { get; set; }
        /// <summary>
        /// Only stored in this stub, so expanding or collapsing a group is never animated, unlike
        /// Infragistics, which animates the change when this is true.
        /// </summary>
        public bool AnimationEnabled { get; set; }
        public bool NavigationAllowGroupReorder { get; set; }
        public bool NavigationOverflowButtonAreaVisible { get; set; }
        public bool ShowDefaultContextMenu { get; set; }
        public bool UseAppStyling { get; set; }
        public UltraExplorerBarViewStyle ViewStyle { get; set; }

        public ImageList ImageListSmall { get { return imageListSmall; } set { imageListSmall = value; Rebuild(); } }
        public ImageList ImageListLarge { get { return imageListLarge; } set { imageListLarge = value; Rebuild(); } }
        public Size ImageSizeSmall { get { return imageSizeSmall; } set { imageSizeSmall = value; Rebuild(); } }

        public Appearance Appearance
        {
            get { return appearance; }
            // This stub takes only BackColor from the appearance and ignores its other settings,
            // such as ForeColor and Image, which Infragistics applies to the bar.
            set { appearance = value; BackColor = value.BackColor; }
        }

        public new UIElementBorderStyle BorderStyle
        {
            get { return base.BorderStyle == System.Windows.Forms.BorderStyle.None ? UIElementBorderStyle.None : UIElementBorderStyle.Solid; }
            set { base.BorderStyle = value == UIElementBorderStyle.None ? System.Windows.Forms.BorderStyle.None : System.Windows.Forms.BorderStyle.FixedSingle; }
        }

        public void BeginInit() { initializing = true; }

        public void EndInit()
        {
            initializing = false;
            Rebuild();
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Right && ContextMenuInitializing != null)
                ContextMenuInitializing(this, new CancelableContextMenuInitializingEventArgs());
            base.OnMouseUp(e);
        }

        internal void Rebuild()
        {
            if (initializing) return;
            SuspendLayout();
            Point scroll = AutoScrollPosition;
            while (Controls.Count > 0) Controls[0].Dispose();
            int y = Gap + scroll.Y;
            int width = ClientSize.Width - 2 * Gap;
            foreach (UltraExplorerBarGroup group in groups)
            {
                if (!group.Visible) continue;
                Panel panel = new Panel();
                panel.BackColor = Color.FromArgb(240, 244, 250);
                panel.Bounds = new Rectangle(Gap, y, width, 0);
                panel.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
                UltraExplorerBarGroup g = group;
                Button header = NewButton(g.Text, ImageFrom(imageListLarge, g.Settings.AppearancesLarge.HeaderAppearance.Image, Size.Empty), width, 0);
                // Header colors and font are fixed in this stub. Only the Image of the header
                // appearance is used, while Infragistics also applies the appearance's colors to
                // the header.
                header.BackColor = Color.SteelBlue;
                header.ForeColor = Color.White;
                header.Font = new Font(Font, FontStyle.Bold);
                header.FlatAppearance.MouseOverBackColor = Color.SteelBlue;
                header.Click += (s, e) => OnHeaderClick(g);
                panel.Controls.Add(header);
                int h = header.Height;
                if (g.Expanded)
                {
                    foreach (UltraExplorerBarItem item in g.Items)
                    {
                        if (!item.Visible) continue;
                        UltraExplorerBarItem it = item;
                        Button b = NewButton(it.Text, ImageFrom(imageListSmall, it.Settings.AppearancesSmall.Appearance.Image, imageSizeSmall), width, h);
                        b.Click += (s, e) => { if (ItemClick != null) ItemClick(this, new ItemEventArgs(it)); };
                        // Item appearances give only their Image in this stub. Their colors are
                        // ignored, unlike in Infragistics.
                        panel.Controls.Add(b);
                        h += b.Height;
                    }
                    h += 4;
                }
                panel.Height = h;
                Controls.Add(panel);
                y += h + Gap;
            }
            ResumeLayout();
        }

        private void OnHeaderClick(UltraExplorerBarGroup group)
        {
            group.Expanded = !group.Expanded;
            if (GroupClick != null) GroupClick(this, new GroupEventArgs(group));
        }

        private Button NewButton(string text, Image image, int width, int top)
        {
            Button b = new Button();
            b.FlatStyle = FlatStyle.Flat;
            b.FlatAppearance.BorderSize = 0;
            b.FlatAppearance.MouseOverBackColor = Color.LightSteelBlue;
            b.TabStop = false;
            b.Text = text;
            b.Image = image;
            b.ImageAlign = ContentAlignment.MiddleLeft;
            b.TextAlign = ContentAlignment.MiddleLeft;
            b.TextImageRelation = TextImageRelation.ImageBeforeText;
            b.Bounds = new Rectangle(0, top, width, Math.Max(image == null ? 0 : image.Height + 6, 26));
            b.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            return b;
        }

        /// <summary>An Image as it is, or a key looked up in the list (without case).</summary>
        private static Image ImageFrom(ImageList list, object image, Size size)
        {
            Image found = image as Image;
            if (found == null && list != null && image is string && list.Images.ContainsKey((string)image))
                found = list.Images[(string)image];
            if (found != null && !size.IsEmpty && found.Size != size)
                found = new Bitmap(found, size);
            return found;
        }
    }
}
