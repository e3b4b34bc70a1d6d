/*
 * Wraps an Infragistics explorer-bar item, passing text, key, image and visibility through to the
 * inner item and remembering which ExplorerGroup owns it.
 */
using Infragistics.Win.UltraWinExplorerBar;

namespace UiControls
{
    public class ExplorerItem
    {
        internal UltraExplorerBarItem innerItem;
        private ExplorerGroup _group;

        public ExplorerItem(string key, string caption)
        {
            innerItem = new UltraExplorerBarItem(key);

            this.Key = key;
            this.Text = caption;
        }

        public ExplorerItem(string key, string caption, object imageName) : this(key, caption)
        {
            this.ImageName = imageName;
        }

        public string Text
        {
            get { return innerItem.Text; }
            set { innerItem.Text = value; }
        }

        public string Key
        {
            get { return innerItem.Key; }
            set { innerItem.Key = value; }
        }

        public object ImageName
        {
            // Uses the small appearance image, whereas ExplorerGroup sets the large header image.
            get { return innerItem.Settings.AppearancesSmall.Appearance.Image; }
            set { innerItem.Settings.AppearancesSmall.Appearance.Image = value; }
        }

        public bool Visible
        {
            get { return innerItem.Visible; }
            set { innerItem.Visible = value; }
        }

        public ExplorerGroup Group
        {
            get { return _group; }
            // Only ExplorerGroup.AddItem sets this, so an item built directly has a null Group.
            internal set { this._group = value; }
        }
    }
}
