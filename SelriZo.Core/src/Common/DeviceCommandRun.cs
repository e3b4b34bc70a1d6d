/*
 * Records how one device command ended: the command, its outcome and an error kind, all fixed at
 * construction because every property has a private setter.
 */
namespace SelriZo.Common
{
    /// <summary>
    /// How a device command ended.
    /// </summary>
    public class DeviceCommandRun
    {
        public DeviceCommandRun(DeviceCommand command, DeviceCommandOutcome outcome, DeviceCommandError error)
        {
            Command = command;
            Outcome = outcome;
            Error = error;
        }

        public DeviceCommand Command { get; private set; }

        public DeviceCommandOutcome Outcome { get; private set; }

        public DeviceCommandError Error { get; private set; }
    }
}
