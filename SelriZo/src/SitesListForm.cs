/*
 * Lists the site files in a grid and lets the user open one after a login, create one from a
 * template, compact one, and choose the session's Wiegand and transmitter code formats. The form
 * is a singleton; its constructor builds the controls and then runs StartFormLogics, which loads
 * the grid, sets localized texts, fills the combos and subscribes to the CurrentSession language,
 * current-site and real-time-events events. Opening and creating both stop with a warning when the
 * open site cannot close, close it, then set CurrentSession.CurrentSite. The localOpeningSite flag
 * is shared between OpenSite and the current-site handler so the grid is not reloaded halfway
 * through a switch. Rows are read by their "Filename" column, which is compared with the open
 * site's SiteName.
 */
using System;
using System.IO;
using System.Text;
using System.Data;
using System.Windows.Forms;
using System.Collections.Generic;
using System.ComponentModel;
using SelriZo.Common;
using UiControls;
using System.Drawing;
using SelriZo.AccessPersistence;
using SelriZo.Dictionary;

namespace SelriZo
{
public class SitesListForm : Form
{
	#region Designer

	private IContainer components;
	private Panel pnlCommands;
	private RichGrid rgGrid;
	private Button btnDelete;
	private Button btnNew;
	private Button btnClose;
	private Button btnOpen;
	private Button btnRefreshList;
	private Button btnCompact;
	private ComboBox cboWiegandCodeFormat;
	private ComboBox cboTransmitterCodeFormat;
	private Label lblTransmitterFormat;
	private Label lblWiegandFormat;
    private Label label1;
    /// <summary>
    /// Set to true only for the duration of OpenSite and read by CurrentSession_CurrentSiteChanged.
    /// </summary>
    private bool localOpeningSite=false;

	/// <summary>
	/// Releases the designer container when disposing, then lets the base form release its
	/// controls.
	/// </summary>
	protected override void Dispose(bool disposing)
	{
		if (disposing && ((components != null)))
		{
			components.Dispose();
		}
		base.Dispose(disposing);
	}

