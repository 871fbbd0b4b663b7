/*
 * Returns a new table holding only the named columns, keeping once each row whose values in them
 * repeat.
 */
using System.Data;

namespace Common
{
    public class DataTableDistinct
    {
        /// <summary>
        /// 取表中给定列的不重复行
        /// </summary>
        public static DataTable SelectDistinct(DataTable dt, string[] columnNames)
        {
            return dt.DefaultView.ToTable(true, columnNames);
        }
    }
}
