/*
 * Writes rows of tj_ks_sumary_detail through stored procedures and reads them with plain SQL over
 * one shared oda connection. Insert, UpDate and Delete share one pattern: send the bean fields,
 * read the output p_flag, and on any value other than "0" call c_error_get_string_and_ins_log.
 * That procedure gets the error code and worker id and returns a message that replaces errString.
 * No exception is thrown on failure, so a caller finds out only if errString differs from what it
 * passed in. GetCheck_Result_Flag_IDByName looks up a flag id by its name, and DeleteBySummary_id
 * removes every detail row of one summary.
 */
using System;
using System.Linq;
using Websharp.Data;
using CheckUpBE;
using System.Data;
using LogHelper;
namespace CheckUpBF
{
    public class Tj_ks_sumary_detailBF
    {
        //----链接数据库----//
        private OracleDataAccess oda;

        #region 构造函数
        /// <summary>
        /// 构造函数
        /// </summary>
        public Tj_ks_sumary_detailBF()
        {
            oda = new OracleDataAccess();
        }
        #endregion
        #region 基本方法
        /// <summary>
        /// 插入tj_ks_sumary_detail数据
        /// </summary>
        public void Insert(CheckUpBE.Tj_ks_sumary_detailBE bean, ref string errString, int workID)
        {
            string flag = "0";	//成功与否标志
            QueryParameterCollection paras = new QueryParameterCollection();
            paras.Add("p_create_by", bean.Create_by, System.Data.DbType.Int32);
            paras.Add("p_modify_by", bean.Modify_by, System.Data.DbType.Int32);
            paras.Add("p_ks_summary_id", bean.Ks_summary_id, System.Data.DbType.Int32);
            // Sum_content is trimmed before saving; a null Sum_content throws
            // NullReferenceException here.
            paras.Add("p_sum_content", bean.Sum_content.Trim(), System.Data.DbType.String);
            paras.Add("p_is_abnormity", bean.Is_abnormity, System.Data.DbType.Int32);
            paras.Add("p_memo", bean.Memo, System.Data.DbType.String);
            paras.Add("p_ks_summary_hst_id", bean.Ks_summary_hst_id, System.Data.DbType.Int32);
            // These two fields are sent only by Insert, which calls ins_tj_ks_sumary_detail2;
            // UpDate does not pass them.
            paras.Add("p_jb_zyyxzb_type_id", bean.JB_ZYYXZB_TYPE_ID, System.Data.DbType.Int32);
            paras.Add("p_select_diagnosis", bean.SELECT_DIAGNOSIS, System.Data.DbType.Int32);

            paras.Add("p_flag", flag, System.Data.DbType.String);
            paras["p_flag"].Direction = ParameterDirection.Output;
            paras["p_flag"].Size = 100;
            oda.Open();
            int result = oda.ExecuteNonQuery(CommandType.StoredProcedure, "ins_tj_ks_sumary_detail2", paras);
            flag = paras["p_flag"].Value.ToString();
            oda.Close();
            // The flag value is forwarded as the error code, so the logging procedure receives the
            // exact code the insert procedure returned.
            if (flag != "0")
            {
                //插入出错日志
                QueryParameterCollection errorParas = new QueryParameterCollection();
                errorParas.Add("p_error_code", flag, DbType.String);
                // Sent as the starting value, but the direction is set to output below, so on
                // failure it is overwritten with the procedure's message (up to 300 characters).
                errorParas.Add("p_error_String", errString, DbType.String);
                errorParas.Add("p_worker_id", workID, DbType.Int32);
                errorParas["p_error_String"].Direction = ParameterDirection.Output;
                errorParas["p_error_String"].Size = 300;
                oda.Open();
                oda.ExecuteNonQuery(CommandType.StoredProcedure, "c_error_get_string_and_ins_log", errorParas);
                oda.Close();
                // On success this line is never reached and errString keeps the caller's value.
                errString = errorParas["p_error_String"].Value.ToString();
            }
        }
        /// <summary>
        /// 更新tj_ks_sumary_detail数据
        /// </summary>
        public void UpDate(CheckUpBE.Tj_ks_sumary_detailBE bean, ref string errString, int workID)
        {
            string flag = "0";	//成功与否标志
            QueryParameterCollection paras = new QueryParameterCollection();
            // Rows are found by Ks_sumary_detail_id. Unlike Insert, this call sends Use_state_id
            // and no Create_by.
            paras.Add("p_ks_sumary_detail_id", bean.Ks_sumary_detail_id, DbType.Int32);
            paras.Add("p_modify_by", bean.Modify_by, DbType.Int32);
            paras.Add("p_use_state_id", bean.Use_state_id, DbType.Int32);
            paras.Add("p_ks_summary_id", bean.Ks_summary_id, DbType.Int32);
            paras.Add("p_sum_content", bean.Sum_content.Trim(), DbType.String);
            paras.Add("p_is_abnormity", bean.Is_abnormity, DbType.Int32);
            paras.Add("p_ks_summary_hst_id", bean.Ks_summary_hst_id, DbType.Int32);
            paras.Add("p_memo", bean.Memo, DbType.String);
            paras.Add("p_flag", flag, DbType.String);
            paras["p_flag"].Direction = ParameterDirection.Output;
            paras["p_flag"].Size = 100;
            oda.Open();
            int result = oda.ExecuteNonQuery(CommandType.StoredProcedure, "upd_tj_ks_sumary_detail", paras);
            flag = paras["p_flag"].Value.ToString();
            oda.Close();
            // Same error path as Insert: a code other than "0" is logged through
            // c_error_get_string_and_ins_log, and its message replaces errString.
            if (flag != "0")
            {
                //插入出错日志
                QueryParameterCollection errorParas = new QueryParameterCollection();
                errorParas.Add("p_error_code", flag, DbType.String);
                errorParas.Add("p_error_String", errString, DbType.String);
                errorParas.Add("p_worker_id", workID, DbType.Int32);
                errorParas["p_error_String"].Direction = ParameterDirection.Output;
                errorParas["p_error_String"].Size = 300;
                oda.Open();
                oda.ExecuteNonQuery(CommandType.StoredProcedure, "c_error_get_string_and_ins_log", errorParas);
                oda.Close();
                errString = errorParas["p_error_String"].Value.ToString();
            }
        }
        /// <summary>
        /// 删除tj_ks_sumary_detail数据
        /// </summary>
        public void Delete(int ks_sumary_detail_id, ref string errString, int workID)
        {
            string flag = "0";	//成功与否标志
            QueryParameterCollection paras = new QueryParameterCollection();
            // Only the row id is sent; what happens to related rows depends on
            // del_tj_ks_sumary_detail.
            paras.Add("p_ks_sumary_detail_id", ks_sumary_detail_id, DbType.Int32);
            paras.Add("p_flag", flag, DbType.String);
            paras["p_flag"].Direction = ParameterDirection.Output;
            paras["p_flag"].Size = 100;
            oda.Open();
            int result = oda.ExecuteNonQuery(CommandType.StoredProcedure, "del_tj_ks_sumary_detail", paras);
            flag = paras["p_flag"].Value.ToString();
            oda.Close();
            if (flag != "0")
            {
                //插入出错日志
                QueryParameterCollection errorParas = new QueryParameterCollection();
                errorParas.Add("p_error_code", flag, DbType.String);
                errorParas.Add("p_error_String", errString, DbType.String);
                errorParas.Add("p_worker_id", workID, DbType.Int32);
                errorParas["p_error_String"].Direction = ParameterDirection.Output;
                errorParas["p_error_String"].Size = 300;
                oda.Open();
                oda.ExecuteNonQuery(CommandType.StoredProcedure, "c_error_get_string_and_ins_log", errorParas);
                oda.Close();
                // As in the other writes, the message replaces errString only on failure.
                errString = errorParas["p_error_String"].Value.ToString();
            }
        }

