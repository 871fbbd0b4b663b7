/*
 * Reads and writes tj_zyb_result rows in an Oracle database for the Tj_zyb_resultBE bean. Insert
 * and UpDate each pass the bean's fields to a stored procedure and read back a string status
 * through the output parameter p_flag. Any status other than "0" triggers a second procedure,
 * which is given that status and workID and returns a message that is written into the caller's
 * errString. The read methods build plain SELECT text and return the first table of the resulting
 * DataSet. One OracleDataAccess, made in the constructor, serves every call on the object, and the
 * writes open and close it around their procedures.
 */
using System;
using System.Data;
using Websharp.Data;
using CheckUpBE;


namespace CheckUpBF
{
    public class Tj_zyb_resultBF
    {

		/// <summary>
		/// Shared by all methods of this instance; each write opens it before its procedure call
		/// and closes it after reading the outputs.
		/// </summary>
		private OracleDataAccess oda;



		public Tj_zyb_resultBF()
		{
			oda = new OracleDataAccess();
		}
		
		
		/// <summary>
		/// 新增方法
		/// </summary>
		/// <param name="bean"></param>
        public void Insert(CheckUpBE.Tj_zyb_resultBE bean, ref string errString, int workID)
		{
			// Seeds the output parameter; after the call it holds the procedure's status, where
			// "0" means success and anything else is an error code.
			string flag="0";
			QueryParameterCollection oqpc=new QueryParameterCollection();
            oqpc.Add("p_reg_id", bean.Reg_id, DbType.Int32);
            oqpc.Add("p_check_date", bean.Check_date, DbType.DateTime);
            oqpc.Add("p_zyb_result_type", bean.Zyb_result_type, DbType.Int32);
            oqpc.Add("p_zyb_result_name", bean.Zyb_result_name, DbType.String);
            oqpc.Add("p_zyb_whys_id", bean.Whys_id, DbType.Int32);
            oqpc.Add("p_group_id", bean.Group_id, DbType.Int32);
            oqpc.Add("p_creat_by", bean.Creat_by, DbType.Int32);
            oqpc.Add("p_flag", flag, DbType.String);
            // Marking p_flag as Output with room for 100 characters lets the procedure write its
            // status back into this parameter.
            oqpc["p_flag"].Direction=ParameterDirection.Output;
            oqpc["p_flag"].Size = 100;
			oda.Open();
            int count = oda.ExecuteNonQuery(CommandType.StoredProcedure, "ins_tj_zyb_result", oqpc);
			// The status is read before Close; on "0" the error branch is skipped and errString is
			// left exactly as the caller passed it.
			flag=oqpc[ "p_flag" ].Value.ToString();
			oda.Close();
            if (flag != "0")
            {
                // A separate collection for the message lookup: the status becomes p_error_code,
                // workID becomes p_worker_id, and p_error_String is set up as an output of up to
                // 300 characters.
                QueryParameterCollection oqpcError = new QueryParameterCollection();
                oqpcError.Add("p_error_code", flag, DbType.String);
                oqpcError.Add("p_error_String", errString, DbType.String);
                oqpcError.Add("p_worker_id", workID, DbType.Int32);
                oqpcError["p_error_String"].Direction = ParameterDirection.Output;
                oqpcError["p_error_String"].Size = 300;
                oda.Open();
                oda.ExecuteNonQuery(CommandType.StoredProcedure, "c_error_get_string_and_ins_log", oqpcError);
                oda.Close();
                // Read after Close; the method returns nothing, so this rewritten errString is the
                // caller's only sign of a non-zero status.
                errString = oqpcError["p_error_String"].Value.ToString();
            }

        }


		
		/// <summary>
		/// 更新方法
		/// </summary>
		/// <param name="bean"></param>
        public void UpDate(CheckUpBE.Tj_zyb_resultBE bean, ref string errString, int workID)
		{
			string flag="0";
			QueryParameterCollection oqpc=new QueryParameterCollection();
            // Identifies the row to change; unlike Insert, no whys id parameter is sent to
            // upd_tj_zyb_result.
            oqpc.Add("p_zyb_result_id", bean.Zyb_result_id, DbType.Int32);
            oqpc.Add("p_reg_id", bean.Reg_id, DbType.Int32);
            oqpc.Add("p_check_date", bean.Check_date, DbType.DateTime);
            oqpc.Add("p_zyb_result_type", bean.Zyb_result_type, DbType.Int32);
            oqpc.Add("p_zyb_result_name", bean.Zyb_result_name, DbType.String);
            oqpc.Add("p_group_id", bean.Group_id, DbType.Int32);
            oqpc.Add("p_creat_by", bean.Creat_by, DbType.Int32);
            oqpc.Add("p_flag", flag, DbType.String);
            oqpc["p_flag"].Direction = ParameterDirection.Output;
            oqpc["p_flag"].Size = 100;
			oda.Open();
            int count = oda.ExecuteNonQuery(CommandType.StoredProcedure, "upd_tj_zyb_result", oqpc);
			flag=oqpc[ "p_flag" ].Value.ToString();
			oda.Close();
            if (flag != "0")
            {
                QueryParameterCollection oqpcError = new QueryParameterCollection();
                oqpcError.Add("p_error_code", flag, DbType.String);
                oqpcError.Add("p_error_String", errString, DbType.String);
                oqpcError.Add("p_worker_id", workID, DbType.Int32);
                oqpcError["p_error_String"].Direction = ParameterDirection.Output;
                oqpcError["p_error_String"].Size = 300;
                oda.Open();
                oda.ExecuteNonQuery(CommandType.StoredProcedure, "c_error_get_string_and_ins_log", oqpcError);
                oda.Close();
                errString = oqpcError["p_error_String"].Value.ToString();
            }

		}
		

		
		/// <summary>
		/// 取得所有信息
		/// </summary>
		/// <returns></returns>
		public System.Data.DataTable GetAll()
		{
			string strSQL;
            // Reads the table directly, naming its seven columns, with no filter or ordering.
            strSQL = "select  ZYB_RESULT_ID , REG_ID , CHECK_DATE , ZYB_RESULT_TYPE , ZYB_RESULT_NAME , GROUP_ID , CREAT_BY from tj_zyb_result";
			DataSet ds = new DataSet();
			ds = oda.ExecuteDataset (System.Data.CommandType.Text, strSQL);
            return ds.Tables[0];
        }
        public System.Data.DataTable GetDateByID(int zyb_result_id)
        {
            string strSQL;
            // The int id is appended straight into the SQL text, e.g. 15 gives "... where
            // ZYB_RESULT_ID = 15".
            strSQL = "select  ZYB_RESULT_ID , REG_ID , CHECK_DATE , ZYB_RESULT_TYPE , ZYB_RESULT_NAME , GROUP_ID , CREAT_BY from tj_zyb_result where ZYB_RESULT_ID = " + zyb_result_id;              
            DataSet ds = new DataSet();
            ds = oda.ExecuteDataset(System.Data.CommandType.Text, strSQL);
            return ds.Tables[0];
        }
        public System.Data.DataTable GetDateByReg_ID(int reg_id)
        {
            string strSQL;
            // Reads the view v_tj_zyb_result instead of the table, taking all of its columns,
            // filtered by reg_id written into the text.
            strSQL = "select  * from v_tj_zyb_result where reg_id = " + reg_id;
            DataSet ds = new DataSet();
            ds = oda.ExecuteDataset(System.Data.CommandType.Text, strSQL);
            return ds.Tables[0];
        }
		
		
    }
}
