/*
 * Checks whether a worker is linked to a function by calling a stored procedure with the worker id
 * and the function id, then reading an integer code from the output p_flag. Both methods take the
 * same steps against different procedures, is_worker_has_function and Worker_Has_function.
 */
using System;
using System.Data;
using System.Data.OracleClient;
using Websharp.Data;
using CheckUpInterFace;
using CheckUpBE;
namespace CheckUpBF
{
    /// <summary>
    /// WorkerBF 的摘要说明
    /// </summary>
    public class WorkerBF
    {
        /// <summary>
        /// Shared by both methods, and opened and closed around each procedure call.
        /// </summary>
        OracleDataAccess oda;
        public WorkerBF()
        {
            oda = new OracleDataAccess();
        }


        /// <summary>
        /// 根据人员ID,功能ID查询人员关联功能
        /// </summary>
        /// <param name="workerID"></param>
        /// <returns></returns>
        public bool WkHasfun(int workerID, int funID)
        {
            int flag = 0;

            QueryParameterCollection para = new QueryParameterCollection();
            para.Add("p_worker_id", workerID, DbType.Int32);
            para.Add("p_fun_ID", funID, DbType.Int32);
            para.Add("p_flag", flag, DbType.Int32);
            // Integer output parameter that carries the procedure's answer code.
            para["p_flag"].Direction = ParameterDirection.Output;

            oda.Open();
            int flagString = oda.ExecuteNonQuery(CommandType.StoredProcedure, "is_worker_has_function", para);
            // Converted to int after execution, once the provider has filled the output.
            flag = Convert.ToInt32(para["p_flag"].Value);
            oda.Close();

            // Only the code 5 yields false; every other value, including the initial 0, yields
            // true.
            if (flag == 5)//为NULL时
                return false;


            return true;
        }

         /// <summary>
        /// 根据人员ID,功能ID查询人员关联功能
        /// </summary>
        /// <param name="workerID"></param>
        /// <returns></returns>
        public bool WkLogIn(int workerID, int funID)
        {
            int flag = 0;

            QueryParameterCollection para = new QueryParameterCollection();
            para.Add("p_worker_id", workerID, DbType.Int32);
            para.Add("p_fun_ID", funID, DbType.Int32);
            para.Add("p_flag", flag, DbType.Int32);
            para["p_flag"].Direction = ParameterDirection.Output;

            oda.Open();
            // Uses the same parameters as WkHasfun, but calls the Worker_Has_function procedure.
            int flagString = oda.ExecuteNonQuery(CommandType.StoredProcedure, "Worker_Has_function", para);
            flag = Convert.ToInt32(para["p_flag"].Value);
            oda.Close();

            // As in WkHasfun, 5 gives false and any other code gives true.
            if (flag == 5)//为NULL时
                return false;


            return true;
        }
    }
}
