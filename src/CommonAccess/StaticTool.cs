using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Reflection;

namespace CommonAccess
{
    public static class StaticTool
    {
        /// <summary>
        /// 转换为整数，空值或无法转换时为0
        /// </summary>
        public static int ToInt(object o)
        {
            if (o == null || o == DBNull.Value) return 0;
            decimal d;
            // The text is parsed as decimal and then truncated toward zero, so "3.9" gives 3 and
            // "-3.9" gives -3. Values outside the int range throw OverflowException.
            return decimal.TryParse(o.ToString().Trim(), out d) ? (int)d : 0;
        }

        /// <summary>
        /// 转换为小数，空值或无法转换时为0
        /// </summary>
        public static decimal ToDecimal(object o)
        {
            if (o == null || o == DBNull.Value) return 0;
            decimal d;
            // Parsing uses the current culture, so decimal separators follow the machine settings.
            return decimal.TryParse(o.ToString().Trim(), out d) ? d : 0;
        }

        /// <summary>
        /// 转换为时间，空值或无法转换时为DateTime.MinValue
        /// </summary>
        public static DateTime ToDataTime(object o)
        {
            if (o == null || o == DBNull.Value) return DateTime.MinValue;
            // DateTime values pass through unchanged. Any other value is parsed from its text
            // using the current culture.
            if (o is DateTime) return (DateTime)o;
            DateTime d;
            return DateTime.TryParse(o.ToString().Trim(), out d) ? d : DateTime.MinValue;
        }

        /// <summary>
        /// Linq查询结果转为DataTable，列为元素的公共属性
        /// </summary>
        public static DataTable LinqToDataTable<T>(IEnumerable<T> rows)
        {
            var dt = new DataTable();
            PropertyInfo[] props = typeof(T).GetProperties();
            foreach (PropertyInfo p in props)
            {
                // DataTable columns cannot be Nullable<T>, so the underlying type is used and null
                // values are stored as DBNull.
                Type t = Nullable.GetUnderlyingType(p.PropertyType) ?? p.PropertyType;
                dt.Columns.Add(p.Name, t);
            }
            foreach (T r in rows)
            {
                // Values are taken in property order, which matches the column order above.
                dt.Rows.Add(props.Select(p => p.GetValue(r, null) ?? DBNull.Value).ToArray());
            }
            return dt;
        }

        /// <summary>
        /// Oracle的in列表最多1000项：把逗号分隔的编号按1000个一段拆开，
        /// 各段之间用 ") or 列名 in (" 连接，结果仍放在调用方的 "列名 in (...)" 里
        /// </summary>
        public static string SplitIntGreaterThan1000Count(string ids, string column)
        {
            // Null or empty input is returned unchanged.
            if (string.IsNullOrEmpty(ids)) return ids;
            string[] all = ids.Split(',');
            var parts = new List<string>();
            // For example, 2500 ids give chunks of 1000, 1000 and 500. The caller's own "col in ("
            // and ")" close the first and last chunk. Ids are not trimmed or de-duplicated.
            for (int i = 0; i < all.Length; i += 1000)
            {
                parts.Add(string.Join(",", all.Skip(i).Take(1000)));
            }
            return string.Join(") or " + column + " in (", parts);
        }

        /// <summary>
        /// 追加一行带时间的日志到程序目录下的文件
        /// </summary>
        public static void SaveLog(string message, string fileName)
        {
            string path = System.IO.Path.Combine(AppDomain.CurrentDomain.BaseDirectory, fileName);
            // Each call opens the file, appends one line and closes it. The file is created if it
            // is missing.
            System.IO.File.AppendAllText(path, DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + " " + message + Environment.NewLine);
        }
    }
}
