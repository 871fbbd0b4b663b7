/*
 * Reads and writes report records in bb_report_lst. The three write methods build parameters from
 * a Bb_report_lstBE, run one stored procedure each through the shared oda, and read back a text
 * flag. A non-"0" flag is passed with errString and workID to ErrorBF. The read methods build
 * SELECT text, some against the table and some against view_bb_report_lst, and return the first
 * DataTable. Two of them filter the view by report_type_id, and one also adds a constant preview
 * column to each row.
 */
using System;
using System.Data;
using Websharp.Data;
using CheckUpBE;
using CheckUpBF;
namespace CheckUpBF
{
    /// <summary>
	/// bb_report_lst 数据保存操作。
	/// </summary>
	public class Bb_report_lstBF    
    {
        /// <summary>
        /// One data-access object per instance, opened and closed around each stored procedure
        /// call.
        /// </summary>
        private OracleDataAccess oda;
        public Bb_report_lstBF()
        {
            oda = new OracleDataAccess();
        }

        /// <summary>
        /// 增加一bb_report_lst 信息
        /// </summary>
        /// <param name="bean">对应的业务实体信息</param>
        /// <param name="errString">错误信息</param>
        public void Insert(Bb_report_lstBE bean, ref string errString,int workID)      
		{	
			string p_flag="0";
			// Insert sends the report type, creator, state, name and memo only. Place and the
			// modify fields are not passed, so their values on a new row depend on the procedure.
			QueryParameterCollection param = new QueryParameterCollection();
            param.Add("p_report_type_id", bean.Report_type_id, System.Data.DbType.Int32);			
			param.Add("p_create_by", bean.Create_by, System.Data.DbType.Int32);			
			param.Add("p_use_state_id", bean.Use_state_id, System.Data.DbType.Int32);			
			param.Add("p_report_name", bean.Report_name, System.Data.DbType.String);			
			param.Add("p_memo", bean.Memo, System.Data.DbType.String);				
			param.Add("p_flag", p_flag, System.Data.DbType.String);
			param["p_flag"].Direction = System.Data.ParameterDirection.Output;
			param["p_flag"].Size = 100;
            // Open comes right before the call and Close right after the output flag has been
            // read, so the connection is not held open while ErrorBF runs.
            oda.Open();
            int rowsAffected = oda.ExecuteNonQuery(CommandType.StoredProcedure, "ins_bb_report_lst", param);
            // A result of "0" means nothing more is done. Any other text, for example "3", is
            // forwarded unchanged to ErrorBF.
            p_flag = param["p_flag"].Value.ToString();
            oda.Close();
            #region 如果编码不为0 则新增错误日志
            if (p_flag!="0")
            {
                ErrorBF error = new ErrorBF();
                error.GetErrStrByCode(p_flag.ToString(), ref errString, workID);   
            }
            #endregion



        }

        /// <summary>
        /// 修改一bb_report_lst 信息
        /// </summary>
        /// <param name="bean">对应的业务实体信息</param>
        /// <param name="errString">错误信息</param>
        public void UpDate(Bb_report_lstBE bean, ref string errString, int workID)      
		{	
			string p_flag="0";
			QueryParameterCollection param = new QueryParameterCollection();
            // UpDate identifies the row by Report_id and, unlike Insert, also sends place and the
            // modify fields but not create_by.
            param.Add("p_report_id", bean.Report_id, System.Data.DbType.Int32);			
			param.Add("p_report_type_id", bean.Report_type_id, System.Data.DbType.Int32);			
			param.Add("p_modify_by", bean.Modify_by, System.Data.DbType.Int32);			
			param.Add("p_use_state_id", bean.Use_state_id, System.Data.DbType.Int32);			
			param.Add("p_report_name", bean.Report_name, System.Data.DbType.String);			
			param.Add("p_memo", bean.Memo, System.Data.DbType.String);			
			param.Add("p_place", bean.Place, System.Data.DbType.Int32);				
			param.Add("p_modify_time", bean.Modify_time, System.Data.DbType.DateTime);	
			param.Add("p_flag", p_flag, System.Data.DbType.String);
			param["p_flag"].Direction = System.Data.ParameterDirection.Output;
			param["p_flag"].Size = 100;
            oda.Open();
            int rowsAffected = oda.ExecuteNonQuery(CommandType.StoredProcedure, "upd_bb_report_lst", param);
            p_flag = param["p_flag"].Value.ToString();
            oda.Close();
            if (p_flag != "0")
            {
                ErrorBF error = new ErrorBF();
                error.GetErrStrByCode(p_flag.ToString(), ref errString, workID);
            }
        }

