using System;
using System.Data;
using System.Data.OracleClient;
using System.Windows;
using Websharp.Data;

namespace CheckUpBF
{
    /// <summary>
    /// Add/deduct kinds can only be edited, listed and reordered here; there is no insert or
    /// delete.
    /// </summary>
    public class Jj_plus_minus_kindBF
    {
        private OracleDataAccess oda;
        private ErrorBF errBF;
        private QueryBF query;

        public Jj_plus_minus_kindBF()
        {
            this.oda = new OracleDataAccess();
            this.errBF = new ErrorBF();
            this.query = new QueryBF();
        }

      
        //修改_支/减项类型对象
        /// <summary>
        /// 修改_支/减项类型对象
        /// </summary>
        /// <param name="bean">Jj_plus_minus_kindBE:支/减项类型BE</param>
        /// <param name="errString">返回错误标志</param>
        /// <param name="workID">修改人</param>
        public void UpDate(CheckUpBE.Jj_plus_minus_kindBE bean, ref string errString, int workID)
        {
            // "0" means success; any other returned value is an error code for ErrorBF.
            String flag = "0";//返回错误标志
            QueryParameterCollection parameters = new QueryParameterCollection();
            // The kind name is not sent, so this update cannot rename an entry.
            parameters.Add("p_plus_minus_kind_id", bean.Plus_minus_kind_id, DbType.Int32);
            parameters.Add("p_modify_by", bean.Modify_by, DbType.Int32);
            parameters.Add("p_use_state_id", bean.Use_state_id, DbType.Int32);
            parameters.Add("p_memo", bean.Memo, DbType.String);
            parameters.Add("p_place", bean.Place, DbType.Int32);
            parameters.Add("p_key", bean.Key, DbType.String);
            parameters.Add("p_is_show", bean.Is_show, DbType.Int32);
            parameters.Add("p_is_defalt_show", bean.Is_defalt_show, DbType.Int32);
            parameters.Add("p_flag", flag, DbType.String);

            // The output string needs a size to bind; 100 bounds the returned code.
            parameters["p_flag"].Direction = ParameterDirection.Output;
            parameters["p_flag"].Size = 100;

            oda.Open();
            // The row count is ignored; success comes only from the flag.
            int result = oda.ExecuteNonQuery(CommandType.StoredProcedure, "upd_jj_plus_minus_kind", parameters);
            flag = parameters["p_flag"].Value.ToString();
            // Close is skipped if the call throws.
            oda.Close();

            //执行不成功
            if (flag != "0")
            {
                // errString is filled only on failure, so callers must clear it first.
                errBF.GetErrStrByCode(flag.ToString(), ref errString, workID);
            }
        }

        //得到所有Jj_plus_minus_kind的值
        /// <summary>
        /// 得到所有Jj_plus_minus_kind的值
        /// </summary>
        /// <returns>DataTable:表</returns>
        public DataTable GetAll()
        {
            // Reads through the view to get state and user names alongside the row.
            String sql = "select "
                            + " plus_minus_kind_id " // plus_minus_kind_id number Undefined 0 not null ,
                            + " , create_by " // create_by number Undefined -1 not null ,
                            + " , modify_by " // modify_by number Undefined -1 not null ,
                            + " , use_state_id " // use_state_id number Undefined -1 not null ,
                            + " , plus_minus_kind_name " // plus_minus_kind_name varchar2 Undefined -1 not null ,
                            + " , memo " // memo varchar2 Undefined -1 ,
                            + " , place " // place number Undefined -1 not null ,
                            + " , pym " // pym varchar2 Undefined -1 ,
                            + " , key " // key varchar2 Undefined -1 not null ,
                            + " , is_show " // is_show number Undefined -1 not null ,
                            + " , can_del " // can_del number Undefined -1 ,
                            + " , is_defalt_show " // is_defalt_show number Undefined -1 not null ,
                            + " , create_time " // create_time date Undefined -1 ,
                            + " , modify_time " // modify_time date Undefined -1 ,
                            + " , use_state_name " // use_state_name varchar2 Undefined -1 ,
                            + " , create_by_name" // create_by_name varchar2 Undefined -1
                            + " , modify_by_name" // modify_by_name varchar2 Undefined -1
                            + " from v_jj_plus_minus_kind";

            return query.GetTable(sql);
        }

        //根据主键plus_minus_kind_id得到某一个Jj_plus_minus_kind的值
        /// <summary>
        /// 根据主键plus_minus_kind_id得到某一个Jj_plus_minus_kind的值
        /// </summary>
        /// <param name="plus_minus_kind_id">int:主键plus_minus_kind_id</param>
        /// <returns>DataTable:表</returns>
        public DataTable GetDateByID(int plus_minus_kind_id)
        {
            // The int id cannot change the statement's shape; an unknown id gives an empty table.
            String sql = "select "
                            + " plus_minus_kind_id " // plus_minus_kind_id number Undefined 0 not null ,
                            + " , create_by " // create_by number Undefined -1 not null ,
                            + " , modify_by " // modify_by number Undefined -1 not null ,
                            + " , use_state_id " // use_state_id number Undefined -1 not null ,
                            + " , plus_minus_kind_name " // plus_minus_kind_name varchar2 Undefined -1 not null ,
                            + " , memo " // memo varchar2 Undefined -1 ,
                            + " , place " // place number Undefined -1 not null ,
                            + " , pym " // pym varchar2 Undefined -1 ,
                            + " , key " // key varchar2 Undefined -1 not null ,
                            + " , is_show " // is_show number Undefined -1 not null ,
                            + " , can_del " // can_del number Undefined -1 ,
                            + " , is_defalt_show " // is_defalt_show number Undefined -1 not null ,
                            + " , create_time " // create_time date Undefined -1 ,
                            + " , modify_time " // modify_time date Undefined -1 ,
                            + " , use_state_name " // use_state_name varchar2 Undefined -1 ,
                            + " , create_by_name" // create_by_name varchar2 Undefined -1
                            + " , modify_by_name" // modify_by_name varchar2 Undefined -1
                            + " from v_jj_plus_minus_kind  where plus_minus_kind_id = " + plus_minus_kind_id;

            return query.GetTable(sql);
        }

        /// <summary>
        /// Bypasses the procedure and writes place and modifier directly; returns true only for
        /// exactly one updated row, false for a missing id.
        /// </summary>
        public bool UpDatePlace(int id, int place, int workID)
        {
            String sql = "update jj_plus_minus_kind set place = " + place + ", modify_by = " + workID + " where plus_minus_kind_id  = " + id;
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
