using System;
using System.Windows.Forms;
using SelriZo.Common;

namespace SelriZo
{
    /// <summary>
    /// Editor for one Wiegand card. Code is always the stored decimal code; the card is typed in
    /// CodeInputFormat (decimal, hex or "PPP-SSSSS" box) and shown beside in CodeShowFormat.
    /// </summary>
    public partial class UcWiegandCard : UserControl
    {
        private WiegandCodeFormat _codeShowFormat;
        private WiegandCodeFormat _codeInputFormat;

        public UcWiegandCard()
        {
            InitializeComponent();
            CodeInputFormat = _codeInputFormat;
        }

        public string Code
        {
            get { return txtDecCode.Text; }
            set { txtDecCode.Text = value; }
        }

        public WiegandCodeFormat CodeShowFormat
        {
            get { return _codeShowFormat; }
            set
            {
                _codeShowFormat = value;
                ShowCode();
            }
        }

        /// <summary>
        /// Shows only the box for the format; DecNoFormat takes decimals without leading zeros.
        /// </summary>
        public WiegandCodeFormat CodeInputFormat
        {
            get { return _codeInputFormat; }
            set
            {
                _codeInputFormat = value;
                string code = Code;
                txtDecCode.Mask = value.Equals(WiegandCodeFormat.DecNoFormat) ? "99999999" : "00000000";
                txtDecCode.Text = code;
                MaskedTextBox input = InputBox;
                txtHexCode.Visible = input == txtHexCode;
                txtNotationCode.Visible = input == txtNotationCode;
                txtDecCode.Visible = input == txtDecCode;
                ShowCode();
            }
        }

        private MaskedTextBox InputBox
        {
            get
            {
                switch (_codeInputFormat)
                {
                    case WiegandCodeFormat.Hex:
                    case WiegandCodeFormat.Wiegand40Bits:
                        return txtHexCode;
                    case WiegandCodeFormat.Notation:
                        return txtNotationCode;
                }
                return txtDecCode;
            }
        }

        /// <summary>
        /// Fills the boxes not being typed in and the shown code from the decimal code; an
        /// incomplete or out-of-range code shows nothing.
        /// </summary>
        private void ShowCode()
        {
            // Inside a TextChanged the box's Text still holds the prompt characters, so the code
            // is read from its text provider.
            string code = txtDecCode.MaskedTextProvider.ToString().Trim();
            int value = 0;
            bool valid = txtDecCode.MaskCompleted && int.TryParse(code, out value) && value <= 0xffffff;
            if (!txtHexCode.Focused)
            {
                txtHexCode.Text = valid ? value.ToString("X10") : string.Empty;
            }
            if (!txtNotationCode.Focused)
            {
                txtNotationCode.Text = valid ? string.Format("{0:000}-{1:00000}", value >> 16, value & 0xFFFF) : string.Empty;
            }
            lblShowCode.Text = valid ? Wiegand.FormatCode(code, CodeShowFormat) : string.Empty;
            lblShowCode.Visible = !CodeShowFormat.Equals(CodeInputFormat);
        }

        private void txtDecCode_TextChanged(object sender, EventArgs e)
        {
            ShowCode();
        }

        /// <summary>
        /// "PPP-SSSSS": the first group 0..255 and the second 0..65535 make the 24-bit code, e.g.
        /// "001-00001" is 65537.
        /// </summary>
        private void txtNotationCode_TextChanged(object sender, EventArgs e)
        {
            if (txtNotationCode.Focused)
            {
                int high, low;
                if (txtNotationCode.MaskCompleted && int.TryParse(txtNotationCode.Text.Substring(0, 3), out high) && high <= 255
                    && int.TryParse(txtNotationCode.Text.Substring(4, 5), out low) && low <= 0xFFFF)
                {
                    txtDecCode.Text = ((high << 16) + low).ToString("00000000");
                }
                else
                {
                    txtDecCode.Text = string.Empty;
                }
            }
        }

        private void txtHexCode_TextChanged(object sender, EventArgs e)
        {
            // Only typing in the hex box updates the decimal box; ShowCode fills it the other
            // way.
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
            // A hex or "PPP-SSSSS" entry that is partial or gives no code fails too.
            MaskedTextBox input = InputBox;
            if (input != txtDecCode && input.MaskedTextProvider.AssignedEditPositionCount > 0
                && (!input.MaskCompleted || string.IsNullOrEmpty(txtDecCode.Text.Trim())))
            {
                return false;
            }
            if (!string.IsNullOrEmpty(txtDecCode.Text.Trim()) && !txtDecCode.MaskCompleted)
            {
                return false;
            }
            // An empty box passes. The mask allows up to 99999999, but only values up to 0xffffff
            // (16777215) are accepted; digits with a gap between them are no number.
            int value;
            if (!string.IsNullOrEmpty(txtDecCode.Text.Trim()) && (!int.TryParse(txtDecCode.Text.Trim(), out value) || value > 0xffffff))
            {
                ret = false;
            }
            return ret;
        }
    }
}
