/*
 * Stores the set of common results linked to one summary and reads those links back from
 * v_xm_summary_result. Insert first calls Delete to remove every existing link for the summary,
 * then adds each bean through ins_xm_summary_result, so a save replaces the whole set. Failure
 * codes from the procedures become errString through c_error_get_string_and_ins_log. Each database
 * call opens and closes the shared OracleDataAccess.
 */
using System;
using System.Data;
using System.Linq;
using Websharp.Data;
using System.Collections.Generic;
using log4net;
namespace CheckUpBF
{
    public class Xm_summary_resultBF
    {
        OracleDataAccess oda = null;
        public Xm_summary_resultBF()
        {
            oda = new OracleDataAccess();
        }

        /// <summary>
        /// Summary_id only selects the links removed first; each inserted row takes its summary id
        /// from the bean's M_ks_summary_id. A non-zero p_flag on one bean sets errString and the
        /// loop goes on to the next bean, so errString ends with the last failure's message. A
        /// failure flag from Delete does not stop the inserts. An empty list just clears the links.
        /// </summary>
        public void Insert(int Summary_id, IList<CheckUpBE.Xm_summary_resultBE> item, ref string errString, int workID)
        {
            try
            {
                // flag is declared outside the loop, so after the first bean each p_flag is seeded
                // with the code returned for the previous bean.
                string flag = "0";
                Delete(Summary_id, ref  errString, workID);
            foreach (CheckUpBE.Xm_summary_resultBE bean in item)
            {

                QueryParameterCollection qpcColl = new QueryParameterCollection();
                qpcColl.Add("p_m_ks_summary_id", bean.M_ks_summary_id, DbType.Int32);
                qpcColl.Add("p_create_by", bean.Create_by, DbType.Int32);
                qpcColl.Add("p_use_state_id", bean.Use_state_id, DbType.Int32);
                qpcColl.Add("p_result_disct_id", bean.Result_disct_id, DbType.Int32);
                qpcColl.Add("p_memo", bean.Memo, DbType.String);
                qpcColl.Add("p_is_show", bean.Is_show, DbType.Int32);
                qpcColl.Add("p_can_del", bean.Can_del, DbType.Int32);
                qpcColl.Add("p_flag", flag, DbType.String);
                qpcColl["p_flag"].Direction = ParameterDirection.Output;
                qpcColl["p_flag"].Size = 100;
                oda.Open();
                int result = this.oda.ExecuteNonQuery(CommandType.StoredProcedure, "ins_xm_summary_result", qpcColl);
                flag = qpcColl["p_flag"].Value.ToString();
                oda.Close();
                if (flag != "0")
                {
                    QueryParameterCollection qpcColl1 = new QueryParameterCollection();
                    qpcColl1.Add("p_error_code", flag, DbType.String);
                    qpcColl1.Add("p_error_String", errString, DbType.String);
                    qpcColl1.Add("p_worker_id", workID, DbType.Int32);
                    qpcColl1["p_error_String"].Direction = ParameterDirection.Output;
                    qpcColl1["p_error_String"].Size = 100;
                    oda.Open();
                    oda.ExecuteNonQuery(CommandType.StoredProcedure, "c_error_get_string_and_ins_log", qpcColl1);
                    oda.Close();
                    errString = qpcColl1["p_error_String"].Value.ToString();
                }

            }
            }
            catch(Exception)
            
            {
                // Any exception from Delete or an insert, including a database error, is replaced
                // by MyException with a fixed message, and the original exception is not attached.
                throw new MyException("设置科室小结与项目常见结果对应在保存过程中出现异常，请重新保存！");
            }
        }

        /// <summary>
        /// Removes all links whose m_ks_summary_id equals summary_id through del_xm_summary_result.
        /// A non-zero p_flag is reported only through errString.
        /// </summary>
        public void Delete(int summary_id, ref string errString, int workID)
        {
            string flag = "0";
            QueryParameterCollection qpcColl = new QueryParameterCollection();
            qpcColl.Add("p_m_ks_summary_id", summary_id, DbType.Int32);
            qpcColl.Add("p_flag", flag, DbType.String);
            qpcColl["p_flag"].Direction = ParameterDirection.Output;
            qpcColl["p_flag"].Size = 100;
            oda.Open();
            int result = this.oda.ExecuteNonQuery(CommandType.StoredProcedure, "del_xm_summary_result", qpcColl);
            flag = qpcColl["p_flag"].Value.ToString();
            oda.Close();
            if (flag != "0")
            {
                QueryParameterCollection qpcColl1 = new QueryParameterCollection();
                qpcColl1.Add("p_error_code", flag, DbType.String);
                qpcColl1.Add("p_error_String", errString, DbType.String);
                qpcColl1.Add("p_worker_id", workID, DbType.Int32);
                qpcColl1["p_error_String"].Direction = ParameterDirection.Output;
                qpcColl1["p_error_String"].Size = 100;
                oda.Open();
                oda.ExecuteNonQuery(CommandType.StoredProcedure, "c_error_get_string_and_ins_log", qpcColl1);
                oda.Close();
                errString = qpcColl1["p_error_String"].Value.ToString();
            }
        }


        /// <summary>
        /// Returns every link row unfiltered. Unlike GetDateByXm_Summary_Id, it leaves out content
        /// and keeps itemid under its own name.
        /// </summary>
        public DataTable GetAll()
        {
            string sqlString = @"select  summary_result_id , m_ks_summary_id , create_by , modify_by , use_state_id , result_disct_id , memo , place , pym , key , can_del , is_show , is_defalt_show , create_time , modify_time , result , describe , itemid , item_name , ksname , ksnameid from v_xm_summary_result";
            QueryParameterCollection qpcColl = new QueryParameterCollection();
            DataSet ds = new DataSet();
            oda.Open();
            if (qpcColl.Count > 0)
            {
                ds = oda.ExecuteDataset(CommandType.Text, sqlString, qpcColl);
            }
            else
            {
                ds = oda.ExecuteDataset(CommandType.Text, sqlString);
            }
            oda.Close();
            return ds.Tables[0];
        }

        /// <summary>
        /// Returns the links for one summary, renaming itemid to ITEM_ID and adding the content
        /// column; an id with no links gives an empty table.
        /// </summary>
        public DataTable GetDateByXm_Summary_Id(int m_ks_summary_id)
        {
            string sqlString = @"select  summary_result_id ,content, m_ks_summary_id , create_by , modify_by , use_state_id , result_disct_id , memo , place , pym , key , can_del , is_show , is_defalt_show , create_time , modify_time , result , describe , itemid as ITEM_ID, item_name , ksname , ksnameid from v_xm_summary_result where m_ks_summary_id = :m_ks_summary_id";
            QueryParameterCollection qpcColl = new QueryParameterCollection();
            qpcColl.Add("m_ks_summary_id", m_ks_summary_id, DbType.Int32);
            DataSet ds = new DataSet();
            oda.Open();
            if (qpcColl.Count > 0)
            {
                ds = oda.ExecuteDataset(CommandType.Text, sqlString, qpcColl);
            }
            else
            {
                ds = oda.ExecuteDataset(CommandType.Text, sqlString);
            }
            oda.Close();
            return ds.Tables[0];
        }
    }
}
