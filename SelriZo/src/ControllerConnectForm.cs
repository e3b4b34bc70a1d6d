using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Threading;
using System.Windows.Forms;

using SelriZo.AccessPersistence;
using SelriZo.Common;
using SelriZo.Dictionary;
using UiControls;

namespace SelriZo
{
	public partial class ControllerConnectForm : Form

	{
		#region Constants
		private const string TEST_LCD_TEXT = "Hello!      ";
		private const int MAX_ACTIVITY_TABLE_ROWS_NUMBER = 1000;
		private const int MAX_UNSUCCESSFUL_REALTIME_EVENTS_COMMAND_RUNS = 5;
		#endregion

		#region Enums
		private enum CurrentActionPanelLayout
		{
			Default,
			Modem
		}
		#endregion

		#region Private Attributes
		private static ControllerConnectForm _instance = null;
		private int _realtimeEventsRefreshRate = 10;
		private System.Windows.Forms.Timer realTimeEventsTimer = new System.Windows.Forms.Timer();
		private string ralrefenVersion = String.Empty;
		private BackgroundWorker mergeNewEventsWorker = new BackgroundWorker();
		/// <summary>
		/// These commands get no trace row and no status update while realtime events are on.
		/// </summary>
		private List<DeviceCommand> realTimeEventsCommands =
			new List<DeviceCommand> { DeviceCommand.DoorOpen, DeviceCommand.DoorClose, DeviceCommand.ReadEventsSince };

		#endregion

		#region Tracking Attributes
		private Controller _thisController;
		private DataTable _activityDataTable;
		private DateTime dateTimeToSet;
		private int lastTableId;
		private DateTime lastCommandStartTime;
		private DateTime lastRalrefenEventDate;
		private DateTime _mostRecentEventTime;
		#endregion

		#region Events
		private event SignalEventHandler CanShowUsersToMerge;
		private event SignalEventHandler CanShowEventsToMerge;
		#endregion

		#region Local Private Attributes
		private bool canShowNewEventsMergeForm;
		private int _unsuccessfulRealtimeEventCommandRuns;
		private int controllerTxNumberCapacity;
		private bool controllerAddingUsers;
		private bool controllerFirstConnection;
		/// <summary>
		/// Static because ConnectThread is static and writes them from a pool thread.
		/// </summary>
		private static bool controllerConnectSuccessful;
		private static bool controllerConnectIsRunning;
		private CurrentActionPanelLayout _actionLayot;
		#endregion

		#region Constructors
		/// <summary>
		/// Creates the single controller connection form
		/// </summary>
		private ControllerConnectForm()
		{
			InitializeComponent();
			InitializeFormLogics();
		}
		#endregion

		#region Properties
		public static ControllerConnectForm Instance
		{
			get
			{
				if (_instance == null)
				{
					_instance = new ControllerConnectForm();
				}

				return _instance;
			}
		}
		private Controller ThisController
		{
			get
			{
				return _thisController;
			}
			set
			{
				// A controller counts as new when either side is null or its Id, type or
				// communication type differs; otherwise events stay attached and the trace,
				// version and last event time are kept.
				bool isNewController = 
						(value == null) 
						|| (_thisController == null) 
						|| value.Id != _thisController.Id
						|| value.ControllerType != _thisController.ControllerType
						|| value.CommunicationType != _thisController.CommunicationType;

				//// First disconnection and deatching 
				if (_thisController != null)
				{
					if (isNewController)
					{
						// Detached before the field is replaced, so the old controller's events no
						// longer reach this form.
						DetachEvents();
					}
				}

				_thisController = value;

				////Attaching, setup and second connection
				if (_thisController != null)
				{
					if (isNewController)
					{
						// The master is resolved before events are attached and before connection
						// details are shown.
						SetupMasterController();
						AttachEvents();
					}
				}

				if (isNewController)
				{
					// Runs also when the new value is null; SetFormAppearance then shows the
					// disconnected state.
					ResetFormData();
				}
			}
		}

		/// <summary>
		/// Resets all local parameters
		/// </summary>
		private void ResetFormData()
		{
			// The first access to ActivityDataTable builds the table and binds the grid. The
			// constructor always gets here, because _thisController starts null, so the handlers
			// that use _activityDataTable directly find it set.
			ActivityDataTable.Rows.Clear();
			lastTableId = 0;
			lblCurrentAction.Text = String.Empty;
			lblCurrentActionStatus.Text = String.Empty;
			SetFormAppearance(_thisController);
			ralrefenVersion = String.Empty;
			MostRecentEventTime = DateTime.MinValue;
		}

		/// <summary>
		/// Activity data table
		/// </summary>
		private DataTable ActivityDataTable
		{
			get
			{
				if (_activityDataTable == null)
				{
					////Create activity table
					_activityDataTable = BuildActivityDataTable();

					BindingSource bsource = new BindingSource();
					bsource.DataSource = _activityDataTable;
					rgGrid.DataSource = bsource;

					////Setup activity grid
					SetupGridLayout();
				}

				return _activityDataTable;
			}
			set
			{
				_activityDataTable = value;
			}
		}

		/// <summary>
		/// Most recent event occurrence time
		/// </summary>
		private DateTime MostRecentEventTime
		{
			get
			{
				return _mostRecentEventTime;
			}
			set
			{
				_mostRecentEventTime = value;

				// DateTime.MinValue means no event yet and hides the panel.
				if (_mostRecentEventTime != DateTime.MinValue)
				{
					lblMostRecentEventTime.Text = _mostRecentEventTime.ToString("G");
					pnlMostRecentEvent.Visible = true;
				}
				else
				{
					pnlMostRecentEvent.Visible = false;
				}
			}
		}

		/// <summary>
		/// Curren action panel layout
		/// </summary>
		private CurrentActionPanelLayout ActionLayot
		{
			get
			{
				return _actionLayot;
			}
			set
			{
				// Only re-lays out on an actual change, because SetupActionPanelLayout shifts
				// heights relative to their current values. The field starts at Default, which
				// matches the designer layout with the modem panel hidden.
				bool changed = (_actionLayot != value);

				if (changed)
				{
					_actionLayot = value;
					SetupActionPanelLayout(_actionLayot);
				}
			}
		}
		
