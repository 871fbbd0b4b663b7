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

        /// <summary>
        /// 按分隔符拆分字符串（保留空段）
        /// </summary>
        public string[] GetSplitString(string separator, string str)
        {
            return str.Split(new string[] { separator }, System.StringSplitOptions.None);
        }
    }
}
