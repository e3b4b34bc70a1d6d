using System;

namespace SelriZo.Common
{
    /// <summary>
    /// Result of a database write.
    /// </summary>
    public enum DatabaseOpOutcome
    {
        Success = 0,
        Failure = 1
    }

    /// <summary>
    /// How a controller is reached (Controllers.CommunicationType).
    /// </summary>
    public enum CommunicationType
    {
        Serial = 0,
        Usb = 1,
        Modem = 2,
        Tcpip = 3
    }

    /// <summary>
    /// Controllers.ControllerType. A slave is reached through its master, a CloneController.
    /// </summary>
    public enum ControllerType
    {
        Controller = 0,
        SlaveController = 1,
        CloneController = 2
    }

    public enum ApbMode
    {
        Disabled = 0,
        Wiegand1InWiegand2Out = 1,
        Wiegand2InWiegand1Out = 2
    }

    public enum UsbVirtualComMode
    {
        Disabled = 0,
        Log = 1,
        Modem = 2,
        Net = 3
    }

    /// <summary>
    /// Days on which a time period applies (ControllerPeriods.DaysValidity).
    /// </summary>
    [Flags]
    public enum PeriodValidity
    {
        None = 0,
        Monday = 1,
        Tuesday = 2,
        Wednesday = 4,
        Thursday = 8,
        Friday = 16,
        Saturday = 32,
        Sunday = 64
    }

    public enum UserStatus
    {
        Enabled = 0,
        Disabled = 1
    }

    /// <summary>
    /// Events.EventTypeId, in the order of the EE_ dictionary texts: 0 transmitter, 1 Wiegand.
    /// </summary>
    public enum RalrefenEventType
    {
        Transmitter = 0,
        Wiegand = 1,
        HostUserLogOut = 16,
        Quit = 17
    }

    /// <summary>
    /// Events.SourceTypeId.
    /// </summary>
    public enum RalrefenEventSource
    {
        Host = 0,
        Controller = 1
    }

    /// <summary>
    /// Kind of a user record in the controller (RalrefenType of pVw_RalrefenUsers).
    /// </summary>
    public enum DeviceUserType
    {
        Transmitter = 0,
        Wiegand = 1
    }

    public enum TransmitterType
    {
        Transmitter = 0,
        Personal = 1
    }

    /// <summary>
    /// How a code is written. Wiegand codes are stored as Decimal, transmitter codes as
    /// "PPP-SSSSS", which is the transmitters' Hex entry.
    /// </summary>
    public enum WiegandCodeFormat
    {
        Decimal = 0,
        Hex = 1,
        Notation = 2,
        Wiegand40Bits = 3,
        DecNoFormat = 4
    }

    public enum RelayOperationMode
    {
        Pulse = 0,
        Step = 1,
        Timed = 2
    }

    public enum RelayReaderType
    {
        Rf = 0,
        Wiegand1 = 1,
        Wiegand2 = 2
    }

    /// <summary>
    /// Kind of a step in a modem script (ModemItems.CommandType).
    /// </summary>
    public enum ModemCommand
    {
        Init = 0,
        Dial = 1,
        NotSet = 2
    }

    public enum DeviceCommand
    {
        Connect = 0,
        Login,
        Logout,
        Test,
        ReadVersion,
        SetDateTime,
        ReadEvents,
        ReadEventsSince,
        ReadConfiguration,
        ReadUsers,
        WriteUsers,
        GetNumberOfTransmitters,
        GetNumberOfFreeTransmitters,
        WriteConfiguration,
        DoorOpen,
        DoorClose,
        LockUnlock
    }

    public enum DeviceCommandStatus
    {
        Initiating = 0,
        Executing = 1,
        Completed = 2,
        UnableToRun = 3
    }

    public enum DeviceCommandOutcome
    {
        Success = 0,
        Error = 1,
        Aborted = 2
    }

    public enum DeviceCommandError
    {
        Success = 0,
        LinkLost = 1,
        Timeout = 2
    }
}