		/// <summary>
		/// Unsuccessful realtime events command runs
		/// </summary>
		private int UnsuccessfulRealtimeEventCommandRuns
		{
			get
			{
				return _unsuccessfulRealtimeEventCommandRuns;
			}
			set
			{
				_unsuccessfulRealtimeEventCommandRuns = value;

				////Stop realtime events
				if (CurrentSession.RealTimeEvents && _unsuccessfulRealtimeEventCommandRuns > MAX_UNSUCCESSFUL_REALTIME_EVENTS_COMMAND_RUNS)
				{
					CurrentSession.RealTimeEvents = false;
				}
			}
		}


		#endregion

		#region Private Methods
		/// <summary>
		/// Setup master controller reference
		/// </summary>
		private void SetupMasterController()
		{
			// Cleared first so a controller that is no longer a slave does not keep an earlier
			// master.
			_thisController.MasterController = null;

			if (_thisController.ControllerType.Equals(ControllerType.SlaveController))
			{
				_thisController.MasterController = SiteConfiguration.GetController(_thisController.MasterControllerId);
			}
		}

		/// <summary>
		/// Attach to events
		/// </summary>
		private void AttachEvents()
		{
			_thisController.ConnectionStateChanged += _thisController_ConnectionStateChanged;
			_thisController.DeviceCommandStarted += _thisController_DeviceCommandStarted;
			_thisController.DeviceCommandProcessing += _thisController_DeviceCommandRunning;
			_thisController.DeviceCommandCompleted += _thisController_DeviceCommandCompleted;
		}

		/// <summary>
		/// Detach from events
		/// </summary>
		private void DetachEvents()
		{
			_thisController.ConnectionStateChanged -= _thisController_ConnectionStateChanged;
			_thisController.DeviceCommandStarted -= _thisController_DeviceCommandStarted;
			_thisController.DeviceCommandProcessing -= _thisController_DeviceCommandRunning;
			_thisController.DeviceCommandCompleted -= _thisController_DeviceCommandCompleted;
		}

		/// <summary>
		/// Merge new events, if any
		/// </summary>
		private void MergeNewEvents()
		{
			// With no events the worker is not started, so OnNewRealTimeEvent is not raised.
			if (this.ThisController.RalrefenEvents.Count == 0)
			{
				//// Nothing to merge
				return;
			}

			// The timer polls only while no earlier merge is running, so the worker is free here.
			mergeNewEventsWorker.RunWorkerAsync();
		}

		/// <summary>
		/// On can show events to merge
		/// </summary>
		private void OnCanShowEventsToMerge()
		{
			if (CanShowEventsToMerge != null)
				CanShowEventsToMerge();
		}

		/// <summary>
		/// Shows Users To merge
		/// </summary>
		private void ShowRalrefenUsersToMerge()
		{
			//// Show New Users merge form
			MergeRalrefenUsersForm form = new MergeRalrefenUsersForm(this.ThisController.RalrefenUsers);
			form.ShowDialog(this);

			////Dispose of this form
			form.Dispose();
		}

		/// <summary>
		/// Shows Events To merge
		/// </summary>
		private void ShowRalrefenEventsToMerge()
		{
			//// Show New Events merge form
			MergeRalrefenEventsForm form = new MergeRalrefenEventsForm(this.ThisController.RalrefenEvents);
			form.ShowDialog(this);

			////Dispose of this form
			form.Dispose();
		}

		/// <summary>
		/// On can show users to merge
		/// </summary>
		private void OnCanShowUsersToMerge()
		{
			if (CanShowUsersToMerge != null)
				CanShowUsersToMerge();
		}

		/// <summary>
		/// Setup action panel layout
		/// </summary>
		/// <param name="actionLayout"></param>
		private void SetupActionPanelLayout(CurrentActionPanelLayout actionLayout)
		{
			int modemPanelHeight = 27;
			switch (actionLayout)
			{
				case CurrentActionPanelLayout.Default:
					pnlModemActivity.Visible = false;
					// Relative changes: applying the same layout twice would move the heights by
					// 27 pixels twice.
					grpCurrentAction.Height -= modemPanelHeight;
					grpTrace.Height += modemPanelHeight;
					break;
				case CurrentActionPanelLayout.Modem:
					pnlModemActivity.Visible = true;
					grpCurrentAction.Height += modemPanelHeight;
					grpTrace.Height -= modemPanelHeight;
					break;
			}

			// Keeps the trace group 6 pixels below the current action group after its height
			// changes.
			grpTrace.Top = grpCurrentAction.Bottom + 6;
		}

		/// <summary>
		/// Setup Grid Layout
		/// </summary>
		private void SetupGridLayout()
		{
			//// Setup grid properties
			rgGrid.Style = GridStyle.Activity;
			rgGrid.SetColumnAppearance("Id", true, String.Empty, 50, RichGridAlignment.Left, RichGridAlignment.Center, String.Empty);
			rgGrid.SetColumnAppearance("Date", true, String.Empty, 150, RichGridAlignment.Left, RichGridAlignment.Left, "G");
			rgGrid.SetColumnAppearance("Command", true, String.Empty, 100, RichGridAlignment.Left, RichGridAlignment.Right, String.Empty);
			rgGrid.SetColumnAppearance("Parameters", true, String.Empty, 120, RichGridAlignment.Left, RichGridAlignment.Right, String.Empty);
			rgGrid.SetColumnAppearance("Status", true, String.Empty, 100, RichGridAlignment.Left, RichGridAlignment.Left, String.Empty);
			rgGrid.SetColumnAppearance("Outcome", true, String.Empty, 100, RichGridAlignment.Left, RichGridAlignment.Left, String.Empty);
			rgGrid.SetColumnAppearance("Details", true, String.Empty, 150, RichGridAlignment.Left, RichGridAlignment.Right, String.Empty);
			rgGrid.SetColumnAppearance("Duration", true, String.Empty, 120, RichGridAlignment.Left, RichGridAlignment.Left, "g");

			rgGrid.SetColumnConditionalAppearance("Outcome");
			LocalizeGrid();
		}

