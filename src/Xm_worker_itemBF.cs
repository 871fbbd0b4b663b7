/*
 * Links workers to items in Oracle through stored procedures and reads the links back from the
 * view v_xm_worker_item. InsertOrUpdate sends a worker id, a string of item ids and a count to one
 * procedure. Delete sends only a worker id. Both read a status code from p_flag and pass any code
 * other than "0" to ErrorBF. Three query methods select from the view by link id, item id or
 * worker id through QueryBF.
 */
using System.Data.OracleClient;
using System.Data;
using CheckUpBE;


namespace CheckUpBF
{
    public class Xm_worker_itemBF
    {
        /// <summary>
        /// Opened and closed around each procedure call in InsertOrUpdate and Delete; the queries
        /// never use it.
        /// </summary>
        Websharp.Data.OracleDataAccess oda;
        private ErrorBF errBF;
        private QueryBF query;

        public Xm_worker_itemBF()
        {
            oda = new Websharp.Data.OracleDataAccess();
            errBF = new ErrorBF();
            query = new QueryBF();
        }

        /// <summary>
        /// 插入或更新数据
        /// </summary>
        public void InsertOrUpdate(int p_worker_id, string p_item_id_string, int p_count, ref string errString, int workID)
        {
            // "0" seeds the output parameter and is the success value tested after the call.
            string flag = "0";
            Websharp.Data.QueryParameterCollection paras = new Websharp.Data.QueryParameterCollection();
            paras.Add("p_worker_id", p_worker_id, DbType.Int32);
            paras.Add("p_item_id_string", p_item_id_string, DbType.String);
            // workID serves twice: as p_create_by here and as the workID passed to errBF below.
            paras.Add("p_create_by", workID, DbType.Int32);
            paras.Add("p_count", p_count, DbType.Int32);
            // Size 100 lets the procedure return a code string of up to that length.
            paras.Add("p_flag", flag, DbType.String); paras["p_flag"].Direction = ParameterDirection.Output; paras["p_flag"].Size = 100;
            oda.Open();
            // A single call covers both insert and update for the worker. Items are passed as one
            // string in p_item_id_string, not one call per item.
            int res = oda.ExecuteNonQuery(CommandType.StoredProcedure, "ins_or_upd_xm_worker_items", paras);
            flag = paras["p_flag"].Value.ToString();
            oda.Close();

            // On "0" errString stays as passed; any other code goes to errBF with errString and
            // workID.
            if (flag != "0")
            {
                errBF.GetErrStrByCode(flag.ToString(), ref errString, workID);
            }
        }

        /// <summary>
        /// 删除数据
        /// </summary>
        public void Delete(int p_worker_id, ref string errString, int workID)
        {
            string flag = "0";
            Websharp.Data.QueryParameterCollection paras = new Websharp.Data.QueryParameterCollection();
            // Delete is keyed on the worker id alone, not on a worker_item_id.
            paras.Add("p_worker_id", p_worker_id, DbType.Int32);

            paras.Add("p_flag", flag, DbType.String); paras["p_flag"].Direction = ParameterDirection.Output; paras["p_flag"].Size = 100;
            oda.Open();
            int res = oda.ExecuteNonQuery(CommandType.StoredProcedure, "del_xm_worker_item_210703", paras);
            flag = paras["p_flag"].Value.ToString();
            oda.Close();

            if (flag != "0")
            {
                errBF.GetErrStrByCode(flag.ToString(), ref errString, workID);
            }
        }

        /// <summary>
        /// 查询所有数据
        /// </summary>
        public DataTable GetAll()
        {
            // Same column set as GetDateByID and GetDateByItemID, without item_name. No ORDER BY
            // is given.
            string sql = @"select  worker_item_id , worker_id , item_id ,father,note_type_name, use_state_id , create_by , modify_by , memo , place , create_time , modify_time, use_state_name, create_by_name, modify_by_name  from v_xm_worker_item";
            return query.GetTable(sql);
        }

        /// <summary>
        /// 通过ID查询数据
        /// </summary>
        public DataTable GetDateByID(int worker_item_id)
        {
            string sql = @"select  worker_item_id , worker_id , item_id ,father,note_type_name, use_state_id , create_by , modify_by , memo , place , create_time , modify_time,use_state_name,create_by_name,modify_by_name  from v_xm_worker_item where worker_item_id = " + worker_item_id;
            return query.GetTable(sql);
        }
        /// <summary>
        /// 通过项目ID查询数据
        /// </summary>
        public DataTable GetDateByItemID(int item_id)
        {
            // Filters on item_id. For example, 3 appends "where item_id = 3", so every link to
            // that item is returned.
            string sql = @"select  worker_item_id , worker_id , item_id , father,note_type_name,use_state_id , create_by , modify_by , memo , place , create_time , modify_time,use_state_name,create_by_name,modify_by_name  from v_xm_worker_item where item_id = " + item_id;
            return query.GetTable(sql);
        }
        /// <summary>
        /// 通过工种ID查询数据
        /// </summary>
        public DataTable GetDateByWorkerID(int workerID)
        {
            // Only this query also selects item_name. It filters on worker_id, so worker 4 gives
            // all rows whose worker_id is 4.
            string sql = @"select  worker_item_id , worker_id , item_id ,item_name,father,note_type_name, use_state_id , create_by , modify_by , memo , place , create_time , modify_time,use_state_name,create_by_name,modify_by_name  from v_xm_worker_item where worker_id = " + workerID;
            return query.GetTable(sql);
        }
    }
}
