/*
 * Jb_wk_classBF saves and reads the class items assigned to one worker. InsOrUpd sends the worker
 * id, the class-id string and a workload count to the stored procedure ins_or_upd_jb_wk_class,
 * then turns a nonzero output flag into an error message through ErrorBF. GetDateByWorkerID reads
 * that worker's rows from the view v_jb_wk_class through QueryBF.
 */
using System;
using System.Data;
using System.Data.OracleClient;
using System.Windows;
using Websharp.Data;

namespace CheckUpBF
{
    public class Jb_wk_classBF
    {
        private OracleDataAccess oda;
        private ErrorBF errBF;
        private QueryBF query;

        public Jb_wk_classBF()
        {
            this.oda = new OracleDataAccess();
            this.errBF = new ErrorBF();
            this.query = new QueryBF();
        }

        //根据类项、工号批量插入或修改
        /// <summary>
        /// 根据类项、工号批量插入或修改
        /// </summary>
        /// <param name="p_worker_id">确定一个人</param>
        /// <param name="p_class_id_string">类项Id的集合’，‘分割</param>
        /// <param name="p_count">工作量</param>
        /// <param name="errString">返回错误标志</param>
        /// <param name="workID">有登陆者当前的身份</param>
        public void InsOrUpd(int p_worker_id, string p_class_id_string, int p_count, ref string errString, int workID)
        {
            String flag = "0";//返回错误标志
            QueryParameterCollection parameters = new QueryParameterCollection();
            parameters.Add("p_worker_id", p_worker_id, DbType.Int32);
            // The creator is the caller's workID, not a separate argument.
            parameters.Add("p_create_by", workID, DbType.Int32);
            parameters.Add("p_class_id_string", p_class_id_string, DbType.String);
            parameters.Add("p_count", p_count, DbType.Int32);
            parameters.Add("p_flag", flag, DbType.String);

            // p_flag is output-only: the procedure writes "0" on success or an error code, and
            // Size 100 reserves room for that text.
            parameters["p_flag"].Direction = ParameterDirection.Output;
            parameters["p_flag"].Size = 100;


            oda.Open();
            int result = oda.ExecuteNonQuery(CommandType.StoredProcedure, "ins_or_upd_jb_wk_class", parameters);
            flag = parameters["p_flag"].Value.ToString();
            oda.Close();

            //执行不成功
            if (flag != "0")
            {
                // errString is changed only on failure, so callers should set it before the call
                // and test it afterwards.
                errBF.GetErrStrByCode(flag.ToString(), ref errString, workID);
            }

        }
        //根据worker_id得到Jb_wk_class的值
        /// <summary>
        /// 根据worker_id得到Jb_wk_class的值
        /// </summary>
        /// <param name="workID">int:worker_id</param>
        /// <returns>DataTable:表</returns>
        public DataTable GetDateByWorkerID(int workID)
        {
            // workID is the worker_id filter here, not the logged-in user.
            String sql = "select  wk_class_id,client_class_id,class_name,client_class_type_name"
                + " from v_jb_wk_class where worker_id = " + workID;
            return query.GetTable(sql);
        }
    }
}