	/// <summary>
	/// Docks the command panel on the right and lets the grid fill the rest; a double-clicked row
	/// leads to OpenSite, and the "@" texts are placeholders that LocalizeThis replaces.
	/// </summary>
	private void InitializeComponent()
	{
            this.pnlCommands = new System.Windows.Forms.Panel();
            this.btnCompact = new System.Windows.Forms.Button();
            this.btnDelete = new System.Windows.Forms.Button();
            this.btnNew = new System.Windows.Forms.Button();
            this.btnRefreshList = new System.Windows.Forms.Button();
            this.btnClose = new System.Windows.Forms.Button();
            this.btnOpen = new System.Windows.Forms.Button();
            this.rgGrid = new UiControls.RichGrid();
            this.cboWiegandCodeFormat = new System.Windows.Forms.ComboBox();
            this.label1 = new System.Windows.Forms.Label();
            this.lblWiegandFormat = new System.Windows.Forms.Label();
            this.lblTransmitterFormat = new System.Windows.Forms.Label();
            this.cboTransmitterCodeFormat = new System.Windows.Forms.ComboBox();
            this.pnlCommands.SuspendLayout();
            this.SuspendLayout();
            // 
            // pnlCommands
            // 
            this.pnlCommands.BackColor = System.Drawing.Color.LightSlateGray;
            this.pnlCommands.Controls.Add(this.cboTransmitterCodeFormat);
            this.pnlCommands.Controls.Add(this.cboWiegandCodeFormat);
            this.pnlCommands.Controls.Add(this.lblTransmitterFormat);
            this.pnlCommands.Controls.Add(this.label1);
            this.pnlCommands.Controls.Add(this.lblWiegandFormat);
            this.pnlCommands.Controls.Add(this.btnCompact);
            this.pnlCommands.Controls.Add(this.btnDelete);
            this.pnlCommands.Controls.Add(this.btnNew);
            this.pnlCommands.Controls.Add(this.btnRefreshList);
            this.pnlCommands.Controls.Add(this.btnClose);
            this.pnlCommands.Controls.Add(this.btnOpen);
            this.pnlCommands.Dock = System.Windows.Forms.DockStyle.Right;
            this.pnlCommands.Location = new System.Drawing.Point(544, 0);
            this.pnlCommands.Name = "pnlCommands";
            this.pnlCommands.Size = new System.Drawing.Size(118, 551);
            this.pnlCommands.TabIndex = 0;
            // 
            // btnCompact
            // 
            this.btnCompact.Location = new System.Drawing.Point(20, 289);
            this.btnCompact.Name = "btnCompact";
            this.btnCompact.Size = new System.Drawing.Size(75, 36);
            this.btnCompact.TabIndex = 2;
            this.btnCompact.Text = "@Compact";
            this.btnCompact.UseVisualStyleBackColor = true;
            this.btnCompact.Click += new System.EventHandler(this.btnCompact_Click);
            // 
            // btnDelete
            // 
            this.btnDelete.Location = new System.Drawing.Point(20, 247);
            this.btnDelete.Name = "btnDelete";
            this.btnDelete.Size = new System.Drawing.Size(75, 36);
            this.btnDelete.TabIndex = 2;
            this.btnDelete.Text = "@Delete";
            this.btnDelete.UseVisualStyleBackColor = true;
            this.btnDelete.Visible = false;
            // 
            // btnNew
            // 
            this.btnNew.Location = new System.Drawing.Point(20, 171);
            this.btnNew.Name = "btnNew";
            this.btnNew.Size = new System.Drawing.Size(75, 36);
            this.btnNew.TabIndex = 2;
            this.btnNew.Text = "@New";
            this.btnNew.UseVisualStyleBackColor = true;
            this.btnNew.Click += new System.EventHandler(this.btnNew_Click);
            // 
            // btnRefreshList
            // 
            this.btnRefreshList.Location = new System.Drawing.Point(20, 112);
            this.btnRefreshList.Name = "btnRefreshList";
            this.btnRefreshList.Size = new System.Drawing.Size(75, 36);
            this.btnRefreshList.TabIndex = 1;
            this.btnRefreshList.Text = "@Refresh list";
            this.btnRefreshList.UseVisualStyleBackColor = true;
            this.btnRefreshList.Click += new System.EventHandler(this.btnRefreshList_Click);
            // 
            // btnClose
            // 
            this.btnClose.Location = new System.Drawing.Point(20, 70);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(75, 36);
            this.btnClose.TabIndex = 1;
            this.btnClose.Text = "@Close";
            this.btnClose.UseVisualStyleBackColor = true;
            this.btnClose.Visible = false;
            // 
            // btnOpen
            // 
            this.btnOpen.Location = new System.Drawing.Point(20, 28);
            this.btnOpen.Name = "btnOpen";
            this.btnOpen.Size = new System.Drawing.Size(75, 36);
            this.btnOpen.TabIndex = 0;
            this.btnOpen.Text = "@Open";
            this.btnOpen.UseVisualStyleBackColor = true;
            this.btnOpen.Click += new System.EventHandler(this.btnOpen_Click);
            // 
            // rgGrid
            // 
            this.rgGrid.AutoFitColumns = false;
            this.rgGrid.CsvExportDialogFilter = "CSV format files ";
            this.rgGrid.CsvExportDialogTitle = "Creating CSV file";
            this.rgGrid.DataSource = null;
            this.rgGrid.Dock = System.Windows.Forms.DockStyle.Fill;
            this.rgGrid.Location = new System.Drawing.Point(0, 0);
            this.rgGrid.MessageExportCompleted = "Export completed for file\n <{0}>";
            this.rgGrid.MessageExportError = "Error creating file <{0}>";
            this.rgGrid.MultiSelect = false;
            this.rgGrid.Name = "rgGrid";
            this.rgGrid.NegativeColor = System.Drawing.Color.Red;
            this.rgGrid.PositiveColor = System.Drawing.Color.DarkGreen;
            this.rgGrid.ShowRowSelectors = false;
            this.rgGrid.Size = new System.Drawing.Size(544, 551);
            this.rgGrid.Style = default(UiControls.GridStyle);
            this.rgGrid.TabIndex = 2;
            this.rgGrid.TitleExportCompleted = "Export completed";
            this.rgGrid.TitleExportError = "I/O error";
            this.rgGrid.DoubleClickRow += new UiControls.EventHandler(this.rgGrid_DoubleClickRow);
            // 
            // cboWiegandCodeFormat
            // 
            this.cboWiegandCodeFormat.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboWiegandCodeFormat.FormattingEnabled = true;
            this.cboWiegandCodeFormat.Location = new System.Drawing.Point(19, 405);
            this.cboWiegandCodeFormat.Name = "cboWiegandCodeFormat";
            this.cboWiegandCodeFormat.Size = new System.Drawing.Size(75, 21);
            this.cboWiegandCodeFormat.TabIndex = 8;
            this.cboWiegandCodeFormat.SelectedValueChanged += new System.EventHandler(this.cboWiegandCodeFormat_SelectedValueChanged);
            // 
            // label1
            // 
            this.label1.BackColor = System.Drawing.Color.LightSteelBlue;
            this.label1.Location = new System.Drawing.Point(3, 360);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(110, 1);
            this.label1.TabIndex = 9;
            this.label1.Text = "label1";
            // 
            // lblWiegandFormat
            // 
            this.lblWiegandFormat.ForeColor = System.Drawing.Color.White;
            this.lblWiegandFormat.Location = new System.Drawing.Point(6, 370);
            this.lblWiegandFormat.Name = "lblWiegandFormat";
            this.lblWiegandFormat.Size = new System.Drawing.Size(100, 35);
            this.lblWiegandFormat.TabIndex = 7;
            this.lblWiegandFormat.Text = "@Wiegand codes format:";
            this.lblWiegandFormat.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lblTransmitterFormat
            // 
            this.lblTransmitterFormat.ForeColor = System.Drawing.Color.White;
            this.lblTransmitterFormat.Location = new System.Drawing.Point(6, 440);
            this.lblTransmitterFormat.Name = "lblTransmitterFormat";
            this.lblTransmitterFormat.Size = new System.Drawing.Size(100, 35);
            this.lblTransmitterFormat.TabIndex = 7;
            this.lblTransmitterFormat.Text = "@Transmitter codes format:";
            this.lblTransmitterFormat.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // cboTransmitterCodeFormat
            // 
            this.cboTransmitterCodeFormat.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboTransmitterCodeFormat.FormattingEnabled = true;
            this.cboTransmitterCodeFormat.Location = new System.Drawing.Point(19, 475);
            this.cboTransmitterCodeFormat.Name = "cboTransmitterCodeFormat";
            this.cboTransmitterCodeFormat.Size = new System.Drawing.Size(75, 21);
            this.cboTransmitterCodeFormat.TabIndex = 8;
            this.cboTransmitterCodeFormat.SelectedValueChanged += new System.EventHandler(this.cboTransmitterCodeFormat_SelectedValueChanged);
            // 
            // SitesListForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(662, 551);
            this.Controls.Add(this.rgGrid);
            this.Controls.Add(this.pnlCommands);
            this.Name = "SitesListForm";
            this.Text = "SitesListForm";
            this.Load += new System.EventHandler(this.SitesListForm_Load);
            this.pnlCommands.ResumeLayout(false);
            this.ResumeLayout(false);

	}

