/*
 * Maintains xm_check_result_state rows, each keyed by check_result_flag_id and carrying a
 * check_result_flag_name. The write methods call the ins_, upd_ and del_xm_check_result_state
 * procedures through the shared OracleDataAccess and read a text result code from the output
 * p_flag. Any code other than "0" goes to the single ErrorBF so the caller's ref errString can
 * receive a message. GetAll and GetDateByID pass SQL text against v_xm_check_result_state to
 * QueryBF.GetTable instead of running it on oda. UpDatePlace changes place by direct UPDATE and
 * reports whether exactly one row changed.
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
    /// Xm_check_result_stateBF
    /// </summary>
    public class Xm_check_result_stateBF
    {
        #region 构造函数
        /// <summary>
        /// Used by the write methods and UpDatePlace, which open it just before their command and
        /// close it right after.
        /// </summary>
        private OracleDataAccess oda;
        /// <summary>
        /// One instance serves every error lookup made by this object.
        /// </summary>
        private ErrorBF errBF;
        /// <summary>
        /// Runs the read queries, so oda is not involved in GetAll or GetDateByID.
        /// </summary>
        private QueryBF query;

        public Xm_check_result_stateBF()
        {
            oda = new OracleDataAccess();
            errBF = new ErrorBF();
            query = new QueryBF();
        }

        #endregion
        
         #region 操作部分

        #region 插入
        /// <summary>
        /// 插入
        /// </summary>
        /// <param name="errString"></param>
        /// <param name="bean"></param>
        public void Insert(Xm_check_result_stateBE bean,ref string errString,int workID)
        {
            // Initial value for the output parameter; the procedure's code replaces it.
            string flag = "0";
           
             // Insert sends the name and can_del, but the update call below sends neither.
             QueryParameterCollection para = new QueryParameterCollection();
             para.Add("p_create_by", bean.Create_by, DbType.Int32);
             para.Add("p_use_state_id", bean.Use_state_id, DbType.Int32);
             para.Add("p_check_result_flag_name", bean.Check_result_flag_name, DbType.String);
             para.Add("p_memo", bean.Memo, DbType.String);
             para.Add("p_key", bean.Key, DbType.String);
             para.Add("p_is_defalt_show", bean.Is_defalt_show, DbType.Int32);
             para.Add("p_is_show", bean.Is_show, DbType.Int32);
             para.Add("p_can_del", bean.Can_del, DbType.Int32);
             para.Add("p_flag", flag, DbType.String);
             para["p_flag"].Direction = ParameterDirection.Output;
             // A size is needed for the string output, and 100 characters caps the code.
             para["p_flag"].Size = 100;
           
            oda.Open();
            // The row count is ignored; p_flag carries the outcome.
            int flagString = oda.ExecuteNonQuery(CommandType.StoredProcedure, "ins_xm_check_result_state", para);
            // Read after execution; "0" means success.
            flag = para["p_flag"].Value.ToString();
            oda.Close();

            if (flag != "0")
            {
                // Any other code is resolved through errBF with errString by reference and workID;
                // on success errString is left unchanged.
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
        public void UpDate(Xm_check_result_stateBE bean, ref string errString,int workID)
        {
            string flag = "0";
           
            QueryParameterCollection para = new QueryParameterCollection();
             // Selects the row by check_result_flag_id and sends no check_result_flag_name or
             // can_del parameter, so those values cannot be passed to upd_xm_check_result_state
             // from here.
             para.Add("p_check_result_flag_id", bean.Check_result_flag_id, DbType.Int32);
             para.Add("p_modify_by", bean.Modify_by, DbType.Int32);
             para.Add("p_use_state_id", bean.Use_state_id, DbType.Int32);
             para.Add("p_memo", bean.Memo, DbType.String);
             para.Add("p_place", bean.Place, DbType.Int32);
             para.Add("p_key", bean.Key, DbType.String);
             para.Add("p_is_defalt_show", bean.Is_defalt_show, DbType.Int32);
             para.Add("p_is_show", bean.Is_show, DbType.Int32);
             para.Add("p_flag", flag, DbType.String);
             para["p_flag"].Direction = ParameterDirection.Output;
             para["p_flag"].Size = 100;
           
            oda.Open();
            int flagString = oda.ExecuteNonQuery(CommandType.StoredProcedure, "upd_xm_check_result_state", para);
            // The text code returned by upd_xm_check_result_state decides success.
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
        public void Delete(Xm_check_result_stateBE bean, ref string errString, int workID)
        {
            string flag = "0";
            
             QueryParameterCollection para = new QueryParameterCollection();
             // Only the key and the output code are sent for deletion.
             para.Add("p_check_result_flag_id", bean.Check_result_flag_id, DbType.Int32);
             para.Add("p_flag", flag, DbType.String);
             para["p_flag"].Direction = ParameterDirection.Output;
             para["p_flag"].Size = 100;
          
            oda.Open();
            int flagString = oda.ExecuteNonQuery(CommandType.StoredProcedure, "del_xm_check_result_state", para);
            // A code other than "0" leads to an error message below.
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
            string sqlString = "select  check_result_flag_id , create_by , modify_by , use_state_id , check_result_flag_name , memo , place , pym , key , can_del , is_show , is_defalt_show , create_time , modify_time , use_state_name , create_by_name , modify_by_name from v_xm_check_result_state";
           // QueryBF.GetTable runs the text and returns a DataTable directly, so no DataSet or
           // Tables[0] step appears here.
           return query.GetTable(sqlString);
           
        }
        #endregion

        #region 根据ID得到数据
        /// <summary>
        /// 根据ID得到数据
        /// </summary>
        /// <param name="check_result_flag_id"></param>
        /// <returns></returns>
        public DataTable GetDateByID(int check_result_flag_id)
        {
            // Built piece by piece, and the pieces supply the spacing between columns, for example
            // "memo,place,pym, key, ". For id 9 the text ends with "where check_result_flag_id =
            // 9".
            string sqlString = "select "
                                + " check_result_flag_id, " 
                                + "create_by,"
                                + "modify_by,"
                                + "use_state_id,"
                                + "check_result_flag_name,"
                                + "memo,"
                                +"place,"
                                +"pym, "
                                +"key, "
                                +" can_del,  "
                                +"is_show, "
                               +"is_defalt_show,"
                                +"create_time,"
                                +"modify_time , "
                               +"use_state_name , "
                               +"create_by_name , "
                               +"modify_by_name "
                +" from v_xm_check_result_state "
                +" where check_result_flag_id = " 
                + check_result_flag_id;

           // The filtered rows come back through the same QueryBF path as GetAll.
           return query.GetTable(sqlString);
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
            // For id 5, place 1 and workID 12 the SQL is "update xm_check_result_state set place =
            // 1, modify_by = 12 where check_result_flag_id  = 5".
            string sql = "update xm_check_result_state set place = " + place + ", modify_by = " + workID + " where check_result_flag_id  = " + id;
            oda.Open();
            int flag = oda.ExecuteNonQuery(sql);
            oda.Close();
            // True only when exactly one row changed; an unmatched id gives false.
            if (flag == 1)
                return true;
            else
                return false;
        }

        #endregion

        #endregion
    }
}
