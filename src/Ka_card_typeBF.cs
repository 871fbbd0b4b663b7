using System;
using System.Data;
using System.Data.OracleClient;
using System.Windows;
using Websharp.Data;

namespace CheckUpBF
{
    /// <summary>
    /// Data access for card types; writes use stored procedures with an output error flag, reads
    /// use the v_ka_card_type view.
    /// </summary>
    public class Ka_card_typeBF
    {
        private OracleDataAccess oda;
        private ErrorBF errBF;
        private QueryBF query;

        public Ka_card_typeBF()
        {
            this.oda = new OracleDataAccess();
            this.errBF = new ErrorBF();
            this.query = new QueryBF();
        }

        //添加_卡类型对象
        /// <summary>
        /// 添加_卡类型对象
        /// </summary>
        /// <param name="bean">Ka_card_typeBE:卡类型BE</param>
        /// <param name="errString">返回错误标志</param>
        /// <param name="workID">创建人</param>
        public void Insert(CheckUpBE.Ka_card_typeBE bean, ref string errString, int workID)
        {
            // "0" means success; any other value is treated as an error code.
            String flag = "0";//返回错误标志
            QueryParameterCollection parameters = new QueryParameterCollection();

            parameters.Add("p_create_by", bean.Create_by, DbType.Int32);
            parameters.Add("p_use_state_id", bean.Use_state_id, DbType.Int32);
            parameters.Add("p_card_type_name", bean.Card_type_name, DbType.String);
            parameters.Add("p_persons", bean.Persons, DbType.Int32);
            parameters.Add("p_memo", bean.Memo, DbType.String);
            parameters.Add("p_key", bean.Key, DbType.String);
            // can_del comes from the bean, so the caller decides at creation whether the card type
            // may later be deleted.
            parameters.Add("p_can_del", bean.Can_del, DbType.Int32);
            parameters.Add("p_is_show", bean.Is_show, DbType.Int32);
            parameters.Add("p_is_defalt_show", bean.Is_defalt_show, DbType.Int32);
            // Placeholder value only; the parameter is switched to output just below.
            parameters.Add("p_flag", flag, DbType.String);
            
            // An output string needs a size to bind; 100 limits the returned code.
            parameters["p_flag"].Direction = ParameterDirection.Output;
            parameters["p_flag"].Size = 100;

            oda.Open();
            // Success is judged by the flag alone; the row count is unused.
            int result = oda.ExecuteNonQuery(CommandType.StoredProcedure, "ins_ka_card_type", parameters);
            flag = parameters["p_flag"].Value.ToString();
            // If the procedure throws, Close is not reached and the connection stays open.
            oda.Close();

            //执行不成功
            if (flag != "0")
            {
                // errString is written only on failure, so a reused variable must be cleared by
                // the caller.
                errBF.GetErrStrByCode(flag.ToString(), ref errString, workID);
            }
        }

        //修改_卡类型对象
        /// <summary>
        /// 修改_卡类型对象
        /// </summary>
        /// <param name="bean">Ka_card_typeBE:卡类型BE</param>
        /// <param name="errString">返回错误标志</param>
        /// <param name="workID">修改人</param>
        public void UpDate(CheckUpBE.Ka_card_typeBE bean, ref string errString, int workID)
        {
            String flag = "0";//返回错误标志
            QueryParameterCollection parameters = new QueryParameterCollection();
            parameters.Add("p_card_type_id", bean.Card_type_id, DbType.Int32);
            parameters.Add("p_modify_by", bean.Modify_by, DbType.Int32);
            parameters.Add("p_use_state_id", bean.Use_state_id, DbType.Int32);
            parameters.Add("p_card_type_name", bean.Card_type_name, DbType.String);
            parameters.Add("p_persons", bean.Persons, DbType.Int32);
            parameters.Add("p_memo", bean.Memo, DbType.String);
            // place is sent on every update, so saving an old bean can undo a reorder done through
            // UpDatePlace.
            parameters.Add("p_place", bean.Place, DbType.Int32);
            parameters.Add("p_key", bean.Key, DbType.String);
            parameters.Add("p_can_del", bean.Can_del, DbType.Int32);
            parameters.Add("p_is_show", bean.Is_show, DbType.Int32);
            parameters.Add("p_is_defalt_show", bean.Is_defalt_show, DbType.Int32);
            parameters.Add("p_flag", flag, DbType.String);

            parameters["p_flag"].Direction = ParameterDirection.Output;
            parameters["p_flag"].Size = 100;

            oda.Open();
            int result = oda.ExecuteNonQuery(CommandType.StoredProcedure, "upd_ka_card_type", parameters);
            flag = parameters["p_flag"].Value.ToString();
            oda.Close();

            //执行不成功
            if (flag != "0")
            {
                errBF.GetErrStrByCode(flag.ToString(), ref errString, workID);
            }
        }

