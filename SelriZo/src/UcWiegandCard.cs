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
        /// Shows only the box for the format, masked to its length; DecNoFormat takes decimals
        /// without leading zeros.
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
                txtHexCode.Mask = value.Equals(WiegandCodeFormat.Hex) ? "AAAAAA" : "AAAAAAAAAA";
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
        /// Fills the input box, unless it is being typed in, and the shown code from the decimal
        /// code; an incomplete or out-of-range code shows nothing.
        /// </summary>
        private void ShowCode()
        {
            // Inside a TextChanged the box's Text still holds the prompt characters, so the code
            // is read from its text provider.
            string code = txtDecCode.MaskedTextProvider.ToString().Trim();
            int value;
            bool valid = txtDecCode.MaskCompleted && int.TryParse(code, out value) && value <= Wiegand.MAX_CODE;
            MaskedTextBox input = InputBox;
            if (input != txtDecCode && !input.Focused)
            {
                input.Text = valid ? Wiegand.FormatCode(code, CodeInputFormat) : string.Empty;
            }
            lblShowCode.Text = valid ? Wiegand.FormatCode(code, CodeShowFormat) : string.Empty;
            lblShowCode.Visible = !CodeShowFormat.Equals(CodeInputFormat);
        }

        private void txtDecCode_TextChanged(object sender, EventArgs e)
        {
            ShowCode();
        }

        /// <summary>
        /// Serves the hex and the "PPP-SSSSS" box.
        /// </summary>
        private void txtHexCode_TextChanged(object sender, EventArgs e)
        {
            MaskedTextBox box = (MaskedTextBox)sender;
            // Only typing in the box updates the decimal box; ShowCode fills it the other way.
            if (box.Focused)
            {
                if (!box.MaskCompleted)
                    txtDecCode.Text = string.Empty;
                else
                {
                    txtDecCode.Text = Wiegand.GetCode(box.Text, CodeInputFormat);
                }
            }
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
            if (!string.IsNullOrEmpty(txtDecCode.Text.Trim()) && (!int.TryParse(txtDecCode.Text.Trim(), out value) || value > Wiegand.MAX_CODE))
            {
                ret = false;
            }
            return ret;
        }
    }
}
