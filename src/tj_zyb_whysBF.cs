/*
 * Stores and updates tj_zyb_whys records by sending every field of a Tj_zyb_whysBE bean to Oracle
 * stored procedures, and reads them back as DataTables. Each write sets up an output status
 * parameter p_flag seeded with "0" and runs its procedure. If the returned status differs from
 * "0", it calls c_error_get_string_and_ins_log with that status and workID to obtain a message for
 * the caller's errString. GetAll reads the view v_tj_zyb_whys while GetDateByID reads the table
 * itself. The single OracleDataAccess created in the constructor is reused by every call.
 */
using System;
using System.Data;
using Websharp.Data;
using CheckUpBE;


namespace CheckUpBF
{
    public class Tj_zyb_whysBF
    {

		/// <summary>
		/// Connection wrapper owned by this instance; each write opens it just before its procedure
		/// and closes it once the status is read.
		/// </summary>
		private OracleDataAccess oda;


		public Tj_zyb_whysBF()
		{
			oda = new OracleDataAccess();
		}
		

		/// <summary>
		/// 新增方法
		/// </summary>
		/// <param name="bean"></param>
        public void Insert(CheckUpBE.Tj_zyb_whysBE bean, ref string errString, int workID)
		{
			string flag="0";
        	QueryParameterCollection oqpc = new QueryParameterCollection();
            // Parameter names must match those expected by ins_tj_zyb_whys; the creation and
            // modification times are taken from the bean as given.
            oqpc.Add("p_whys_no", bean.Whys_no, DbType.String);
            oqpc.Add("p_whys_name", bean.Whys_name, DbType.String);
            oqpc.Add("p_whys_type_id", bean.Whys_type_id, DbType.Int32);
            oqpc.Add("p_create_by", bean.Create_by, DbType.Int32);
            oqpc.Add("p_modify_by", bean.Modify_by, DbType.Int32);
            oqpc.Add("p_use_state_id", bean.Use_state_id, DbType.Int32);
            oqpc.Add("p_pym", bean.Pym, DbType.String);
            oqpc.Add("p_key", bean.Key, DbType.String);
            oqpc.Add("p_place", bean.Place, DbType.Int32);
            oqpc.Add("p_memo", bean.Memo, DbType.String);
            oqpc.Add("p_create_time", bean.Create_time, DbType.DateTime);
            oqpc.Add("p_modify_time", bean.Modify_time, DbType.DateTime);
            oqpc.Add("p_is_show", bean.Is_show, DbType.Int32);
            oqpc.Add("p_is_defalt_show", bean.Is_defalt_show, DbType.Int32);
            oqpc.Add("p_flag", flag, DbType.String);
            // Only after p_flag is marked Output with a 100-character size can the procedure's
            // status be read back from the collection.
            oqpc["p_flag"].Direction=ParameterDirection.Output;
            oqpc["p_flag"].Size = 100;
			oda.Open();
            int count = oda.ExecuteNonQuery(CommandType.StoredProcedure, "ins_tj_zyb_whys", oqpc);
			// Read the status before Close; a value of "0" skips the error branch and leaves
			// errString untouched.
			flag=oqpc[ "p_flag" ].Value.ToString();
			oda.Close();
            if (flag != "0")
            {
                // Second round trip for a non-zero status: the code and worker id go in, and
                // p_error_String comes out with up to 300 characters.
                QueryParameterCollection oqpcError = new QueryParameterCollection();
                oqpcError.Add("p_error_code", flag, DbType.String);
                oqpcError.Add("p_error_String",errString, DbType.String);
                oqpcError.Add("p_worker_id", workID, DbType.Int32);
                oqpcError["p_error_String"].Direction = ParameterDirection.Output;
                oqpcError["p_error_String"].Size = 300;
                oda.Open();
                oda.ExecuteNonQuery(CommandType.StoredProcedure, "c_error_get_string_and_ins_log", oqpcError);
                oda.Close();
                // Replaces the caller's errString; because the method returns nothing, this is the
                // only signal that the write reported a non-zero status.
                errString = oqpcError["p_error_String"].Value.ToString();
            }

		}
		
		/// <summary>
		/// 更新方法
		/// </summary>
		/// <param name="bean"></param>
        public void UpDate(CheckUpBE.Tj_zyb_whysBE bean, ref string errString, int workID)
		{
			string flag="0";
			QueryParameterCollection oqpc=new QueryParameterCollection();
            // Same fields as Insert, with Tj_zyb_whys_id added first to pick the row for
            // upd_tj_zyb_whys.
            oqpc.Add("p_tj_zyb_whys_id", bean.Tj_zyb_whys_id, DbType.Int32);
            oqpc.Add("p_whys_no", bean.Whys_no, DbType.String);
            oqpc.Add("p_whys_name", bean.Whys_name, DbType.String);
            oqpc.Add("p_whys_type_id", bean.Whys_type_id, DbType.Int32);
            oqpc.Add("p_create_by", bean.Create_by, DbType.Int32);
            oqpc.Add("p_modify_by", bean.Modify_by, DbType.Int32);
            oqpc.Add("p_use_state_id", bean.Use_state_id, DbType.Int32);
            oqpc.Add("p_pym", bean.Pym, DbType.String);
            oqpc.Add("p_key", bean.Key, DbType.String);
            oqpc.Add("p_place", bean.Place, DbType.Int32);
            oqpc.Add("p_memo", bean.Memo, DbType.String);
            oqpc.Add("p_create_time", bean.Create_time, DbType.DateTime);
            oqpc.Add("p_modify_time", bean.Modify_time, DbType.DateTime);
            oqpc.Add("p_is_show", bean.Is_show, DbType.Int32);
            oqpc.Add("p_is_defalt_show", bean.Is_defalt_show, DbType.Int32);
            oqpc.Add("p_flag", flag, DbType.String);
            oqpc["p_flag"].Direction=ParameterDirection.Output;
            oqpc["p_flag"].Size = 100;
			oda.Open();
            int count = oda.ExecuteNonQuery(CommandType.StoredProcedure, "upd_tj_zyb_whys", oqpc);
			// The same status rule as Insert applies: only "0" avoids the message lookup.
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
            // Takes every column the view exposes, with no filter.
            strSQL = "select * from v_tj_zyb_whys";
			DataSet ds = new DataSet();
			ds = oda.ExecuteDataset (System.Data.CommandType.Text, strSQL);
            // The caller receives the first table of the DataSet the query produced.
            return ds.Tables[0];
        }
        public System.Data.DataTable GetDateByID(int tj_zyb_whys_id)
        {
            string strSQL;
            // Lists the table's fifteen columns by name and appends the int id to the text, e.g. 7
            // gives "where TJ_ZYB_WHYS_ID = 7".
            strSQL = "select  TJ_ZYB_WHYS_ID , WHYS_NO , WHYS_NAME , WHYS_TYPE_ID , CREATE_BY , MODIFY_BY , USE_STATE_ID , PYM , KEY , PLACE , MEMO , CREATE_TIME , MODIFY_TIME , IS_SHOW , IS_DEFALT_SHOW from tj_zyb_whys where TJ_ZYB_WHYS_ID = " + tj_zyb_whys_id;              
            DataSet ds = new DataSet();
            ds = oda.ExecuteDataset(System.Data.CommandType.Text, strSQL);
            return ds.Tables[0];
        }


       
		
    }
}