        //删除_卡类型对象
        /// <summary>
        /// 删除_卡类型对象
        /// </summary>
        /// <param name="bean">Ka_card_typeBE:卡类型BE</param>
        /// <param name="errString">返回错误标志</param>
        /// <param name="workID">删除人</param>
        public void Delete(CheckUpBE.Ka_card_typeBE bean, ref string errString, int workID)
        {
            String flag = "0";//返回错误标志
            QueryParameterCollection parameters = new QueryParameterCollection();
            // Only the key is sent; a refusal from the procedure comes back through the flag.
            parameters.Add("p_card_type_id", bean.Card_type_id, DbType.Int32);
            parameters.Add("p_flag", flag, DbType.String);

            parameters["p_flag"].Direction = ParameterDirection.Output;
            parameters["p_flag"].Size = 100;


            oda.Open();
            int result = oda.ExecuteNonQuery(CommandType.StoredProcedure, "del_ka_card_type", parameters);
            flag = parameters["p_flag"].Value.ToString();
            oda.Close();

            //执行不成功
            if (flag != "0")
            {
                errBF.GetErrStrByCode(flag.ToString(), ref errString, workID);
            }
        }

        //得到所有Ka_card_type的值
        /// <summary>
        /// 得到所有Ka_card_type的值
        /// </summary>
        /// <returns>DataTable:表</returns>
        public DataTable GetAll()
        {
            // Reads through the view so state and user names come back with each card type.
            String sql = "select "
                            + " card_type_id " // card_type_id number Undefined 0 not null ,
                            + " , create_by " // create_by number Undefined -1 not null ,
                            + " , modify_by " // modify_by number Undefined -1 not null ,
                            + " , use_state_id " // use_state_id number Undefined -1 not null ,
                            + " , card_type_name " // card_type_name varchar2 Undefined -1 not null ,
                            + " , persons " // persons number Undefined -1 not null ,
                            + " , memo " // memo varchar2 Undefined -1 ,
                            + " , place " // place number Undefined -1 not null ,
                            + " , pym " // pym varchar2 Undefined -1 ,
                            + " , key " // key varchar2 Undefined -1 ,
                            + " , can_del " // can_del number Undefined -1 not null ,
                            + " , is_show " // is_show number Undefined -1 not null ,
                            + " , is_defalt_show " // is_defalt_show number Undefined -1 not null ,
                            + " ,create_time"
                            + " , modify_time "
                            + " ,use_state_name"
                            + " ,create_by_name"
                            + " ,modify_by_name"
                            + " from v_ka_card_type";

            return query.GetTable(sql);
        }

        //根据主键card_type_id得到某一个Ka_card_type的值
        /// <summary>
        /// 根据主键card_type_id得到某一个Ka_card_type的值
        /// </summary>
        /// <param name="card_type_id">int:主键card_type_id</param>
        /// <returns>DataTable:表</returns>
        public DataTable GetDateByID(int card_type_id)
        {
            // An unknown card_type_id yields an empty table, not null.
            String sql = "select "
                            + " card_type_id " // card_type_id number Undefined 0 not null ,
                            + " , create_by " // create_by number Undefined -1 not null ,
                            + " , modify_by " // modify_by number Undefined -1 not null ,
                            + " , use_state_id " // use_state_id number Undefined -1 not null ,
                            + " , card_type_name " // card_type_name varchar2 Undefined -1 not null ,
                            + " , persons " // persons number Undefined -1 not null ,
                            + " , memo " // memo varchar2 Undefined -1 ,
                            + " , place " // place number Undefined -1 not null ,
                            + " , pym " // pym varchar2 Undefined -1 ,
                            + " , key " // key varchar2 Undefined -1 ,
                            + " , can_del " // can_del number Undefined -1 not null ,
                            + " , is_show " // is_show number Undefined -1 not null ,
                            + " , is_defalt_show " // is_defalt_show number Undefined -1 not null ,
                            + " ,create_time"
                            + " , modify_time "
                            + " ,use_state_name"
                            + " ,create_by_name"
                            + " ,modify_by_name"
                            + " from v_ka_card_type where card_type_id = " + card_type_id;

            return query.GetTable(sql);
        }

        /// <summary>
        /// Writes place and modifier without the stored procedure or its flag; true only when
        /// exactly one row changed.
        /// </summary>
        public bool UpDatePlace(int id, int place,int workID)
        {
            String sql = "update ka_card_type set place = " + place+", modify_by = "+workID+" where card_type_id  = " + id;
            // An exception from the statement leaves the connection open because Close is skipped.
            oda.Open(); int result = oda.ExecuteNonQuery(sql); oda.Close();
            if (result == 1)
            {
                return true;
            }
            else
            {
                return false;
            }
        }
    }
}
