/*
 * Holds small helpers: the machine's IPv4 address, joining a DataTable column into delimited text
 * in several shapes, digit and number checks, string splitting and trimming, birth dates cut from
 * ID numbers, and Chinese numerals. The table joiners read cells by column index and call
 * ToString, so DBNull cells give empty text.
 */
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
            // Returns the first IPv4 address in the order DNS lists them, skipping IPv6 ones; with
            // none, it returns "".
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
        /// 表的某一列各行用给定分隔符连成一个字符串
        /// </summary>
        public string GetTabelToString(DataTable dt, int col, string separator)
        {
            return string.Join(separator, dt.Rows.Cast<DataRow>().Select(r => r[col].ToString()));
        }

        /// <summary>
        /// 表的某一列各行连成一个字符串：开头 + 各值以分隔符相连 + 结尾，如 'a','b'；无行时为空
        /// </summary>
        public string GetTabelToString(DataTable dt, int col, string head, string separator, string tail)
        {
            // No rows gives "", not head plus tail: head "(" and tail ")" over no rows give ""
            // rather than "()".
            return dt.Rows.Count == 0 ? "" : head + GetTabelToString(dt, col, separator) + tail;
        }

        /// <summary>
        /// 表的第一列中不为空的值用逗号连成一个字符串
        /// </summary>
        public string GetTabelToStringNoSpace(DataTable dt)
        {
            // Values are trimmed before the empty test, so blank and DBNull cells are dropped and
            // no empty items appear between commas.
            return string.Join(",", dt.Rows.Cast<DataRow>().Select(r => r[0].ToString().Trim()).Where(v => v != ""));
        }

        /// <summary>
        /// 数组各元素用给定分隔符连成一个字符串
        /// </summary>
        public string GetArrayToString(System.Collections.ArrayList list, string separator)
        {
            return string.Join(separator, list.Cast<object>());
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
            // Null counts as empty and fails; the current culture's signs and separators apply, so
            // in en-US "-1,234.5" passes.
            return decimal.TryParse((s ?? "").Trim(), out d);
        }

        /// <summary>
        /// 按分隔符拆分字符串
        /// </summary>
        public string[] GetSplitString(string separator, string s)
        {
            // The separator is matched as a whole string and empty pieces are kept: "a,,b" split
            // on "," gives three items.
            return s.Split(new[] { separator }, StringSplitOptions.None);
        }

        /// <summary>
        /// 去掉末尾的一个分隔符
        /// </summary>
        public string cutTail(string s)
        {
            // Drops the last character, whatever it is; null and "" come back unchanged.
            return string.IsNullOrEmpty(s) ? s : s.Substring(0, s.Length - 1);
        }

        /// <summary>
        /// 18位身份证号中的出生日期，yyyy-MM-dd
        /// </summary>
        public string GetId18Birthday(string id)
        {
            // Characters 7 to 14 hold yyyyMMdd, so the digits 19900512 there give 1990-05-12.
            return id.Substring(6, 4) + "-" + id.Substring(10, 2) + "-" + id.Substring(12, 2);
        }

        /// <summary>
        /// 15位身份证号中的出生日期，yyyy-MM-dd
        /// </summary>
        public string GetId15BirthDay(string id)
        {
            // The 15-digit form holds yyMMdd at characters 7 to 12 and the century is fixed as 19:
            // 850304 gives 1985-03-04.
            return "19" + id.Substring(6, 2) + "-" + id.Substring(8, 2) + "-" + id.Substring(10, 2);
        }

        /// <summary>
        /// 是否全由数字0-9组成（过程返回的是数值而不是错误代码）
        /// </summary>
        public bool checkZoreToNight(string text)
        {
            // Only ASCII 0 to 9 pass, so signs, points, spaces and full-width digits fail.
            if (string.IsNullOrEmpty(text)) return false;
            foreach (char c in text)
            {
                if (c < '0' || c > '9') return false;
            }
            return true;
        }

        /// <summary>
        /// 表的某一列各行加序号连成一个字符串，如 (1)甲(2)乙
        /// </summary>
        public string GetTableToStringWithXuHao(DataTable dt, int col, string left, string right)
        {
            // Numbering starts at 1 in row order, and nothing separates the entries.
            return string.Concat(dt.Rows.Cast<DataRow>().Select((r, i) => left + (i + 1) + right + r[col]));
        }

        /// <summary>
        /// 是否为不带符号的数（整数或小数），如 5、7.25
        /// </summary>
        public bool checkZhengDecimal(string s)
        {
            // Requires digits on both sides of a single point, so "5.", ".5", "-5" and "" fail.
            return System.Text.RegularExpressions.Regex.IsMatch(s ?? "", @"^\d+(\.\d+)?$");
        }

        /// <summary>
        /// 数字转为汉字大写序号，如 3→三、12→十二、105→一百零五
        /// </summary>
        public string ConvertDXSZ(int n)
        {
            string[] d = { "零", "一", "二", "三", "四", "五", "六", "七", "八", "九" };
            string[] u = { "", "十", "百", "千" };
            if (n == 0) return d[0];
            string r = "";
            bool zero = false;
            // Only the digits from thousands down to units are read, so results cover 0 to 9999.
            for (int i = 3; i >= 0; i--)
            {
                int k = n / (int)Math.Pow(10, i) % 10;
                // A zero marks a pending 零 only once something is written, so leading and trailing
                // zeros add nothing and a run of zeros gives one 零: 1005 gives 一千零五.
                if (k == 0) { zero = r != ""; continue; }
                if (zero) r += d[0];
                zero = false;
                // A 1 in the tens place with nothing before it drops its 一: 12 gives 十二, while 112
                // gives 一百一十二.
                r += (k == 1 && i == 1 && r == "" ? "" : d[k]) + u[i];
            }
            return r;
        }
    }
}
