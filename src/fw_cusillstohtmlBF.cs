/*
 * Reads and writes rows of the fw_cusillstohtml table, whose columns are COMPARE_ID, AUTOID and
 * CRERSTHTML_ID. Insert, UpDate and Delete each bind bean fields to a stored procedure and read
 * back its p_flag output. When that flag is not "0", they pass it with workID to
 * c_error_get_string_and_ins_log and hand that procedure's text back through the ref errString.
 * The lookups and the AUTOID delete run plain SQL text instead, with no flag and no error logging.
 * Every method works through the one OracleDataAccess object made in the constructor.
 */
using System;
using System.Linq;
using Websharp.Data;
using System.Data;
using CheckUpBE;
namespace CheckUpBF
{
    public class Fw_cusillstohtmlBF
    {
        #region init OracleDataAccess
        /// <summary>
        /// Shared by all methods of the instance; the write methods open it just before each
        /// procedure call and close it right after, rather than holding it open between calls.
        /// </summary>
        OracleDataAccess oda;
        public Fw_cusillstohtmlBF()
        {
            oda = new OracleDataAccess();
        }
        #endregion

        #region method of add
        ///增加fw_cusillstohtml表数据方法
		public void Insert(Fw_cusillstohtmlBE bean, ref string errString, int workID)
        {
			// The value "0" only seeds the p_flag binding; after the call the variable holds what
			// the procedure wrote, and "0" is the one value the code treats as success.
			string flag = "0";
            QueryParameterCollection QPC = new QueryParameterCollection();
            QPC.Add("p_autoid", bean.Autoid, DbType.Int32);
			QPC.Add("p_crersthtml_id", bean.Crersthtml_id, DbType.Int32);
			QPC.Add("p_flag", flag, DbType.String);
            QPC["p_flag"].Direction = ParameterDirection.Output;
            // Size reserves room for the returned code, up to 100 characters.
            QPC["p_flag"].Size = 100;
            oda.Open();
            int num = oda.ExecuteNonQuery(CommandType.StoredProcedure, "ins_fw_cusillstohtml", QPC);
            // The output value is only set once the procedure has run, so this read has to follow
            // ExecuteNonQuery.
            flag = QPC["p_flag"].Value.ToString();
            oda.Close();
            // Any other flag is taken as an error code: "0" leaves errString exactly as the caller
            // passed it, while a code such as "3" replaces it with the message the logging
            // procedure returns.
            if (flag != "0")
            {
                QueryParameterCollection QPC1 = new QueryParameterCollection();
                QPC1.Add("p_error_code", flag, DbType.String);
                QPC1.Add("p_error_String", errString, DbType.String);
                QPC1.Add("p_worker_id",workID, DbType.Int32);
                // p_error_String goes in carrying the caller's errString but is marked Output, so
                // the procedure's message replaces it; Size 300 bounds that message.
                QPC1["p_error_String"].Direction = ParameterDirection.Output;
                QPC1["p_error_String"].Size = 300; 
                oda.Open();
                oda.ExecuteNonQuery(CommandType.StoredProcedure, "c_error_get_string_and_ins_log", QPC1);
                oda.Close();
                // The method returns void and throws nothing of its own on a failed flag, so
                // errString is the caller's only sign that the write was refused.
                errString = QPC1["p_error_String"].Value.ToString();
            }
        }
        #endregion

        #region method of updata
        ///修改fw_cusillstohtml表数据方法
		public void UpDate(Fw_cusillstohtmlBE bean, ref string errString, int workID)
        {
			string flag = "0";
            QueryParameterCollection QPC = new QueryParameterCollection();
            // Compare_id is bound here and in Delete but never in Insert.
            QPC.Add("p_compare_id", bean.Compare_id, DbType.Int32);
            QPC.Add("p_autoid", bean.Autoid, DbType.Int32);
			QPC.Add("p_crersthtml_id", bean.Crersthtml_id, DbType.Int32);
			QPC.Add("p_flag", flag, DbType.String);
            QPC["p_flag"].Direction = ParameterDirection.Output;
            QPC["p_flag"].Size = 100;
            oda.Open();
            int num = oda.ExecuteNonQuery(CommandType.StoredProcedure, "upd_fw_cusillstohtml", QPC);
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
        ///删除fw_cusillstohtml表数据方法
		public void Delete(Fw_cusillstohtmlBE bean, ref string errString, int workID)
        {
			string flag = "0";
            QueryParameterCollection QPC = new QueryParameterCollection();
            QPC.Add("p_compare_id", bean.Compare_id, DbType.Int32);
			QPC.Add("p_flag", flag, DbType.String);
            QPC["p_flag"].Direction = ParameterDirection.Output;
            QPC["p_flag"].Size = 100;
            oda.Open();
            int num = oda.ExecuteNonQuery(CommandType.StoredProcedure, "del_fw_cusillstohtml", QPC);
            flag = QPC["p_flag"].Value.ToString();
            oda.Close();
            if (flag != "0")
            {
                QueryParameterCollection QPC1 = new QueryParameterCollection();
                QPC1.Add("p_error_code", flag, DbType.String);
                QPC1.Add("p_error_String", errString, DbType.String);
                QPC1.Add("p_worker_id", workID, DbType.Int32);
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
        ///获取全部fw_cusillstohtml表数据方法
		public DataTable GetAll()
        {
            string sql = "select " +
			" COMPARE_ID ," +
			" AUTOID ," +
			" CRERSTHTML_ID" +
			" from fw_cusillstohtml";
            DataSet ds = new DataSet();
            ds = oda.ExecuteDataset(CommandType.Text, sql);
            return ds.Tables[0];
        }
        #endregion

        #region method of get single array
        ///通过compare_id获取fw_cusillstohtml表数据方法
		public DataTable GetDateByID(int compare_id)
        {
            // The int is appended as text, so GetDateByID(42) runs "... from fw_cusillstohtml
            // where COMPARE_ID = 42".
            string sql = "select " +
			" COMPARE_ID ," +
			" AUTOID ," +
			" CRERSTHTML_ID" +
			" from fw_cusillstohtml where COMPARE_ID = " + compare_id ;
            DataSet ds = new DataSet();
            ds = oda.ExecuteDataset(CommandType.Text, sql);
            return ds.Tables[0];
        }
        #endregion
		
		#region method of get single array by autoid
        ///通过autoid获取fw_cusillstohtml表数据方法
		public DataTable GetDateByIllsId(int cusill_id)
        {
            // This filters on AUTOID, the same column DeleteComPareReCordByCusIll_Id deletes by,
            // and returns every row carrying that AUTOID.
            string sql = "select " +
			" COMPARE_ID ," +
			" AUTOID ," +
			" CRERSTHTML_ID" +
			" from fw_cusillstohtml where AUTOID = " + cusill_id;
            DataSet ds = new DataSet();
            ds = oda.ExecuteDataset(CommandType.Text, sql);
            return ds.Tables[0];
        }
        #endregion

        #region method of delete by used cusIll_Id
        public void DeleteComPareReCordByCusIll_Id(int cusIll_Id)
        {
            // Unlike Delete, this removes every row with the given AUTOID in one SQL statement,
            // with no p_flag, no errString and no error log; cusIll_Id 5 gives "delete from
            // fw_cusillstohtml where AUTOID= 5".
            string sql = " delete from fw_cusillstohtml where AUTOID= " + cusIll_Id+"  ";
            oda.Open();
            int num = oda.ExecuteNonQuery(sql);
            oda.Close();
        }
        #endregion
    }
}
