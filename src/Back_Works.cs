/*
 * Answers permission questions about workers by querying the v_worker_fun_group__role view through
 * one OracleDataAccess instance per Back_Works object. The two GetFunctionListByWorkerID overloads
 * and IsHavePower bind values as Oracle parameters, open the connection, fill a DataSet, close it
 * and use the first table. The three fixed yes/no checks format the worker ID into the SQL with a
 * set FATHER_NAME and CTRL_NAME pair. They open the connection only if it is closed, leave it
 * open, and return true when any row comes back.
 */
using System;
using System.Linq;
using Websharp.Data;
using System.Data;

namespace CheckUpBF
{
    public class Back_Works
    {
        /// <summary>
        /// Shared by every method of this instance; some methods close it after use and others
        /// leave it open.
        /// </summary>
        private OracleDataAccess oda;
        public Back_Works()
        {
            oda = new OracleDataAccess();
        }

        /// <summary>
        /// 获取某个工人的权限列表
        /// </summary>
        /// <param name="worker_id"></param>
        /// <returns></returns>
        public DataTable GetFunctionListByWorkerID(int worker_id, string frm_name)
        {
            // Filters by both the parent form name and the worker, so a worker with rows only
            // under other forms gets an empty table, not an error.
            string sql = @"select  WORKER_ID , FUN_CTRL_ID , FATHER , NAME_ON_CTRL , CTRL_NAME , USE_STATE_ID , MEMO , PLACE , PYM , KEY , IS_SHOW , IS_DEFALT_SHOW , WORKER_NAME , REAL_NAME , DEPA_NAME , USE_FLAG , ORDER_ID , FUNCTION_ID , GROUP_ID , GROUP_NAME , ROLE_ID , ROLE_NAME , FUNCTION_NAME from v_worker_fun_group__role where FATHER_NAME = :frm_name and worker_id= :worker_id";
            QueryParameterCollection parameters = new QueryParameterCollection();
            parameters.Add("worker_id", worker_id, DbType.Int32);
            parameters.Add("FRM_NAME", frm_name, DbType.String);
            DataSet ds = new DataSet();
            oda.Open();
            if (parameters.Count > 0)
            {
                ds = oda.ExecuteDataset(CommandType.Text, sql, parameters);
            }
            else
            {
                ds = oda.ExecuteDataset(CommandType.Text, sql);
            }
            oda.Close();
            return ds.Tables[0];
        }

        public bool GetModifyCustomerInfo(int worker_id)
        {
            // Only ctrl_name is selected and it is fixed, so DISTINCT yields at most one row: true
            // for one row, false for none.
            string sql = string.Format(@"  select distinct ctrl_name from v_worker_fun_group__role where FATHER_NAME = 'MainForm' and ctrl_name='客户信息维护' and worker_id={0} ", worker_id);
            // Opens only when IsClosed reports it closed and does not close afterwards, so the
            // connection is still open when this call returns.
            if (oda.IsClosed)
            {
                oda.Open();
            }
            DataTable dt = oda.ExecuteDataset(sql).Tables[0];

            return dt.Rows.Count == 0 ? false : true;
        }

        /// <summary>
        /// 获取是否能修改卡实收金额
        /// </summary>
        /// <param name="worker_id"></param>
        /// <returns></returns>
        public bool IsCanModifyCardRealMoeny(int worker_id)
        {
            // Same check as GetModifyCustomerInfo, keyed on a different parent and control name
            // pair.
            string sql = string.Format(@"  select distinct ctrl_name from v_worker_fun_group__role where FATHER_NAME = 'barButtonItem89' and ctrl_name='UpdateRealMoney' and worker_id={0} ", worker_id);
            if (oda.IsClosed)
            {
                oda.Open();
            }
            DataTable dt = oda.ExecuteDataset(sql).Tables[0];

            return dt.Rows.Count == 0 ? false : true;
        }

        /// <summary>
        /// 获取是否能维护套餐
        /// </summary>
        /// <param name="worker_id"></param>
        /// <returns></returns>
        public bool IsSetMealRole(int worker_id)
        {
            string sql = string.Format(@"  select distinct ctrl_name from v_worker_fun_group__role where FATHER_NAME = 'MainForm' and ctrl_name='barLargeButtonItem54' and worker_id={0} ", worker_id);
            if (oda.IsClosed)
            {
                oda.Open();
            }
            DataTable dt = oda.ExecuteDataset(sql).Tables[0];

            return dt.Rows.Count == 0 ? false : true;
        }

        /// <summary>
        /// 获取某个工人的权限列表
        /// </summary>
        /// <param name="worker_id"></param>
        /// <returns></returns>
        public DataTable GetFunctionListByWorkerID(int worker_id)
        {
            // The subquery may return several rows. Every module listed in the worker's rows in
            // the view is matched.
            string sql = @"select  WORKER_ID , FUN_CTRL_ID , FATHER , NAME_ON_CTRL , CTRL_NAME , USE_STATE_ID , MEMO , PLACE , PYM , KEY , IS_SHOW , IS_DEFALT_SHOW , WORKER_NAME , REAL_NAME , DEPA_NAME , USE_FLAG , ORDER_ID , FUNCTION_ID , GROUP_ID , GROUP_NAME , ROLE_ID , ROLE_NAME , FUNCTION_NAME,FRM_NAME from v_worker_fun_group__role where father in (select ctrl_mdl_id from V_WORKER_FUN_GROUP__ROLE t where WORKER_ID = :worker_id )";
            // The query above has no outer worker_id filter, so it returns rows of any worker
            // whose FATHER is in this worker's module list. It also adds FRM_NAME to the columns
            // of the two-argument overload.
            QueryParameterCollection parameters = new QueryParameterCollection();
            parameters.Add("worker_id", worker_id, DbType.Int32);
            DataSet ds = new DataSet();
            oda.Open();
            if (parameters.Count > 0)
            {
                ds = oda.ExecuteDataset(CommandType.Text, sql, parameters);
            }
            else
            {
                ds = oda.ExecuteDataset(CommandType.Text, sql);
            }
            oda.Close();
            return ds.Tables[0];
        }
        /// <summary>
        /// 指定的工作ID是否能操作该控件
        /// </summary>
        /// <param name="ctrl_name">控件名称</param>
        /// <param name="work_id">工作ID</param>
        /// <returns></returns>
        public bool IsHavePower(string ctrl_name, int work_id)
        {
            bool flag = false;
            string sql = @" select  WORKER_ID , CTRL_NAME from v_worker_fun_group__role where  CTRL_NAME= :p_ctrl_name and  worker_id= " + work_id;
            QueryParameterCollection parameters = new QueryParameterCollection();
            // Trim removes surrounding spaces from the control name before comparison; a null
            // ctrl_name throws NullReferenceException here, before any query runs.
            parameters.Add("p_ctrl_name", ctrl_name.Trim(), DbType.String);
            oda.Open();
            // The worker ID is concatenated into the SQL text while the control name is bound as a
            // parameter.
            DataSet ds = oda.ExecuteDataset(CommandType.Text, sql, parameters);
            oda.Close();
            // Any number of matching rows above zero grants the power; duplicates do not change
            // the answer.
            if (ds.Tables[0].Rows.Count > 0)
            {
                flag = true;
            }
            else
            {
                flag = false;
            }
            return flag;
        }
    }
}
