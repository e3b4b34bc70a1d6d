/*
 * Edits a single User in a modal two-tab dialog and saves it through the current site. A
 * constructor binds the combos and card formats, then assigning CurrentUser copies the user into
 * the controls (GetObjectData) and picks add or edit mode from its Id. Changing any of the four
 * user group combos rebuilds the group lists offered by the transmitter button combos and the
 * Wiegand card group combos. Saving runs CheckData, which either stops at the first invalid field
 * or copies every control back into the same User through PutObjectData, and only then calls
 * AddUpdateUser. Device, group and button slots are reached through numbered control names and
 * 1-based collection indexes.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using SelriZo.Common;
using SelriZo.Dictionary;

namespace SelriZo
{
	/// <summary>
	/// Dialog that edits one User in place: the controls are loaded from it on assignment and
	/// written back only after validation passes. Devices, group and button slots are 1-based and
	/// found by control name, so renaming a control breaks the lookup.
	/// </summary>
	public class UserEditForm : Form
	{
		#region constants
		/// <summary>
		/// Number of transmitter and card slots. Group and button slots are fixed at four and use
		/// literal bounds.
		/// </summary>
		private const int MAX_DEVICES_NUM = 3;

		#endregion
		#region controls
		private System.ComponentModel.IContainer components;

		private TabControl tabControl1;
		private TabPage tabPage1;
		private TabPage tabPage2;

		private GroupBox grpTechnicalData;
		/// <summary>
		/// The four user group combos. Their selections are the source for the group lists that
		/// UpdateAvailableGroups builds for the button and card combos.
		/// </summary>
		internal ComboBox cboGroup4;
		internal ComboBox cboGroup3;
		internal ComboBox cboGroup2;
		internal Label lblGroups;
		internal ComboBox cboGroup1;
		internal ComboBox cboStatus;
		internal Label lblStatus;
		internal ComboBox cboTimeSchedule;
		internal Label lblTimeSchedule;

		private GroupBox grpPersonalData;
		internal TextBox txtFirstName;
		internal TextBox txtLastName;
		internal Label lblAddress;
		internal Label lblFirstName;
		internal TextBox txtMobile;
		internal Label lblLastName;
		internal Label lblMobile;
		private PictureBox picUserPicture;
		internal TextBox txtAddress;
		private Button btnSelectPicture;
		internal Label lblPhone;
		internal TextBox txtPhone;

		private GroupBox grpButtonsLayout;
		/// <summary>
		/// Button slots matched by name to button indexes 1 to 4. LocalizeThis labels them A to D
		/// in the same order.
		/// </summary>
		private UcTransmitterButton uctb4;
		private UcTransmitterButton uctb3;
		private UcTransmitterButton uctb2;
		private UcTransmitterButton uctb1;
		private Label lblTrasmitterType;
		private Label lblCodes;
		private GroupBox grpTransmitterCodes;
		/// <summary>
		/// Transmitter slots matched by name to Transmitters[1] to Transmitters[3].
		/// </summary>
		private UcTransmitter ucTransmitter3;
		private UcTransmitter ucTransmitter2;
		private UcTransmitter ucTransmitter1;

		private GroupBox grpWiegands;
		internal Label lblWiegandGroups;
		/// <summary>
		/// Card group combos shared by all three cards. Unlike cboGroup1 to 4, they have no change
		/// handler.
		/// </summary>
		internal ComboBox cboWiegandGroup4;
		internal ComboBox cboWiegandGroup3;
		internal ComboBox cboWiegandGroup2;
		internal ComboBox cboWiegandGroup1;
		/// <summary>
		/// Card slots matched by name to Wiegands[1] to Wiegands[3].
		/// </summary>
		private UcWiegandCard ucWiegandCard3;
		private UcWiegandCard ucWiegandCard2;
		private UcWiegandCard ucWiegandCard1;
		internal Label label3;
		internal Label lblWiegandCode;

		internal Button btnSave;
		internal Button btnClose;
		internal Label lblNotes;
		internal TextBox txtNotes;
		private Panel panel1;
		private Button btnDeletePicture;
		#endregion

		/// <summary>
		/// True only while SetupCombos is binding, so UpdateAvailableGroups returns at once for
		/// events raised during binding.
		/// </summary>
		private bool loadTime = false;
		/// <summary>
		/// Groups picked in the user group combos, without the key 0 entry. This list feeds the
		/// button group combos and the first card group combo.
		/// </summary>
		private SortedList<int, string> _availableValidGroups = new SortedList<int, string>();
		/// <summary>
		/// The same groups plus a leading key 0 entry for "no group". It feeds card group combos 2
		/// to 4, and UpdateAvailableGroups clears and refills both lists together.
		/// </summary>
		private SortedList<int, string> _availableGroups = new SortedList<int, string>();
		/// <summary>
		/// The User being edited. Controls are written into this same object once the checks pass,
		/// so the caller's instance is already changed even if the save that follows fails.
		/// </summary>
		private User _currentUser;
		string _userPicture = string.Empty;
		/// <summary>
		/// Add or edit mode. Setting it through View also updates the save button text.
		/// </summary>
		private FormView _view;

		#region Windows Form Designer generated code
		/// <summary>
		/// Releases the component container, if there is one, before the base form disposes its
		/// controls.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Builds the layout: a general data tab, a devices tab and a right-docked panel with save
		/// and close. The control names set here are what the numbered lookups depend on, and the
		/// four cboGroup combos are wired to AvailableGroupsChanged. Most texts starting with @ are
		/// replaced by LocalizeThis on load.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(UserEditForm));
			SelriZo.Common.Transmitter transmitter3 = new SelriZo.Common.Transmitter();
			SelriZo.Common.Transmitter transmitter2 = new SelriZo.Common.Transmitter();
			SelriZo.Common.Transmitter transmitter1 = new SelriZo.Common.Transmitter();
			this.tabControl1 = new System.Windows.Forms.TabControl();
			this.tabPage1 = new System.Windows.Forms.TabPage();
			this.grpTechnicalData = new System.Windows.Forms.GroupBox();
			this.cboGroup4 = new System.Windows.Forms.ComboBox();
			this.cboGroup3 = new System.Windows.Forms.ComboBox();
			this.cboGroup2 = new System.Windows.Forms.ComboBox();
			this.lblGroups = new System.Windows.Forms.Label();
			this.cboGroup1 = new System.Windows.Forms.ComboBox();
			this.cboStatus = new System.Windows.Forms.ComboBox();
			this.lblStatus = new System.Windows.Forms.Label();
			this.cboTimeSchedule = new System.Windows.Forms.ComboBox();
			this.lblTimeSchedule = new System.Windows.Forms.Label();
			this.grpPersonalData = new System.Windows.Forms.GroupBox();
			this.btnDeletePicture = new System.Windows.Forms.Button();
			this.txtFirstName = new System.Windows.Forms.TextBox();
			this.txtLastName = new System.Windows.Forms.TextBox();
			this.lblNotes = new System.Windows.Forms.Label();
			this.lblAddress = new System.Windows.Forms.Label();
			this.lblFirstName = new System.Windows.Forms.Label();
			this.txtMobile = new System.Windows.Forms.TextBox();
			this.lblLastName = new System.Windows.Forms.Label();
			this.lblMobile = new System.Windows.Forms.Label();
			this.picUserPicture = new System.Windows.Forms.PictureBox();
			this.txtNotes = new System.Windows.Forms.TextBox();
			this.txtAddress = new System.Windows.Forms.TextBox();
			this.btnSelectPicture = new System.Windows.Forms.Button();
			this.lblPhone = new System.Windows.Forms.Label();
			this.txtPhone = new System.Windows.Forms.TextBox();
			this.tabPage2 = new System.Windows.Forms.TabPage();
			this.grpWiegands = new System.Windows.Forms.GroupBox();
			this.label3 = new System.Windows.Forms.Label();
			this.lblWiegandCode = new System.Windows.Forms.Label();
			this.lblWiegandGroups = new System.Windows.Forms.Label();
			this.cboWiegandGroup4 = new System.Windows.Forms.ComboBox();
			this.cboWiegandGroup3 = new System.Windows.Forms.ComboBox();
			this.cboWiegandGroup2 = new System.Windows.Forms.ComboBox();
			this.cboWiegandGroup1 = new System.Windows.Forms.ComboBox();
			this.grpTransmitterCodes = new System.Windows.Forms.GroupBox();
			this.lblTrasmitterType = new System.Windows.Forms.Label();
			this.lblCodes = new System.Windows.Forms.Label();
			this.grpButtonsLayout = new System.Windows.Forms.GroupBox();
			this.btnSave = new System.Windows.Forms.Button();
			this.btnClose = new System.Windows.Forms.Button();
			this.panel1 = new System.Windows.Forms.Panel();
			this.ucWiegandCard3 = new UcWiegandCard();
			this.ucWiegandCard2 = new UcWiegandCard();
			this.ucWiegandCard1 = new UcWiegandCard();
			this.ucTransmitter3 = new UcTransmitter();
			this.ucTransmitter2 = new UcTransmitter();
			this.ucTransmitter1 = new UcTransmitter();
			this.uctb4 = new UcTransmitterButton();
			this.uctb3 = new UcTransmitterButton();
			this.uctb2 = new UcTransmitterButton();
			this.uctb1 = new UcTransmitterButton();
			this.tabControl1.SuspendLayout();
			this.tabPage1.SuspendLayout();
			this.grpTechnicalData.SuspendLayout();
			this.grpPersonalData.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.picUserPicture)).BeginInit();
			this.tabPage2.SuspendLayout();
			this.grpWiegands.SuspendLayout();
			this.grpTransmitterCodes.SuspendLayout();
			this.grpButtonsLayout.SuspendLayout();
			this.panel1.SuspendLayout();
			this.SuspendLayout();
			// 
			// tabControl1
			// 
			this.tabControl1.Controls.Add(this.tabPage1);
			this.tabControl1.Controls.Add(this.tabPage2);
			this.tabControl1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tabControl1.Location = new System.Drawing.Point(0, 0);
			this.tabControl1.Multiline = true;
			this.tabControl1.Name = "tabControl1";
			this.tabControl1.SelectedIndex = 0;
			this.tabControl1.Size = new System.Drawing.Size(765, 415);
			this.tabControl1.TabIndex = 0;
			// 
			// tabPage1
			// 
			this.tabPage1.BackColor = System.Drawing.SystemColors.Control;
			this.tabPage1.Controls.Add(this.grpTechnicalData);
			this.tabPage1.Controls.Add(this.grpPersonalData);
			this.tabPage1.Location = new System.Drawing.Point(4, 22);
			this.tabPage1.Name = "tabPage1";
			this.tabPage1.Padding = new System.Windows.Forms.Padding(3);
			this.tabPage1.Size = new System.Drawing.Size(757, 389);
			this.tabPage1.TabIndex = 0;
			this.tabPage1.Tag = "GENERAL";
			this.tabPage1.Text = "@General data";
			// 
			// grpTechnicalData
			// 
			this.grpTechnicalData.Controls.Add(this.cboGroup4);
			this.grpTechnicalData.Controls.Add(this.cboGroup3);
			this.grpTechnicalData.Controls.Add(this.cboGroup2);
			this.grpTechnicalData.Controls.Add(this.lblGroups);
			this.grpTechnicalData.Controls.Add(this.cboGroup1);
			this.grpTechnicalData.Controls.Add(this.cboStatus);
			this.grpTechnicalData.Controls.Add(this.lblStatus);
			this.grpTechnicalData.Controls.Add(this.cboTimeSchedule);
			this.grpTechnicalData.Controls.Add(this.lblTimeSchedule);
			this.grpTechnicalData.Location = new System.Drawing.Point(7, 274);
			this.grpTechnicalData.Name = "grpTechnicalData";
			this.grpTechnicalData.Size = new System.Drawing.Size(621, 89);
			this.grpTechnicalData.TabIndex = 1;
			this.grpTechnicalData.TabStop = false;
			this.grpTechnicalData.Text = "@Technical data";
			// 
			// cboGroup4
			// 
			this.cboGroup4.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cboGroup4.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.cboGroup4.FormattingEnabled = true;
			this.cboGroup4.Location = new System.Drawing.Point(241, 56);
			this.cboGroup4.Name = "cboGroup4";
			this.cboGroup4.Size = new System.Drawing.Size(50, 21);
			this.cboGroup4.TabIndex = 4;
			this.cboGroup4.SelectedValueChanged += new System.EventHandler(this.AvailableGroupsChanged);
			// 
			// cboGroup3
			// 
			this.cboGroup3.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cboGroup3.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.cboGroup3.FormattingEnabled = true;
			this.cboGroup3.Location = new System.Drawing.Point(182, 56);
			this.cboGroup3.Name = "cboGroup3";
			this.cboGroup3.Size = new System.Drawing.Size(50, 21);
			this.cboGroup3.TabIndex = 3;
			this.cboGroup3.SelectedValueChanged += new System.EventHandler(this.AvailableGroupsChanged);
			// 
			// cboGroup2
			// 
			this.cboGroup2.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cboGroup2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.cboGroup2.FormattingEnabled = true;
			this.cboGroup2.Location = new System.Drawing.Point(126, 56);
			this.cboGroup2.Name = "cboGroup2";
			this.cboGroup2.Size = new System.Drawing.Size(50, 21);
			this.cboGroup2.TabIndex = 2;
			this.cboGroup2.SelectedValueChanged += new System.EventHandler(this.AvailableGroupsChanged);
			// 
			// lblGroups
			// 
			this.lblGroups.Location = new System.Drawing.Point(7, 59);
			this.lblGroups.Name = "lblGroups";
			this.lblGroups.Size = new System.Drawing.Size(57, 13);
			this.lblGroups.TabIndex = 77;
			this.lblGroups.Text = "@Groups:";
			// 
			// cboGroup1
			// 
			this.cboGroup1.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cboGroup1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.cboGroup1.FormattingEnabled = true;
			this.cboGroup1.Location = new System.Drawing.Point(70, 56);
			this.cboGroup1.Name = "cboGroup1";
			this.cboGroup1.Size = new System.Drawing.Size(50, 21);
			this.cboGroup1.TabIndex = 1;
			this.cboGroup1.SelectedValueChanged += new System.EventHandler(this.AvailableGroupsChanged);
			// 
			// cboStatus
			// 
			this.cboStatus.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cboStatus.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.cboStatus.FormattingEnabled = true;
			this.cboStatus.Items.AddRange(new object[] {
			"ENABLED",
			"DISABLED"});
			this.cboStatus.Location = new System.Drawing.Point(70, 29);
			this.cboStatus.Name = "cboStatus";
			this.cboStatus.Size = new System.Drawing.Size(103, 21);
			this.cboStatus.TabIndex = 0;
			// 
			// lblStatus
			// 
			this.lblStatus.Location = new System.Drawing.Point(7, 32);
			this.lblStatus.Name = "lblStatus";
			this.lblStatus.Size = new System.Drawing.Size(51, 13);
			this.lblStatus.TabIndex = 72;
			this.lblStatus.Text = "@Status:";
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
			this.cboTimeSchedule.Location = new System.Drawing.Point(457, 54);
			this.cboTimeSchedule.Name = "cboTimeSchedule";
			this.cboTimeSchedule.Size = new System.Drawing.Size(60, 21);
			this.cboTimeSchedule.TabIndex = 5;
			// 
			// lblTimeSchedule
			// 
			this.lblTimeSchedule.Location = new System.Drawing.Point(359, 59);
			this.lblTimeSchedule.Name = "lblTimeSchedule";
			this.lblTimeSchedule.Size = new System.Drawing.Size(92, 14);
			this.lblTimeSchedule.TabIndex = 41;
			this.lblTimeSchedule.Text = "@Time Schedule:";
			// 
			// grpPersonalData
			// 
			this.grpPersonalData.BackColor = System.Drawing.Color.Transparent;
			this.grpPersonalData.Controls.Add(this.btnDeletePicture);
			this.grpPersonalData.Controls.Add(this.txtFirstName);
			this.grpPersonalData.Controls.Add(this.txtLastName);
			this.grpPersonalData.Controls.Add(this.lblNotes);
			this.grpPersonalData.Controls.Add(this.lblAddress);
			this.grpPersonalData.Controls.Add(this.lblFirstName);
			this.grpPersonalData.Controls.Add(this.txtMobile);
			this.grpPersonalData.Controls.Add(this.lblLastName);
			this.grpPersonalData.Controls.Add(this.lblMobile);
			this.grpPersonalData.Controls.Add(this.picUserPicture);
			this.grpPersonalData.Controls.Add(this.txtNotes);
			this.grpPersonalData.Controls.Add(this.txtAddress);
			this.grpPersonalData.Controls.Add(this.btnSelectPicture);
			this.grpPersonalData.Controls.Add(this.lblPhone);
			this.grpPersonalData.Controls.Add(this.txtPhone);
			this.grpPersonalData.Location = new System.Drawing.Point(6, 6);
			this.grpPersonalData.Name = "grpPersonalData";
			this.grpPersonalData.Size = new System.Drawing.Size(621, 262);
			this.grpPersonalData.TabIndex = 0;
			this.grpPersonalData.TabStop = false;
			this.grpPersonalData.Text = "@Personal data";
			// 
			// btnDeletePicture
			// 
			this.btnDeletePicture.Image = ((System.Drawing.Image)(resources.GetObject("btnDeletePicture.Image")));
			this.btnDeletePicture.Location = new System.Drawing.Point(193, 231);
			this.btnDeletePicture.Name = "btnDeletePicture";
			this.btnDeletePicture.Size = new System.Drawing.Size(26, 25);
			this.btnDeletePicture.TabIndex = 79;
			this.btnDeletePicture.TabStop = false;
			this.btnDeletePicture.UseVisualStyleBackColor = true;
			this.btnDeletePicture.Click += new System.EventHandler(this.btnDeletePicture_Click);
			// 
			// txtFirstName
			// 
			this.txtFirstName.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.txtFirstName.Location = new System.Drawing.Point(392, 19);
			this.txtFirstName.Name = "txtFirstName";
			this.txtFirstName.Size = new System.Drawing.Size(221, 20);
			this.txtFirstName.TabIndex = 0;
			// 
			// txtLastName
			// 
			this.txtLastName.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.txtLastName.Location = new System.Drawing.Point(392, 45);
			this.txtLastName.Name = "txtLastName";
			this.txtLastName.Size = new System.Drawing.Size(221, 20);
			this.txtLastName.TabIndex = 1;
			// 
			// lblNotes
			// 
			this.lblNotes.BackColor = System.Drawing.Color.Transparent;
			this.lblNotes.Location = new System.Drawing.Point(302, 197);
			this.lblNotes.Name = "lblNotes";
			this.lblNotes.Size = new System.Drawing.Size(81, 15);
			this.lblNotes.TabIndex = 78;
			this.lblNotes.Text = "@Notes:";
			// 
			// lblAddress
			// 
			this.lblAddress.BackColor = System.Drawing.Color.Transparent;
			this.lblAddress.Location = new System.Drawing.Point(303, 126);
			this.lblAddress.Name = "lblAddress";
			this.lblAddress.Size = new System.Drawing.Size(81, 15);
			this.lblAddress.TabIndex = 78;
			this.lblAddress.Text = "@Address:";
			// 
			// lblFirstName
			// 
			this.lblFirstName.BackColor = System.Drawing.Color.Transparent;
			this.lblFirstName.Location = new System.Drawing.Point(303, 22);
			this.lblFirstName.Name = "lblFirstName";
			this.lblFirstName.Size = new System.Drawing.Size(81, 15);
			this.lblFirstName.TabIndex = 39;
			this.lblFirstName.Text = "@First Name:";
			// 
			// txtMobile
			// 
			this.txtMobile.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.txtMobile.Location = new System.Drawing.Point(392, 97);
			this.txtMobile.Name = "txtMobile";
			this.txtMobile.Size = new System.Drawing.Size(221, 20);
			this.txtMobile.TabIndex = 3;
			// 
			// lblLastName
			// 
			this.lblLastName.BackColor = System.Drawing.Color.Transparent;
			this.lblLastName.Location = new System.Drawing.Point(303, 48);
			this.lblLastName.Name = "lblLastName";
			this.lblLastName.Size = new System.Drawing.Size(81, 15);
			this.lblLastName.TabIndex = 40;
			this.lblLastName.Text = "@Last Name:";
			// 
			// lblMobile
			// 
			this.lblMobile.BackColor = System.Drawing.Color.Transparent;
			this.lblMobile.Location = new System.Drawing.Point(303, 100);
			this.lblMobile.Name = "lblMobile";
			this.lblMobile.Size = new System.Drawing.Size(81, 15);
			this.lblMobile.TabIndex = 77;
			this.lblMobile.Text = "@Mobile:";
			// 
			// picUserPicture
			// 
			this.picUserPicture.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.picUserPicture.Location = new System.Drawing.Point(20, 22);
			this.picUserPicture.Name = "picUserPicture";
			this.picUserPicture.Size = new System.Drawing.Size(199, 203);
			this.picUserPicture.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
			this.picUserPicture.TabIndex = 42;
			this.picUserPicture.TabStop = false;
			// 
			// txtNotes
			// 
			this.txtNotes.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.txtNotes.Location = new System.Drawing.Point(392, 194);
			this.txtNotes.Multiline = true;
			this.txtNotes.Name = "txtNotes";
			this.txtNotes.Size = new System.Drawing.Size(221, 62);
			this.txtNotes.TabIndex = 5;
			// 
			// txtAddress
			// 
			this.txtAddress.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.txtAddress.Location = new System.Drawing.Point(392, 123);
			this.txtAddress.Multiline = true;
			this.txtAddress.Name = "txtAddress";
			this.txtAddress.Size = new System.Drawing.Size(221, 65);
			this.txtAddress.TabIndex = 4;
			// 
			// btnSelectPicture
			// 
			this.btnSelectPicture.Location = new System.Drawing.Point(20, 231);
			this.btnSelectPicture.Name = "btnSelectPicture";
			this.btnSelectPicture.Size = new System.Drawing.Size(167, 25);
			this.btnSelectPicture.TabIndex = 43;
			this.btnSelectPicture.TabStop = false;
			this.btnSelectPicture.Text = "@Select picture";
			this.btnSelectPicture.UseVisualStyleBackColor = true;
			this.btnSelectPicture.Click += new System.EventHandler(this.btnSelectPicture_Click);
			// 
			// lblPhone
			// 
			this.lblPhone.BackColor = System.Drawing.Color.Transparent;
			this.lblPhone.Location = new System.Drawing.Point(303, 74);
			this.lblPhone.Name = "lblPhone";
			this.lblPhone.Size = new System.Drawing.Size(81, 15);
			this.lblPhone.TabIndex = 76;
			this.lblPhone.Text = "@Phone:";
			// 
			// txtPhone
			// 
			this.txtPhone.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.txtPhone.Location = new System.Drawing.Point(392, 71);
			this.txtPhone.Name = "txtPhone";
			this.txtPhone.Size = new System.Drawing.Size(221, 20);
			this.txtPhone.TabIndex = 2;
			// 
			// tabPage2
			// 
			this.tabPage2.BackColor = System.Drawing.SystemColors.Control;
			this.tabPage2.Controls.Add(this.grpWiegands);
			this.tabPage2.Controls.Add(this.grpTransmitterCodes);
			this.tabPage2.Controls.Add(this.grpButtonsLayout);
			this.tabPage2.Location = new System.Drawing.Point(4, 22);
			this.tabPage2.Name = "tabPage2";
			this.tabPage2.Padding = new System.Windows.Forms.Padding(3);
			this.tabPage2.Size = new System.Drawing.Size(757, 389);
			this.tabPage2.TabIndex = 1;
			this.tabPage2.Tag = "DEVICES";
			this.tabPage2.Text = "@Devices";
			// 
			// grpWiegands
			// 
			this.grpWiegands.Controls.Add(this.label3);
			this.grpWiegands.Controls.Add(this.lblWiegandCode);
			this.grpWiegands.Controls.Add(this.lblWiegandGroups);
			this.grpWiegands.Controls.Add(this.cboWiegandGroup4);
			this.grpWiegands.Controls.Add(this.cboWiegandGroup3);
			this.grpWiegands.Controls.Add(this.cboWiegandGroup2);
			this.grpWiegands.Controls.Add(this.cboWiegandGroup1);
			this.grpWiegands.Controls.Add(this.ucWiegandCard3);
			this.grpWiegands.Controls.Add(this.ucWiegandCard2);
			this.grpWiegands.Controls.Add(this.ucWiegandCard1);
			this.grpWiegands.Location = new System.Drawing.Point(7, 208);
			this.grpWiegands.Name = "grpWiegands";
			this.grpWiegands.Size = new System.Drawing.Size(616, 173);
			this.grpWiegands.TabIndex = 1;
			this.grpWiegands.TabStop = false;
			this.grpWiegands.Text = "@Wiegand cards";
			// 
			// label3
			// 
			this.label3.Location = new System.Drawing.Point(278, 29);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(231, 13);
			this.label3.TabIndex = 79;
			this.label3.Text = "@Hex code";
			this.label3.Visible = false;
			// 
			// lblWiegandCode
			// 
			this.lblWiegandCode.Location = new System.Drawing.Point(118, 29);
			this.lblWiegandCode.Name = "lblWiegandCode";
			this.lblWiegandCode.Size = new System.Drawing.Size(154, 13);
			this.lblWiegandCode.TabIndex = 79;
			this.lblWiegandCode.Text = "@Code";
			// 
			// lblWiegandGroups
			// 
			this.lblWiegandGroups.Location = new System.Drawing.Point(17, 29);
			this.lblWiegandGroups.Name = "lblWiegandGroups";
			this.lblWiegandGroups.Size = new System.Drawing.Size(57, 13);
			this.lblWiegandGroups.TabIndex = 78;
			this.lblWiegandGroups.Text = "@Groups";
			// 
			// cboWiegandGroup4
			// 
			this.cboWiegandGroup4.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cboWiegandGroup4.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.cboWiegandGroup4.FormattingEnabled = true;
			this.cboWiegandGroup4.Location = new System.Drawing.Point(20, 134);
			this.cboWiegandGroup4.Name = "cboWiegandGroup4";
			this.cboWiegandGroup4.Size = new System.Drawing.Size(50, 21);
			this.cboWiegandGroup4.TabIndex = 3;
			// 
			// cboWiegandGroup3
			// 
			this.cboWiegandGroup3.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cboWiegandGroup3.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.cboWiegandGroup3.FormattingEnabled = true;
			this.cboWiegandGroup3.Location = new System.Drawing.Point(20, 107);
			this.cboWiegandGroup3.Name = "cboWiegandGroup3";
			this.cboWiegandGroup3.Size = new System.Drawing.Size(50, 21);
			this.cboWiegandGroup3.TabIndex = 2;
			// 
			// cboWiegandGroup2
			// 
			this.cboWiegandGroup2.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cboWiegandGroup2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.cboWiegandGroup2.FormattingEnabled = true;
			this.cboWiegandGroup2.Location = new System.Drawing.Point(20, 80);
			this.cboWiegandGroup2.Name = "cboWiegandGroup2";
			this.cboWiegandGroup2.Size = new System.Drawing.Size(50, 21);
			this.cboWiegandGroup2.TabIndex = 1;
			// 
			// cboWiegandGroup1
			// 
			this.cboWiegandGroup1.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cboWiegandGroup1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.cboWiegandGroup1.FormattingEnabled = true;
			this.cboWiegandGroup1.Location = new System.Drawing.Point(20, 53);
			this.cboWiegandGroup1.Name = "cboWiegandGroup1";
			this.cboWiegandGroup1.Size = new System.Drawing.Size(50, 21);
			this.cboWiegandGroup1.TabIndex = 0;
			// 
			// grpTransmitterCodes
			// 
			this.grpTransmitterCodes.Controls.Add(this.lblTrasmitterType);
			this.grpTransmitterCodes.Controls.Add(this.ucTransmitter3);
			this.grpTransmitterCodes.Controls.Add(this.lblCodes);
			this.grpTransmitterCodes.Controls.Add(this.ucTransmitter2);
			this.grpTransmitterCodes.Controls.Add(this.ucTransmitter1);
			this.grpTransmitterCodes.Location = new System.Drawing.Point(372, 8);
			this.grpTransmitterCodes.Name = "grpTransmitterCodes";
			this.grpTransmitterCodes.Size = new System.Drawing.Size(251, 194);
			this.grpTransmitterCodes.TabIndex = 0;
			this.grpTransmitterCodes.TabStop = false;
			this.grpTransmitterCodes.Text = "@Transmitter codes";
			// 
			// lblTrasmitterType
			// 
			this.lblTrasmitterType.Location = new System.Drawing.Point(113, 39);
			this.lblTrasmitterType.Name = "lblTrasmitterType";
			this.lblTrasmitterType.Size = new System.Drawing.Size(100, 18);
			this.lblTrasmitterType.TabIndex = 2;
			this.lblTrasmitterType.Text = "@Type";
			// 
			// lblCodes
			// 
			this.lblCodes.Location = new System.Drawing.Point(16, 39);
			this.lblCodes.Name = "lblCodes";
			this.lblCodes.Size = new System.Drawing.Size(100, 18);
			this.lblCodes.TabIndex = 2;
			this.lblCodes.Text = "@Code";
			// 
			// grpButtonsLayout
			// 
			this.grpButtonsLayout.Controls.Add(this.uctb4);
			this.grpButtonsLayout.Controls.Add(this.uctb3);
			this.grpButtonsLayout.Controls.Add(this.uctb2);
			this.grpButtonsLayout.Controls.Add(this.uctb1);
			this.grpButtonsLayout.Location = new System.Drawing.Point(7, 6);
			this.grpButtonsLayout.Name = "grpButtonsLayout";
			this.grpButtonsLayout.Size = new System.Drawing.Size(359, 196);
			this.grpButtonsLayout.TabIndex = 0;
			this.grpButtonsLayout.TabStop = false;
			this.grpButtonsLayout.Text = "@Buttons";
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
			// btnClose
			// 
			this.btnClose.Location = new System.Drawing.Point(20, 90);
			this.btnClose.Name = "btnClose";
			this.btnClose.Size = new System.Drawing.Size(75, 36);
			this.btnClose.TabIndex = 1;
			this.btnClose.Text = "@Close";
			this.btnClose.UseVisualStyleBackColor = true;
			this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
			// 
			// panel1
			// 
			this.panel1.BackColor = System.Drawing.Color.LightSlateGray;
			this.panel1.Controls.Add(this.btnSave);
			this.panel1.Controls.Add(this.btnClose);
			this.panel1.Dock = System.Windows.Forms.DockStyle.Right;
			this.panel1.Location = new System.Drawing.Point(647, 0);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(118, 415);
			this.panel1.TabIndex = 1;
			// 
			// ucWiegandCard3
			// 
			this.ucWiegandCard3.Code = "";
			this.ucWiegandCard3.CodeShowFormat = default(SelriZo.Common.WiegandCodeFormat);
			this.ucWiegandCard3.Location = new System.Drawing.Point(118, 127);
			this.ucWiegandCard3.Name = "ucWiegandCard3";
			this.ucWiegandCard3.Size = new System.Drawing.Size(493, 41);
			this.ucWiegandCard3.TabIndex = 6;
			// 
			// ucWiegandCard2
			// 
			this.ucWiegandCard2.Code = "";
			this.ucWiegandCard2.CodeShowFormat = default(SelriZo.Common.WiegandCodeFormat);
			this.ucWiegandCard2.Location = new System.Drawing.Point(118, 86);
			this.ucWiegandCard2.Name = "ucWiegandCard2";
			this.ucWiegandCard2.Size = new System.Drawing.Size(493, 45);
			this.ucWiegandCard2.TabIndex = 5;
			// 
			// ucWiegandCard1
			// 
			this.ucWiegandCard1.Code = "";
			this.ucWiegandCard1.CodeShowFormat = default(SelriZo.Common.WiegandCodeFormat);
			this.ucWiegandCard1.Location = new System.Drawing.Point(118, 45);
			this.ucWiegandCard1.Name = "ucWiegandCard1";
			this.ucWiegandCard1.Size = new System.Drawing.Size(493, 45);
			this.ucWiegandCard1.TabIndex = 4;
			// 
			// ucTransmitter3
			// 
			this.ucTransmitter3.Code = "   -";
			this.ucTransmitter3.Location = new System.Drawing.Point(16, 132);
			this.ucTransmitter3.Name = "ucTransmitter3";
			this.ucTransmitter3.Size = new System.Drawing.Size(226, 30);
			this.ucTransmitter3.TabIndex = 3;
			transmitter3.Code = "";
			transmitter3.Type = default(SelriZo.Common.TransmitterType);
			this.ucTransmitter3.Transmitter = transmitter3;
			// 
			// ucTransmitter2
			// 
			this.ucTransmitter2.Code = "   -";
			this.ucTransmitter2.Location = new System.Drawing.Point(16, 96);
			this.ucTransmitter2.Name = "ucTransmitter2";
			this.ucTransmitter2.Size = new System.Drawing.Size(226, 30);
			this.ucTransmitter2.TabIndex = 2;
			transmitter2.Code = "";
			transmitter2.Type = default(SelriZo.Common.TransmitterType);
			this.ucTransmitter2.Transmitter = transmitter2;
			// 
			// ucTransmitter1
			// 
			this.ucTransmitter1.Code = "   -";
			this.ucTransmitter1.Location = new System.Drawing.Point(16, 60);
			this.ucTransmitter1.Name = "ucTransmitter1";
			this.ucTransmitter1.Size = new System.Drawing.Size(226, 30);
			this.ucTransmitter1.TabIndex = 1;
			transmitter1.Code = "";
			transmitter1.Type = default(SelriZo.Common.TransmitterType);
			this.ucTransmitter1.Transmitter = transmitter1;
			// 
			// uctb4
			// 
			this.uctb4.Location = new System.Drawing.Point(182, 108);
			this.uctb4.Name = "uctb4";
			this.uctb4.Size = new System.Drawing.Size(169, 82);
			this.uctb4.TabIndex = 3;
			// 
			// uctb3
			// 
			this.uctb3.Location = new System.Drawing.Point(7, 108);
			this.uctb3.Name = "uctb3";
			this.uctb3.Size = new System.Drawing.Size(169, 82);
			this.uctb3.TabIndex = 2;
			// 
			// uctb2
			// 
			this.uctb2.Location = new System.Drawing.Point(182, 20);
			this.uctb2.Name = "uctb2";
			this.uctb2.Size = new System.Drawing.Size(169, 82);
			this.uctb2.TabIndex = 1;
			// 
			// uctb1
			// 
			this.uctb1.Location = new System.Drawing.Point(7, 20);
			this.uctb1.Name = "uctb1";
			this.uctb1.Size = new System.Drawing.Size(169, 82);
			this.uctb1.TabIndex = 0;
			// 
			// UserEditForm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackColor = System.Drawing.SystemColors.Control;
			this.ClientSize = new System.Drawing.Size(765, 415);
			this.Controls.Add(this.panel1);
			this.Controls.Add(this.tabControl1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.Name = "UserEditForm";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "UserEditForm";
			this.Load += new System.EventHandler(this.UserEditForm_Load);
			this.tabControl1.ResumeLayout(false);
			this.tabPage1.ResumeLayout(false);
			this.grpTechnicalData.ResumeLayout(false);
			this.grpPersonalData.ResumeLayout(false);
			this.grpPersonalData.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.picUserPicture)).EndInit();
			this.tabPage2.ResumeLayout(false);
			this.grpWiegands.ResumeLayout(false);
			this.grpTransmitterCodes.ResumeLayout(false);
			this.grpButtonsLayout.ResumeLayout(false);
			this.panel1.ResumeLayout(false);
			this.ResumeLayout(false);
		}
		#endregion

		#region Constructors & Destructor
		/// <summary>
		/// Opens the form for a fresh User. Setting CurrentUser loads the blank controls, and
		/// SetFormView then picks the mode from that user's Id.
		/// </summary>
		public UserEditForm()
		{
			InitializeComponent();
			SetupCombos();
			SetupWiegandFormat();
			CurrentUser = new User();
		}

		public UserEditForm(User user)
		{
			InitializeComponent();
			// Combos and card formats must be bound before CurrentUser is set, because
			// GetObjectData assigns SelectedValue into these sources.
			SetupCombos();
			SetupWiegandFormat();
			CurrentUser = user;
		}

		/// <summary>
		/// Sets the validation mask for Wiegand card readers based on the current system-wide format setting.
		/// </summary>
		/// <remarks>This method updates the CodeShowFormat and CodeInputFormat properties of up to three
		/// UcWiegandCard controls found within the grpWiegands control. This should be called after the session's
		/// WiegandFormat has been determined, typically during form initialization.</remarks>
		private void SetupWiegandFormat()
		{
			for (int i = 1; i <= MAX_DEVICES_NUM; i++)
			{
				// Cards are looked up by name. A missing control is skipped, not treated as an
				// error.
				var cr = grpWiegands.Controls[$"ucWiegandCard{i}"] as UcWiegandCard;
				if (cr == null) continue;
				cr.CodeShowFormat = CurrentSession.WiegandFormat;
				cr.CodeInputFormat = CurrentSession.WiegandFormat;
			}
		}

		private void SetupCombos()
		{
			loadTime = true;

			UIUtils.SetupComboSource(cboTimeSchedule, UiDataSources.TimeSchedules);
			UIUtils.SetupComboSource(cboStatus, UiDataSources.UserStatuses);

			// Slot 1 draws only from active groups, while slots 2 to 4 can take any group.
			// CheckData refuses to save when slot 1 has no value.
			UIUtils.SetupComboSource(cboGroup1, UiDataSources.RalrefenActiveGroups);
			UIUtils.SetupComboSource(cboGroup2, UiDataSources.RalrefenGroups);
			UIUtils.SetupComboSource(cboGroup3, UiDataSources.RalrefenGroups);
			UIUtils.SetupComboSource(cboGroup4, UiDataSources.RalrefenGroups);

			// Relay choices come from a fixed source. The button group combos are instead rebound
			// by UpdateAvailableGroups from the user's groups.
			UIUtils.SetupComboSource(uctb1.cboRelay, UiDataSources.ButtonRelays);
			UIUtils.SetupComboSource(uctb2.cboRelay, UiDataSources.ButtonRelays);
			UIUtils.SetupComboSource(uctb3.cboRelay, UiDataSources.ButtonRelays);
			UIUtils.SetupComboSource(uctb4.cboRelay, UiDataSources.ButtonRelays);

			loadTime = false;
		}

		/// <summary>
		/// The value must not be null, because GetObjectData and SetFormView both read from it.
		/// Assigning the same instance again keeps any unsaved control edits and only refreshes the
		/// mode.
		/// </summary>
		public User CurrentUser
		{
			get
			{
				return _currentUser;
			}
			set
			{
				// Controls reload only when a different reference is assigned. The view is
				// refreshed on every assignment.
				bool UserChanged = (_currentUser != value);
				if (UserChanged)
				{
					_currentUser = value;
					GetObjectData();
				}
				SetFormView();
			}
		}

		/// <summary>
		/// Sets the view for the form based on item status
		/// </summary>
		private void SetFormView()
		{
			// An Id of 0 means the user is not stored yet. For example, a user with Id 12 opens in
			// Edit mode and the save button shows the UPDATE text.
			if (_currentUser.Id != 0) View = FormView.Edit;
			else View = FormView.AddNew;
		}

		private SortedList<int, string> AvailableGroups
		{
			get { return _availableGroups; }
			set { _availableGroups = value; }
		}

		public FormView View
		{
			get { return _view; }
			set
			{
				_view = value;
				SetFormViewAppearance();
			}
		}
		#endregion

		#region Properties
		/// <summary>
		/// Reads and writes go straight to the user's PictureFilename. A picture change therefore
		/// lands on the user object at once, before any validation or save.
		/// </summary>
		protected string UserPicture
		{
			get { return _currentUser.PictureFilename; }
			set
			{
				// Null is stored as empty, which ShowUserPicture treats as "no picture".
				_currentUser.PictureFilename = value ?? string.Empty;
				ShowUserPicture();
			}
		}

		/// <summary>
		/// Resolves the stored file name through UIUtils.ReadUserImage. An empty name clears the
		/// box without attempting a read.
		/// </summary>
		private void ShowUserPicture()
		{
			if (!string.IsNullOrEmpty(_currentUser.PictureFilename))
			{
				picUserPicture.Image = UIUtils.ReadUserImage(_currentUser.PictureFilename);
			}
			else
			{
				picUserPicture.Image = null;
			}
		}
		#endregion

		#region SetView
		private void SetFormViewAppearance()
		{
			// Every view other than AddNew, including Edit, gets the UPDATE text.
			if (View.Equals(FormView.AddNew))
			{
				btnSave.Text = DictionaryHelper.GetString(DictionaryConstants.ADD);
			}
			else
			{
				btnSave.Text = DictionaryHelper.GetString(DictionaryConstants.UPDATE);
			}
		}
		#endregion

		#region SetObjectData
		/// <summary>
		/// Fills the controls in order: text fields, schedule and status, picture, the four groups,
		/// then the devices and the shared button and card settings. Groups use indexes 1 to 4 and
		/// devices use 1 to MAX_DEVICES_NUM, so the user's collections must hold those indexes.
		/// </summary>
		private void GetObjectData()
		{
			txtFirstName.Text = _currentUser.FirstName;
			txtLastName.Text = _currentUser.LastName;
			txtAddress.Text = _currentUser.Address;
			txtMobile.Text = _currentUser.Mobile;
			txtPhone.Text = _currentUser.Phone;
			txtNotes.Text = _currentUser.Notes;
			cboTimeSchedule.SelectedValue = _currentUser.TimeScheduleId;
			cboStatus.SelectedValue = _currentUser.Status;

			// The picture box is set directly here rather than through UserPicture, so loading
			// does not rewrite the file name on the user.
			if (!string.IsNullOrEmpty(_currentUser.PictureFilename))
			{
				picUserPicture.Image = UIUtils.ReadUserImage(_currentUser.PictureFilename);
			}
			else
			{
				picUserPicture.Image = null;
			}

			for (int i = 1; i <= 4; i++)
			{
				var combo = grpTechnicalData.Controls[string.Format("cboGroup{0}", i)] as ComboBox;
				// With loadTime false, a changed selection here can fire AvailableGroupsChanged.
				// The explicit rebuild after the loop still runs once all four groups are set.
				combo.SelectedValue = _currentUser.RalrefenGroups[i];
			}
			// Must follow the group assignments above, since the button and card group lists are
			// derived from them.
			UpdateAvailableGroups();

			bool transmitterExists = false;
			bool wiegandExists = false;
			for (int i = 1; i <= MAX_DEVICES_NUM; i++)
			{
				var ucs = grpTransmitterCodes.Controls[string.Format("ucTransmitter{0}", i)] as UcTransmitter;
				// Transmitters[i] is handed to the control. PutObjectData later reads Code and
				// Type back from the control's Transmitter property.
				ucs.Transmitter = _currentUser.Transmitters[i];
				if (!string.IsNullOrEmpty(_currentUser.Transmitters[i].Code)) transmitterExists = true;

				var wgs = grpWiegands.Controls[string.Format("ucWiegandCard{0}", i)] as UcWiegandCard;
				// Only the card code is loaded here. The card group combos are filled once, below,
				// from card 1.
				wgs.Code = _currentUser.Wiegands[i].Code;
				if (!string.IsNullOrEmpty(_currentUser.Wiegands[i].Code)) wiegandExists = true;
			}

			// The button layout is loaded only when at least one transmitter has a code. Otherwise
			// the button combos keep their current selection.
			if (transmitterExists)
			{
				for (int i = 1; i <= 4; i++)
				{
					var uctb = grpButtonsLayout.Controls[string.Format("uctb{0}", i)] as UcTransmitterButton;
					// Button settings are read from transmitter 1 only, because on save the same
					// layout is written to every transmitter.
					uctb.cboGroup.SelectedValue = _currentUser.Transmitters[1].Buttons[i].RalrefenGroup;
					uctb.cboRelay.SelectedValue = _currentUser.Transmitters[1].Buttons[i].Relay;
				}
			}

			if (wiegandExists)
			{
				for (int i = 1; i <= 4; i++)
				{
					var combo = grpWiegands.Controls[string.Format("cboWiegandGroup{0}", i)] as ComboBox;
					combo.SelectedValue = _currentUser.Wiegands[1].RalrefenGroups[i];
				}
			}
		}

		/// <summary>
		/// Writes the controls back into the user, mirroring GetObjectData. It is called only from
		/// CheckData, after every check has passed.
		/// </summary>
		private void PutObjectData()
		{
			_currentUser.FirstName = txtFirstName.Text;
			_currentUser.LastName = txtLastName.Text;
			_currentUser.Address = txtAddress.Text;
			_currentUser.Mobile = txtMobile.Text;
			_currentUser.Phone = txtPhone.Text;
			_currentUser.Notes = txtNotes.Text;
			// Unboxing requires each of these combos to hold a selected value.
			_currentUser.TimeScheduleId = (int)cboTimeSchedule.SelectedValue;
			_currentUser.Status = (UserStatus)cboStatus.SelectedValue;

			picUserPicture.Image = UIUtils.ReadUserImage(_currentUser.PictureFilename);

			for (int i = 1; i <= 4; i++)
			{
				var combo = grpTechnicalData.Controls[string.Format("cboGroup{0}", i)] as ComboBox;
				_currentUser.RalrefenGroups[i] = (int)combo.SelectedValue;
			}

			// Transmitter Codes
			bool transmitterExists = false;
			bool wiegandExists = false;
			for (int i = 1; i <= MAX_DEVICES_NUM; i++)
			{
				var ucs = grpTransmitterCodes.Controls[string.Format("ucTransmitter{0}", i)] as UcTransmitter;
				// Only Code and Type are copied per slot. Button settings are written after the
				// loop.
				_currentUser.Transmitters[i].Code = ucs.Transmitter.Code;
				_currentUser.Transmitters[i].Type = ucs.Transmitter.Type;
				if (!string.IsNullOrEmpty(ucs.Transmitter.Code))
				{
					transmitterExists = true;
				}

				var wgs = grpWiegands.Controls[string.Format("ucWiegandCard{0}", i)] as UcWiegandCard;
				_currentUser.Wiegands[i].Code = wgs.Code;
				if (!string.IsNullOrEmpty(_currentUser.Wiegands[i].Code)) wiegandExists = true;
			}

			// When no transmitter has a code, the stored button settings are left as they were.
			if (transmitterExists)
			{
				// Every transmitter slot, including ones with no code, receives the same four
				// button settings, so the layout is shared by all of the user's transmitters.
				for (int j = 1; j <= MAX_DEVICES_NUM; j++)
				{
					for (int i = 1; i <= 4; i++)
					{
						var uctb = grpButtonsLayout.Controls[string.Format("uctb{0}", i)] as UcTransmitterButton;
						_currentUser.Transmitters[j].Buttons[i].RalrefenGroup = (int)uctb.cboGroup.SelectedValue;
						_currentUser.Transmitters[j].Buttons[i].Relay = (int)uctb.cboRelay.SelectedValue;
					}
				}
			}

			// In the same way, the card groups stay unchanged when no card has a code.
			if (wiegandExists)
			{
				for (int i = 1; i <= 4; i++)
				{
					var combo = grpWiegands.Controls[string.Format("cboWiegandGroup{0}", i)] as ComboBox;
					// Card groups are stored on card 1 only and are shared by all cards, mirroring
					// how GetObjectData reads them back.
					_currentUser.Wiegands[1].RalrefenGroups[i] = (int)combo.SelectedValue;
				}
			}
		}
		#endregion

		#region SelectPicture
		private void btnSelectPicture_Click(object sender, EventArgs e)
		{
			SelectImageFile();
		}

		/// <summary>
		/// Single-file picker with a fixed image filter and a localized title.
		/// </summary>
		private void SelectImageFile()
		{
			using (OpenFileDialog dlg = new OpenFileDialog())
			{
				string filter = "@Picture files (*.BMP;*.JPG;*.GIF;*.PNG)|*.BMP;*.JPG;*.GIF;*.PNG";
				dlg.Filter = filter;
				dlg.Title = DictionaryHelper.GetString(DictionaryConstants.SELECT_USER_PICTURE);
				dlg.Multiselect = false;
				DialogResult Result = dlg.ShowDialog();
				if (!Result.Equals(DialogResult.OK)) return;

				// Only the file name is kept on the user, so the image is later resolved by name
				// through UIUtils.ReadUserImage. A cancelled dialog leaves the picture unchanged.
				UIUtils.SaveUserImage(dlg.FileName);
				// Setting UserPicture updates the user's file name and redisplays the image
				// through ShowUserPicture.
				UserPicture = System.IO.Path.GetFileName(dlg.FileName);
			}
		}
		#endregion

		#region Validation
		/// <summary>
		/// Wired in InitializeComponent to SelectedValueChanged of all four user group combos.
		/// </summary>
		private void AvailableGroupsChanged(object sender, EventArgs e)
		{
			UpdateAvailableGroups();
		}

		private void UpdateAvailableGroups()
		{
			// SetupCombos raises SelectedValueChanged while binding. This guard stops those events
			// from rebuilding the derived lists from half-bound combos.
			if (loadTime) return;
			ComboBox cbo;
			string controlName = string.Empty;
			// The lists are cleared in place rather than replaced. The combos are rebound to these
			// same objects below through new BindingSources.
			_availableGroups.Clear();
			_availableValidGroups.Clear();

			// Key 0 with an empty description is always the first entry and stands for "no group".
			// Only the valid list excludes it.
			_availableGroups.Add(0, string.Empty);
			// Slots are read in order 1 to 4, but SortedList keeps its entries ordered by key, so
			// the combos list groups by number, not by slot.
			for (int i = 1; i <= 4; i++)
			{
				controlName = string.Format("cboGroup{0}", i);
				cbo = grpTechnicalData.Controls[controlName] as ComboBox;
				if (cbo != null && cbo.SelectedValue != null)
				{
					// The group combos are expected to be bound to DataRowView items with "ID" and
					// "Description" columns. Any other item type fails this cast.
					int Key = (int)((System.Data.DataRowView)cbo.SelectedItem)["ID"];
					// Picking the same group in two combos yields one entry. For example, choosing
					// 3, 3, 5 and 0 gives {0, 3, 5} and valid {3, 5}.
					if (!_availableGroups.ContainsKey(Key))
					{
						_availableGroups.Add(Key, ((System.Data.DataRowView)cbo.SelectedItem)["Description"].ToString());
						if (Key != 0) _availableValidGroups.Add(Key, ((System.Data.DataRowView)cbo.SelectedItem)["Description"].ToString());
					}
				}
			}

			for (int i = 1; i <= 4; i++)
			{
				controlName = string.Format("uctb{0}", i);
				var uctb = grpButtonsLayout.Controls[controlName] as UcTransmitterButton;
				if (uctb != null)
				{
					// Button group combos only ever offer groups actually assigned to the user.
					UpdateComboSource(uctb.cboGroup, true);
				}

				controlName = string.Format("cboWiegandGroup{0}", i);
				cbo = grpWiegands.Controls[controlName] as ComboBox;
				if (cbo != null)
				{
					// Only the first card group must be a real group. Groups 2 to 4 may stay empty
					// (key 0).
					UpdateComboSource(cbo, (i==1));
				}
			}
		}

		private void UpdateComboSource(ComboBox combo, bool validGroupsOnly)
		{
			// A new BindingSource is built on each call. The earlier selection is kept when the
			// same entry is still offered, otherwise it falls back to the first entry. A combo
			// that had no selection is left as bound.
			object saveSelectedItem = combo.SelectedItem;
			var BindingSource = new System.Windows.Forms.BindingSource();
			// The list without key 0 is used here, so a combo bound this way can never select "no
			// group".
			if (validGroupsOnly) BindingSource.DataSource = _availableValidGroups;
			else BindingSource.DataSource = _availableGroups;

			// Update data
			combo.DataSource = BindingSource;
			// SortedList entries are KeyValuePair items, so Value is displayed and Key becomes
			// SelectedValue. The int casts in PutObjectData rely on this.
			combo.DisplayMember = "Value";
			combo.ValueMember = "Key";
			if (saveSelectedItem != null)
			{
				// KeyValuePair is a struct, so Contains matches an entry with the same key and
				// description. For example, a button set to group 3 keeps it while 3 is still
				// chosen in some user group combo. If 3 is dropped, the button moves to index 0.
				if (combo.Items.Contains(saveSelectedItem)) combo.SelectedItem = saveSelectedItem;
				else combo.SelectedIndex = 0;
			}
		}
		#endregion

		#region ManageEvents
		private void btnSave_Click(object sender, EventArgs e)
		{
			SaveUser();
		}

		/// <summary>
		/// Validates, then hands the already updated user to the current site. A failed check
		/// returns here without a further message, because CheckData shows its own.
		/// </summary>
		private void SaveUser()
		{
			if (CheckData())
			{
				string Message;
				MessageBoxIcon Icon;
				// Captured before the call, so the message matches the requested operation even if
				// the call assigns an Id.
				bool IsAddOp = (_currentUser.Id == 0);
				// AddUpdateUser receives the same object the caller passed in, with the changes
				// from PutObjectData already applied.
				if (CurrentSession.CurrentSite.AddUpdateUser(_currentUser))
				{
					Message = IsAddOp ? DictionaryHelper.GetString(DictionaryConstants.USER_SUCCESSFULLY_ADDED) : DictionaryHelper.GetString(DictionaryConstants.USER_SUCCESSFULLY_UPDATED);
					Icon = MessageBoxIcon.Asterisk;
					// Setting DialogResult closes the modal dialog. On failure the form stays open
					// for correction.
					DialogResult = System.Windows.Forms.DialogResult.OK;
				}
				else
				{
					Message = IsAddOp ? DictionaryHelper.GetString(DictionaryConstants.ERROR_ADDING_USER) : DictionaryHelper.GetString(DictionaryConstants.ERROR_SAVING_USER);
					Icon = MessageBoxIcon.Warning;
				}
				MessageBox.Show(Message, DictionaryHelper.GetString(DictionaryConstants.RALREFEN_SITE_MANAGER), MessageBoxButtons.OK, Icon);
				// The view is recomputed from Id after the call, so if the save assigned an Id the
				// button text switches from add to update. This line runs after a failed save too.
				View = (_currentUser.Id == 0) ? FormView.AddNew : FormView.Edit;
			}
		}

		/// <summary>
		/// Returns true after copying the controls into the user. Otherwise it returns false after
		/// a warning and moves focus to the first bad control. Names are checked first, then group
		/// 1, then the device codes.
		/// </summary>
		private bool CheckData()
		{
			Control ctrl = null;
			string Caption = DictionaryHelper.GetString(DictionaryConstants.CHECK_INPUT_DATA);
			string Message = string.Empty;

			// Only empty text fails. A name made of spaces passes IsNullOrEmpty.
			if (string.IsNullOrEmpty(txtFirstName.Text))
			{
				ctrl = txtFirstName;
				Message = DictionaryHelper.GetString(DictionaryConstants.PLEASE_TYPE_USER_FIRST_NAME);
			}
			else if (string.IsNullOrEmpty(txtLastName.Text))
			{
				ctrl = txtLastName;
				Message = DictionaryHelper.GetString(DictionaryConstants.PLEASE_TYPE_USER_LAST_NAME);
			}
			else if (cboGroup1.SelectedValue == null)
			{
				// Only a controller of the site gives a group to choose.
				ctrl = cboGroup1;
				Message = DictionaryHelper.GetString(DictionaryConstants.NO_CONTROLLER_SELECTED);
			}
			else
			{
				// Checks run in this order and only the first failure is reported: transmitters
				// before cards, and incomplete before duplicate.
				int idx;
				if ((idx = IncompleteTransmitterCodeExists()) != 0)
				{
					ctrl = grpTransmitterCodes.Controls[string.Format("ucTransmitter{0}", idx)];
					Message = DictionaryHelper.GetString(DictionaryConstants.INCORRECT_TRANSMITTER_CODE);
				}
				else if ((idx = DuplicateTransmitterCodeExists()) != 0)
				{
					ctrl = grpTransmitterCodes.Controls[string.Format("ucTransmitter{0}", idx)];
					Message = DictionaryHelper.GetString(DictionaryConstants.IDENTICAL_TRANSMITTER_CODES);
				}
				else if ((idx = IncompleteWiegandCodeExists()) != 0)
				{
					ctrl = grpWiegands.Controls[string.Format("ucWiegandCard{0}", idx)];
					Message = DictionaryHelper.GetString(DictionaryConstants.INCORRECT_WIEGAND_CODE);
				}
				else if ((idx = DuplicateWiegandCodeExists()) != 0)
				{
					ctrl = grpWiegands.Controls[string.Format("ucWiegandCard{0}", idx)];
					Message = DictionaryHelper.GetString(DictionaryConstants.IDENTICAL_WIEGAND_CODES);
				}
			}

			// On failure nothing is copied into the user, so the edited object keeps its prior
			// values.
			if (!string.IsNullOrEmpty(Message))	// error found
			{
				MessageBox.Show(Message, Caption, MessageBoxButtons.OK, MessageBoxIcon.Warning);
				// Every branch that sets Message also sets ctrl, so ctrl is not null here.
				ctrl.Focus();
				return false;
			}

			PutObjectData(); // copio i dati dai control nell'oggetto
			return true;
		}

		/// <summary>
		/// Returns the first slot, 1 to MAX_DEVICES_NUM, whose card control reports invalid data,
		/// or 0 if all of them pass. What counts as incomplete is decided by
		/// UcWiegandCard.CheckData.
		/// </summary>
		private int IncompleteWiegandCodeExists()
		{
			int idx = 0;
			for (int i = 1; i <= MAX_DEVICES_NUM; i++)
			{
				var cr = grpWiegands.Controls[string.Format("ucWiegandCard{0}", i)] as UcWiegandCard;
				if (!cr.CheckData())
				{
					idx = i;
					break;
				}
			}
			return idx;
		}

		/// <summary>
		/// Same scan for transmitters: the first slot whose UcTransmitter.CheckData fails, or 0 if
		/// none fails.
		/// </summary>
		private int IncompleteTransmitterCodeExists()
		{
			int idx = 0;
			for (int i = 1; i <= MAX_DEVICES_NUM; i++)
			{
				var ucs = grpTransmitterCodes.Controls[string.Format("ucTransmitter{0}", i)] as UcTransmitter;
				if (!ucs.CheckData())
				{
					idx = i;
					break;
				}
			}
			return idx;
		}

		/// <summary>
		/// Checks all the Wiegand card codes arguments, if there are duplicate values.
		/// </summary>
		private int DuplicateWiegandCodeExists()
		{
			int idx = 0;
			// Holds the non-empty codes seen so far. List.Contains compares strings ordinally, so
			// codes that differ only in case are not duplicates.
			List<string> codes = new List<string>();
			for (int i = 1; i <= MAX_DEVICES_NUM; i++)
			{
				var cr = grpWiegands.Controls[string.Format("ucWiegandCard{0}", i)] as UcWiegandCard;
				string code = cr.Code;
				// Empty codes are never added, so any number of blank slots is allowed. The index
				// returned is the later duplicate, e.g. codes "A", "", "A" give 3. A result of 0
				// means no duplicate.
				if (codes.Contains(code))
				{
					idx = i;
					break;
				}
				if (!string.IsNullOrEmpty(code)) codes.Add(code);
			}
			return idx;
		}

		/// <summary>
		/// Checks if there are duplicated transmitter codes in the collection.
		/// </summary>
		private int DuplicateTransmitterCodeExists()
		{
			int idx = 0;
			List<string> codes = new List<string>();
			for (int i = 1; i <= MAX_DEVICES_NUM; i++)
			{
                var ucs = grpTransmitterCodes.Controls[string.Format("ucTransmitter{0}", i)] as UcTransmitter;
				// Reads the code from the control's Transmitter, the same property PutObjectData
				// copies from.
				string code = ucs.Transmitter.Code;
				// Same rule as for cards. Blank slots never count as duplicates, and the later
				// slot of a repeated pair is returned.
				if (codes.Contains(code))
				{
					idx = i;
					break;
				}
				if (!string.IsNullOrEmpty(code)) codes.Add(code);
			}
			return idx;
		}
		#endregion

		/// <summary>
		/// Localization runs on load rather than in the constructor. Focus then goes to the first
		/// name field.
		/// </summary>
		private void UserEditForm_Load(object sender, EventArgs e)
		{
			LocalizeThis();
			txtFirstName.Focus();
		}

		private void LocalizeThis()
		{
			// Localize 'this' controls
			this.Text = DictionaryHelper.GetString(DictionaryConstants.ADD_NEW_USER);

			tabPage1.Text = DictionaryHelper.GetString(DictionaryConstants.GENERAL_DATA);
			grpTechnicalData.Text = DictionaryHelper.GetString(DictionaryConstants.TECHNICAL_DATA);
			lblGroups.Text = DictionaryHelper.GetString(DictionaryConstants.GROUPS) + ":";
			lblStatus.Text = DictionaryHelper.GetString(DictionaryConstants.STATUS) + ":";
			lblTimeSchedule.Text = DictionaryHelper.GetString(DictionaryConstants.TIME_SCHEDULE) + ":";

			grpPersonalData.Text = DictionaryHelper.GetString(DictionaryConstants.PERSONAL_DATA);
			lblNotes.Text = DictionaryHelper.GetString(DictionaryConstants.NOTES) + ":";
			lblAddress.Text = DictionaryHelper.GetString(DictionaryConstants.ADDRESS) + ":";
			lblFirstName.Text = DictionaryHelper.GetString(DictionaryConstants.FIRST_NAME) + ":";
			lblLastName.Text = DictionaryHelper.GetString(DictionaryConstants.LAST_NAME) + ":";
			lblMobile.Text = DictionaryHelper.GetString(DictionaryConstants.MOBILE) + ":";
			btnSelectPicture.Text = DictionaryHelper.GetString(DictionaryConstants.SELECT_PICTURE);
			lblPhone.Text = DictionaryHelper.GetString(DictionaryConstants.PHONE) + ":";

			tabPage2.Text = DictionaryHelper.GetString(DictionaryConstants.DEVICES);
			grpWiegands.Text = DictionaryHelper.GetString(DictionaryConstants.WIEGAND_CARDS);
			label3.Text = DictionaryHelper.GetString(DictionaryConstants.HEX_CODE);
			// The label shows the session's code format, looked up in WiegandCodeFormats by
			// CurrentSession.WiegandFormat.
			lblWiegandCode.Text = $"{DictionaryHelper.GetString(DictionaryConstants.CODE)} ({UiDataSources.WiegandCodeFormats[CurrentSession.WiegandFormat]})";
			lblWiegandGroups.Text = DictionaryHelper.GetString(DictionaryConstants.GROUPS);
			grpTransmitterCodes.Text = DictionaryHelper.GetString(DictionaryConstants.TRANSMITTER_CODES);
			lblTrasmitterType.Text = DictionaryHelper.GetString(DictionaryConstants.TYPE);
			lblCodes.Text = DictionaryHelper.GetString(DictionaryConstants.CODE);
			grpButtonsLayout.Text = DictionaryHelper.GetString(DictionaryConstants.BUTTONS);

			// The save button's text follows the view.
			SetFormViewAppearance();
			btnClose.Text = DictionaryHelper.GetString(DictionaryConstants.CLOSE);

			// Buttons are lettered A to D in slot order 1 to 4.
			uctb1.Text = DictionaryHelper.GetString(DictionaryConstants.BUTTON) + " A";
			uctb2.Text = DictionaryHelper.GetString(DictionaryConstants.BUTTON) + " B";
			uctb3.Text = DictionaryHelper.GetString(DictionaryConstants.BUTTON) + " C";
			uctb4.Text = DictionaryHelper.GetString(DictionaryConstants.BUTTON) + " D";
		}

		private void btnClose_Click(object sender, EventArgs e)
		{
			// Cancel closes the modal dialog without saving. A picture change already made through
			// UserPicture stays on the user object.
			DialogResult = System.Windows.Forms.DialogResult.Cancel;
		}

		private void btnDeletePicture_Click(object sender, EventArgs e)
		{
			// This only clears the user's file name. The saved image file is not touched here.
			UserPicture = string.Empty;
		}
	}
}
