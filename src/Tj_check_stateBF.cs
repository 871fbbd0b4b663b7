/*
 * Maintains tj_check_state rows. Insert, UpDate and Delete pass bean fields and an output p_flag
 * to ins_, upd_ and del_tj_check_state respectively, and ErrorBF turns a flag other than "0" into
 * the caller's errString. GetAll and GetDateByID query the view v_tj_check_state through QueryBF.
 * UpDatePlace rewrites the place column with direct SQL and reports success by row count. Each
 * write opens the shared OracleDataAccess for one command and closes it once the output has been
 * read.
 */
using System;
using Websharp.Data;
using System.Data;
using CheckUpBE;

namespace CheckUpBF
{
    public class Tj_check_stateBF
    {
        /// <summary>
        /// One connection object for the whole instance, opened and closed separately by each write
        /// method.
        /// </summary>
        private OracleDataAccess oda = null;
        private ErrorBF errBF;
        private QueryBF query;

        public Tj_check_stateBF()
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
        public void Insert(Tj_check_stateBE bean, ref string errString, int workID)
        {
            string _flag = "0";
            QueryParameterCollection _params = new QueryParameterCollection();
            _params.Add("p_create_by", bean.Create_by, DbType.Int32);
            _params.Add("p_use_state_id", bean.Use_state_id, DbType.Int32);
            _params.Add("p_check_state_name", bean.Check_state_name, DbType.String);
            _params.Add("p_memo", bean.Memo, DbType.String);
            _params.Add("p_key", bean.Key, DbType.String);
            _params.Add("p_can_del", bean.Can_del, DbType.Int32);
            _params.Add("p_is_show", bean.Is_show, DbType.Int32);
            _params.Add("p_is_defalt_show", bean.Is_defalt_show, DbType.Int32);
            _params.Add("p_flag", _flag, DbType.String);
            _params["p_flag"].Direction = ParameterDirection.Output;
            _params["p_flag"].Size = 100;
            oda.Open();
            int ret = oda.ExecuteNonQuery(CommandType.StoredProcedure, "ins_tj_check_state", _params);
            // The output value exists only after the procedure has run, so it is read here, before
            // Close.
            _flag = _params["p_flag"].Value.ToString();
            oda.Close();

            // A flag of "0" leaves errString as the caller passed it. Any other flag is resolved
            // to text by ErrorBF.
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
        public void UpDate(Tj_check_stateBE bean, ref string errString, int workID)
        {
            string _flag = "0";
            QueryParameterCollection _params = new QueryParameterCollection();
            _params.Add("p_check_state_id", bean.Check_state_id, DbType.Int32);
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
            int ret = oda.ExecuteNonQuery(CommandType.StoredProcedure, "upd_tj_check_state", _params);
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
        public void Delete(Tj_check_stateBE bean, ref string errString, int workID)
        {
            string _flag = "0";
            QueryParameterCollection _params = new QueryParameterCollection();
            _params.Add("p_check_state_id", bean.Check_state_id, DbType.Int32);
            _params.Add("p_flag", _flag, DbType.String);
            _params["p_flag"].Direction = ParameterDirection.Output;
            _params["p_flag"].Size = 100;
            oda.Open();
            int ret = oda.ExecuteNonQuery(CommandType.StoredProcedure, "del_tj_check_state", _params);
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
            string sql = "select  check_state_id , create_by , modify_by , use_state_id , check_state_name , memo , place , pym , key , can_del , is_show , is_defalt_show , create_time ,use_state_name,create_by_name,modify_by_name, modify_time from v_tj_check_state";
            return query.GetTable(sql);
        }
        //根据主键获取数据
        public DataTable GetDateByID(int check_state_id)
        {
            string sql = "select  check_state_id , create_by , modify_by , use_state_id , check_state_name , memo , place , pym , key , can_del , is_show , is_defalt_show , create_time , modify_time,use_state_name,create_by_name,modify_by_name from v_tj_check_state where check_state_id = " + check_state_id;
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
            string sql = "update tj_check_state set place = " + place + ", modify_by = " + workID + " where check_state_id  = " + id;
            oda.Open();
            int ret = oda.ExecuteNonQuery(sql);
            oda.Close();
            // Returns true only for exactly one affected row. A missing id gives 0 rows and false.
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
