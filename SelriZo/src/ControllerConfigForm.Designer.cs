namespace SelriZo
{
    partial class ControllerConfigForm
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
            this.lblDescription = new System.Windows.Forms.Label();
            this.txtDescription = new System.Windows.Forms.TextBox();
            this.lblLocation = new System.Windows.Forms.Label();
            this.txtLocation = new System.Windows.Forms.TextBox();
            this.lblAddress = new System.Windows.Forms.Label();
            this.txtAddress = new System.Windows.Forms.TextBox();
            this.lblGroup = new System.Windows.Forms.Label();
            this.txtGroup = new System.Windows.Forms.TextBox();
            this.lblPassword = new System.Windows.Forms.Label();
            this.txtPassword = new System.Windows.Forms.TextBox();
            this.lblPassCode = new System.Windows.Forms.Label();
            this.txtPassCode = new System.Windows.Forms.TextBox();
            this.grpMainData = new System.Windows.Forms.GroupBox();
            this.lblControllerType = new System.Windows.Forms.Label();
            this.cboControllerType = new System.Windows.Forms.ComboBox();
            this.lblMaster = new System.Windows.Forms.Label();
            this.cboMaster = new System.Windows.Forms.ComboBox();
            this.lblCommunicationType = new System.Windows.Forms.Label();
            this.cboCommunicationType = new System.Windows.Forms.ComboBox();
            this.lblPort = new System.Windows.Forms.Label();
            this.cboPort = new System.Windows.Forms.ComboBox();
            this.lblBaudRate = new System.Windows.Forms.Label();
            this.cboBaudRate = new System.Windows.Forms.ComboBox();
            this.lblIpAddress = new System.Windows.Forms.Label();
            this.txtIpAddress = new System.Windows.Forms.TextBox();
            this.lblTcpPort = new System.Windows.Forms.Label();
            this.txtTcpPort = new System.Windows.Forms.TextBox();
            this.lblModemName = new System.Windows.Forms.Label();
            this.cboModemName = new System.Windows.Forms.ComboBox();
            this.lblPhoneNumber = new System.Windows.Forms.Label();
            this.txtPhoneNumber = new System.Windows.Forms.TextBox();
            this.lblUsbMode = new System.Windows.Forms.Label();
            this.cboUsbMode = new System.Windows.Forms.ComboBox();
            this.grpConnection = new System.Windows.Forms.GroupBox();
            this.lblApb = new System.Windows.Forms.Label();
            this.cboApb = new System.Windows.Forms.ComboBox();
            this.chkBuzzer = new System.Windows.Forms.CheckBox();
            this.grpOperatingData = new System.Windows.Forms.GroupBox();
            this.lblRelayDescription = new System.Windows.Forms.Label();
            this.lblRelayMode = new System.Windows.Forms.Label();
            this.lblRelayTime = new System.Windows.Forms.Label();
            this.lblRelayReader = new System.Windows.Forms.Label();
            this.lblRelay1 = new System.Windows.Forms.Label();
            this.txtRelayDescription1 = new System.Windows.Forms.TextBox();
            this.cboRelayMode1 = new System.Windows.Forms.ComboBox();
            this.txtRelayTime1 = new System.Windows.Forms.TextBox();
            this.cboRelayReader1 = new System.Windows.Forms.ComboBox();
            this.lblRelay2 = new System.Windows.Forms.Label();
            this.txtRelayDescription2 = new System.Windows.Forms.TextBox();
            this.cboRelayMode2 = new System.Windows.Forms.ComboBox();
            this.txtRelayTime2 = new System.Windows.Forms.TextBox();
            this.cboRelayReader2 = new System.Windows.Forms.ComboBox();
            this.lblRelay3 = new System.Windows.Forms.Label();
            this.txtRelayDescription3 = new System.Windows.Forms.TextBox();
            this.cboRelayMode3 = new System.Windows.Forms.ComboBox();
            this.txtRelayTime3 = new System.Windows.Forms.TextBox();
            this.cboRelayReader3 = new System.Windows.Forms.ComboBox();
            this.lblRelay4 = new System.Windows.Forms.Label();
            this.txtRelayDescription4 = new System.Windows.Forms.TextBox();
            this.cboRelayMode4 = new System.Windows.Forms.ComboBox();
            this.txtRelayTime4 = new System.Windows.Forms.TextBox();
            this.cboRelayReader4 = new System.Windows.Forms.ComboBox();
            this.grpRelays = new System.Windows.Forms.GroupBox();
            this.pnlCommands = new System.Windows.Forms.Panel();
            this.btnSave = new System.Windows.Forms.Button();
            this.grpMainData.SuspendLayout();
            this.grpConnection.SuspendLayout();
            this.grpOperatingData.SuspendLayout();
            this.grpRelays.SuspendLayout();
            this.pnlCommands.SuspendLayout();
            this.SuspendLayout();
            // 
            // lblName
            // 
            this.lblName.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lblName.Location = new System.Drawing.Point(10, 22);
            this.lblName.Name = "lblName";
            this.lblName.Size = new System.Drawing.Size(105, 21);
            this.lblName.Text = "@Name:";
            // 
            // txtName
            // 
            this.txtName.MaxLength = 50;
            this.txtName.Location = new System.Drawing.Point(118, 22);
            this.txtName.Name = "txtName";
            this.txtName.Size = new System.Drawing.Size(155, 20);
            this.txtName.TabIndex = 0;
            // 
            // lblDescription
            // 
            this.lblDescription.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lblDescription.Location = new System.Drawing.Point(10, 48);
            this.lblDescription.Name = "lblDescription";
            this.lblDescription.Size = new System.Drawing.Size(105, 21);
            this.lblDescription.Text = "@Description:";
            // 
            // txtDescription
            // 
            this.txtDescription.Location = new System.Drawing.Point(118, 48);
            this.txtDescription.Name = "txtDescription";
            this.txtDescription.Size = new System.Drawing.Size(155, 20);
            this.txtDescription.TabIndex = 1;
            // 
            // lblLocation
            // 
            this.lblLocation.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lblLocation.Location = new System.Drawing.Point(10, 74);
            this.lblLocation.Name = "lblLocation";
            this.lblLocation.Size = new System.Drawing.Size(105, 21);
            this.lblLocation.Text = "@Location:";
            // 
            // txtLocation
            // 
            this.txtLocation.Location = new System.Drawing.Point(118, 74);
            this.txtLocation.Name = "txtLocation";
            this.txtLocation.Size = new System.Drawing.Size(155, 20);
            this.txtLocation.TabIndex = 2;
            // 
            // lblAddress
            // 
            this.lblAddress.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lblAddress.Location = new System.Drawing.Point(10, 100);
            this.lblAddress.Name = "lblAddress";
            this.lblAddress.Size = new System.Drawing.Size(105, 21);
            this.lblAddress.Text = "@Address:";
            // 
            // txtAddress
            // 
            this.txtAddress.Location = new System.Drawing.Point(118, 100);
            this.txtAddress.Name = "txtAddress";
            this.txtAddress.Size = new System.Drawing.Size(155, 20);
            this.txtAddress.TabIndex = 3;
            // 
            // lblGroup
            // 
            this.lblGroup.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lblGroup.Location = new System.Drawing.Point(10, 126);
            this.lblGroup.Name = "lblGroup";
            this.lblGroup.Size = new System.Drawing.Size(105, 21);
            this.lblGroup.Text = "@Group:";
            // 
            // txtGroup
            // 
            this.txtGroup.Location = new System.Drawing.Point(118, 126);
            this.txtGroup.Name = "txtGroup";
            this.txtGroup.Size = new System.Drawing.Size(155, 20);
            this.txtGroup.TabIndex = 4;
            // 
            // lblPassword
            // 
            this.lblPassword.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lblPassword.Location = new System.Drawing.Point(10, 152);
            this.lblPassword.Name = "lblPassword";
            this.lblPassword.Size = new System.Drawing.Size(105, 21);
            this.lblPassword.Text = "@Password:";
            // 
            // txtPassword
            // 
            this.txtPassword.MaxLength = 10;
            this.txtPassword.Location = new System.Drawing.Point(118, 152);
            this.txtPassword.Name = "txtPassword";
            this.txtPassword.Size = new System.Drawing.Size(155, 20);
            this.txtPassword.TabIndex = 5;
            // 
            // lblPassCode
            // 
            this.lblPassCode.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lblPassCode.Location = new System.Drawing.Point(10, 178);
            this.lblPassCode.Name = "lblPassCode";
            this.lblPassCode.Size = new System.Drawing.Size(105, 21);
            this.lblPassCode.Text = "@Pass code:";
            // 
            // txtPassCode
            // 
            this.txtPassCode.MaxLength = 5;
            this.txtPassCode.Location = new System.Drawing.Point(118, 178);
            this.txtPassCode.Name = "txtPassCode";
            this.txtPassCode.Size = new System.Drawing.Size(155, 20);
            this.txtPassCode.TabIndex = 6;
            // 
            // grpMainData
            // 
            this.grpMainData.Controls.Add(this.lblName);
            this.grpMainData.Controls.Add(this.txtName);
            this.grpMainData.Controls.Add(this.lblDescription);
            this.grpMainData.Controls.Add(this.txtDescription);
            this.grpMainData.Controls.Add(this.lblLocation);
            this.grpMainData.Controls.Add(this.txtLocation);
            this.grpMainData.Controls.Add(this.lblAddress);
            this.grpMainData.Controls.Add(this.txtAddress);
            this.grpMainData.Controls.Add(this.lblGroup);
            this.grpMainData.Controls.Add(this.txtGroup);
            this.grpMainData.Controls.Add(this.lblPassword);
            this.grpMainData.Controls.Add(this.txtPassword);
            this.grpMainData.Controls.Add(this.lblPassCode);
            this.grpMainData.Controls.Add(this.txtPassCode);
            this.grpMainData.Location = new System.Drawing.Point(12, 12);
            this.grpMainData.Name = "grpMainData";
            this.grpMainData.Size = new System.Drawing.Size(283, 212);
            this.grpMainData.TabIndex = 0;
            this.grpMainData.TabStop = false;
            this.grpMainData.Text = "@Main data";
            // 
            // lblControllerType
            // 
            this.lblControllerType.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lblControllerType.Location = new System.Drawing.Point(10, 22);
            this.lblControllerType.Name = "lblControllerType";
            this.lblControllerType.Size = new System.Drawing.Size(105, 21);
            this.lblControllerType.Text = "@Controller type:";
            // 
            // cboControllerType
            // 
            this.cboControllerType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboControllerType.FormattingEnabled = true;
            this.cboControllerType.SelectedIndexChanged += new System.EventHandler(this.cboType_SelectedIndexChanged);
            this.cboControllerType.Location = new System.Drawing.Point(118, 22);
            this.cboControllerType.Name = "cboControllerType";
            this.cboControllerType.Size = new System.Drawing.Size(170, 21);
            this.cboControllerType.TabIndex = 0;
            // 
            // lblMaster
            // 
            this.lblMaster.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lblMaster.Location = new System.Drawing.Point(10, 48);
            this.lblMaster.Name = "lblMaster";
            this.lblMaster.Size = new System.Drawing.Size(105, 21);
            this.lblMaster.Text = "@Master controller:";
            // 
            // cboMaster
            // 
            this.cboMaster.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboMaster.FormattingEnabled = true;
            this.cboMaster.Location = new System.Drawing.Point(118, 48);
            this.cboMaster.Name = "cboMaster";
            this.cboMaster.Size = new System.Drawing.Size(170, 21);
            this.cboMaster.TabIndex = 1;
            // 
            // lblCommunicationType
            // 
            this.lblCommunicationType.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lblCommunicationType.Location = new System.Drawing.Point(10, 74);
            this.lblCommunicationType.Name = "lblCommunicationType";
            this.lblCommunicationType.Size = new System.Drawing.Size(105, 21);
            this.lblCommunicationType.Text = "@Communication type:";
            // 
            // cboCommunicationType
            // 
            this.cboCommunicationType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboCommunicationType.FormattingEnabled = true;
            this.cboCommunicationType.SelectedIndexChanged += new System.EventHandler(this.cboType_SelectedIndexChanged);
            this.cboCommunicationType.Location = new System.Drawing.Point(118, 74);
            this.cboCommunicationType.Name = "cboCommunicationType";
            this.cboCommunicationType.Size = new System.Drawing.Size(170, 21);
            this.cboCommunicationType.TabIndex = 2;
            // 
            // lblPort
            // 
            this.lblPort.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lblPort.Location = new System.Drawing.Point(10, 100);
            this.lblPort.Name = "lblPort";
            this.lblPort.Size = new System.Drawing.Size(105, 21);
            this.lblPort.Text = "@Port:";
            // 
            // cboPort
            // 
            this.cboPort.FormattingEnabled = true;
            this.cboPort.Location = new System.Drawing.Point(118, 100);
            this.cboPort.Name = "cboPort";
            this.cboPort.Size = new System.Drawing.Size(170, 21);
            this.cboPort.TabIndex = 3;
            // 
            // lblBaudRate
            // 
            this.lblBaudRate.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lblBaudRate.Location = new System.Drawing.Point(10, 126);
            this.lblBaudRate.Name = "lblBaudRate";
            this.lblBaudRate.Size = new System.Drawing.Size(105, 21);
            this.lblBaudRate.Text = "@Baud rate:";
            // 
            // cboBaudRate
            // 
            this.cboBaudRate.FormattingEnabled = true;
            this.cboBaudRate.Items.AddRange(new object[] { "1200", "2400", "4800", "9600", "19200", "38400", "57600", "115200" });
            this.cboBaudRate.Location = new System.Drawing.Point(118, 126);
            this.cboBaudRate.Name = "cboBaudRate";
            this.cboBaudRate.Size = new System.Drawing.Size(170, 21);
            this.cboBaudRate.TabIndex = 4;
            // 
            // lblIpAddress
            // 
            this.lblIpAddress.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lblIpAddress.Location = new System.Drawing.Point(10, 152);
            this.lblIpAddress.Name = "lblIpAddress";
            this.lblIpAddress.Size = new System.Drawing.Size(105, 21);
            this.lblIpAddress.Text = "@IP address:";
            // 
            // txtIpAddress
            // 
            this.txtIpAddress.Location = new System.Drawing.Point(118, 152);
            this.txtIpAddress.Name = "txtIpAddress";
            this.txtIpAddress.Size = new System.Drawing.Size(170, 20);
            this.txtIpAddress.TabIndex = 5;
            // 
            // lblTcpPort
            // 
            this.lblTcpPort.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lblTcpPort.Location = new System.Drawing.Point(10, 178);
            this.lblTcpPort.Name = "lblTcpPort";
            this.lblTcpPort.Size = new System.Drawing.Size(105, 21);
            this.lblTcpPort.Text = "@TCP port:";
            // 
            // txtTcpPort
            // 
            this.txtTcpPort.Location = new System.Drawing.Point(118, 178);
            this.txtTcpPort.Name = "txtTcpPort";
            this.txtTcpPort.Size = new System.Drawing.Size(170, 20);
            this.txtTcpPort.TabIndex = 6;
            // 
            // lblModemName
            // 
            this.lblModemName.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lblModemName.Location = new System.Drawing.Point(10, 204);
            this.lblModemName.Name = "lblModemName";
            this.lblModemName.Size = new System.Drawing.Size(105, 21);
            this.lblModemName.Text = "@Modem name:";
            // 
            // cboModemName
            // 
            this.cboModemName.FormattingEnabled = true;
            this.cboModemName.Location = new System.Drawing.Point(118, 204);
            this.cboModemName.Name = "cboModemName";
            this.cboModemName.Size = new System.Drawing.Size(170, 21);
            this.cboModemName.TabIndex = 7;
            // 
            // lblPhoneNumber
            // 
            this.lblPhoneNumber.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lblPhoneNumber.Location = new System.Drawing.Point(10, 230);
            this.lblPhoneNumber.Name = "lblPhoneNumber";
            this.lblPhoneNumber.Size = new System.Drawing.Size(105, 21);
            this.lblPhoneNumber.Text = "@Phone number:";
            // 
            // txtPhoneNumber
            // 
            this.txtPhoneNumber.Location = new System.Drawing.Point(118, 230);
            this.txtPhoneNumber.Name = "txtPhoneNumber";
            this.txtPhoneNumber.Size = new System.Drawing.Size(170, 20);
            this.txtPhoneNumber.TabIndex = 8;
            // 
            // lblUsbMode
            // 
            this.lblUsbMode.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lblUsbMode.Location = new System.Drawing.Point(10, 256);
            this.lblUsbMode.Name = "lblUsbMode";
            this.lblUsbMode.Size = new System.Drawing.Size(105, 21);
            this.lblUsbMode.Text = "@USB mode:";
            // 
            // cboUsbMode
            // 
            this.cboUsbMode.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboUsbMode.FormattingEnabled = true;
            this.cboUsbMode.Location = new System.Drawing.Point(118, 256);
            this.cboUsbMode.Name = "cboUsbMode";
            this.cboUsbMode.Size = new System.Drawing.Size(170, 21);
            this.cboUsbMode.TabIndex = 9;
            // 
            // grpConnection
            // 
            this.grpConnection.Controls.Add(this.lblControllerType);
            this.grpConnection.Controls.Add(this.cboControllerType);
            this.grpConnection.Controls.Add(this.lblMaster);
            this.grpConnection.Controls.Add(this.cboMaster);
            this.grpConnection.Controls.Add(this.lblCommunicationType);
            this.grpConnection.Controls.Add(this.cboCommunicationType);
            this.grpConnection.Controls.Add(this.lblPort);
            this.grpConnection.Controls.Add(this.cboPort);
            this.grpConnection.Controls.Add(this.lblBaudRate);
            this.grpConnection.Controls.Add(this.cboBaudRate);
            this.grpConnection.Controls.Add(this.lblIpAddress);
            this.grpConnection.Controls.Add(this.txtIpAddress);
            this.grpConnection.Controls.Add(this.lblTcpPort);
            this.grpConnection.Controls.Add(this.txtTcpPort);
            this.grpConnection.Controls.Add(this.lblModemName);
            this.grpConnection.Controls.Add(this.cboModemName);
            this.grpConnection.Controls.Add(this.lblPhoneNumber);
            this.grpConnection.Controls.Add(this.txtPhoneNumber);
            this.grpConnection.Controls.Add(this.lblUsbMode);
            this.grpConnection.Controls.Add(this.cboUsbMode);
            this.grpConnection.Location = new System.Drawing.Point(301, 12);
            this.grpConnection.Name = "grpConnection";
            this.grpConnection.Size = new System.Drawing.Size(298, 290);
            this.grpConnection.TabIndex = 1;
            this.grpConnection.TabStop = false;
            this.grpConnection.Text = "@Connection data";
            // 
            // lblApb
            // 
            this.lblApb.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lblApb.Location = new System.Drawing.Point(10, 22);
            this.lblApb.Name = "lblApb";
            this.lblApb.Size = new System.Drawing.Size(105, 21);
            this.lblApb.Text = "@Anti-passback:";
            // 
            // cboApb
            // 
            this.cboApb.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboApb.FormattingEnabled = true;
            this.cboApb.Location = new System.Drawing.Point(118, 22);
            this.cboApb.Name = "cboApb";
            this.cboApb.Size = new System.Drawing.Size(155, 21);
            this.cboApb.TabIndex = 0;
            // 
            // chkBuzzer
            // 
            this.chkBuzzer.UseVisualStyleBackColor = true;
            this.chkBuzzer.Location = new System.Drawing.Point(10, 48);
            this.chkBuzzer.Name = "chkBuzzer";
            this.chkBuzzer.Size = new System.Drawing.Size(200, 22);
            this.chkBuzzer.TabIndex = 1;
            this.chkBuzzer.Text = "@Buzzer";
            // 
            // grpOperatingData
            // 
            this.grpOperatingData.Controls.Add(this.lblApb);
            this.grpOperatingData.Controls.Add(this.cboApb);
            this.grpOperatingData.Controls.Add(this.chkBuzzer);
            this.grpOperatingData.Location = new System.Drawing.Point(12, 230);
            this.grpOperatingData.Name = "grpOperatingData";
            this.grpOperatingData.Size = new System.Drawing.Size(283, 72);
            this.grpOperatingData.TabIndex = 2;
            this.grpOperatingData.TabStop = false;
            this.grpOperatingData.Text = "@Operating data";
            // 
            // lblRelayDescription
            // 
            this.lblRelayDescription.Location = new System.Drawing.Point(85, 16);
            this.lblRelayDescription.Name = "lblRelayDescription";
            this.lblRelayDescription.Size = new System.Drawing.Size(140, 18);
            this.lblRelayDescription.Text = "@Description";
            // 
            // lblRelayMode
            // 
            this.lblRelayMode.Location = new System.Drawing.Point(231, 16);
            this.lblRelayMode.Name = "lblRelayMode";
            this.lblRelayMode.Size = new System.Drawing.Size(110, 18);
            this.lblRelayMode.Text = "@Operation";
            // 
            // lblRelayTime
            // 
            this.lblRelayTime.Location = new System.Drawing.Point(347, 16);
            this.lblRelayTime.Name = "lblRelayTime";
            this.lblRelayTime.Size = new System.Drawing.Size(60, 18);
            this.lblRelayTime.Text = "@Time";
            // 
            // lblRelayReader
            // 
            this.lblRelayReader.Location = new System.Drawing.Point(413, 16);
            this.lblRelayReader.Name = "lblRelayReader";
            this.lblRelayReader.Size = new System.Drawing.Size(110, 18);
            this.lblRelayReader.Text = "@Reader";
            // 
            // lblRelay1
            // 
            this.lblRelay1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lblRelay1.Location = new System.Drawing.Point(10, 36);
            this.lblRelay1.Name = "lblRelay1";
            this.lblRelay1.Size = new System.Drawing.Size(70, 21);
            this.lblRelay1.Text = "@Relay 1";
            // 
            // txtRelayDescription1
            // 
            this.txtRelayDescription1.Location = new System.Drawing.Point(85, 36);
            this.txtRelayDescription1.Name = "txtRelayDescription1";
            this.txtRelayDescription1.Size = new System.Drawing.Size(140, 20);
            this.txtRelayDescription1.TabIndex = 0;
            // 
            // cboRelayMode1
            // 
            this.cboRelayMode1.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboRelayMode1.FormattingEnabled = true;
            this.cboRelayMode1.Location = new System.Drawing.Point(231, 36);
            this.cboRelayMode1.Name = "cboRelayMode1";
            this.cboRelayMode1.Size = new System.Drawing.Size(110, 21);
            this.cboRelayMode1.TabIndex = 1;
            // 
            // txtRelayTime1
            // 
            this.txtRelayTime1.Location = new System.Drawing.Point(347, 36);
            this.txtRelayTime1.Name = "txtRelayTime1";
            this.txtRelayTime1.Size = new System.Drawing.Size(60, 20);
            this.txtRelayTime1.TabIndex = 2;
            // 
            // cboRelayReader1
            // 
            this.cboRelayReader1.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboRelayReader1.FormattingEnabled = true;
            this.cboRelayReader1.Location = new System.Drawing.Point(413, 36);
            this.cboRelayReader1.Name = "cboRelayReader1";
            this.cboRelayReader1.Size = new System.Drawing.Size(110, 21);
            this.cboRelayReader1.TabIndex = 3;
            // 
            // lblRelay2
            // 
            this.lblRelay2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lblRelay2.Location = new System.Drawing.Point(10, 62);
            this.lblRelay2.Name = "lblRelay2";
            this.lblRelay2.Size = new System.Drawing.Size(70, 21);
            this.lblRelay2.Text = "@Relay 2";
            // 
            // txtRelayDescription2
            // 
            this.txtRelayDescription2.Location = new System.Drawing.Point(85, 62);
            this.txtRelayDescription2.Name = "txtRelayDescription2";
            this.txtRelayDescription2.Size = new System.Drawing.Size(140, 20);
            this.txtRelayDescription2.TabIndex = 4;
            // 
            // cboRelayMode2
            // 
            this.cboRelayMode2.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboRelayMode2.FormattingEnabled = true;
            this.cboRelayMode2.Location = new System.Drawing.Point(231, 62);
            this.cboRelayMode2.Name = "cboRelayMode2";
            this.cboRelayMode2.Size = new System.Drawing.Size(110, 21);
            this.cboRelayMode2.TabIndex = 5;
            // 
            // txtRelayTime2
            // 
            this.txtRelayTime2.Location = new System.Drawing.Point(347, 62);
            this.txtRelayTime2.Name = "txtRelayTime2";
            this.txtRelayTime2.Size = new System.Drawing.Size(60, 20);
            this.txtRelayTime2.TabIndex = 6;
            // 
            // cboRelayReader2
            // 
            this.cboRelayReader2.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboRelayReader2.FormattingEnabled = true;
            this.cboRelayReader2.Location = new System.Drawing.Point(413, 62);
            this.cboRelayReader2.Name = "cboRelayReader2";
            this.cboRelayReader2.Size = new System.Drawing.Size(110, 21);
            this.cboRelayReader2.TabIndex = 7;
            // 
            // lblRelay3
            // 
            this.lblRelay3.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lblRelay3.Location = new System.Drawing.Point(10, 88);
            this.lblRelay3.Name = "lblRelay3";
            this.lblRelay3.Size = new System.Drawing.Size(70, 21);
            this.lblRelay3.Text = "@Relay 3";
            // 
            // txtRelayDescription3
            // 
            this.txtRelayDescription3.Location = new System.Drawing.Point(85, 88);
            this.txtRelayDescription3.Name = "txtRelayDescription3";
            this.txtRelayDescription3.Size = new System.Drawing.Size(140, 20);
            this.txtRelayDescription3.TabIndex = 8;
            // 
            // cboRelayMode3
            // 
            this.cboRelayMode3.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboRelayMode3.FormattingEnabled = true;
            this.cboRelayMode3.Location = new System.Drawing.Point(231, 88);
            this.cboRelayMode3.Name = "cboRelayMode3";
            this.cboRelayMode3.Size = new System.Drawing.Size(110, 21);
            this.cboRelayMode3.TabIndex = 9;
            // 
            // txtRelayTime3
            // 
            this.txtRelayTime3.Location = new System.Drawing.Point(347, 88);
            this.txtRelayTime3.Name = "txtRelayTime3";
            this.txtRelayTime3.Size = new System.Drawing.Size(60, 20);
            this.txtRelayTime3.TabIndex = 10;
            // 
            // cboRelayReader3
            // 
            this.cboRelayReader3.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboRelayReader3.FormattingEnabled = true;
            this.cboRelayReader3.Location = new System.Drawing.Point(413, 88);
            this.cboRelayReader3.Name = "cboRelayReader3";
            this.cboRelayReader3.Size = new System.Drawing.Size(110, 21);
            this.cboRelayReader3.TabIndex = 11;
            // 
            // lblRelay4
            // 
            this.lblRelay4.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lblRelay4.Location = new System.Drawing.Point(10, 114);
            this.lblRelay4.Name = "lblRelay4";
            this.lblRelay4.Size = new System.Drawing.Size(70, 21);
            this.lblRelay4.Text = "@Relay 4";
            // 
            // txtRelayDescription4
            // 
            this.txtRelayDescription4.Location = new System.Drawing.Point(85, 114);
            this.txtRelayDescription4.Name = "txtRelayDescription4";
            this.txtRelayDescription4.Size = new System.Drawing.Size(140, 20);
            this.txtRelayDescription4.TabIndex = 12;
            // 
            // cboRelayMode4
            // 
            this.cboRelayMode4.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboRelayMode4.FormattingEnabled = true;
            this.cboRelayMode4.Location = new System.Drawing.Point(231, 114);
            this.cboRelayMode4.Name = "cboRelayMode4";
            this.cboRelayMode4.Size = new System.Drawing.Size(110, 21);
            this.cboRelayMode4.TabIndex = 13;
            // 
            // txtRelayTime4
            // 
            this.txtRelayTime4.Location = new System.Drawing.Point(347, 114);
            this.txtRelayTime4.Name = "txtRelayTime4";
            this.txtRelayTime4.Size = new System.Drawing.Size(60, 20);
            this.txtRelayTime4.TabIndex = 14;
            // 
            // cboRelayReader4
            // 
            this.cboRelayReader4.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboRelayReader4.FormattingEnabled = true;
            this.cboRelayReader4.Location = new System.Drawing.Point(413, 114);
            this.cboRelayReader4.Name = "cboRelayReader4";
            this.cboRelayReader4.Size = new System.Drawing.Size(110, 21);
            this.cboRelayReader4.TabIndex = 15;
            // 
            // grpRelays
            // 
            this.grpRelays.Controls.Add(this.lblRelayDescription);
            this.grpRelays.Controls.Add(this.lblRelayMode);
            this.grpRelays.Controls.Add(this.lblRelayTime);
            this.grpRelays.Controls.Add(this.lblRelayReader);
            this.grpRelays.Controls.Add(this.lblRelay1);
            this.grpRelays.Controls.Add(this.txtRelayDescription1);
            this.grpRelays.Controls.Add(this.cboRelayMode1);
            this.grpRelays.Controls.Add(this.txtRelayTime1);
            this.grpRelays.Controls.Add(this.cboRelayReader1);
            this.grpRelays.Controls.Add(this.lblRelay2);
            this.grpRelays.Controls.Add(this.txtRelayDescription2);
            this.grpRelays.Controls.Add(this.cboRelayMode2);
            this.grpRelays.Controls.Add(this.txtRelayTime2);
            this.grpRelays.Controls.Add(this.cboRelayReader2);
            this.grpRelays.Controls.Add(this.lblRelay3);
            this.grpRelays.Controls.Add(this.txtRelayDescription3);
            this.grpRelays.Controls.Add(this.cboRelayMode3);
            this.grpRelays.Controls.Add(this.txtRelayTime3);
            this.grpRelays.Controls.Add(this.cboRelayReader3);
            this.grpRelays.Controls.Add(this.lblRelay4);
            this.grpRelays.Controls.Add(this.txtRelayDescription4);
            this.grpRelays.Controls.Add(this.cboRelayMode4);
            this.grpRelays.Controls.Add(this.txtRelayTime4);
            this.grpRelays.Controls.Add(this.cboRelayReader4);
            this.grpRelays.Location = new System.Drawing.Point(12, 308);
            this.grpRelays.Name = "grpRelays";
            this.grpRelays.Size = new System.Drawing.Size(587, 144);
            this.grpRelays.TabIndex = 3;
            this.grpRelays.TabStop = false;
            this.grpRelays.Text = "@Relays";
            // 
            // pnlCommands
            // 
            this.pnlCommands.BackColor = System.Drawing.Color.LightSlateGray;
            this.pnlCommands.Controls.Add(this.btnSave);
            this.pnlCommands.Dock = System.Windows.Forms.DockStyle.Right;
            this.pnlCommands.Location = new System.Drawing.Point(636, 0);
            this.pnlCommands.Name = "pnlCommands";
            this.pnlCommands.Size = new System.Drawing.Size(118, 549);
            this.pnlCommands.TabIndex = 4;
            // 
            // btnSave
            // 
            this.btnSave.Location = new System.Drawing.Point(20, 28);
            this.btnSave.Name = "btnSave";
            this.btnSave.Size = new System.Drawing.Size(75, 36);
            this.btnSave.TabIndex = 0;
            this.btnSave.Text = "@Save";
            this.btnSave.UseVisualStyleBackColor = true;
            this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
            // 
            // ControllerConfigForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(754, 549);
            this.Controls.Add(this.grpRelays);
            this.Controls.Add(this.grpOperatingData);
            this.Controls.Add(this.grpConnection);
            this.Controls.Add(this.grpMainData);
            this.Controls.Add(this.pnlCommands);
            this.Name = "ControllerConfigForm";
            this.Text = "ControllerConfigForm";
            this.Load += new System.EventHandler(this.ControllerConfigForm_Load);
            this.grpMainData.ResumeLayout(false);
            this.grpConnection.ResumeLayout(false);
            this.grpOperatingData.ResumeLayout(false);
            this.grpRelays.ResumeLayout(false);
            this.pnlCommands.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.Label lblName;
        private System.Windows.Forms.TextBox txtName;
        private System.Windows.Forms.Label lblDescription;
        private System.Windows.Forms.TextBox txtDescription;
        private System.Windows.Forms.Label lblLocation;
        private System.Windows.Forms.TextBox txtLocation;
        private System.Windows.Forms.Label lblAddress;
        private System.Windows.Forms.TextBox txtAddress;
        private System.Windows.Forms.Label lblGroup;
        private System.Windows.Forms.TextBox txtGroup;
        private System.Windows.Forms.Label lblPassword;
        private System.Windows.Forms.TextBox txtPassword;
        private System.Windows.Forms.Label lblPassCode;
        private System.Windows.Forms.TextBox txtPassCode;
        private System.Windows.Forms.GroupBox grpMainData;
        private System.Windows.Forms.Label lblControllerType;
        private System.Windows.Forms.ComboBox cboControllerType;
        private System.Windows.Forms.Label lblMaster;
        private System.Windows.Forms.ComboBox cboMaster;
        private System.Windows.Forms.Label lblCommunicationType;
        private System.Windows.Forms.ComboBox cboCommunicationType;
        private System.Windows.Forms.Label lblPort;
        private System.Windows.Forms.ComboBox cboPort;
        private System.Windows.Forms.Label lblBaudRate;
        private System.Windows.Forms.ComboBox cboBaudRate;
        private System.Windows.Forms.Label lblIpAddress;
        private System.Windows.Forms.TextBox txtIpAddress;
        private System.Windows.Forms.Label lblTcpPort;
        private System.Windows.Forms.TextBox txtTcpPort;
        private System.Windows.Forms.Label lblModemName;
        private System.Windows.Forms.ComboBox cboModemName;
        private System.Windows.Forms.Label lblPhoneNumber;
        private System.Windows.Forms.TextBox txtPhoneNumber;
        private System.Windows.Forms.Label lblUsbMode;
        private System.Windows.Forms.ComboBox cboUsbMode;
        private System.Windows.Forms.GroupBox grpConnection;
        private System.Windows.Forms.Label lblApb;
        private System.Windows.Forms.ComboBox cboApb;
        private System.Windows.Forms.CheckBox chkBuzzer;
        private System.Windows.Forms.GroupBox grpOperatingData;
        private System.Windows.Forms.Label lblRelayDescription;
        private System.Windows.Forms.Label lblRelayMode;
        private System.Windows.Forms.Label lblRelayTime;
        private System.Windows.Forms.Label lblRelayReader;
        private System.Windows.Forms.Label lblRelay1;
        private System.Windows.Forms.TextBox txtRelayDescription1;
        private System.Windows.Forms.ComboBox cboRelayMode1;
        private System.Windows.Forms.TextBox txtRelayTime1;
        private System.Windows.Forms.ComboBox cboRelayReader1;
        private System.Windows.Forms.Label lblRelay2;
        private System.Windows.Forms.TextBox txtRelayDescription2;
        private System.Windows.Forms.ComboBox cboRelayMode2;
        private System.Windows.Forms.TextBox txtRelayTime2;
        private System.Windows.Forms.ComboBox cboRelayReader2;
        private System.Windows.Forms.Label lblRelay3;
        private System.Windows.Forms.TextBox txtRelayDescription3;
        private System.Windows.Forms.ComboBox cboRelayMode3;
        private System.Windows.Forms.TextBox txtRelayTime3;
        private System.Windows.Forms.ComboBox cboRelayReader3;
        private System.Windows.Forms.Label lblRelay4;
        private System.Windows.Forms.TextBox txtRelayDescription4;
        private System.Windows.Forms.ComboBox cboRelayMode4;
        private System.Windows.Forms.TextBox txtRelayTime4;
        private System.Windows.Forms.ComboBox cboRelayReader4;
        private System.Windows.Forms.GroupBox grpRelays;
        private System.Windows.Forms.Panel pnlCommands;
        private System.Windows.Forms.Button btnSave;
    }
}