        /// <summary>
        /// 删除一bb_report_lst 信息
        /// </summary>
        /// <param name="bean">对应的业务实体信息</param>
        /// <param name="errString">错误信息</param>
        public void Delete(Bb_report_lstBE bean,ref string errString, int workID)      
		{	
			string p_flag="0";
			QueryParameterCollection param = new QueryParameterCollection();
            // Delete needs only the report id from the bean.
            param.Add("report_id", bean.Report_id, System.Data.DbType.Int32);	
			param.Add("p_flag", p_flag, System.Data.DbType.String);
			param["p_flag"].Direction = System.Data.ParameterDirection.Output;
			param["p_flag"].Size = 100;
            oda.Open();
            int rowsAffected = oda.ExecuteNonQuery(CommandType.StoredProcedure, "del_bb_report_lst", param);
            p_flag = param["p_flag"].Value.ToString();
            oda.Close();
            if (p_flag != "0")
            {
                ErrorBF error = new ErrorBF();
                error.GetErrStrByCode(p_flag.ToString(), ref errString, workID);
            }
        }
		
		/// <summary>
        /// 获得记录
        /// </summary>
        public DataTable GetAll()
        {
            // Plain table read with no filter; the first and only table of the DataSet is
            // returned.
            string sql = "select  REPORT_ID , REPORT_TYPE_ID , CREATE_BY , MODIFY_BY , USE_STATE_ID , REPORT_NAME , MEMO , PLACE , CREATE_TIME , MODIFY_TIME from bb_report_lst";
            DataSet ds = new DataSet();
            ds = oda.ExecuteDataset(System.Data.CommandType.Text, sql);
            return ds.Tables[0];

        }

        /// <summary>
        /// 获得视图记录
        /// </summary>
        public System.Data.DataTable GetAllByView()
        {
            // The view adds Report_Type_Name, which the bare table query does not return.
            string sql = @"select report_id,create_by,modify_by,use_state_id,report_name,
            Report_Type_Name,report_type_id,memo,place,create_time,modify_time from view_bb_report_lst";
            DataSet ds = new DataSet();
            ds = oda.ExecuteDataset(System.Data.CommandType.Text, sql);
            return ds.Tables[0];

        }

        /// <summary>
        /// 根据报表类别获得视图记录
        /// </summary>
        /// <param name="report_type_id">报表类别id</param>
        public System.Data.DataTable GetViewBy_Report_Type_ID(int report_type_id)
        {
            // report_type_id is concatenated as an int, so 4 yields "where report_type_id=4". A
            // type with no reports returns an empty table.
            string sql = @"select report_id,create_by,modify_by,use_state_id,report_name,
            Report_Type_Name,report_type_id,memo,place,create_time,modify_time 
            from view_bb_report_lst where report_type_id=" + report_type_id;
            DataSet ds = new DataSet();
            ds = oda.ExecuteDataset(System.Data.CommandType.Text, sql);
            return ds.Tables[0];

        }

        /// <summary>
        /// 根据报表类别获得带预览列的视图记录
        /// </summary>
        /// <param name="report_type_id">报表类别id</param>
        public System.Data.DataTable GetViewBy_Report_Type_ID_show(int report_type_id)
        {
            // Same query as GetViewBy_Report_Type_ID, with the literal '预览' selected as column
            // show, so every returned row carries that same text in front of the view's columns.
            string sql = @"select '预览' as show,report_id,create_by,modify_by,use_state_id,report_name,
            Report_Type_Name,report_type_id,memo,place,create_time,modify_time 
            from view_bb_report_lst where report_type_id=" + report_type_id;
            DataSet ds = new DataSet();
            ds = oda.ExecuteDataset(System.Data.CommandType.Text, sql);
            return ds.Tables[0];

        }

        /// <summary>
        /// 根据主键获得记录
        /// </summary>
        /// <param name="report_id">报表id</param>
        public DataTable GetDateByID(int report_id)
        {
            // Returns the row whose REPORT_ID equals the argument, or an empty table when there is
            // none.
            string sql = "select  REPORT_ID , REPORT_TYPE_ID , CREATE_BY , MODIFY_BY , USE_STATE_ID , REPORT_NAME , MEMO , PLACE , CREATE_TIME , MODIFY_TIME from bb_report_lst where REPORT_ID = " + report_id;
            DataSet ds = new DataSet();
            ds = oda.ExecuteDataset(System.Data.CommandType.Text, sql);
            return ds.Tables[0];

        }
		

	}
}
