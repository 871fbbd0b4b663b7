/*
 * Writes rows of the ks_sumary_detail table through Oracle stored procedures and reads them back
 * with plain SQL. Each write method fills a parameter collection, opens the shared connection,
 * runs one procedure, reads its string output flag and closes the connection. A flag other than
 * "0" leads to a second call, c_error_get_string_and_ins_log, which receives that code and the
 * worker id; its output text is returned through the ref errString argument. The reads return the
 * first table of the result, and one lookup maps a check result flag name to its id.
 */
using System;
using System.Linq;
using Websharp.Data;
using System.Data;
using CheckUpBE;

namespace CheckUpBF
{
    public class imp_Tj_ks_sumary_detailBF
    {
        /// <summary>
        /// One data access object per instance, shared by every method; the write methods and the
        /// flag lookup open it just before their database call and close it right after.
        /// </summary>
        private OracleDataAccess oda;


        public imp_Tj_ks_sumary_detailBF()
        {
            oda = new OracleDataAccess();
        }

        /// <summary>
        /// Adds one detail row via imp_ins_ks_sumary_detail. Sum_content must not be null, because
        /// Trim is called on it before binding; Memo is bound as given. On success errString is
        /// left as the caller passed it, so a caller that tests it afterwards should clear it
        /// first.
        /// </summary>
        public void Insert(Tj_ks_sumary_detailBE bean, ref string errString, int workID)
        {
            //保存存储过程的输出参数
            string flag = "0";
            //创建参数对象并赋值
            QueryParameterCollection parm_now = new QueryParameterCollection();
            parm_now.Add("p_create_by", bean.Create_by, DbType.Int32);
            parm_now.Add("p_ks_summary_id", bean.Ks_summary_id, DbType.Int32);
            parm_now.Add("p_sum_content", bean.Sum_content.Trim(), DbType.String);
            parm_now.Add("p_is_abnormity", bean.Is_abnormity, DbType.Int32);
            parm_now.Add("p_memo", bean.Memo, DbType.String);
            parm_now.Add("p_ks_summary_hst_id", bean.Ks_summary_hst_id, DbType.Int32);
            parm_now.Add("p_flag", flag, DbType.String);
            // p_flag is output only: the "0" added above just gives it a type, and Size reserves
            // room for the returned text. The code treats a returned "0" as success.
            parm_now["p_flag"].Direction = ParameterDirection.Output;
            parm_now["p_flag"].Size = 100;

            oda.Open();

            //执行数据修改，并返回受影响的行数
            int i = oda.ExecuteNonQuery(CommandType.StoredProcedure, "imp_ins_ks_sumary_detail", parm_now);

            //获取输出参数,并保存
            flag = parm_now["p_flag"].Value.ToString();
            // The connection is released before the error lookup, which opens it again for its own
            // call.
            oda.Close();
            // Any other code, e.g. "3", is sent as p_error_code along with workID. The output
            // p_error_String (sized 300) then replaces errString.
            if (flag != "0")
            {
                Websharp.Data.QueryParameterCollection parmStr = new Websharp.Data.QueryParameterCollection();
                parmStr.Add("p_error_code", flag, DbType.String);
                parmStr.Add("p_error_String", errString, DbType.String);
                parmStr.Add("p_worker_id", workID, DbType.Int32);
                parmStr["p_error_String"].Direction = ParameterDirection.Output;
                parmStr["p_error_String"].Size = 300;

                oda.Open();

                oda.ExecuteNonQuery(CommandType.StoredProcedure, "c_error_get_string_and_ins_log", parmStr);
                oda.Close();
                errString = parmStr["p_error_String"].Value.ToString();
            }
        }
        /// <summary>
        /// Same flow as Insert, but calls upd_tj_ks_sumary_detail keyed by Ks_sumary_detail_id and
        /// also binds Modify_by and Use_state_id. Sum_content must again be non-null.
        /// </summary>
        public void UpDate(Tj_ks_sumary_detailBE bean, ref string errString, int workID)
        {
            //保存存储过程的输出参数
            string flag = "0";
            //创建参数对象并赋值
            QueryParameterCollection parm_now = new QueryParameterCollection();
            parm_now.Add("p_ks_sumary_detail_id", bean.Ks_sumary_detail_id, DbType.Int32);
            parm_now.Add("p_modify_by", bean.Modify_by, DbType.Int32);
            parm_now.Add("p_use_state_id", bean.Use_state_id, DbType.Int32);
            parm_now.Add("p_ks_summary_id", bean.Ks_summary_id, DbType.Int32);
            parm_now.Add("p_sum_content", bean.Sum_content.Trim(), DbType.String);
            parm_now.Add("p_is_abnormity", bean.Is_abnormity, DbType.Int32);
            parm_now.Add("p_ks_summary_hst_id", bean.Ks_summary_hst_id, DbType.Int32);
            parm_now.Add("p_memo", bean.Memo, DbType.String);
            parm_now.Add("p_flag", flag, DbType.String);
            parm_now["p_flag"].Direction = ParameterDirection.Output;
            parm_now["p_flag"].Size = 100;

            oda.Open();

            //执行数据修改，并返回受影响的行数
            int i = oda.ExecuteNonQuery(CommandType.StoredProcedure, "upd_tj_ks_sumary_detail", parm_now);

            //获取输出参数,并保存
            flag = parm_now["p_flag"].Value.ToString();
            oda.Close();
            if (flag != "0")
            {
                Websharp.Data.QueryParameterCollection parmStr = new Websharp.Data.QueryParameterCollection();
                parmStr.Add("p_error_code", flag, DbType.String);
                parmStr.Add("p_error_String", errString, DbType.String);
                parmStr.Add("p_worker_id", workID, DbType.Int32);
                parmStr["p_error_String"].Direction = ParameterDirection.Output;
                parmStr["p_error_String"].Size = 300;

                oda.Open();

                oda.ExecuteNonQuery(CommandType.StoredProcedure, "c_error_get_string_and_ins_log", parmStr);
                oda.Close();
                errString = parmStr["p_error_String"].Value.ToString();
            }
        }
        /// <summary>
        /// Removes by id through del_tj_ks_sumary_detail. Only the id and the output flag are
        /// bound, and a non-zero flag is turned into errString the same way as in Insert.
        /// </summary>
        public void Delete(int ks_sumary_detail_id, ref string errString, int workID)
        {
            //保存存储过程的输出参数
            string flag = "0";
            //创建参数对象并赋值
            QueryParameterCollection parm_now = new QueryParameterCollection();
            parm_now.Add("p_ks_sumary_detail_id", ks_sumary_detail_id, DbType.Int32);
            parm_now.Add("p_flag", flag, DbType.String);
            parm_now["p_flag"].Direction = ParameterDirection.Output;
            parm_now["p_flag"].Size = 100;

            oda.Open();

            //执行数据修改，并返回受影响的行数
            int i = oda.ExecuteNonQuery(CommandType.StoredProcedure, "del_tj_ks_sumary_detail", parm_now);

            //获取输出参数,并保存
            flag = parm_now["p_flag"].Value.ToString();
            oda.Close();
            if (flag != "0")
            { 
                Websharp.Data.QueryParameterCollection parmStr = new Websharp.Data.QueryParameterCollection();
                parmStr.Add("p_error_code", flag, DbType.String);
                parmStr.Add("p_error_String", errString, DbType.String);
                parmStr.Add("p_worker_id", workID, DbType.Int32);
                parmStr["p_error_String"].Direction = ParameterDirection.Output;
                parmStr["p_error_String"].Size = 300;

                oda.Open();

                oda.ExecuteNonQuery(CommandType.StoredProcedure, "c_error_get_string_and_ins_log", parmStr);
                oda.Close();
                errString = parmStr["p_error_String"].Value.ToString();
            }
        }

