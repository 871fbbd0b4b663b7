using System;
using System.Data;
using System.Data.OracleClient;
using System.Windows;
using Websharp.Data;

namespace CheckUpBF
{
    /// <summary>
    /// Data access for consumer types; writes use stored procedures with an output error flag,
    /// reads use the v_jj_consumer_type view.
    /// </summary>
    public class Jj_consumer_typeBF
    {
        private OracleDataAccess oda;
        private ErrorBF errBF;
        private QueryBF query;

        public Jj_consumer_typeBF()
        {
            this.oda = new OracleDataAccess();
            this.errBF = new ErrorBF();
            this.query = new QueryBF();
        }

        //添加_消费类型对象
        /// <summary>
        /// 添加_消费类型对象
        /// </summary>
        /// <param name="bean">Jj_consumer_typeBE:消费类型BE</param>
        /// <param name="errString">返回错误标志</param>
        /// <param name="workID">创建人</param>
        public void Insert(CheckUpBE.Jj_consumer_typeBE bean, ref string errString, int workID)
        {
            // "0" means success; any other value is passed to ErrorBF as an error code.
            String flag = "0";//返回错误标志
            QueryParameterCollection parameters = new QueryParameterCollection();

            // Both creator and modifier come from the bean; the workID argument is used only to
            // look up the error text.
            parameters.Add("p_create_by", bean.Create_by, DbType.Int32);
            parameters.Add("p_modify_by", bean.Modify_by, DbType.Int32);
            parameters.Add("p_use_state_id", bean.Use_state_id, DbType.Int32);
            parameters.Add("p_consumer_type_name", bean.Consumer_type_name, DbType.String);
            parameters.Add("p_memo", bean.Memo, DbType.String);
            parameters.Add("p_key", bean.Key, DbType.String);
            parameters.Add("p_is_show", bean.Is_show, DbType.Int32);
            parameters.Add("p_is_defalt_show", bean.Is_defalt_show, DbType.Int32);
          
            // Output parameter; its value here is only a placeholder until the direction is set.
            parameters.Add("p_flag", flag, DbType.String);

            // Size 100 is required for an output string and limits the length of the returned
            // code.
            parameters["p_flag"].Direction = ParameterDirection.Output;
            parameters["p_flag"].Size = 100;

            oda.Open();
            // The affected row count is ignored; only the flag decides success.
            int result = oda.ExecuteNonQuery(CommandType.StoredProcedure, "ins_jj_consumer_type", parameters);
            flag = parameters["p_flag"].Value.ToString();
            // Close is not reached if the call throws, leaving the connection open.
            oda.Close();

            //执行不成功
            if (flag != "0")
            {
                // errString changes only on failure, so a caller reusing it must reset it first.
                errBF.GetErrStrByCode(flag.ToString(), ref errString, workID);
            }
        }

        //修改_消费类型对象
        /// <summary>
        /// 修改_消费类型对象
        /// </summary>
        /// <param name="bean">Jj_consumer_typeBE:消费类型BE</param>
        /// <param name="errString">返回错误标志</param>
        /// <param name="workID">修改人</param>
        public void UpDate(CheckUpBE.Jj_consumer_typeBE bean, ref string errString, int workID)
        {
            String flag = "0";//返回错误标志
            QueryParameterCollection parameters = new QueryParameterCollection();
            parameters.Add("p_consumer_type_id", bean.Consumer_type_id, DbType.Int32);
            parameters.Add("p_modify_by", bean.Modify_by, DbType.Int32);
            parameters.Add("p_use_state_id", bean.Use_state_id, DbType.Int32);
            parameters.Add("p_consumer_type_name", bean.Consumer_type_name, DbType.String);
            parameters.Add("p_memo", bean.Memo, DbType.String);
            // place is sent with every update, so saving a bean read before a reorder restores its
            // old position.
            parameters.Add("p_place", bean.Place, DbType.Int32);
            parameters.Add("p_key", bean.Key, DbType.String);
            parameters.Add("p_is_show", bean.Is_show, DbType.Int32);
            parameters.Add("p_is_defalt_show", bean.Is_defalt_show, DbType.Int32);
            parameters.Add("p_flag", flag, DbType.String);

            parameters["p_flag"].Direction = ParameterDirection.Output;
            parameters["p_flag"].Size = 100;

            oda.Open();
            int result = oda.ExecuteNonQuery(CommandType.StoredProcedure, "upd_jj_consumer_type", parameters);
            flag = parameters["p_flag"].Value.ToString();
            oda.Close();

            //执行不成功
            if (flag != "0")
            {
                errBF.GetErrStrByCode(flag.ToString(), ref errString, workID);
            }
        }

