using System;
using System.Windows.Forms;

namespace SelriZo
{
    public partial class UcWiegandCard_Old : UserControl
    {
        public UcWiegandCard_Old()
        {
            InitializeComponent();
        }

        public string Code
        {
            get { return txtDecCode.Text; }
            set { txtDecCode.Text = value; }
        }

        private void txtHexCode_TextChanged(object sender, EventArgs e)
        {
            // Only typing in the hex box updates the decimal box; setting either one in code
            // leaves the other alone.
            if (txtHexCode.Focused)
            {
                if (!txtHexCode.MaskCompleted)
                    txtDecCode.Text = string.Empty;
                else
                {
                    txtDecCode.Text = HexToDec(txtHexCode.Text);
                }
            }
        }

        private static string HexToDec(string inputStr)
        {
            int aux;
            // MaskCompleted guarantees 10 characters and only the last six are read, e.g.
            // "0000ABCDEF" gives 11259375. Non-hex text yields empty.
            if (int.TryParse(inputStr.Substring(4, 6), System.Globalization.NumberStyles.HexNumber, null, out aux))
            {
                return aux.ToString("00000000");
            }
            return string.Empty;
        }

        public bool CheckData()
        {
            bool ret = true;
            if (!string.IsNullOrEmpty(txtDecCode.Text.Trim()) && !txtDecCode.MaskCompleted)
            {
                return false;
            }
            // An empty box passes. The mask allows up to 99999999, but only values up to 0xffffff
            // (16777215) are accepted.
            if (!string.IsNullOrEmpty(txtDecCode.Text.Trim()) && int.Parse(txtDecCode.Text.Trim()) > 0xffffff)
            {
                ret = false;
            }
            return ret;
        }
    }
}
