/*
 * Connects the business layer to the form-category table bb_datasheet_type_lst. Insert, UpDate and
 * Delete each fill a QueryParameterCollection from a Bb_datasheet_type_lstBE and call one Oracle
 * stored procedure. They then read back a text flag, and any flag other than "0" goes to ErrorBF
 * together with the caller's errString (by reference) and workID. The Get methods run fixed SELECT
 * text and return the first DataTable of the result. Every method of an instance goes through the
 * single OracleDataAccess held in oda.
 */
using System;
using System.Data;
using Websharp.Data;
using CheckUpBE;
using CheckUpBF;
namespace CheckUpBF
{
    /// <summary>
	/// 表单类别 数据保存操作。
	/// </summary>
	public class Bb_datasheet_type_lstBF    
    {
        /// <summary>
        /// Created once per instance and shared by all its methods. The write methods open it just
        /// before their procedure call and close it right after reading the output flag.
        /// </summary>
        private OracleDataAccess oda;
        public Bb_datasheet_type_lstBF()
        {
            oda = new OracleDataAccess();
        }

        /// <summary>
        /// 增加一表单类别 信息
        /// </summary>
        /// <param name="bean">对应的业务实体信息</param>
        /// <param name="errString">错误信息</param>
        public void Insert(Bb_datasheet_type_lstBE bean, ref string errString,int workID)      
		{	
			// Starts as "0", the value the code treats as success, and also serves as the initial
			// value of the output parameter added below.
			string p_flag="0";
			// Sends the creator, both timestamps and every editable column, but no id, so the id
			// of the new row has to come from the procedure or the database. The names and types
			// must agree with what ins_bb_datasheet_type_lst declares.
			QueryParameterCollection param = new QueryParameterCollection();
            param.Add("p_create_by", bean.Create_by, System.Data.DbType.Int32);			
			param.Add("p_modify_by", bean.Modify_by, System.Data.DbType.Int32);			
			param.Add("p_use_state_id", bean.Use_state_id, System.Data.DbType.Int32);			
			param.Add("p_datasheet_type_name", bean.Datasheet_type_name, System.Data.DbType.String);			
			param.Add("p_father", bean.Father, System.Data.DbType.Int32);			
			param.Add("p_memo", bean.Memo, System.Data.DbType.String);			
			param.Add("p_place", bean.Place, System.Data.DbType.Int32);			
			param.Add("p_pym", bean.Pym, System.Data.DbType.String);			
			param.Add("p_key", bean.Key, System.Data.DbType.String);			
			param.Add("p_can_del", bean.Can_del, System.Data.DbType.Int32);			
			param.Add("p_is_show", bean.Is_show, System.Data.DbType.Int32);			
			param.Add("p_is_defalt_show", bean.Is_defalt_show, System.Data.DbType.Int32);			
			param.Add("p_create_time", bean.Create_time, System.Data.DbType.DateTime);			
			param.Add("p_modify_time", bean.Modify_time, System.Data.DbType.DateTime);	
			param.Add("p_flag", p_flag, System.Data.DbType.String);
			// Making p_flag an output parameter lets the procedure write its result code back into
			// it. Size caps the returned text at 100 characters.
			param["p_flag"].Direction = System.Data.ParameterDirection.Output;
			param["p_flag"].Size = 100;
            oda.Open();
            int rowsAffected = oda.ExecuteNonQuery(CommandType.StoredProcedure, "ins_bb_datasheet_type_lst", param);
            // The output value exists only after the call, so it is read before Close and before
            // the check. For example, a returned "0" skips the branch and leaves errString exactly
            // as the caller passed it.
            p_flag = param["p_flag"].Value.ToString();
            oda.Close();
            #region 如果编码不为0 则新增错误日志
            if (p_flag!="0")
            {
                // The flag text, the caller's errString (by reference) and workID are handed on,
                // so any message ErrorBF writes lands in the caller's variable.
                ErrorBF error = new ErrorBF();
                error.GetErrStrByCode(p_flag.ToString(), ref errString, workID);   
            }
            #endregion



        }

