/*
 * Reads report_m_abnormitys_type through its own OracleDataAccess: GetAll returns every type row,
 * and GetDateByID returns the rows matching one type id.
 */
using System.Linq;
using System.Data;
using System.Data.OracleClient;
using Websharp.Data;
using CheckUpBE;

namespace CheckUpBF
{
    public class Report_m_abnormitys_typeBF
    {
        #region Data Access

        private OracleDataAccess oda;

        #endregion

        #region Constructors

        public Report_m_abnormitys_typeBF()
        {
            this.oda = new OracleDataAccess();
        }

        #endregion

        public DataTable GetAll()
        {
            string strSQL = "select  M_ABNORMITYS_TYPE_ID , ABNORMITYS_TYPE_NAME ,MEMO from report_m_abnormitys_type";


            DataSet ds = new DataSet();
            ds = oda.ExecuteDataset(CommandType.Text, strSQL);

            return ds.Tables[0];
        }

        /// <summary>
        /// The id is inserted into the SQL text as a number; an id with no match yields an empty
        /// table.
        /// </summary>
        public DataTable GetDateByID(int m_abnormitys_type_id)
        {
            string strSQL = "select  M_ABNORMITYS_TYPE_ID , ABNORMITYS_TYPE_NAME , MEMO from report_m_abnormitys_type where M_ABNORMITYS_TYPE_ID = " + m_abnormitys_type_id + "";


            DataSet ds = new DataSet();
            ds = oda.ExecuteDataset(CommandType.Text, strSQL);

            return ds.Tables[0];
        }

    }
}
