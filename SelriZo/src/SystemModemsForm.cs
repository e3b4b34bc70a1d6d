/*
 * Lists the modems from SystemModems in a grid and lets the user edit and save one. When the form
 * loads, it fills and lays out the grid, applies the current language, and subscribes to grid row
 * changes and session language changes. Choosing a row looks up the modem by name and puts it in
 * the editor control. Save writes the modem currently held by that control to the database. The
 * _currentModem field and the Save button's enabled state are kept in step through the
 * CurrentModem setter.
 */
using System;
using System.Windows.Forms;
using SelriZo.Common;
using SelriZo.Dictionary;
using UiControls;

namespace SelriZo
{
	public class SystemModemsForm : Form
	{
		#region Controls

		private System.ComponentModel.IContainer components;

		private USER_CONTROLS.UcControllerModem ucControllerModem1;
		private Panel panel1;
		private Button btnSave;
		private RichGrid rgGrid;

		#endregion


		protected override void Dispose(bool disposing)
		{
			if (disposing && null != components)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region SystemModemsForm interface

		private void InitializeComponent()
		{
			SelriZo.Common.ControllerModem controllerModem1 = new SelriZo.Common.ControllerModem();
			this.panel1 = new System.Windows.Forms.Panel();
			this.btnSave = new System.Windows.Forms.Button();
			this.rgGrid = new UiControls.RichGrid();
			this.ucControllerModem1 = new SelriZo.USER_CONTROLS.UcControllerModem();
			this.panel1.SuspendLayout();
			this.SuspendLayout();
			// 
			// panel1
			// 
			this.panel1.BackColor = System.Drawing.Color.LightSlateGray;
			this.panel1.Controls.Add(this.btnSave);
			this.panel1.Dock = System.Windows.Forms.DockStyle.Right;
			this.panel1.Location = new System.Drawing.Point(603, 0);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(118, 583);
			this.panel1.TabIndex = 2;
			// 
			// btnSave
			// 
			this.btnSave.Location = new System.Drawing.Point(20, 28);
			this.btnSave.Name = "btnSave";
			this.btnSave.Size = new System.Drawing.Size(75, 36);
			this.btnSave.TabIndex = 1;
			this.btnSave.Text = "@Save";
			this.btnSave.UseVisualStyleBackColor = true;
			this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
			// 
			// rgGrid
			// 
			this.rgGrid.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.rgGrid.CsvExportDialogFilter = "CSV format files ";
			this.rgGrid.CsvExportDialogTitle = "Creating CSV file";
			this.rgGrid.DataSource = null;
			this.rgGrid.Location = new System.Drawing.Point(0, 378);
			this.rgGrid.MessageExportCompleted = "Export completed for file\n <{0}>";
			this.rgGrid.MessageExportError = "Error creating file <{0}>";
			this.rgGrid.MultiSelect = false;
			this.rgGrid.Name = "rgGrid";
			this.rgGrid.NegativeColor = System.Drawing.Color.Red;
			this.rgGrid.PositiveColor = System.Drawing.Color.DarkGreen;
			this.rgGrid.ShowRowSelectors = false;
			this.rgGrid.Size = new System.Drawing.Size(597, 193);
			this.rgGrid.Style = UiControls.GridStyle.Default;
			this.rgGrid.TabIndex = 3;
			this.rgGrid.TitleExportCompleted = "Export completed";
			this.rgGrid.TitleExportError = "I/O error";
			// 
			// ucControllerModem1
			// 
			this.ucControllerModem1.Location = new System.Drawing.Point(0, 1);
			controllerModem1.ComPort = "";
			controllerModem1.Id = 0;
			controllerModem1.Name = "";
			this.ucControllerModem1.Modem = controllerModem1;
			this.ucControllerModem1.Name = "ucControllerModem1";
			this.ucControllerModem1.Size = new System.Drawing.Size(601, 371);
			this.ucControllerModem1.TabIndex = 0;
			// 
			// SystemModemsForm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(721, 583);
			this.Controls.Add(this.rgGrid);
			this.Controls.Add(this.panel1);
			this.Controls.Add(this.ucControllerModem1);
			this.Name = "SystemModemsForm";
			this.Text = "SystemModemsForm";
			this.Load += new System.EventHandler(this.SystemModemsForm_Load);
			this.panel1.ResumeLayout(false);
			this.ResumeLayout(false);

		}

		/// <summary>
		/// Created on the first read of Instance and returned unchanged on every later read.
		/// </summary>
		private static SystemModemsForm _instance = null;
		/// <summary>
		/// One shared form per process; the constructor is private.
		/// </summary>
		public static SystemModemsForm Instance
		{
			get
			{
				if (_instance == null)
				{
					_instance = new SystemModemsForm();
				}
				return _instance;
			}
		}

		private ControllerModem _currentModem;

		private ControllerModem CurrentModem
		{
			get
			{
				// Reads the modem back from the editor control on every access, so Save writes
				// whatever the user has edited rather than the copy stored at selection time.
				_currentModem = ucControllerModem1.Modem;
				return _currentModem;
			}

			set
			{
				_currentModem = value;
				ucControllerModem1.Modem = _currentModem;
				// Save is usable only while a modem is selected; setting null also clears the
				// editor's modem.
				btnSave.Enabled = (_currentModem != null);
			}
		}

		#endregion

		#region Init and Deinit

		private SystemModemsForm()
		{
			InitializeComponent();
		}

		#endregion

		#region Grid

		private void SetupGrid()
		{
			// Data is bound first because the layout step refers to columns by property name, such
			// as Id, Name and ComPort.
			SetupGridData();
			SetupGridLayout();
		}

		private void SetupGridLayout()
		{
			// Captions are left empty here and filled by UIUtils.SetupColumnsHeaderCaption at the
			// end of this method; Id stays hidden but can still be read from the row.
			rgGrid.SetColumnAppearance
				(
				columnName: "Id",
				visible: false,
				caption: string.Empty,
				width: 250,
				captionAlignment: RichGridAlignment.Left,
				cellAlignment: RichGridAlignment.Center,
				format: string.Empty
				);

			rgGrid.SetColumnAppearance
				(
				columnName: "Name",
				visible: true,
				caption: string.Empty,
				width: 350,
				captionAlignment: RichGridAlignment.Left,
				cellAlignment: RichGridAlignment.Center,
				format: string.Empty
				);

			rgGrid.SetColumnAppearance
				(
				columnName: "ComPort",
				visible: true,
				caption: string.Empty,
				width: 80,
				captionAlignment: RichGridAlignment.Left,
				cellAlignment: RichGridAlignment.Left,
				format: string.Empty
				);

			UIUtils.SetupColumnsHeaderCaption(rgGrid);
		}

		private void SetupGridData()
		{
			// Works on a copy so the shared SystemModems.Dictionary is left untouched; the entry
			// under the empty-string key is dropped only from what the grid lists.
			var dictionary = new System.Collections.Generic.Dictionary<string, ControllerModem>(SystemModems.Dictionary);
			if (dictionary.ContainsKey(string.Empty))
				dictionary.Remove(string.Empty);
			rgGrid.DataSource = dictionary.Values;
		}

		#endregion

		#region Event handling

		private void SystemModemsForm_Load(object sender, EventArgs e)
		{
			// The field is still null here even though the editor holds a blank modem, so Save
			// stays disabled until a row is chosen.
			btnSave.Enabled = (_currentModem != null);
			SetupGrid();
			LocalizeThis();
			// The row-change handler is attached only after the grid has its data source.
			rgGrid.ActiveRowChanged += new UiControls.EventHandler(rgGrid_ActiveRowChanged);
			// A language switch re-runs LocalizeThis, so the button, the grid headers and the
			// editor control all get new text.
			CurrentSession.LanguageChanged += CurrentSession_LanguageChanged;
		}

		private void CurrentSession_LanguageChanged()
		{
			LocalizeThis();
		}

		private void LocalizeThis()
		{
			// Replaces the designer placeholder text "@Save" with the localized string.
			btnSave.Text = DictionaryHelper.GetString(DictionaryConstants.SAVE);
			UIUtils.SetupColumnsHeaderCaption(rgGrid);
			ucControllerModem1.LocalizeThis();
		}

		private void rgGrid_ActiveRowChanged(object sender)
		{
			// Expects the ValueCollection set in SetupGridData; an empty list returns without
			// changing the selected modem.
			var valueCollection = rgGrid.DataSource as System.Collections.Generic.Dictionary<string, ControllerModem>.ValueCollection;
			if (valueCollection.Count == 0) return;
			// The Name column value is also the key looked up in SystemModems.Dictionary below.
			string name = (rgGrid.GetActiveRowColumnValue("Name")).ToString();
			// An empty name clears the selection and disables Save; a name no longer in
			// SystemModems keeps the previous modem.
			if (!(string.IsNullOrEmpty(name)))
			{
				if (SystemModems.Dictionary.ContainsKey(name))
				{
					CurrentModem = SystemModems.Modem(name);
				}
			}
			else
			{
				CurrentModem = null;
			}
		}

		private void btnSave_Click(object sender, EventArgs e)
		{
			// Both this check and the write go through the getter, so they use the modem as edited
			// in the control, not the one stored at selection.
			if (CurrentModem != null)
			{
				AccessPersistence.SiteConfiguration.WriteModemToDb(CurrentModem);
			}
		}
		#endregion

	}
}
