/*
 * Edits existing tj_auditing_state rows and reads them back. UpDate is the only stored-procedure
 * call in this class: it sends bean fields and an output p_flag to upd_tj_auditing_state, and a
 * flag other than "0" is turned into errString text through ErrorBF. GetAll and GetDateByID read
 * the view v_tj_auditing_state via QueryBF. UpDatePlace sets the place column with plain SQL.
 */
using System;
using Websharp.Data;
using System.Data;
using CheckUpBE;

namespace CheckUpBF
{
    public class Tj_auditing_stateBF
    {
        private OracleDataAccess oda = null;
        private ErrorBF errBF;
        private QueryBF query;

        public Tj_auditing_stateBF()
        {
            oda = new OracleDataAccess();
            errBF = new ErrorBF();
            query = new QueryBF();
        }
        /// <summary>
        /// 更新数据
        /// </summary>
        /// <param name="bean">包含字段属性的值的实体类型</param>
        /// <param name="errString">错误信息</param>
        public void UpDate(Tj_auditing_stateBE bean, ref string errString, int workID)
        {
            string _flag = "0";
            QueryParameterCollection _params = new QueryParameterCollection();
            _params.Add("p_auditing_state_id", bean.Auditing_state_id, DbType.Int32);
            _params.Add("p_modify_by", bean.Modify_by, DbType.Int32);
            _params.Add("p_use_state_id", bean.Use_state_id, DbType.Int32);
            _params.Add("p_memo", bean.Memo, DbType.String);
            _params.Add("p_place", bean.Place, DbType.Int32);
            _params.Add("p_key", bean.Key, DbType.String);
            _params.Add("p_is_show", bean.Is_show, DbType.Int32);
            _params.Add("p_is_defalt_show", bean.Is_defalt_show, DbType.Int32);
            _params.Add("p_flag", _flag, DbType.String);
            _params["p_flag"].Direction = ParameterDirection.Output;
            _params["p_flag"].Size = 100;
            oda.Open();
            int ret = oda.ExecuteNonQuery(CommandType.StoredProcedure, "upd_tj_auditing_state", _params);
            _flag = _params["p_flag"].Value.ToString();
            oda.Close();

            // errString is changed only for a flag other than "0", and ErrorBF produces the text
            // for that code.
            if (_flag != "0")
            {
                errBF.GetErrStrByCode(_flag.ToString(), ref errString, workID);
            }
        }
        //获取全部数据
        public DataTable GetAll()
        {
            string sql = "select  auditing_state_id , create_by , modify_by , use_state_id , auditing_state_name , memo , place , pym , key , can_del , is_show , is_defalt_show , create_time , modify_time ,use_state_name,create_by_name,modify_by_name  from v_tj_auditing_state";
            return query.GetTable(sql);
        }
        //根据主键获取数据
        public DataTable GetDateByID(int auditing_state_id)
        {
            string sql = "select  auditing_state_id , create_by , modify_by , use_state_id , auditing_state_name , memo , place , pym , key , can_del , is_show , is_defalt_show , create_time , modify_time,use_state_name,create_by_name,modify_by_name  from v_tj_auditing_state where auditing_state_id = " + auditing_state_id;
            return query.GetTable(sql);
        }
        /// <summary>
        /// 更新顺序
        /// </summary>
        /// <param name="id"></param>
        /// <param name="place"></param>
        /// <returns></returns>
        public bool UpDatePlace(int id, int place, int workID)
        {
            string sql = "update tj_auditing_state set place = " + place + ", modify_by = " + workID + " where auditing_state_id  = " + id;
            oda.Open();
            int ret = oda.ExecuteNonQuery(sql);
            oda.Close();
            // True only when exactly one row was updated. A non-matching id gives false.
            if (1 == ret)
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
