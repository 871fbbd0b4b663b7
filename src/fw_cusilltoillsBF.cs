/*
 * Reads and writes rows of fw_cusilltoills, keyed by DYID and holding an AUTOID and an ILL_ID.
 * Insert, UpDate and Delete call ins_, upd_ and del_fw_cusilltoills and check the p_flag output.
 * On any value other than "0", they log the code with workID through
 * c_error_get_string_and_ins_log and return its message in errString. The reads run select text
 * built from their int argument and return the first table of the result. All calls share the
 * OracleDataAccess object made in the constructor.
 */
using System;
using System.Linq;
using Websharp.Data;
using System.Data;
using CheckUpBE;
namespace CheckUpBF
{
    public class Fw_cusilltoillsBF
    {
        #region init OracleDataAccess
        /// <summary>
        /// One data-access object per instance; each write opens it only around its own procedure
        /// call and closes it afterwards.
        /// </summary>
        OracleDataAccess oda;
        public Fw_cusilltoillsBF()
        {
            oda = new OracleDataAccess();
        }
        #endregion

        #region method of add
        ///增加fw_cusilltoills表数据方法
		public void Insert(Fw_cusilltoillsBE bean, ref string errString, int workID)
        {
			// Seeds the output binding; only a returned "0" counts as success below.
			string flag = "0";
            QueryParameterCollection QPC = new QueryParameterCollection();
            QPC.Add("p_autoid", bean.Autoid, DbType.Int32);
			QPC.Add("p_ill_id", bean.Ill_id, DbType.Int32);
			QPC.Add("p_flag", flag, DbType.String);
            QPC["p_flag"].Direction = ParameterDirection.Output;
            QPC["p_flag"].Size = 100;
            oda.Open();
            int num = oda.ExecuteNonQuery(CommandType.StoredProcedure, "ins_fw_cusilltoills", QPC);
            // Read only after the procedure has run, since that is when the output value is filled
            // in.
            flag = QPC["p_flag"].Value.ToString();
            oda.Close();
            // A returned "0" leaves errString untouched; any other code triggers the lookup, whose
            // text overwrites errString.
            if (flag != "0")
            {
                QueryParameterCollection QPC1 = new QueryParameterCollection();
                QPC1.Add("p_error_code", flag, DbType.String);
                QPC1.Add("p_error_String", errString, DbType.String);
                QPC1.Add("p_worker_id",workID, DbType.Int32);
                // The caller's errString is sent as the starting value, but as an Output parameter
                // it is replaced by a message of at most 300 characters.
                QPC1["p_error_String"].Direction = ParameterDirection.Output;
                QPC1["p_error_String"].Size = 300; 
                oda.Open();
                oda.ExecuteNonQuery(CommandType.StoredProcedure, "c_error_get_string_and_ins_log", QPC1);
                oda.Close();
                errString = QPC1["p_error_String"].Value.ToString();
            }
        }
        #endregion

        #region method of updata
        ///修改fw_cusilltoills表数据方法
		public void UpDate(Fw_cusilltoillsBE bean, ref string errString, int workID)
        {
			string flag = "0";
            QueryParameterCollection QPC = new QueryParameterCollection();
            // Dyid is sent by UpDate and Delete only; Insert binds just AUTOID and ILL_ID.
            QPC.Add("p_dyid", bean.Dyid, DbType.Int32);
            QPC.Add("p_autoid", bean.Autoid, DbType.Int32);
			QPC.Add("p_ill_id", bean.Ill_id, DbType.Int32);
			QPC.Add("p_flag", flag, DbType.String);
            QPC["p_flag"].Direction = ParameterDirection.Output;
            QPC["p_flag"].Size = 100;
            oda.Open();
            int num = oda.ExecuteNonQuery(CommandType.StoredProcedure, "upd_fw_cusilltoills", QPC);
            flag = QPC["p_flag"].Value.ToString();
            oda.Close();
            if (flag != "0")
            {
                QueryParameterCollection QPC1 = new QueryParameterCollection();
                QPC1.Add("p_error_code", flag, DbType.String);
                QPC1.Add("p_error_String", errString, DbType.String);
                QPC1.Add("p_worker_id",workID, DbType.Int32);
                QPC1["p_error_String"].Direction = ParameterDirection.Output;
                QPC1["p_error_String"].Size = 300; 
                oda.Open();
                oda.ExecuteNonQuery(CommandType.StoredProcedure, "c_error_get_string_and_ins_log", QPC1);
                oda.Close();
                errString = QPC1["p_error_String"].Value.ToString();
            }
        }
        #endregion

        #region methid of delete
        ///删除fw_cusilltoills表数据方法
		public void Delete(Fw_cusilltoillsBE bean, ref string errString, int workID)
        {
			string flag = "0";
            QueryParameterCollection QPC = new QueryParameterCollection();
            // Delete binds Dyid alone, so the bean's AUTOID and ILL_ID play no part here.
            QPC.Add("p_dyid", bean.Dyid, DbType.Int32);
			QPC.Add("p_flag", flag, DbType.String);
            QPC["p_flag"].Direction = ParameterDirection.Output;
            QPC["p_flag"].Size = 100;
            oda.Open();
            int num = oda.ExecuteNonQuery(CommandType.StoredProcedure, "del_fw_cusilltoills", QPC);
            flag = QPC["p_flag"].Value.ToString();
            oda.Close();
            if (flag != "0")
            {
                QueryParameterCollection QPC1 = new QueryParameterCollection();
                QPC1.Add("p_error_code", flag, DbType.String);
                QPC1.Add("p_error_String", errString, DbType.String);
                QPC1.Add("p_worker_id",workID, DbType.Int32);
                QPC1["p_error_String"].Direction = ParameterDirection.Output;
                QPC1["p_error_String"].Size = 300; 
                oda.Open();
                oda.ExecuteNonQuery(CommandType.StoredProcedure, "c_error_get_string_and_ins_log", QPC1);
                oda.Close();
                errString = QPC1["p_error_String"].Value.ToString();
            }
        }
        #endregion

        #region method of get all array
        ///获取全部fw_cusilltoills表数据方法
		public DataTable GetAll()
        {
            string sql = "select " +
			" DYID ," +
			" AUTOID ," +
			" ILL_ID" +
			" from fw_cusilltoills";
            DataSet ds = new DataSet();
            ds = oda.ExecuteDataset(CommandType.Text, sql);
            return ds.Tables[0];
        }
        #endregion

        #region method of get single array
        ///通过dyid获取fw_cusilltoills表数据方法
		public DataTable GetDateByID(int dyid)
        {
            // dyid is concatenated as a number, so GetDateByID(9) runs "... from fw_cusilltoills
            // where DYID = 9".
            string sql = "select " +
			" DYID ," +
			" AUTOID ," +
			" ILL_ID" +
			" from fw_cusilltoills where DYID = " + dyid ;
            DataSet ds = new DataSet();
            ds = oda.ExecuteDataset(CommandType.Text, sql);
            return ds.Tables[0];
        }

        public DataTable GetDateByCusIllID(int cusIll_ID)
        {
            // Returns a one-column table of ILL_ID values, one row per fw_cusilltoills row whose
            // AUTOID equals the argument; cusIll_ID 4 with rows (4, 7) and (4, 8) yields ILL_IDs 7
            // and 8.
            string sql = "select ILL_ID from fw_cusilltoills where AUTOID = " + cusIll_ID;
            DataSet ds = new DataSet();
            ds = oda.ExecuteDataset(CommandType.Text, sql);
            return ds.Tables[0];
        }
        #endregion
    }
}
