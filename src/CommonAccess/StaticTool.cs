using System;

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
            return decimal.TryParse(o.ToString().Trim(), out d) ? (int)d : 0;
        }

        /// <summary>
        /// 转换为小数，空值或无法转换时为0
        /// </summary>
        public static decimal ToDecimal(object o)
        {
            if (o == null || o == DBNull.Value) return 0;
            decimal d;
            return decimal.TryParse(o.ToString().Trim(), out d) ? d : 0;
        }

        /// <summary>
        /// 转换为时间，空值或无法转换时为DateTime.MinValue
        /// </summary>
        public static DateTime ToDataTime(object o)
        {
            if (o == null || o == DBNull.Value) return DateTime.MinValue;
            if (o is DateTime) return (DateTime)o;
            DateTime d;
            return DateTime.TryParse(o.ToString().Trim(), out d) ? d : DateTime.MinValue;
        }
    }
}
