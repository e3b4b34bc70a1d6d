using System.IO;

namespace SelriZo.Common
{
    /// <summary>
    /// A controller reached through a serial port.
    /// </summary>
    public class SerialController : Controller
    {
        public SerialController()
        {
            CommunicationType = CommunicationType.Serial;
        }

        protected override Stream OpenLink()
        {
            return OpenSerialPort(ComPort, BaudRate);
        }
    }
}