		/// <summary>
		/// Localize Grid
		/// </summary>
		private void LocalizeGrid()
		{
			rgGrid.SetColumnValueList("Command", UIUtils.DeviceCommandDictToList(UiDataSources.DeviceCommands));
			rgGrid.SetColumnValueList("Status", UIUtils.DeviceCommandStatusDictToList(UiDataSources.DeviceCommandStatuses));
			rgGrid.SetColumnValueList("Outcome", UIUtils.DeviceCommandOutcomeDictToList(UiDataSources.DeviceCommandOutcomes));

			// Format conditions are built again at setup and on each language change, so they
			// match the outcomes' texts in the current language.
			rgGrid.ClearConditionalFormatData();
			//// Conditional row formatting
			rgGrid.AddFormatCondition(ConditionType.Positive, UiDataSources.DeviceCommandOutcomes[DeviceCommandOutcome.Success]);
			rgGrid.AddFormatCondition(ConditionType.Negative, UiDataSources.DeviceCommandOutcomes[DeviceCommandOutcome.Error]);
			rgGrid.AddFormatCondition(ConditionType.Negative, UiDataSources.DeviceCommandOutcomes[DeviceCommandOutcome.Aborted]);

			UIUtils.SetupColumnsHeaderCaption(rgGrid);
		}

		/// <summary>
		/// Initializes form Logics
		/// </summary>
		private void InitializeFormLogics()
		{
			// Set before LocalizeThis so the login button text reflects the current connection
			// state.
			ThisController = CurrentSession.CurrentController;
			LocalizeThis();
			MostRecentEventTime = DateTime.MinValue;

			//// Attach to events
			CurrentSession.LanguageChanged += CurrentSession_LanguageChanged;
			CurrentSession.RealTimeEventsChanged += CurrentSession_RealTimeEventsChanged;
			CurrentSession.CurrentControllerChanged += CurrentSession_CurrentControllerChanged;
			CurrentSession.CurrentControllerConnectionStateChanged += CurrentSession_CurrentControllerConnectionStateChanged;
			CanShowUsersToMerge += ControllerConnectForm_CanShowUsersToMerge;
			CanShowEventsToMerge += ControllerConnectForm_CanShowEventsToMerge;

			////Initialize Asynch worker
			InitWorker();
		}

		/// <summary>
		/// Sets Connection status appearance
		/// </summary>
		/// <param name="isConnected"></param>
		private void SetConnectedStatusAppearance(bool isConnected)
		{
			pnlCommands.Visible = isConnected;
			pnlRealTime.Visible = isConnected;
			grpCurrentAction.Enabled = isConnected;
			btnLogin.Text = isConnected ? DictionaryHelper.GetString(DictionaryConstants.LOGOUT) : DictionaryHelper.GetString(DictionaryConstants.LOGIN_TO_DEVICE);

			if (isConnected)
			{
				// Needs a non-null ThisController, and for a slave a MasterController set by
				// SetupMasterController.
				RefreshConnectionData();
			}

			lblConnectionData.Visible = isConnected;
		}

		/// <summary>
		/// Sets form appearance
		/// </summary>
		/// <param name="controller">Ralrefen controller</param>
		private void SetFormAppearance(Controller controller)
		{
			//// Set Enabled according to current connection
			if (controller != null)
			{
				SetConnectedStatusAppearance(controller.IsConnected);
			}
			else
			{
				SetConnectedStatusAppearance(false);
			}

			////Set Current action appearance according to device type
			if (_thisController is ModemController)
				ActionLayot = CurrentActionPanelLayout.Modem;
			else
				ActionLayot = CurrentActionPanelLayout.Default;

			////Set Current action appearance to connected state
			SetRunningCommandAppearance(false);
		}

		/// <summary>
		/// Localizes current controller form
		/// </summary>
		private void LocalizeThis()
		{
			//// Localize text
			if (ThisController != null)
			{
				btnLogin.Text = ThisController.IsConnected ? DictionaryHelper.GetString(DictionaryConstants.LOGOUT) : DictionaryHelper.GetString(DictionaryConstants.LOGIN_TO_DEVICE);
			}
			else
			{
				btnLogin.Text = DictionaryHelper.GetString(DictionaryConstants.LOGIN_TO_DEVICE);
			}

			btnStartStopRealTime.Text = CurrentSession.RealTimeEvents ? DictionaryHelper.GetString(DictionaryConstants.STOP_REAL_TIME_EVENTS) : DictionaryHelper.GetString(DictionaryConstants.START_REAL_TIME_EVENTS);

			grpUtilities.Text = DictionaryHelper.GetString(DictionaryConstants.UTILITIES);
			btnSetRalrefenTime.Text = DictionaryHelper.GetString(DictionaryConstants.SET_RALREFEN_TIME);
			btnReadRalrefenDevices.Text = DictionaryHelper.GetString(DictionaryConstants.READ_RALREFEN_DEVICES);
			btnReadRalrefenVersion.Text = DictionaryHelper.GetString(DictionaryConstants.READ_RALREFEN_VERSION);
			btnTestRalrefenLcd.Text = DictionaryHelper.GetString(DictionaryConstants.TEST_RALREFEN_LCD);

			grpDeviceToPc.Text = DictionaryHelper.GetString(DictionaryConstants.DEVICE_TO_PC_ACTIONS);
			btnUploadConfig.Text = DictionaryHelper.GetString(DictionaryConstants.UPLOAD_CONFIGURATION);
			btnUploadUsers.Text = DictionaryHelper.GetString(DictionaryConstants.UPLOAD_USERS);
			btnUploadEvents.Text = DictionaryHelper.GetString(DictionaryConstants.UPLOAD_RALREFEN_EVENTS);

			grpPcToDevice.Text = DictionaryHelper.GetString(DictionaryConstants.PC_TO_DEVICE_ACTIONS);
			btnDownloadConfig.Text = DictionaryHelper.GetString(DictionaryConstants.DOWNLOAD_CONFIGURATION);
			btnDownloadUsers.Text = DictionaryHelper.GetString(DictionaryConstants.DOWNLOAD_USERS);

			grpCurrentAction.Text = DictionaryHelper.GetString(DictionaryConstants.CURRENT_ACTION);
			lblCurrentActionStatus.Text = DictionaryHelper.GetString(DictionaryConstants.STATUS);
			lblCurrentAction.Text = DictionaryHelper.GetString(DictionaryConstants.CURRENT_ACTION);
			btnAbortCommand.Text = DictionaryHelper.GetString(DictionaryConstants.ABORT);

			grpTrace.Text = DictionaryHelper.GetString(DictionaryConstants.ACTIVITY_TRACE);
			btnClearTrace.Text = DictionaryHelper.GetString(DictionaryConstants.CLEAR_TRACE);

			grpRealTime.Text = DictionaryHelper.GetString(DictionaryConstants.REAL_TIME_EVENTS);
			lblMostRecentEvent.Text = DictionaryHelper.GetString(DictionaryConstants.MOST_RECENT_EVENT) + ":";
		}

