namespace SelriZo
{
    partial class UserUtilsForm
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.cboGroup4 = new System.Windows.Forms.ComboBox();
            this.cboGroup3 = new System.Windows.Forms.ComboBox();
            this.cboGroup2 = new System.Windows.Forms.ComboBox();
            this.lblGroups = new System.Windows.Forms.Label();
            this.cboGroup1 = new System.Windows.Forms.ComboBox();
            this.cboTimeSchedule = new System.Windows.Forms.ComboBox();
            this.lblTimeSchedule = new System.Windows.Forms.Label();
            this.grpTransmitters = new System.Windows.Forms.GroupBox();
            this.chkIncludeWiegand = new System.Windows.Forms.CheckBox();
            this.lblType = new System.Windows.Forms.Label();
            this.cboType = new System.Windows.Forms.ComboBox();
            this.label8 = new System.Windows.Forms.Label();
            this.label7 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.txtTransmittersEndCodePrefix = new System.Windows.Forms.MaskedTextBox();
            this.txtTransmittersEndCodeSuffix = new System.Windows.Forms.MaskedTextBox();
            this.uctb4 = new SelriZo.UcTransmitterButton();
            this.txtTransmittersStartCodePrefix = new System.Windows.Forms.MaskedTextBox();
            this.txtTransmittersStartCodeSuffix = new System.Windows.Forms.MaskedTextBox();
            this.uctb3 = new SelriZo.UcTransmitterButton();
            this.uctb2 = new SelriZo.UcTransmitterButton();
            this.uctb1 = new SelriZo.UcTransmitterButton();
            this.lblWiegandFormat = new System.Windows.Forms.Label();
            this.grpCommondata = new System.Windows.Forms.GroupBox();
            this.grpWiegands = new System.Windows.Forms.GroupBox();
            this.label5 = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.ucWiegandStartCode = new SelriZo.UcWiegandCard();
            this.ucWiegandEndCode = new SelriZo.UcWiegandCard();
            this.pnlCommands = new System.Windows.Forms.Panel();
            this.btnAddTransmitters = new System.Windows.Forms.Button();
            this.btnAddWiegands = new System.Windows.Forms.Button();
            this.grpCurrentActivity = new System.Windows.Forms.GroupBox();
            this.btnAbort = new System.Windows.Forms.Button();
            this.lblActivity = new System.Windows.Forms.Label();
            this.pbActivity = new System.Windows.Forms.ProgressBar();
            this.grpTransmitters.SuspendLayout();
            this.grpCommondata.SuspendLayout();
            this.grpWiegands.SuspendLayout();
            this.pnlCommands.SuspendLayout();
            this.grpCurrentActivity.SuspendLayout();
            this.SuspendLayout();
            // 
            // cboGroup4
            // 
            this.cboGroup4.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboGroup4.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cboGroup4.FormattingEnabled = true;
            this.cboGroup4.Location = new System.Drawing.Point(254, 28);
            this.cboGroup4.Name = "cboGroup4";
            this.cboGroup4.Size = new System.Drawing.Size(50, 21);
            this.cboGroup4.TabIndex = 3;
            this.cboGroup4.SelectedValueChanged += new System.EventHandler(this.AvailableGroupsChanged);
            // 
            // cboGroup3
            // 
            this.cboGroup3.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboGroup3.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cboGroup3.FormattingEnabled = true;
            this.cboGroup3.Location = new System.Drawing.Point(195, 28);
            this.cboGroup3.Name = "cboGroup3";
            this.cboGroup3.Size = new System.Drawing.Size(50, 21);
            this.cboGroup3.TabIndex = 2;
            this.cboGroup3.SelectedValueChanged += new System.EventHandler(this.AvailableGroupsChanged);
            // 
            // cboGroup2
            // 
            this.cboGroup2.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboGroup2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cboGroup2.FormattingEnabled = true;
            this.cboGroup2.Location = new System.Drawing.Point(139, 28);
            this.cboGroup2.Name = "cboGroup2";
            this.cboGroup2.Size = new System.Drawing.Size(50, 21);
            this.cboGroup2.TabIndex = 1;
            this.cboGroup2.SelectedValueChanged += new System.EventHandler(this.AvailableGroupsChanged);
            // 
            // lblGroups
            // 
            this.lblGroups.Location = new System.Drawing.Point(20, 31);
            this.lblGroups.Name = "lblGroups";
            this.lblGroups.Size = new System.Drawing.Size(57, 13);
            this.lblGroups.TabIndex = 0;
            this.lblGroups.Text = "@Groups:";
            // 
            // cboGroup1
            // 
            this.cboGroup1.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboGroup1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cboGroup1.FormattingEnabled = true;
            this.cboGroup1.Location = new System.Drawing.Point(83, 28);
            this.cboGroup1.Name = "cboGroup1";
            this.cboGroup1.Size = new System.Drawing.Size(50, 21);
            this.cboGroup1.TabIndex = 78;
            this.cboGroup1.SelectedValueChanged += new System.EventHandler(this.AvailableGroupsChanged);
            // 
            // cboTimeSchedule
            // 
            this.cboTimeSchedule.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboTimeSchedule.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cboTimeSchedule.FormattingEnabled = true;
            this.cboTimeSchedule.Items.AddRange(new object[] {
            "0",
            "1",
            "2",
            "3",
            "4",
            "5",
            "6",
            "7",
            "8",
            "9"});
            this.cboTimeSchedule.Location = new System.Drawing.Point(502, 28);
            this.cboTimeSchedule.Name = "cboTimeSchedule";
            this.cboTimeSchedule.Size = new System.Drawing.Size(37, 21);
            this.cboTimeSchedule.TabIndex = 4;
            // 
            // lblTimeSchedule
            // 
            this.lblTimeSchedule.Location = new System.Drawing.Point(395, 31);
            this.lblTimeSchedule.Name = "lblTimeSchedule";
            this.lblTimeSchedule.Size = new System.Drawing.Size(92, 14);
            this.lblTimeSchedule.TabIndex = 83;
            this.lblTimeSchedule.Text = "@Time Schedule:";
            // 
            // grpTransmitters
            // 
            this.grpTransmitters.Controls.Add(this.chkIncludeWiegand);
            this.grpTransmitters.Controls.Add(this.lblType);
            this.grpTransmitters.Controls.Add(this.cboType);
            this.grpTransmitters.Controls.Add(this.label8);
            this.grpTransmitters.Controls.Add(this.label7);
            this.grpTransmitters.Controls.Add(this.label1);
            this.grpTransmitters.Controls.Add(this.label4);
            this.grpTransmitters.Controls.Add(this.txtTransmittersEndCodePrefix);
            this.grpTransmitters.Controls.Add(this.txtTransmittersEndCodeSuffix);
            this.grpTransmitters.Controls.Add(this.uctb4);
            this.grpTransmitters.Controls.Add(this.txtTransmittersStartCodePrefix);
            this.grpTransmitters.Controls.Add(this.txtTransmittersStartCodeSuffix);
            this.grpTransmitters.Controls.Add(this.uctb3);
            this.grpTransmitters.Controls.Add(this.uctb2);
            this.grpTransmitters.Controls.Add(this.uctb1);
            this.grpTransmitters.Location = new System.Drawing.Point(12, 99);
            this.grpTransmitters.Name = "grpTransmitters";
            this.grpTransmitters.Size = new System.Drawing.Size(583, 199);
            this.grpTransmitters.TabIndex = 1;
            this.grpTransmitters.TabStop = false;
            this.grpTransmitters.Text = "@Add transmitters batch";
            // 
            // chkIncludeWiegand
            // 
            this.chkIncludeWiegand.AutoSize = true;
            this.chkIncludeWiegand.Location = new System.Drawing.Point(385, 158);
            this.chkIncludeWiegand.Name = "chkIncludeWiegand";
            this.chkIncludeWiegand.Size = new System.Drawing.Size(142, 17);
            this.chkIncludeWiegand.TabIndex = 97;
            this.chkIncludeWiegand.Text = "@Include Wiegand card";
            this.chkIncludeWiegand.UseVisualStyleBackColor = true;
            this.chkIncludeWiegand.CheckedChanged += new System.EventHandler(this.chkIncludeWiegand_CheckedChanged);
            // 
            // lblType
            // 
            this.lblType.Location = new System.Drawing.Point(380, 105);
            this.lblType.Name = "lblType";
            this.lblType.Size = new System.Drawing.Size(49, 20);
            this.lblType.TabIndex = 96;
            this.lblType.Text = "@Type:";
            this.lblType.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // cboType
            // 
            this.cboType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboType.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cboType.ForeColor = System.Drawing.SystemColors.ControlText;
            this.cboType.FormattingEnabled = true;
            this.cboType.Location = new System.Drawing.Point(466, 106);
            this.cboType.Name = "cboType";
            this.cboType.Size = new System.Drawing.Size(73, 21);
            this.cboType.TabIndex = 8;
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Location = new System.Drawing.Point(493, 73);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(10, 13);
            this.label8.TabIndex = 94;
            this.label8.Text = "-";
            this.label8.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(493, 38);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(10, 13);
            this.label7.TabIndex = 5;
            this.label7.Text = "-";
            this.label7.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(380, 69);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(80, 20);
            this.label1.TabIndex = 92;
            this.label1.Text = "@End code:";
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label4
            // 
            this.label4.Location = new System.Drawing.Point(380, 34);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(80, 20);
            this.label4.TabIndex = 91;
            this.label4.Text = "@Start code:";
            this.label4.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // txtTransmittersEndCodePrefix
            // 
            this.txtTransmittersEndCodePrefix.ForeColor = System.Drawing.SystemColors.ControlText;
            this.txtTransmittersEndCodePrefix.Location = new System.Drawing.Point(466, 69);
            this.txtTransmittersEndCodePrefix.Mask = "000";
            this.txtTransmittersEndCodePrefix.Name = "txtTransmittersEndCodePrefix";
            this.txtTransmittersEndCodePrefix.Size = new System.Drawing.Size(25, 20);
            this.txtTransmittersEndCodePrefix.TabIndex = 6;
            this.txtTransmittersEndCodePrefix.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.txtTransmittersEndCodePrefix.TextChanged += new System.EventHandler(this.txtTransmittersEndCodePrefix_TextChanged);
            // 
            // txtTransmittersEndCodeSuffix
            // 
            this.txtTransmittersEndCodeSuffix.ForeColor = System.Drawing.SystemColors.ControlText;
            this.txtTransmittersEndCodeSuffix.Location = new System.Drawing.Point(505, 69);
            this.txtTransmittersEndCodeSuffix.Mask = "00000";
            this.txtTransmittersEndCodeSuffix.Name = "txtTransmittersEndCodeSuffix";
            this.txtTransmittersEndCodeSuffix.Size = new System.Drawing.Size(36, 20);
            this.txtTransmittersEndCodeSuffix.TabIndex = 7;
            this.txtTransmittersEndCodeSuffix.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.txtTransmittersEndCodeSuffix.TextChanged += new System.EventHandler(this.txtTransmittersCodeSuffix_TextChanged);
            // 
            // uctb4
            // 
            this.uctb4.Location = new System.Drawing.Point(186, 110);
            this.uctb4.Name = "uctb4";
            this.uctb4.Size = new System.Drawing.Size(169, 82);
            this.uctb4.TabIndex = 3;
            // 
            // txtTransmittersStartCodePrefix
            // 
            this.txtTransmittersStartCodePrefix.ForeColor = System.Drawing.SystemColors.ControlText;
            this.txtTransmittersStartCodePrefix.Location = new System.Drawing.Point(466, 34);
            this.txtTransmittersStartCodePrefix.Mask = "000";
            this.txtTransmittersStartCodePrefix.Name = "txtTransmittersStartCodePrefix";
            this.txtTransmittersStartCodePrefix.Size = new System.Drawing.Size(25, 20);
            this.txtTransmittersStartCodePrefix.TabIndex = 4;
            this.txtTransmittersStartCodePrefix.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.txtTransmittersStartCodePrefix.TextChanged += new System.EventHandler(this.txtTransmittersStartCodePrefix_TextChanged);
            // 
            // txtTransmittersStartCodeSuffix
            // 
            this.txtTransmittersStartCodeSuffix.ForeColor = System.Drawing.SystemColors.ControlText;
            this.txtTransmittersStartCodeSuffix.Location = new System.Drawing.Point(505, 34);
            this.txtTransmittersStartCodeSuffix.Mask = "00000";
            this.txtTransmittersStartCodeSuffix.Name = "txtTransmittersStartCodeSuffix";
            this.txtTransmittersStartCodeSuffix.Size = new System.Drawing.Size(36, 20);
            this.txtTransmittersStartCodeSuffix.TabIndex = 5;
            this.txtTransmittersStartCodeSuffix.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.txtTransmittersStartCodeSuffix.TextChanged += new System.EventHandler(this.txtTransmittersCodeSuffix_TextChanged);
            // 
            // uctb3
            // 
            this.uctb3.Location = new System.Drawing.Point(11, 110);
            this.uctb3.Name = "uctb3";
            this.uctb3.Size = new System.Drawing.Size(169, 82);
            this.uctb3.TabIndex = 2;
            // 
            // uctb2
            // 
            this.uctb2.Location = new System.Drawing.Point(186, 22);
            this.uctb2.Name = "uctb2";
            this.uctb2.Size = new System.Drawing.Size(169, 82);
            this.uctb2.TabIndex = 1;
            // 
            // uctb1
            // 
            this.uctb1.Location = new System.Drawing.Point(11, 22);
            this.uctb1.Name = "uctb1";
            this.uctb1.Size = new System.Drawing.Size(169, 82);
            this.uctb1.TabIndex = 0;
            // 
            // lblWiegandFormat
            // 
            this.lblWiegandFormat.Location = new System.Drawing.Point(87, 29);
            this.lblWiegandFormat.Name = "lblWiegandFormat";
            this.lblWiegandFormat.Size = new System.Drawing.Size(77, 13);
            this.lblWiegandFormat.TabIndex = 89;
            this.lblWiegandFormat.Text = "@DEC [8]";
            // 
            // grpCommondata
            // 
            this.grpCommondata.Controls.Add(this.lblGroups);
            this.grpCommondata.Controls.Add(this.cboGroup1);
            this.grpCommondata.Controls.Add(this.cboGroup2);
            this.grpCommondata.Controls.Add(this.cboGroup3);
            this.grpCommondata.Controls.Add(this.cboGroup4);
            this.grpCommondata.Controls.Add(this.cboTimeSchedule);
            this.grpCommondata.Controls.Add(this.lblTimeSchedule);
            this.grpCommondata.Location = new System.Drawing.Point(12, 12);
            this.grpCommondata.Name = "grpCommondata";
            this.grpCommondata.Size = new System.Drawing.Size(583, 81);
            this.grpCommondata.TabIndex = 0;
            this.grpCommondata.TabStop = false;
            this.grpCommondata.Text = "@Common data";
            // 
            // grpWiegands
            // 
            this.grpWiegands.Controls.Add(this.label5);
            this.grpWiegands.Controls.Add(this.label6);
            this.grpWiegands.Controls.Add(this.ucWiegandStartCode);
            this.grpWiegands.Controls.Add(this.ucWiegandEndCode);
            this.grpWiegands.Controls.Add(this.lblWiegandFormat);
            this.grpWiegands.Location = new System.Drawing.Point(12, 313);
            this.grpWiegands.Name = "grpWiegands";
            this.grpWiegands.Size = new System.Drawing.Size(583, 128);
            this.grpWiegands.TabIndex = 2;
            this.grpWiegands.TabStop = false;
            this.grpWiegands.Text = "@Add wiegands batch";
            // 
            // label5
            // 
            this.label5.Location = new System.Drawing.Point(8, 87);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(80, 20);
            this.label5.TabIndex = 94;
            this.label5.Text = "@End code:";
            this.label5.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label6
            // 
            this.label6.Location = new System.Drawing.Point(8, 49);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(80, 20);
            this.label6.TabIndex = 93;
            this.label6.Text = "@Start code:";
            this.label6.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // ucWiegandStartCode
            // 
            this.ucWiegandStartCode.Code = "";
            this.ucWiegandStartCode.CodeShowFormat = SelriZo.Common.WiegandCodeFormat.Notation;
            this.ucWiegandStartCode.Location = new System.Drawing.Point(86, 41);
            this.ucWiegandStartCode.Name = "ucWiegandStartCode";
            this.ucWiegandStartCode.Size = new System.Drawing.Size(491, 38);
            this.ucWiegandStartCode.TabIndex = 0;
            // 
            // ucWiegandEndCode
            // 
            this.ucWiegandEndCode.Code = "";
            this.ucWiegandEndCode.CodeShowFormat = SelriZo.Common.WiegandCodeFormat.Notation;
            this.ucWiegandEndCode.Location = new System.Drawing.Point(86, 79);
            this.ucWiegandEndCode.Name = "ucWiegandEndCode";
            this.ucWiegandEndCode.Size = new System.Drawing.Size(491, 38);
            this.ucWiegandEndCode.TabIndex = 1;
            // 
            // pnlCommands
            // 
            this.pnlCommands.BackColor = System.Drawing.Color.LightSlateGray;
            this.pnlCommands.Controls.Add(this.btnAddTransmitters);
            this.pnlCommands.Controls.Add(this.btnAddWiegands);
            this.pnlCommands.Dock = System.Windows.Forms.DockStyle.Right;
            this.pnlCommands.Location = new System.Drawing.Point(601, 0);
            this.pnlCommands.Name = "pnlCommands";
            this.pnlCommands.Size = new System.Drawing.Size(100, 511);
            this.pnlCommands.TabIndex = 4;
            // 
            // btnAddTransmitters
            // 
            this.btnAddTransmitters.Location = new System.Drawing.Point(13, 177);
            this.btnAddTransmitters.Name = "btnAddTransmitters";
            this.btnAddTransmitters.Size = new System.Drawing.Size(75, 40);
            this.btnAddTransmitters.TabIndex = 0;
            this.btnAddTransmitters.Text = "@Add transmitters";
            this.btnAddTransmitters.UseVisualStyleBackColor = true;
            this.btnAddTransmitters.Click += new System.EventHandler(this.btnAddTransmitters_Click);
            // 
            // btnAddWiegands
            // 
            this.btnAddWiegands.Location = new System.Drawing.Point(13, 357);
            this.btnAddWiegands.Name = "btnAddWiegands";
            this.btnAddWiegands.Size = new System.Drawing.Size(75, 40);
            this.btnAddWiegands.TabIndex = 1;
            this.btnAddWiegands.Text = "@Add wiegands";
            this.btnAddWiegands.UseVisualStyleBackColor = true;
            this.btnAddWiegands.Click += new System.EventHandler(this.btnAddWiegands_Click);
            // 
            // grpCurrentActivity
            // 
            this.grpCurrentActivity.Controls.Add(this.btnAbort);
            this.grpCurrentActivity.Controls.Add(this.lblActivity);
            this.grpCurrentActivity.Controls.Add(this.pbActivity);
            this.grpCurrentActivity.Location = new System.Drawing.Point(12, 447);
            this.grpCurrentActivity.Name = "grpCurrentActivity";
            this.grpCurrentActivity.Size = new System.Drawing.Size(471, 45);
            this.grpCurrentActivity.TabIndex = 3;
            this.grpCurrentActivity.TabStop = false;
            this.grpCurrentActivity.Text = "@Current activity progress";
            this.grpCurrentActivity.Visible = false;
            // 
            // btnAbort
            // 
            this.btnAbort.Location = new System.Drawing.Point(383, 15);
            this.btnAbort.Name = "btnAbort";
            this.btnAbort.Size = new System.Drawing.Size(75, 23);
            this.btnAbort.TabIndex = 2;
            this.btnAbort.Text = "@Abort";
            this.btnAbort.UseVisualStyleBackColor = true;
            this.btnAbort.Click += new System.EventHandler(this.btnAbort_Click);
            // 
            // lblActivity
            // 
            this.lblActivity.Location = new System.Drawing.Point(331, 20);
            this.lblActivity.Name = "lblActivity";
            this.lblActivity.Size = new System.Drawing.Size(134, 20);
            this.lblActivity.TabIndex = 1;
            this.lblActivity.Text = "current";
            // 
            // pbActivity
            // 
            this.pbActivity.Location = new System.Drawing.Point(17, 22);
            this.pbActivity.Name = "pbActivity";
            this.pbActivity.Size = new System.Drawing.Size(305, 10);
            this.pbActivity.TabIndex = 0;
            // 
            // UserUtilsForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(701, 511);
            this.Controls.Add(this.grpCurrentActivity);
            this.Controls.Add(this.pnlCommands);
            this.Controls.Add(this.grpWiegands);
            this.Controls.Add(this.grpCommondata);
            this.Controls.Add(this.grpTransmitters);
            this.Name = "UserUtilsForm";
            this.Text = "UserUtilsForm";
            this.Load += new System.EventHandler(this.UserUtilsForm_Load);
            this.grpTransmitters.ResumeLayout(false);
            this.grpTransmitters.PerformLayout();
            this.grpCommondata.ResumeLayout(false);
            this.grpWiegands.ResumeLayout(false);
            this.pnlCommands.ResumeLayout(false);
            this.grpCurrentActivity.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion
        internal System.Windows.Forms.ComboBox cboGroup4;
        internal System.Windows.Forms.ComboBox cboGroup3;
        internal System.Windows.Forms.ComboBox cboGroup2;
        internal System.Windows.Forms.Label lblGroups;
        internal System.Windows.Forms.ComboBox cboGroup1;
        internal System.Windows.Forms.ComboBox cboTimeSchedule;
        internal System.Windows.Forms.Label lblTimeSchedule;
        private System.Windows.Forms.GroupBox grpTransmitters;
        private UcTransmitterButton uctb4;
        private UcTransmitterButton uctb3;
        private UcTransmitterButton uctb2;
        private UcTransmitterButton uctb1;
        internal System.Windows.Forms.Label lblWiegandFormat;
        private UcWiegandCard ucWiegandEndCode;
        private UcWiegandCard ucWiegandStartCode;
        internal System.Windows.Forms.MaskedTextBox txtTransmittersStartCodeSuffix;
        internal System.Windows.Forms.MaskedTextBox txtTransmittersEndCodeSuffix;
        internal System.Windows.Forms.Label label1;
        internal System.Windows.Forms.Label label4;
        private System.Windows.Forms.GroupBox grpCommondata;
        private System.Windows.Forms.GroupBox grpWiegands;
        internal System.Windows.Forms.Label label5;
        internal System.Windows.Forms.Label label6;
        private System.Windows.Forms.Panel pnlCommands;
        internal System.Windows.Forms.Button btnAddTransmitters;
        internal System.Windows.Forms.Button btnAddWiegands;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.Label label7;
        internal System.Windows.Forms.MaskedTextBox txtTransmittersEndCodePrefix;
        internal System.Windows.Forms.MaskedTextBox txtTransmittersStartCodePrefix;
        private System.Windows.Forms.GroupBox grpCurrentActivity;
        private System.Windows.Forms.Label lblActivity;
        private System.Windows.Forms.ProgressBar pbActivity;
        private System.Windows.Forms.Button btnAbort;
        internal System.Windows.Forms.Label lblType;
        internal System.Windows.Forms.ComboBox cboType;
        private System.Windows.Forms.CheckBox chkIncludeWiegand;
    }
}
