/*
 * Maintains wj_qst_item_type rows, whose father column holds another type's id, as
 * UpdateParentId's parameters show. Insert, UpDate and Delete pass bean fields to the ins_, upd_
 * and del_wj_qst_item_type procedures and read a text result code from the output p_flag. Any code
 * other than "0" goes to one shared ErrorBF, which writes into the caller's ref errString. GetAll
 * and GetDateByID read the v_wj_qst_item_type view as SQL text. UpDatePlace and UpdateParentId
 * change one column by direct UPDATE and report success only when exactly one row changed. Both
 * helpers are built once in the constructor and reused by every call.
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
    /// Wj_qst_item_typeBF
    /// </summary>
    public class Wj_qst_item_typeBF
    {
        #region 构造函数
        /// <summary>
        /// Shared connection wrapper; every non-query method opens it just before its command and
        /// closes it right after.
        /// </summary>
        private OracleDataAccess oda;
        /// <summary>
        /// Created once and reused for every error lookup made by this instance.
        /// </summary>
        private ErrorBF errBF;

        public Wj_qst_item_typeBF()
        {
            oda = new OracleDataAccess();
            errBF = new ErrorBF();

        }

        #endregion
        
         #region 操作部分

        #region 插入
        /// <summary>
        /// 插入
        /// </summary>
        /// <param name="errString"></param>
        /// <param name="bean"></param>
        public void Insert(Wj_qst_item_typeBE bean,ref string errString,int workID)
        {
            // Initial output value; it is replaced by the code that ins_wj_qst_item_type returns.
            string flag = "0";
           
             QueryParameterCollection para = new QueryParameterCollection();
             para.Add("p_create_by", bean.Create_by, DbType.Int32);
             para.Add("p_use_state_id", bean.Use_state_id, DbType.Int32);
             para.Add("p_qst_item_type_name", bean.Qst_item_type_name, DbType.String);
             // p_father sets the parent id of the new type from the bean.
             para.Add("p_father", bean.Father, DbType.Int32);
             para.Add("p_memo", bean.Memo, DbType.String);
             para.Add("p_key", bean.Key, DbType.String);
             para.Add("p_can_del", bean.Can_del, DbType.Int32);
             para.Add("p_is_show", bean.Is_show, DbType.Int32);
             para.Add("p_is_defalt_show", bean.Is_defalt_show, DbType.Int32);
             para.Add("p_flag", flag, DbType.String);
             para["p_flag"].Direction = ParameterDirection.Output;
             // String output parameters require a size; 100 characters bounds the returned code.
             para["p_flag"].Size = 100;
           
            oda.Open();
            // The row count is discarded, and only p_flag is used to judge the call.
            int flagString = oda.ExecuteNonQuery(CommandType.StoredProcedure, "ins_wj_qst_item_type", para);
            // Read after execution has filled the output; "0" means success.
            flag = para["p_flag"].Value.ToString();
            oda.Close();

            if (flag != "0")
            {

                // Any other code is resolved to text through the shared ErrorBF, which receives
                // errString by reference so the caller's variable can be set; on success errString
                // is left as passed in.
                errBF.GetErrStrByCode(flag.ToString(), ref errString, workID);
            }
        }
        #endregion

        #region 编
        /// <summary>
        /// 更新
        /// </summary>
        /// <param name="bean"></param>
        /// <param name="errString"></param>
        public void UpDate(Wj_qst_item_typeBE bean, ref string errString,int workID)
        {
            string flag = "0";
           
            QueryParameterCollection para = new QueryParameterCollection();
             // The row id selects which type changes; p_modify_by stands where Insert sends
             // p_create_by.
             para.Add("p_qst_item_type_id", bean.Qst_item_type_id, DbType.Int32);
             para.Add("p_modify_by", bean.Modify_by, DbType.Int32);
             para.Add("p_use_state_id", bean.Use_state_id, DbType.Int32);
             para.Add("p_qst_item_type_name", bean.Qst_item_type_name, DbType.String);
             // UpDate also resends father, so the parent can change here as well as through
             // UpdateParentId.
             para.Add("p_father", bean.Father, DbType.Int32);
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
            int flagString = oda.ExecuteNonQuery(CommandType.StoredProcedure, "upd_wj_qst_item_type", para);
            // The text code from upd_wj_qst_item_type decides success; the count in flagString is
            // unused.
            flag = para["p_flag"].Value.ToString();
            oda.Close();

            if (flag != "0")
            {
                errBF.GetErrStrByCode(flag.ToString(), ref errString, workID);
            }
        }



        #endregion

        #region 删除
        /// <summary>
        /// 删除
        /// </summary>
        /// <param name="bean"></param>
        /// <param name="errString"></param>
        public void Delete(Wj_qst_item_typeBE bean, ref string errString, int workID)
        {
            string flag = "0";
            
             QueryParameterCollection para = new QueryParameterCollection();
             // Only the id and the output code are sent to del_wj_qst_item_type.
             para.Add("p_qst_item_type_id", bean.Qst_item_type_id, DbType.Int32);
             para.Add("p_flag", flag, DbType.String);
             para["p_flag"].Direction = ParameterDirection.Output;
             para["p_flag"].Size = 100;
          
            oda.Open();
            int flagString = oda.ExecuteNonQuery(CommandType.StoredProcedure, "del_wj_qst_item_type", para);
            // A nonzero code signals that the procedure refused or failed the delete, and its
            // message is looked up below.
            flag = para["p_flag"].Value.ToString();
            oda.Close();

            if (flag != "0")
            {
                errBF.GetErrStrByCode(flag.ToString(), ref errString, workID);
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
            // View columns include use_state_name and the creator and modifier names next to their
            // ids, while father is returned as a raw id.
            string sqlString = "select  qst_item_type_id , create_by , modify_by , use_state_id , qst_item_type_name , father , memo , place , pym , key , can_del , is_show , is_defalt_show , create_time , modify_time  ,use_state_name,create_by_name,modify_by_name from v_wj_qst_item_type";
            DataSet ds = new DataSet();
            // The first table of the returned DataSet holds the rows.
            ds = oda.ExecuteDataset(CommandType.Text, sqlString);
            return ds.Tables[0];
        }
        #endregion

        #region 根据ID得到数据
        /// <summary>
        /// 根据ID得到数据
        /// </summary>
        /// <param name="qst_item_type_id"></param>
        /// <returns></returns>
        public DataTable GetDateByID(int qst_item_type_id)
        {
            // The id is appended as a number; for id 3 the clause is "where qst_item_type_id = 3".
            string sqlString = "select  qst_item_type_id , create_by , modify_by , use_state_id , qst_item_type_name , father , memo , place , pym , key , can_del , is_show , is_defalt_show , create_time , modify_time ,use_state_name,create_by_name,modify_by_name " +
                " from v_wj_qst_item_type where qst_item_type_id = " + qst_item_type_id;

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
            // For id 6, place 2 and workID 12 the SQL is "update wj_qst_item_type set place = 2,
            // modify_by = 12 where qst_item_type_id  = 6".
            string sql = "update wj_qst_item_type set place = " + place + ", modify_by = " + workID + " where qst_item_type_id  = " + id;
            oda.Open();
            int flag = oda.ExecuteNonQuery(sql);
            oda.Close();
            // True only when exactly one row changed.
            if (flag == 1)
                return true;
            else
                return false;
        }

        #endregion

        #region 更新父节点

        /// <summary>
        /// 更新父节点
        /// </summary>
        /// <param name="id">操作节点id</param>
        /// <param name="parentId">更改的父节点id</param>
        /// <returns></returns>
        public bool UpdateParentId(int id, int parentId,int workID)
        {
            // Moves a node by rewriting father alone, with parentId written exactly as given. For
            // id 8, parentId 2 and workID 12 the SQL is "update wj_qst_item_type set father = 2,
            // modify_by = 12 where qst_item_type_id  = 8".
            string sql = "update wj_qst_item_type set father = " + parentId + ", modify_by = " + workID + " where qst_item_type_id  = " + id;
            oda.Open();
            int flag = oda.ExecuteNonQuery(sql);
            oda.Close();
            // An id with no matching row updates nothing and so returns false.
            if (flag == 1)
                return true;
            else
                return false;
        }

        #endregion

        #endregion
    }
}