		/// <summary>
		/// Refresh Connection Data
		/// </summary>
		private void RefreshConnectionData()
		{
			string connModeData = String.Empty;
			// A slave is reached through its master, so the connection details shown are the
			// master's.
			Controller comController = (ThisController.ControllerType.Equals(ControllerType.SlaveController)) ? ThisController.MasterController : ThisController;
			CommunicationType conType = comController.CommunicationType;
			switch(conType)
			{
				case CommunicationType.Modem:
					connModeData = String.Format("{0} - {1}", comController.ModemName, comController.PhoneNumber);
					break;
				case CommunicationType.Serial:
					connModeData = String.Format("{0} [{1}]", comController.ComPort, comController.BaudRate);
					break;
				case CommunicationType.Tcpip:
					connModeData = String.Format("{0}:{1}", comController.IpAddress, comController.TcpPort);
					break;
				case CommunicationType.Usb:
					connModeData = String.Format("{0} [{1}]", comController.ComPort, UiDataSources.UsbModes[comController.UsbMode]);
					break;
			}
			
			lblConnectionData.Text = String.Format("{0} {1} {2} [{3}]", 
				DictionaryHelper.GetString(DictionaryConstants.CONNECTED_CONTROLLER), 
				UiDataSources.CommunicationTypes[comController.CommunicationType], 
				connModeData, 
				ralrefenVersion);
		}

		/// <summary>
		/// Sets The running command appearance
		/// </summary>
		private void SetRunningCommandAppearance(bool isRunningCommand)
		{
			////Commands Groups
			pnlCommands.Enabled = !isRunningCommand && !CurrentSession.RealTimeEvents;
			// The realtime panel stays enabled during realtime polls so polling can still be
			// stopped.
			pnlRealTime.Enabled = !isRunningCommand || CurrentSession.RealTimeEvents;

			////Stats Groups
			btnLogin.Enabled = !isRunningCommand && !CurrentSession.RealTimeEvents;
			// The abort group is usable only while a command that is not a realtime poll is
			// running.
			grpCurrentAction.Enabled = isRunningCommand && !CurrentSession.RealTimeEvents;
		}

		/// <summary>
		/// Processes completed command
		/// </summary>
		/// <param name="commandRun"></param>
		private void ProcessCompletedCommand(DeviceCommandRun commandRun)
		{
			// Starts as a detached row, so the post-processing can write Details into it even when
			// a realtime poll adds nothing to the trace. It is never null here.
			DataRow lastRow = _activityDataTable.NewRow();

			////Ensure Realtime command update is not desiered, just update command state
			if (!CurrentSession.RealTimeEvents || !realTimeEventsCommands.Contains(commandRun.Command))
			{
				////Update current action status
				if (_activityDataTable.Rows.Count > 0)
				{
					// Rows[0] is the newest entry, because rows are always inserted at index 0.
					lastRow = _activityDataTable.Rows[0];
					lastRow["Date"] = DateTime.Now;
					lastRow["Status"] = DeviceCommandStatus.Completed;
					lastRow["Outcome"] = commandRun.Outcome;

					if (!commandRun.Error.Equals(DeviceCommandError.Success))
					{
						//// Device command error friendly error message
						lastRow["Details"] = UiDataSources.DeviceCommandErrors[commandRun.Error];
					}

					// Measured from lastCommandStartTime, which TryCommand sets.
					lastRow["Duration"] = DateTime.Now - lastCommandStartTime;

					lblCurrentActionStatus.Text = UiDataSources.DeviceCommandStatuses[DeviceCommandStatus.Completed];
				}

				////Update previous row state (running)
				SetRunningCommandAppearance(false);
			}

			////Post process completed command
			PostProcessCompletedCommand(commandRun, lastRow);
		}

