/*
 * Groups read helpers for worker-related data. Each builds a SELECT over a view or table filtered
 * by an integer id and runs it through QueryBF.GetTable. SetWorkerContent is the one writer. It
 * looks up the worker's extended info of one type, inserts a row through Jb_wk_extend_info_lstBF
 * when none exists and otherwise updates the first row found. It then deletes rows from
 * TJ_MAIN_CHECK_CACHE and only after that raises any error from the write.
 */
using System;
using Websharp.Data;
using CheckUpBE;
using System.Data;
using CommonHelper;

namespace CheckUpBF
{
    /// <summary>
    /// 投影表类，将其他表的数据投影过来
    /// </summary>
    public class JBBusiness
    {
        private OracleDataAccess oda = null;
        private QueryBF query = null;

        public JBBusiness()
        {
            oda = new OracleDataAccess();
            query = new QueryBF();
        }

        #region 附属信息管理 
        /// <summary>
        /// 根据工作人员I得到此人的所有附属信息
        /// </summary>
        /// <param name="workID"></param>
        /// <returns></returns>
        public DataTable GetExtendInfoByWorkID(int workID)
        {
            // Returns every extended-info row for the worker, of any info type.
            string sql = "select  worker_extend_info_id , worker_id , info_type_id , info_content , wor_worker_id , create_time  from v_jb_wk_extend_info_lst where worker_id = " + workID;

            return query.GetTable(sql);
        }
        #endregion

        #region 工作人员其他信息管理 获得
        /// <summary>
        /// 根据用户ID和信息 类型 得到用户信息
        /// </summary>
        /// <param name="workID"></param>
        /// <param name="info_type"></param>
        /// <returns></returns>
        public string GetWorkerInfoContentByWorkIDAndInfoType(int workID, int info_type)
        {

            // Only the first matching row's info_content is returned. An empty string therefore
            // means either no row or a stored empty value, and the caller cannot tell which.
            string sql = "SELECT  info_content  FROM  jb_wk_extend_info_lst  where worker_id =  " + workID + " and info_type_id=" + info_type;

            DataTable dt = query.GetTable(sql);
            if (dt.Rows.Count > 0)
            {
                // Column 0 is info_content, the only column selected.
                return dt.Rows[0][0].ToString();
            }
            else
                return "";
        }

        /// <summary>
        /// 根据用户ID和信息 类型 得到用户信息
        /// </summary>
        /// <param name="workID"></param>
        /// <param name="info_type"></param>
        /// <returns></returns>
        public DataTable Getjb_wk_extend_info_lstDataAndInfoType(int workID, int info_type)
        {

            // Selects every column so that SetWorkerContent can read worker_extend_info_id from
            // the result.
            string sql = "SELECT  *  FROM  jb_wk_extend_info_lst  where worker_id =  " + workID + " and info_type_id=" + info_type;

            return  query.GetTable(sql);
            
        }

        /// <summary>
        /// 根据用户ID和信息 类型和内容插入或更改用户信息
        /// </summary>
        /// <param name="workID"></param>
        /// <param name="info_type"></param>
        /// <param name="content"></param>
        /// <param name="Wor_worker_id"></param>
        public void SetWorkerContent(int workID, int info_type, string content,int Wor_worker_id)
        {
            // The existence check and the write are separate database calls, and the choice
            // between insert and update rests on what this query returned.
            DataTable dt = Getjb_wk_extend_info_lstDataAndInfoType(workID, info_type);

            // Errors from Insert or UpDate go into this local string and are raised to the caller
            // after the cache delete.
            string error = "";

            // No row exists for this worker and type, so a new row is inserted and no
            // Worker_extend_info_id is set on the bean.
            if ( dt.Rows.Count == 0)
            {
                Jb_wk_extend_info_lstBE bean = new Jb_wk_extend_info_lstBE();
                bean.Info_content = content;
                bean.Info_type_id = info_type;
                bean.Worker_id = workID;
                bean.Wor_worker_id = Wor_worker_id;
                Jb_wk_extend_info_lstBF bf = new Jb_wk_extend_info_lstBF();
                bf.Insert(bean, ref error, workID);
            }
            else
            {
                Jb_wk_extend_info_lstBE bean = new Jb_wk_extend_info_lstBE();
                bean.Info_content = content;
                bean.Info_type_id = info_type;
                bean.Worker_id = workID;
                bean.Wor_worker_id = Wor_worker_id;
                // When several rows match, only the first row's id is used, so only that row is
                // updated.
                bean.Worker_extend_info_id =  Convert.ToInt32( dt.Rows[0]["worker_extend_info_id"].ToString());
                Jb_wk_extend_info_lstBF bf = new Jb_wk_extend_info_lstBF();
                bf.UpDate(bean, ref error, workID);
            }

            //清详检列表缓存
            QueryBF queryBF = new QueryBF();

            // The cache rows are chosen by Wor_worker_id, not workID. For example, workID 7 with
            // Wor_worker_id 3 clears worker 3's rows. The delete runs even when the insert or
            // update reported an error.
            queryBF.execSql(string.Format("delete TJ_MAIN_CHECK_CACHE t where t.worker_id= {0}", Wor_worker_id));
            // Raises the error only after the cache delete, carrying the message the BF put into
            // error.
            if (!string.IsNullOrEmpty(error)) throw new Exception(error);
        }
        #endregion