	#endregion

	#region SingleTon

	static SitesListForm()
	{
	}

	/// <summary>
	/// Assigned lazily by Instance; the null check is done without any locking.
	/// </summary>
	private static SitesListForm _instance;

	/// <summary>
	/// Created on first access; every caller shares this one form.
	/// </summary>
	public static SitesListForm Instance
	{
		get
		{
			if (_instance == null) _instance = new SitesListForm();
			return _instance;
		}
	}

	/// <summary>
	/// Private, so Instance is the only way to get the form; grid, texts, combos and event
	/// subscriptions are all ready before it is first shown.
	/// </summary>
	private SitesListForm()
	{
		InitializeComponent();
		StartFormLogics();
	}

	#endregion

	private void btnOpen_Click(object sender, EventArgs e)
	{
		OpenSite();
	}

	/// <summary>
	/// Opens the active grid row as the current site, but only after LoginForm returns OK. With no
	/// active row nothing happens. Example: with site "A" open and unable to close, picking "B"
	/// shows the warning and changes nothing, while picking "A" closes and reopens it.
	/// </summary>
	private void OpenSite()
	{
		if (CurrentSession.CurrentController!=null &&
			!CurrentSession.CurrentController.CanClose())
		{
			MessageBox.Show(DictionaryHelper.GetString(DictionaryConstants.CURRENT_CONTROLLER_IS_CONNECTED),
				DictionaryHelper.GetString(DictionaryConstants.RUNNING_ACTIVITIES), MessageBoxButtons.OK,
				MessageBoxIcon.Warning);
			return;
		}

		if (rgGrid.HasActiveRow)
		{
			// The displayed file name doubles as the site name and is turned into a full path by
			// SitePathFromName.
			String fileName = rgGrid.GetActiveRowColumnValue("Filename").ToString();
			
			// A site that cannot close blocks only a different file; choosing the file that is
			// already open skips CanClose and reopens it.
			if (CurrentSession.CurrentSite!=null &&
				CurrentSession.CurrentSite.Site.SiteName!=fileName &&
				!CurrentSession.CurrentSite.CanClose())
			{
				MessageBox.Show(DictionaryHelper.GetString(DictionaryConstants.CURRENT_CONTROLLER_IS_CONNECTED),
					DictionaryHelper.GetString(DictionaryConstants.RUNNING_ACTIVITIES), MessageBoxButtons.OK,
					MessageBoxIcon.Warning);
				return;
			}

			// Raised while this form itself closes the current site and opens another. It keeps
			// the CurrentSiteChanged handler from reloading the grid halfway through that switch.
			localOpeningSite = true;
			if (CurrentSession.CurrentSite != null)
				CurrentSession.CurrentSite.Close();
			// The old site is closed before the login form is shown, so a failed or cancelled
			// login leaves no site open.
			CurrentSession.CurrentSite = null;

			String path = UIUtils.SitePathFromName(fileName);
			// The presenter is built before login because LoginForm needs it.
			SitePresenter site = new SitePresenter(path);
			if (CanLogin(site))
			{
				CurrentSession.CurrentSite = site;
				// A successful open drops the current controller, which was checked with CanClose
				// above.
				CurrentSession.CurrentController = null;
				CurrentSession.CurrentSite.HasUserLogged = true;
				CurrentSession.CurrentSite.CheckUpdateSiteVersion();
			}
			localOpeningSite = false;
		}
	}

