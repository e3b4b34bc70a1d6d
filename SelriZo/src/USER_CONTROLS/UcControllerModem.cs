using System;
using System.IO.Ports;
using System.Windows.Forms;
using SelriZo.Common;
using SelriZo.Dictionary;

namespace SelriZo.USER_CONTROLS
{
    /// <summary>
    /// Edits a system modem: its name, its port and its dial script, one UcModemDialogItem row per
    /// step.
    /// </summary>
    public partial class UcControllerModem : UserControl
    {
        private ControllerModem _modem;
        private UcModemDialogItem[] dialogRows;

        public UcControllerModem()
        {
            InitializeComponent();
            dialogRows = new UcModemDialogItem[] { ucItem1, ucItem2, ucItem3, ucItem4, ucItem5,
                ucItem6, ucItem7, ucItem8 };
            cboPort.Items.AddRange(SerialPort.GetPortNames());
        }

        /// <summary>
        /// The getter writes the controls back into the modem it was given. The script keeps the
        /// rows in use, keyed again from 1 in row order.
        /// </summary>
        [System.ComponentModel.Browsable(false)]
        public ControllerModem Modem
        {
            get
            {
                if (_modem != null)
                {
                    _modem.Name = txtName.Text;
                    _modem.ComPort = cboPort.Text;
                    _modem.DialogItems.Clear();
                    int key = 1;
                    foreach (UcModemDialogItem row in dialogRows)
                    {
                        if (row.InUse) _modem.DialogItems.Add(key++, row.Item);
                    }
                }
                return _modem;
            }
            set
            {
                _modem = value;
                txtName.Text = _modem != null ? _modem.Name : string.Empty;
                cboPort.Text = _modem != null ? _modem.ComPort : string.Empty;
                for (int i = 0; i < dialogRows.Length; i++)
                {
                    // ClearFields unticks the row first, so ticking it again enables its fields.
                    dialogRows[i].ClearFields();
                    if (_modem != null && _modem.DialogItems.ContainsKey(i + 1))
                    {
                        dialogRows[i].Item = _modem.DialogItems[i + 1];
                        dialogRows[i].InUse = true;
                    }
                }
            }
        }

        public void LocalizeThis()
        {
            lblName.Text = DictionaryHelper.GetString(DictionaryConstants.MODEM_NAME) + ":";
            lblPort.Text = DictionaryHelper.GetString(DictionaryConstants.PORT) + ":";
            grpDialog.Text = DictionaryHelper.GetString(DictionaryConstants.MODEM_INIT);
            lblCommandType.Text = DictionaryHelper.GetString(DictionaryConstants.MODEM_COMMAND_TYPE);
            lblSend.Text = DictionaryHelper.GetString(DictionaryConstants.MODEM_SEND_STRING);
            lblAnswer.Text = DictionaryHelper.GetString(DictionaryConstants.MODEM_EXPECTED_ANSWER);
            foreach (UcModemDialogItem row in dialogRows)
            {
                row.UpdateComboLanguage();
            }
        }
    }
}
