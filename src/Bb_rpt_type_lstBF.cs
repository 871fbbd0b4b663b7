/*
 * Reads and writes rows of the bb_rpt_type_lst report-type table through one OracleDataAccess
 * object that each instance creates. The query methods run plain SQL text and return the first
 * table of the resulting DataSet. Insert, Update and Delete call stored procedures that hand back
 * a status code through the output parameter p_flag. When that code is not "0", a second
 * procedure, c_error_get_string_and_ins_log, receives the code and the worker id, and its output
 * fills errString by reference. ExecDefaultShow runs one direct update that clears the
 * default-show flag on the sibling rows under one FATHER value.
 */
using System;
using System.Data;
using Websharp.Data;
using CheckUpBE;

namespace CheckUpBF
{
	public class Bb_rpt_type_lstBF
	{
	   /// <summary>
	   /// Every method uses this one object. Insert, Update and Delete open and close it around
	   /// each stored procedure call.
	   /// </summary>
	   private OracleDataAccess oda;
         public Bb_rpt_type_lstBF()
            {
                oda = new OracleDataAccess();
            }
        #region GetAll
        /// <summary>
        /// 查询 bb_rpt_type_lst 记录集
        /// </summary>
        public DataTable GetAll()
        {
            // Returns every column of every row with no filter and no ORDER BY, so row order is
            // whatever the database yields.
            string sql = @"select  REPORT_TYPE_ID 
                               , CREATE_BY 
                               , MODIFY_BY 
                               , USE_STATE_ID 
                               , REPORT_TYPE_NAME 
                               , FATHER 
                               , MEMO 
                               , PLACE 
                               , PYM 
                               , KEY 
                               , CAN_DEL 
                               , IS_SHOW 
                               , IS_DEFALT_SHOW 
                               , CREATE_TIME 
                               , MODIFY_TIME from bb_rpt_type_lst";
            DataSet ds = new DataSet();
            // The empty DataSet made on the line above is replaced by the one ExecuteDataset
            // returns. Tables[0] is the result of the single select.
            ds = oda.ExecuteDataset(CommandType.Text, sql);
            return ds.Tables[0];
        }
        #endregion

        #region GetFatherTree
        /// <summary>
        /// 查询 bb_rpt_type_lst 记录集
        /// </summary>
        public DataTable GetFatherTree()
        {
            // Only the id, name and FATHER columns of every row, so rows can be related by their
            // FATHER values without loading the other columns.
            string sql = @"select  REPORT_TYPE_ID 
                               , REPORT_TYPE_NAME 
                               , FATHER  from bb_rpt_type_lst";
            DataSet ds = new DataSet();
            ds = oda.ExecuteDataset(CommandType.Text, sql);
            return ds.Tables[0];
        }
        #endregion

        #region GetExec
        /// <summary>
        /// 查询 bb_rpt_type_lst 记录
        /// </summary>
        public string GetExec()
        {
            // The connection is opened here and not closed afterwards, and ExecuteScalar yields
            // null when no row has id 11, which is returned as an empty string.
            oda.Open();
            // The filtered column and the selected column are the same, so a non-empty result can
            // only be the text of that fixed id.
            string sql = @"select  REPORT_TYPE_ID from bb_rpt_type_lst where REPORT_TYPE_ID=11";
            return Convert.ToString(oda.ExecuteScalar(sql));
        }
        #endregion

        #region GetAllByView
        /// <summary>
        /// 查询 View_bb_rpt_type_lst 记录集
        /// </summary>
        public DataTable GetAllByView()
        {
            // Same column list as GetAll but read from View_bb_rpt_type_lst, so any filtering or
            // joining comes from the view's definition, not from this query.
            string sql = @"select  REPORT_TYPE_ID 
                               , CREATE_BY 
                               , MODIFY_BY 
                               , USE_STATE_ID 
                               , REPORT_TYPE_NAME 
                               , FATHER 
                               , MEMO 
                               , PLACE 
                               , PYM 
                               , KEY 
                               , CAN_DEL 
                               , IS_SHOW 
                               , IS_DEFALT_SHOW 
                               , CREATE_TIME 
                               , MODIFY_TIME 
                          from View_bb_rpt_type_lst";
            DataSet ds = new DataSet();
            ds = oda.ExecuteDataset(CommandType.Text, sql);
            return ds.Tables[0];
        }
        #endregion

