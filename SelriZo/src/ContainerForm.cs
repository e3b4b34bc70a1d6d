/*
 * Runs the main window, which shows one shared page form at a time inside a body panel and
 * switches pages from a side bar of groups and items. The constructor builds the side bar,
 * attaches navigation and session handlers, localizes the header and opens the site list. Session
 * events for site, controller and user show or hide their side bar groups, refresh the header
 * labels and, when a value is set, open that context's main page. The fields currentGroup and
 * currentItem are shared by the click handlers, ShowForm and LocalizeThis, and LocalizeThis
 * rebuilds the title from them after a language change. A close started by the user goes through
 * readiness checks and a confirmation, then releases the session site and all connections.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using SelriZo;
using UiControls;
using SelriZo.AccessPersistence;
using SelriZo.Common;
using SelriZo.Dictionary;

namespace SelriZo {
    /// <summary>
    /// Main window. Child pages are shown inside pnlBody and picked from the ebLeft side bar. The
    /// header labels and the visible groups follow CurrentSession events, so this form only reacts
    /// to session changes and does not own the session state.
    /// </summary>
    public class ContainerForm : Form
    {
        #region declarations
        /// <summary>
        /// imlLarge and imlSmall register the same 45 keys in the same order, indexes 0 to 44.
        /// InitExplorerBar refers to icons by these key names, so an icon key added to one list
        /// belongs in the other as well.
        /// </summary>
        protected internal ImageList imlLarge;
        protected internal ImageList imlSmall;
        internal Panel Panel3;
        internal Label lblLogo;
        private Panel panel1;
        private Panel pnlTop;
        private Panel pnlBody;
        private Label lblCurrentAccess;
        private Label lblCurrentAccessCaption;
        private Label lblCurrentController;
        private Label lblCurrentControllerCaption;
        private Label lblCurrentSite;
        private Label lblCurrentSiteCaption;
        private Panel pnlTitle;
        internal Label label1;
        private Label lblControllerOnLine;
        private Label blbControllerOnLineCaption;
        private Label lblContent;
        private Button btnIncreaseFont;
        private Button btnDecreaseFont;
        private ExplorerBar ebLeft;
        private Label lblCurrentUser;
        private Label lblCurrentUserCaption;
        private PictureBox picLogo;
        private PictureBox picRealtimeEvents;
        private PictureBox picConnect;
        /// <summary>
        /// Holds exactly two keyed images, "online" and "offline". StartFormLogics and
        /// CurrentController_ConnectionStateChanged choose between them by key.
        /// </summary>
        private ImageList imlConnect;
        private Button btnQuit;
        private Label lblConnectionData;
        private IContainer components;

        /// <summary>The currently displayed <see cref="ExplorerGroup"/>.</summary>
        private ExplorerGroup currentGroup;

        /// <summary>The currently displayed <see cref="ExplorerItem"/>, or null when a whole group is shown.</summary>
        private ExplorerItem currentItem;

        /// <summary>
        /// Numeric dictionary keys for the captions of the three context groups. InitExplorerBar
        /// and LocalizeExplorerBar both read them, so a caption stays the same after a language
        /// change.
        /// </summary>
        private const short CurrentSiteGroupText = DictionaryConstants.SITE;
        private const short CurrentControllerGroupText = DictionaryConstants.CONTROLLER;
        private const short CurrentUserGroupText = DictionaryConstants.USER;
        #endregion

        /// <summary>
        /// components owns the three image lists created with it in InitializeComponent.
        /// base.Dispose also disposes child controls, and that includes every page form already
        /// embedded in pnlBody.
        /// </summary>
        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent() {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ContainerForm));
            this.imlLarge = new System.Windows.Forms.ImageList(this.components);
            this.imlSmall = new System.Windows.Forms.ImageList(this.components);
            this.Panel3 = new System.Windows.Forms.Panel();
            this.picLogo = new System.Windows.Forms.PictureBox();
            this.label1 = new System.Windows.Forms.Label();
            this.lblLogo = new System.Windows.Forms.Label();
            this.panel1 = new System.Windows.Forms.Panel();
            this.ebLeft = new UiControls.ExplorerBar();
            this.pnlTop = new System.Windows.Forms.Panel();
            this.lblConnectionData = new System.Windows.Forms.Label();
            this.btnQuit = new System.Windows.Forms.Button();
            this.picConnect = new System.Windows.Forms.PictureBox();
            this.picRealtimeEvents = new System.Windows.Forms.PictureBox();
            this.btnDecreaseFont = new System.Windows.Forms.Button();
            this.btnIncreaseFont = new System.Windows.Forms.Button();
            this.lblControllerOnLine = new System.Windows.Forms.Label();
            this.lblCurrentAccess = new System.Windows.Forms.Label();
            this.blbControllerOnLineCaption = new System.Windows.Forms.Label();
            this.lblCurrentAccessCaption = new System.Windows.Forms.Label();
            this.lblCurrentUser = new System.Windows.Forms.Label();
            this.lblCurrentUserCaption = new System.Windows.Forms.Label();
            this.lblCurrentController = new System.Windows.Forms.Label();
            this.lblCurrentControllerCaption = new System.Windows.Forms.Label();
            this.lblCurrentSite = new System.Windows.Forms.Label();
            this.lblCurrentSiteCaption = new System.Windows.Forms.Label();
            this.pnlBody = new System.Windows.Forms.Panel();
            this.pnlTitle = new System.Windows.Forms.Panel();
            this.lblContent = new System.Windows.Forms.Label();
            this.imlConnect = new System.Windows.Forms.ImageList(this.components);
            this.Panel3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picLogo)).BeginInit();
            this.panel1.SuspendLayout();
            this.pnlTop.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picConnect)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picRealtimeEvents)).BeginInit();
            this.pnlTitle.SuspendLayout();
            this.SuspendLayout();
            // 
            // imlLarge
            // 
            this.imlLarge.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imlLarge.ImageStream")));
            this.imlLarge.TransparentColor = System.Drawing.Color.Transparent;
            this.imlLarge.Images.SetKeyName(0, "addressbook.png");
            this.imlLarge.Images.SetKeyName(1, "alarm.png");
            this.imlLarge.Images.SetKeyName(2, "archive.png");
            this.imlLarge.Images.SetKeyName(3, "attachment.png");
            this.imlLarge.Images.SetKeyName(4, "backward.png");
            this.imlLarge.Images.SetKeyName(5, "bar_chart.png");
            this.imlLarge.Images.SetKeyName(6, "binoculars.png");
            this.imlLarge.Images.SetKeyName(7, "calculator.png");
            this.imlLarge.Images.SetKeyName(8, "calendar.png");
            this.imlLarge.Images.SetKeyName(9, "configuration.png");
            this.imlLarge.Images.SetKeyName(10, "connect.png");
            this.imlLarge.Images.SetKeyName(11, "copy.png");
            this.imlLarge.Images.SetKeyName(12, "credit_card.png");
            this.imlLarge.Images.SetKeyName(13, "database.png");
            this.imlLarge.Images.SetKeyName(14, "dialog box.png");
            this.imlLarge.Images.SetKeyName(15, "disk_space.png");
            this.imlLarge.Images.SetKeyName(16, "email.png");
            this.imlLarge.Images.SetKeyName(17, "file.png");
            this.imlLarge.Images.SetKeyName(18, "file_edit.png");
            this.imlLarge.Images.SetKeyName(19, "folder.png");
            this.imlLarge.Images.SetKeyName(20, "forms.png");
            this.imlLarge.Images.SetKeyName(21, "graph.png");
            this.imlLarge.Images.SetKeyName(22, "group.png");
            this.imlLarge.Images.SetKeyName(23, "home.png");
            this.imlLarge.Images.SetKeyName(24, "info.png");
            this.imlLarge.Images.SetKeyName(25, "message.png");
            this.imlLarge.Images.SetKeyName(26, "messenger.png");
            this.imlLarge.Images.SetKeyName(27, "network.png");
            this.imlLarge.Images.SetKeyName(28, "new_page.png");
            this.imlLarge.Images.SetKeyName(29, "newsletter.png");
            this.imlLarge.Images.SetKeyName(30, "notice board.png");
            this.imlLarge.Images.SetKeyName(31, "open.png");
            this.imlLarge.Images.SetKeyName(32, "phone.png");
            this.imlLarge.Images.SetKeyName(33, "printer.png");
            this.imlLarge.Images.SetKeyName(34, "profile.png");
            this.imlLarge.Images.SetKeyName(35, "recycle_bin.png");
            this.imlLarge.Images.SetKeyName(36, "search.png");
            this.imlLarge.Images.SetKeyName(37, "support.png");
            this.imlLarge.Images.SetKeyName(38, "to_do_list.png");
            this.imlLarge.Images.SetKeyName(39, "user.png");
            this.imlLarge.Images.SetKeyName(40, "archive_add.png");
            this.imlLarge.Images.SetKeyName(41, "db_add.png");
            this.imlLarge.Images.SetKeyName(42, "file_add.png");
            this.imlLarge.Images.SetKeyName(43, "folder_add.png");
            this.imlLarge.Images.SetKeyName(44, "upload.png");
            // 
            // imlSmall
            // 
            this.imlSmall.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imlSmall.ImageStream")));
            this.imlSmall.TransparentColor = System.Drawing.Color.Transparent;
            this.imlSmall.Images.SetKeyName(0, "addressbook.png");
            this.imlSmall.Images.SetKeyName(1, "alarm.png");
            this.imlSmall.Images.SetKeyName(2, "archive.png");
            this.imlSmall.Images.SetKeyName(3, "attachment.png");
            this.imlSmall.Images.SetKeyName(4, "backward.png");
            this.imlSmall.Images.SetKeyName(5, "bar_chart.png");
            this.imlSmall.Images.SetKeyName(6, "binoculars.png");
            this.imlSmall.Images.SetKeyName(7, "calculator.png");
            this.imlSmall.Images.SetKeyName(8, "calendar.png");
            this.imlSmall.Images.SetKeyName(9, "configuration.png");
            this.imlSmall.Images.SetKeyName(10, "connect.png");
            this.imlSmall.Images.SetKeyName(11, "copy.png");
            this.imlSmall.Images.SetKeyName(12, "credit_card.png");
            this.imlSmall.Images.SetKeyName(13, "database.png");
            this.imlSmall.Images.SetKeyName(14, "dialog box.png");
            this.imlSmall.Images.SetKeyName(15, "disk_space.png");
            this.imlSmall.Images.SetKeyName(16, "email.png");
            this.imlSmall.Images.SetKeyName(17, "file.png");
            this.imlSmall.Images.SetKeyName(18, "file_edit.png");
            this.imlSmall.Images.SetKeyName(19, "folder.png");
            this.imlSmall.Images.SetKeyName(20, "forms.png");
            this.imlSmall.Images.SetKeyName(21, "graph.png");
            this.imlSmall.Images.SetKeyName(22, "group.png");
            this.imlSmall.Images.SetKeyName(23, "home.png");
            this.imlSmall.Images.SetKeyName(24, "info.png");
            this.imlSmall.Images.SetKeyName(25, "message.png");
            this.imlSmall.Images.SetKeyName(26, "messenger.png");
            this.imlSmall.Images.SetKeyName(27, "network.png");
            this.imlSmall.Images.SetKeyName(28, "new_page.png");
            this.imlSmall.Images.SetKeyName(29, "newsletter.png");
            this.imlSmall.Images.SetKeyName(30, "notice board.png");
            this.imlSmall.Images.SetKeyName(31, "open.png");
            this.imlSmall.Images.SetKeyName(32, "phone.png");
            this.imlSmall.Images.SetKeyName(33, "printer.png");
            this.imlSmall.Images.SetKeyName(34, "profile.png");
            this.imlSmall.Images.SetKeyName(35, "recycle_bin.png");
            this.imlSmall.Images.SetKeyName(36, "search.png");
            this.imlSmall.Images.SetKeyName(37, "support.png");
            this.imlSmall.Images.SetKeyName(38, "to_do_list.png");
            this.imlSmall.Images.SetKeyName(39, "user.png");
            this.imlSmall.Images.SetKeyName(40, "archive_add.png");
            this.imlSmall.Images.SetKeyName(41, "db_add.png");
            this.imlSmall.Images.SetKeyName(42, "file_add.png");
            this.imlSmall.Images.SetKeyName(43, "folder_add.png");
            this.imlSmall.Images.SetKeyName(44, "upload.png");
            // 
            // Panel3
            // 
            this.Panel3.BackColor = System.Drawing.Color.LightSlateGray;
            this.Panel3.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.Panel3.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.Panel3.Controls.Add(this.picLogo);
            this.Panel3.Controls.Add(this.label1);
            this.Panel3.Controls.Add(this.lblLogo);
            this.Panel3.Dock = System.Windows.Forms.DockStyle.Top;
            this.Panel3.ForeColor = System.Drawing.Color.White;
            this.Panel3.Location = new System.Drawing.Point(0, 0);
            this.Panel3.Margin = new System.Windows.Forms.Padding(3, 1, 3, 1);
            this.Panel3.Name = "Panel3"; 
            this.Panel3.Size = new System.Drawing.Size(201, 92);
            this.Panel3.TabIndex = 12;
            // 
            // picLogo
            // 
            this.picLogo.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.picLogo.BackColor = System.Drawing.Color.White;
            this.picLogo.Cursor = System.Windows.Forms.Cursors.Hand;
            this.picLogo.Image = ((System.Drawing.Image)(resources.GetObject("picLogo.Image")));
            this.picLogo.Location = new System.Drawing.Point(3, 3);
            this.picLogo.Margin = new System.Windows.Forms.Padding(3, 1, 3, 1);
            this.picLogo.Name = "picLogo";
            this.picLogo.Size = new System.Drawing.Size(194, 36);
            this.picLogo.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.picLogo.TabIndex = 10;
            this.picLogo.TabStop = false;
            this.picLogo.Click += new System.EventHandler(this.picLogo_Click);
            // 
            // label1
            // 
            this.label1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.label1.BackColor = System.Drawing.Color.Transparent;
            this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 13F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label1.ForeColor = System.Drawing.Color.White;
            this.label1.Location = new System.Drawing.Point(-2, 52);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(194, 25);
            this.label1.TabIndex = 9;
            this.label1.Text = "SITE MANAGER";
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lblLogo
            // 
            this.lblLogo.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.lblLogo.BackColor = System.Drawing.Color.Transparent;
            this.lblLogo.Font = new System.Drawing.Font("Microsoft Sans Serif", 13F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblLogo.ForeColor = System.Drawing.Color.White;
            this.lblLogo.Location = new System.Drawing.Point(-2, 41);
            this.lblLogo.Name = "lblLogo";
            this.lblLogo.Size = new System.Drawing.Size(194, 25);
            this.lblLogo.TabIndex = 9;
            this.lblLogo.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.ebLeft);
            this.panel1.Controls.Add(this.Panel3);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Left;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Margin = new System.Windows.Forms.Padding(3, 1, 3, 1);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(201, 665);
            this.panel1.TabIndex = 13;
            // 
            // ebLeft
            // 
            this.ebLeft.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ebLeft.ImageListLarge = this.imlLarge;
            this.ebLeft.ImageListSmall = this.imlSmall;
            this.ebLeft.Location = new System.Drawing.Point(0, 92);
            this.ebLeft.Margin = new System.Windows.Forms.Padding(3, 1, 3, 1);
            this.ebLeft.Name = "ebLeft";
            this.ebLeft.Size = new System.Drawing.Size(201, 573);
            this.ebLeft.TabIndex = 13;
            // 
            // pnlTop
            // 
            this.pnlTop.BackColor = System.Drawing.Color.LightSlateGray;
            this.pnlTop.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pnlTop.Controls.Add(this.lblConnectionData);
            this.pnlTop.Controls.Add(this.btnQuit);
            this.pnlTop.Controls.Add(this.picConnect);
            this.pnlTop.Controls.Add(this.picRealtimeEvents);
            this.pnlTop.Controls.Add(this.btnDecreaseFont);
            this.pnlTop.Controls.Add(this.btnIncreaseFont);
            this.pnlTop.Controls.Add(this.lblControllerOnLine);
            this.pnlTop.Controls.Add(this.lblCurrentAccess);
            this.pnlTop.Controls.Add(this.blbControllerOnLineCaption);
            this.pnlTop.Controls.Add(this.lblCurrentAccessCaption);
            this.pnlTop.Controls.Add(this.lblCurrentUser);
            this.pnlTop.Controls.Add(this.lblCurrentUserCaption);
            this.pnlTop.Controls.Add(this.lblCurrentController);
            this.pnlTop.Controls.Add(this.lblCurrentControllerCaption);
            this.pnlTop.Controls.Add(this.lblCurrentSite);
            this.pnlTop.Controls.Add(this.lblCurrentSiteCaption);
            this.pnlTop.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnlTop.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.pnlTop.ForeColor = System.Drawing.Color.Beige;
            this.pnlTop.Location = new System.Drawing.Point(201, 0);
            this.pnlTop.Margin = new System.Windows.Forms.Padding(3, 1, 3, 1);
            this.pnlTop.Name = "pnlTop";
            this.pnlTop.Size = new System.Drawing.Size(871, 92);
            this.pnlTop.TabIndex = 14;
            // 
            // lblConnectionData
            // 
            this.lblConnectionData.AutoSize = true;
            this.lblConnectionData.BackColor = System.Drawing.Color.Transparent;
            this.lblConnectionData.ForeColor = System.Drawing.Color.Beige;
            this.lblConnectionData.Location = new System.Drawing.Point(429, 62);
            this.lblConnectionData.Name = "lblConnectionData";
            this.lblConnectionData.Size = new System.Drawing.Size(125, 17);
            this.lblConnectionData.TabIndex = 6;
            this.lblConnectionData.Text = "@Connection data";
            this.lblConnectionData.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // btnQuit
            // 
            this.btnQuit.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnQuit.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btnQuit.BackgroundImage")));
            this.btnQuit.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.btnQuit.ForeColor = System.Drawing.SystemColors.ControlText;
            this.btnQuit.Location = new System.Drawing.Point(804, 16);
            this.btnQuit.Name = "btnQuit";
            this.btnQuit.Size = new System.Drawing.Size(54, 54);
            this.btnQuit.TabIndex = 5;
            this.btnQuit.UseVisualStyleBackColor = true;
            this.btnQuit.Click += new System.EventHandler(this.btnQuit_Click);
            // 
            // picConnect
            // 
            this.picConnect.BackColor = System.Drawing.Color.Transparent;
            this.picConnect.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.picConnect.Image = ((System.Drawing.Image)(resources.GetObject("picConnect.Image")));
            this.picConnect.Location = new System.Drawing.Point(565, 33);
            this.picConnect.Name = "picConnect";
            this.picConnect.Size = new System.Drawing.Size(24, 24);
            this.picConnect.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.picConnect.TabIndex = 4;
            this.picConnect.TabStop = false;
            // 
            // picRealtimeEvents
            // 
            this.picRealtimeEvents.BackColor = System.Drawing.Color.Transparent;
            this.picRealtimeEvents.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.picRealtimeEvents.Image = ((System.Drawing.Image)(resources.GetObject("picRealtimeEvents.Image")));
            this.picRealtimeEvents.Location = new System.Drawing.Point(593, 33);
            this.picRealtimeEvents.Name = "picRealtimeEvents";
            this.picRealtimeEvents.Size = new System.Drawing.Size(24, 24);
            this.picRealtimeEvents.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.picRealtimeEvents.TabIndex = 3;
            this.picRealtimeEvents.TabStop = false;
            // 
            // btnDecreaseFont
            // 
            this.btnDecreaseFont.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnDecreaseFont.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnDecreaseFont.ForeColor = System.Drawing.Color.DimGray;
            this.btnDecreaseFont.Location = new System.Drawing.Point(759, 41);
            this.btnDecreaseFont.Margin = new System.Windows.Forms.Padding(3, 1, 3, 1);
            this.btnDecreaseFont.Name = "btnDecreaseFont";
            this.btnDecreaseFont.Size = new System.Drawing.Size(39, 34);
            this.btnDecreaseFont.TabIndex = 2;
            this.btnDecreaseFont.Text = "A-";
            this.btnDecreaseFont.UseVisualStyleBackColor = true;
            this.btnDecreaseFont.Visible = false;
            this.btnDecreaseFont.Click += new System.EventHandler(this.btnDecreaseFont_Click);
            // 
            // btnIncreaseFont
            // 
            this.btnIncreaseFont.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnIncreaseFont.Font = new System.Drawing.Font("Microsoft Sans Serif", 11F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnIncreaseFont.ForeColor = System.Drawing.Color.DimGray;
            this.btnIncreaseFont.Location = new System.Drawing.Point(759, 2);
            this.btnIncreaseFont.Margin = new System.Windows.Forms.Padding(3, 1, 3, 1);
            this.btnIncreaseFont.Name = "btnIncreaseFont";
            this.btnIncreaseFont.Size = new System.Drawing.Size(39, 34);
            this.btnIncreaseFont.TabIndex = 2;
            this.btnIncreaseFont.Text = "A+";
            this.btnIncreaseFont.UseVisualStyleBackColor = true;
            this.btnIncreaseFont.Visible = false;
            this.btnIncreaseFont.Click += new System.EventHandler(this.btnIncreaseFont_Click);
            // 
            // lblControllerOnLine
            // 
            this.lblControllerOnLine.BackColor = System.Drawing.Color.Transparent;
            this.lblControllerOnLine.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblControllerOnLine.Location = new System.Drawing.Point(520, 33);
            this.lblControllerOnLine.Name = "lblControllerOnLine";
            this.lblControllerOnLine.Size = new System.Drawing.Size(66, 25);
            this.lblControllerOnLine.TabIndex = 1;
            this.lblControllerOnLine.Text = "@No";
            this.lblControllerOnLine.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblCurrentAccess
            // 
            this.lblCurrentAccess.BackColor = System.Drawing.Color.Transparent;
            this.lblCurrentAccess.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblCurrentAccess.Location = new System.Drawing.Point(520, 8);
            this.lblCurrentAccess.Name = "lblCurrentAccess";
            this.lblCurrentAccess.Size = new System.Drawing.Size(188, 25);
            this.lblCurrentAccess.TabIndex = 1;
            this.lblCurrentAccess.Text = "@None";
            this.lblCurrentAccess.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // blbControllerOnLineCaption
            // 
            this.blbControllerOnLineCaption.BackColor = System.Drawing.Color.Transparent;
            this.blbControllerOnLineCaption.Location = new System.Drawing.Point(429, 33);
            this.blbControllerOnLineCaption.Name = "blbControllerOnLineCaption";
            this.blbControllerOnLineCaption.Size = new System.Drawing.Size(86, 25);
            this.blbControllerOnLineCaption.TabIndex = 0;
            this.blbControllerOnLineCaption.Text = "@On line:";
            this.blbControllerOnLineCaption.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblCurrentAccessCaption
            // 
            this.lblCurrentAccessCaption.BackColor = System.Drawing.Color.Transparent;
            this.lblCurrentAccessCaption.Location = new System.Drawing.Point(429, 8);
            this.lblCurrentAccessCaption.Name = "lblCurrentAccessCaption";
            this.lblCurrentAccessCaption.Size = new System.Drawing.Size(86, 25);
            this.lblCurrentAccessCaption.TabIndex = 0;
            this.lblCurrentAccessCaption.Text = "@Access:";
            this.lblCurrentAccessCaption.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblCurrentUser
            // 
            this.lblCurrentUser.BackColor = System.Drawing.Color.Transparent;
            this.lblCurrentUser.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblCurrentUser.Location = new System.Drawing.Point(171, 58);
            this.lblCurrentUser.Name = "lblCurrentUser";
            this.lblCurrentUser.Size = new System.Drawing.Size(249, 25);
            this.lblCurrentUser.TabIndex = 1;
            this.lblCurrentUser.Text = "@None";
            this.lblCurrentUser.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblCurrentUserCaption
            // 
            this.lblCurrentUserCaption.BackColor = System.Drawing.Color.Transparent;
            this.lblCurrentUserCaption.Location = new System.Drawing.Point(16, 58);
            this.lblCurrentUserCaption.Name = "lblCurrentUserCaption";
            this.lblCurrentUserCaption.Size = new System.Drawing.Size(148, 25);
            this.lblCurrentUserCaption.TabIndex = 0;
            this.lblCurrentUserCaption.Text = "@Current user:";
            this.lblCurrentUserCaption.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblCurrentController
            // 
            this.lblCurrentController.BackColor = System.Drawing.Color.Transparent;
            this.lblCurrentController.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblCurrentController.Location = new System.Drawing.Point(171, 33);
            this.lblCurrentController.Name = "lblCurrentController";
            this.lblCurrentController.Size = new System.Drawing.Size(252, 25);
            this.lblCurrentController.TabIndex = 1;
            this.lblCurrentController.Text = "@None";
            this.lblCurrentController.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblCurrentControllerCaption
            // 
            this.lblCurrentControllerCaption.BackColor = System.Drawing.Color.Transparent;
            this.lblCurrentControllerCaption.Location = new System.Drawing.Point(16, 33);
            this.lblCurrentControllerCaption.Name = "lblCurrentControllerCaption";
            this.lblCurrentControllerCaption.Size = new System.Drawing.Size(148, 25);
            this.lblCurrentControllerCaption.TabIndex = 0;
            this.lblCurrentControllerCaption.Text = "@Current controller:";
            this.lblCurrentControllerCaption.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblCurrentSite
            // 
            this.lblCurrentSite.BackColor = System.Drawing.Color.Transparent;
            this.lblCurrentSite.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblCurrentSite.Location = new System.Drawing.Point(171, 8);
            this.lblCurrentSite.Name = "lblCurrentSite";
            this.lblCurrentSite.Size = new System.Drawing.Size(252, 25);
            this.lblCurrentSite.TabIndex = 1;
            this.lblCurrentSite.Text = "@None";
            this.lblCurrentSite.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblCurrentSiteCaption
            // 
            this.lblCurrentSiteCaption.BackColor = System.Drawing.Color.Transparent;
            this.lblCurrentSiteCaption.Location = new System.Drawing.Point(16, 8);
            this.lblCurrentSiteCaption.Name = "lblCurrentSiteCaption";
            this.lblCurrentSiteCaption.Size = new System.Drawing.Size(99, 25);
            this.lblCurrentSiteCaption.TabIndex = 0;
            this.lblCurrentSiteCaption.Text = "@Current site:";
            this.lblCurrentSiteCaption.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // pnlBody
            // 
            this.pnlBody.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlBody.Location = new System.Drawing.Point(201, 125);
            this.pnlBody.Margin = new System.Windows.Forms.Padding(3, 1, 3, 1);
            this.pnlBody.Name = "pnlBody";
            this.pnlBody.Size = new System.Drawing.Size(871, 540);
            this.pnlBody.TabIndex = 16;
            // 
            // pnlTitle
            // 
            this.pnlTitle.BackColor = System.Drawing.Color.Gainsboro;
            this.pnlTitle.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pnlTitle.Controls.Add(this.lblContent);
            this.pnlTitle.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnlTitle.Location = new System.Drawing.Point(201, 92);
            this.pnlTitle.Margin = new System.Windows.Forms.Padding(3, 1, 3, 1);
            this.pnlTitle.Name = "pnlTitle";
            this.pnlTitle.Size = new System.Drawing.Size(871, 33);
            this.pnlTitle.TabIndex = 17;
            // 
            // lblContent
            // 
            this.lblContent.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.lblContent.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblContent.Location = new System.Drawing.Point(39, 1);
            this.lblContent.Name = "lblContent";
            this.lblContent.Size = new System.Drawing.Size(797, 27);
            this.lblContent.TabIndex = 0;
            this.lblContent.Text = "label2";
            this.lblContent.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // imlConnect
            // 
            this.imlConnect.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imlConnect.ImageStream")));
            this.imlConnect.TransparentColor = System.Drawing.Color.Transparent;
            this.imlConnect.Images.SetKeyName(0, "online");
            this.imlConnect.Images.SetKeyName(1, "offline");
            // 
            // ContainerForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1072, 665);
            this.Controls.Add(this.pnlBody);
            this.Controls.Add(this.pnlTitle);
            this.Controls.Add(this.pnlTop);
            this.Controls.Add(this.panel1);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Margin = new System.Windows.Forms.Padding(3, 1, 3, 1);
            this.Name = "ContainerForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Site Manager - rel. 0.0.0";
            this.Load += new System.EventHandler(this.ContainerForm_Load);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.ContainerForm_FormClosing);
            this.Panel3.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.picLogo)).EndInit();
            this.panel1.ResumeLayout(false);
            this.pnlTop.ResumeLayout(false);
            this.pnlTop.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picConnect)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picRealtimeEvents)).EndInit();
            this.pnlTitle.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        /// <summary>
        /// The order matters. InitializeUI builds the side bar groups, StartFormLogics then indexes
        /// them, and the three handlers added last also index them. These three subscriptions are
        /// removed on a confirmed user close while a site is open.
        /// </summary>
        public ContainerForm() {
            // This must run first, because InitializeUI and StartFormLogics write to controls that
            // only exist after it.
            InitializeComponent();
            InitializeUI();
            StartFormLogics();
            CurrentSession.CurrentSiteChanged += CurrentSession_CurrentSiteChanged;
            CurrentSession.CurrentControllerChanged += CurrentSession_CurrentControllerChanged;
            CurrentSession.CurrentUserChanged += CurrentSession_CurrentUserChanged;
        }

        /// <summary>
        /// Nothing runs on Load. All setup happens in the constructor, before the window is first
        /// shown.
        /// </summary>
        private void ContainerForm_Load(object sender, EventArgs e) {
        }

        /// <summary>
        /// currentGroup is set before LocalizeThis so the title bar shows the SITE_LIST caption.
        /// Later calls to LocalizeThis overwrite every value set by StartupLocalizeThis.
        /// </summary>
        private void StartFormLogics() {
            lblConnectionData.Visible = false;
            currentGroup = ebLeft.Groups["SITE_LIST"];
            // The indicator always starts offline, whatever the session state. Only a later
            // CurrentControllerConnectionStateChanged event switches it.
            picConnect.Image = imlConnect.Images["offline"];
            // The initial visibility comes from the session flag. After this,
            // RealTimeEventsChanged and each RealTimeEventsSynchroTick overwrite it.
            picRealtimeEvents.Visible = CurrentSession.RealTimeEvents;
            ebLeft.GroupClick += ebLeft_GroupClick;
            ebLeft.ItemClick += ebLeft_ItemClick;
            StartupLocalizeThis();
            LocalizeThis();
            // Session handlers are attached only after the first localization, so an early event
            // finds the labels and side bar captions already filled.
            CurrentSession.LanguageChanged += CurrentSession_LanguageChanged;
            CurrentSession.RealTimeEventsChanged += CurrentSession_RealTimeEventsChanged;
            CurrentSession.RealTimeEventsSynchroTick += CurrentSession_RealTimeEventsSynchroTick;
            CurrentSession.CurrentControllerConnectionStateChanged += CurrentController_ConnectionStateChanged;
            CurrentSession.CurrentControllerConnectionElapsedTimeTick += CurrentSession_CurrentControllerConnectionElapsedTimeTick; ;
            // The start page caption is read from the group after LocalizeExplorerBar has set it,
            // so it is in the current language.
            ShowForm("SITE_LIST", ebLeft.Groups["SITE_LIST"].Text);
            // Sets the outer window size and replaces the ClientSize set by the designer.
            Size = new Size(1088, 750);
        }

        /// <summary>
        /// A zero elapsed span, or having no controller, leaves the previous text in place.
        /// Example: elapsed 1:02:03 with time-to-live 0:30:00 shows "&lt;elapsed&gt;: 01:02:03
        /// [&lt;to live&gt;: 00:30:00]". Only the Hours, Minutes and Seconds parts are shown, so
        /// whole days do not appear.
        /// </summary>
        void CurrentSession_CurrentControllerConnectionElapsedTimeTick(object sender, Common.EventArgs<TimeSpan> e) {
            string msg = string.Empty;
            // Equals compares the whole span, so any non-zero value, even a fraction of a second,
            // passes. Example: 0.4 s is shown as 00:00:00, because the fractional part is dropped.
            if (!e.Value.Equals(new TimeSpan(0, 0, 0)) && CurrentSession.CurrentController != null) {
                    var toLive = CurrentSession.CurrentController.ConnectionTimeToLive;
                    // Placeholders 0 to 2 hold the elapsed time, 3 to 5 the time-to-live, and 6
                    // and 7 the two captions. D2 pads each part to two digits, so 5 seconds
                    // becomes "05". Hours stay below 24 and minutes and seconds below 60, so the
                    // padding never overflows.
                    msg = string.Format("{6}: {0:D2}:{1:D2}:{2:D2} [{7}: {3:D2}:{4:D2}:{5:D2}]",
                                        e.Value.Hours, e.Value.Minutes, e.Value.Seconds,
                                        toLive.Hours, toLive.Minutes, toLive.Seconds,
                                        DictionaryHelper.GetString(DictionaryConstants.CONNECTION_TIME),
                                        DictionaryHelper.GetString(DictionaryConstants.AUTO_DISCONNECT_IN));
                    lblConnectionData.Text = msg;

            }
        }

        /// <summary>
        /// The indicator's visibility takes the value of each tick.
        /// </summary>
        void CurrentSession_RealTimeEventsSynchroTick(object sender, Common.EventArgs<bool> e) {
            picRealtimeEvents.Visible = e.Value;
        }

        /// <summary>
        /// Group visibility follows the event value, but the label reads
        /// CurrentSession.CurrentUser. Only a newly set user moves to the detail page. Clearing the
        /// user leaves the current page as it is.
        /// </summary>
        void CurrentSession_CurrentUserChanged(object sender, Common.EventArgs<User> e) {
            // The group key must match the one created in InitExplorerBar, because an unknown key
            // finds no group to set.
            ebLeft.Groups["CURRENT_USER"].Visible = e.Value != null;
            lblCurrentUser.Text = CurrentSession.CurrentUser != null ? string.Format("{0} {1}", CurrentSession.CurrentUser.FirstName, CurrentSession.CurrentUser.LastName) : DictionaryHelper.GetString(DictionaryConstants.NONE);
            if (e.Value != null) {
                ExplorerGroup group = ebLeft.Groups["CURRENT_USER"];
                // The title is "group caption - item caption", both in the current language, for
                // example "<user> - <details>".
                string title = string.Format("{0} - {1}", group.Text, group.Items["USER_DETAIL"].Text);
                // ShowForm sets only the title label here. currentGroup and currentItem keep their
                // earlier values, so the next LocalizeThis rebuilds the title from those fields
                // and not from this page.
                ShowForm("USER_DETAIL", title);
            }
        }

        /// <summary>
        /// Same pattern as the user handler. A newly set controller opens its configuration page.
        /// </summary>
        void CurrentSession_CurrentControllerChanged(object sender, Common.EventArgs<Controller> e) {
            ebLeft.Groups["CURRENT_CONTROLLER"].Visible = e.Value != null;
            // The controller label reads "name - location", with the same format that LocalizeThis
            // uses.
            lblCurrentController.Text = CurrentSession.CurrentController != null ? string.Format("{0} - {1}", CurrentSession.CurrentController.ControllerName, CurrentSession.CurrentController.Location) : DictionaryHelper.GetString(DictionaryConstants.NONE);
            if (e.Value != null) {
                ExplorerGroup group = ebLeft.Groups["CURRENT_CONTROLLER"];
                // The title is built from the side bar captions, the same way a click on the
                // CONTROLLER_CONFIG item builds it.
                string title = string.Format("{0} - {1}", group.Text, group.Items["CONTROLLER_CONFIG"].Text);
                ShowForm("CONTROLLER_CONFIG", title);
            }
        }

        /// <summary>
        /// A site being set opens its details page. A site being cleared resets navigation to
        /// SITE_LIST.
        /// </summary>
        void CurrentSession_CurrentSiteChanged(object sender, Common.EventArgs<SitePresenter> e) {

            ebLeft.Groups["CURRENT_SITE"].Visible = e.Value != null;
            // The label shows SiteName from the session's site, and falls back to the NONE caption
            // once the site is cleared.
            lblCurrentSite.Text = CurrentSession.CurrentSite != null ? CurrentSession.CurrentSite.Site.SiteName : DictionaryHelper.GetString(DictionaryConstants.NONE);
            if (e.Value != null) {
                var group = ebLeft.Groups["CURRENT_SITE"];
                var title = string.Format("{0} - {1}", group.Text, group.Items["SITE_DETAILS"].Text);
                // CurrentGrantLevel is used as the key into GrantLevels, so every level the
                // session can hold needs an entry there.
                lblCurrentAccess.Text = UiDataSources.GrantLevels[CurrentSession.CurrentGrantLevel];
                ShowForm("SITE_DETAILS", title);
            } else {
                // currentGroup is reset here, and the SITE_LIST case in ShowForm clears
                // currentItem. Together they make later localizations show the plain home caption
                // as the title.
                var group = ebLeft.Groups["SITE_LIST"];
                currentGroup = group;
                ShowForm(group.Key, group.Text);
                // Once no site is open, the access label falls back to NONE, because the grant
                // level only has meaning for a site.
                lblCurrentAccess.Text = DictionaryHelper.GetString(DictionaryConstants.NONE);
                ShowForm(group.Key, group.Text);
            }
        }

        /// <summary>
        /// The checks and the cleanup run only for CloseReason.UserClosing, which includes btnQuit.
        /// Other close reasons skip the confirmation and the connection release. Each refusal
        /// cancels the close and stops the remaining steps.
        /// </summary>
        private void ContainerForm_FormClosing(object sender, FormClosingEventArgs e) {
            // Only a close started from the window, the close box or btnQuit reaches these checks.
            // Application exit or a system shutdown carries another CloseReason and closes at
            // once.
            if (e.CloseReason.Equals(CloseReason.UserClosing)) {
                // First refusal: the data sources have not finished initializing, so the close is
                // cancelled with a warning.
                if (!UiDataSources.DataSourcesInitializationComplete) {
                    MessageBox.Show(DictionaryHelper.GetString(DictionaryConstants.APPLICATION_STILL_INITIALIZING), DictionaryHelper.GetString(DictionaryConstants.SESSION_END), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    e.Cancel = true;
                    return;
                }

                // Second refusal: the open site reports through CanClose that it cannot close yet,
                // and the warning shown is the controller-connected message.
                if (CurrentSession.CurrentSite != null && !CurrentSession.CurrentSite.CanClose()) {
                    MessageBox.Show(DictionaryHelper.GetString(DictionaryConstants.CURRENT_CONTROLLER_IS_CONNECTED), DictionaryHelper.GetString(DictionaryConstants.SESSION_END), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    e.Cancel = true;
                    return;
                }

                // Only OK continues. Cancel, or dismissing the box, leaves e.Cancel set and the
                // window open.
                DialogResult res = MessageBox.Show(DictionaryHelper.GetString(DictionaryConstants.QUIT_APPLICATION_Q), DictionaryHelper.GetString(DictionaryConstants.CONFIRM), MessageBoxButtons.OKCancel, MessageBoxIcon.Question);
                if (res != DialogResult.OK) {
                    e.Cancel = true;
                    return;
                }
                // The handlers are detached before CurrentSite is cleared. Any change notification
                // raised by clearing it then no longer reaches this form while it closes.
                if (CurrentSession.CurrentSite != null) {
                    CurrentSession.CurrentSiteChanged -= CurrentSession_CurrentSiteChanged;
                    CurrentSession.CurrentControllerChanged -= CurrentSession_CurrentControllerChanged;
                    CurrentSession.CurrentUserChanged -= CurrentSession_CurrentUserChanged;
                    // The quit event is logged with the local time before the site is closed.
                    EventLogger.LogHostEvent(RalrefenEventType.Quit, DateTime.Now);
                    // The steps run in order: clear the logged-user flag, close the site, then
                    // drop the session's reference to it.
                    CurrentSession.CurrentSite.HasUserLogged = false;
                    CurrentSession.CurrentSite.Close();
                    CurrentSession.CurrentSite = null;
                }
                // This runs after a confirmed user close whether or not a site was open.
                SiteConfiguration.FreeAllConnections(true);
            }
        }

        /// <summary>
        /// Everything here is re-read from CurrentSession and the side bar, so it can run at any
        /// time. The window text becomes ProductName alone, without the release shown by
        /// InitializeUI.
        /// </summary>
        private void LocalizeThis() {
            Text = Application.ProductName;
            blbControllerOnLineCaption.Text = DictionaryHelper.GetString(DictionaryConstants.ON_LINE) + ":";
            lblCurrentAccessCaption.Text = DictionaryHelper.GetString(DictionaryConstants.ACCESS) + ":";
            lblCurrentUserCaption.Text = DictionaryHelper.GetString(DictionaryConstants.CURRENT_USER) + ":";
            lblCurrentControllerCaption.Text = DictionaryHelper.GetString(DictionaryConstants.CURRENT_CONTROLLER) + ":";
            lblCurrentSiteCaption.Text = DictionaryHelper.GetString(DictionaryConstants.CURRENT_SITE) + ":";
            // The access label depends on a site being open, not on the controller. Its text comes
            // from the GrantLevels lookup keyed by the current grant level.
            lblCurrentAccess.Text = CurrentSession.CurrentSite != null ? UiDataSources.GrantLevels[CurrentSession.CurrentGrantLevel] : DictionaryHelper.GetString(DictionaryConstants.NONE);
            lblCurrentController.Text = CurrentSession.CurrentController != null ? string.Format("{0} - {1}", CurrentSession.CurrentController.ControllerName, CurrentSession.CurrentController.Location) : DictionaryHelper.GetString(DictionaryConstants.NONE);
            lblCurrentUser.Text = CurrentSession.CurrentUser != null ? string.Format("{0} {1}", CurrentSession.CurrentUser.FirstName, CurrentSession.CurrentUser.LastName) : DictionaryHelper.GetString(DictionaryConstants.NONE);
            lblCurrentSite.Text = CurrentSession.CurrentSite != null ? CurrentSession.CurrentSite.Site.SiteName : DictionaryHelper.GetString(DictionaryConstants.NONE);
            // With no controller the label shows No, the same as a disconnected controller.
            lblControllerOnLine.Text = CurrentSession.CurrentController != null ? CurrentSession.CurrentController.IsConnected ? DictionaryHelper.GetString(DictionaryConstants.YES) : DictionaryHelper.GetString(DictionaryConstants.NO) : DictionaryHelper.GetString(DictionaryConstants.NO);
            // This must run before the title line below, because the title reads the group and
            // item captions that LocalizeExplorerBar refreshes.
            LocalizeExplorerBar();
            // The title is the group caption alone, or "group - item" when an item is current.
            lblContent.Text = currentGroup == null ? string.Empty : currentItem == null ? currentGroup.Text : string.Format("{0} - {1}", currentGroup.Text, currentItem.Text);
        }

        /// <summary>
        /// These keys must match the ones created in InitExplorerBar, because each lookup is by
        /// key.
        /// </summary>
        private void LocalizeExplorerBar() {
            ExplorerGroup group = ebLeft.Groups["SITE_LIST"];
            // The SITE_LIST group is captioned with the HOME entry, in the same way
            // InitExplorerBar creates it.
            group.Text = DictionaryHelper.GetString(DictionaryConstants.HOME);
            group.Items["HELP"].Text = DictionaryHelper.GetString(DictionaryConstants.HELP);
            group.Items["CHANGE_LANGUAGE"].Text = DictionaryHelper.GetString(DictionaryConstants.CHANGE_LANGUAGE);

            group = ebLeft.Groups["CURRENT_SITE"];
            // The group captions use the shared constants, so a change of language gives the same
            // text that InitExplorerBar first set.
            group.Text = DictionaryHelper.GetString(CurrentSiteGroupText);
            group.Items["SITE_DETAILS"].Text = DictionaryHelper.GetString(DictionaryConstants.DETAILS);
            group.Items["SITE_CONTROLLERS"].Text = DictionaryHelper.GetString(DictionaryConstants.CONTROLLERS);
            group.Items["SITE_USERS"].Text = DictionaryHelper.GetString(DictionaryConstants.USERS);
            group.Items["SITE_EVENTS"].Text = DictionaryHelper.GetString(DictionaryConstants.EVENTS);
            group.Items["BATCH_UTILS"].Text = DictionaryHelper.GetString(DictionaryConstants.BATCH_UTILS);
            group.Items["SYSTEM_MODEMS"].Text = DictionaryHelper.GetString(DictionaryConstants.SYSTEM_MODEMS);

            group = ebLeft.Groups["CURRENT_CONTROLLER"];
            group.Text = DictionaryHelper.GetString(CurrentControllerGroupText);
            group.Items["CONTROLLER_CONFIG"].Text = DictionaryHelper.GetString(DictionaryConstants.CONFIGURATION);
            group.Items["CONTROLLER_USERS"].Text = DictionaryHelper.GetString(DictionaryConstants.USERS);
            group.Items["CONTROLLER_SCHEDULE"].Text = DictionaryHelper.GetString(DictionaryConstants.TIME_SCHEDULES);
            group.Items["CONTROLLER_CONNECT"].Text = DictionaryHelper.GetString(DictionaryConstants.CONNECT);

            group = ebLeft.Groups["CURRENT_USER"];
            group.Text = DictionaryHelper.GetString(CurrentUserGroupText);
            group.Items["USER_DETAIL"].Text = DictionaryHelper.GetString(DictionaryConstants.DETAILS);
        }

        /// <summary>
        /// BringToFront puts pnlBody first in z-order. Windows Forms docks that control last, so
        /// its Fill takes only the space left by panel1, pnlTop and pnlTitle.
        /// </summary>
        private void InitializeUI() {
            // StartFormLogics later calls LocalizeThis in the same constructor, which replaces
            // this text before the window appears.
            Text = string.Format("{0} - rel. {1}", Application.ProductName, Application.ProductVersion);
            // The title stays empty until the first ShowForm call sets it.
            lblContent.Text = string.Empty;
            InitExplorerBar();
            SetupLogo();
            pnlBody.Dock = DockStyle.Fill;
            pnlBody.BringToFront();
        }

        /// <summary>
        /// If SmLogo.jpg is missing, the designer image stays. The file is read into the logo and
        /// released at once.
        /// </summary>
        private void SetupLogo() {
            // The logo file is looked for next to the executable only.
            string fileName = Path.Combine(Application.StartupPath, "SmLogo.jpg");
            if (!File.Exists(fileName)) {
                return;
            }
            // Image.FromFile keeps the file locked while the image lives. The using block disposes
            // img after drawing, which releases the file.
            using (Image img = Image.FromFile(fileName)) {
                picLogo.Image = UIUtils.DrawPictureInPicture(img, picLogo.Image, UIUtils.LogoRectangle, HorizontalAlignment.Left);
            }
        }

        /// <summary>
        /// Only SITE_LIST is visible at start, and it cannot collapse. The other groups appear
        /// through the session change handlers. The image names refer to keys in imlLarge and
        /// imlSmall.
        /// </summary>
        private void InitExplorerBar() {
            ExplorerGroup group = ebLeft.AddGroup("SITE_LIST", DictionaryHelper.GetString(DictionaryConstants.HOME), "home.png");
            // The home group cannot collapse, so HELP and CHANGE_LANGUAGE stay within reach.
            group.CanCollapse = false;
            group.AddItem("HELP", DictionaryHelper.GetString(DictionaryConstants.HELP), "support.png");
            group.AddItem("CHANGE_LANGUAGE", DictionaryHelper.GetString(DictionaryConstants.CHANGE_LANGUAGE), "addressbook.png");

            group = ebLeft.AddGroup("CURRENT_SITE", DictionaryHelper.GetString(CurrentSiteGroupText), "database.png");
            // The group stays hidden until CurrentSession_CurrentSiteChanged receives a non-null
            // site.
            group.Visible = false;
            group.AddItem("SITE_DETAILS", DictionaryHelper.GetString(DictionaryConstants.DETAILS), "network.png");
            group.AddItem("SITE_CONTROLLERS", DictionaryHelper.GetString(DictionaryConstants.CONTROLLERS), "disk_space.png");
            group.AddItem("SITE_USERS", DictionaryHelper.GetString(DictionaryConstants.USERS), "group.png");
            group.AddItem("SITE_EVENTS", DictionaryHelper.GetString(DictionaryConstants.EVENTS), "Forms.png");
            group.AddItem("BATCH_UTILS", DictionaryHelper.GetString(DictionaryConstants.BATCH_UTILS), "archive.png");
            group.AddItem("SYSTEM_MODEMS", DictionaryHelper.GetString(DictionaryConstants.SYSTEM_MODEMS), "upload.png");

            group = ebLeft.AddGroup("CURRENT_CONTROLLER", DictionaryHelper.GetString(CurrentControllerGroupText), "disk_space.png");
            // The group stays hidden until a controller is set in the session.
            group.Visible = false;
            group.AddItem("CONTROLLER_CONFIG", DictionaryHelper.GetString(DictionaryConstants.CONFIGURATION), "configuration.png");
            group.AddItem("CONTROLLER_USERS", DictionaryHelper.GetString(DictionaryConstants.USERS), "group.png");
            group.AddItem("CONTROLLER_SCHEDULE", DictionaryHelper.GetString(DictionaryConstants.TIME_SCHEDULES), "calendar.png");
            group.AddItem("CONTROLLER_CONNECT", DictionaryHelper.GetString(DictionaryConstants.CONNECT), "connect.png");

            group = ebLeft.AddGroup("CURRENT_USER", DictionaryHelper.GetString(CurrentUserGroupText), "user.png");
            // The group stays hidden until a user is set in the session.
            group.Visible = false;
            group.AddItem("USER_DETAIL", DictionaryHelper.GetString(DictionaryConstants.DETAILS), "info.png");
        }


        /// <summary>
        /// Every page is a single shared Instance. A key with no case here, such as the keys of the
        /// context groups, changes nothing but the cursor. Only SITE_LIST clears currentItem.
        /// </summary>
        private void ShowForm(string itemKey, string nodeCaption) {
            // The wait cursor is set on this form and restored at the end of the method whenever
            // it completes.
            this.Cursor = Cursors.WaitCursor;
            Form frm = null;
            // The keys here mirror the item keys from InitExplorerBar. An item without a case
            // leaves frm null, so clicking it changes currentItem and currentGroup but neither the
            // page nor the title.
            switch (itemKey) {
                case "SITE_LIST":
                    frm = SitesListForm.Instance;
                    // Clearing currentItem lets LocalizeThis show the group caption alone for the
                    // site list.
                    currentItem = null;
                    break;
                case "SITE_CONTROLLERS":
                    frm = ControllersListForm.Instance;
                    break;
                case "SITE_USERS":
                    frm = UsersListForm.Instance;
                    break;
                case "SITE_DETAILS":
                    frm = SiteInfoForm.Instance;
                    break;
                case "CONTROLLER_SCHEDULE":
                    frm = ControllerScheduleForm.Instance;
                    break;
                case "CONTROLLER_CONFIG":
                    frm = ControllerConfigForm.Instance;
                    break;
                case "CONTROLLER_USERS":
                    frm = ControllerUsersForm.Instance;
                    break;
                case "CONTROLLER_CONNECT":
                    frm = ControllerConnectForm.Instance;
                    break;
                case "USER_DETAIL":
                    frm = UserDetailForm.Instance;
                    break;
                case "BATCH_UTILS":
                    frm = UserUtilsForm.Instance;
                    break;
                case "SITE_EVENTS":
                    frm = SiteEventsViewerForm.Instance;
                    break;
                case "SYSTEM_MODEMS":
                    frm = SystemModemsForm.Instance;
                    break;
            }
            if (frm != null) {
                // A page is embedded only the first time it is shown. After that it is just
                // brought to the front. TopLevel must be false before the page is added to
                // pnlBody, because Windows Forms rejects a top-level form as a child control.
                if (frm.Parent == null) {
                    // FormBorderStyle None and Dock Fill make the page fill pnlBody without a
                    // caption bar of its own.
                    frm.TopLevel = false;
                    frm.FormBorderStyle = FormBorderStyle.None;
                    frm.Dock = DockStyle.Fill;
                    pnlBody.Controls.Add(frm);
                    frm.Show();
                }
                // Pages that were already shown stay in pnlBody underneath. BringToFront only puts
                // this page on top of them.
                frm.BringToFront();
                lblContent.Text = nodeCaption;
                frm.Activate();
            }
            this.Cursor = Cursors.Default;
        }

        /// <summary>
        /// On disconnect the elapsed-time label is cleared and hidden. On connect it is cleared and
        /// shown empty until the next elapsed-time tick fills it.
        /// </summary>
        private void CurrentController_ConnectionStateChanged(object sender, Common.EventArgs<bool> e) {
            // e.Value true means connected and picks the "online" image. False picks "offline".
            picConnect.Image = imlConnect.Images[e.Value == false ? "offline" : "online"];
            // This is the same Yes/No text that LocalizeThis computes, so a later language change
            // shows the same state.
            lblControllerOnLine.Text = e.Value ? DictionaryHelper.GetString(DictionaryConstants.YES) : DictionaryHelper.GetString(DictionaryConstants.NO);
            lblConnectionData.Text = string.Empty;
            lblConnectionData.Visible = e.Value;
        }

        /// <summary>
        /// Turning real-time events on moves to the site events page. Turning them off only hides
        /// the indicator.
        /// </summary>
        void CurrentSession_RealTimeEventsChanged(object sender, Common.EventArgs<bool> e) {
            picRealtimeEvents.Visible = e.Value;
            if (e.Value) {
                // The title uses the CURRENT_SITE captions, the same format as a click on the
                // SITE_EVENTS item.
                var group = ebLeft.Groups["CURRENT_SITE"];
                var title = string.Format("{0} - {1}", group.Text, group.Items["SITE_EVENTS"].Text);
                ShowForm("SITE_EVENTS", title);
            }
        }


        /// <summary>
        /// Sets the header values to NONE, and on-line to NO, as their first state. LocalizeThis,
        /// which runs right after this, then sets them again from the session.
        /// </summary>
        private void StartupLocalizeThis() {
            lblControllerOnLine.Text = DictionaryHelper.GetString(DictionaryConstants.NO);
            lblCurrentAccess.Text = DictionaryHelper.GetString(DictionaryConstants.NONE);
            lblCurrentUser.Text = DictionaryHelper.GetString(DictionaryConstants.NONE);
            lblCurrentController.Text = DictionaryHelper.GetString(DictionaryConstants.NONE);
            lblCurrentSite.Text = DictionaryHelper.GetString(DictionaryConstants.NONE);
        }

        /// <summary>
        /// The handler takes no arguments, which matches the signature of LanguageChanged.
        /// </summary>
        private void CurrentSession_LanguageChanged() {
            // A language change re-reads every caption and header value, and the title, from the
            // current session and side bar state.
            LocalizeThis();
        }

        /// <summary>
        /// HELP and CHANGE_LANGUAGE are actions, not pages. They return before currentItem,
        /// currentGroup or the title change.
        /// </summary>
        private void ebLeft_ItemClick(object sender, UiControls.EventArgs<ExplorerItem> e) {
            // e.Value is the clicked item. Its Group property links back to the group that owns
            // it.
            ExplorerItem node = e.Value;
            switch (node.Key) {
                case "HELP":
                    // HELP and CHANGE_LANGUAGE are handed to UIUtils and show no page in pnlBody.
                    UIUtils.ShowHelp();
                    return;
                case "CHANGE_LANGUAGE":
                    UIUtils.ChooseNewLanguage();
                    return;
            }
            currentItem = node;
            // currentGroup is taken from the item, so the title follows the clicked item even when
            // another group was current before.
            currentGroup = node.Group;
            string title = string.Format("{0} - {1}", currentGroup.Text, currentItem.Text);
            ShowForm(node.Key, title);
        }

        /// <summary>
        /// Only SITE_LIST has a page of its own. For other groups only currentGroup changes.
        /// </summary>
        private void ebLeft_GroupClick(object sender, UiControls.EventArgs<ExplorerGroup> e) {
            ExplorerGroup node = e.Value;
            // node.Text is the group caption. ShowForm uses it as the title only when the key has
            // a page, which for groups means only SITE_LIST.
            currentGroup = node;
            ShowForm(node.Key, node.Text);
        }
        /// <summary>
        /// Each click changes the form font by one point.
        /// </summary>
        private void btnIncreaseFont_Click(object sender, EventArgs e) {
            // A form font change reaches the child controls that do not set their own font. The
            // labels and buttons with explicit fonts keep them. Example: a size of 8.25 points
            // becomes 9.25.
            Font = new Font(Font.FontFamily, Font.Size + 1.0f);
        }

        private void btnDecreaseFont_Click(object sender, EventArgs e) {
            // The size is not checked first. The Font constructor throws ArgumentException once
            // the result is zero or less, for example 1 point minus 1.
            Font = new Font(Font.FontFamily, Font.Size - 1.0f);
        }




        /// <summary>
        /// ShowDialog does not dispose the form, so it is disposed here after it closes.
        /// </summary>
        private void picLogo_Click(object sender, EventArgs e) {
            // A new AboutForm is created on each click, shown modally with this window as owner,
            // and disposed once it closes.
            AboutForm frm = new AboutForm();
            frm.ShowDialog(this);
            frm.Dispose();
        }

        /// <summary>
        /// Close raises FormClosing with UserClosing, so the same checks and confirmation apply as
        /// when the window's own close box is used.
        /// </summary>
        private void btnQuit_Click(object sender, EventArgs e) {
            // Nothing else runs here. All of the exit logic lives in ContainerForm_FormClosing.
            Close();
        }

    }
}
