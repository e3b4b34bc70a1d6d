namespace SelriZo.Common
{
    /// <summary>
    /// A controller reached through USB.
    /// </summary>
    public class UsbController : SerialController
    {
        public UsbController()
        {
            CommunicationType = CommunicationType.Usb;
        }
    }
}
