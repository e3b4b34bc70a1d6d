using System.IO;
using System.Net.Sockets;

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

        protected override Stream OpenLink()
        {
            return new TcpClient(IpAddress, TcpPort).GetStream();
        }
    }
}
