/*
 * Keeps report property categories in bb_rpt_property_type_lst. Insert, UpDate and Delete each
 * send a Bb_rpt_property_type_lstBE's fields to a stored procedure through the instance's oda and
 * read back a text flag. When the flag is not "0", they do not go through ErrorBF. Instead they
 * open oda a second time and call c_error_get_string_and_ins_log with the flag and workID, then
 * copy the message that procedure returns into errString. The read methods return the first
 * DataTable of a SELECT on the table or on view_bb_rpt_property_type_lst.
 */
using System;
using System.Data;
using Websharp.Data;
using CheckUpBE;
using CheckUpBF;
namespace CheckUpBF
{
    /// <summary>
    /// 报表属性类别 数据保存操作。
    /// </summary>
    public class Bb_rpt_property_type_lstBF    
    {
        /// <summary>
        /// One data-access object per instance, reused for both the main procedure call and the
        /// error-message call that may follow it.
        /// </summary>
        private OracleDataAccess oda;
        public Bb_rpt_property_type_lstBF()
        {
            oda = new OracleDataAccess();
        }

        /// <summary>
        /// 增加一报表属性类别 信息
        /// </summary>
        /// <param name="bean">对应的业务实体信息</param>
        /// <param name="errString">错误信息</param>
        public void Insert(Bb_rpt_property_type_lstBE bean, ref string errString,int workID)      
		{	
			string p_flag="0";
			QueryParameterCollection param = new QueryParameterCollection();
            // Insert sends creator, state, name, auto_create, memo, pym, key and the three flags,
            // with no id, place or timestamps. Any values for those come from the procedure or the
            // database.
            param.Add("p_create_by", bean.Create_by, System.Data.DbType.Int32);			
			param.Add("p_use_state_id", bean.Use_state_id, System.Data.DbType.Int32);			
			param.Add("p_report_prop_type_name", bean.Report_prop_type_name, System.Data.DbType.String);			
			param.Add("p_auto_create", bean.Auto_create, System.Data.DbType.Int32);			
			param.Add("p_memo", bean.Memo, System.Data.DbType.String);			
			param.Add("p_pym", bean.Pym, System.Data.DbType.String);			
			param.Add("p_key", bean.Key, System.Data.DbType.String);			
			param.Add("p_can_del", bean.Can_del, System.Data.DbType.Int32);			
			param.Add("p_is_show", bean.Is_show, System.Data.DbType.Int32);			
			param.Add("p_is_defalt_show", bean.Is_defalt_show, System.Data.DbType.Int32);	
			param.Add("p_flag", p_flag, System.Data.DbType.String);
			param["p_flag"].Direction = System.Data.ParameterDirection.Output;
			// Size lets the output hold up to 100 characters of result code.
			param["p_flag"].Size = 100;
            oda.Open();
            int rowsAffected = oda.ExecuteNonQuery(CommandType.StoredProcedure, "ins_bb_rpt_property_type_lst", param);
            // Read before Close, since the value is only filled by the call. A flag of "0" ends
            // the method with errString untouched.
            p_flag = param["p_flag"].Value.ToString();
            oda.Close();
            #region 如果编码不为0 则新增错误日志
            if (p_flag!="0")
            {
                // A second, separate parameter set is needed because the first one belongs to the
                // main procedure.
                QueryParameterCollection errParam = new QueryParameterCollection();
                errParam.Add("p_error_code", p_flag, System.Data.DbType.String);
                // errString is declared as the input value, but Direction is switched to Output
                // just below, so the procedure's message is what the method keeps.
                errParam.Add("p_error_String", errString, System.Data.DbType.String);
                errParam.Add("p_worker_id", workID, System.Data.DbType.Int32);
                // Output size 300 limits the message text the error procedure can return.
                errParam["p_error_String"].Direction = System.Data.ParameterDirection.Output;
                errParam["p_error_String"].Size = 300;
                // The earlier Close means oda has to be opened again for this second procedure
                // call.
                oda.Open();
                oda.ExecuteNonQuery(CommandType.StoredProcedure, "c_error_get_string_and_ins_log", errParam);
                oda.Close();
                // The message is read only after the error procedure has run and overwrites the
                // caller's errString through the ref parameter. For example, flag "2" with workID
                // 15 leaves errString holding whatever text the procedure returns for that pair.
                errString = errParam["p_error_String"].Value.ToString();
            }
            #endregion


        }

