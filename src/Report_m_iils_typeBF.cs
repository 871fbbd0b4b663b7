/*
 * Reads report_m_iils_type rows (ILLS_TYPE_ID, ILLS_TYPE_NAME, MEMO) with inline SQL and returns
 * the first result table, either for all rows or for one id.
 */
using System.Data;
using Websharp.Data;
using CheckUpBE;

namespace CheckUpBF
{
    /// <summary>
    /// ۲
    /// </summary>
    public class Report_m_iils_typeBF
    {
        /// <summary>
        /// 췽
        /// </summary>
        private OracleDataAccess oda;

        /// <summary>
        /// 캯
        /// </summary>
        public Report_m_iils_typeBF()
        {
            oda = new OracleDataAccess();
        }

        #region 

        /// <summary>
        /// для͵getall
        /// </summary>
        /// <returns>ݼ</returns>
        public DataTable GetAll()
        {
            // There is no filter or ORDER BY, so rows come back in whatever order the database
            // returns.
            string sqlStr = @"select  ILLS_TYPE_ID , ILLS_TYPE_NAME , MEMO from report_m_iils_type";
            DataSet ds = new DataSet();
            ds = oda.ExecuteDataset(CommandType.Text, sqlStr);
            return ds.Tables[0];
        }

        #endregion

        #region 
        /// <param name="ills_type_id">ILLS_TYPE_ID</param>
        /// <returns>ݼ</returns>
        public DataTable GetDateByID(int ills_type_id)
        {
            // Filters on the integer id. An id with no row gives a table with no rows, so check
            // Rows.Count before reading Rows[0].
            string sqlStr = @"select  ILLS_TYPE_ID , ILLS_TYPE_NAME , MEMO from report_m_iils_type where ILLS_TYPE_ID = " + ills_type_id;
            DataSet ds = new DataSet();
            ds = oda.ExecuteDataset(CommandType.Text, sqlStr);
            return ds.Tables[0];
        }
		#endregion
    }
}
