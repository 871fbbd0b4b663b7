/*
 * Manages which client classes are assigned to a worker; the assignments are stored in
 * worker_clientclass. GetClassListByWorkId joins a worker's rows to v_ka_client_class to list
 * class id, name and type name. InsertOrUpdate passes the worker id, a string of class ids and a
 * count to the ins_or_upd_Worker_ClientLevels procedure and turns a p_flag other than "0" into
 * errString. Delete removes all of a worker's rows and returns the exception message instead of
 * throwing. The three fields are created once in the constructor and reused by every call.
 */
using System;
using System.Data;
using System.Linq;
using Websharp.Data;
using CheckUpBE;

namespace CheckUpBF
{
    /// <summary>
    /// 客户等级
    /// </summary>
    public class Worker_ClientClassBF
    {
        private OracleDataAccess oda;
        private ErrorBF errBF;
        /// <summary>
        /// Runs the free-text SQL for listing and deleting; OracleDataAccess is used only for the
        /// procedure call.
        /// </summary>
        private QueryBF query; 
        public Worker_ClientClassBF()
        {
            oda = new OracleDataAccess();
            errBF = new ErrorBF();
            query = new QueryBF();
        }

        /// <summary>
        /// 通过工号找
        /// </summary>
        /// <param name="workerID"></param>
        /// <returns></returns>
        public DataTable GetClassListByWorkId(int workerID)
        {
            // The inner join drops assignments whose class id is missing from the view. workerID
            // is formatted into the text as an int.
            string strsql = string.Format(@" select B.client_class_id , B.class_name ,B.client_class_type_name   from worker_clientClass A inner join v_ka_client_class B on A.Client_Class_Id = B.client_class_id where A.Worker_Id ={0} ",workerID);
            return query.GetTable(strsql);
        }
        
        /// <summary>
        /// 插入或修改
        /// </summary>
        /// <param name="p_worker_id"></param>
        /// <param name="p_Level_id_string"></param>
        /// <param name="p_count"></param>
        /// <param name="errString"></param>
        /// <param name="workID"></param>
        public void InsertOrUpdate(int p_worker_id, string p_Level_id_string, int p_count, ref string errString, int workID)
        {            
            String p_flag = "0";

            QueryParameterCollection paras = new QueryParameterCollection();

            paras.Add("p_worker_id", p_worker_id, DbType.Int32);
            // The format of this string and how it relates to p_count are set by the procedure;
            // nothing here checks them.
            paras.Add("p_level_id_string", p_Level_id_string, DbType.String);
            // create_by records the acting user workID, not the worker whose classes change.
            paras.Add("p_create_by", workID, DbType.Int32);
            paras.Add("p_count", p_count, DbType.Int32);
            paras.Add("p_flag", p_flag, DbType.String);
            paras["p_flag"].Direction = ParameterDirection.Output;
            paras["p_flag"].Size = 100;
            oda.Open();

            int v = oda.ExecuteNonQuery(CommandType.StoredProcedure, "ins_or_upd_Worker_ClientLevels", paras);
            p_flag = paras["p_flag"].Value.ToString();
            oda.Close();

            if (p_flag != "0")
            {
               errBF.GetErrStrByCode(p_flag.ToString(), ref errString, workID);
            }
        }


        /// <summary>
        /// 删除
        /// </summary>
        /// <param name="p_worker_id"></param>
        /// <returns></returns>
        public string Delete(int p_worker_id)
        {
            string errStr = string.Empty;
            // Removes every class of the worker in one statement. An empty return string means
            // success; otherwise the string is the exception message.
            string sql = string.Format(@" delete from worker_clientclass where worker_id={0} ", p_worker_id);
            try
            {
                query.execSql(sql);
            }
            catch (Exception e)
            {
                errStr = e.Message;
            }
            return errStr;
        }

        
    }
}