        /// <summary>
        /// Returns every row of tj_ks_sumary_detail as the first table of the result, with no
        /// filter or ordering.
        /// </summary>
        public DataTable GetAll()
        {
            string sql = "select  ks_sumary_detail_id , create_by , modify_by , use_state_id , ks_summary_id , sum_content , is_abnormity , place , memo , create_time , modify_time from tj_ks_sumary_detail";
            DataSet ds = new DataSet();
            ds = oda.ExecuteDataset(CommandType.Text, sql);
            return ds.Tables[0];
        }

        /// <summary>
        /// The integer id is appended to the SQL text; the table holds the row with that id, or no
        /// rows when none match.
        /// </summary>
        public DataTable GetDateByID(int ks_sumary_detail_id)
        {
            string sql = "select  ks_sumary_detail_id , create_by , modify_by , use_state_id , ks_summary_id , sum_content , is_abnormity , place , memo , create_time , modify_time from tj_ks_sumary_detail where ks_sumary_detail_id = " + ks_sumary_detail_id;
            DataSet ds = new DataSet();
            ds = oda.ExecuteDataset(CommandType.Text, sql);
            return ds.Tables[0];
        }

        /// <summary>
        /// Looks up a check result flag id by its name through the :check_result_flag_name bind
        /// variable. The first column of the first row goes through ToString and Convert.ToInt32,
        /// e.g. 2 becomes "2" and then 2. With no matching row, Rows[0] throws, and a null id gives
        /// an empty string that Convert.ToInt32 rejects.
        /// </summary>
        public int GetCheck_Result_Flag_IDByName(string check_result_flag_name)
        {
            string sql = "select  CHECK_RESULT_FLAG_ID from xm_check_result_state where CHECK_RESULT_FLAG_NAME = :check_result_flag_name";
            QueryParameterCollection parmCon = new QueryParameterCollection();
            parmCon.Add("check_result_flag_name", check_result_flag_name, DbType.String);
            DataSet ds = new DataSet();
            oda.Open();
            if (parmCon.Count > 0)
            {
                ds = oda.ExecuteDataset(CommandType.Text, sql, parmCon);
            }
            else
            {
                ds = oda.ExecuteDataset(CommandType.Text, sql);
            }
            oda.Close();
            return Convert.ToInt32(ds.Tables[0].Rows[0][0].ToString());
        }
    }
}
