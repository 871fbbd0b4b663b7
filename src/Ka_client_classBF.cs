/*
 * Manages client class records. Insert, UpDate and Delete each copy fields from a
 * Ka_client_classBE bean into a parameter set and run one stored procedure on the shared
 * OracleDataAccess. Each of those three opens the connection, executes, reads the output p_flag
 * and then closes, and a flag other than "0" is turned into errString by ErrorBF using the
 * caller's workID. The read methods send SQL against the view v_ka_client_class through QueryBF:
 * GetAll returns the raw column names, while GetAll1 and GetDateByID give the same columns Chinese
 * captions. UpDatePlace skips the procedures and reports success only when the update returns
 * exactly 1.
 */
using System;
using System.Linq;
using System.Data;
using CheckUpBE;
using Websharp.Data;
using CommonHelper;

namespace CheckUpBF
{
    public class Ka_client_classBF
    {
        /// <summary>
        /// One data-access object per instance, used by every write method and by UpDatePlace; each
        /// of them opens it before executing and closes it afterwards, so concurrent calls on one
        /// instance would share this single object.
        /// </summary>
        OracleDataAccess oda;
        /// <summary>
        /// Turns a non-"0" procedure flag into error text for the caller.
        /// </summary>
        ErrorBF errBF;
        /// <summary>
        /// Runs the select statements used by the read methods.
        /// </summary>
        QueryBF query;
        public Ka_client_classBF()
        {
            oda = new OracleDataAccess();
            errBF = new ErrorBF();
            query = new QueryBF();
        }

        /// <summary>
        /// 新增等级信息
        /// </summary>
        public void Insert(Ka_client_classBE bean, ref string errString, int workID)
        {
            // Starts as "0", the value the check below treats as success; the procedure overwrites
            // it through the output parameter.
            string flag = "0";
            QueryParameterCollection para = new QueryParameterCollection();
            // A new record carries no id or place: only type, creator, state, memo, deletable flag
            // and name are sent.
            para.Add("p_client_class_type_id", bean.Client_class_type_id, DbType.Int32);
            para.Add("p_create_by", bean.Create_by, DbType.Int32);
            para.Add("p_use_state_id", bean.Use_state_id, DbType.Int32);
            para.Add("p_memo", bean.Memo, DbType.String);
            para.Add("p_can_del", bean.Can_del, DbType.Int32);
            para.Add("p_class_name", bean.Class_name, DbType.String);
            para.Add("p_flag", flag, DbType.String);
            // p_flag becomes an output parameter so the procedure can hand back its status code; a
            // string output parameter needs a Size, here room for 100 characters.
            para["p_flag"].Direction = ParameterDirection.Output;
            para["p_flag"].Size = 100;

            oda.Open();
            int result = oda.ExecuteNonQuery(CommandType.StoredProcedure, "ins_ka_client_class", para);

            // Read after the call, once the procedure has filled the output parameter, and before
            // the connection is closed.
            flag = para["p_flag"].Value.ToString();
            oda.Close();

            ///判断执行是否成功
            if (flag != "0")
            {
                // Any code other than "0" goes with workID to ErrorBF, which receives errString by
                // reference; when the flag is "0", errString stays as the caller passed it.
                errBF.GetErrStrByCode(flag.ToString(), ref errString, workID);
            }
        }
        /// <summary>
        /// 编辑等级信息
        /// </summary>
        public void UpDate(Ka_client_classBE bean, ref string errString, int workID)
        {
            string flag = "0";
            QueryParameterCollection para = new QueryParameterCollection();
            // Unlike Insert, the row is identified by Client_class_id, and Modify_by and Place are
            // sent in place of Create_by.
            para.Add("p_client_class_id", bean.Client_class_id, DbType.Int32);
            para.Add("p_client_class_type_id", bean.Client_class_type_id, DbType.Int32);
            para.Add("p_modify_by", bean.Modify_by, DbType.Int32);
            para.Add("p_use_state_id", bean.Use_state_id, DbType.Int32);
            para.Add("p_place", bean.Place, DbType.Int32);
            para.Add("p_memo", bean.Memo, DbType.String);
            para.Add("p_can_del", bean.Can_del, DbType.Int32);
            para.Add("p_class_name", bean.Class_name, DbType.String);
            para.Add("p_flag", flag, DbType.String);
            para["p_flag"].Direction = ParameterDirection.Output;
            para["p_flag"].Size = 100;

            oda.Open();
            int result = oda.ExecuteNonQuery(CommandType.StoredProcedure, "upd_ka_client_class", para);

            flag = para["p_flag"].Value.ToString();
            oda.Close();

            ///判断执行是否成功
            if (flag != "0")
            {
                errBF.GetErrStrByCode(flag.ToString(), ref errString, workID);
            }
        }
        /// <summary>
        /// 删除等级信息
        /// </summary>
        public void Delete(Ka_client_classBE bean, ref string errString, int workID)
        {
            string flag = "0";
            QueryParameterCollection para = new QueryParameterCollection();
            // Only the id is sent; any refusal from the procedure comes back as a non-"0" p_flag
            // and is handled like Insert's.
            para.Add("p_client_class_id", bean.Client_class_id, DbType.Int32);
            para.Add("p_flag", flag, DbType.String);
            para["p_flag"].Direction = ParameterDirection.Output;
            para["p_flag"].Size = 100;

            oda.Open();
            int result = oda.ExecuteNonQuery(CommandType.StoredProcedure, "del_ka_client_class", para);

            flag = para["p_flag"].Value.ToString();
            oda.Close();

            ///判断执行是否成功
            if (flag != "0")
            {
                errBF.GetErrStrByCode(flag.ToString(), ref errString, workID);
            }
        }

