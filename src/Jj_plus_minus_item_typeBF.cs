using System;
using System.Data;
using System.Data.OracleClient;
using System.Windows;
using Websharp.Data;

namespace CheckUpBF
{
    /// <summary>
    /// Add/deduct item types can only be edited, listed and reordered here; there is no insert or
    /// delete.
    /// </summary>
    public class Jj_plus_minus_item_typeBF
    {
        private OracleDataAccess oda;
        private ErrorBF errBF;
        private QueryBF query;

        public Jj_plus_minus_item_typeBF()
        {
            this.oda = new OracleDataAccess();
            this.errBF = new ErrorBF();
            this.query = new QueryBF();
        }
        //修改_支/减项类型对象
       
        /// <summary>
        /// 修改_支/减项类型对象
        /// </summary>
        /// <param name="bean">Jj_plus_minus_item_typeBE:支/减项类型BE</param>
        /// <param name="errString">返回错误标志</param>
        /// <param name="workID">修改人</param>
        public void UpDate(CheckUpBE.Jj_plus_minus_item_typeBE bean, ref string errString, int workID)
        {
            // "0" means success; any other value is treated as an error code.
            String flag = "0";//返回错误标志
            QueryParameterCollection parameters = new QueryParameterCollection();
            // The type name is not passed, so an update cannot rename the entry.
            parameters.Add("p_plus_minus_item_type_id", bean.Plus_minus_item_type_id, DbType.Int32);
            parameters.Add("p_modify_by", bean.Modify_by, DbType.Int32);
            parameters.Add("p_use_state_id", bean.Use_state_id, DbType.Int32);
          
            parameters.Add("p_memo", bean.Memo, DbType.String);
            parameters.Add("p_place", bean.Place, DbType.Int32);
            parameters.Add("p_key", bean.Key, DbType.String);
            parameters.Add("p_is_show", bean.Is_show, DbType.Int32);
            parameters.Add("p_is_defalt_show", bean.Is_defalt_show, DbType.Int32);
            parameters.Add("p_flag", flag, DbType.String);

            // Output string parameters need a size to bind; 100 caps the returned code.
            parameters["p_flag"].Direction = ParameterDirection.Output;
            parameters["p_flag"].Size = 100;

            oda.Open();
            // Success is decided by the flag alone, not by the row count.
            int result = oda.ExecuteNonQuery(CommandType.StoredProcedure, "upd_jj_plus_minus_item_type", parameters);
            flag = parameters["p_flag"].Value.ToString();
            // If the procedure throws, Close is skipped and the connection remains open.
            oda.Close();

            //执行不成功
            if (flag != "0")
            {
                // errString is written only on failure and must be cleared by the caller
                // beforehand.
                errBF.GetErrStrByCode(flag.ToString(), ref errString, workID);
            }
        }

        //得到所有Jj_plus_minus_item_type的值
        /// <summary>
        /// 得到所有Jj_plus_minus_item_type的值
        /// </summary>
        /// <returns>DataTable:表</returns>
        public DataTable GetAll()
        {
            // Reads from the view so state and user names come back joined to each row.
            String sql = "select "
                            + " plus_minus_item_type_id " // plus_minus_item_type_id number Undefined 0 not null ,
                            + " , create_by " // create_by number Undefined -1 not null ,
                            + " , modify_by " // modify_by number Undefined -1 not null ,
                            + " , use_state_id " // use_state_id number Undefined -1 not null ,
                            + " , plus_minus_item_type_name " // plus_minus_item_type_name varchar2 Undefined -1 not null ,
                            + " , memo " // memo varchar2 Undefined -1 ,
                            + " , place " // place number Undefined -1 not null ,
                            + " , pym " // pym varchar2 Undefined -1 ,
                            + " , key " // key varchar2 Undefined -1 not null ,
                            + " , is_show " // is_show number Undefined -1 not null ,
                            + " , is_defalt_show " // is_defalt_show number Undefined -1 not null ,
                            + " , can_del " // can_del number Undefined -1 ,
                            + " , create_time " // create_time date Undefined -1 ,
                            + " , modify_time " // modify_time date Undefined -1 ,
                            + " , use_state_name " // use_state_name varchar2 Undefined -1 ,
                            + " , create_by_name" // create_by_name varchar2 Undefined -1
                            + " , modify_by_name" // modify_by_name varchar2 Undefined -1
                            + " from v_jj_plus_minus_item_type";

            return query.GetTable(sql);
        }

        //根据主键plus_minus_item_type_id得到某一个Jj_plus_minus_item_type的值
        /// <summary>
        /// 根据主键plus_minus_item_type_id得到某一个Jj_plus_minus_item_type的值
        /// </summary>
        /// <param name="plus_minus_item_type_id">int:主键plus_minus_item_type_id</param>
        /// <returns>DataTable:表</returns>
        public DataTable GetDateByID(int plus_minus_item_type_id)
        {
            // An id with no row yields an empty table rather than null.
            String sql = "select "
                            + " plus_minus_item_type_id " // plus_minus_item_type_id number Undefined 0 not null ,
                            + " , create_by " // create_by number Undefined -1 not null ,
                            + " , modify_by " // modify_by number Undefined -1 not null ,
                            + " , use_state_id " // use_state_id number Undefined -1 not null ,
                            + " , plus_minus_item_type_name " // plus_minus_item_type_name varchar2 Undefined -1 not null ,
                            + " , memo " // memo varchar2 Undefined -1 ,
                            + " , place " // place number Undefined -1 not null ,
                            + " , pym " // pym varchar2 Undefined -1 ,
                            + " , key " // key varchar2 Undefined -1 not null ,
                            + " , is_show " // is_show number Undefined -1 not null ,
                            + " , is_defalt_show " // is_defalt_show number Undefined -1 not null ,
                            + " , can_del " // can_del number Undefined -1 ,
                            + " , create_time " // create_time date Undefined -1 ,
                            + " , modify_time " // modify_time date Undefined -1 ,
                            + " , use_state_name " // use_state_name varchar2 Undefined -1 ,
                            + " , create_by_name" // create_by_name varchar2 Undefined -1
                            + " , modify_by_name" // modify_by_name varchar2 Undefined -1
                            + " from v_jj_plus_minus_item_type  where plus_minus_item_type_id = " + plus_minus_item_type_id;

            return query.GetTable(sql);
        }

        /// <summary>
        /// Writes place and modifier directly with no stored procedure or error flag; true only
        /// when exactly one row changed.
        /// </summary>
        public bool UpDatePlace(int id, int place,int workID)
        {
            String sql = "update jj_plus_minus_item_type set place = " + place+", modify_by = "+workID+" where plus_minus_item_type_id  = " + id;
            // An exception from the statement skips Close and leaves the connection open.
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
