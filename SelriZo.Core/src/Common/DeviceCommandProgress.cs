namespace SelriZo.Common
{
    /// <summary>
    /// How far a running device command is (0..100), with the last modem request and answer.
    /// </summary>
    public class DeviceCommandProgress
    {
        public DeviceCommandProgress(DeviceCommand command, int progressPercentage, string modemRequest, string modemAnswer)
        {
            Command = command;
            ProgressPercentage = progressPercentage;
            ModemRequest = modemRequest;
            ModemAnswer = modemAnswer;
        }

        public DeviceCommand Command { get; private set; }

        public int ProgressPercentage { get; private set; }

        public string ModemRequest { get; private set; }

        public string ModemAnswer { get; private set; }
    }
}