        /// <summary>
        /// 查询等级信息
        /// </summary>
        public DataTable GetAll()
        {
            // Raw view column names, with no filter and no ordering.
            string sql = @" select  client_class_id , class_name ,client_class_type_id ,client_class_type_name , create_by  , modify_by  , use_state_id , place , memo , can_del , create_time , modify_time ,  use_state_name , create_by_name , modify_by_name  from v_ka_client_class";

            return query.GetTable(sql);
        }


        /// <summary>
        /// 根据等级名称查询等级ID
        /// </summary>
        public string GetIDByName(string class_name)
        {
            // A null name becomes an empty string and each single quote is doubled so the value
            // stays inside the SQL literal, e.g. a'b is sent as 'a''b'; the method returns
            // whatever QueryBF.GetScalar yields.
            string sql = @" select  client_class_id  from v_ka_client_class where class_name='" + (class_name ?? "").Replace("'", "''") + "'";

            return query.GetScalar(sql);
        }


        /// <summary>
        /// 查询等级信息用于标题显示
        /// </summary>
        public DataTable GetAll1()
        {
            // Same columns as GetAll, aliased with Chinese captions so a grid can use them
            // directly as headings.
            string sql = @" select  client_class_id 编号, class_name 等级名称,client_class_type_id 等级类型编号,client_class_type_name 等级类型名称, create_by 创建人ID , modify_by 修改人ID , use_state_id 使用状态ID, place 排序位置, memo 备注, can_del 是否可以删除, create_time 创建时间, modify_time 修改时间,  use_state_name 使用状态, create_by_name 创建人, modify_by_name 修改人 from v_ka_client_class";

            return query.GetTable(sql);
        }


        /// <summary>
        /// 根据ID查询等级信息
        /// </summary>
        public DataTable GetDateByID(int client_class_id)
        {
            // The int id is appended to the where clause, e.g. 5 gives "where client_class_id =
            // 5"; the columns carry the GetAll1 captions, not the raw names of GetAll.
            string sql = @" select  client_class_id 编号, class_name 等级名称,client_class_type_id 等级类型编号,client_class_type_name 等级类型名称, create_by 创建人ID , modify_by 修改人ID , use_state_id 使用状态ID, place 排序位置, memo 备注, can_del 是否可以删除, create_time 创建时间, modify_time 修改时间,  use_state_name 使用状态, create_by_name 创建人, modify_by_name 修改人 from v_ka_client_class  where client_class_id = " + client_class_id;

            return query.GetTable(sql);
        }

        /// <summary>
        /// 修改位置
        /// </summary>
        /// <param name="id">当前栏目Id</param>
        /// <param name="place">当前位置</param>
        public bool UpDatePlace(int id, int place, int workID)
        {
            // Plain SQL against v_ka_client_class sets the sort position and records workID as
            // modify_by; no procedure or p_flag is involved, so ErrorBF is not consulted.
            string sql = @"update v_ka_client_class  set place = " + place + ", modify_by = "+ workID +" where client_class_id  = " + id;
            oda.Open();
            int result = oda.ExecuteNonQuery(sql);
            oda.Close();
            // True only when ExecuteNonQuery returns 1; any other result, such as 0 for an id with
            // no match, gives false.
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
