/*
 * Stores the properties attached to reports in bb_rpt_properties. Each write method copies fields
 * from a Bb_rpt_propertiesBE into parameters, runs its stored procedure through the instance's
 * oda, and checks the returned text flag. When the flag is not "0", it calls ErrorBF with
 * errString by reference and workID. The read methods return the first DataTable of a SELECT on
 * the table or on view_bb_rpt_properties.
 */
using System;
using System.Data;
using Websharp.Data;
using CheckUpBE;
namespace CheckUpBF
{
    /// <summary>
    /// 报表设置属性表 数据保存操作。
    /// </summary>
    public class Bb_rpt_propertiesBF    
    {
        /// <summary>
        /// Shared by all methods of one instance; each write opens it right before its procedure
        /// and closes it after reading the flag.
        /// </summary>
        private OracleDataAccess oda;
        public Bb_rpt_propertiesBF()
        {
            oda = new OracleDataAccess();
        }

        /// <summary>
        /// 增加一报表设置属性表 信息
        /// </summary>
        /// <param name="bean">对应的业务实体信息</param>
        /// <param name="errString">错误信息</param>
        public void Insert(Bb_rpt_propertiesBE bean, ref string errString, int workID)      
		{	
			string p_flag="0";
			QueryParameterCollection param = new QueryParameterCollection();
            // Insert passes Properties_id from the bean along with the report id and property
            // type, so the caller supplies the key here.
            param.Add("report_id", bean.Report_id, System.Data.DbType.Int32);			
			param.Add("p_report_prop_type_id", bean.Report_prop_type_id, System.Data.DbType.Int32);			
			param.Add("p_create_by", bean.Create_by, System.Data.DbType.Int32);			
			param.Add("p_use_state_id", bean.Use_state_id, System.Data.DbType.Int32);			
			param.Add("p_memo", bean.Memo, System.Data.DbType.String);			
			param.Add("p_create_time", bean.Create_time, System.Data.DbType.DateTime);			
			param.Add("p_modify_time", bean.Modify_time, System.Data.DbType.DateTime);			
			param.Add("p_properties_id", bean.Properties_id, System.Data.DbType.Int32);	
			param.Add("p_flag", p_flag, System.Data.DbType.String);
			param["p_flag"].Direction = System.Data.ParameterDirection.Output;
			param["p_flag"].Size = 100;
            oda.Open();
            int rowsAffected = oda.ExecuteNonQuery(CommandType.StoredProcedure, "ins_bb_rpt_properties", param);
            // Read after the call because the procedure fills the output only while executing.
            // Anything other than "0" takes the branch below.
            p_flag = param["p_flag"].Value.ToString();
            oda.Close();
            #region 如果编码不为0 则新增错误日志
            if (p_flag!="0")
            {
                // errString is passed by reference, so the text ErrorBF produces for this flag and
                // workID reaches the caller.
                ErrorBF error = new ErrorBF();
                error.GetErrStrByCode(p_flag.ToString(), ref errString, workID);   
            }
            #endregion
        }

        /// <summary>
        /// 修改一报表设置属性表 信息
        /// </summary>
        /// <param name="bean">对应的业务实体信息</param>
        /// <param name="errString">错误信息</param>
        public void UpDate(Bb_rpt_propertiesBE bean, ref string errString, int workID)      
		{	
			string p_flag="0";
			QueryParameterCollection param = new QueryParameterCollection();
            // The row to change is identified by Properties_id. Report id and property type are
            // sent too, so UpDate can move the row to another report or type.
            param.Add("p_properties_id", bean.Properties_id, System.Data.DbType.Int32);			
			param.Add("p_report_id", bean.Report_id, System.Data.DbType.Int32);			
			param.Add("p_report_prop_type_id", bean.Report_prop_type_id, System.Data.DbType.Int32);			
			param.Add("p_modify_by", bean.Modify_by, System.Data.DbType.Int32);			
			param.Add("p_use_state_id", bean.Use_state_id, System.Data.DbType.Int32);			
			param.Add("p_memo", bean.Memo, System.Data.DbType.String);			
			param.Add("p_place", bean.Place, System.Data.DbType.Int32);				
			param.Add("p_modify_time", bean.Modify_time, System.Data.DbType.DateTime);	
			param.Add("p_flag", p_flag, System.Data.DbType.String);
			param["p_flag"].Direction = System.Data.ParameterDirection.Output;
			param["p_flag"].Size = 100;
            oda.Open();
            int rowsAffected = oda.ExecuteNonQuery(CommandType.StoredProcedure, "upd_bb_rpt_properties", param);
            p_flag = param["p_flag"].Value.ToString();
            oda.Close();
            if (p_flag != "0")
            {
                ErrorBF error = new ErrorBF();
                error.GetErrStrByCode(p_flag.ToString(), ref errString, workID);
            }
        }

        /// <summary>
        /// 删除一报表设置属性表 信息
        /// </summary>
        /// <param name="bean">对应的业务实体信息</param>
        /// <param name="errString">错误信息</param>
        public void Delete(Bb_rpt_propertiesBE bean,ref string errString, int workID)      
		{	
			string p_flag="0";
			QueryParameterCollection param = new QueryParameterCollection();
            // Properties_id alone selects the row to delete.
            param.Add("p_properties_id", bean.Properties_id, System.Data.DbType.Int32);	
			param.Add("p_flag", p_flag, System.Data.DbType.String);
			param["p_flag"].Direction = System.Data.ParameterDirection.Output;
			param["p_flag"].Size = 100;
            oda.Open();
            int rowsAffected = oda.ExecuteNonQuery(CommandType.StoredProcedure, "del_bb_rpt_properties", param);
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
            // Returns every property row, unfiltered, as the first table of the DataSet.
            string sql = "select  REPORT_ID , REPORT_PROP_TYPE_ID , CREATE_BY , MODIFY_BY , USE_STATE_ID , MEMO , PLACE , CREATE_TIME , MODIFY_TIME , PROPERTIES_ID from bb_rpt_properties";
            DataSet ds = new DataSet();
            ds = oda.ExecuteDataset(System.Data.CommandType.Text, sql);
            return ds.Tables[0];

        }

        /// <summary>
        /// 获得视图记录
        /// </summary>
        public System.Data.DataTable GetAllByView()
        {
            // select * makes the column set follow whatever view_bb_rpt_properties defines, unlike
            // the fixed lists in the other reads.
            string sql = "select * from view_bb_rpt_properties";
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
            // Filters on REPORT_ID rather than PROPERTIES_ID, so it returns all property rows of
            // one report, zero or more. For example, 9 gives every row with REPORT_ID = 9.
            string sql = "select  REPORT_ID , REPORT_PROP_TYPE_ID , CREATE_BY , MODIFY_BY , USE_STATE_ID , MEMO , PLACE , CREATE_TIME , MODIFY_TIME , PROPERTIES_ID from bb_rpt_properties where REPORT_ID = " + report_id;
            DataSet ds = new DataSet();
            ds = oda.ExecuteDataset(System.Data.CommandType.Text, sql);
            return ds.Tables[0];

        }
		

	}
}
