/*
 * Wraps an Infragistics explorer bar in a user control that tracks its groups in a dictionary by
 * key. AddGroup puts each new wrapper into that dictionary and its inner group into the bar.
 * Clicks from the bar are mapped back through the dictionary to the wrappers and raised as this
 * control's GroupClick and ItemClick events.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Infragistics.Win;
using Infragistics.Win.UltraWinExplorerBar;

namespace UiControls {
    public class ExplorerBar : UserControl {
        /// <summary>
        /// Holds the wrapper for every group added through AddGroup, so bar click events can be
        /// turned back into wrapper objects by key.
        /// </summary>
        private readonly Dictionary<string, ExplorerGroup> _groups = new Dictionary<string, ExplorerGroup>();
        private ImageList _imageListSmall;
        private ImageList _imageListLarge;
        private System.ComponentModel.IContainer components;
        protected internal UltraExplorerBar ueBar;

        public ExplorerBar() {
            InitializeComponent();
        }

        public ImageList ImageListSmall {
            get {
                return ueBar.ImageListSmall;
            }
            set {
                ueBar.ImageListSmall = value;
            }
        }

        public ImageList ImageListLarge {
            get {
                return ueBar.ImageListLarge;
            }
            set {
                ueBar.ImageListLarge = value;
            }
        }
        public Dictionary<string, ExplorerGroup> Groups {
            get {
                return _groups;
            }
        }

        /// <summary>
        /// Dictionary.Add throws on a duplicate key before the bar is changed, so a rejected key
        /// leaves both collections as they were.
        /// </summary>
        public ExplorerGroup AddGroup(string key, string caption) {
            ExplorerGroup group = new ExplorerGroup(key, caption);
            Groups.Add(key, group);
            ueBar.Groups.Add(group.innerGroup);
            return group;
        }

        public ExplorerGroup AddGroup(string key, string caption, string imageName) {
            ExplorerGroup group = AddGroup(key, caption);
            group.ImageName = imageName;
            return group;
        }

        public void RemoveGroup(string key) {
            ueBar.Groups.Remove(ueBar.Groups[key]);
            Groups.Remove(key);
        }

        /// <summary>
        /// Cancelling here stops any context menu from opening over the bar.
        /// </summary>
        private void ueBar_ContextMenuInitializing(object sender, CancelableContextMenuInitializingEventArgs e) {
            e.Cancel = true;
        }

        /// <summary>
        /// Handlers run first, then a group whose wrapper has CanCollapse false is set expanded
        /// again. A group missing from the dictionary makes the lookup throw KeyNotFoundException.
        /// </summary>
        private void ueBar_GroupClick(object sender, GroupEventArgs e) {
            OnGroupClick(Groups[e.Group.Key]);
            if (!Groups[e.Group.Key].CanCollapse) {
                e.Group.Expanded = true;
            }
        }

        /// <summary>
        /// The item is found in two steps: its group's key, then its own key within that group.
        /// </summary>
        private void ueBar_ItemClick(object sender, ItemEventArgs e) {
            OnItemClick(Groups[e.Item.Group.Key].Items[e.Item.Key]);
        }


        public event EventHandler<EventArgs<ExplorerGroup>> GroupClick;
        public event EventHandler<EventArgs<ExplorerItem>> ItemClick;

        /// <summary>
        /// The sender is passed as null, so handlers get the group only through the event args.
        /// </summary>
        protected void OnGroupClick(ExplorerGroup group) {
            if (GroupClick != null) {
                GroupClick(null, new EventArgs<ExplorerGroup>(group));
            }
        }

        protected void OnItemClick(ExplorerItem item) {
            if (ItemClick != null) {
                ItemClick(null, new EventArgs<ExplorerItem>(item));
            }
        }

        protected override void Dispose(bool disposing) {
            if (disposing && components != null) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        /// <summary>
        /// Turns off dragging, editing, group reordering and the default menu, which leaves clicks
        /// as the bar's only interaction.
        /// </summary>
        private void InitializeComponent() {
            Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
            ueBar = new UltraExplorerBar();
            ((System.ComponentModel.ISupportInitialize)(ueBar)).BeginInit();
            SuspendLayout();
            ueBar.AcceptsFocus = DefaultableBoolean.False;
            ueBar.AnimationEnabled = false;
            appearance1.BackColor = Color.LightSteelBlue;
            ueBar.Appearance = appearance1;
            ueBar.BorderStyle = UIElementBorderStyle.Solid;
            ueBar.Dock = DockStyle.Fill;
            ueBar.GroupSettings.AllowDrag = DefaultableBoolean.False;
            ueBar.GroupSettings.AllowEdit = DefaultableBoolean.False;
            ueBar.GroupSettings.AllowItemDrop = DefaultableBoolean.False;
            ueBar.GroupSettings.ShowExpansionIndicator = DefaultableBoolean.False;
            ueBar.ImageSizeSmall = new Size(24, 24);
            ueBar.ItemSettings.AllowDragCopy = ItemDragStyle.None;
            ueBar.ItemSettings.AllowDragMove = ItemDragStyle.None;
            ueBar.ItemSettings.AllowEdit = DefaultableBoolean.False;
            ueBar.ItemSettings.HotTrackStyle = ItemHotTrackStyle.HighlightEntireItem;
            ueBar.Location = new Point(0, 0);
            ueBar.Name = "ueBar";
            ueBar.NavigationAllowGroupReorder = false;
            ueBar.NavigationOverflowButtonAreaVisible = false;
            ueBar.ShowDefaultContextMenu = false;
            ueBar.Size = new Size(225, 260);
            ueBar.TabIndex = 3;
            ueBar.UseAppStyling = false;
            ueBar.ViewStyle = UltraExplorerBarViewStyle.Office2007;
            ueBar.GroupClick += new GroupClickEventHandler(this.ueBar_GroupClick);
            ueBar.ContextMenuInitializing += new ContextMenuInitializingEventHandler(this.ueBar_ContextMenuInitializing);
            ueBar.ItemClick += new ItemClickEventHandler(this.ueBar_ItemClick);
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            Controls.Add(ueBar);
            Name = "ExplorerBar";
            Size = new Size(225, 260);
            ((System.ComponentModel.ISupportInitialize)(ueBar)).EndInit();
            ResumeLayout(false);
        }
    }
}