	/// <summary>
	/// Shows LoginForm modally with this form as owner, disposes it, and returns true only for
	/// DialogResult.OK; closing or cancelling the dialog counts as a failed login.
	/// </summary>
	private bool CanLogin(SitePresenter site)
	{
		LoginForm loginForm = new LoginForm(site);
		DialogResult res = loginForm.ShowDialog(this);
		loginForm.Dispose();
		return res.Equals(DialogResult.OK);
	}

	#region Grid functions

	private void SetupGrid()
	{
		SetupGridData();
		SetupGridLayout();
	}

	private void SetupGridData()
	{
		RefreshGrid();
	}

	/// <summary>
	/// Sets widths and alignments for the three known columns, with "G" formatting the save date as
	/// a general date and time; header captions come from UIUtils and are reset on each language
	/// change.
	/// </summary>
	private void SetupGridLayout()
	{
		rgGrid.SetColumnAppearance("Filename", true, String.Empty, 300,
			RichGridAlignment.Center, RichGridAlignment.Left, String.Empty);
		rgGrid.SetColumnAppearance("Size", true, String.Empty, -1,
			RichGridAlignment.Center, RichGridAlignment.Center, String.Empty);
		rgGrid.SetColumnAppearance("LastSaveDate", true, String.Empty, 150,
			RichGridAlignment.Center, RichGridAlignment.Center, "G");
		UIUtils.SetupColumnsHeaderCaption(rgGrid);
	}
	#endregion

	#region Event Hookers

	/// <summary>
	/// Reloads the list from disk; called on start, by the refresh button, after creating or
	/// compacting a site, and when a site is closed elsewhere.
	/// </summary>
	public void RefreshGrid()
	{
		rgGrid.DataSource = UIUtils.GetSitesList();
		List<String> cols = rgGrid.ColumnNames;
	}

	void SitesListForm_Load(object sender, EventArgs e)
	{
	}

