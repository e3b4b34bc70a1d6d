namespace SelriZo.USER_CONTROLS
{
    partial class UcControllerModem
    {
        private System.ComponentModel.IContainer components = null;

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
            this.lblName = new System.Windows.Forms.Label();
            this.txtName = new System.Windows.Forms.TextBox();
            this.lblPort = new System.Windows.Forms.Label();
            this.cboPort = new System.Windows.Forms.ComboBox();
            this.grpDialog = new System.Windows.Forms.GroupBox();
            this.lblCommandType = new System.Windows.Forms.Label();
            this.lblSend = new System.Windows.Forms.Label();
            this.lblAnswer = new System.Windows.Forms.Label();
            this.ucItem1 = new SelriZo.USER_CONTROLS.UcModemDialogItem();
            this.ucItem2 = new SelriZo.USER_CONTROLS.UcModemDialogItem();
            this.ucItem3 = new SelriZo.USER_CONTROLS.UcModemDialogItem();
            this.ucItem4 = new SelriZo.USER_CONTROLS.UcModemDialogItem();
            this.ucItem5 = new SelriZo.USER_CONTROLS.UcModemDialogItem();
            this.ucItem6 = new SelriZo.USER_CONTROLS.UcModemDialogItem();
            this.ucItem7 = new SelriZo.USER_CONTROLS.UcModemDialogItem();
            this.ucItem8 = new SelriZo.USER_CONTROLS.UcModemDialogItem();
            this.grpDialog.SuspendLayout();
            this.SuspendLayout();
            // 
            // lblName
            // 
            this.lblName.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lblName.Location = new System.Drawing.Point(8, 10);
            this.lblName.Name = "lblName";
            this.lblName.Size = new System.Drawing.Size(105, 20);
            this.lblName.Text = "@Modem name:";
            // 
            // txtName
            // 
            this.txtName.Location = new System.Drawing.Point(115, 10);
            this.txtName.Name = "txtName";
            this.txtName.Size = new System.Drawing.Size(250, 20);
            this.txtName.TabIndex = 0;
            // 
            // lblPort
            // 
            this.lblPort.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lblPort.Location = new System.Drawing.Point(8, 36);
            this.lblPort.Name = "lblPort";
            this.lblPort.Size = new System.Drawing.Size(105, 20);
            this.lblPort.Text = "@Port:";
            // 
            // cboPort
            // 
            this.cboPort.FormattingEnabled = true;
            this.cboPort.Location = new System.Drawing.Point(115, 36);
            this.cboPort.Name = "cboPort";
            this.cboPort.Size = new System.Drawing.Size(150, 21);
            this.cboPort.TabIndex = 1;
            // 
            // grpDialog
            // 
            this.grpDialog.Controls.Add(this.lblCommandType);
            this.grpDialog.Controls.Add(this.lblSend);
            this.grpDialog.Controls.Add(this.lblAnswer);
            this.grpDialog.Controls.Add(this.ucItem1);
            this.grpDialog.Controls.Add(this.ucItem2);
            this.grpDialog.Controls.Add(this.ucItem3);
            this.grpDialog.Controls.Add(this.ucItem4);
            this.grpDialog.Controls.Add(this.ucItem5);
            this.grpDialog.Controls.Add(this.ucItem6);
            this.grpDialog.Controls.Add(this.ucItem7);
            this.grpDialog.Controls.Add(this.ucItem8);
            this.grpDialog.Location = new System.Drawing.Point(3, 64);
            this.grpDialog.Name = "grpDialog";
            this.grpDialog.Size = new System.Drawing.Size(595, 252);
            this.grpDialog.TabIndex = 2;
            this.grpDialog.TabStop = false;
            this.grpDialog.Text = "@Modem script";
            // 
            // lblCommandType
            // 
            this.lblCommandType.Location = new System.Drawing.Point(36, 18);
            this.lblCommandType.Name = "lblCommandType";
            this.lblCommandType.Size = new System.Drawing.Size(120, 18);
            this.lblCommandType.Text = "@Command type";
            // 
            // lblSend
            // 
            this.lblSend.Location = new System.Drawing.Point(162, 18);
            this.lblSend.Name = "lblSend";
            this.lblSend.Size = new System.Drawing.Size(200, 18);
            this.lblSend.Text = "@Send";
            // 
            // lblAnswer
            // 
            this.lblAnswer.Location = new System.Drawing.Point(368, 18);
            this.lblAnswer.Name = "lblAnswer";
            this.lblAnswer.Size = new System.Drawing.Size(200, 18);
            this.lblAnswer.Text = "@Expected answer";
            // 
            // ucItem1
            // 
            this.ucItem1.Location = new System.Drawing.Point(3, 38);
            this.ucItem1.Name = "ucItem1";
            this.ucItem1.Size = new System.Drawing.Size(588, 24);
            this.ucItem1.TabIndex = 0;
            // 
            // ucItem2
            // 
            this.ucItem2.Location = new System.Drawing.Point(3, 64);
            this.ucItem2.Name = "ucItem2";
            this.ucItem2.Size = new System.Drawing.Size(588, 24);
            this.ucItem2.TabIndex = 1;
            // 
            // ucItem3
            // 
            this.ucItem3.Location = new System.Drawing.Point(3, 90);
            this.ucItem3.Name = "ucItem3";
            this.ucItem3.Size = new System.Drawing.Size(588, 24);
            this.ucItem3.TabIndex = 2;
            // 
            // ucItem4
            // 
            this.ucItem4.Location = new System.Drawing.Point(3, 116);
            this.ucItem4.Name = "ucItem4";
            this.ucItem4.Size = new System.Drawing.Size(588, 24);
            this.ucItem4.TabIndex = 3;
            // 
            // ucItem5
            // 
            this.ucItem5.Location = new System.Drawing.Point(3, 142);
            this.ucItem5.Name = "ucItem5";
            this.ucItem5.Size = new System.Drawing.Size(588, 24);
            this.ucItem5.TabIndex = 4;
            // 
            // ucItem6
            // 
            this.ucItem6.Location = new System.Drawing.Point(3, 168);
            this.ucItem6.Name = "ucItem6";
            this.ucItem6.Size = new System.Drawing.Size(588, 24);
            this.ucItem6.TabIndex = 5;
            // 
            // ucItem7
            // 
            this.ucItem7.Location = new System.Drawing.Point(3, 194);
            this.ucItem7.Name = "ucItem7";
            this.ucItem7.Size = new System.Drawing.Size(588, 24);
            this.ucItem7.TabIndex = 6;
            // 
            // ucItem8
            // 
            this.ucItem8.Location = new System.Drawing.Point(3, 220);
            this.ucItem8.Name = "ucItem8";
            this.ucItem8.Size = new System.Drawing.Size(588, 24);
            this.ucItem8.TabIndex = 7;
            // 
            // UcControllerModem
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.grpDialog);
            this.Controls.Add(this.cboPort);
            this.Controls.Add(this.lblPort);
            this.Controls.Add(this.txtName);
            this.Controls.Add(this.lblName);
            this.Name = "UcControllerModem";
            this.Size = new System.Drawing.Size(601, 371);
            this.grpDialog.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Label lblName;
        private System.Windows.Forms.TextBox txtName;
        private System.Windows.Forms.Label lblPort;
        private System.Windows.Forms.ComboBox cboPort;
        private System.Windows.Forms.GroupBox grpDialog;
        private System.Windows.Forms.Label lblCommandType;
        private System.Windows.Forms.Label lblSend;
        private System.Windows.Forms.Label lblAnswer;
        private SelriZo.USER_CONTROLS.UcModemDialogItem ucItem1;
        private SelriZo.USER_CONTROLS.UcModemDialogItem ucItem2;
        private SelriZo.USER_CONTROLS.UcModemDialogItem ucItem3;
        private SelriZo.USER_CONTROLS.UcModemDialogItem ucItem4;
        private SelriZo.USER_CONTROLS.UcModemDialogItem ucItem5;
        private SelriZo.USER_CONTROLS.UcModemDialogItem ucItem6;
        private SelriZo.USER_CONTROLS.UcModemDialogItem ucItem7;
        private SelriZo.USER_CONTROLS.UcModemDialogItem ucItem8;
    }
}
