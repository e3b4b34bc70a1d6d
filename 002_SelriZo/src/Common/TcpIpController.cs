namespace SelriZo.Common
{
    /// <summary>
    /// A controller reached through a TCP/IP connection.
    /// </summary>
    public class TcpIpController : Controller
    {
        public TcpIpController()
        {
            CommunicationType = CommunicationType.Tcpip;
        }
    }
}
