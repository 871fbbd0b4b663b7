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
        /// 按分隔符拆分字符串
        /// </summary>
        public string[] GetSplitString(string separator, string text)
        {
            return text.Split(new[] { separator }, System.StringSplitOptions.None);
        }

        /// <summary>
        /// 是否全由数字0-9组成（过程返回的是数值而不是错误代码）
        /// </summary>
        public bool checkZoreToNight(string text)
        {
            if (string.IsNullOrEmpty(text)) return false;
            foreach (char c in text)
            {
                if (c < '0' || c > '9') return false;
            }
            return true;
        }
    }
}