		/// <summary>
		/// Post process of completed command
		/// </summary>
		/// <param name="commandRun"></param>
		/// <param name="row"></param>
		private void PostProcessCompletedCommand(DeviceCommandRun commandRun, DataRow row)
		{
			switch (commandRun.Command)
			{
				case DeviceCommand.Login:
					if (commandRun.Outcome.Equals(DeviceCommandOutcome.Success))
					{
						////Login to device, then check firmware version (once)
						if (String.IsNullOrEmpty(ralrefenVersion))
						{
							// The version is read once per controller; ResetFormData clears it
							// when the controller changes.
							TryCommand(this.ThisController.ReadVersion(), DeviceCommand.ReadVersion);
						}
					}
					else
					{
						////Abort Real time events, if an error occurs during Login
						if (CurrentSession.RealTimeEvents)
						{
							CurrentSession.RealTimeEvents = false;
						}
					}
					break;
				case DeviceCommand.Logout:
					// Only a controller of type Controller is disconnected after logout; slaves
					// are left as they are.
					if ((commandRun.Outcome.Equals(DeviceCommandOutcome.Success) || commandRun.Outcome.Equals(DeviceCommandOutcome.Aborted)) && _thisController.ControllerType == ControllerType.Controller)
					{
						_thisController.UnConnect();
					}
					break;
				case DeviceCommand.LockUnlock:
					if (commandRun.Outcome.Equals(DeviceCommandOutcome.Success) || commandRun.Outcome.Equals(DeviceCommandOutcome.Aborted))
					{
						_thisController.UnConnect();
					}
					break;
				case DeviceCommand.ReadVersion:
					if (!CurrentSession.RealTimeEvents && commandRun.Outcome.Equals(DeviceCommandOutcome.Success))
					{
						// Trailing NUL characters from the device reply are removed before
						// display.
						ralrefenVersion = ThisController.Version.Trim(new char[] { '\0' });
						if (row != null) { row["Details"] = ralrefenVersion; }
						RefreshConnectionData();

						//// If it's the first connection, read the number of transmitters
						if (controllerFirstConnection)
						{
							// On first connection the steps chain Login, ReadVersion,
							// GetNumberOfTransmitters, GetNumberOfFreeTransmitters, each started
							// when the step before it succeeds.
							TryCommand(this.ThisController.GetNumberOfTransmitters(), DeviceCommand.GetNumberOfTransmitters);
						}
					}
					break;
				case DeviceCommand.ReadConfiguration:
					if (commandRun.Outcome.Equals(DeviceCommandOutcome.Success))
					{
						////Writes Controller configuration to DB
						SiteConfiguration.WriteControllerConfigToDb(ThisController);

						//// Notify current controller config changed event
						CurrentSession.OnCurrentControllerConfigurationChanged();
					}
					break;
				case DeviceCommand.ReadUsers:
					if (commandRun.Outcome.Equals(DeviceCommandOutcome.Success))
					{
						////Show users to merge
						OnCanShowUsersToMerge();
					}
					break;
				case DeviceCommand.GetNumberOfTransmitters:
					if (!CurrentSession.RealTimeEvents && commandRun.Outcome.Equals(DeviceCommandOutcome.Success))
					{
						if (row != null) { row["Details"] = ThisController.NumTransmittersInDB; }

						////It's the first connection
						if (controllerFirstConnection || controllerAddingUsers)
						{
							////Ask for free token slots
							TryCommand(this.ThisController.GetNumberOfFreeTransmitters(), DeviceCommand.GetNumberOfFreeTransmitters);
						}
					}
					break;
				case DeviceCommand.GetNumberOfFreeTransmitters:
					if (!CurrentSession.RealTimeEvents && commandRun.Outcome.Equals(DeviceCommandOutcome.Success))
					{
						if (row != null) { row["Details"] = ThisController.NumFreeTransmittersSlotsInDB; }

						////It's the first connection
						if (controllerFirstConnection || controllerAddingUsers)
						{
							// Capacity is used slots plus free slots. Example: 150 stored and 350
							// free give 500.
							controllerTxNumberCapacity = ThisController.NumFreeTransmittersSlotsInDB + ThisController.NumTransmittersInDB;
							// Clearing the flags ends the chain, so later count reads do not
							// recompute capacity.
							controllerFirstConnection = false;
							controllerAddingUsers = false;
						}
					}
					break;
				case DeviceCommand.WriteUsers:
					if (!CurrentSession.RealTimeEvents && commandRun.Outcome.Equals(DeviceCommandOutcome.Success) && controllerAddingUsers)
					{
						////Refresh current transmitter count and capacity
						TryCommand(this.ThisController.GetNumberOfTransmitters(), DeviceCommand.GetNumberOfTransmitters);
					}
					break;
				case DeviceCommand.ReadEvents:
					// A full read clears the flag set by the upload dialog.
					canShowNewEventsMergeForm = false;
					if (commandRun.Outcome.Equals(DeviceCommandOutcome.Success))
					{
						////Show events to merge
						OnCanShowEventsToMerge();
					}
					break;
				case DeviceCommand.ReadEventsSince:
					if (commandRun.Outcome.Equals(DeviceCommandOutcome.Success))
					{
						// Events read from the upload dialog go to the merge form; realtime polls
						// merge straight into the database.
						if (!CurrentSession.RealTimeEvents && canShowNewEventsMergeForm)
						{
							////Notifies that events can be choosed to merge into DB
							OnCanShowEventsToMerge();
						}
						else
						{
							////Merge these events in database
							MergeNewEvents();

							////Ensure Timer still on, if Realtime events
							realTimeEventsTimer.Enabled = CurrentSession.RealTimeEvents;
						}

						////Update Interface and Last event date
						lastRalrefenEventDate = ThisController.LastEventDateTime;
						MostRecentEventTime = lastRalrefenEventDate;
					}
					else
					{ 
						////Ensure Realtime Ralrefen Events are on
						if (CurrentSession.RealTimeEvents)
						{
							UnsuccessfulRealtimeEventCommandRuns++;
							// Polls again unless the count has now turned realtime events off.
							realTimeEventsTimer.Enabled = CurrentSession.RealTimeEvents;
						}
					}
					break;
			}
		}

		/// <summary>
		/// Processes running command
		/// </summary>
		/// <param name="commandProgress"></param>
		private void ProcessRunningCommand(DeviceCommandProgress commandProgress)
		{
			////Ensure Realtime command update is not desiered, just update command state
			if (!CurrentSession.RealTimeEvents || !realTimeEventsCommands.Contains(commandProgress.Command))
			{
				////Update current action status
				if (_activityDataTable.Rows.Count > 0)
				{
					DataRow lastRow = _activityDataTable.Rows[0];
					lastRow["Date"] = DateTime.Now;
					lastRow["Status"] = DeviceCommandStatus.Executing;
				}

				lblCurrentActionStatus.Text = UiDataSources.DeviceCommandStatuses[DeviceCommandStatus.Executing];

				/////Update execution progress
				UpdateExecutionProgress(commandProgress.ProgressPercentage);

				////Update modem activity
				if (pnlModemActivity.Visible)
				{
					lblModemRequest.Text = commandProgress.ModemRequest;
					lblModemAnswer.Text = commandProgress.ModemAnswer;
				}
			}
		}

		private void UpdateExecutionProgress(int commandProgressPercentage)
		{
			// ProgressBar.Value throws ArgumentOutOfRangeException outside Minimum..Maximum, 0 to
			// 100 unless changed.
			pbarExecution.Value = commandProgressPercentage;
			lblPercProgress.Text = String.Format("{0} %", commandProgressPercentage);
		}

		/// <summary>
		/// Processes started command
		/// </summary>
		/// <param name="deviceCommand"></param>
		private void ProcessStartedCommand(DeviceCommand deviceCommand)
		{
			////Remove last row if exceeding maximum table size
			if (_activityDataTable.Rows.Count >= MAX_ACTIVITY_TABLE_ROWS_NUMBER)
			{
				//// Prevent endless execution grid
				_activityDataTable.Rows.RemoveAt(_activityDataTable.Rows.Count - 1);
			}

			// Detached until inserted, so PostProcessStartedCommand can write Parameters even when
			// a realtime poll gets no trace row.
			DataRow newRow = _activityDataTable.NewRow();

			////Ensure Realtime command update is not desiered, just update command state
			if (!CurrentSession.RealTimeEvents || !realTimeEventsCommands.Contains(deviceCommand))
			{
				////Add an entry in activity grid
				newRow["Id"] = ++lastTableId;
				newRow["Date"] = lastCommandStartTime;
				newRow["Command"] = deviceCommand;
				newRow["Status"] = DeviceCommandStatus.Initiating;
				ActivityDataTable.Rows.InsertAt(newRow, 0);

				////Update current action
				lblCurrentAction.Text = UiDataSources.DeviceCommands[deviceCommand];
				lblCurrentActionStatus.Text = UiDataSources.DeviceCommandStatuses[DeviceCommandStatus.Initiating];
				pbarExecution.Value = 0;
				lblPercProgress.Text = String.Format("{0} %", 0);

				////Update Controls
				SetRunningCommandAppearance(true);
			}

			////Post process started command
			PostProcessStartedCommand(deviceCommand, newRow);
		}

