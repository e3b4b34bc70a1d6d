namespace SelriZo
{
	partial class ControllerConnectForm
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
			this.btnLogin = new System.Windows.Forms.Button();
			this.pnlCommands = new System.Windows.Forms.Panel();
			this.grpUtilities = new System.Windows.Forms.GroupBox();
			this.btnSetRalrefenTime = new System.Windows.Forms.Button();
			this.btnReadRalrefenDevices = new System.Windows.Forms.Button();
			this.btnReadRalrefenVersion = new System.Windows.Forms.Button();
			this.btnTestRalrefenLcd = new System.Windows.Forms.Button();
			this.grpDeviceToPc = new System.Windows.Forms.GroupBox();
			this.btnUploadConfig = new System.Windows.Forms.Button();
			this.btnUploadUsers = new System.Windows.Forms.Button();
			this.btnUploadEvents = new System.Windows.Forms.Button();
			this.grpPcToDevice = new System.Windows.Forms.GroupBox();
			this.btnDownloadConfig = new System.Windows.Forms.Button();
			this.btnClearRalrefenEvents = new System.Windows.Forms.Button();
			this.btnDownloadUsers = new System.Windows.Forms.Button();
			this.TextBoxLastEventDate = new System.Windows.Forms.TextBox();
			this.btnStartStopRealTime = new System.Windows.Forms.Button();
			this.grpCurrentAction = new System.Windows.Forms.GroupBox();
			this.pnlModemActivity = new System.Windows.Forms.Panel();
			this.lblModemRequest = new System.Windows.Forms.Label();
			this.label1 = new System.Windows.Forms.Label();
			this.lblModemActivity = new System.Windows.Forms.Label();
			this.lblModemAnswer = new System.Windows.Forms.Label();
			this.lblPercProgress = new System.Windows.Forms.Label();
			this.panel3 = new System.Windows.Forms.Panel();
			this.btnAbortCommand = new System.Windows.Forms.Button();
			this.pbarExecution = new System.Windows.Forms.ProgressBar();
			this.lblCurrentActionStatus = new System.Windows.Forms.Label();
			this.lblCurrentAction = new System.Windows.Forms.Label();
			this.grpTrace = new System.Windows.Forms.GroupBox();
			this.rgGrid = new UiControls.RichGrid();
			this.panel2 = new System.Windows.Forms.Panel();
			this.btnClearTrace = new System.Windows.Forms.Button();
			this.lblConnectionData = new System.Windows.Forms.Label();
			this.grpRealTime = new System.Windows.Forms.GroupBox();
			this.pnlMostRecentEvent = new System.Windows.Forms.Panel();
			this.lblMostRecentEventTime = new System.Windows.Forms.Label();
			this.lblMostRecentEvent = new System.Windows.Forms.Label();
			this.pnlRealTime = new System.Windows.Forms.Panel();
			this.pnlCommands.SuspendLayout();
			this.grpUtilities.SuspendLayout();
			this.grpDeviceToPc.SuspendLayout();
			this.grpPcToDevice.SuspendLayout();
			this.grpCurrentAction.SuspendLayout();
			this.pnlModemActivity.SuspendLayout();
			this.panel3.SuspendLayout();
			this.grpTrace.SuspendLayout();
			this.panel2.SuspendLayout();
			this.grpRealTime.SuspendLayout();
			this.pnlMostRecentEvent.SuspendLayout();
			this.pnlRealTime.SuspendLayout();
			this.SuspendLayout();
			// 
			// btnLogin
			// 
			this.btnLogin.Location = new System.Drawing.Point(12, 12);
			this.btnLogin.Name = "btnLogin";
			this.btnLogin.Size = new System.Drawing.Size(140, 23);
			this.btnLogin.TabIndex = 65;
			this.btnLogin.Text = "@Login to device";
			this.btnLogin.UseVisualStyleBackColor = true;
			this.btnLogin.Click += new System.EventHandler(this.btnLogin_Click);
			// 
			// pnlCommands
			// 
			this.pnlCommands.BackColor = System.Drawing.Color.LightSteelBlue;
			this.pnlCommands.Controls.Add(this.grpUtilities);
			this.pnlCommands.Controls.Add(this.grpDeviceToPc);
			this.pnlCommands.Controls.Add(this.grpPcToDevice);
			this.pnlCommands.Location = new System.Drawing.Point(12, 41);
			this.pnlCommands.Name = "pnlCommands";
			this.pnlCommands.Size = new System.Drawing.Size(506, 160);
			this.pnlCommands.TabIndex = 74;
			// 
			// grpUtilities
			// 
			this.grpUtilities.Controls.Add(this.btnSetRalrefenTime);
			this.grpUtilities.Controls.Add(this.btnReadRalrefenDevices);
			this.grpUtilities.Controls.Add(this.btnReadRalrefenVersion);
			this.grpUtilities.Controls.Add(this.btnTestRalrefenLcd);
			this.grpUtilities.Location = new System.Drawing.Point(338, 3);
			this.grpUtilities.Name = "grpUtilities";
			this.grpUtilities.Size = new System.Drawing.Size(166, 153);
			this.grpUtilities.TabIndex = 76;
			this.grpUtilities.TabStop = false;
			this.grpUtilities.Text = "@Utilities";
			// 
			// btnSetRalrefenTime
			// 
			this.btnSetRalrefenTime.Location = new System.Drawing.Point(15, 24);
			this.btnSetRalrefenTime.Name = "btnSetRalrefenTime";
			this.btnSetRalrefenTime.Size = new System.Drawing.Size(140, 23);
			this.btnSetRalrefenTime.TabIndex = 59;
			this.btnSetRalrefenTime.Text = "@Set Time";
			this.btnSetRalrefenTime.UseVisualStyleBackColor = true;
			this.btnSetRalrefenTime.Click += new System.EventHandler(this.btnSetRalrefenTime_Click);
			// 
			// btnReadRalrefenDevices
			// 
			this.btnReadRalrefenDevices.Location = new System.Drawing.Point(15, 53);
			this.btnReadRalrefenDevices.Name = "btnReadRalrefenDevices";
			this.btnReadRalrefenDevices.Size = new System.Drawing.Size(140, 23);
			this.btnReadRalrefenDevices.TabIndex = 60;
			this.btnReadRalrefenDevices.Text = "@Read Devices";
			this.btnReadRalrefenDevices.UseVisualStyleBackColor = true;
			this.btnReadRalrefenDevices.Click += new System.EventHandler(this.btnReadRalrefenDevices_Click);
			// 
			// btnReadRalrefenVersion
			// 
			this.btnReadRalrefenVersion.Location = new System.Drawing.Point(15, 82);
			this.btnReadRalrefenVersion.Name = "btnReadRalrefenVersion";
			this.btnReadRalrefenVersion.Size = new System.Drawing.Size(140, 23);
			this.btnReadRalrefenVersion.TabIndex = 61;
			this.btnReadRalrefenVersion.Text = "@Read Version";
			this.btnReadRalrefenVersion.UseVisualStyleBackColor = true;
			this.btnReadRalrefenVersion.Click += new System.EventHandler(this.btnReadRalrefenVersion_Click);
			// 
			// btnTestRalrefenLcd
			// 
			this.btnTestRalrefenLcd.Location = new System.Drawing.Point(15, 111);
			this.btnTestRalrefenLcd.Name = "btnTestRalrefenLcd";
			this.btnTestRalrefenLcd.Size = new System.Drawing.Size(140, 23);
			this.btnTestRalrefenLcd.TabIndex = 62;
			this.btnTestRalrefenLcd.Text = "@Test LCD";
			this.btnTestRalrefenLcd.UseVisualStyleBackColor = true;
			this.btnTestRalrefenLcd.Click += new System.EventHandler(this.btnTestRalrefenLcd_Click);
			// 
			// grpDeviceToPc
			// 
			this.grpDeviceToPc.Controls.Add(this.btnUploadConfig);
			this.grpDeviceToPc.Controls.Add(this.btnUploadUsers);
			this.grpDeviceToPc.Controls.Add(this.btnUploadEvents);
			this.grpDeviceToPc.Location = new System.Drawing.Point(175, 3);
			this.grpDeviceToPc.Name = "grpDeviceToPc";
			this.grpDeviceToPc.Size = new System.Drawing.Size(156, 153);
			this.grpDeviceToPc.TabIndex = 75;
			this.grpDeviceToPc.TabStop = false;
			this.grpDeviceToPc.Text = "@Device to PC actions";
			// 
			// btnUploadConfig
			// 
			this.btnUploadConfig.Location = new System.Drawing.Point(6, 24);
			this.btnUploadConfig.Name = "btnUploadConfig";
			this.btnUploadConfig.Size = new System.Drawing.Size(140, 23);
			this.btnUploadConfig.TabIndex = 57;
			this.btnUploadConfig.Text = "@Upload Configuration";
			this.btnUploadConfig.UseVisualStyleBackColor = true;
			this.btnUploadConfig.Click += new System.EventHandler(this.btnUploadConfig_Click);
			// 
			// btnUploadUsers
			// 
			this.btnUploadUsers.Location = new System.Drawing.Point(6, 53);
			this.btnUploadUsers.Name = "btnUploadUsers";
			this.btnUploadUsers.Size = new System.Drawing.Size(140, 23);
			this.btnUploadUsers.TabIndex = 58;
			this.btnUploadUsers.Text = "@Upload Users";
			this.btnUploadUsers.UseVisualStyleBackColor = true;
			this.btnUploadUsers.Click += new System.EventHandler(this.btnUploadUsers_Click);
			// 
			// btnUploadEvents
			// 
			this.btnUploadEvents.Location = new System.Drawing.Point(7, 82);
			this.btnUploadEvents.Name = "btnUploadEvents";
			this.btnUploadEvents.Size = new System.Drawing.Size(140, 23);
			this.btnUploadEvents.TabIndex = 68;
			this.btnUploadEvents.Text = "@Upload All Events";
			this.btnUploadEvents.UseVisualStyleBackColor = true;
			this.btnUploadEvents.Click += new System.EventHandler(this.btnUploadEvents_Click);
			// 
			// grpPcToDevice
			// 
			this.grpPcToDevice.Controls.Add(this.btnDownloadConfig);
			this.grpPcToDevice.Controls.Add(this.btnClearRalrefenEvents);
			this.grpPcToDevice.Controls.Add(this.btnDownloadUsers);
			this.grpPcToDevice.Controls.Add(this.TextBoxLastEventDate);
			this.grpPcToDevice.Location = new System.Drawing.Point(3, 3);
			this.grpPcToDevice.Name = "grpPcToDevice";
			this.grpPcToDevice.Size = new System.Drawing.Size(165, 153);
			this.grpPcToDevice.TabIndex = 74;
			this.grpPcToDevice.TabStop = false;
			this.grpPcToDevice.Text = "@PC to device actions";
			// 
			// btnDownloadConfig
			// 
			this.btnDownloadConfig.Location = new System.Drawing.Point(14, 24);
			this.btnDownloadConfig.Name = "btnDownloadConfig";
			this.btnDownloadConfig.Size = new System.Drawing.Size(140, 23);
			this.btnDownloadConfig.TabIndex = 54;
			this.btnDownloadConfig.Text = "@Download Configuration";
			this.btnDownloadConfig.UseVisualStyleBackColor = true;
			this.btnDownloadConfig.Click += new System.EventHandler(this.btnDownloadConfig_Click);
			// 
			// btnClearRalrefenEvents
			// 
			this.btnClearRalrefenEvents.Location = new System.Drawing.Point(14, 82);
			this.btnClearRalrefenEvents.Name = "btnClearRalrefenEvents";
			this.btnClearRalrefenEvents.Size = new System.Drawing.Size(140, 23);
			this.btnClearRalrefenEvents.TabIndex = 56;
			this.btnClearRalrefenEvents.Text = "@Clear events list";
			this.btnClearRalrefenEvents.UseVisualStyleBackColor = true;
			this.btnClearRalrefenEvents.Visible = false;
			this.btnClearRalrefenEvents.Click += new System.EventHandler(this.btnClearRalrefenEvents_Click);
			// 
			// btnDownloadUsers
			// 
			this.btnDownloadUsers.Location = new System.Drawing.Point(14, 53);
			this.btnDownloadUsers.Name = "btnDownloadUsers";
			this.btnDownloadUsers.Size = new System.Drawing.Size(140, 23);
			this.btnDownloadUsers.TabIndex = 56;
			this.btnDownloadUsers.Text = "@Download Users";
			this.btnDownloadUsers.UseVisualStyleBackColor = true;
			this.btnDownloadUsers.Click += new System.EventHandler(this.btnDownloadUsers_Click);
			// 
			// TextBoxLastEventDate
			// 
			this.TextBoxLastEventDate.Location = new System.Drawing.Point(16, 114);
			this.TextBoxLastEventDate.Name = "TextBoxLastEventDate";
			this.TextBoxLastEventDate.Size = new System.Drawing.Size(121, 20);
			this.TextBoxLastEventDate.TabIndex = 50;
			this.TextBoxLastEventDate.Visible = false;
			// 
			// btnStartStopRealTime
			// 
			this.btnStartStopRealTime.Location = new System.Drawing.Point(16, 24);
			this.btnStartStopRealTime.Name = "btnStartStopRealTime";
			this.btnStartStopRealTime.Size = new System.Drawing.Size(140, 23);
			this.btnStartStopRealTime.TabIndex = 63;
			this.btnStartStopRealTime.Text = "@Start Real Tme Events";
			this.btnStartStopRealTime.UseVisualStyleBackColor = true;
			this.btnStartStopRealTime.Click += new System.EventHandler(this.btnStartStopRealTime_Click);
			// 
			// grpCurrentAction
			// 
			this.grpCurrentAction.Controls.Add(this.pnlModemActivity);
			this.grpCurrentAction.Controls.Add(this.lblPercProgress);
			this.grpCurrentAction.Controls.Add(this.panel3);
			this.grpCurrentAction.Controls.Add(this.pbarExecution);
			this.grpCurrentAction.Controls.Add(this.lblCurrentActionStatus);
			this.grpCurrentAction.Controls.Add(this.lblCurrentAction);
			this.grpCurrentAction.Location = new System.Drawing.Point(15, 204);
			this.grpCurrentAction.Name = "grpCurrentAction";
			this.grpCurrentAction.Size = new System.Drawing.Size(677, 63);
			this.grpCurrentAction.TabIndex = 79;
			this.grpCurrentAction.TabStop = false;
			this.grpCurrentAction.Text = "@Current action";
			// 
			// pnlModemActivity
			// 
			this.pnlModemActivity.Controls.Add(this.lblModemRequest);
			this.pnlModemActivity.Controls.Add(this.label1);
			this.pnlModemActivity.Controls.Add(this.lblModemActivity);
			this.pnlModemActivity.Controls.Add(this.lblModemAnswer);
			this.pnlModemActivity.Location = new System.Drawing.Point(3, 49);
			this.pnlModemActivity.Name = "pnlModemActivity";
			this.pnlModemActivity.Size = new System.Drawing.Size(580, 35);
			this.pnlModemActivity.TabIndex = 89;
			this.pnlModemActivity.Visible = false;
			// 
			// lblModemRequest
			// 
			this.lblModemRequest.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.lblModemRequest.Location = new System.Drawing.Point(58, 7);
			this.lblModemRequest.Name = "lblModemRequest";
			this.lblModemRequest.Size = new System.Drawing.Size(238, 22);
			this.lblModemRequest.TabIndex = 87;
			this.lblModemRequest.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(296, 12);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(25, 13);
			this.label1.TabIndex = 88;
			this.label1.Text = "==>";
			this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// lblModemActivity
			// 
			this.lblModemActivity.Location = new System.Drawing.Point(8, 7);
			this.lblModemActivity.Name = "lblModemActivity";
			this.lblModemActivity.Size = new System.Drawing.Size(60, 22);
			this.lblModemActivity.TabIndex = 86;
			this.lblModemActivity.Text = "Modem:";
			this.lblModemActivity.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// lblModemAnswer
			// 
			this.lblModemAnswer.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.lblModemAnswer.Location = new System.Drawing.Point(321, 7);
			this.lblModemAnswer.Name = "lblModemAnswer";
			this.lblModemAnswer.Size = new System.Drawing.Size(253, 22);
			this.lblModemAnswer.TabIndex = 87;
			this.lblModemAnswer.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// lblPercProgress
			// 
			this.lblPercProgress.BackColor = System.Drawing.Color.Transparent;
			this.lblPercProgress.Location = new System.Drawing.Point(526, 23);
			this.lblPercProgress.Name = "lblPercProgress";
			this.lblPercProgress.Size = new System.Drawing.Size(51, 24);
			this.lblPercProgress.TabIndex = 85;
			this.lblPercProgress.Text = "%";
			this.lblPercProgress.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// panel3
			// 
			this.panel3.BackColor = System.Drawing.Color.LightSlateGray;
			this.panel3.Controls.Add(this.btnAbortCommand);
			this.panel3.Dock = System.Windows.Forms.DockStyle.Right;
			this.panel3.Location = new System.Drawing.Point(584, 16);
			this.panel3.Name = "panel3";
			this.panel3.Size = new System.Drawing.Size(90, 44);
			this.panel3.TabIndex = 84;
			// 
			// btnAbortCommand
			// 
			this.btnAbortCommand.Location = new System.Drawing.Point(9, 7);
			this.btnAbortCommand.Name = "btnAbortCommand";
			this.btnAbortCommand.Size = new System.Drawing.Size(75, 26);
			this.btnAbortCommand.TabIndex = 0;
			this.btnAbortCommand.Text = "@Abort";
			this.btnAbortCommand.UseVisualStyleBackColor = true;
			this.btnAbortCommand.Click += new System.EventHandler(this.btnAbortCommand_Click);
			// 
			// pbarExecution
			// 
			this.pbarExecution.ForeColor = System.Drawing.Color.SteelBlue;
			this.pbarExecution.Location = new System.Drawing.Point(324, 27);
			this.pbarExecution.Name = "pbarExecution";
			this.pbarExecution.Size = new System.Drawing.Size(196, 17);
			this.pbarExecution.TabIndex = 3;
			// 
			// lblCurrentActionStatus
			// 
			this.lblCurrentActionStatus.Location = new System.Drawing.Point(214, 23);
			this.lblCurrentActionStatus.Name = "lblCurrentActionStatus";
			this.lblCurrentActionStatus.Size = new System.Drawing.Size(110, 24);
			this.lblCurrentActionStatus.TabIndex = 2;
			this.lblCurrentActionStatus.Text = "@Status";
			this.lblCurrentActionStatus.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// lblCurrentAction
			// 
			this.lblCurrentAction.Location = new System.Drawing.Point(11, 23);
			this.lblCurrentAction.Name = "lblCurrentAction";
			this.lblCurrentAction.Size = new System.Drawing.Size(193, 24);
			this.lblCurrentAction.TabIndex = 1;
			this.lblCurrentAction.Text = "@Current action";
			this.lblCurrentAction.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// grpTrace
			// 
			this.grpTrace.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
			| System.Windows.Forms.AnchorStyles.Left) 
			| System.Windows.Forms.AnchorStyles.Right)));
			this.grpTrace.Controls.Add(this.rgGrid);
			this.grpTrace.Controls.Add(this.panel2);
			this.grpTrace.Location = new System.Drawing.Point(15, 273);
			this.grpTrace.Name = "grpTrace";
			this.grpTrace.Size = new System.Drawing.Size(770, 257);
			this.grpTrace.TabIndex = 82;
			this.grpTrace.TabStop = false;
			this.grpTrace.Text = "@Activity trace";
			// 
			// rgGrid
			// 
			this.rgGrid.AutoFitColumns = false;
			this.rgGrid.CsvExportDialogFilter = "CSV format files ";
			this.rgGrid.CsvExportDialogTitle = "Creating CSV file";
			this.rgGrid.DataSource = null;
			this.rgGrid.Dock = System.Windows.Forms.DockStyle.Fill;
			this.rgGrid.Location = new System.Drawing.Point(3, 16);
			this.rgGrid.MessageExportCompleted = "Export completed for file\n <{0}>";
			this.rgGrid.MessageExportError = "Error creating file <{0}>";
			this.rgGrid.MultiSelect = false;
			this.rgGrid.Name = "rgGrid";
			this.rgGrid.NegativeColor = System.Drawing.Color.Red;
			this.rgGrid.PositiveColor = System.Drawing.Color.DarkGreen;
			this.rgGrid.ShowRowSelectors = false;
			this.rgGrid.Size = new System.Drawing.Size(674, 238);
			this.rgGrid.Style = UiControls.GridStyle.Default;
			this.rgGrid.TabIndex = 84;
			this.rgGrid.TitleExportCompleted = "Export completed";
			this.rgGrid.TitleExportError = "I/O error";
			// 
			// panel2
			// 
			this.panel2.BackColor = System.Drawing.Color.LightSlateGray;
			this.panel2.Controls.Add(this.btnClearTrace);
			this.panel2.Dock = System.Windows.Forms.DockStyle.Right;
			this.panel2.Location = new System.Drawing.Point(677, 16);
			this.panel2.Name = "panel2";
			this.panel2.Size = new System.Drawing.Size(90, 238);
			this.panel2.TabIndex = 83;
			// 
			// btnClearTrace
			// 
			this.btnClearTrace.Location = new System.Drawing.Point(9, 9);
			this.btnClearTrace.Name = "btnClearTrace";
			this.btnClearTrace.Size = new System.Drawing.Size(75, 36);
			this.btnClearTrace.TabIndex = 82;
			this.btnClearTrace.Text = "@Clear";
			this.btnClearTrace.UseVisualStyleBackColor = true;
			this.btnClearTrace.Click += new System.EventHandler(this.btnClearTrace_Click);
			// 
			// lblConnectionData
			// 
			this.lblConnectionData.BackColor = System.Drawing.Color.LightSlateGray;
			this.lblConnectionData.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.lblConnectionData.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.lblConnectionData.ForeColor = System.Drawing.Color.White;
			this.lblConnectionData.Location = new System.Drawing.Point(187, 14);
			this.lblConnectionData.Name = "lblConnectionData";
			this.lblConnectionData.Size = new System.Drawing.Size(505, 21);
			this.lblConnectionData.TabIndex = 83;
			this.lblConnectionData.Text = "@Status";
			this.lblConnectionData.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.lblConnectionData.Visible = false;
			// 
			// grpRealTime
			// 
			this.grpRealTime.Controls.Add(this.pnlMostRecentEvent);
			this.grpRealTime.Controls.Add(this.btnStartStopRealTime);
			this.grpRealTime.Location = new System.Drawing.Point(6, 3);
			this.grpRealTime.Name = "grpRealTime";
			this.grpRealTime.Size = new System.Drawing.Size(168, 153);
			this.grpRealTime.TabIndex = 77;
			this.grpRealTime.TabStop = false;
			this.grpRealTime.Text = "@Real time events";
			// 
			// pnlMostRecentEvent
			// 
			this.pnlMostRecentEvent.BackColor = System.Drawing.Color.LightSlateGray;
			this.pnlMostRecentEvent.Controls.Add(this.lblMostRecentEventTime);
			this.pnlMostRecentEvent.Controls.Add(this.lblMostRecentEvent);
			this.pnlMostRecentEvent.Location = new System.Drawing.Point(6, 94);
			this.pnlMostRecentEvent.Name = "pnlMostRecentEvent";
			this.pnlMostRecentEvent.Size = new System.Drawing.Size(156, 53);
			this.pnlMostRecentEvent.TabIndex = 65;
			// 
			// lblMostRecentEventTime
			// 
			this.lblMostRecentEventTime.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.lblMostRecentEventTime.ForeColor = System.Drawing.Color.White;
			this.lblMostRecentEventTime.Location = new System.Drawing.Point(3, 25);
			this.lblMostRecentEventTime.Name = "lblMostRecentEventTime";
			this.lblMostRecentEventTime.Size = new System.Drawing.Size(149, 23);
			this.lblMostRecentEventTime.TabIndex = 64;
			this.lblMostRecentEventTime.Text = "@Most recent event";
			this.lblMostRecentEventTime.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// lblMostRecentEvent
			// 
			this.lblMostRecentEvent.ForeColor = System.Drawing.Color.White;
			this.lblMostRecentEvent.Location = new System.Drawing.Point(3, 6);
			this.lblMostRecentEvent.Name = "lblMostRecentEvent";
			this.lblMostRecentEvent.Size = new System.Drawing.Size(149, 23);
			this.lblMostRecentEvent.TabIndex = 64;
			this.lblMostRecentEvent.Text = "@Most recent event";
			this.lblMostRecentEvent.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// pnlRealTime
			// 
			this.pnlRealTime.Controls.Add(this.grpRealTime);
			this.pnlRealTime.Location = new System.Drawing.Point(518, 41);
			this.pnlRealTime.Name = "pnlRealTime";
			this.pnlRealTime.Size = new System.Drawing.Size(183, 160);
			this.pnlRealTime.TabIndex = 84;
			// 
			// ControllerConnectForm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackColor = System.Drawing.Color.LightSteelBlue;
			this.ClientSize = new System.Drawing.Size(807, 542);
			this.Controls.Add(this.grpCurrentAction);
			this.Controls.Add(this.pnlRealTime);
			this.Controls.Add(this.lblConnectionData);
			this.Controls.Add(this.grpTrace);
			this.Controls.Add(this.pnlCommands);
			this.Controls.Add(this.btnLogin);
			this.Name = "ControllerConnectForm";
			this.Text = "ControllerConnectForm";
			this.Load += new System.EventHandler(this.ControllerConnectForm_Load);
			this.pnlCommands.ResumeLayout(false);
			this.grpUtilities.ResumeLayout(false);
			this.grpDeviceToPc.ResumeLayout(false);
			this.grpPcToDevice.ResumeLayout(false);
			this.grpPcToDevice.PerformLayout();
			this.grpCurrentAction.ResumeLayout(false);
			this.pnlModemActivity.ResumeLayout(false);
			this.pnlModemActivity.PerformLayout();
			this.panel3.ResumeLayout(false);
			this.grpTrace.ResumeLayout(false);
			this.panel2.ResumeLayout(false);
			this.grpRealTime.ResumeLayout(false);
			this.pnlMostRecentEvent.ResumeLayout(false);
			this.pnlRealTime.ResumeLayout(false);
			this.ResumeLayout(false);

		}

		#endregion

		internal System.Windows.Forms.Button btnLogin;
		private System.Windows.Forms.Panel pnlCommands;
		private System.Windows.Forms.GroupBox grpUtilities;
		internal System.Windows.Forms.Button btnSetRalrefenTime;
		internal System.Windows.Forms.Button btnReadRalrefenDevices;
		internal System.Windows.Forms.Button btnReadRalrefenVersion;
		internal System.Windows.Forms.Button btnTestRalrefenLcd;
		internal System.Windows.Forms.Button btnStartStopRealTime;
		internal System.Windows.Forms.TextBox TextBoxLastEventDate;
		private System.Windows.Forms.GroupBox grpDeviceToPc;
		internal System.Windows.Forms.Button btnUploadConfig;
		internal System.Windows.Forms.Button btnUploadUsers;
		internal System.Windows.Forms.Button btnUploadEvents;
		private System.Windows.Forms.GroupBox grpPcToDevice;
		internal System.Windows.Forms.Button btnDownloadConfig;
		internal System.Windows.Forms.Button btnDownloadUsers;
		private System.Windows.Forms.GroupBox grpCurrentAction;
		private System.Windows.Forms.ProgressBar pbarExecution;
		private System.Windows.Forms.Label lblCurrentActionStatus;
		private System.Windows.Forms.Label lblCurrentAction;
		private System.Windows.Forms.Button btnAbortCommand;
		private System.Windows.Forms.GroupBox grpTrace;
		private System.Windows.Forms.Button btnClearTrace;
		private System.Windows.Forms.Panel panel3;
		private System.Windows.Forms.Panel panel2;
		private System.Windows.Forms.Label lblPercProgress;
		private System.Windows.Forms.Label lblConnectionData;
		private UiControls.RichGrid rgGrid;
		private System.Windows.Forms.GroupBox grpRealTime;
		private System.Windows.Forms.Panel pnlRealTime;
		internal System.Windows.Forms.Button btnClearRalrefenEvents;
		private System.Windows.Forms.Label lblMostRecentEventTime;
		private System.Windows.Forms.Label lblMostRecentEvent;
		private System.Windows.Forms.Panel pnlMostRecentEvent;
		private System.Windows.Forms.Label lblModemAnswer;
		private System.Windows.Forms.Label lblModemRequest;
		private System.Windows.Forms.Label lblModemActivity;
		private System.Windows.Forms.Panel pnlModemActivity;
		private System.Windows.Forms.Label label1;
	}
}
