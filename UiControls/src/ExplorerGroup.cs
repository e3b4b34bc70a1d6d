/*
 * Wraps an Infragistics explorer-bar group and keeps a key-indexed dictionary of ExplorerItem
 * wrappers in step with the inner group's item collection. AddItem and RemoveItem update both
 * collections together, so lookups by key and the displayed bar agree. Text, Key, image and
 * visibility pass straight through to the inner group, and each added item is told which group
 * owns it.
 */
using System.Collections.Generic;
using Infragistics.Win.UltraWinExplorerBar;
using Infragistics.Win;

namespace UiControls
{
    public class ExplorerGroup
    {
        internal UltraExplorerBarGroup innerGroup;
        private bool _canCollapse = true;
        private Dictionary<string, ExplorerItem> _items = new Dictionary<string, ExplorerItem>();

        public ExplorerGroup(string key, string caption)
        {
            innerGroup = new UltraExplorerBarGroup(key);
            // Every group is built with navigation hiding and the expansion indicator turned off.
            innerGroup.Settings.NavigationAllowHide = DefaultableBoolean.False;
            innerGroup.Settings.ShowExpansionIndicator = DefaultableBoolean.False;

            this.Text = caption;
        }

        public ExplorerGroup(string key, string caption, string imageName) : this(key, caption)
        {
            this.ImageName = imageName;
        }

        public string Text
        {
            get { return innerGroup.Text; }
            set { innerGroup.Text = value; }
        }

        public string Key
        {
            get { return innerGroup.Key; }
            set { innerGroup.Key = value; }
        }

        public object ImageName
        {
            // Despite the name, the value is stored as the image of the large header appearance.
            get { return innerGroup.Settings.AppearancesLarge.HeaderAppearance.Image; }
            set { innerGroup.Settings.AppearancesLarge.HeaderAppearance.Image = value; }
        }


        public bool CanCollapse
        {
            get { return _canCollapse; }
            set { _canCollapse = value; }
        }

        public bool Visible
        {
            get { return innerGroup.Visible; }
            set { innerGroup.Visible = value; }
        }

        public Dictionary<string, ExplorerItem> Items
        {
            get { return _items; }
        }

        public ExplorerItem AddItem(string key, string caption)
        {
            ExplorerItem item = new ExplorerItem(key, caption);
            item.Group = this;
            // Dictionary.Add throws on a duplicate key before the inner item is added, so the bar
            // is left unchanged in that case.
            this.Items.Add(key, item);

            innerGroup.Items.Add(item.innerItem);

            return item;
        }

        public ExplorerItem AddItem(string key, string caption, string imageName)
        {
            ExplorerItem item = this.AddItem(key, caption);
            item.ImageName = imageName;

            return item;
        }

        public void RemoveItem(string key)
        {
            innerGroup.Items.Remove(innerGroup.Items[key]);
            this.Items.Remove(key);
        }

    }
}
