using System;
using System.Data;
using System.Linq;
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
        /// 表的第一列各行用逗号连成一个字符串
        /// </summary>
        public string GetTabelToString(DataTable dt)
        {
            return string.Join(",", dt.Rows.Cast<DataRow>().Select(r => r[0].ToString()));
        }

        /// <summary>
        /// 表的前两列各行（列间用冒号）用逗号连成一个字符串
        /// </summary>
        public string GetTabelTwoColToString(DataTable dt)
        {
            return string.Join(",", dt.Rows.Cast<DataRow>().Select(r => r[0] + ":" + r[1]));
        }

        /// <summary>
        /// 表的前三列各行（列间用冒号）用逗号连成一个字符串
        /// </summary>
        public string GetTabelThreeColToString(DataTable dt)
        {
            return string.Join(",", dt.Rows.Cast<DataRow>().Select(r => r[0] + ":" + r[1] + ":" + r[2]));
        }

        /// <summary>
        /// 是否为小数
        /// </summary>
        public bool checkDecimal(string s)
        {
            decimal d;
            return decimal.TryParse((s ?? "").Trim(), out d);
        }

        /// <summary>
        /// 按分隔符拆分字符串
        /// </summary>
        public string[] GetSplitString(string separator, string s)
        {
            return s.Split(new[] { separator }, StringSplitOptions.None);
        }

        /// <summary>
        /// 去掉末尾的一个分隔符
        /// </summary>
        public string cutTail(string s)
        {
            return string.IsNullOrEmpty(s) ? s : s.Substring(0, s.Length - 1);
        }

        /// <summary>
        /// 18位身份证号中的出生日期，yyyy-MM-dd
        /// </summary>
        public string GetId18Birthday(string id)
        {
            return id.Substring(6, 4) + "-" + id.Substring(10, 2) + "-" + id.Substring(12, 2);
        }

        /// <summary>
        /// 15位身份证号中的出生日期，yyyy-MM-dd
        /// </summary>
        public string GetId15BirthDay(string id)
        {
            return "19" + id.Substring(6, 2) + "-" + id.Substring(8, 2) + "-" + id.Substring(10, 2);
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
