using System.IO;

namespace SelriZo.Common
{
    /// <summary>
    /// A controller reached through USB.
    /// </summary>
    public class UsbController : Controller
    {
        public UsbController()
        {
            CommunicationType = CommunicationType.Usb;
        }

        protected override Stream OpenLink()
        {
            return OpenSerialPort(ComPort, BaudRate);
        }
    }
}
