using System;
using System.Collections.Generic;

namespace SelriZo.Common
{
    /// <summary>
    /// An access-control controller: its settings as kept in the site database (the CONTROLLERS
    /// row, the time schedule and relays 1..4) and what was last read from the device. Device
    /// commands report through the DeviceCommand events, which may be raised on a worker thread.
    /// </summary>
    public partial class Controller : BraveRio.BraveRio
    {
        public const int RELAYS_NUMBER = 4;

        private bool _isConnected;

        public Controller()
        {
            Schedule = new TimeSchedule(this);
            Relays = new Dictionary<int, ControllerRelay>();
            for (int i = 1; i <= RELAYS_NUMBER; i++)
            {
                Relays.Add(i, new ControllerRelay());
            }
            RalrefenUsers = new Dictionary<int, RalrefenUser>();
            RalrefenEvents = new Dictionary<int, RalrefenEvent>();
        }

        #region Persisted properties

        /// <summary>
        /// 0 until the controller is saved.
        /// </summary>
        public int Id { get; set; }

        public string ControllerName { get; set; } = string.Empty;

        public string Description { get; set; } = string.Empty;

        public string Location { get; set; } = string.Empty;

        public string Password { get; set; } = string.Empty;

        public string PassCode { get; set; } = string.Empty;

        public int Address { get; set; }

        public int Group { get; set; }

        public ControllerType ControllerType { get; set; }

        public int MasterAddress { get; set; }

        public string MasterPassword { get; set; } = string.Empty;

        public CommunicationType CommunicationType { get; set; }

        public string ComPort { get; set; } = string.Empty;

        public int BaudRate { get; set; }

        public string IpAddress { get; set; } = string.Empty;

        public int TcpPort { get; set; }

        public string ModemName { get; set; } = string.Empty;

        public string PhoneNumber { get; set; } = string.Empty;

        public string ModemInitString { get; set; } = string.Empty;

        public ApbMode Apb { get; set; }

        public bool Buzzer { get; set; }

        public UsbVirtualComMode UsbMode { get; set; }

        public string RealTime { get; set; } = string.Empty;

        public string ModemUse { get; set; } = string.Empty;

        public string LastRtStamp { get; set; } = string.Empty;

        public string ConfigImage { get; set; } = string.Empty;

        /// <summary>
        /// Unique among the site's controllers.
        /// </summary>
        public int HashKey { get; set; }

        public int MasterControllerId { get; set; }

        public string FacilityCode { get; set; } = string.Empty;

        public int DelayBeforReply { get; set; }

        public int Rs232ComMode { get; set; }

        public TimeSchedule Schedule { get; private set; }

        public Dictionary<int, ControllerRelay> Relays { get; private set; }

        #endregion
        #region Runtime properties

        /// <summary>
        /// The master through which a slave is reached.
        /// </summary>
        public Controller MasterController { get; set; }

        /// <summary>
        /// Setting a new value raises ConnectionStateChanged.
        /// </summary>
        public bool IsConnected
        {
            get { return _isConnected; }
            protected set
            {
                if (value != _isConnected)
                {
                    _isConnected = value;
                    Raise(ConnectionStateChanged, value);
                }
            }
        }

        public string Version { get; protected set; } = string.Empty;

        public int NumTransmittersInDB { get; protected set; }

        public int NumFreeTransmittersSlotsInDB { get; protected set; }

        /// <summary>
        /// Date of the newest event read.
        /// </summary>
        public DateTime LastEventDateTime { get; protected set; }

        /// <summary>
        /// Range of the real-time polling period, in seconds.
        /// </summary>
        public int MinimumRealtimeFrequencyRate { get; } = 10;

        public int MaximumRealtimeFrequencyRate { get; } = 270;

        public string TextToWriteToLcd { get; set; } = string.Empty;

        /// <summary>
        /// User records to write to the device, or read from it; keys from 1.
        /// </summary>
        public Dictionary<int, RalrefenUser> RalrefenUsers { get; set; }

        /// <summary>
        /// Events read from the device, oldest first, keys 1..Count.
        /// </summary>
        public Dictionary<int, RalrefenEvent> RalrefenEvents { get; protected set; }

        #endregion
        #region Events

        public event EventHandler<EventArgs<bool>> ConnectionStateChanged;

        public event EventHandler<EventArgs<DeviceCommand>> DeviceCommandStarted;

        public event EventHandler<EventArgs<DeviceCommandProgress>> DeviceCommandProcessing;

        public event EventHandler<EventArgs<DeviceCommandRun>> DeviceCommandCompleted;

        protected void OnDeviceCommandStarted(DeviceCommand command)
        {
            Raise(DeviceCommandStarted, command);
        }

        protected void OnDeviceCommandProcessing(DeviceCommandProgress progress)
        {
            Raise(DeviceCommandProcessing, progress);
        }

        protected void OnDeviceCommandCompleted(DeviceCommandRun run)
        {
            Raise(DeviceCommandCompleted, run);
        }

        private void Raise<T>(EventHandler<EventArgs<T>> handler, T value)
        {
            if (handler != null)
            {
                handler(this, new EventArgs<T>(value));
            }
        }

        #endregion
    }
}
