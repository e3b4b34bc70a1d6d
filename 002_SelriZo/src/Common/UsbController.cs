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
    }
}