		/// <summary>
		/// Post process Started Command
		/// </summary>
		/// <param name="command"></param>
		/// <param name="row"></param>
		private void PostProcessStartedCommand(DeviceCommand command, DataRow row)
		{
			switch (command)
			{
				case DeviceCommand.SetDateTime:
					row["Parameters"] = dateTimeToSet.ToString("G");
					break;
				case DeviceCommand.ReadEventsSince:
					////Stop Realtime events if runing
					if (CurrentSession.RealTimeEvents)
					{
						// No further ticks fire while a poll is running; on success the timer is
						// turned back on after the merge starts.
						realTimeEventsTimer.Stop();
					}
					break;
			}

			////EnsureRealtime command update is not desiered
			if (!CurrentSession.RealTimeEvents || !realTimeEventsCommands.Contains(command))
			{
				////Ensure last row is the current command row
				int lastId = (int)ActivityDataTable.Compute("Max(Id)", String.Empty);
				rgGrid.SelectRowByColumnValue("Id", lastId.ToString());
			}
		}

		/// <summary>
		/// Build activity data table
		/// </summary>
		/// <returns>New Activity data table</returns>
		private DataTable BuildActivityDataTable()
		{
			return new DataTable
				{
					Columns =
						{
							{ "Id", typeof(Int32) },
							{ "Date", typeof(DateTime) },
							{ "Command", typeof(DeviceCommand) },
							{ "Parameters", typeof(string) },
							{ "Status", typeof(DeviceCommandStatus) },
							{ "Outcome", typeof(DeviceCommandOutcome) },
							{ "Details", typeof(string) },
							{ "Duration", typeof(TimeSpan) }
						}
				};
		}

		/// <summary>
		/// Issues a command and updates action grid with a new row entry and returns a direct boolean response
		/// </summary>
		/// <param name="commandSent">Controller Command succeeded</param>
		/// <param name="command">Current command Ralrefen </param>
		/// <returns>Same result</returns>	
		private bool TryCommand(bool commandSent, DeviceCommand command)
		{
			lastCommandStartTime = DateTime.Now;

			// A command that could not be sent still gets a trace row, marked UnableToRun with an
			// Error outcome, and the same false value is returned.
			if (!commandSent)
			{
				DataRow newRow = _activityDataTable.NewRow();
				newRow["Id"] = ++lastTableId;
				newRow["Date"] = DateTime.Now;
				newRow["Command"] = command;
				newRow["Status"] = DeviceCommandStatus.UnableToRun;
				newRow["Outcome"] = DeviceCommandOutcome.Error;

				////Add entry to actions grid
				ActivityDataTable.Rows.InsertAt(newRow, 0);

				////Update current action
				lblCurrentActionStatus.Text = UiDataSources.DeviceCommandStatuses[DeviceCommandStatus.UnableToRun];
				UpdateExecutionProgress(0);
			}

			return commandSent;
		}

		private void InitWorker()
		{
			this.mergeNewEventsWorker.WorkerSupportsCancellation = true;
			this.mergeNewEventsWorker.WorkerReportsProgress = false;
			this.mergeNewEventsWorker.DoWork += new DoWorkEventHandler(worker_DoWork);
			this.mergeNewEventsWorker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(worker_RunWorkerCompleted);
		}

		private void worker_DoWork(object sender, DoWorkEventArgs args)
		{
			MergeRalrefenEvents(args);
		}

		private void worker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
		{
			CurrentSession.OnNewRealTimeEvent();
		}

		private void MergeRalrefenEvents(DoWorkEventArgs args)
		{
			// Works on a copy of the controller's events. Keys must run 1..Count; events[1]
			// supplies the date from which stored events are deleted before rewriting.
			Dictionary<int, RalrefenEvent> events = new Dictionary<int, RalrefenEvent>(ThisController.RalrefenEvents);

			SiteConfiguration.StartBatchDbOp();

			//// Delete DB events from the same date
			SiteConfiguration.DeleteControllerEventsFromDate(events[1].EventDate, CurrentSession.CurrentController.Id);

			//// Delete in memory, current site controller events also
			CurrentSession.CurrentSite.DeleteControllerEventsFromDate(events[1].EventDate, CurrentSession.CurrentController);

			int i = 1;
			for (; i <= events.Count; i++) 
			{
				//// Check for cancelation
				if (mergeNewEventsWorker.CancellationPending)
				{
					// The batch is closed on cancel as well as on completion.
					SiteConfiguration.EndBatchDbOp();
					args.Cancel = true;
					return;
				}

				MergeSingleRalrefenEvent(events[i]);
			}

			SiteConfiguration.EndBatchDbOp();
			// After a full run i is Count + 1. Example: 3 events give 4.
			args.Result = i;
		}

		internal static bool MergeSingleRalrefenEvent(RalrefenEvent ralrefenEvent)
		{
			////Set UserReference
			if (!String.IsNullOrEmpty(ralrefenEvent.SourceDeviceCode))
			{
				// The user is looked up only when the event carries a device code.
				ralrefenEvent.UserId = SiteConfiguration.GetUserIdByDeviceCode(ralrefenEvent.SourceDeviceCode);
			}

			////Set proper Event properties
			ralrefenEvent.SourceType = RalrefenEventSource.Controller;
			ralrefenEvent.SourceDeviceAddress = CurrentSession.CurrentController.Address;
			ralrefenEvent.SourceDeviceGroup = CurrentSession.CurrentController.Group;
			ralrefenEvent.SourceDeviceId = CurrentSession.CurrentController.Id;
			ralrefenEvent.Details = UIUtils.BuildRalrefenEventDeviceDetails(ralrefenEvent);
			ralrefenEvent.EventIdStamp = ralrefenEvent.BuildEventIdStamp();

			return SiteConfiguration.WriteRalrefenEventToDb(ralrefenEvent).Equals(DatabaseOpOutcome.Success);
		}

		#endregion