        /// <summary>
        /// 修改一表单类别 信息
        /// </summary>
        /// <param name="bean">对应的业务实体信息</param>
        /// <param name="errString">错误信息</param>
        public void UpDate(Bb_datasheet_type_lstBE bean, ref string errString, int workID)      
		{	
			string p_flag="0";
			QueryParameterCollection param = new QueryParameterCollection();
            // The row is picked by Datasheet_type_id. Only the modifier and the modify time are
            // sent, and create_by and create_time are not passed at all.
            param.Add("p_datasheet_type_id", bean.Datasheet_type_id, System.Data.DbType.Int32);			
			param.Add("p_modify_by", bean.Modify_by, System.Data.DbType.Int32);			
			param.Add("p_use_state_id", bean.Use_state_id, System.Data.DbType.Int32);			
			param.Add("p_datasheet_type_name", bean.Datasheet_type_name, System.Data.DbType.String);			
			param.Add("p_father", bean.Father, System.Data.DbType.Int32);			
			param.Add("p_memo", bean.Memo, System.Data.DbType.String);			
			param.Add("p_place", bean.Place, System.Data.DbType.Int32);			
			param.Add("p_pym", bean.Pym, System.Data.DbType.String);			
			param.Add("p_key", bean.Key, System.Data.DbType.String);			
			param.Add("p_can_del", bean.Can_del, System.Data.DbType.Int32);			
			param.Add("p_is_show", bean.Is_show, System.Data.DbType.Int32);			
			param.Add("p_is_defalt_show", bean.Is_defalt_show, System.Data.DbType.Int32);				
			param.Add("p_modify_time", bean.Modify_time, System.Data.DbType.DateTime);	
			param.Add("p_flag", p_flag, System.Data.DbType.String);
			param["p_flag"].Direction = System.Data.ParameterDirection.Output;
			param["p_flag"].Size = 100;
            oda.Open();
            int rowsAffected = oda.ExecuteNonQuery(CommandType.StoredProcedure, "upd_bb_datasheet_type_lst", param);
            p_flag = param["p_flag"].Value.ToString();
            oda.Close();
            if (p_flag != "0")
            {
                ErrorBF error = new ErrorBF();
                error.GetErrStrByCode(p_flag.ToString(), ref errString, workID);
            }
        }

        /// <summary>
        /// 删除一表单类别 信息
        /// </summary>
        /// <param name="bean">对应的业务实体信息</param>
        /// <param name="errString">错误信息</param>
        public void Delete(Bb_datasheet_type_lstBE bean,ref string errString, int workID)      
		{	
			string p_flag="0";
			QueryParameterCollection param = new QueryParameterCollection();
            // Only the id is passed to the procedure, and every other field of the bean is
            // ignored.
            param.Add("p_datasheet_type_id", bean.Datasheet_type_id, System.Data.DbType.Int32);	
			param.Add("p_flag", p_flag, System.Data.DbType.String);
			param["p_flag"].Direction = System.Data.ParameterDirection.Output;
			param["p_flag"].Size = 100;
            oda.Open();
            int rowsAffected = oda.ExecuteNonQuery(CommandType.StoredProcedure, "del_bb_datasheet_type_lst", param);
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
            // Returns Tables[0], the one result set of this query. When the table is empty this is
            // a DataTable with columns and no rows.
            string sql = "select  DATASHEET_TYPE_ID , CREATE_BY , MODIFY_BY , USE_STATE_ID , DATASHEET_TYPE_NAME , FATHER , MEMO , PLACE , PYM , KEY , CAN_DEL , IS_SHOW , IS_DEFALT_SHOW , CREATE_TIME , MODIFY_TIME from bb_datasheet_type_lst";
            DataSet ds = new DataSet();
            ds = oda.ExecuteDataset(System.Data.CommandType.Text, sql);
            return ds.Tables[0];

        }

        /// <summary>
        /// 获得视图记录
        /// </summary>
        public System.Data.DataTable GetAllByView()
        {
            // Same column list as GetAll, but read from view_bb_datasheet_type_lst, so the rows
            // are whatever that view yields.
            string sql = "select  DATASHEET_TYPE_ID , CREATE_BY , MODIFY_BY , USE_STATE_ID , DATASHEET_TYPE_NAME , FATHER , MEMO , PLACE , PYM , KEY , CAN_DEL , IS_SHOW , IS_DEFALT_SHOW , CREATE_TIME , MODIFY_TIME from view_bb_datasheet_type_lst";
            DataSet ds = new DataSet();
            ds = oda.ExecuteDataset(System.Data.CommandType.Text, sql);
            return ds.Tables[0];

        }

        /// <summary>
        /// 根据主键获得记录
        /// </summary>
        /// <param name="datasheet_type_id">表单类别id</param>
        public DataTable GetDateByID(int datasheet_type_id)
        {
            // The int is appended to the SQL text, so 12 gives "... where DATASHEET_TYPE_ID = 12".
            // An id with no matching record gives an empty table, not null.
            string sql = "select  DATASHEET_TYPE_ID , CREATE_BY , MODIFY_BY , USE_STATE_ID , DATASHEET_TYPE_NAME , FATHER , MEMO , PLACE , PYM , KEY , CAN_DEL , IS_SHOW , IS_DEFALT_SHOW , CREATE_TIME , MODIFY_TIME from bb_datasheet_type_lst where DATASHEET_TYPE_ID = " + datasheet_type_id;
            DataSet ds = new DataSet();
            ds = oda.ExecuteDataset(System.Data.CommandType.Text, sql);
            return ds.Tables[0];

        }

        /// <summary>
        /// 获取可以添加的父节点
        /// </summary>
        public DataTable GetFather()
        {
            // Reads only id, father and name for every row, with no filter, so a caller picking a
            // parent gets the full list.
            string sql = "select datasheet_type_id,father,datasheet_type_Name from bb_datasheet_type_lst";
            DataSet ds = new DataSet();
            ds = oda.ExecuteDataset(System.Data.CommandType.Text, sql);
            return ds.Tables[0];
        }
		

	}
}
