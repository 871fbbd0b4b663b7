/*
 * Wraps the wj_qst_item table and its v_wj_qst_item view. Writes go through the stored procedures
 * ins_, upd_ and del_wj_qst_item, while reads and the place change run as SQL text on one shared
 * OracleDataAccess. Each write method builds a QueryParameterCollection from the bean, then opens
 * the connection, executes and closes it. A failure becomes a message through a new ErrorBF, and
 * that message reaches the caller only through the ref errString. Reads return the first DataTable
 * of the result, and UpDatePlace reports success as a bool instead of an error string.
 */
namespace CheckUpBF
{
    #region
    using CheckUpBE;
    using System;
    using System.Data;
    using System.Data.OracleClient;
    using Websharp.Data;
    #endregion

    /// <summary>
    /// Wj_qst_itemBF
    /// </summary>
    public class Wj_qst_itemBF
    {
        #region 构造函数
        /// <summary>
        /// Created once in the constructor and shared by every method of this instance; the write
        /// methods open it just before their single command and close it right after.
        /// </summary>
        private OracleDataAccess oda;

        public Wj_qst_itemBF()
        {
             oda = new OracleDataAccess();

        }

        #endregion
        
         #region 操作部分

        #region 插入
        /// <summary>
        /// 插入
        /// </summary>
        /// <param name="errString"></param>
        /// <param name="bean"></param>
        public void Insert(Wj_qst_itemBE bean,ref string errString,int workID)
        {
           
            // Never reassigned, because no p_flag output is sent to ins_wj_qst_item; the check
            // below therefore rests on the row count, and "0" is the code handed to ErrorBF
            // whenever it runs.
            int flag = 0;
            
             // Parameter names must match the procedure's arguments. Insert sends neither
             // p_qst_item_id nor p_place, and it sends p_create_by where UpDate sends p_modify_by.
             QueryParameterCollection para = new QueryParameterCollection();
             para.Add("p_qst_item_type_id", bean.Qst_item_type_id, DbType.Int32);
             para.Add("p_create_by", bean.Create_by, DbType.Int32);
             para.Add("p_use_state_id", bean.Use_state_id, DbType.Int32);
             para.Add("p_result_type_id", bean.Result_type_id, DbType.Int32);
             para.Add("p_qst_item_name", bean.Qst_item_name, DbType.String);
             para.Add("p_show_unit_name", bean.Show_unit_name, DbType.String);
             para.Add("p_is_must_fill", bean.Is_must_fill, DbType.Int32);
             para.Add("p_memo", bean.Memo, DbType.String);
             para.Add("p_key", bean.Key, DbType.String);
             para.Add("p_can_del", bean.Can_del, DbType.Int32);
             para.Add("p_is_show", bean.Is_show, DbType.Int32);
             para.Add("p_is_defalt_show", bean.Is_defalt_show, DbType.Int32);

            oda.Open();
            // The returned count is the only success signal in Insert; for example, a count of 0
            // takes the error branch below.
            int flagString = oda.ExecuteNonQuery(CommandType.StoredProcedure, "ins_wj_qst_item", para);
            oda.Close();

            // Since flag stays 0, only flagString decides the outcome: a count of 1 leaves
            // errString as it was, and any other count looks up the error text.
            if (flag != 0 || flagString != 1)
            {
                // A new ErrorBF is made on each failure. GetErrStrByCode receives the code text,
                // errString by reference so it can fill the caller's variable, and workID.
                ErrorBF err = new ErrorBF();
                err.GetErrStrByCode(flag.ToString(), ref errString, workID);
            }
        }
        #endregion

        #region 编
        /// <summary>
        /// 更新
        /// </summary>
        /// <param name="bean"></param>
        /// <param name="errString"></param>
        public void UpDate(Wj_qst_itemBE bean, ref string errString,int workID)
        {
            // Starting value for the output parameter; it is replaced by whatever upd_wj_qst_item
            // writes back.
            string flag = "0";
            
            QueryParameterCollection para = new QueryParameterCollection();
             para.Add("p_qst_item_id", bean.Qst_item_id, DbType.Int32);
             para.Add("p_qst_item_type_id", bean.Qst_item_type_id, DbType.Int32);
             para.Add("p_modify_by", bean.Modify_by, DbType.Int32);
             para.Add("p_use_state_id", bean.Use_state_id, DbType.Int32);
             para.Add("p_result_type_id", bean.Result_type_id, DbType.Int32);
             para.Add("p_qst_item_name", bean.Qst_item_name, DbType.String);
             para.Add("p_show_unit_name", bean.Show_unit_name, DbType.String);
             para.Add("p_is_must_fill", bean.Is_must_fill, DbType.Int32);
             para.Add("p_memo", bean.Memo, DbType.String);
             para.Add("p_place", bean.Place, DbType.Int32);
             para.Add("p_key", bean.Key, DbType.String);
             para.Add("p_can_del", bean.Can_del, DbType.Int32);
             para.Add("p_is_show", bean.Is_show, DbType.Int32);
             para.Add("p_is_defalt_show", bean.Is_defalt_show, DbType.Int32);
             para.Add("p_flag", flag, DbType.String);
             // p_flag is output-only, so the procedure reports its result code through it; "0" is
             // treated as success.
             para["p_flag"].Direction = ParameterDirection.Output;
             // String output parameters need a buffer size, and 100 characters bounds the code the
             // procedure can return.
             para["p_flag"].Size = 100;
            
            oda.Open();
            int flagString = oda.ExecuteNonQuery(CommandType.StoredProcedure, "upd_wj_qst_item", para);
            // Value is read after execution has returned, once the provider has filled it, and
            // ToString makes it comparable as text. The affected-row count in flagString is not
            // used by this method.
            flag = para["p_flag"].Value.ToString();
            oda.Close();

            // On "0" errString is left untouched. Any other code, for example "3", is passed on to
            // ErrorBF together with workID.
            if (flag != "0")
            {
                ErrorBF err = new ErrorBF();
                err.GetErrStrByCode(flag.ToString(), ref errString, workID);
            }
        }