        //删除_消费类型对象
        /// <summary>
        /// 删除_消费类型对象
        /// </summary>
        /// <param name="bean">Jj_consumer_typeBE:消费类型BE</param>
        /// <param name="errString">返回错误标志</param>
        /// <param name="workID">删除人</param>
        public void Delete(CheckUpBE.Jj_consumer_typeBE bean, ref string errString, int workID)
        {
            String flag = "0";//返回错误标志
            QueryParameterCollection parameters = new QueryParameterCollection();
            // Only the key is sent; the procedure decides whether the row may be removed and
            // reports refusal through the flag.
            parameters.Add("p_consumer_type_id", bean.Consumer_type_id, DbType.Int32);
            parameters.Add("p_flag", flag, DbType.String);

            parameters["p_flag"].Direction = ParameterDirection.Output;
            parameters["p_flag"].Size = 100;


            oda.Open();
            int result = oda.ExecuteNonQuery(CommandType.StoredProcedure, "del_jj_consumer_type", parameters);
            flag = parameters["p_flag"].Value.ToString();
            oda.Close();

            //执行不成功
            if (flag != "0")
            {
                errBF.GetErrStrByCode(flag.ToString(), ref errString, workID);
            }
        }

        //得到所有Jj_consumer_type的值
        /// <summary>
        /// 得到所有Jj_consumer_type的值
        /// </summary>
        /// <returns>DataTable:表</returns>
        public DataTable GetAll()
        {
            // can_del appears twice in the select list, so the returned table carries two columns
            // of that name differing only in case.
            String sql = "select "
                            + " consumer_type_id " // consumer_type_id number Undefined 0 not null ,
                            + " , create_by " // create_by number Undefined -1 not null ,
                            + " , modify_by " // modify_by number Undefined -1 not null ,
                            + " , use_state_id " // use_state_id number Undefined -1 not null ,
                            + " ,USE_STATE_NAME" // USE_STATE_NAME varchar2 Undefined -1 ,
                            + " , consumer_type_name " // consumer_type_name varchar2 Undefined -1 not null ,
                            + " , memo " // memo varchar2 Undefined -1 ,
                            + " , place " // place number Undefined -1 not null ,
                            + " , pym " // pym varchar2 Undefined -1 ,
                            + " , key " // key varchar2 Undefined -1 ,
                            + "  ,CAN_DEL" // CAN_DEL number Undefined -1 ,
                            + " , is_show " // is_show number Undefined -1 not null ,
                            + " , is_defalt_show " // is_defalt_show number Undefined -1 not null ,
                            + " , can_del " // can_del number Undefined -1 ,
                            + " , modify_time " // modify_time date Undefined -1 not null ,
                            + " , create_time" // create_time date Undefined -1 not null
                            + " ,CREATE_BY_NAME"
                            + " ,MODIFY_BY_NAME"
                            + " from v_jj_consumer_type";

            return query.GetTable(sql);
        }

        //根据主键consumer_type_id得到某一个Jj_consumer_type的值
        /// <summary>
        /// 根据主键consumer_type_id得到某一个Jj_consumer_type的值
        /// </summary>
        /// <param name="consumer_type_id">int:主键consumer_type_id</param>
        /// <returns>DataTable:表</returns>
        public DataTable GetDateByID(int consumer_type_id)
        {
            // The int id is concatenated directly; an unknown id returns an empty table.
            String sql = "select "
                            + " consumer_type_id " // consumer_type_id number Undefined 0 not null ,
                            + " , create_by " // create_by number Undefined -1 not null ,
                            + " , modify_by " // modify_by number Undefined -1 not null ,
                            + " , use_state_id " // use_state_id number Undefined -1 not null ,
                            + " ,USE_STATE_NAME" // USE_STATE_NAME varchar2 Undefined -1 ,
                            + " , consumer_type_name " // consumer_type_name varchar2 Undefined -1 not null ,
                            + " , memo " // memo varchar2 Undefined -1 ,
                            + " , place " // place number Undefined -1 not null ,
                            + " , pym " // pym varchar2 Undefined -1 ,
                            + " , key " // key varchar2 Undefined -1 ,
                            + "  ,CAN_DEL" // CAN_DEL number Undefined -1 ,
                            + " , is_show " // is_show number Undefined -1 not null ,
                            + " , is_defalt_show " // is_defalt_show number Undefined -1 not null ,
                            + " , can_del " // can_del number Undefined -1 ,
                            + " , modify_time " // modify_time date Undefined -1 not null ,
                            + " , create_time" // create_time date Undefined -1 not null
                            + " ,CREATE_BY_NAME"
                            + " ,MODIFY_BY_NAME"
                            + " from v_jj_consumer_type where consumer_type_id = " + consumer_type_id;

            return query.GetTable(sql);
        }
    }
}
