/*
 * Static helpers for the WinForms side of the program: they locate and create the data folders,
 * list, back up, restore, compact and delete site database files, fill combo boxes and grid
 * captions with localized text, store and load user pictures, and compose images. Site files live
 * as <name>.mdb in SitesFolder, and numbered copies named <name>.sav.<n> live in its BACKUPS
 * subfolder. GetSitesList and GetSiteSavesList produce the names that SitePathFromName and
 * RestoreSiteFile take back. Folder paths are resolved on first read and cached in static fields,
 * creating directories as a side effect. Startup code reports progress by assigning StartupSteps,
 * which raises ApplicationStartupProgress.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Data;
using System.IO;
using System.Windows.Forms;
using System.Diagnostics;
using SelriZo.Dictionary;
using UiControls;
using System.Drawing;
using System.ComponentModel;
using SelriZo.Properties;
using SelriZo.Common;

namespace SelriZo
{
	
	internal class UIUtils
	{
		#region private variables
		/// <summary>
		/// Last value given to StartupSteps; starts at zero.
		/// </summary>
		private static int _startupSteps = 0;
		#endregion

		#region events
		/// <summary>
		/// Raised with the new step count each time StartupSteps is assigned, even when the value
		/// is unchanged.
		/// </summary>
		public static event IntegerCallback ApplicationStartupProgress;
		#endregion

		#region public static variables
		#region folders
		public const string USERS_PICTURES_FOLDER = "USERS_PICTURES";
		public const string BACKUP_FOLDER = "BACKUPS";
		public const string HELP_FOLDER = "MANUAL";
		public const string HELP_FILE = "SM Manual.pdf";

		/// <summary>
		/// Cache fields: an empty string means not yet resolved. The properties below fill them on
		/// first read and never reset them.
		/// </summary>
		private static string _sitesFolder = String.Empty;
		private static string _sitesCopiesFolder = String.Empty;
		private static string _templateSitePath = String.Empty;

		/// <summary>
		/// Resolved once through GetSitesFolder, which also creates the folder, so the first read
		/// of this property can touch the disk.
		/// </summary>
		public static string SitesFolder 
		{
			get
			{
				if (String.IsNullOrEmpty(_sitesFolder))
				{
                    _sitesFolder = GetSitesFolder();
				}
				return _sitesFolder;
			}
		}

		public static string TemplateSitePath
		{
			get
			{
				if (String.IsNullOrEmpty(_templateSitePath))
				{
					// The path is relative to the executable's folder; nothing here checks that
					// the file exists.
					_templateSitePath = Path.Combine(Application.StartupPath, "TEMPLATE_SITE/Default.mdb");
				}
				return _templateSitePath;
			}
		}

		public static string SitesCopiesFolder
		{
			get
            {

                // Built and created on the first read only; later reads return the cached path
                // without checking that the folder still exists.
                if (String.IsNullOrEmpty(_sitesCopiesFolder))
				{
					_sitesCopiesFolder = Path.Combine(SitesFolder, BACKUP_FOLDER);
                    if (!Directory.Exists(_sitesCopiesFolder))
                    {
                        Directory.CreateDirectory(_sitesCopiesFolder);
                    }
                }
				return _sitesCopiesFolder;
			}
		}

		/// <summary>
		/// Setting this stores the value and then notifies subscribers synchronously, so handlers
		/// run on the assigning thread before the setter returns.
		/// </summary>
		public static int StartupSteps
		{
			get
			{
				return _startupSteps;
			}
			set
			{
				_startupSteps = value;
				OnApplicationStartupProgress(_startupSteps);
			}
		}


		public static Rectangle AboutRectangle = new Rectangle(18, 18, 431, 69);
		public static Rectangle StartupRectangle = new Rectangle(11, 10, 254, 40);
		public static Rectangle LogoRectangle = new Rectangle(0, 0, 280, 73);

		/// <summary>
		/// Fixed height of stored user pictures; CreateThumbnailImage derives the width from it.
		/// </summary>
		private const Int32 USER_PICTURE_PIXEL_HEIGHT = 300;

		#endregion
		#endregion

		
		#region public static methods
		#region folders
		/// <summary>
		/// Keeps the part of CommonAppDataPath before the company name and rebuilds
		/// &lt;prefix&gt;\&lt;CompanyName&gt;\Site Manager from it, creating each level. With a
		/// path like C:\ProgramData\Company\Product\1.0 the result is C:\ProgramData\Company\Site
		/// Manager, dropping the product and version levels.
		/// </summary>
		private static string GetSitesFolder()
		{
            string appDataLocation = Application.CommonAppDataPath;
            appDataLocation = Application.CommonAppDataPath.Substring(0, appDataLocation.IndexOf(Application.CompanyName));
			// An empty prefix, when the company name starts the path, switches to a folder under
			// the first two characters of the executable path (its drive, such as C:). The later
			// step then adds a second Site Manager level beneath it.
			if (appDataLocation == String.Empty)
			{
                appDataLocation = Path.Combine(Application.ExecutablePath.Substring(0, 2), "Site Manager");
			}
			else
			{
				appDataLocation = Path.Combine(appDataLocation, Application.CompanyName);
			}

			if (!Directory.Exists(appDataLocation))
			{
				Directory.CreateDirectory(appDataLocation);
			}
			appDataLocation = Path.Combine(appDataLocation, "Site Manager");
			if (!Directory.Exists(appDataLocation))
			{
				Directory.CreateDirectory(appDataLocation);
			}

			return appDataLocation;
		}
		#endregion		

		#region translations of dictionaries into lists
		/// <summary>
		/// Turns an enum-keyed caption dictionary into (int, caption) pairs for binding, in the
		/// dictionary's enumeration order; this and the seven methods after it differ only in the
		/// key enum. An empty dictionary gives an empty list.
		/// </summary>
		public static IList<KeyValuePair<int, string>> ControllerTypeDictToList(IDictionary<ControllerType, string> dictionary)
		{
			IList<KeyValuePair<int, string>> comboList = new List<KeyValuePair<int, string>>();
			foreach (KeyValuePair<ControllerType, string> controllerTypeEntry in dictionary)
			{
				comboList.Add(new KeyValuePair<int, string>((int)controllerTypeEntry.Key, controllerTypeEntry.Value));
			}
			return comboList;
		}
		public static IList<KeyValuePair<int, string>> CommunicationTypeDictToList(IDictionary<CommunicationType, string> dictionary)
		{
			IList<KeyValuePair<int, string>> comboList = new List<KeyValuePair<int, string>>();
			foreach (KeyValuePair<CommunicationType, string> comChannelEntry in dictionary)
			{
				comboList.Add(new KeyValuePair<int, string>((int)comChannelEntry.Key, comChannelEntry.Value));
			}
			return comboList;
		}
		public static IList<KeyValuePair<int, string>> UserStatusDictToList(IDictionary<UserStatus, string> dictionary)
		{
			IList<KeyValuePair<int, string>> comboList = new List<KeyValuePair<int, string>>();
			foreach (KeyValuePair<UserStatus, string> userStatusEntry in dictionary)
			{
				comboList.Add(new KeyValuePair<int, string>((int)userStatusEntry.Key, userStatusEntry.Value));
			}
			return comboList;
		}
		public static IList<KeyValuePair<int, string>> EventTypeDictToList(IDictionary<RalrefenEventType, string> dictionary)
		{
			IList<KeyValuePair<int, string>> comboList = new List<KeyValuePair<int, string>>();
			foreach (KeyValuePair<RalrefenEventType, string> eventTypeEntry in dictionary)
			{
				comboList.Add(new KeyValuePair<int, string>((int)eventTypeEntry.Key, eventTypeEntry.Value));
			}
			return comboList;
		}
		public static IList<KeyValuePair<int, string>> DeviceCommandDictToList(IDictionary<DeviceCommand, string> dictionary)
		{
			IList<KeyValuePair<int, string>> comboList = new List<KeyValuePair<int, string>>();
			foreach (KeyValuePair<DeviceCommand, string> deviceCommandEntry in dictionary)
			{
				comboList.Add(new KeyValuePair<int, string>((int)deviceCommandEntry.Key, deviceCommandEntry.Value));
			}
			return comboList;
		}
		public static IList<KeyValuePair<int, string>> DeviceCommandStatusDictToList(IDictionary<DeviceCommandStatus, string> dictionary)
		{
			IList<KeyValuePair<int, string>> comboList = new List<KeyValuePair<int, string>>();
			foreach (KeyValuePair<DeviceCommandStatus, string> deviceCommandEntry in dictionary)
			{
				comboList.Add(new KeyValuePair<int, string>((int)deviceCommandEntry.Key, deviceCommandEntry.Value));
			}
			return comboList;
		}
		public static IList<KeyValuePair<int, string>> DeviceCommandOutcomeDictToList(IDictionary<DeviceCommandOutcome, string> dictionary)
		{
			IList<KeyValuePair<int, string>> comboList = new List<KeyValuePair<int, string>>();
			foreach (KeyValuePair<DeviceCommandOutcome, string> deviceCommandEntry in dictionary)
			{
				comboList.Add(new KeyValuePair<int, string>((int)deviceCommandEntry.Key, deviceCommandEntry.Value));
			}
			return comboList;
		}
		public static IList<KeyValuePair<int, string>> EventSourceDictToList(IDictionary<RalrefenEventSource, string> dictionary)
		{
			IList<KeyValuePair<int, string>> comboList = new List<KeyValuePair<int, string>>();
			foreach (KeyValuePair<RalrefenEventSource, string> eventSourceEntry in dictionary)
			{
				comboList.Add(new KeyValuePair<int, string>((int)eventSourceEntry.Key, eventSourceEntry.Value));
			}
			return comboList;
		}
		#endregion

		#region help
		/// <summary>
		/// Opens StartupPath\MANUAL\SM Manual.pdf with the program the system associates with the
		/// file. A launch failure or a missing file is reported in a message box rather than
		/// thrown.
		/// </summary>
		public static void ShowHelp()
		{
			string helpFile = Path.Combine(Application.StartupPath, HELP_FOLDER);
			helpFile = Path.Combine(helpFile, HELP_FILE);

			if (File.Exists(helpFile))
			{
				ProcessStartInfo info = new ProcessStartInfo();
				info.FileName = helpFile;
				info.WindowStyle = ProcessWindowStyle.Normal;
				try
				{
					Process.Start(info);
				}
				catch (Exception ex)
				{
					MessageBox.Show(ex.Message);
				}
			}
			else
			{
				MessageBox.Show(String.Format("@Help file <{0}> not found.", helpFile), DictionaryHelper.GetString(DictionaryConstants.WARNING), MessageBoxButtons.OK, MessageBoxIcon.Warning);
			}
		}
		#endregion

		#region sites files
		/// <summary>
		/// Lists the .mdb files directly in SitesFolder, one row each. Filename has no extension,
		/// so it is the site name that SitePathFromName and SiteExists expect.
		/// </summary>
		public static DataTable GetSitesList()
		{
			DataTable siteFiles = new DataTable();
			siteFiles.Columns.Add("Filename", typeof(String));
			siteFiles.Columns.Add("Size", typeof(String));
			siteFiles.Columns.Add("LastSaveDate", typeof(DateTime));
			// Directory.GetFiles returns full paths here, and Path.Combine returns its second
			// argument when that is rooted, so fileName is just the file's own path.
			string[] files = System.IO.Directory.GetFiles(SitesFolder, "*.mdb");
			if (files.Length > 0)
			{
				for (int i = 0; i < files.Length; i++)
				{
					string fileName = Path.Combine(SitesFolder, files[i]);
					FileInfo fileInfo = new FileInfo(fileName);
					fileName = Path.GetFileNameWithoutExtension(fileName);
					// Size is whole kilobytes by integer division, stored as text: 1536 bytes
					// shows as 1 KB, 1,234,567 bytes as 1,205 KB, and a file under 1024 bytes as 0
					// KB.
					siteFiles.Rows.Add(new Object[] { fileName, String.Format("{0:#,##0} KB", fileInfo.Length / 1024), fileInfo.LastWriteTime });
				}
			}
			return siteFiles;
		}

		/// <summary>
		/// Lists the numbered copies of one site in SitesCopiesFolder. Filename keeps the full
		/// name, such as Site.sav.3, because RestoreSiteFile looks the copy up in that folder by
		/// this name.
		/// </summary>
		internal static DataTable GetSiteSavesList(String siteName)
		{
			DataTable saveFiles = new DataTable();
			saveFiles.Columns.Add("Filename", typeof(String));
			saveFiles.Columns.Add("Size", typeof(String));
			saveFiles.Columns.Add("LastSaveDate", typeof(DateTime));

			// The wildcard matches any ending after .sav., so Site.sav.12 is listed along with
			// Site.sav.1.
			string filepath = String.Format("{0}.sav.*", siteName);
			string[] files = Directory.GetFiles(SitesCopiesFolder, filepath);
			if (files.Length > 0)
			{
				for (int i = 0; i < files.Length; i++)
				{
					// GetFiles already returned a full path inside SitesCopiesFolder, so combining
					// it with SitesFolder leaves it unchanged.
					string fileName = Path.Combine(SitesFolder, files[i]);
					FileInfo fileInfo = new FileInfo(fileName);
					fileName = Path.GetFileName(fileName);
					saveFiles.Rows.Add(new Object[] { fileName, String.Format("{0:#,##0} KB", fileInfo.Length / 1024), fileInfo.LastWriteTime });
				}
			}

			return saveFiles;
		}

		/// <summary>
		/// Overwrites the live site database with the chosen copy; savedFileName is a name from
		/// GetSiteSavesList, resolved inside SitesCopiesFolder. The current .mdb is replaced
		/// without being saved first.
		/// </summary>
		internal static void RestoreSiteFile(string savedFileName, string sitename)
		{
			string srcFilepath = Path.Combine(SitesCopiesFolder, savedFileName);
			string dstFilename = SitePathFromName(sitename);
			File.Copy(srcFilepath, dstFilename, true);
		}

		/// <summary>
		/// The next save is numbered the count of existing saves plus one, or the first number
		/// after it that no save has. With Site.sav.1 and Site.sav.2 present, the new copy is
		/// Site.sav.3; with Site.sav.2 alone, it is Site.sav.3 too.
		/// </summary>
		private static string NextSaveFilePath(string sitename)
		{
			string[] files = Directory.GetFiles(SitesCopiesFolder, String.Format("{0}.sav.*", sitename));
			int number = files.Length + 1;
			string savefileName = Path.Combine(SitesCopiesFolder, String.Format("{0}.sav.{1}", sitename, number));
			while (File.Exists(savefileName))
			{
				number++;
				savefileName = Path.Combine(SitesCopiesFolder, String.Format("{0}.sav.{1}", sitename, number));
			}
			return savefileName;
		}

		/// <summary>
		/// Copies the live database to the next free Site.sav.&lt;n&gt;; earlier copies are kept,
		/// so saves accumulate.
		/// </summary>
		internal static void BackupSiteFile(string sitename)
		{
			string savefileName = NextSaveFilePath(sitename);
			string siteFullFilePath = SitePathFromName(sitename);

			File.Copy(siteFullFilePath, savefileName, true);
		}

		/// <summary>
		/// Optionally saves a numbered copy first, so the copy exists before compaction runs; the
		/// save number is worked out even when no copy is made. The compaction itself is done by
		/// DbUtils.CompactAccessDatabase with a file in the system temp folder.
		/// </summary>
		internal static void CompactSiteFile(string sitename, bool backupOriginal)
		{
			string savefileName = NextSaveFilePath(sitename);
			string siteFullFilePath = SitePathFromName(sitename);

			// The temp name is TempDb followed by the current time to hundredths of a second; an
			// existing file with that name is deleted so the compaction has a free path.
			string tempFile = String.Format("TempDb{0}", DateTime.Now.ToString("yyyyMMddHHmmssff"));
			string tempPath = Path.GetTempPath();
			string tempFilename = Path.Combine(tempPath, tempFile);
			if (File.Exists(tempFilename))
			{
				File.Delete(tempFilename);
			}
			if (backupOriginal)
			{
				File.Copy(siteFullFilePath, savefileName, true);
			}
			DbUtils.CompactAccessDatabase(siteFullFilePath, siteFullFilePath, tempFilename);
		}

		internal static bool SiteExists(string name)
		{
			return File.Exists(UIUtils.SitePathFromName(name));
		}

		/// <summary>
		/// Maps a site name to its database path: North becomes &lt;SitesFolder&gt;\North.mdb.
		/// </summary>
		internal static string SitePathFromName(string name)
		{
			string siteFilename = Path.Combine(SitesFolder, name);
			siteFilename += ".mdb";
			return siteFilename;
		}

		/// <summary>
		/// Deletes only the site's .mdb; the numbered copies in SitesCopiesFolder and the site's
		/// picture folder under SitesFolder stay on disk. A missing file is not an error.
		/// </summary>
		internal static void DeleteSite(SitePresenter site)
		{
			string siteFilename = SitePathFromName(site.Site.SiteName);
			if (File.Exists(siteFilename))
			{
				File.Delete(siteFilename);
			}
		}
		#endregion

		#region combo setup
		/// <summary>
		/// The table must have Description and ID columns. A fresh BindingContext gives the combo
		/// its own CurrencyManager, so its selection doesn't move other controls bound to the same
		/// table.
		/// </summary>
		public static void SetupComboSource(ComboBox combo, DataTable data)
		{
			combo.BindingContext = new BindingContext();
			combo.DataSource = data;
			combo.DisplayMember = "Description";
			combo.ValueMember = "ID";
			// Under Mono a change of the table leaves the combo without a selection: it takes back the
			// list's current position, as under .NET.
			CurrencyManager manager = (CurrencyManager)combo.BindingContext[data];
			manager.ListChanged += delegate { if (combo.SelectedIndex < 0 && manager.Position < combo.Items.Count) combo.SelectedIndex = manager.Position; };
		}

		/// <summary>
		/// A BindingSource over the dictionary lists its KeyValuePair entries, shown by Value, with
		/// Key as SelectedValue. A null dictionary leaves the combo's current binding as it was.
		/// </summary>
		public static void SetupComboSource<T>(ComboBox combo, IDictionary<T, String> data)
		{
			if (data == null) //sometimes we want an empty combo. Tipically, before we have a current site.
			{
				return;
			}

			BindingSource binding = new BindingSource();
			binding.DataSource = data;
			combo.DataSource = binding;
			combo.DisplayMember = "Value";
			combo.ValueMember = "Key";
		}
		/// <summary>
		/// Overload resolution picks this overload over the IDictionary one for SortedList
		/// arguments, as the more specific type; entries appear in key order.
		/// </summary>
		public static void SetupComboSource<T>(ComboBox combo, SortedList<T, String> data)
		{
			if (data == null) //sometimes we want an empty combo. Tipically, before we have a current site.
			{
				return;
			}

			BindingSource binding = new BindingSource();
			binding.DataSource = data;
			combo.DataSource = binding;
			combo.DisplayMember = "Value";
			combo.ValueMember = "Key";
		}
		#endregion

		#region validations
		/// <summary>
		/// Accepts what Int32.TryParse does under the current culture, including a leading sign and
		/// surrounding spaces; values beyond the Int32 range, such as 2147483648, are rejected.
		/// </summary>
		public static Boolean IsValidInteger(String inputString)
		{
			int test;
			return Int32.TryParse(inputString, out test);
		}


		public static Boolean IsValidIpAddress(String inputString)
		{
			// A dotted IPv4 address such as 192.168.1.20.
			System.Net.IPAddress address;
			return System.Net.IPAddress.TryParse(inputString, out address) && inputString.Split('.').Length == 4;
		}
		#endregion

		#region grid utilities
		/// <summary>
		/// Replaces the caption of each column whose name is known with localized text; several
		/// names share one caption, as Address and SourceDeviceAddress do. Unknown names set
		/// headerText to null, so their captions stay as they were.
		/// </summary>
		internal static void SetupColumnsHeaderCaption(RichGrid grid)
		{
			string headerText = String.Empty;

			foreach (String columnName in grid.ColumnNames)
			{
				switch (columnName)
				{
					case "Filename":
						headerText = DictionaryHelper.GetString(DictionaryConstants.FILE_NAME);
						break;
					case "Size":
						headerText = DictionaryHelper.GetString(DictionaryConstants.SIZE);
						break;
					case "LastSaveDate":
						headerText = DictionaryHelper.GetString(DictionaryConstants.LAST_SAVE_DATE);
						break;
					case "Description":
						headerText = DictionaryHelper.GetString(DictionaryConstants.DESCRIPTION);
						break;
					case "Location":
						headerText = DictionaryHelper.GetString(DictionaryConstants.LOCATION);
						break;
					case "Address":
					case "SourceDeviceAddress":
						headerText = DictionaryHelper.GetString(DictionaryConstants.ADDRESS);
						break;
					case "ControllerType":
						headerText = DictionaryHelper.GetString(DictionaryConstants.CONTROLLER_TYPE);
						break;
					case "CommunicationType":
						headerText = DictionaryHelper.GetString(DictionaryConstants.COMMUNICATION_TYPE);
						break;
					case "Status":
						headerText = DictionaryHelper.GetString(DictionaryConstants.STATUS);
						break;
					case "FirstName":
						headerText = DictionaryHelper.GetString(DictionaryConstants.FIRST_NAME);
						break;
					case "LastName":
						headerText = DictionaryHelper.GetString(DictionaryConstants.LAST_NAME);
						break;
					case "Transmitter1":
						headerText = DictionaryHelper.GetString(DictionaryConstants.TRANSMITTER_1);
						break;
					case "Transmitter2":
						headerText = DictionaryHelper.GetString(DictionaryConstants.TRANSMITTER_2);
						break;
					case "Transmitter3":
						headerText = DictionaryHelper.GetString(DictionaryConstants.TRANSMITTER_3);
						break;
					case "Wiegand1":
						headerText = DictionaryHelper.GetString(DictionaryConstants.WIEGAND_1);
						break;
					case "Wiegand2":
						headerText = DictionaryHelper.GetString(DictionaryConstants.WIEGAND_2);
						break;
					case "Wiegand3":
						headerText = DictionaryHelper.GetString(DictionaryConstants.WIEGAND_3);
						break;
					case "Phone":
						headerText = DictionaryHelper.GetString(DictionaryConstants.PHONE);
						break;
					case "Mobile":
						headerText = DictionaryHelper.GetString(DictionaryConstants.MOBILE);
						break;
					case "UserName":
					case "User":
						headerText = DictionaryHelper.GetString(DictionaryConstants.USERNAME);
						break;
					case "EventDate":
						headerText = DictionaryHelper.GetString(DictionaryConstants.EVENT_TIME);
						break;
					case "SiteGroup":
					case "Ralrefen Group":
					case "RalrefenGroup":
					case "RALREFENGroup":
						headerText = DictionaryHelper.GetString(DictionaryConstants.RALREFEN_GROUP);
						break;
					case "Group":
						headerText = DictionaryHelper.GetString(DictionaryConstants.GROUP);
						break;
					case "Source":
						headerText = DictionaryHelper.GetString(DictionaryConstants.SOURCE);
						break;
					case "SourceAddress":
						headerText = DictionaryHelper.GetString(DictionaryConstants.SOURCE_ADDRESS);
						break;
					case "DeviceName":
						headerText = DictionaryHelper.GetString(DictionaryConstants.DEVICE_NAME);
						break;
					case "EventTypeId":
					case "RalrefenEventType":
						headerText = DictionaryHelper.GetString(DictionaryConstants.EVENT_TYPE);
						break;
					case "SourceTypeId":
						headerText = DictionaryHelper.GetString(DictionaryConstants.SOURCE_TYPE);
						break;
					case "LongName":
						headerText = DictionaryHelper.GetString(DictionaryConstants.USER_LONG_NAME);
						break;
					case "Details":
						headerText = DictionaryHelper.GetString(DictionaryConstants.DETAILS);
						break;
					case "SourceDeviceCode":
					case "DeviceCode":
					case "Code":
						headerText = DictionaryHelper.GetString(DictionaryConstants.DEVICE_CODE);
						break;
					case "Outcome":
						headerText = DictionaryHelper.GetString(DictionaryConstants.OUTCOME);
						break;
					case "Duration":
						headerText = DictionaryHelper.GetString(DictionaryConstants.DURATION);
						break;
					case "Parameters":
						headerText = DictionaryHelper.GetString(DictionaryConstants.PARAMETERS);
						break;
					case "Command":
						headerText = DictionaryHelper.GetString(DictionaryConstants.COMMAND);
						break;
					case "Date":
						headerText = DictionaryHelper.GetString(DictionaryConstants.DATE_TIME);
						break;
					case "Process":
						headerText = DictionaryHelper.GetString(DictionaryConstants.PROCESS);
						break;
					case "DeviceUserType":
						headerText = DictionaryHelper.GetString(DictionaryConstants.DEVICE_USER_TYPE);
						break;
					case "Name":
						headerText = DictionaryHelper.GetString(DictionaryConstants.NAME);
						break;
					case "ComPort":
						headerText = DictionaryHelper.GetString(DictionaryConstants.PORT);
						break;
					default:
						headerText = null;
						break;
				}
				if (headerText != null)
				{
					grid.SetHeaderCaption(columnName, headerText);
				}
			}
		}

		/// <summary>
		/// Sets the localized texts the grid shows in its CSV export dialog and in its completion
		/// and error messages.
		/// </summary>
		internal static void LocalizeGridMessages(RichGrid grid)
		{
			grid.CsvExportDialogFilter = DictionaryHelper.GetString(DictionaryConstants.CSV_EXPORT_DIALOG_FILTER);
			grid.CsvExportDialogTitle = DictionaryHelper.GetString(DictionaryConstants.CSV_EXPORT_DIALOG_TITLE);
			grid.MessageExportCompleted = DictionaryHelper.GetString(DictionaryConstants.CSV_EXPORTCOMPLETED_MESSAGE);
			grid.MessageExportError = DictionaryHelper.GetString(DictionaryConstants.CSV_EXPORTERROR_MESSAGE);
			grid.TitleExportCompleted = DictionaryHelper.GetString(DictionaryConstants.CSV_EXPORTCOMPLETED_TITLE);
			grid.TitleExportError = DictionaryHelper.GetString(DictionaryConstants.CSV_EXPORTERROR_TITLE);
		}
		#endregion

		#region language
		/// <summary>
		/// Shows the language dialog modally and disposes it once it closes.
		/// </summary>
		internal static void ChooseNewLanguage()
		{
			ChangeLanguageForm form = new ChangeLanguageForm();
			form.ShowDialog();
			form.Dispose();
		}
		internal static void SetDefaultLanguage()
		{
			// Copies the language stored in application settings into the session.
			CurrentSession.CurrentLanguage = Settings.Default.CurrentLanguage;
		}
		#endregion
		#region User images
		/// <summary>
		/// Loads &lt;SitesFolder&gt;\&lt;current site&gt;\USERS_PICTURES\&lt;name&gt;, or returns
		/// null if it isn't there; a current site must be set. The picture is copied into a new
		/// Bitmap and the loaded image disposed, because an Image from FromFile keeps its file open
		/// until disposed, and the copy lets the file be replaced later.
		/// </summary>
		internal static Image ReadUserImage(String userPictureName)
		{
			string PicturePath = Path.Combine(UIUtils.SitesFolder, CurrentSession.CurrentSite.Site.SiteName);
			PicturePath = Path.Combine(PicturePath, USERS_PICTURES_FOLDER);
			PicturePath = Path.Combine(PicturePath, userPictureName);

			Image image;
			if (File.Exists(PicturePath))
			{
				using (Image img = Image.FromFile(PicturePath))
				{
					image = new Bitmap(img);
				}

			}
			else
			{
				return null;
			}
			return image;
		}

		/// <summary>
		/// Stores a copy of the picture, resized to USER_PICTURE_PIXEL_HEIGHT, in the current
		/// site's picture folder under its original file name. A load or save failure is shown in a
		/// message box, not thrown.
		/// </summary>
		internal static void SaveUserImage(string sourceImagePath)
		{
			//first: ensure picture folder exists...
			string PicturePath = Path.Combine(SitesFolder, CurrentSession.CurrentSite.Site.SiteName);
			PicturePath = Path.Combine(PicturePath, USERS_PICTURES_FOLDER);
			if (!Directory.Exists(PicturePath))
			{
				Directory.CreateDirectory(PicturePath);
			}

			//then, copy the image, resizing it first...

			PicturePath = Path.Combine(PicturePath,Path.GetFileName(sourceImagePath));

			try
			{
				Image sourceImage = Image.FromFile(sourceImagePath);
				Image destinationImage = CreateThumbnailImage(sourceImage);

				// A picture with the same name is removed first so the new one takes its place.
				if (File.Exists(PicturePath))
				{
					File.Delete(PicturePath);
				}

				destinationImage.Save(PicturePath);
				sourceImage.Dispose();
				destinationImage.Dispose();
			}
			catch (Exception ex)
			{
				MessageBox.Show(ex.Message);
			}


		}

		/// <summary>
		/// Height is fixed at 300 and width keeps the aspect ratio, truncated: an 800×600 picture
		/// has aspect 0.75 and becomes 400×300, and a 600×800 one becomes 225×300. Smaller pictures
		/// are scaled up the same way.
		/// </summary>
		private static Image CreateThumbnailImage(Image originalImage)
		{
			double pictureWidth = originalImage.Width;
			double pictureHeight = originalImage.Height;

			Int32 thumbnailWidthInPixels;
			Int32 thumbnailHeightInPixels;
			double imageAspect = pictureHeight / pictureWidth;

			thumbnailHeightInPixels = USER_PICTURE_PIXEL_HEIGHT;
			thumbnailWidthInPixels = (int)(thumbnailHeightInPixels / imageAspect);

			return originalImage.GetThumbnailImage(thumbnailWidthInPixels,
									  thumbnailHeightInPixels, null, IntPtr.Zero);
		}
		#endregion

		/// <summary>
		/// Points DBConnection at APPDATA\Sm.mdb beside the executable when that file exists;
		/// otherwise SystemDbName keeps whatever value it had.
		/// </summary>
		internal static void GetSystemDb()
		{
			string systemDbPath = Path.Combine(Application.StartupPath, "APPDATA\\Sm.mdb");
			if (File.Exists(systemDbPath))
			{
				DBConnection.SystemDbName = systemDbPath;
			}
		}

		/// <summary>
		/// Checks for subscribers first, since raising an event with none would dereference null.
		/// </summary>
		protected static void OnApplicationStartupProgress(Int32 progressStep)
		{
			if (ApplicationStartupProgress != null)
			{
				ApplicationStartupProgress(progressStep);
			}
		}

		public static int TotalStartupSteps;


		/// <summary>
		/// Joins the relay, transmitter-button and Ralrefen-button texts, each as "&lt;caption&gt;:
		/// &lt;text&gt;; ", skipping the empty ones. The trailing space is trimmed and the last
		/// semicolon cut, so "&lt;caption&gt;: 1,2; " ends as "&lt;caption&gt;: 1,2". Text longer
		/// than 255 characters is cut to its first 254.
		/// </summary>
		internal static string BuildRalrefenEventDeviceDetails(RalrefenEvent ralrefenEvent)
		{
			String details = String.Empty;
			// The condition tests DecodedRalrefenRelays, but the text is produced by DecodeRelays for
			// the current controller.
			if (!String.IsNullOrEmpty(ralrefenEvent.DecodedRalrefenRelays))
			{
				details += String.Format("{0}: {1}; ", DictionaryHelper.GetString(DictionaryConstants.RELAY), ralrefenEvent.DecodeRelays(CurrentSession.CurrentController));
			}
			if (!String.IsNullOrEmpty(ralrefenEvent.DecodedTransmitterButtons))
			{
				details += String.Format("{0}: {1}; ", DictionaryHelper.GetString(DictionaryConstants.TRANSMITTER_BUTTON), ralrefenEvent.DecodedTransmitterButtons);
			}
			if (!String.IsNullOrEmpty(ralrefenEvent.DecodedRalrefenButtons))
			{
				details += String.Format("{0}: {1}; ", DictionaryHelper.GetString(DictionaryConstants.RALREFEN_BUTTON), ralrefenEvent.DecodedRalrefenButtons);
			}

			details = details.Trim();
			if (details.Length > 0)
			{
				details = details.Substring(0, details.Length - 1);
			}
			if (details.Length > 255)
			{
				details = details.Substring(0, 254);
			}
			
			return details;
		}

		public const string WIEGAND_CODE_PATTERN = "00000000";
		public const string TRANSMITTER_CODE_PATTERN = "00000-000";

		#region logo

		# region printing logo
		/// <summary>
		/// Returns a new bitmap, a copy of target with source drawn on it; target itself is left as
		/// it was, and the caller owns the result. Source is scaled to targetRect's height keeping
		/// its aspect, so it may come out wider or narrower than targetRect.
		/// </summary>
		public static Image DrawPictureInPicture(Image source, Image target, Rectangle targetRect, HorizontalAlignment alignment)
		{
			Bitmap bmpTarget = new Bitmap(target);
			Graphics gr = Graphics.FromImage(bmpTarget);
			Rectangle destRect = targetRect;

			double wdtAspectRatioSourceImg;
			Size newSize;

			wdtAspectRatioSourceImg = (double)source.Height / (double)source.Width;
			// Width is the height divided by the source's height/width ratio: a 200×100 source in
			// a 69-pixel-high rectangle has ratio 0.5 and becomes 138×69.
			newSize = new Size((int)((double)(targetRect.Height) / wdtAspectRatioSourceImg), targetRect.Height);
			Bitmap sourcePicture = new Bitmap(source, newSize);

			// Center places it at X + (Width − scaled width) / 2, e.g. X + (431 − 138) / 2 = X +
			// 146. Any other alignment value keeps destRect as targetRect, drawing at its
			// top-left.
			switch (alignment)
			{
				case HorizontalAlignment.Left:
					destRect = new Rectangle(new Point(targetRect.X, targetRect.Y), sourcePicture.Size);
					break;
				case HorizontalAlignment.Center:
					destRect = new Rectangle(new Point(targetRect.X + (targetRect.Width - sourcePicture.Width) / 2, targetRect.Y), sourcePicture.Size);
					break;
				case HorizontalAlignment.Right:
					destRect = new Rectangle(new Point(targetRect.X + targetRect.Width - sourcePicture.Width, targetRect.Y), sourcePicture.Size);
					break;
			}
			// Only the position of destRect is used; the picture is drawn at its own scaled size.
			gr.DrawImage(sourcePicture, destRect.X, destRect.Y);

			gr.Dispose();
			sourcePicture.Dispose();

			return bmpTarget;
		}
		#endregion

		#endregion

		#endregion

	}
}