        #endregion

        #region 删除
        /// <summary>
        /// 删除
        /// </summary>
        /// <param name="bean"></param>
        /// <param name="errString"></param>
        public void Delete(Wj_qst_itemBE bean, ref string errString, int workID)
        {
            // Delete needs only the key and the output code, so every other bean field is ignored.
            string flag = "0";
             QueryParameterCollection para = new QueryParameterCollection();
             para.Add("p_qst_item_id", bean.Qst_item_id, DbType.Int32);
             para.Add("p_flag", flag, DbType.String);
             para["p_flag"].Direction = ParameterDirection.Output;
             para["p_flag"].Size = 100;
          
            oda.Open();
            int flagString = oda.ExecuteNonQuery(CommandType.StoredProcedure, "del_wj_qst_item", para);
            // Same protocol as UpDate: the text code in p_flag decides success, not the row count.
            flag = para["p_flag"].Value.ToString();
            oda.Close();

            if (flag != "0")
            {
                ErrorBF err = new ErrorBF();
                err.GetErrStrByCode(flag.ToString(), ref errString, workID);
            }
        }
        #endregion

        #region 得到所有记录
        /// <summary>
        /// 得到所有记录
        /// </summary>
        /// <returns></returns>
        public DataTable GetAll()
        {
            // Reads the whole v_wj_qst_item view, which returns name columns such as
            // qst_item_type_name and use_state_name alongside their ids. There is no filter or
            // ORDER BY, so row order is whatever the database returns.
            string sqlString = "select  qst_item_id , qst_item_type_id , qst_item_type_name , create_by , modify_by , use_state_id , use_state_name , result_type_id , result_type_name , qst_item_name , show_unit_name , is_must_fill , memo , place , pym , key , can_del , is_show , is_defalt_show , create_time , modify_time, create_by_name, modify_by_name from v_wj_qst_item";
            DataSet ds = new DataSet();
            // ExecuteDataset returns its own DataSet, which replaces the empty one created above;
            // the query result is taken from its first table.
            ds = oda.ExecuteDataset(CommandType.Text, sqlString);
            return ds.Tables[0];
        }
        #endregion

        #region 根据ID得到数据
        /// <summary>
        /// 根据ID得到数据
        /// </summary>
        /// <param name="qst_item_id"></param>
        /// <returns></returns>
        public DataTable GetDateByID(int qst_item_id)
        {
            // The int id is concatenated into the WHERE clause; for qst_item_id 42 the text ends
            // with "where qst_item_id = 42".
            string sqlString = "select  qst_item_id , qst_item_type_id , qst_item_type_name , create_by , modify_by , use_state_id , use_state_name , result_type_id , result_type_name , qst_item_name , show_unit_name , is_must_fill , memo , place , pym , key , can_del , is_show , is_defalt_show , create_time , modify_time,create_by_name, modify_by_name " +
                " from v_wj_qst_item where qst_item_id = " + qst_item_id;

            DataSet ds = new DataSet();
            ds = oda.ExecuteDataset(CommandType.Text, sqlString);
            return ds.Tables[0];
        }

        #endregion

        #region 更新位置,置顶

        /// <summary>
        /// 更新位置,置顶
        /// </summary>
        /// <param name="id"></param>
        /// <param name="place"></param>
        /// <returns></returns>
        public bool UpDatePlace(int id, int place, int workID)
        {
            // Sets place and stamps modify_by with workID in one statement. For id 7, place 3 and
            // workID 12 the SQL is "update wj_qst_item set place = 3, modify_by = 12 where
            // qst_item_id  = 7".
            string sql = "update wj_qst_item set place = " + place + ", modify_by = " + workID + " where qst_item_id  = " + id;
            oda.Open();
            // The returned number is treated below as the count of updated rows.
            int flag = oda.ExecuteNonQuery(sql);
            oda.Close();
            // True only when exactly one row changed; an id with no matching row gives 0 and
            // therefore false.
            if (flag == 1)
                return true;
            else
                return false;
        }

        #endregion

        #endregion
    }
}