        #region Insert
		/// <summary>
		///Insert 表
		/// </summary>
		public void Insert(Bb_rpt_type_lstBE bean ,ref string errString,int workID)
		{
            // flag starts as "0" and is sent as the output parameter's initial value. After the
            // call it holds the procedure's code, and the check below treats only "0" as success.
            string flag = "0";
            QueryParameterCollection coll = new QueryParameterCollection();
            // REPORT_TYPE_ID, PLACE, MODIFY_BY and both timestamps are not passed to the insert
            // procedure; only these bean values are.
            coll.Add("p_CREATE_BY",bean.Create_by, DbType.Int32);
            coll.Add("p_USE_STATE_ID",bean.Use_state_id, DbType.Int32);
            coll.Add("p_REPORT_TYPE_NAME",bean.Report_type_name, DbType.String);
            coll.Add("p_FATHER",bean.Father, DbType.String);
            coll.Add("p_MEMO",bean.Memo, DbType.String);
            coll.Add("p_PYM",bean.Pym, DbType.String);
            coll.Add("p_KEY",bean.Key, DbType.String);
            coll.Add("p_CAN_DEL",bean.Can_del, DbType.Int32);
            coll.Add("p_IS_SHOW",bean.Is_show, DbType.Int32);
            coll.Add("p_IS_DEFALT_SHOW",bean.Is_defalt_show, DbType.Int32);
            coll.Add("p_flag", flag, System.Data.DbType.String);
            // An output string parameter needs a size, and 100 characters is the most that p_flag
            // can carry back.
            coll["p_flag"].Direction = ParameterDirection.Output;
            coll["p_flag"].Size = 100;
            oda.Open();
            // tmp, the affected row count, is never read; only p_flag decides success.
            int tmp = oda.ExecuteNonQuery(CommandType.StoredProcedure, "ins_BB_RPT_TYPE_LST", coll);
            flag = coll["p_flag"].Value.ToString();
            oda.Close();
            // Any code other than "0", including an empty string, takes the error path.
            if (flag != "0")
            { 
                //错误时，根据错误返回的错误代码，在群体指引错误表获取详细情况
                QueryParameterCollection colle = new QueryParameterCollection();
                colle.Add("p_error_code", flag, System.Data.DbType.String);
                // errString's incoming value seeds p_error_String, and the output then replaces
                // it. The size of 4000 bounds the message text.
                colle.Add("p_error_String", errString, System.Data.DbType.String);
                colle["p_error_String"].Size = 4000;
                // workID goes only to the error procedure, not to the insert itself.
                colle.Add("p_worker_id", workID, System.Data.DbType.Int32);
                colle["p_error_String"].Direction = ParameterDirection.Output;
                oda.Open();
                oda.ExecuteNonQuery(CommandType.StoredProcedure, "c_error_get_string_and_ins_log", colle);
                oda.Close();
                // Only this branch writes errString. On success it keeps whatever the caller
                // passed in, so the caller must clear it first if it will test it afterwards.
                errString = Convert.ToString(colle["p_error_String"].Value);
            }
		}
		#endregion

        #region Update
		/// <summary>
		///Update 表
		/// </summary>
		public void Update(Bb_rpt_type_lstBE bean ,ref string errString,int workID)
		{            
            // Unlike Insert, this sends the row id together with MODIFY_BY, PLACE and MODIFY_TIME,
            // and it does not send CREATE_BY.
            string flag = "0";
            QueryParameterCollection coll = new QueryParameterCollection();
            coll.Add("p_report_type_id",bean.Report_type_id, DbType.Int32);
            coll.Add("p_USE_STATE_ID",bean.Use_state_id, DbType.Int32);
            coll.Add("p_REPORT_TYPE_NAME",bean.Report_type_name, DbType.String);
            coll.Add("p_MODIFY_BY",bean.Modify_by, DbType.Int32);
            coll.Add("p_FATHER",bean.Father, DbType.Int32);
            coll.Add("p_PLACE",bean.Place, DbType.Int32);
            coll.Add("p_MEMO",bean.Memo, DbType.String);
            coll.Add("p_PYM",bean.Pym, DbType.String);
            coll.Add("p_KEY",bean.Key, DbType.String);
            coll.Add("p_CAN_DEL",bean.Can_del, DbType.Int32);
            coll.Add("p_IS_SHOW",bean.Is_show, DbType.Int32);
            coll.Add("p_IS_DEFALT_SHOW",bean.Is_defalt_show, DbType.Int32);
            coll.Add("p_MODIFY_TIME",bean.Modify_time, DbType.DateTime);
            coll.Add("p_flag", flag, System.Data.DbType.String);
            coll["p_flag"].Direction = ParameterDirection.Output;
            coll["p_flag"].Size = 100;
            oda.Open();
            int tmp = oda.ExecuteNonQuery(CommandType.StoredProcedure, "upd_BB_RPT_TYPE_LST", coll);
            flag = coll["p_flag"].Value.ToString();
            oda.Close();
            // The error path is the same as in Insert: a non-"0" code leads to
            // c_error_get_string_and_ins_log, which fills errString.
            if (flag != "0")
            { 
                //错误时，根据错误返回的错误代码，在群体指引错误表获取详细情况
                QueryParameterCollection colle = new QueryParameterCollection();
                colle.Add("p_error_code", flag, System.Data.DbType.String);
                colle.Add("p_error_String", errString, System.Data.DbType.String);
                colle["p_error_String"].Size = 4000;
                colle.Add("p_worker_id", workID, System.Data.DbType.Int32);
                colle["p_error_String"].Direction = ParameterDirection.Output;
                oda.Open();
                oda.ExecuteNonQuery(CommandType.StoredProcedure, "c_error_get_string_and_ins_log", colle);
                oda.Close();
                errString = Convert.ToString(colle["p_error_String"].Value);
            }
		}
	    #endregion