        /// <summary>
        /// 检索tj_ks_sumary_detail所有数据，返回dataset
        /// </summary>
        public DataTable GetAll()
        {
            string sql = @"select  ks_sumary_detail_id , create_by , modify_by , use_state_id , ks_summary_id , sum_content , is_abnormity , place , memo , create_time , modify_time from tj_ks_sumary_detail";
            DataSet ds = new DataSet();
            ds = oda.ExecuteDataset(CommandType.Text, sql);
            // Returns the first table, which is empty when the table has no rows.
            return ds.Tables[0];
        }

        /// <summary>
        /// 根据ks_sumary_detail_id检索tj_ks_sumary_detail数据，返回dataset
        /// </summary>
        /// <param name="ks_sumary_detail_id">序号(ks_sumary_detail_id)</param>
        public DataTable GetDateByID(int ks_sumary_detail_id)
        {
            // Returns an empty table when the id matches no row.
            string sql = @"select  ks_sumary_detail_id , create_by , modify_by , use_state_id , ks_summary_id , sum_content , is_abnormity , place , memo , create_time , modify_time from tj_ks_sumary_detail where ks_sumary_detail_id = " + ks_sumary_detail_id;
            DataSet ds = new DataSet();
            ds = oda.ExecuteDataset(CommandType.Text, sql);
            return ds.Tables[0];
        }
        #endregion

        public int GetCheck_Result_Flag_IDByName(string check_result_flag_name)
        {
            // The name is sent as the bound parameter :check_result_flag_name instead of being
            // joined into the text.
            string sql = @"select  CHECK_RESULT_FLAG_ID from xm_check_result_state where CHECK_RESULT_FLAG_NAME = :check_result_flag_name";
            //creat参数集
            QueryParameterCollection paras = new QueryParameterCollection();
            paras.Add("check_result_flag_name", check_result_flag_name, DbType.String);
            DataSet ds = new DataSet();
            oda.Open();
            if (paras.Count > 0)
            {
                ds = oda.ExecuteDataset(CommandType.Text, sql, paras);
            }
            else
            {
                ds = oda.ExecuteDataset(CommandType.Text, sql);
            }
            oda.Close();
            // Takes the first column of the first row. A name with no match makes Rows[0] throw,
            // and a name with several matches returns the first row the query gives.
            return Convert.ToInt32(ds.Tables[0].Rows[0][0].ToString());
        }

        public bool DeleteBySummary_id(int id)
        {
            // Removes every detail row under the given summary id.
            string sql = "delete tj_ks_sumary_detail where ks_summary_id =" + id;
            oda.Open();
            // k is the affected-row count from ExecuteNonQuery.
            int k = oda.ExecuteNonQuery(sql);
            oda.Close();
            // Returns true once the delete has run, whether it removed zero, one or several rows.
            if (k >= 0)
            {
                return true;
            }
            return false;
        }
    }
}