        #region 工作人员创建和修改 操作有关数据
        /// <summary>
        /// 根据用户ID得到他所属组别
        /// </summary>
        /// <param name="workID"></param>
        /// <returns></returns>
        public DataTable GetWkGroupByWorkID(int workID)
        {
            // Returns all columns of v_jb_worker_lst for the worker.
            string sql = "select * from v_jb_worker_lst where worker_id =" + workID;

            return query.GetTable(sql);
        }

        /// <summary>
        /// 根据用户ID得到工作人员登陆规则详细
        /// </summary>
        /// <param name="workID"></param>
        /// <returns></returns>
        public DataTable GetLoginRoleByWorkID(int workID)
        {
            // One row per login rule, with group and time-interval names resolved by the view.
            string sql = "select  group_id , wks_group_id , time_interval_id , group_name , time_interval_name , worker_id from v_jb_wk_login_rule where worker_id =" + workID;

            return query.GetTable(sql);
        }
        /// <summary>
        /// 根据用户ID得到他所属角色
        /// </summary>
        /// <param name="workID"></param>
        /// <returns></returns>
        public DataTable GetRoleByWorkID(int workID)
        {
            string sql = "select   role_id , role_name from v_worker_role where worker_id =" + workID;

            return query.GetTable(sql);
        }

        /// <summary>
        /// 根据用户ID得到他登陆日志
        /// </summary>
        /// <param name="workID"></param>
        /// <returns></returns>
        public DataTable GetLoginLogByWorkID(int workID)
        {
            // Only log_type_id 11 entries are returned, with the workstation name and the before
            // and after content of each.
            string sql = "select  worker_name , worker_ip , content_before_operate , content_after_operate , create_time , wks_name from v_jb_log where log_type_id = 11 and worker_id = " + workID;

            return query.GetTable(sql);
        }
        /// <summary>
        /// 根据用户ID得到他的功能日志操作
        /// </summary>
        /// <param name="workID"></param>
        /// <returns></returns>
        public DataTable GetFunctionLogByWorkID(int workID)
        {
            // Lists the function-log rows recorded for the worker.
            string sql = "select  function_id , create_time , function_name from v_jb_function_log where  worker_id = " + workID;

            return query.GetTable(sql);
        }
        /// <summary>
        /// 根据用户ID得到他的错误统计列表
        /// </summary>
        /// <param name="workID"></param>
        /// <returns></returns>
        public DataTable GetErrorLogByWorkID(int workID)
        {
            string sql = "select   error_id , create_time , error_content from v_jb_error_log where worker_id =" + workID;

            return query.GetTable(sql);
        }
        /// <summary>
        /// 根据用户ID得到他的其他信息
        /// </summary>
        /// <param name="workID"></param>
        /// <returns></returns>
        public DataTable GetWorkerIdentByWorkID(int workID)
        {
            // An id with no matching row gives an empty table.
            string sql = "select  worker_id , specialty_id , discipline_id , academic_level_id , sex_id , birthday , email , create_time , remark from v_jb_worker_ident where worker_id = " + workID;

            return query.GetTable(sql);
        }

        /// <summary>
        /// 根据用户ID得到他的功能
        /// </summary>
        /// <param name="workID"></param>
        /// <returns></returns>
        public DataTable GetFunctionByWorkID(int workID)
        {
            // FunctionBF takes function_name from the first row of this result when it builds its
            // log entries.
            string sql = "select  function_id , function_name from v_worker_function where worker_id = " + workID;

            return query.GetTable(sql);
        }
        #endregion

    }
}
