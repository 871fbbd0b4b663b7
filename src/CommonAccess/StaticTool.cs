using System;

namespace CommonAccess
{
    public class StaticTool
    {
        /// <summary>
        /// 转为整数，空值或不能转换时为0
        /// </summary>
        public static int ToInt(object o)
        {
            int i;
            if (o == null || o == DBNull.Value) return 0;
            if (int.TryParse(o.ToString().Trim(), out i)) return i;
            decimal d;
            return decimal.TryParse(o.ToString().Trim(), out d) ? (int)d : 0;
        }

        /// <summary>
        /// 转为小数，空值或不能转换时为0
        /// </summary>
        public static decimal ToDecimal(object o)
        {
            decimal d;
            if (o == null || o == DBNull.Value) return 0;
            return decimal.TryParse(o.ToString().Trim(), out d) ? d : 0;
        }
    }
}
