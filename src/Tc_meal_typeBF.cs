/*
 * Maintains tc_meal_type rows with the same pattern as the other lookup classes. Each of Insert,
 * UpDate and Delete binds bean fields plus an output p_flag to its stored procedure, ins_, upd_ or
 * del_tc_meal_type. A flag other than "0" is translated into the caller's errString by ErrorBF.
 * GetAll and GetDateByID read the view v_tc_meal_type through QueryBF, and UpDatePlace rewrites
 * one row's place column with direct SQL. The connection is opened immediately before each command
 * and closed after its output or row count has been read.
 */
using System;
using Websharp.Data;
using System.Data;
using CheckUpBE;

namespace CheckUpBF
{
    public class Tc_meal_typeBF
    {
        /// <summary>
        /// Shared by Insert, UpDate, Delete and UpDatePlace. Each of them opens it for one command
        /// and then closes it.
        /// </summary>
        private OracleDataAccess oda = null;
        private ErrorBF errBF;
        private QueryBF query;

        public Tc_meal_typeBF()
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
        public void Insert(Tc_meal_typeBE bean, ref string errString, int workID)
        {
            string _flag = "0";
            QueryParameterCollection _params = new QueryParameterCollection();
            _params.Add("p_use_state_id", bean.Use_state_id, DbType.Int32);
            _params.Add("p_create_by", bean.Create_by, DbType.Int32);
            _params.Add("p_meal_type_name", bean.Meal_type_name, DbType.String);
            _params.Add("p_memo", bean.Memo, DbType.String);
            _params.Add("p_key", bean.Key, DbType.String);
            _params.Add("p_is_defalt_show", bean.Is_defalt_show, DbType.Int32);
            _params.Add("p_is_show", bean.Is_show, DbType.Int32);
            _params.Add("p_can_del", bean.Can_del, DbType.Int32);
            _params.Add("p_flag", _flag, DbType.String);
            _params["p_flag"].Direction = ParameterDirection.Output;
            _params["p_flag"].Size = 100;
            oda.Open();
            int ret = oda.ExecuteNonQuery(CommandType.StoredProcedure, "ins_tc_meal_type", _params);
            // Read only after the command has executed, since that is when the procedure's output
            // value is present in the parameter.
            _flag = _params["p_flag"].Value.ToString();
            oda.Close();

            // "0" means success and leaves errString untouched. Any other code is passed as text
            // to GetErrStrByCode, which writes the message into errString.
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
        public void UpDate(Tc_meal_typeBE bean, ref string errString, int workID)
        {
            string _flag = "0";
            QueryParameterCollection _params = new QueryParameterCollection();
            _params.Add("p_meal_type_id", bean.Meal_type_id, DbType.Int32);
            _params.Add("p_use_state_id", bean.Use_state_id, DbType.Int32);
            _params.Add("p_modify_by", bean.Modify_by, DbType.Int32);
            _params.Add("p_meal_type_name", bean.Meal_type_name, DbType.String);
            _params.Add("p_place", bean.Place, DbType.Int32);
            _params.Add("p_memo", bean.Memo, DbType.String);
            _params.Add("p_key", bean.Key, DbType.String);
            _params.Add("p_is_defalt_show", bean.Is_defalt_show, DbType.Int32);
            _params.Add("p_is_show", bean.Is_show, DbType.Int32);
            _params.Add("p_can_del", bean.Can_del, DbType.Int32);
            _params.Add("p_flag", _flag, DbType.String);
            _params["p_flag"].Direction = ParameterDirection.Output;
            _params["p_flag"].Size = 100;
            oda.Open();
            int ret = oda.ExecuteNonQuery(CommandType.StoredProcedure, "upd_tc_meal_type", _params);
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
        public void Delete(Tc_meal_typeBE bean, ref string errString, int workID)
        {
            string _flag = "0";
            QueryParameterCollection _params = new QueryParameterCollection();
            _params.Add("p_meal_type_id", bean.Meal_type_id, DbType.Int32);
            _params.Add("p_flag", _flag, DbType.String);
            _params["p_flag"].Direction = ParameterDirection.Output;
            _params["p_flag"].Size = 100;
            oda.Open();
            int ret = oda.ExecuteNonQuery(CommandType.StoredProcedure, "del_tc_meal_type", _params);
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
            string sql = "select  meal_type_id , use_state_id , create_by , modify_by , meal_type_name , memo , place , pym , key , can_del , is_show , is_defalt_show , create_time , modify_time, use_state_name,create_by_name,modify_by_name   from v_tc_meal_type";
            return query.GetTable(sql);
        }
        //根据主键获取数据
        public DataTable GetDateByID(int meal_type_id)
        {
            string sql = "select  meal_type_id , use_state_id , create_by , modify_by , meal_type_name , memo , place , pym , key , can_del , is_show , is_defalt_show , create_time , modify_time, use_state_name,create_by_name,modify_by_name   from v_tc_meal_type where meal_type_id = " + meal_type_id;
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
            string sql = "update tc_meal_type  set place = " + place + ", modify_by = " + workID + " where  meal_type_id  = " + id;
            oda.Open();
            int ret = oda.ExecuteNonQuery(sql);
            oda.Close();
            // The affected-row count must be exactly 1 for true. A non-matching id yields 0 and
            // false.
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
