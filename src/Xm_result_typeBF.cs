/*
 * Stores and reads records of the xm_result_type table in an Oracle database. Insert, UpDate and
 * Delete each fill a parameter collection from a Xm_result_typeBE, call a stored procedure and
 * read back a status code through the output parameter p_flag. Any code other than "0" is handed
 * to ErrorBF together with the caller's errString. GetAll and GetDateByID read the view
 * v_xm_result_type through QueryBF, while UpDatePlace writes the table directly with plain SQL.
 */
using System.Data.OracleClient;
using System.Data;
using CheckUpBE;


namespace CheckUpBF
{
    public class Xm_result_typeBF
    {
        /// <summary>
        /// Used by the three procedure calls and by UpDatePlace. Each of these opens it just before
        /// its command and closes it right after.
        /// </summary>
        Websharp.Data.OracleDataAccess oda;
        private ErrorBF errBF;
        private QueryBF query;

        public Xm_result_typeBF()
        {
            oda = new Websharp.Data.OracleDataAccess();
            errBF = new ErrorBF();
            query = new QueryBF();
        }

        /// <summary>
        /// 插入数据
        /// </summary>
        public void Insert(Xm_result_typeBE bean, ref string errString, int workID)
        {
            // Seeds the output parameter. "0" is the value that counts as success in the check
            // below.
            string flag = "0";
            Websharp.Data.QueryParameterCollection paras = new Websharp.Data.QueryParameterCollection();
            paras.Add("p_create_by", bean.Create_by, DbType.Int32);
            paras.Add("p_use_state_id", bean.Use_state_id, DbType.Int32);
            paras.Add("p_result_type_name", bean.Result_type_name, DbType.String);
            paras.Add("p_memo", bean.Memo, DbType.String);
            paras.Add("p_key", bean.Key, DbType.String);
            paras.Add("p_is_defalt_show", bean.Is_defalt_show, DbType.Int32);
            paras.Add("p_is_show", bean.Is_show, DbType.Int32);
            paras.Add("p_can_del", bean.Can_del, DbType.Int32);

            // p_flag is the only output parameter. Its Size of 100 gives the provider room for the
            // code string the procedure returns.
            paras.Add("p_flag", flag, DbType.String); paras["p_flag"].Direction = ParameterDirection.Output; paras["p_flag"].Size = 100;
            oda.Open();
            int res = oda.ExecuteNonQuery(CommandType.StoredProcedure, "ins_xm_result_type", paras);
            // Read after ExecuteNonQuery returns, when the procedure's output has been copied into
            // the parameter, and before the connection is closed.
            flag = paras["p_flag"].Value.ToString();
            oda.Close();

            // On "0" errString keeps whatever the caller passed in. Any other code goes to errBF
            // with errString by reference and workID.
            if (flag != "0")
            {
                errBF.GetErrStrByCode(flag.ToString(), ref errString, workID);
            }
        }

        /// <summary>
        /// 更新数据
        /// </summary>
        public void UpDate(Xm_result_typeBE bean, ref string errString, int workID)
        {
            string flag = "0";
            Websharp.Data.QueryParameterCollection paras = new Websharp.Data.QueryParameterCollection();
            paras.Add("p_result_type_id", bean.Result_type_id, DbType.Int32);
            paras.Add("p_modify_by", bean.Modify_by, DbType.Int32);
            paras.Add("p_use_state_id", bean.Use_state_id, DbType.Int32);
            paras.Add("p_result_type_name", bean.Result_type_name, DbType.String);
            paras.Add("p_memo", bean.Memo, DbType.String);
            // Unlike Insert, this call also sends the record id and Place, and it sends Modify_by
            // in place of Create_by.
            paras.Add("p_place", bean.Place, DbType.Int32);
            paras.Add("p_key", bean.Key, DbType.String);
            paras.Add("p_is_defalt_show", bean.Is_defalt_show, DbType.Int32);
            paras.Add("p_is_show", bean.Is_show, DbType.Int32);
            paras.Add("p_can_del", bean.Can_del, DbType.Int32);

            paras.Add("p_flag", flag, DbType.String); paras["p_flag"].Direction = ParameterDirection.Output; paras["p_flag"].Size = 100;
            oda.Open();
            int res = oda.ExecuteNonQuery(CommandType.StoredProcedure, "upd_xm_result_type", paras);
            flag = paras["p_flag"].Value.ToString();
            oda.Close();

            if (flag != "0")
            {
                errBF.GetErrStrByCode(flag.ToString(), ref errString, workID);
            }
        }

        /// <summary>
        /// 删除数据
        /// </summary>
        public void Delete(Xm_result_typeBE bean, ref string errString, int workID)
        {
            string flag = "0";
            Websharp.Data.QueryParameterCollection paras = new Websharp.Data.QueryParameterCollection();
            paras.Add("p_result_type_id", bean.Result_type_id, DbType.Int32);

            paras.Add("p_flag", flag, DbType.String); paras["p_flag"].Direction = ParameterDirection.Output; paras["p_flag"].Size = 100;
            oda.Open();
            int res = oda.ExecuteNonQuery(CommandType.StoredProcedure, "del_xm_result_type", paras);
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
            // The view adds use_state_name, create_by_name and modify_by_name to the table
            // columns. There is no ORDER BY, so callers that need the place order must sort the
            // rows.
            string sql = @"select  result_type_id , create_by , modify_by , use_state_id , result_type_name , memo , place , pym , key , can_del , is_show , is_defalt_show , create_time , modify_time,use_state_name,create_by_name,modify_by_name from v_xm_result_type";
            return query.GetTable(sql);
        }

        /// <summary>
        /// 通过ID查询数据
        /// </summary>
        public DataTable GetDateByID(int result_type_id)
        {
            string sql = "select  result_type_id , create_by , modify_by , use_state_id , result_type_name , memo , place , pym , key , can_del , is_show , is_defalt_show , create_time , modify_time,use_state_name,create_by_name,modify_by_name from v_xm_result_type where result_type_id = " + result_type_id;
            return query.GetTable(sql);
        }

        /// <summary>
        /// 更新数据的位置，通过ID
        /// </summary>
        public bool UpDatePlace(int id, int place, int workID)
        {
            // For id 5, place 3 and workID 12 this builds "update  xm_result_type set place = 3,
            // modify_by = 12 where result_type_id  = 5". Only place and modify_by change.
            string sql = "update  " + "xm_result_type" + " set " + "place" + " = " + place + ", " + "modify_by" + " = " + workID + " where " + "result_type_id" + "  = " + id;

            oda.Open();
            int i = oda.ExecuteNonQuery(sql);
            oda.Close();
            // True only when exactly one row changed. An id that matches no row gives 0 rows and
            // false.
            if (i == 1)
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
