/*
 * Maintains wj_qst_item_result_mdl rows, each carrying a qst_item_id, an item_id, a result name
 * and a result value. Insert, UpDate and Delete call the ins_, upd_ and del_wj_qst_item_result_mdl
 * procedures with parameters built from the bean, then read a text code from the output p_flag.
 * Any code other than "0" is turned into a message through ErrorBF, which reaches the caller
 * through the ref errString. Reads query the v_wj_qst_item_result_mdl view as text for all rows,
 * for one row by its own id, or for all rows of one question item. Every method shares the single
 * OracleDataAccess built by the constructor.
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
    /// Wj_qst_item_result_mdlBF
    /// </summary>
    public class Wj_qst_item_result_mdlBF
    {
        #region 构造函数
        /// <summary>
        /// Shared by all methods; the write and place methods open it just before their one command
        /// and close it right after.
        /// </summary>
        private OracleDataAccess oda;

        public Wj_qst_item_result_mdlBF()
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
        public void Insert(Wj_qst_item_result_mdlBE bean,ref string errString,int workID)
        {
            // Starting value for p_flag; it is overwritten by the procedure's output once the call
            // returns.
            string flag = "0";
           
             // Insert sends no row id or place. qst_item_id and item_id tie the new row to its
             // question item and to an item.
             QueryParameterCollection para = new QueryParameterCollection();
             para.Add("p_create_by", bean.Create_by, DbType.Int32);
             para.Add("p_use_state_id", bean.Use_state_id, DbType.Int32);
             para.Add("p_qst_item_id", bean.Qst_item_id, DbType.Int32);
             para.Add("p_item_id", bean.Item_id, DbType.Int32);
             para.Add("p_result_name", bean.Result_name, DbType.String);
             para.Add("p_result_value", bean.Result_value, DbType.String);
             para.Add("p_memo", bean.Memo, DbType.String);
             para.Add("p_key", bean.Key, DbType.String);
             para.Add("p_can_del", bean.Can_del, DbType.Int32);
             para.Add("p_is_show", bean.Is_show, DbType.Int32);
             para.Add("p_is_defalt_show", bean.Is_defalt_show, DbType.Int32);
             para.Add("p_flag", flag, DbType.String);
             // Marked as output so ins_wj_qst_item_result_mdl can write its result code back
             // instead of reading this value.
             para["p_flag"].Direction = ParameterDirection.Output;
             // A string output parameter needs a buffer size, and 100 characters caps the returned
             // code.
             para["p_flag"].Size = 100;
           
            oda.Open();
            // The row count is stored in flagString but never consulted; success is judged by
            // p_flag alone.
            int flagString = oda.ExecuteNonQuery(CommandType.StoredProcedure, "ins_wj_qst_item_result_mdl", para);

            // Read after execution, when the provider has filled the output; ToString turns the
            // code into text for the "0" test.
            flag = para["p_flag"].Value.ToString();

            oda.Close();

            // On "0" errString is not touched; any other code goes to ErrorBF together with
            // workID.
            if (flag != "0")
            {
                // ErrorBF is created only on this error path, so a successful call builds none.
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
        public void UpDate(Wj_qst_item_result_mdlBE bean, ref string errString,int workID)
        {
            string flag = "0";
           
            QueryParameterCollection para = new QueryParameterCollection();
             // The row id comes first and selects which row changes. p_modify_by takes the place
             // of p_create_by, and p_place is sent here although Insert has none.
             para.Add("p_qst_item_result_mdl_id", bean.Qst_item_result_mdl_id, DbType.Int32);
             para.Add("p_modify_by", bean.Modify_by, DbType.Int32);
             para.Add("p_use_state_id", bean.Use_state_id, DbType.Int32);
             para.Add("p_qst_item_id", bean.Qst_item_id, DbType.Int32);
             para.Add("p_item_id", bean.Item_id, DbType.Int32);
             para.Add("p_result_name", bean.Result_name, DbType.String);
             para.Add("p_result_value", bean.Result_value, DbType.String);
             para.Add("p_memo", bean.Memo, DbType.String);
             para.Add("p_place", bean.Place, DbType.Int32);
             para.Add("p_key", bean.Key, DbType.String);
             para.Add("p_can_del", bean.Can_del, DbType.Int32);
             para.Add("p_is_show", bean.Is_show, DbType.Int32);
             para.Add("p_is_defalt_show", bean.Is_defalt_show, DbType.Int32);
             para.Add("p_flag", flag, DbType.String);
             para["p_flag"].Direction = ParameterDirection.Output;
             para["p_flag"].Size = 100;
           
            oda.Open();
            // As in Insert, the count returned here is ignored.
            int flagString = oda.ExecuteNonQuery(CommandType.StoredProcedure, "upd_wj_qst_item_result_mdl", para);
            // The result code written by upd_wj_qst_item_result_mdl is fetched before the
            // connection is closed.
            flag = para["p_flag"].Value.ToString();
            oda.Close();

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
        public void Delete(Wj_qst_item_result_mdlBE bean, ref string errString, int workID)
        {
            string flag = "0";
            
             QueryParameterCollection para = new QueryParameterCollection();
             // Only the row id and the output code are sent; the other bean fields play no part in
             // deletion.
             para.Add("p_qst_item_result_mdl_id", bean.Qst_item_result_mdl_id, DbType.Int32);
             para.Add("p_flag", flag, DbType.String);
             para["p_flag"].Direction = ParameterDirection.Output;
             para["p_flag"].Size = 100;
          
            oda.Open();
            int flagString = oda.ExecuteNonQuery(CommandType.StoredProcedure, "del_wj_qst_item_result_mdl", para);
            // A code other than "0" means the procedure reported a failure, and the message is
            // then looked up below.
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
            // Returns the whole view with no filter, including qst_item_name and item_name beside
            // their ids.
            string sqlString = "select  qst_item_result_mdl_id , create_by , modify_by , use_state_id , use_state_name , qst_item_id , qst_item_name , item_id , item_name , result_name , result_value , memo , place , pym , key , can_del , is_show , is_defalt_show , create_time , modify_time,create_by_name,modify_by_name from v_wj_qst_item_result_mdl";
            DataSet ds = new DataSet();
            // The DataSet returned by ExecuteDataset replaces the empty one above, and its first
            // table is the result.
            ds = oda.ExecuteDataset(CommandType.Text, sqlString);
            return ds.Tables[0];
        }
        #endregion

        #region 根据ID得到数据
        /// <summary>
        /// 根据ID得到数据
        /// </summary>
        /// <param name="qst_item_result_mdl_id"></param>
        /// <returns></returns>
        public DataTable GetDateByID(int qst_item_result_mdl_id)
        {
            // The id is appended as a number; for id 15 the clause reads "where
            // qst_item_result_mdl_id = 15".
            string sqlString = "select  qst_item_result_mdl_id , create_by , modify_by , use_state_id , use_state_name , qst_item_id , qst_item_name , item_id , item_name , result_name , result_value , memo , place , pym , key , can_del , is_show , is_defalt_show , create_time , modify_time ,create_by_name,modify_by_name " +
                " from v_wj_qst_item_result_mdl where qst_item_result_mdl_id = " + qst_item_result_mdl_id;

            DataSet ds = new DataSet();
            ds = oda.ExecuteDataset(CommandType.Text, sqlString);
            return ds.Tables[0];
        }

       /// <summary>
       /// 根据ID得到数据
        /// </summary>
        /// <param name="qst_item_id"></param>
        /// <returns></returns>
        public DataTable GetDateByQstItemID(int qst_item_id)
        {
            // Filters on qst_item_id instead of the row's own id, so one call can return several
            // rows. For qst_item_id 5 the clause is "where qst_item_id = 5", and every result row
            // of that question item lands in the table.
            string sqlString = "select  qst_item_result_mdl_id , create_by , modify_by , use_state_id , use_state_name , qst_item_id , qst_item_name , item_id , item_name , result_name , result_value , memo , place , pym , key , can_del , is_show , is_defalt_show , create_time , modify_time,create_by_name,modify_by_name " +
                " from v_wj_qst_item_result_mdl where qst_item_id = " + qst_item_id;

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
            // One statement sets place and modify_by. For id 4, place 1 and workID 12 it reads
            // "update wj_qst_item_result_mdl set place = 1, modify_by = 12 where
            // qst_item_result_mdl_id  = 4".
            string sql = "update wj_qst_item_result_mdl set place = " + place + ", modify_by = " + workID + " where qst_item_result_mdl_id  = " + id;
            oda.Open();
            int flag = oda.ExecuteNonQuery(sql);
            oda.Close();
            // Success means exactly one row was updated; zero rows, for example from an unknown
            // id, returns false.
            if (flag == 1)
                return true;
            else
                return false;
        }

        #endregion

        #endregion
    }
}