		#region Grid_Data_functions
		/// <summary>
		/// Device command run
		/// </summary>
		/// <param name="sender">Event generator</param>
		/// <param name="e">Device command run event args</param>
		private void _thisController_DeviceCommandCompleted(object sender, Common.EventArgs<DeviceCommandRun> e)
		{
			// Invoke runs the handler on the UI thread and blocks the calling thread until it
			// returns.
			if (this.InvokeRequired)
			{
				////From another thread
				DeviceCommandRunCallback d = new DeviceCommandRunCallback(ProcessCompletedCommand);
				this.Invoke(d, new object[] { e.Value });
			}
			else
			{
				ProcessCompletedCommand(e.Value);
			}
		}

		/// <summary>
		/// Device command run
		/// </summary>
		/// <param name="sender">Event generator</param>
		/// <param name="e">Device command run event args</param>
		private void _thisController_DeviceCommandRunning(object sender, Common.EventArgs<DeviceCommandProgress> e)
		{
			if (this.InvokeRequired)
			{
				////From another thread
				DeviceCommandProgressCallback d = new DeviceCommandProgressCallback(ProcessRunningCommand);
				this.Invoke(d, new object[] {   e.Value });
			}
			else
			{
				ProcessRunningCommand(e.Value);
			}
		}

		/// <summary>
		/// Device command run
		/// </summary>
		/// <param name="sender">Event generator</param>
		/// <param name="e">Device command run event args</param>
		private void _thisController_DeviceCommandStarted(object sender, Common.EventArgs<DeviceCommand> e)
		{
			if (this.InvokeRequired)
			{
				////From another thread
				DeviceCommandCallback d = new DeviceCommandCallback(ProcessStartedCommand);
				Invoke(d, new object[] { e.Value });
			}
			else
			{
				ProcessStartedCommand(e.Value);
			}
		}

		/// <summary>
		/// Controller Connection state changed
		/// </summary>
		/// <param name="sender">Event sender</param>
		/// <param name="e">Event argument</param>
		private void _thisController_ConnectionStateChanged(object sender, Common.EventArgs<bool> e)
		{
			//// No used.. use Current session connection state changed event instead
		}

		#endregion

		#region EventsHandlers
		/// <summary>
		/// Controller form load event
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void ControllerConnectForm_Load(object sender, EventArgs e)
		{
		}

		/// <summary>
		/// Event 'deal with new users merge'
		/// </summary>
		private void ControllerConnectForm_CanShowUsersToMerge()
		{
			ShowRalrefenUsersToMerge();
		}

		/// <summary>
		/// Event 'deal with new events merge'
		/// </summary>
		private void ControllerConnectForm_CanShowEventsToMerge()
		{
			ShowRalrefenEventsToMerge();
		}

		/// <summary>
		/// Current controller connection state change
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void CurrentSession_CurrentControllerConnectionStateChanged(object sender, Common.EventArgs<bool> e)
		{
			SetConnectedStatusAppearance(e.Value);
		}

		/// <summary>
		/// Current controller changed logics
		/// </summary>
		/// <param name="sender">Event sender</param>
		/// <param name="e">Event argument</param>
		private void CurrentSession_CurrentControllerChanged(object sender, Common.EventArgs<Controller> e)
		{
			////Replace current controller
			ThisController = e.Value;
		}

		/// <summary>
		/// Updates real time events appearance
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void CurrentSession_RealTimeEventsChanged(object sender, Common.EventArgs<bool> e)
		{
			if (!CurrentSession.RealTimeEvents)
			{
				// Unsubscribed here because starting realtime subscribes again; otherwise each
				// tick would run the handler more than once.
				realTimeEventsTimer.Tick -= realTimeEventsTimer_Tick;
				realTimeEventsTimer.Stop();
			}

			SetRunningCommandAppearance(false);
			btnStartStopRealTime.Text = CurrentSession.RealTimeEvents ?
				DictionaryHelper.GetString(DictionaryConstants.STOP_REAL_TIME_EVENTS) :
				DictionaryHelper.GetString(DictionaryConstants.START_REAL_TIME_EVENTS);
		}

		/// <summary>
		/// Update language to selected one
		/// </summary>
		private void CurrentSession_LanguageChanged()
		{
			LocalizeThis();
			LocalizeGrid();
		}

		/// <summary>
		/// Realtime events timer events Runs regularly, until real time event state is off
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void realTimeEventsTimer_Tick(object sender, System.EventArgs e)
		{
			// A poll waits for the merge of the last one, whose completion would start the worker again.
			if (mergeNewEventsWorker.IsBusy)
			{
				return;
			}

			//// Prepare command
			TryCommand(this.ThisController.ReadEventsSince(this.lastRalrefenEventDate.AddSeconds(1)), 
				DeviceCommand.ReadEventsSince);
		}

		///<summary>
		/// Sets/Cancels Real time events
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void btnStartStopRealTime_Click(object sender, EventArgs e)
		{
			if (!CurrentSession.RealTimeEvents)
			{
				RealTimeRefreshRateForm refreshRateForm = new RealTimeRefreshRateForm(_realtimeEventsRefreshRate,
					CurrentSession.CurrentController.MinimumRealtimeFrequencyRate,
					CurrentSession.CurrentController.MaximumRealtimeFrequencyRate);

				DialogResult result = refreshRateForm.ShowDialog(this);
				if (result.Equals(DialogResult.OK))
				{
					canShowNewEventsMergeForm = false;
					// Setting the count through the property also re-checks the limit.
					UnsuccessfulRealtimeEventCommandRuns = 0;
					_realtimeEventsRefreshRate = refreshRateForm.RefreshRate;
					// The rate is in seconds, the timer takes milliseconds. Example: 10 gives
					// 10000.
					realTimeEventsTimer.Interval = _realtimeEventsRefreshRate * 1000;
					// Polling starts from now, so events stored before this point are not fetched
					// by realtime polling.
					lastRalrefenEventDate = DateTime.Now;
					realTimeEventsTimer.Tick += realTimeEventsTimer_Tick;

					TryCommand(this.ThisController.ReadEventsSince(lastRalrefenEventDate),
						DeviceCommand.ReadEventsSince);

					//// Toggle RealTime state
					CurrentSession.RealTimeEvents = !CurrentSession.RealTimeEvents;
				}

				refreshRateForm.Dispose();
			}
			else
			{
				//// Toggle RealTime state
				CurrentSession.RealTimeEvents = !CurrentSession.RealTimeEvents;
			}
		}