	/// <summary>
	/// Event subscriptions are made last, once the grid and combos they touch are set up.
	/// </summary>
	private void StartFormLogics()
	{
		SetupGrid();
		LocalizeThis();
		SetupCombos();
		// These must come after SetupCombos so that the values exist in the combo sources.
		cboWiegandCodeFormat.SelectedValue = CurrentSession.WiegandFormat;
		cboTransmitterCodeFormat.SelectedValue = CurrentSession.TransmitterFormat;
		CurrentSession.LanguageChanged += new SignalEventHandler(CurrentSession_LanguageChanged);
		CurrentSession.CurrentSiteChanged += new EventHandler<SelriZo.Common.EventArgs<SitePresenter>>(CurrentSession_CurrentSiteChanged);
		CurrentSession.RealTimeEventsChanged += new EventHandler<SelriZo.Common.EventArgs<bool>>(CurrentSession_RealTimeEventsChanged);
	}

	/// <summary>
	/// Both combos are bound with the WiegandCodeFormat type, which is why both change handlers
	/// cast SelectedValue to it.
	/// </summary>
	private void SetupCombos()
	{
		UIUtils.SetupComboSource<WiegandCodeFormat>(cboWiegandCodeFormat, UiDataSources.WiegandCodeFormats);
		// The transmitter combo uses the same list of formats as the Wiegand one.
		UIUtils.SetupComboSource<WiegandCodeFormat>(cboTransmitterCodeFormat, UiDataSources.WiegandCodeFormats);
	}

	private void CurrentSession_RealTimeEventsChanged(object sender, SelriZo.Common.EventArgs<bool> e)
	{
		// All site commands stay disabled while real-time events are on.
		SetCommandsEnabled(!e.Value);
	}

	/// <summary>
	/// One chained assignment gives all six buttons the same Enabled state.
	/// </summary>
	private void SetCommandsEnabled(bool enable)
	{
		btnOpen.Enabled = 
			btnClose.Enabled =
			btnCompact.Enabled =
			btnRefreshList.Enabled =
			btnNew.Enabled =
			btnDelete.Enabled = enable;
	}

	/// <summary>
	/// e.Value is the new current site; null means the site was cleared.
	/// </summary>
	private void CurrentSession_CurrentSiteChanged(object sender, SelriZo.Common.EventArgs<SitePresenter> e)
	{
		// Reload the list only when a site was closed by something other than OpenSite, since
		// closing can change a file's size and save date.
		if (e.Value == null && !localOpeningSite)
			RefreshGrid();
	}

	private void CurrentSession_LanguageChanged()
	{
		LocalizeThis();
	}

	/// <summary>
	/// Replaces the designer placeholders with dictionary strings and appends a colon to both
	/// format labels; runs at start and on every LanguageChanged.
	/// </summary>
	private void LocalizeThis()
	{
		btnDelete.Text = DictionaryHelper.GetString(DictionaryConstants.DELETE);
		btnNew.Text = DictionaryHelper.GetString(DictionaryConstants.NEW);
		btnRefreshList.Text = DictionaryHelper.GetString(DictionaryConstants.REFRESH_LIST);
		btnClose.Text = DictionaryHelper.GetString(DictionaryConstants.CLOSE);
		btnOpen.Text = DictionaryHelper.GetString(DictionaryConstants.OPEN);
		btnCompact.Text = DictionaryHelper.GetString(DictionaryConstants.COMPACT);
		lblWiegandFormat.Text = DictionaryHelper.GetString(DictionaryConstants.WIEGAND_CODES_FORMAT) + ":";
		lblTransmitterFormat.Text = DictionaryHelper.GetString(DictionaryConstants.TRANSMITTER_CODES_FORMAT) + ":";

		UIUtils.SetupColumnsHeaderCaption(rgGrid);
	}

	private void btnRefreshList_Click(object sender, EventArgs e)
	{
		RefreshGrid();
	}

	private void btnNew_Click(object sender, EventArgs e)
	{
		CreateNewSite();
	}

