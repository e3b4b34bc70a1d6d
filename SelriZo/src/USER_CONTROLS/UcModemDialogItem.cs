/*
 * Edits one dial-script row, in which a checkbox flags the row in use and enables or disables the
 * command combo and the send and answer text boxes. The Item property holds a ModemDialogItem. Its
 * setter shows the item's values, and its getter copies the current control values back into that
 * same object before returning it. The command combo is bound only in Load, which then reapplies
 * the held command and the enabled state. UpdateComboLanguage rebinds the combo while keeping its
 * selection.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using SelriZo.Common;

namespace SelriZo.USER_CONTROLS
{
    /// <summary>
    /// One row of a modem dial script: an in-use flag, a command type, the text to send and the
    /// expected answer.
    /// </summary>
    public class UcModemDialogItem : UserControl
    {
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.ComboBox cboCommandType;
        private System.Windows.Forms.TextBox txtSend;
        private System.Windows.Forms.TextBox txtReceive;
        private System.Windows.Forms.CheckBox chkInUse;

        public UcModemDialogItem()
        {
            InitializeComponent();
        }

        /// <summary>
        /// A new row starts as NotSet with empty send and answer text.
        /// </summary>
        ModemDialogItem _item = new ModemDialogItem(ModemCommand.NotSet, string.Empty, string.Empty);
        [System.ComponentModel.Browsable(false)]
        public ModemDialogItem Item
        {
            // Reading Item needs a selected command, since a null SelectedValue cannot be unboxed
            // to ModemCommand.
            get 
            {
                // The returned item is the same object handed to the setter, updated in place from
                // the controls.
                _item.Command = (ModemCommand)cboCommandType.SelectedValue;
                _item.CommandToSend = txtSend.Text;
                _item.ExpectedAnswer = txtReceive.Text;
               
                return _item; 
            }
            set 
            {
                _item = value;
                cboCommandType.SelectedValue = _item.Command;
                txtSend.Text = _item.CommandToSend;
                txtReceive.Text = _item.ExpectedAnswer;
            }
        }

        /// <summary>
        /// Setting InUse raises CheckedChanged only when the value actually changes, and that
        /// handler updates the enabled state.
        /// </summary>
        public bool InUse
        {
            get { return chkInUse.Checked; }
            set
            {
                chkInUse.Checked = value;

            }
        }

        private void UcModemDialogItem_Load(object sender, EventArgs e)
        {
            SetupCombos();
            // An item or in-use flag given before the combo was bound is shown now.
            cboCommandType.SelectedValue = _item.Command;
            // Applied explicitly because an unchecked box raises no CheckedChanged at load, so the
            // fields would otherwise stay enabled while the row is not in use.
            SetEnabledState(chkInUse.Checked);
        }

        private void SetupCombos()
        {
            UIUtils.SetupComboSource<SelriZo.Common.ModemCommand>(cboCommandType, UiDataSources.ModemCommands);
        }

        /// <summary>
        /// Rebinds the command combo to the same item list while keeping the selected command. Like
        /// the Item getter, it needs a selection to exist.
        /// </summary>
        public void UpdateComboLanguage()
        {
            // Rebinding the source drops the current selection, so the value is saved here and
            // restored after the rebind.
            ModemCommand actualValue = (ModemCommand)cboCommandType.SelectedValue;
            UIUtils.SetupComboSource<SelriZo.Common.ModemCommand>(cboCommandType, UiDataSources.ModemCommands);
            cboCommandType.SelectedValue = actualValue;
        }

        private void chkInUse_CheckedChanged(object sender, EventArgs e)
        {
            SetEnabledState(chkInUse.Checked);
        }

        private void SetEnabledState(bool enabled)
        {
            cboCommandType.Enabled = txtSend.Enabled = txtReceive.Enabled = enabled;
        }

        public void ClearFields()
        {
            // Clearing InUse first raises CheckedChanged, which disables the fields before the
            // empty item is shown.
            InUse = false;
            // Replaces the held item with a new object, so a caller still holding the old Item no
            // longer sees this row's edits.
            this.Item = new ModemDialogItem(ModemCommand.NotSet, string.Empty, string.Empty);
        }

        #region Component Designer generated code
        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.cboCommandType = new System.Windows.Forms.ComboBox();
            this.txtSend = new System.Windows.Forms.TextBox();
            this.txtReceive = new System.Windows.Forms.TextBox();
            this.chkInUse = new System.Windows.Forms.CheckBox();
            this.SuspendLayout();
            // 
            // cboCommandType
            // 
            this.cboCommandType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboCommandType.FormattingEnabled = true;
            this.cboCommandType.Location = new System.Drawing.Point(33, 0);
            this.cboCommandType.Name = "cboCommandType";
            this.cboCommandType.Size = new System.Drawing.Size(120, 21);
            this.cboCommandType.TabIndex = 0;
            // 
            // txtSend
            // 
            this.txtSend.Location = new System.Drawing.Point(159, 0);
            this.txtSend.Name = "txtSend";
            this.txtSend.Size = new System.Drawing.Size(200, 20);
            this.txtSend.TabIndex = 1;
            // 
            // txtReceive
            // 
            this.txtReceive.Location = new System.Drawing.Point(365, 0);
            this.txtReceive.Name = "txtReceive";
            this.txtReceive.Size = new System.Drawing.Size(200, 20);
            this.txtReceive.TabIndex = 2;
            // 
            // chkInUse
            // 
            this.chkInUse.AutoSize = true;
            this.chkInUse.Location = new System.Drawing.Point(4, 4);
            this.chkInUse.Name = "chkInUse";
            this.chkInUse.Size = new System.Drawing.Size(15, 14);
            this.chkInUse.TabIndex = 3;
            this.chkInUse.UseVisualStyleBackColor = true;
            this.chkInUse.CheckedChanged += new System.EventHandler(this.chkInUse_CheckedChanged);
            // 
            // UcModemDialogItem
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.chkInUse);
            this.Controls.Add(this.txtReceive);
            this.Controls.Add(this.txtSend);
            this.Controls.Add(this.cboCommandType);
            this.Name = "UcModemDialogItem";
            this.Size = new System.Drawing.Size(588, 24);
            this.Load += new System.EventHandler(this.UcModemDialogItem_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion
    }
}