		///<summary>
		/// Uploads Ralrefen Events
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void btnUploadEvents_Click(object sender, EventArgs e)
		{
			RalrefenEventsSelectionForm selForm = new RalrefenEventsSelectionForm();
			DialogResult result = selForm.ShowDialog(this);
			if (result.Equals(DialogResult.OK))
			{
				// Makes the completion of this read open the merge form rather than merging
				// directly.
				canShowNewEventsMergeForm = true;

				if (selForm.AllEvents)
				{
					TryCommand(this.ThisController.ReadAllEvents(),
						DeviceCommand.ReadEvents);
				}
				else
				{
					TryCommand(this.ThisController.ReadEventsSince(selForm.StartDate),
						DeviceCommand.ReadEventsSince);
				}
			}

			selForm.Dispose();
		}

		///<summary>
		/// Login/Logout controller
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void btnLogin_Click(object sender, EventArgs e)
		{
			if (ThisController.IsConnected)
			{
				TryCommand(this.ThisController.Logout(), DeviceCommand.Logout);
			}
			else
			{
				TryLogin();
			}
		}

		private void TryLogin()
		{
			// Marks the first connection so that a successful login also reads the version and the
			// transmitter counts.
			controllerFirstConnection = true;
			controllerConnectSuccessful = false;
			controllerConnectIsRunning = true;

			////Trace connection
			if (!_actionLayot.Equals(CurrentActionPanelLayout.Modem))
			{
				lblCurrentAction.Text = UiDataSources.DeviceCommands[DeviceCommand.Connect];
				lblCurrentActionStatus.Text = UiDataSources.DeviceCommandStatuses[DeviceCommandStatus.Executing];
				UpdateExecutionProgress(25);
			}

			////Ensure connection done after updating UI
			ThreadPool.QueueUserWorkItem(ConnectThread);

			////Wait unit Async connection done, avoiding UI be freezed
			do
			{
				// Keeps the window processing messages while it waits for the connection.
				Application.DoEvents();
				Thread.Sleep(10);
			} while (controllerConnectIsRunning);

			////Show connection result and start login if it's the case
			if (!_actionLayot.Equals(CurrentActionPanelLayout.Modem))
			{
				// Without a modem, Connect is traced as its own row and login follows only if it
				// succeeded; with a modem only the login is traced.
				if (TryCommand(controllerConnectSuccessful, DeviceCommand.Connect))
				{
					TryCommand(this.ThisController.Login(), DeviceCommand.Login);
				}
			}
			else
			{
				////Modem controllers sequence (Modem connection and Login in one single thread execution)
				if (controllerConnectSuccessful)
				{
					TryCommand(this.ThisController.Login(), DeviceCommand.Login);
				}
			}
		}

		private static void ConnectThread(object stateInfo)
		{
			// The method is static, so it reaches the form through _instance.
			controllerConnectSuccessful = _instance.ThisController.Connect();
			controllerConnectIsRunning = false;
		}


		/// <summary>
		/// Clears All rows in the Rows Grid
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void btnClearTrace_Click(object sender, EventArgs e)
		{
			ActivityDataTable.Rows.Clear();
			// Resetting the counter makes the next row Id 1.
			lastTableId = 0;
		}

		/// <summary>
		/// Test RALREFEN controller LCD
		/// </summary>
		/// <param name="sender">Event sender</param>
		/// <param name="e">Event args</param>
		private void btnTestRalrefenLcd_Click(object sender, EventArgs e)
		{
			ThisController.TextToWriteToLcd = TEST_LCD_TEXT;
			TryCommand(this.ThisController.TestLcd(), DeviceCommand.Test);
		}

		private void btnUploadConfig_Click(object sender, EventArgs e)
		{
			TryCommand(this.ThisController.ReadConfiguration(), DeviceCommand.ReadConfiguration);
		}

		private void btnUploadUsers_Click(object sender, EventArgs e)
		{
			TryCommand(this.ThisController.ReadUsers(), DeviceCommand.ReadUsers);
		}

		private void btnReadRalrefenVersion_Click(object sender, EventArgs e)
		{
			TryCommand(this.ThisController.ReadVersion(), DeviceCommand.ReadVersion);
		}

		private void btnSetRalrefenTime_Click(object sender, EventArgs e)
		{
			// Kept in a field so PostProcessStartedCommand can show it as the command parameter.
			dateTimeToSet = DateTime.Now;
			TryCommand(this.ThisController.SetDateTime(this.dateTimeToSet), DeviceCommand.SetDateTime);
		}
		private void btnDownloadConfig_Click(object sender, EventArgs e)
		{
			TryCommand(this.ThisController.WriteConfiguration(), DeviceCommand.WriteConfiguration);
		}

		private void btnAbortCommand_Click(object sender, EventArgs e)
		{
			ThisController.AbortLastCommand();
		}

		private void btnDownloadUsers_Click(object sender, EventArgs e)
		{
			ThisController.RalrefenUsers = SiteConfiguration.GetSiteRalrefenUsers(CurrentSession.CurrentController.Group);

			////Look for capacity warnings
			if (ThisController.RalrefenUsers.Count > this.controllerTxNumberCapacity)
			{
				////Capacity of controller exceeded
				string unableMessage = String.Format(DictionaryHelper.GetString(DictionaryConstants.USERS_NUMBER_TO_DOWNLOAD_EXCEED_MAX_DEVICE_CAPACITY), ThisController.RalrefenUsers.Count, controllerTxNumberCapacity);
				MessageBox.Show(unableMessage, DictionaryHelper.GetString(DictionaryConstants.DOWNLOAD_USERS), MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return;
			}

			// Runs after the capacity check, so an empty list is reported only when the capacity
			// check passes.
			if (ThisController.RalrefenUsers.Count == 0)
			{
				////No users to upload
				string noUsersMessage = String.Format(DictionaryHelper.GetString(DictionaryConstants.NO_DOWNLOADABLE_DEVICES_FOR_USERS_OF_GROUP_M), CurrentSession.CurrentController.Group);
				MessageBox.Show(noUsersMessage, DictionaryHelper.GetString(DictionaryConstants.DOWNLOAD_USERS), MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return;
			}

			TryCommand(this.ThisController.WriteUsers(), DeviceCommand.WriteUsers);
		}

		private void btnClearRalrefenEvents_Click(object sender, EventArgs e)
		{
			////Not used
		}

		private void btnReadRalrefenDevices_Click(object sender, EventArgs e)
		{
			TryCommand(this.ThisController.GetNumberOfTransmitters(), DeviceCommand.GetNumberOfTransmitters);
		}
		#endregion
	}
}
