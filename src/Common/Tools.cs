using System.Net;
using System.Net.Sockets;

namespace Common
{
    public class Tools
    {
        /// <summary>
        /// 本机的IPv4地址
        /// </summary>
        public static string getIPAddress()
        {
            foreach (IPAddress ip in Dns.GetHostAddresses(Dns.GetHostName()))
            {
                if (ip.AddressFamily == AddressFamily.InterNetwork)
                {
                    return ip.ToString();
                }
            }
            return "";
        }
    }
}
