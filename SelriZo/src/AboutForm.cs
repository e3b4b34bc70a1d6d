/*
 * Fills the About dialog on load with translated title and button text, product name and version,
 * then builds the logo. SetupLogo always gives picLogo a bitmap the size of the picture box, empty
 * when the file is absent.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using SelriZo.Dictionary;

namespace SelriZo
{
    /// <summary>
    /// Modal About box: product name and version, and the customer logo SmLogo.jpg when it is
    /// beside the program, drawn into UIUtils.AboutRectangle.
    /// </summary>
    public partial class AboutForm : Form
    {
        public AboutForm()
        {
            InitializeComponent();
        }

        private void AboutForm_Load(object sender, EventArgs e)
        {
            Text = DictionaryHelper.GetString(DictionaryConstants.ABOUT);
            btnOk.Text = DictionaryHelper.GetString(DictionaryConstants.OK);
            lblProduct.Text = Application.ProductName;
            lblVersion.Text = string.Format("rel. {0}", Application.ProductVersion);
            SetupLogo();
        }

        private void SetupLogo()
        {
            // Made first so the picture box still gets a correctly sized image when the logo file
            // is missing.
            Image logo = new Bitmap(picLogo.Width, picLogo.Height);
            string fileName = Path.Combine(Application.StartupPath, "SmLogo.jpg");
            if (File.Exists(fileName))
            {
                // The file image is disposed once drawing returns, and only the returned image is
                // kept.
                using (Image img = Image.FromFile(fileName))
                {
                    logo = UIUtils.DrawPictureInPicture(img, logo, UIUtils.AboutRectangle, HorizontalAlignment.Center);
                }
            }
            picLogo.Image = logo;
        }
    }
}