	/// <summary>
	/// Unlike OpenSite, this checks only the current site, not the current controller. The dialog
	/// fills newSite; on OK the template file is copied to the new path, the list reloaded, and the
	/// new site made current. The dialog is disposed whatever its result.
	/// </summary>
	private void CreateNewSite()
	{
		if (CurrentSession.CurrentSite != null &&
			!CurrentSession.CurrentSite.CanClose())
		{
			MessageBox.Show(DictionaryHelper.GetString(DictionaryConstants.CURRENT_CONTROLLER_IS_CONNECTED),
				DictionaryHelper.GetString(DictionaryConstants.RUNNING_ACTIVITIES), MessageBoxButtons.OK,
				MessageBoxIcon.Warning);
			return;
		}

		Site newSite = new Site();
		NewSiteForm newSiteForm = new NewSiteForm(newSite);
		DialogResult res = newSiteForm.ShowDialog(this);
		if (res.Equals(DialogResult.OK))
		{
			// File.Copy without overwrite throws if the new site's file already exists.
			File.Copy(UIUtils.TemplateSitePath, newSite.FilePath);
			RefreshGrid();
			// The site info is written and the site opened only if the new file appears in the
			// reloaded list.
			if (rgGrid.SelectRowByColumnValue("Filename", newSite.SiteName))
			{
				String path = UIUtils.SitePathFromName(newSite.SiteName);
				// The open site is closed while the database name is still its own.
				if (CurrentSession.CurrentSite != null)
					CurrentSession.CurrentSite.Close();
				// The database name is switched to the new file before its site info is written,
				// so keep this order.
				DBConnection.DbName = path;
				SiteConfiguration.WriteSiteInfoToDb(newSite);

				// The creator of a new site gets Configurator rights without going through the
				// login form.
				CurrentSession.CurrentGrantLevel = GrantLevel.Configurator;
				CurrentSession.CurrentSite = new SitePresenter(path);
			}
		}
		newSiteForm.Dispose();
	}

	#endregion

	private void rgGrid_DoubleClickRow(object sender)
	{
		OpenSite();
	}

	private void btnCompact_Click(object sender, EventArgs e)
	{
		CompactSite();
	}

	/// <summary>
	/// Compacts the selected site's file after confirmation, then reloads the grid so the new size
	/// and date show. It refuses when no row is active or the row is the open site.
	/// </summary>
	private void CompactSite()
	{
		string caption = DictionaryHelper.GetString(DictionaryConstants.COMPACT_SITE);
		if (!rgGrid.HasActiveRow)
		{
			MessageBox.Show(DictionaryHelper.GetString(DictionaryConstants.NO_SITE_SELECTED),
				caption, MessageBoxButtons.OK, MessageBoxIcon.Warning);
			return;
		}
		string siteName = rgGrid.GetActiveRowColumnValue("Filename").ToString();
		// The open site's file cannot be compacted; close it first.
		if (CurrentSession.CurrentSite != null &&
			CurrentSession.CurrentSite.Site.SiteName == siteName)
		{
			MessageBox.Show(DictionaryHelper.GetString(DictionaryConstants.SELECTED_SITE_IS_IN_USE),
				caption, MessageBoxButtons.OK, MessageBoxIcon.Warning);
			return;
		}
		DialogResult res = MessageBox.Show(DictionaryHelper.GetString(DictionaryConstants.COMPACT_SELECTED_SITE_Q),
			caption, MessageBoxButtons.OKCancel, MessageBoxIcon.Question);

		// Any answer other than Cancel goes on to compact.
		if (res.Equals(DialogResult.Cancel))
			return;

		// The false argument is passed straight to UIUtils.CompactSiteFile.
		UIUtils.CompactSiteFile(siteName, false);
		RefreshGrid();
	}

	private void cboWiegandCodeFormat_SelectedValueChanged(object sender, EventArgs e)
	{
		// Only a change made by the user while the combo has focus is written back to the session.
		// This keeps the initial assignment in StartFormLogics from writing the same value back.
		if (cboWiegandCodeFormat.Focused)
		{
			// The cast holds because the combo source is the WiegandCodeFormats list.
			CurrentSession.WiegandFormat = (WiegandCodeFormat)cboWiegandCodeFormat.SelectedValue;
			// move the focus away so we dont get this event continous
			btnOpen.Focus();
		}
	}

	private void cboTransmitterCodeFormat_SelectedValueChanged(object sender, EventArgs e)
	{
		// Same focus guard as the Wiegand combo, so the initial assignment in StartFormLogics is
		// not written back.
		if (cboTransmitterCodeFormat.Focused)
		{
			CurrentSession.TransmitterFormat = (WiegandCodeFormat)cboTransmitterCodeFormat.SelectedValue;
			// move the focus away so we dont get this event continous
			btnOpen.Focus();
		}
	}
}
}
