/*
 * Maintains tj_zyb_whystype records: insert, update and delete go through stored procedures, and
 * three queries return DataTables from the table or the view v_tj_zyb_whystype. Every write passes
 * a p_flag output seeded with "0". After the call, a non-zero status is sent with workID to
 * c_error_get_string_and_ins_log, and the text it returns replaces the caller's errString. The
 * OracleDataAccess made in the constructor is shared by all calls on the instance, and each write
 * opens and closes it around its own procedure calls. GetAllTypeName supplies an ordered
 * id-and-name list from the view.
 */
using System;
using System.Data;
using Websharp.Data;
using CheckUpBE;

namespace CheckUpBF
{
    public class Tj_zyb_whystypeBF
    {

		/// <summary>
		/// Created once per instance and not opened here, so each write opens it itself before
		/// executing.
		/// </summary>
		private OracleDataAccess oda;



		public Tj_zyb_whystypeBF()
		{
			oda = new OracleDataAccess();
		}


		/// <summary>
		/// 新增方法
		/// </summary>
		/// <param name="bean"></param>
        public void Insert(CheckUpBE.Tj_zyb_whystypeBE bean, ref string errString, int workID)
		{
			string flag="0";
			QueryParameterCollection oqpc=new QueryParameterCollection();
            // No id is sent for a new row; the procedure receives the name, Pym, Key, Place, Memo,
            // Is_show and Father.
            oqpc.Add("p_whystype_name", bean.Whystype_name, DbType.String);
            oqpc.Add("p_pym", bean.Pym, DbType.String);
            oqpc.Add("p_key", bean.Key, DbType.String);
            oqpc.Add("p_place", bean.Place, DbType.Int32);
            oqpc.Add("p_memo", bean.Memo, DbType.String);
            oqpc.Add("p_is_show", bean.Is_show, DbType.Int32);
            oqpc.Add("p_father", bean.Father, DbType.Int32);
            oqpc.Add("p_flag", flag, DbType.String);
            // p_flag needs the Output direction and a 100-character size before execution so the
            // status string can come back.
            oqpc["p_flag"].Direction=ParameterDirection.Output;
            oqpc["p_flag"].Size = 100;
			oda.Open();
            int count = oda.ExecuteNonQuery(CommandType.StoredProcedure, "ins_tj_zyb_whystype", oqpc);
			// The status is read while the connection is still open; "0" means the insert
			// succeeded and errString stays as passed.
			flag=oqpc[ "p_flag" ].Value.ToString();
			oda.Close();
            if (flag != "0")
            {
                // Message lookup for a non-zero status: the flag becomes p_error_code, workID
                // becomes p_worker_id, and p_error_String is an output of up to 300 characters.
                QueryParameterCollection oqpcError = new QueryParameterCollection();
                oqpcError.Add("p_error_code", flag, DbType.String);
                oqpcError.Add("p_error_String", errString, DbType.String);
                oqpcError.Add("p_worker_id", workID, DbType.Int32);
                oqpcError["p_error_String"].Direction = ParameterDirection.Output;
                oqpcError["p_error_String"].Size = 300;
                oda.Open();
                oda.ExecuteNonQuery(CommandType.StoredProcedure, "c_error_get_string_and_ins_log", oqpcError);
                oda.Close();
                // Overwrites the caller's errString with the text returned for this status.
                errString = oqpcError["p_error_String"].Value.ToString();
            }

		}
		
		/// <summary>
		/// 更新方法
		/// </summary>
		/// <param name="bean"></param>
        public void UpDate(CheckUpBE.Tj_zyb_whystypeBE bean, ref string errString, int workID)
		{
			string flag="0";
			QueryParameterCollection oqpc=new QueryParameterCollection();
            // The id selects the row to change; the remaining fields match Insert one for one.
            oqpc.Add("p_tj_zyb_whystype_id", bean.Tj_zyb_whystype_id, DbType.Int32);
            oqpc.Add("p_whystype_name", bean.Whystype_name, DbType.String);
            oqpc.Add("p_pym", bean.Pym, DbType.String);
            oqpc.Add("p_key", bean.Key, DbType.String);
            oqpc.Add("p_place", bean.Place, DbType.Int32);
            oqpc.Add("p_memo", bean.Memo, DbType.String);
            oqpc.Add("p_is_show", bean.Is_show, DbType.Int32);
            oqpc.Add("p_father", bean.Father, DbType.Int32);
            oqpc.Add("p_flag", flag, DbType.String);
            oqpc["p_flag"].Direction=ParameterDirection.Output;
            oqpc["p_flag"].Size = 100;
			oda.Open();
            int count = oda.ExecuteNonQuery(CommandType.StoredProcedure, "upd_tj_zyb_whystype", oqpc);
			// As in Insert, any status other than "0" leads to the message lookup below.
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
		/// 删除方法
		/// </summary>
		/// <param name="bean"></param>
        public void Delete(CheckUpBE.Tj_zyb_whystypeBE bean, ref string errString, int workID)
		{
			string flag="0";
			QueryParameterCollection oqpc=new QueryParameterCollection();
            // Deletion sends only the bean's id; every other bean field is ignored here.
            oqpc.Add("p_tj_zyb_whystype_id", bean.Tj_zyb_whystype_id, DbType.Int32);
            oqpc.Add("p_flag", flag, DbType.String);
            oqpc["p_flag"].Direction=ParameterDirection.Output;
            oqpc["p_flag"].Size = 100;
			oda.Open();
            int count = oda.ExecuteNonQuery(CommandType.StoredProcedure, "del_tj_zyb_whystype", oqpc);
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
                // On a non-zero status, the caller sees the message here, since Delete returns
                // nothing.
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
            // All columns of the view, unfiltered and in no stated order.
            strSQL = "select  * from v_tj_zyb_whystype";
			DataSet ds = new DataSet();
			ds = oda.ExecuteDataset (System.Data.CommandType.Text, strSQL);
            return ds.Tables[0];
        }
        public System.Data.DataTable GetAllTypeName()
        {
            string strSQL;
            // Returns only the view columns 序号 and 类型名称, sorted by 排序位置, a column that is not
            // itself returned.
            strSQL = "select 序号,类型名称  from v_tj_zyb_whystype order by 排序位置";
            DataSet ds = new DataSet();
            ds = oda.ExecuteDataset(System.Data.CommandType.Text, strSQL);
            return ds.Tables[0];
        }
        public System.Data.DataTable GetDateByID(int tj_zyb_whystype_id)
        {
            string strSQL;
            // Reads the table's eight columns for one id; the int is written straight into the
            // text, e.g. 4 gives "where TJ_ZYB_WHYSTYPE_ID = 4".
            strSQL = "select  TJ_ZYB_WHYSTYPE_ID , WHYSTYPE_NAME , PYM , KEY , PLACE , MEMO , IS_SHOW , FATHER from tj_zyb_whystype where TJ_ZYB_WHYSTYPE_ID = " + tj_zyb_whystype_id;              
            DataSet ds = new DataSet();
            ds = oda.ExecuteDataset(System.Data.CommandType.Text, strSQL);
            return ds.Tables[0];
        }
		
		
		
		
    }
}
