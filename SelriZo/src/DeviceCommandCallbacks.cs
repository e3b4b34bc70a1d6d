/*
 * Delegate types for callbacks that each take one device command, progress or run value.
 */
using SelriZo.Common;

namespace SelriZo
{
    public delegate void DeviceCommandCallback (DeviceCommand value);

    public delegate void DeviceCommandProgressCallback (DeviceCommandProgress value);

    public delegate void DeviceCommandRunCallback(DeviceCommandRun value);
}