        #region Delete
		/// <summary>
		///Delete 表
		/// </summary>
		public void Delete(Bb_rpt_type_lstBE bean ,ref string errString,int workID)
		{
            string flag = "0";
            QueryParameterCollection coll = new QueryParameterCollection();
            // Only the bean's Report_type_id is used; its other fields are ignored.
            coll.Add("p_report_type_id", bean.Report_type_id, DbType.Int32);
            coll.Add("p_flag", flag, System.Data.DbType.String);
            coll["p_flag"].Direction = ParameterDirection.Output;
            coll["p_flag"].Size = 100;
            oda.Open();
            int tmp = oda.ExecuteNonQuery(CommandType.StoredProcedure, "del_BB_RPT_TYPE_LST", coll);
            flag = coll["p_flag"].Value.ToString();
            oda.Close();
            // The same error path as in Insert and Update.
            if (flag != "0")
            {
                //错误时，根据错误返回的错误代码，在群体指引错误表获取详细情况
                QueryParameterCollection colle = new QueryParameterCollection();
                colle.Add("p_error_code", flag, System.Data.DbType.String);
                colle.Add("p_error_String", errString, System.Data.DbType.String);
                colle["p_error_String"].Size = 4000;
                colle.Add("p_worker_id", workID, System.Data.DbType.Int32);
                colle["p_error_String"].Direction = ParameterDirection.Output;
                oda.Open();
                oda.ExecuteNonQuery(CommandType.StoredProcedure, "c_error_get_string_and_ins_log", colle);
                oda.Close();
                errString = Convert.ToString(colle["p_error_String"].Value);
            }

		}
		#endregion

         #region GetByID
		/// <summary>
		/// 由REPORT_TYPE_ID 查询 bb_rpt_type_lst 记录集
		/// </summary>
		public DataTable GetDateByID(int report_type_id)
		{
			// report_type_id is an int appended to the SQL text. An id with no matching row gives
			// a table with no rows rather than an error.
			string sql = @"select  REPORT_TYPE_ID 
                               , CREATE_BY 
                               , MODIFY_BY 
                               , USE_STATE_ID 
                               , REPORT_TYPE_NAME 
                               , FATHER 
                               , MEMO 
                               , PLACE 
                               , PYM 
                               , KEY 
                               , CAN_DEL 
                               , IS_SHOW 
                               , IS_DEFALT_SHOW 
                               , CREATE_TIME 
                               , MODIFY_TIME from bb_rpt_type_lst where REPORT_TYPE_ID = " + report_type_id;
			DataSet ds = new DataSet();
			ds = oda.ExecuteDataset(CommandType.Text,sql);
			return ds.Tables[0];
		}
		#endregion
		
		#region GetFather
		/// <summary>
		/// 查询 bb_rpt_type_lst 记录集
		/// </summary>
		public DataTable GetFather()
		{
            // Lists the id and name of every row, with no filter on use state or show flag.
            string sql = @"select report_type_id,REPORT_TYPE_NAME from bb_rpt_type_lst";
			DataSet ds = new DataSet();
			ds = oda.ExecuteDataset(CommandType.Text,sql);
			return ds.Tables[0];
		}
		#endregion
        #region ExecDefaultShow
		/// <summary>
		/// 取消同一父类下其他类型的默认显示
		/// </summary>
		public bool ExecDefaultShow(int rpt_type_id,int father)
		{
			oda.Open();
            // Sets IS_DEFALT_SHOW to 0 on every row with the same FATHER except rpt_type_id
            // itself. For example, with (7, 2), all rows whose father is 2 are cleared except id
            // 7. The chosen row is not set to 1 here.
            string sql = "update bb_rpt_type_lst set IS_DEFALT_SHOW=0 where report_type_id<>" + rpt_type_id + " and father=" + father;

            // Returns true only when at least one sibling row changed. A type with no siblings
            // under that father returns false, without an error.
            int i=oda.ExecuteNonQuery(sql);
            if(i>0){
                return true;
            }
            return false;
		}
        #endregion

	}
}
