/*
 * Stores and reads records of zj_advice_type in Oracle. Insert, UpDate and Delete fill procedure
 * parameters from a Zj_advice_typeBE, run ins_, upd_ or del_zj_advice_type, and read back a status
 * code in p_flag. Any code other than "0" is handed to ErrorBF along with the caller's errString.
 * GetAll and GetDateByID read the view v_zj_advice_type through QueryBF, and UpDatePlace sets one
 * row's place with a direct UPDATE.
 */
using System.Data.OracleClient;
using System.Data;
using CheckUpBE;


namespace CheckUpBF
{
    public class Zj_advice_typeBF
    {
        /// <summary>
        /// Shared by the procedure calls and UpDatePlace. Each opens it just before its command and
        /// closes it after.
        /// </summary>
        Websharp.Data.OracleDataAccess oda;
        private ErrorBF errBF;
        private QueryBF query;

        public Zj_advice_typeBF()
        {
            oda = new Websharp.Data.OracleDataAccess();
            errBF = new ErrorBF();
            query = new QueryBF();
        }

        /// <summary>
        /// 插入数据
        /// </summary>
        public void Insert(Zj_advice_typeBE bean, ref string errString, int workID)
        {
            // Initial code and initial p_flag value. "0" is what the check below treats as
            // success.
            string flag = "0";
            Websharp.Data.QueryParameterCollection paras = new Websharp.Data.QueryParameterCollection();
            paras.Add("p_create_by", bean.Create_by, DbType.Int32);
            paras.Add("p_use_state_id", bean.Use_state_id, DbType.Int32);
            paras.Add("p_advice_type_name", bean.Advice_type_name, DbType.String);
            paras.Add("p_memo", bean.Memo, DbType.String);
            paras.Add("p_key", bean.Key, DbType.String);
            paras.Add("p_can_del", bean.Can_del, DbType.Int32);
            paras.Add("p_is_show", bean.Is_show, DbType.Int32);
            paras.Add("p_is_defalt_show", bean.Is_defalt_show, DbType.Int32);
            // Marked as output with Size 100 so the provider can hold the code string the
            // procedure returns.
            paras.Add("p_flag", flag, DbType.String); paras["p_flag"].Direction = ParameterDirection.Output; paras["p_flag"].Size = 100;
            oda.Open();
            int res = oda.ExecuteNonQuery(CommandType.StoredProcedure, "ins_zj_advice_type", paras);
            // Read after execution and before Close, when the procedure's output value is
            // available.
            flag = paras["p_flag"].Value.ToString();
            oda.Close();

            // A non-"0" code is sent to errBF with errString by reference and workID. On "0"
            // errString is not changed.
            if (flag != "0")
            {
                errBF.GetErrStrByCode(flag.ToString(), ref errString, workID);
            }
        }

        /// <summary>
        /// 更新数据
        /// </summary>
        public void UpDate(Zj_advice_typeBE bean, ref string errString, int workID)
        {
            string flag = "0";
            Websharp.Data.QueryParameterCollection paras = new Websharp.Data.QueryParameterCollection();
            // The id picks the row to change. This call sends Modify_by and Place, while Insert
            // sends Create_by and no Place.
            paras.Add("p_advice_type_id", bean.Advice_type_id, DbType.Int32);
            paras.Add("p_modify_by", bean.Modify_by, DbType.Int32);
            paras.Add("p_use_state_id", bean.Use_state_id, DbType.Int32);
            paras.Add("p_advice_type_name", bean.Advice_type_name, DbType.String);
            paras.Add("p_memo", bean.Memo, DbType.String);
            paras.Add("p_place", bean.Place, DbType.Int32);
            paras.Add("p_key", bean.Key, DbType.String);
            paras.Add("p_can_del", bean.Can_del, DbType.Int32);
            paras.Add("p_is_show", bean.Is_show, DbType.Int32);
            paras.Add("p_is_defalt_show", bean.Is_defalt_show, DbType.Int32);
            paras.Add("p_flag", flag, DbType.String); paras["p_flag"].Direction = ParameterDirection.Output; paras["p_flag"].Size = 100;
            oda.Open();
            int res = oda.ExecuteNonQuery(CommandType.StoredProcedure, "upd_zj_advice_type", paras);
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
        public void Delete(Zj_advice_typeBE bean, ref string errString, int workID)
        {
            string flag = "0";
            Websharp.Data.QueryParameterCollection paras = new Websharp.Data.QueryParameterCollection();
            // Only the id is passed to the delete procedure; the other fields of bean are unused.
            paras.Add("p_advice_type_id", bean.Advice_type_id, DbType.Int32);

            paras.Add("p_flag", flag, DbType.String); paras["p_flag"].Direction = ParameterDirection.Output; paras["p_flag"].Size = 100;
            oda.Open();
            int res = oda.ExecuteNonQuery(CommandType.StoredProcedure, "del_zj_advice_type", paras);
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
            // columns. With no ORDER BY, rows are not sorted by place.
            string sql = @"select  advice_type_id , create_by , modify_by , use_state_id , advice_type_name , memo , place , pym , key , can_del , is_show , is_defalt_show , create_time , modify_time,use_state_name,create_by_name,modify_by_name from v_zj_advice_type";
            return query.GetTable(sql);
        }

        /// <summary>
        /// 通过ID查询数据
        /// </summary>
        public DataTable GetDateByID(int advice_type_id)
        {
            // The int id is appended straight into the filter, so 11 gives "where advice_type_id =
            // 11".
            string sql = @"select  advice_type_id , create_by , modify_by , use_state_id , advice_type_name , memo , place , pym , key , can_del , is_show , is_defalt_show , create_time , modify_time,use_state_name,create_by_name,modify_by_name  from v_zj_advice_type where advice_type_id = " + advice_type_id;
            return query.GetTable(sql);
        }

        /// <summary>
        /// 更新数据的位置，通过ID
        /// </summary>
        public bool UpDatePlace(int id, int place, int workID)
        {
            // For id 3, place 1 and workID 20 this gives "update zj_advice_type set place = 1,
            // modify_by = 20 where advice_type_id  = 3". Only place and modify_by change.
            string sql = @"update zj_advice_type set place = " + place + ", modify_by = " + workID + " where advice_type_id  = " + id;

            oda.Open();
            int i = oda.ExecuteNonQuery(sql);
            oda.Close();
            // True only when exactly one row changed. An id that matches nothing yields 0 and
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
