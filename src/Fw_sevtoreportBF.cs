/*
 * Maps links between a report id and a body id to Oracle. Writes go through the stored procedures
 * ins_, upd_ and del_fw_sevtoreport; reads query the view VFW_SevToReport, which returns body,
 * report and REPCRETYPE names next to the ids. Each write builds a parameter collection from the
 * bean and appends an output p_flag. It then opens the shared connection, runs the procedure,
 * reads the flag and closes. A flag other than "0" is passed to ErrorBF.GetErrStrByCode with
 * errString and workID. Reads return the first table of the DataSet that ExecuteDataset produces.
 */
using System;
using System.Linq;
using Websharp.Data;
using System.Data;


namespace CheckUpBF
{	
	/// <summary>
	///  FW_SEVTOREPORT BF		
	/// </summary>
	public class Fw_sevtoreportBF
	{
		/// <summary>
		/// One OracleDataAccess per instance, shared by every method. The write methods open and
		/// close it around each procedure call; the read methods call ExecuteDataset without
		/// opening it here.
		/// </summary>
		private Websharp.Data.OracleDataAccess oda;
		
		public Fw_sevtoreportBF()
		{
			oda = new Websharp.Data.OracleDataAccess();
		}
			/// <summary>
		///  FW_SEVTOREPORT添加
		/// </summary>
		/// <param name="bean">CheckUpBE.Fw_sevtoreportBE对象</param>
		public void Insert(CheckUpBE.Fw_sevtoreportBE bean, ref string errString, int workID)
        {
            // The "0" only seeds the output parameter. After the call, "0" is the only value
            // treated as success.
            string flag = "0";
			QueryParameterCollection parm = new Websharp.Data.QueryParameterCollection();
				// No SRVTOREPORT_ID is sent on insert, only the two ids being linked.
				parm.Add("p_report_id", bean.Report_id, System.Data.DbType.Int32);	
				parm.Add("p_body_id", bean.Body_id, System.Data.DbType.Int32);	
				
				parm.Add("p_flag", flag, System.Data.DbType.String);
                parm["p_flag"].Direction = ParameterDirection.Output;
                // An output string parameter needs a size to hold the value the procedure returns;
                // here it is capped at 100 characters.
                parm["p_flag"].Size = 100;
                 oda.Open();
                int rt = oda.ExecuteNonQuery(CommandType.StoredProcedure, "ins_fw_sevtoreport", parm);
                // The output value is only available after ExecuteNonQuery has run, so the flag is
                // read here and not before.
                flag = parm["p_flag"].Value.ToString();
                oda.Close();
                // errString is passed by ref and handed on only on this branch, so on success the
                // caller's string is left as it was.
                if (flag != "0")
                {
                    ErrorBF obj = new ErrorBF();
                    obj.GetErrStrByCode(flag.ToString(), ref errString, workID);
                }
			}
		
			/// <summary>
		///  FW_SEVTOREPORT修改
		/// </summary>
		/// <param name="bean">CheckUpBE.Fw_sevtoreportBE对象</param>
		public void UpDate(CheckUpBE.Fw_sevtoreportBE bean, ref string errString, int workID)
        {
            string flag = "0";
			QueryParameterCollection parm = new Websharp.Data.QueryParameterCollection();
				// Update picks the row by p_srvtoreport_id and sends both link ids in full. The
				// flag handling is the same as in Insert.
				parm.Add("p_srvtoreport_id", bean.Srvtoreport_id, System.Data.DbType.Int32);	
				parm.Add("p_report_id", bean.Report_id, System.Data.DbType.Int32);	
				parm.Add("p_body_id", bean.Body_id, System.Data.DbType.Int32);	
				
				parm.Add("p_flag", flag, System.Data.DbType.String);
                parm["p_flag"].Direction = ParameterDirection.Output;
                parm["p_flag"].Size = 100;
                 oda.Open();
                int rt = oda.ExecuteNonQuery(CommandType.StoredProcedure, "upd_fw_sevtoreport", parm);
                flag = parm["p_flag"].Value.ToString();
                oda.Close();
                if (flag != "0")
                {
                    ErrorBF obj = new ErrorBF();
                    obj.GetErrStrByCode(flag.ToString(), ref errString, workID);
                }
			}
		
			/// <summary>
		///  FW_SEVTOREPORT删除
		/// </summary>
		/// <param name="bean">CheckUpBE.Fw_sevtoreportBE对象</param>
		public void Delete(CheckUpBE.Fw_sevtoreportBE bean, ref string errString, int workID)
        {
            string flag = "0";
			QueryParameterCollection parm = new Websharp.Data.QueryParameterCollection();
			// Delete uses only the key from the bean; the other bean fields are ignored.
			parm.Add("p_srvtoreport_id", bean.Srvtoreport_id, System.Data.DbType.Int32);
				
				parm.Add("p_flag", flag, System.Data.DbType.String);
                parm["p_flag"].Direction = ParameterDirection.Output;
                parm["p_flag"].Size = 100;
                 oda.Open();
                 int rt = oda.ExecuteNonQuery(CommandType.StoredProcedure, "del_fw_sevtoreport", parm);
                 flag = parm["p_flag"].Value.ToString();
                 oda.Close();
                 if (flag != "0")
                 {
                     ErrorBF obj = new ErrorBF();
                     obj.GetErrStrByCode(flag.ToString(), ref errString, workID);
                 }
			}
		
			/// <summary>
		///  FW_SEVTOREPORT列表
		/// </summary>
		public System.Data.DataTable GetAll()
		{
			// The view supplies each link together with its display names, so callers get names
			// and ids from one query.
			string strSql=" select SRVTOREPORT_ID,BODY_ID,BODY_NAME,REPORT_ID,REPORT_NAME,REPCRETYPE_ID,REPCRETYPE_NAME from VFW_SevToReport ";	
			System.Data.DataSet ds = new DataSet();
			ds = oda.ExecuteDataset(CommandType.Text,strSql);
			return ds.Tables[0];
		}
		
	
		/// <summary>
		///  FW_SEVTOREPORT按ID查询
		/// </summary>
		public System.Data.DataTable GetDateByID(int srvtoreport_id)
		{
			// The int is appended as text. For example, srvtoreport_id 42 gives "... where
			// SRVTOREPORT_ID = 42"; the trailing "" adds nothing.
			string strSql=" select SRVTOREPORT_ID,BODY_ID,BODY_NAME,REPORT_ID,REPORT_NAME,REPCRETYPE_ID,REPCRETYPE_NAME from VFW_SevToReport where SRVTOREPORT_ID = "+srvtoreport_id+"";	
			System.Data.DataSet ds = new DataSet();
			ds = oda.ExecuteDataset(CommandType.Text,strSql);
			return ds.Tables[0];


		}

        /// <summary>
        ///  FW_SEVTOREPORT按ReportID查询报告类型
        /// </summary>
        public System.Data.DataTable GetDateByReport_Id(int report_id)
        {
            // Same query filtered on REPORT_ID instead of the key, so one report id may return
            // several rows, one per linked body.
            string strSql = " select SRVTOREPORT_ID,BODY_ID,BODY_NAME,REPORT_ID,REPORT_NAME,REPCRETYPE_ID,REPCRETYPE_NAME from VFW_SevToReport where REPORT_ID = " + report_id + "";
            System.Data.DataSet ds = new DataSet();
            ds = oda.ExecuteDataset(CommandType.Text, strSql);
            return ds.Tables[0];


        }
		

	}
	//END
}