        /// <summary>
        /// 修改一报表属性类别 信息
        /// </summary>
        /// <param name="bean">对应的业务实体信息</param>
        /// <param name="errString">错误信息</param>
        public void UpDate(Bb_rpt_property_type_lstBE bean, ref string errString,int workID)      
		{	
			string p_flag="0";
			QueryParameterCollection param = new QueryParameterCollection();
            // UpDate picks the row by Report_prop_type_id and, unlike Insert, also sends place and
            // the modify fields.
            param.Add("p_report_prop_type_id", bean.Report_prop_type_id, System.Data.DbType.Int32);			
			param.Add("p_modify_by", bean.Modify_by, System.Data.DbType.Int32);			
			param.Add("p_use_state_id", bean.Use_state_id, System.Data.DbType.Int32);			
			param.Add("p_report_prop_type_name", bean.Report_prop_type_name, System.Data.DbType.String);			
			param.Add("p_auto_create", bean.Auto_create, System.Data.DbType.Int32);			
			param.Add("p_memo", bean.Memo, System.Data.DbType.String);			
			param.Add("p_place", bean.Place, System.Data.DbType.Int32);			
			param.Add("p_pym", bean.Pym, System.Data.DbType.String);			
			param.Add("p_key", bean.Key, System.Data.DbType.String);			
			param.Add("p_can_del", bean.Can_del, System.Data.DbType.Int32);			
			param.Add("p_is_show", bean.Is_show, System.Data.DbType.Int32);			
			param.Add("p_is_defalt_show", bean.Is_defalt_show, System.Data.DbType.Int32);				
			// The modify time comes from the bean, so the caller must set it before calling
			// UpDate.
			param.Add("p_modify_time", bean.Modify_time, System.Data.DbType.DateTime);	
			param.Add("p_flag", p_flag, System.Data.DbType.String);
			param["p_flag"].Direction = System.Data.ParameterDirection.Output;
			param["p_flag"].Size = 100;
            oda.Open();
            int rowsAffected = oda.ExecuteNonQuery(CommandType.StoredProcedure, "upd_bb_rpt_property_type_lst", param);
            p_flag = param["p_flag"].Value.ToString();
            oda.Close();
            if (p_flag != "0")
            {
                QueryParameterCollection errParam = new QueryParameterCollection();
                errParam.Add("p_error_code", p_flag, System.Data.DbType.String);
                errParam.Add("p_error_String", errString, System.Data.DbType.String);
                errParam.Add("p_worker_id", workID, System.Data.DbType.Int32);
                errParam["p_error_String"].Direction = System.Data.ParameterDirection.Output;
                errParam["p_error_String"].Size = 300;
                oda.Open();
                oda.ExecuteNonQuery(CommandType.StoredProcedure, "c_error_get_string_and_ins_log", errParam);
                oda.Close();
                errString = errParam["p_error_String"].Value.ToString();
            }
        }

        /// <summary>
        /// 删除一报表属性类别 信息
        /// </summary>
        /// <param name="bean">对应的业务实体信息</param>
        /// <param name="errString">错误信息</param>
        public void Delete(Bb_rpt_property_type_lstBE bean,ref string errString ,int workID)      
		{	
			string p_flag="0";
			QueryParameterCollection param = new QueryParameterCollection();
            // Delete uses only the category id from the bean.
            param.Add("p_report_prop_type_id", bean.Report_prop_type_id, System.Data.DbType.Int32);	
			param.Add("p_flag", p_flag, System.Data.DbType.String);
			param["p_flag"].Direction = System.Data.ParameterDirection.Output;
			param["p_flag"].Size = 100;
            oda.Open();
            int rowsAffected = oda.ExecuteNonQuery(CommandType.StoredProcedure, "del_bb_rpt_property_type_lst", param);
            p_flag = param["p_flag"].Value.ToString();
            oda.Close();
            // Same error path as Insert and UpDate: a fresh parameter set, a second open of oda,
            // and the returned message copied into errString.
            if (p_flag != "0")
            {
                QueryParameterCollection errParam = new QueryParameterCollection();
                errParam.Add("p_error_code", p_flag, System.Data.DbType.String);
                errParam.Add("p_error_String", errString, System.Data.DbType.String);
                errParam.Add("p_worker_id", workID, System.Data.DbType.Int32);
                errParam["p_error_String"].Direction = System.Data.ParameterDirection.Output;
                errParam["p_error_String"].Size = 300;
                oda.Open();
                oda.ExecuteNonQuery(CommandType.StoredProcedure, "c_error_get_string_and_ins_log", errParam);
                oda.Close();
                errString = errParam["p_error_String"].Value.ToString();
            }
        }
		
		/// <summary>
        /// 获得记录
        /// </summary>
        public DataTable GetAll()
        {
            // Full table read with every column, including AUTO_CREATE, returned as the first
            // table of the DataSet.
            string sql = "select  REPORT_PROP_TYPE_ID , CREATE_BY , MODIFY_BY , USE_STATE_ID , REPORT_PROP_TYPE_NAME , AUTO_CREATE , MEMO , PLACE , PYM , KEY , CAN_DEL , IS_SHOW , IS_DEFALT_SHOW , CREATE_TIME , MODIFY_TIME from bb_rpt_property_type_lst";
            DataSet ds = new DataSet();
            ds = oda.ExecuteDataset(System.Data.CommandType.Text, sql);
            return ds.Tables[0];

        }

        /// <summary>
        /// 获得视图记录
        /// </summary>
        public System.Data.DataTable GetAllByView()
        {
            // Unlike GetAll, this column list leaves out auto_create, so callers of the view read
            // must not expect that column.
            string sql = @"select report_prop_type_id,create_by ,Modify_by,
            use_state_id,report_prop_type_name,memo,place,pym,key,can_del,is_show,
            is_defalt_show,create_time,modify_time
            from view_bb_rpt_property_type_lst";
            DataSet ds = new DataSet();
            ds = oda.ExecuteDataset(System.Data.CommandType.Text, sql);
            return ds.Tables[0];

        }

        /// <summary>
        /// 根据主键获得记录
        /// </summary>
        /// <param name="report_prop_type_id">报表属性类别id</param>
        public DataTable GetDateByID(int report_prop_type_id)
        {
            // The int id is appended to the SQL; 6 yields "where REPORT_PROP_TYPE_ID = 6". An id
            // with no matching record gives an empty table.
            string sql = "select  REPORT_PROP_TYPE_ID , CREATE_BY , MODIFY_BY , USE_STATE_ID , REPORT_PROP_TYPE_NAME , AUTO_CREATE , MEMO , PLACE , PYM , KEY , CAN_DEL , IS_SHOW , IS_DEFALT_SHOW , CREATE_TIME , MODIFY_TIME from bb_rpt_property_type_lst where REPORT_PROP_TYPE_ID = " + report_prop_type_id;
            DataSet ds = new DataSet();
            ds = oda.ExecuteDataset(System.Data.CommandType.Text, sql);
            return ds.Tables[0];

        }
		

	}
}
