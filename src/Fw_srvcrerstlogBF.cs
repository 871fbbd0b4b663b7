/*
 * Writes and reads log rows in FW_SRVCRERSTLOG. Each row pairs a result table name with a row id
 * in that table and adds ISEMPLOYEE, ACSCODE, ACSNAME and ACSIP values. Insert, UpDate and Delete
 * bind bean fields to the ins_, upd_ and del_fw_srvcrerstlog procedures with an output p_flag.
 * Each opens the shared connection, runs the procedure, reads the flag and closes; a flag other
 * than "0" is passed to ErrorBF.GetErrStrByCode to fill errString. GetAll and GetDateByID select
 * from the table and return the first table of the DataSet.
 */
using System;
using System.Linq;
using Websharp.Data;
using System.Data;



namespace CheckUpBF
{
	/// <summary>
	///  FW_SRVCRERSTLOG BF		
	/// </summary>
	public class Fw_srvcrerstlogBF
	{
		/// <summary>
		/// Shared by all methods; only the write methods open and close it explicitly.
		/// </summary>
		private Websharp.Data.OracleDataAccess oda;
		
		public Fw_srvcrerstlogBF()
		{
			oda = new Websharp.Data.OracleDataAccess();
		}
			/// <summary>
		///  FW_SRVCRERSTLOG添加
		/// </summary>
		/// <param name="bean">CheckUpBE.Fw_srvcrerstlogBE对象</param>
		public void Insert(CheckUpBE.Fw_srvcrerstlogBE bean, ref string errString, int workID)
        {
            // Seeds the output parameter; only "0" after the call counts as success.
            string flag = "0";
			QueryParameterCollection parm = new Websharp.Data.QueryParameterCollection();
				// RSTTABLENAME and RSTTABLEID together point at one row in another table, so they
				// belong together. CRERSTTIME is read by the queries but not passed by any method
				// here.
				parm.Add("p_rsttablename", bean.Rsttablename, System.Data.DbType.String);	
				parm.Add("p_rsttableid", bean.Rsttableid, System.Data.DbType.Int32);	
				// Isemployee is sent as an Int32, not a boolean.
				parm.Add("p_isemployee", bean.Isemployee, System.Data.DbType.Int32);	
				parm.Add("p_acscode", bean.Acscode, System.Data.DbType.String);
				parm.Add("p_acsname", bean.Acsname, System.Data.DbType.String);
				parm.Add("p_acsip", bean.Acsip, System.Data.DbType.String);
				
				parm.Add("p_flag", flag, System.Data.DbType.String);
                parm["p_flag"].Direction = ParameterDirection.Output;
                // Room for up to 100 characters of returned code in the output string parameter.
                parm["p_flag"].Size = 100;
                 oda.Open();
                int rt = oda.ExecuteNonQuery(CommandType.StoredProcedure, "ins_fw_srvcrerstlog", parm);
                // Read after the call, when the procedure has filled it.
                flag = parm["p_flag"].Value.ToString();
                oda.Close();
                // errString is changed only on this branch; on success the caller's string stays
                // as passed.
                if (flag != "0")
                {
                    ErrorBF obj = new ErrorBF();
                    obj.GetErrStrByCode(flag.ToString(), ref errString, workID);
                }
			}
		
			/// <summary>
		///  FW_SRVCRERSTLOG修改
		/// </summary>
		/// <param name="bean">CheckUpBE.Fw_srvcrerstlogBE对象</param>
		public void UpDate(CheckUpBE.Fw_srvcrerstlogBE bean, ref string errString, int workID)
        {
            string flag = "0";
			QueryParameterCollection parm = new Websharp.Data.QueryParameterCollection();
				// The log id picks the row; every other field sent is overwritten with the bean's
				// values.
				parm.Add("p_srvcrerstlog_id", bean.Srvcrerstlog_id, System.Data.DbType.Int32);	
				parm.Add("p_rsttablename", bean.Rsttablename, System.Data.DbType.String);	
				parm.Add("p_rsttableid", bean.Rsttableid, System.Data.DbType.Int32);	
				parm.Add("p_isemployee", bean.Isemployee, System.Data.DbType.Int32);	
				parm.Add("p_acscode", bean.Acscode, System.Data.DbType.String);
				parm.Add("p_acsname", bean.Acsname, System.Data.DbType.String);
				parm.Add("p_acsip", bean.Acsip, System.Data.DbType.String);
				
				parm.Add("p_flag", flag, System.Data.DbType.String);
                parm["p_flag"].Direction = ParameterDirection.Output;
                parm["p_flag"].Size = 100;
                 oda.Open();
                int rt = oda.ExecuteNonQuery(CommandType.StoredProcedure, "upd_fw_srvcrerstlog", parm);
                flag = parm["p_flag"].Value.ToString();
                oda.Close();
                if (flag != "0")
                {
                    ErrorBF obj = new ErrorBF();
                    obj.GetErrStrByCode(flag.ToString(), ref errString, workID);
                }
			}
		
			/// <summary>
		///  FW_SRVCRERSTLOG删除
		/// </summary>
		/// <param name="bean">CheckUpBE.Fw_srvcrerstlogBE对象</param>
		public void Delete(CheckUpBE.Fw_srvcrerstlogBE bean, ref string errString, int workID)
        {
            string flag = "0";
			QueryParameterCollection parm = new Websharp.Data.QueryParameterCollection();
			// Only the log id is used to delete; the other bean fields are ignored.
			parm.Add("p_srvcrerstlog_id", bean.Srvcrerstlog_id, System.Data.DbType.Int32);
				
				parm.Add("p_flag", flag, System.Data.DbType.String);
                parm["p_flag"].Direction = ParameterDirection.Output;
                parm["p_flag"].Size = 100;
                 oda.Open();
                 int rt = oda.ExecuteNonQuery(CommandType.StoredProcedure, "del_fw_srvcrerstlog", parm);
                 flag = parm["p_flag"].Value.ToString();
                 oda.Close();
                 if (flag != "0")
                 {
                     ErrorBF obj = new ErrorBF();
                     obj.GetErrStrByCode(flag.ToString(), ref errString, workID);
                 }
			}
		
			/// <summary>
		///  FW_SRVCRERSTLOG列表
		/// </summary>
		public System.Data.DataTable GetAll()
		{
			// Reads the table directly with no ORDER BY, so rows are not sorted by CRERSTTIME.
			string strSql="select  SRVCRERSTLOG_ID , RSTTABLENAME , RSTTABLEID , ISEMPLOYEE , ACSCODE , ACSNAME , CRERSTTIME , ACSIP from fw_srvcrerstlog";	
			System.Data.DataSet ds = new DataSet();
			ds = oda.ExecuteDataset(CommandType.Text,strSql);
			return ds.Tables[0];
		}
		
	
		/// <summary>
		///  FW_SRVCRERSTLOG按ID查询
		/// </summary>
		public System.Data.DataTable GetDateByID(int srvcrerstlog_id)
		{
			// The id is concatenated into the SQL. For example, srvcrerstlog_id 9 gives "... where
			// SRVCRERSTLOG_ID = 9".
			string strSql="select  SRVCRERSTLOG_ID , RSTTABLENAME , RSTTABLEID , ISEMPLOYEE , ACSCODE , ACSNAME , CRERSTTIME , ACSIP from fw_srvcrerstlog where SRVCRERSTLOG_ID = " + srvcrerstlog_id + "";	
			System.Data.DataSet ds = new DataSet();
			ds = oda.ExecuteDataset(CommandType.Text,strSql);
			return ds.Tables[0];

		}
		

	}
	//END
}
