/*
 * Writes and reads operation-log records in an Oracle database through one OracleDataAccess object
 * created per instance. Insert sends a log entity and the current IP address to the ins_jb_log
 * stored procedure. When the procedure's output flag is not "0", Insert asks ErrorBF to fill the
 * caller's error text. The read methods each run a fixed SELECT and return the first table of the
 * result. Insert opens and closes the connection itself inside try/finally, while the read methods
 * call ExecuteDataset with no Open or Close around it.
 */
using System;


namespace CheckUpBF
{
    /// <summary>
    /// jb_logBF业务处理类
    /// </summary>
    public class Jb_logBF
    {
        /// <summary>
        /// 数据访问类
        /// </summary>
        private Websharp.Data.OracleDataAccess oda;
        /// <summary>
        /// 构造函数
        /// </summary>
        public Jb_logBF()
        {
            // Each instance owns its own data-access object, and every method of this class uses
            // it.
            oda = new Websharp.Data.OracleDataAccess();
        }

        /// <summary>
        /// 插入记录信息  
        /// </summary>
        /// <param name="bean">记录实体对象</param>
        /// <param name="errString">错误信息</param>
        /// <param name="workID">员工的ID</param>
        public void Insert(CheckUpBE.Jb_logBE bean, ref string errString, int workID)
        {
            //声明返回值
            string Result = "0";

            //构造参数对象集合
            Websharp.Data.QueryParameterCollection para = new Websharp.Data.QueryParameterCollection();
            //构造参数对象
            para.Add("p_operate_type_id", bean.Operate_type_id, System.Data.DbType.Int32);
            para.Add("p_log_type_id", bean.Log_type_id, System.Data.DbType.Int32);
            para.Add("p_worker_id", bean.Worker_id, System.Data.DbType.Int32);
            para.Add("p_wks_id", bean.Wks_id, System.Data.DbType.Int32);
            para.Add("p_worker_name", bean.Worker_name, System.Data.DbType.String);
            // The IP is not taken from bean; Common.Tools.getIPAddress looks it up at the moment
            // of the insert.
            para.Add("p_worker_ip", Common.Tools.getIPAddress(), System.Data.DbType.String);
            // The before and after contents are sent as fixed-length strings, unlike the worker
            // name.
            para.Add("p_content_before_operate", bean.Content_before_operate, System.Data.DbType.StringFixedLength);
            para.Add("p_content_after_operate", bean.Content_after_operate, System.Data.DbType.StringFixedLength);
            para.Add("p_flag", Result, System.Data.DbType.String);

            //指定对象属性
            para["p_flag"].Direction = System.Data.ParameterDirection.Output;
            // A string output parameter needs a size so the provider can hold the returned text,
            // which caps the flag at 100 characters. The "0" given when the parameter was added
            // only seeds it.
            para["p_flag"].Size = 100;
            //打开数据库连接
            try
            {
                oda.Open();
                //访问数据库
                int count = oda.ExecuteNonQuery(System.Data.CommandType.StoredProcedure, "ins_jb_log", para);
                // The procedure reports its outcome through p_flag, and the comparison below uses
                // exact text: only "0" counts as success, and any other value, such as "-1", is
                // treated as an error code.
                Result = para["p_flag"].Value.ToString();

                if (Result != "0")
                {
                    //错误过滤
                    ErrorBF errBF = new ErrorBF();
                    // ErrorBF receives the code, the caller's errString by reference and workID,
                    // so it can set the message for that code.
                    errBF.GetErrStrByCode(Result.ToString(), ref errString, workID);

                }
            }
            catch (Exception ex)
            {
                // Any exception from Open or the procedure call ends here. The entity is
                // serialised to JSON and logged with the exception message, and nothing is
                // rethrown, so the caller's errString keeps whatever it held before.
                LogHelper.LogerHelper.DebugLog("插入日志报错:"+new CommonAccess.JsonDataConvert().ClassToJson(bean));
                LogHelper.LogerHelper.DebugLog("日志报错:" + ex.Message);
                // Logs the full after-operation content alongside the other diagnostics.
                LogHelper.LogerHelper.DebugLog("报错长度:" + bean.Content_after_operate);

            }
            finally
            {
                //关闭数据库连接
                oda.Close();
            }
        }

        /// <summary>
        /// 取得数据集
        /// </summary>
        /// <returns>返回DataTable对象</returns>
        public System.Data.DataTable GetAll()
        {
            // TRUNC on both sides drops the time of day, so only rows created today by the
            // database server's clock are returned, newest first; for example, a row from 23:59
            // yesterday is left out. The Chinese aliases become the DataTable's column names, so
            // callers must use them rather than the view's column names.
            string strSql = @"SELECT  LOG_ID AS 编号, LOG_TYPE_NAME  AS 日志类型, 
 WORKER_NAME  AS 操作人,WORKER_LOGINNAME AS 登陆帐号 , WORKER_IP AS IP地址, CONTENT_BEFORE_OPERATE AS 原始内容, CONTENT_AFTER_OPERATE AS 操作内容,
  CREATE_TIME AS 操作时间 FROM V_JB_LOG WHERE  TRUNC(CREATE_TIME) = TRUNC(SYSDATE)  ORDER BY CREATE_TIME DESC";
            System.Data.DataSet ds = new System.Data.DataSet();
            //访问数据库
            ds = oda.ExecuteDataset(System.Data.CommandType.Text, strSql);
            // ExecuteDataset's result replaces the empty DataSet created above, and only its first
            // table is returned.
            return ds.Tables[0];
        }

        /// <summary>
        /// 取得数据集
        /// </summary>
        /// <param name="log_id">编号</param>
        /// <returns>返回DataTable对象</returns>
        public System.Data.DataTable GetDateByID(int log_id)
        {
            // The int id is formatted straight into the SQL text, so 42 gives "... where log_id =
            // 42".
            string strSql = "select  log_id , operate_type_id , log_type_id , worker_id , wks_id , worker_name , worker_ip , content_before_operate , content_after_operate , create_time from jb_log where log_id = " + log_id;
            System.Data.DataSet ds = new System.Data.DataSet();
            //访问数据库
            ds = oda.ExecuteDataset(System.Data.CommandType.Text, strSql);
            return ds.Tables[0];
        }

        /// <summary>
        /// 取得日志类型
        /// </summary>
        /// <returns>返回DataTable对象</returns>
        public System.Data.DataTable GetLog_Types()
        {
            // Returns id and name pairs for every log type, with no ORDER BY.
            string strSql = @"SELECT  LOG_TYPE_ID, LOG_TYPE_NAME  FROM  JB_LOG_TYPE ";
            System.Data.DataSet ds = new System.Data.DataSet();
            //访问数据库
            ds = oda.ExecuteDataset(System.Data.CommandType.Text, strSql);
            return ds.Tables[0];
        }
        /// <summary>
        /// 取得操作人
        /// </summary>
        /// <returns>返回DataTable对象</returns>
        public System.Data.DataTable GetLogWorkers()
        {
            // Lists the id, name and real name of every worker, with no filter.
            string strSql = @"SELECT  WORKER_ID,WORKER_NAME,REAL_NAME  FROM  JB_WORKER_LST";
            System.Data.DataSet ds = new System.Data.DataSet();
            //访问数据库
            ds = oda.ExecuteDataset(System.Data.CommandType.Text, strSql);
            return ds.Tables[0];
        }
    }

    
}
