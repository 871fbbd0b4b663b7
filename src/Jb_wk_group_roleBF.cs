/*
 * Keeps the role list of an operator group in Oracle. Insert replaces a group's roles: it calls
 * Delete to clear them, then inserts each role with its own ins_jb_wk_group_role call, and stops
 * with a MyException at the first failure. Both paths turn a non-"0" procedure flag into readable
 * text by running c_error_get_string_and_ins_log, which also receives the worker id. The Get
 * methods read the v_jb_wk_group_role view, either whole or filtered by group id.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Websharp.Data;
using CheckUpBE;
using System.Data;
namespace CheckUpBF
{
    public class Jb_wk_group_roleBF
    {
        /// <summary>
        /// Shared by every method. Each procedure or query opens it, runs, and closes it before the
        /// next one, so the loop in Insert opens and closes it once per role, and once more for an
        /// error lookup.
        /// </summary>
        private OracleDataAccess oda;

        public Jb_wk_group_roleBF()
        {
            oda = new OracleDataAccess();
        }

        #region 批量插入操作员组权限表
        /// <summary>
        /// 批量插入操作员组权限表
        /// </summary>
        /// <param name="group_id">操作员组ID</param>
        /// <param name="workerID">操作员ID</param>
        /// <param name="roleS">角色ID数组</param>
        /// <param name="errString">错误信息</param>
        public void Insert(int group_id, int workerID, IList<int> roleS, ref string errString)
        {
            //删除操作员组权限
            string p_flag = "0";
            // All existing roles of the group are removed before the new list is inserted, so the
            // call replaces the group's roles rather than adding to them. A delete failure puts
            // its message into p_flag, and the call stops before any insertion.
            Delete(ref p_flag, group_id ,workerID );
            // After Delete, p_flag holds either the untouched "0" or the looked-up message. Even
            // an empty message counts as failure here, because it is not "0".
            if (p_flag != "0")
            {
                errString = p_flag;
                // errString already carries the detailed delete message. The exception text is
                // general, so callers need errString for the detail.
                throw new MyException("保存操作员组权限过程中出现异常，请重新保存！");
            }
            
            //批量插入操作员组权限
            for (int i = 0; i < roleS.Count; i++)
            {
                QueryParameterCollection queryParameters = new QueryParameterCollection();
                queryParameters.Add("p_group_id", group_id, DbType.Int32);
                queryParameters.Add("p_role_id", roleS[i].ToString(), DbType.Int32);
                queryParameters.Add("p_worker_id", workerID, DbType.Int32);
                // p_flag is "0" on entering the loop and after each successful insert, so every
                // call starts its output flag at "0".
                queryParameters.Add("p_flag", p_flag, DbType.String);
                queryParameters["p_flag"].Direction = System.Data.ParameterDirection.Output;
                queryParameters["p_flag"].Size = 100;
                oda.Open();
                int j = oda.ExecuteNonQuery(CommandType.StoredProcedure, "ins_jb_wk_group_role", queryParameters);
                p_flag = queryParameters["p_flag"].Value.ToString();
                oda.Close();
                
                //获取数据库中错误码对应的错误信息并记录操作日志
                if (p_flag != "0")
                {
                    // The failed insert's flag becomes the input code of the lookup procedure,
                    // which returns the matching text in p_error_String.
                    QueryParameterCollection queryParameters1 = new QueryParameterCollection();
                    queryParameters1.Add("p_error_code", p_flag, DbType.String);
                    queryParameters1.Add("p_error_String", errString, DbType.String);
                    queryParameters1.Add("p_worker_id", workerID, DbType.Int32);
                    queryParameters1["p_error_String"].Direction = System.Data.ParameterDirection.Output;
                    oda.Open();
                    oda.ExecuteNonQuery(CommandType.StoredProcedure, "c_error_get_string_and_ins_log", queryParameters1);
                    oda.Close();
                    // Convert.ToString turns a DBNull result into an empty string, so errString is
                    // not left null by this step.
                    errString = Convert.ToString(queryParameters1["p_error_String"].Value);
                    // Throwing ends the loop, so roles after the failing one in the list are not
                    // sent.
                    throw new MyException("保存操作员组权限过程中出现异常，请重新保存！");
                }
            }//for_end
        }
        #endregion

        #region  删除操作员组权限【jb_wk_group_role】
        /// <summary>
        /// 删除操作员组权限【jb_wk_group_role】
        /// </summary>
        /// <param name="errString">错误信息</param>
        public void Delete(ref string errString, int group_id ,int  workerID)
        {
            // Delete keeps its own local flag and reports only through errString. A caller detects
            // failure by passing errString in as "0" and comparing it afterwards, as Insert does.
            string p_flag = "0";
            QueryParameterCollection queryParameters = new QueryParameterCollection();
            // Only the group id goes to del_jb_wk_group_role. workerID is used just for the error
            // lookup below.
            queryParameters.Add("p_group_id", group_id, DbType.Int32);
            queryParameters.Add("p_flag", p_flag, DbType.String);
            queryParameters["p_flag"].Direction = System.Data.ParameterDirection.Output;
            queryParameters["p_flag"].Size = 100;
            oda.Open();
            int i = oda.ExecuteNonQuery(CommandType.StoredProcedure, "del_jb_wk_group_role", queryParameters);
            p_flag = queryParameters["p_flag"].Value.ToString();
            oda.Close();
            
            //获取数据库中错误码对应的错误信息并记录操作日志
            if (p_flag != "0")
            {
                QueryParameterCollection queryParameters1 = new QueryParameterCollection();
                queryParameters1.Add("p_error_code", p_flag, DbType.String);
                // The current errString is the starting value of p_error_String. Because that
                // parameter is marked Output, the value read back after the call replaces it.
                queryParameters1.Add("p_error_String", errString, DbType.String);
                queryParameters1.Add("p_worker_id", workerID, DbType.Int32);
                queryParameters1["p_error_String"].Direction = System.Data.ParameterDirection.Output;
                oda.Open();
                oda.ExecuteNonQuery(CommandType.StoredProcedure, "c_error_get_string_and_ins_log", queryParameters1);
                oda.Close();
                // On success errString is left exactly as passed in, which is how Insert tells the
                // two outcomes apart.
                errString = Convert.ToString(queryParameters1["p_error_String"].Value);
            }
        }
        #endregion

        #region 获取操作员组权限数据(v_jb_wk_group_role)
        /// <summary>
        /// 获取操作员组权限数据(v_jb_wk_group_role)
        /// </summary>
        /// <returns></returns>
        public DataTable GetAll()
        {
            // Reads the whole view with no filter and no ORDER BY, so the row order is whatever
            // Oracle returns.
            string strSql = "select  group_id , role_id , worker_id , create_time , role_name , role_order_id , group_name , group_order_id from v_jb_wk_group_role";
            QueryParameterCollection queryParameters = new QueryParameterCollection();
            DataSet ds = new DataSet();
            oda.Open();
            // No parameters are added, so the parameterless ExecuteDataset overload runs here.
            if (queryParameters.Count > 0)
            {
                ds = oda.ExecuteDataset(CommandType.Text, strSql, queryParameters);
            }
            else
            {
                ds = oda.ExecuteDataset(CommandType.Text, strSql);
            }
            oda.Close();
            // Only the first table of the returned DataSet is handed back.
            return ds.Tables[0];
        }
        #endregion
        


        #region 根据操作员组ID获取操作员组权限数据(v_jb_wk_group_role)
        /// <summary>
        /// 根据操作员组ID获取操作员组权限数据(v_jb_wk_group_role)
        /// </summary>
        /// <param name="group_id">操作员组ID</param>
        /// <returns></returns>
        public DataTable GetDateByGroupID(int group_id)
        {
            // :group_id is an Oracle bind placeholder filled by the parameter named group_id
            // below, so the id is never pasted into the SQL text.
            string strSql = "select  group_id , role_id , worker_id , create_time , role_name , role_order_id , group_name , group_order_id from v_jb_wk_group_role where group_id = :group_id";
            QueryParameterCollection queryParameters = new QueryParameterCollection();
             queryParameters.Add("group_id", group_id, DbType.Int32);
            DataSet ds = new DataSet();
            oda.Open();
            // The group_id parameter is always present, so this is the branch that runs.
            if (queryParameters.Count > 0)
            {
                ds = oda.ExecuteDataset(CommandType.Text, strSql, queryParameters);
            }
            else
            {
                ds = oda.ExecuteDataset(CommandType.Text, strSql);
            }
            oda.Close();
            return ds.Tables[0];
        }
        #endregion
       
        #region 根据操作员组ID获取操作员组权限数据(v_jb_wk_group_role)
        /// <summary>
        /// 根据操作员组ID获取操作员组权限数据(v_jb_wk_group_role)
        /// </summary>
        /// <param name="group_id">操作员组ID</param>
        /// <returns></returns>
        public DataTable GetRoleByGroupID(int group_id)
        {
            // Uses the same filter as GetDateByGroupID but a different column list, including
            // parent_id, order_id and use_flag, in place of the group name and order columns.
            string strSql = "select  group_id , role_name , role_id , parent_id , order_id , use_flag , create_time from v_jb_wk_group_role where group_id = :group_id";
            QueryParameterCollection queryParameters = new QueryParameterCollection();
            queryParameters.Add("group_id", group_id, DbType.Int32);
            DataSet ds = new DataSet();
            oda.Open();
            if (queryParameters.Count > 0)
            {
                ds = oda.ExecuteDataset(CommandType.Text, strSql, queryParameters);
            }
            else
            {
                ds = oda.ExecuteDataset(CommandType.Text, strSql);
            }
            oda.Close();
            // Returns the first table of the result, whatever rows the filter matched.
            return ds.Tables[0];
        }
        #endregion
    }//class_end
}
