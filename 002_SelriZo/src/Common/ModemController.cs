namespace SelriZo.Common
{
    /// <summary>
    /// A controller reached through a modem.
    /// </summary>
    public class ModemController : Controller
    {
        public ModemController()
        {
            CommunicationType = CommunicationType.Modem;
        }
    }
}
