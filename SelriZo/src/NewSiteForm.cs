using System;
using System.Windows.Forms;
using SelriZo.Common;
using SelriZo.Dictionary;

namespace SelriZo
{
    /// <summary>
    /// Modal dialog for a new site's name and configurator password. On OK the Site passed in holds
    /// the name, the file path under the sites folder and the password; the caller creates the
    /// file.
    /// </summary>
    public partial class NewSiteForm : Form
    {
        private readonly Site _site;

        public NewSiteForm(Site site)
        {
            InitializeComponent();
            _site = site;
        }

        private void NewSiteForm_Load(object sender, EventArgs e)
        {
            LocalizeThis();
        }

        private void LocalizeThis()
        {
            Text = DictionaryHelper.GetString(DictionaryConstants.CREATE_NEW_SITE);
            lblSiteName.Text = DictionaryHelper.GetString(DictionaryConstants.NAME) + ":";
            lblPassword1.Text = DictionaryHelper.GetString(DictionaryConstants.CONFIGURATOR_PASSWORD) + ":";
            lblPassword2.Text = DictionaryHelper.GetString(DictionaryConstants.RE_TYPE_CONFIGURATOR_PASSWORD) + ":";
            btnOk.Text = DictionaryHelper.GetString(DictionaryConstants.OK);
            btnCancel.Text = DictionaryHelper.GetString(DictionaryConstants.CANCEL);
        }

        /// <summary>
        /// The first failing rule is reported and its box focused: empty name, a site of that name,
        /// empty password, then a retype that differs.
        /// </summary>
        private bool CheckData()
        {
            Control ctrl = null;
            short message = 0;
            if (String.IsNullOrEmpty(txtSiteName.Text.Trim()))
            {
                ctrl = txtSiteName;
                message = DictionaryConstants.PLEASE_TYPE_SITE_NAME;
            }
            else if (UIUtils.SiteExists(txtSiteName.Text.Trim()))
            {
                ctrl = txtSiteName;
                message = DictionaryConstants.EXISTENT_SITE_NAME;
            }
            else if (String.IsNullOrEmpty(txtPassword1.Text))
            {
                ctrl = txtPassword1;
                message = DictionaryConstants.PLEASE_TYPE_CONFIGURATOR_PASSWORD;
            }
            else if (!txtPassword1.Text.Equals(txtPassword2.Text))
            {
                ctrl = txtPassword2;
                message = DictionaryConstants.TYPED_PASSWORDS_ARE_DIFFERENT;
            }
            if (ctrl != null)
            {
                MessageBox.Show(DictionaryHelper.GetString(message), DictionaryHelper.GetString(DictionaryConstants.CHECKINPUT_DATA),
                    MessageBoxButtons.OK, MessageBoxIcon.Warning);
                ctrl.Focus();
                return false;
            }
            return true;
        }

        private void btnOk_Click(object sender, EventArgs e)
        {
            if (CheckData())
            {
                _site.SiteName = txtSiteName.Text.Trim();
                _site.FilePath = UIUtils.SitePathFromName(_site.SiteName);
                _site.ConfiguratorPwd = txtPassword1.Text;
                DialogResult = DialogResult.OK;
            }
        }
    }
}
