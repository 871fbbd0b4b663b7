/*
 * Maintains the FW_SRVBODYMODNODETYPE rows, each a name with an id and a PLACE value, in Oracle.
 * Insert, UpDate and Delete bind bean fields to the ins_, upd_ and del_fw_srvbodymodnodetype
 * procedures with an output p_flag. Each opens the shared connection, runs the procedure, reads
 * the flag and closes. A flag other than "0" goes to ErrorBF.GetErrStrByCode to fill errString.
 * GetAll and GetDateByID select straight from the table and return the first table of the DataSet.
 */
using System;
using System.Linq;
using Websharp.Data;
using System.Data;



namespace CheckUpBF
{
	/// <summary>
	///  FW_SRVBODYMODNODETYPE BF		
	/// </summary>
	public class Fw_srvbodymodnodetypeBF
	{
		/// <summary>
		/// Shared by all methods; only the write methods open and close it explicitly.
		/// </summary>
		private Websharp.Data.OracleDataAccess oda;
		
		public Fw_srvbodymodnodetypeBF()
		{
			oda = new Websharp.Data.OracleDataAccess();
		}
			/// <summary>
		///  FW_SRVBODYMODNODETYPE添加
		/// </summary>
		/// <param name="bean">CheckUpBE.Fw_srvbodymodnodetypeBE对象</param>
		public  void Insert(CheckUpBE.Fw_srvbodymodnodetypeBE bean, ref string errString, int workID)
        {
            // Seeds the output parameter; after the call only "0" counts as success.
            string flag = "0";
			QueryParameterCollection parm = new Websharp.Data.QueryParameterCollection();
				// Insert sends only the name. In this class PLACE is passed only by UpDate, so
				// setting a row's PLACE here takes an UpDate after the insert.
				parm.Add("p_srvbodymodnodetype_name", bean.Srvbodymodnodetype_name, System.Data.DbType.String);
				
				parm.Add("p_flag", flag, System.Data.DbType.String);
                parm["p_flag"].Direction = ParameterDirection.Output;
                // Gives the output string parameter room for up to 100 characters of returned
                // code.
                parm["p_flag"].Size = 100;
                 oda.Open();
                int rt = oda.ExecuteNonQuery(CommandType.StoredProcedure, "ins_fw_srvbodymodnodetype", parm);
                // Read after the call, when the procedure has filled the output value.
                flag = parm["p_flag"].Value.ToString();
                oda.Close();
                // On success errString is not touched, so callers should clear it before the call
                // if they test it afterwards.
                if (flag != "0")
                {
                    ErrorBF obj = new ErrorBF();
                    obj.GetErrStrByCode(flag.ToString(), ref errString, workID);
                }
			}
		
			/// <summary>
		///  FW_SRVBODYMODNODETYPE修改
		/// </summary>
		/// <param name="bean">CheckUpBE.Fw_srvbodymodnodetypeBE对象</param>
		public void UpDate(CheckUpBE.Fw_srvbodymodnodetypeBE bean, ref string errString, int workID)
        {
            string flag = "0";
			QueryParameterCollection parm = new Websharp.Data.QueryParameterCollection();
				// The id selects the row to change. Name and PLACE are both overwritten, so the
				// bean must carry the current values of any field not meant to change.
				parm.Add("p_srvbodymodnodetype_id", bean.Srvbodymodnodetype_id, System.Data.DbType.Int32);	
				parm.Add("p_srvbodymodnodetype_name", bean.Srvbodymodnodetype_name, System.Data.DbType.String);
				parm.Add("p_place", bean.Place, System.Data.DbType.Int32);
				
				parm.Add("p_flag", flag, System.Data.DbType.String);
                parm["p_flag"].Direction = ParameterDirection.Output;
                parm["p_flag"].Size = 100;
                 oda.Open();
                int rt = oda.ExecuteNonQuery(CommandType.StoredProcedure, "upd_fw_srvbodymodnodetype", parm);
                flag = parm["p_flag"].Value.ToString();
                oda.Close();
                if (flag != "0")
                {
                    ErrorBF obj = new ErrorBF();
                    obj.GetErrStrByCode(flag.ToString(), ref errString, workID);
                }
			}
		
			/// <summary>
		///  FW_SRVBODYMODNODETYPE删除
		/// </summary>
		/// <param name="bean">CheckUpBE.Fw_srvbodymodnodetypeBE对象</param>
		public void Delete(CheckUpBE.Fw_srvbodymodnodetypeBE bean, ref string errString, int workID)
        {
            string flag = "0";
			QueryParameterCollection parm = new Websharp.Data.QueryParameterCollection();
			// Only the key is needed to delete; the name and PLACE in the bean are ignored.
			parm.Add("p_srvbodymodnodetype_id", bean.Srvbodymodnodetype_id, System.Data.DbType.Int32);
				
				parm.Add("p_flag", flag, System.Data.DbType.String);
                parm["p_flag"].Direction = ParameterDirection.Output;
                parm["p_flag"].Size = 100;
                 oda.Open();
                 int rt = oda.ExecuteNonQuery(CommandType.StoredProcedure, "del_fw_srvbodymodnodetype", parm);
                 flag = parm["p_flag"].Value.ToString();
                 oda.Close();
                 if (flag != "0")
                 {
                     ErrorBF obj = new ErrorBF();
                     obj.GetErrStrByCode(flag.ToString(), ref errString, workID);
                 }
			}
		
			/// <summary>
		///  FW_SRVBODYMODNODETYPE列表
		/// </summary>
		public System.Data.DataTable GetAll()
		{
			// Reads the table itself, not a view, so only the three stored columns come back.
			// There is no ORDER BY, so rows are not returned sorted by PLACE.
			string strSql="select  SRVBODYMODNODETYPE_ID , SRVBODYMODNODETYPE_NAME , PLACE from fw_srvbodymodnodetype";	
			System.Data.DataSet ds = new DataSet();
			ds = oda.ExecuteDataset(CommandType.Text,strSql);
			return ds.Tables[0];
		}
		
	
		/// <summary>
		///  FW_SRVBODYMODNODETYPE按ID查询
		/// </summary>
		public System.Data.DataTable GetDateByID(int srvbodymodnodetype_id)
		{
			// The id is concatenated into the SQL. For example, srvbodymodnodetype_id 7 gives "...
			// where SRVBODYMODNODETYPE_ID = 7".
			string strSql="select  SRVBODYMODNODETYPE_ID , SRVBODYMODNODETYPE_NAME , PLACE from fw_srvbodymodnodetype where SRVBODYMODNODETYPE_ID = " + srvbodymodnodetype_id + "";	
			System.Data.DataSet ds = new DataSet();
			ds = oda.ExecuteDataset(CommandType.Text,strSql);
			return ds.Tables[0];

		}
		

	}
	//END
}
