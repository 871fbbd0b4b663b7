/*
 * Maintains tj_guide_b_state rows, whose columns are named guide_back_state_id and
 * guide_back_state_name. Insert, UpDate and Delete call ins_, upd_ and del_tj_guide_b_state with
 * bean fields and an output p_flag. ErrorBF converts a flag other than "0" into the caller's
 * errString. Reads go through QueryBF against the view v_tj_guide_b_state, and UpDatePlace changes
 * only place and modify_by with direct SQL. The shared OracleDataAccess is opened right before
 * each write and closed right after its result is read.
 */
using System;
using Websharp.Data;
using System.Data;
using CheckUpBE;

namespace CheckUpBF
{
    public class Tj_guide_b_stateBF
    {
        /// <summary>
        /// Reused across all write methods, each of which opens and closes it around a single
        /// command.
        /// </summary>
        private OracleDataAccess oda = null;
        private ErrorBF errBF;
        private QueryBF query;

        public Tj_guide_b_stateBF()
        {
            oda = new OracleDataAccess();
            errBF = new ErrorBF();
            query = new QueryBF();
        }
        /// <summary>
        /// 新增数据
        /// </summary>
        /// <param name="bean">包含字段属性的值的实体类型</param>
        /// <param name="errString">错误信息</param>
        public void Insert(Tj_guide_b_stateBE bean, ref string errString, int workID)
        {
            string _flag = "0";
            QueryParameterCollection _params = new QueryParameterCollection();
            _params.Add("p_use_state_id", bean.Use_state_id, DbType.Int32);
            _params.Add("p_create_by", bean.Create_by, DbType.Int32);
            _params.Add("p_guide_back_state_name", bean.Guide_back_state_name, DbType.String);
            _params.Add("p_memo", bean.Memo, DbType.String);
            _params.Add("p_key", bean.Key, DbType.String);
            _params.Add("p_is_show", bean.Is_show, DbType.Int32);
            _params.Add("p_is_defalt_show", bean.Is_defalt_show, DbType.Int32);
            _params.Add("p_flag", _flag, DbType.String);
            _params["p_flag"].Direction = ParameterDirection.Output;
            _params["p_flag"].Size = 100;
            oda.Open();
            int ret = oda.ExecuteNonQuery(CommandType.StoredProcedure, "ins_tj_guide_b_state", _params);
            // Read after execution, because the procedure sets the output parameter only when it
            // runs.
            _flag = _params["p_flag"].Value.ToString();
            oda.Close();

            // "0" is success and leaves errString alone. Any other code is handed to ErrorBF,
            // which fills errString.
            if (_flag != "0")
            {
                errBF.GetErrStrByCode(_flag.ToString(), ref errString, workID);
            }
        }

        /// <summary>
        /// 更新数据
        /// </summary>
        /// <param name="bean">包含字段属性的值的实体类型</param>
        /// <param name="errString">错误信息</param>
        public void UpDate(Tj_guide_b_stateBE bean, ref string errString, int workID)
        {
            string _flag = "0";
            QueryParameterCollection _params = new QueryParameterCollection();
            _params.Add("p_guide_back_state_id", bean.Guide_back_state_id, DbType.Int32);
            _params.Add("p_use_state_id", bean.Use_state_id, DbType.Int32);
            _params.Add("p_modify_by", bean.Modify_by, DbType.Int32);
            _params.Add("p_guide_back_state_name", bean.Guide_back_state_name, DbType.String);
            _params.Add("p_memo", bean.Memo, DbType.String);
            _params.Add("p_place", bean.Place, DbType.Int32);
            _params.Add("p_key", bean.Key, DbType.String);
            _params.Add("p_is_show", bean.Is_show, DbType.Int32);
            _params.Add("p_is_defalt_show", bean.Is_defalt_show, DbType.Int32);
            _params.Add("p_flag", _flag, DbType.String);
            _params["p_flag"].Direction = ParameterDirection.Output;
            _params["p_flag"].Size = 100;
            oda.Open();
            int ret = oda.ExecuteNonQuery(CommandType.StoredProcedure, "upd_tj_guide_b_state", _params);
            _flag = _params["p_flag"].Value.ToString();
            oda.Close();

            if (_flag != "0")
            {
                errBF.GetErrStrByCode(_flag.ToString(), ref errString, workID);
            }
        }


        /// <summary>
        /// 删除一条数据
        /// </summary>
        /// <param name="bean">包含值的实体</param>
        /// <param name="errString">错误信息</param>
        public void Delete(Tj_guide_b_stateBE bean, ref string errString, int workID)
        {
            string _flag = "0";
            QueryParameterCollection _params = new QueryParameterCollection();
            _params.Add("p_guide_back_state_id", bean.Guide_back_state_id, DbType.Int32);
            _params.Add("p_flag", _flag, DbType.String);
            _params["p_flag"].Direction = ParameterDirection.Output;
            _params["p_flag"].Size = 100;
            oda.Open();
            int ret = oda.ExecuteNonQuery(CommandType.StoredProcedure, "del_tj_guide_b_state", _params);
            _flag = _params["p_flag"].Value.ToString();
            oda.Close();

            if (_flag != "0")
            {
                errBF.GetErrStrByCode(_flag.ToString(), ref errString, workID);
            }
        }
        //获取全部数据
        public DataTable GetAll()
        {
            string sql = "select  guide_back_state_id , use_state_id , create_by , modify_by , guide_back_state_name , memo , place , pym , key , can_del , is_show , is_defalt_show , create_time ,modify_time , use_state_name,create_by_name,modify_by_name from v_tj_guide_b_state";
            return query.GetTable(sql);
        }
        //根据主键获取数据
        public DataTable GetDateByID(int guide_back_state_id)
        {
            string sql = "select  guide_back_state_id , use_state_id , create_by , modify_by , guide_back_state_name , memo , place , pym , key , can_del , is_show , is_defalt_show , create_time , modify_time,use_state_name,create_by_name,modify_by_name from v_tj_guide_b_state where guide_back_state_id = " + guide_back_state_id;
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
            string sql = "update tj_guide_b_state set place = " + place + ", modify_by = " + workID + " where guide_back_state_id  = " + id;
            oda.Open();
            int ret = oda.ExecuteNonQuery(sql);
            oda.Close();
            // True only when exactly one row was affected. Zero matching rows give false.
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
