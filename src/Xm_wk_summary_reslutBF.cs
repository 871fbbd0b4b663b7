/*
 * Handles the detail rows that belong to one department work summary. Insert first calls Delete
 * with the given summary id, then writes each bean through ins_xm_wk_summary_reslut, so the new
 * list is written after a delete for that summary. Writes follow the same p_flag pattern as the
 * summary class: a status other than "0" is passed to c_error_get_string_and_ins_log, and the
 * message comes back in errString. Reads draw on the table xm_wk_summary_reslut, the view
 * v_xm_wk_summary_reslut and the summary view v_xm_wk_summary.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Websharp.Data;
using System.Data;
using CheckUpBE;

namespace CheckUpBF
{
    /// <summary>
    /// CheckUp 科室工作内容总结明细表的业务操作
    /// </summary>
    public class Xm_wk_summary_reslutBF
    {
        /// <summary>
        /// The single data-access object shared by every method of this instance.
        /// </summary>
        private OracleDataAccess oda;

        /// <summary>
        /// 构造函数
        /// </summary>
        public Xm_wk_summary_reslutBF()
        {
            this.oda = new OracleDataAccess();

        }//end Xm_wk_summary_reslutBF() 构造函数

        /// <summary>
        /// 执行插入操作
        /// </summary>
        /// <param name="worker_ks_summary_id">科室汇总ID</param>
        /// <param name="item">明细实体列表</param>
        /// <param name="errString">ref string参数，调用处可以拿到错误信息</param>
        public void Insert(int worker_ks_summary_id, IList<Xm_wk_summary_reslutBE> item, ref string errString, int workID)
        {

            //删除之前的数据，在进行插入
            Delete(worker_ks_summary_id, workID, ref errString);

            string flag = "0";
            // Each bean gets its own parameter collection and its own open/close. A failed row
            // does not stop the loop, so later rows are still tried, and errString ends up holding
            // the message for the last row that failed. An empty list leaves only the Delete's
            // effect.
            foreach (Xm_wk_summary_reslutBE bean in item)
            {
                QueryParameterCollection qpc = new QueryParameterCollection();
                qpc.Add("p_worker_id", bean.Worker_id, DbType.Int32);
                qpc.Add("p_create_by", bean.Create_by, DbType.Int32);
                qpc.Add("p_use_state_id", bean.Use_state_id, DbType.Int32);
                qpc.Add("p_worker_result_disc_id", bean.Worker_result_disc_id, DbType.Int32);
                // The summary id written for each row comes from the bean, while the
                // worker_ks_summary_id argument is used only for the preceding Delete.
                qpc.Add("p_worker_ks_summary_id", bean.Worker_ks_summary_id, DbType.Int32);
                qpc.Add("p_memo", bean.Memo, DbType.String);
                qpc.Add("p_flag", flag, DbType.String);
                qpc["p_flag"].Direction = ParameterDirection.Output;
                qpc["p_flag"].Size = 100;
                oda.Open();
                int rowCount = oda.ExecuteNonQuery(CommandType.StoredProcedure, "ins_xm_wk_summary_reslut", qpc);
                flag = qpc["p_flag"].Value.ToString();
                oda.Close();

                // The same error path as the summary class: the status code and workID go to the
                // logging procedure, and its text is copied into errString.
                if (flag != "0")
                {
                    QueryParameterCollection QPC = new QueryParameterCollection();
                    QPC.Add("p_error_code", flag, DbType.String);
                    QPC.Add("p_error_String", errString, DbType.String);
                    QPC.Add("p_worker_id", workID, DbType.Int32);
                    QPC["p_error_String"].Direction = ParameterDirection.Output;
                    QPC["p_error_String"].Size = 100;
                    oda.Open();
                    oda.ExecuteNonQuery(CommandType.StoredProcedure, "c_error_get_string_and_ins_log", QPC);
                    oda.Close();
                    errString = Convert.ToString(QPC["p_error_String"].Value);
                }
            }


        }//end Insert(Xm_wk_summary_reslutBE bean) 执行插入操作


        /// <summary>
        /// 执行删除操作
        /// </summary>
        /// <param name="Worker_ks_summary_id">科室汇总ID</param>
        /// <param name="errString">ref string参数，调用处可以拿到错误信息</param>
        public void Delete(int Worker_ks_summary_id, int workID, ref string errString)
        {
            string flag = "0";
            QueryParameterCollection qpc = new QueryParameterCollection();
            // Unlike the summary Delete, workID is passed to the delete procedure itself as
            // p_worker_id, as well as to the error logger.
            qpc.Add("p_worker_id", workID, DbType.Int32);
            qpc.Add("p_worker_ks_summary_id", Worker_ks_summary_id, DbType.Int32);
            qpc.Add("p_flag", flag, DbType.String);
            qpc["p_flag"].Direction = ParameterDirection.Output;
            qpc["p_flag"].Size = 100;
            oda.Open();
            int rowCount = oda.ExecuteNonQuery(CommandType.StoredProcedure, "del_xm_wk_summary_reslut", qpc);
            flag = qpc["p_flag"].Value.ToString();
            oda.Close();

            if (flag != "0")
            {
                QueryParameterCollection QPC = new QueryParameterCollection();
                QPC.Add("p_error_code", flag, DbType.String);
                QPC.Add("p_error_String", errString, DbType.String);
                QPC.Add("p_worker_id", workID, DbType.Int32);
                QPC["p_error_String"].Direction = ParameterDirection.Output;
                QPC["p_error_String"].Size = 300;
                oda.Open();
                oda.ExecuteNonQuery(CommandType.StoredProcedure, "c_error_get_string_and_ins_log", QPC);
                oda.Close();
                // The message is read with Value.ToString() here, whereas the other error paths
                // use Convert.ToString.
                errString = QPC["p_error_String"].Value.ToString();
            }
        }//end 执行删除操作

        /// <summary>
        /// 获取全部数据
        /// </summary>
        /// <returns>返回包含结果的DataTable</returns>
        public DataTable GetAll()
        {
            // Reads raw rows from the base table rather than a view, so no department, item or
            // result names are included.
            string strSql = "select  worker_summary_reslut_id , worker_id , create_by , modify_by , use_state_id , worker_result_disc_id , worker_ks_summary_id , memo , place , pym , key , can_del , is_show , is_defalt_show , create_time , modify_time from xm_wk_summary_reslut";
            DataSet ds = new DataSet();

            ds = oda.ExecuteDataset(CommandType.Text, strSql);
            return ds.Tables[0];
        }//end GetAll() 获取全部数据

        /// <summary>
        /// 根据ID获取数据
        /// </summary>
        /// <param name="worker_summary_reslut_id"></param>
        /// <returns></returns>
        public DataTable GetDateByID(int worker_summary_reslut_id)
        {
            // The int id is formatted into the SQL text instead of being bound, so an id of 12
            // produces "where worker_summary_reslut_id = 12".
            string strSql = "select  worker_summary_reslut_id , worker_id , create_by , modify_by , use_state_id , worker_result_disc_id , worker_ks_summary_id , memo , place , pym , key , can_del , is_show , is_defalt_show , create_time , modify_time from xm_wk_summary_reslut where worker_summary_reslut_id = " + worker_summary_reslut_id;
            DataSet ds = new DataSet();

            ds = oda.ExecuteDataset(CommandType.Text, strSql);
            return ds.Tables[0];
        }

        /// <summary>
        /// 根据科室 获取工作内容汇总
        /// </summary>
        /// <param name="worker_id">工作ID</param>
        /// <returns></returns>
        public DataTable Getwk_summaryByWorkid(int worker_id)
        {
            // Same query as the summary class's GetXM_SummaryByWorkID, except that ksnameid keeps
            // its own column name here instead of being aliased to item_id.
            string strSql = "select  ksname , ksnameplace , check_result_flag_name , use_state_name , wk_summary_id , ksnameid , worker_id , creat_by , modify_by , use_state_id , check_result_flag_id , content , memo , place , pym , key , can_del , is_show , is_defalt_show , create_time , modify_time , ksplace from v_xm_wk_summary where worker_id = :worker_id";
            QueryParameterCollection qpc = new QueryParameterCollection();
            qpc.Add("worker_id", worker_id, DbType.Int32);
            DataSet ds = new DataSet();

            oda.Open();
            if (qpc.Count > 0)
            {
                ds = oda.ExecuteDataset(CommandType.Text, strSql, qpc);
            }
            else
            {
                ds = oda.ExecuteDataset(CommandType.Text, strSql);
            }
            oda.Close();
            return ds.Tables[0];
        }

        /// <summary>
        /// 根据科室 获取工作内容汇总
        /// </summary>
        /// <param name="worker_id">工作ID</param>
        /// <returns></returns>
        public DataTable Getwk_summaryByWorkid(int worker_id, int itemid)
        {
            // This overload also filters by department, matching itemid against ksnameid, and
            // returns that column under the alias item_id.
            string strSql = "select  ksname , ksnameplace , check_result_flag_name , use_state_name , wk_summary_id , ksnameid as item_id , worker_id , creat_by , modify_by , use_state_id , check_result_flag_id , content , memo , place , pym , key , can_del , is_show , is_defalt_show , create_time , modify_time , ksplace from v_xm_wk_summary where worker_id = :worker_id and ksnameid=:itemid";
            QueryParameterCollection qpc = new QueryParameterCollection();
            qpc.Add("worker_id", worker_id, DbType.Int32);
            qpc.Add("itemid", itemid, DbType.Int32);
            DataSet ds = new DataSet();

            oda.Open();
            if (qpc.Count > 0)
            {
                ds = oda.ExecuteDataset(CommandType.Text, strSql, qpc);
            }
            else
            {
                ds = oda.ExecuteDataset(CommandType.Text, strSql);
            }
            oda.Close();
            return ds.Tables[0];
        }

        /// <summary>
        /// 获取 科室汇总工作内容的明细表
        /// </summary>
        /// <param name="KsSummaryID">科室汇总ID</param>
        /// <returns></returns>
        public DataTable GetDateByKsSummaryID(int KsSummaryID)
        {
            // The detail view adds result, describe, item and department fields to each row.
            // ITEMID is returned as ITEM_ID, and KsSummaryID is formatted into the SQL text rather
            // than bound.
            string strSql = "select  WORKER_SUMMARY_RESLUT_ID , WORKER_KS_SUMMARY_ID , CREATE_BY , MODIFY_BY , USE_STATE_ID , WORKER_RESULT_DISC_ID , MEMO , PLACE , PYM , KEY , CAN_DEL , IS_SHOW , IS_DEFALT_SHOW , CREATE_TIME , MODIFY_TIME , RESULT , DESCRIBE , ITEMID ITEM_ID , ITEM_NAME , CONTENT , KSNAME , KSNAMEID from v_xm_wk_summary_reslut where WORKER_KS_SUMMARY_ID = " + KsSummaryID;
            DataSet ds = new DataSet();

            ds = oda.ExecuteDataset(CommandType.Text, strSql);
            return ds.Tables[0];
        }
    }
}
