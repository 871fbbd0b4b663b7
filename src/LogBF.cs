/*
 * Writes operation log entries and searches them. Insert calls the ins_jb_log procedure and, on a
 * status other than "0", sets a fixed message itself instead of consulting ErrorBF.
 * GetLogViewByBean treats the bean as a filter: zero ids and null strings mean no condition, but
 * the day of Create_time is always applied.
 */
using System;
using System.Linq;
using Websharp.Data;
using System.Data;
using CheckUpBE;

namespace CheckUpBF
{
    public class LogBF
    {
        /// <summary>
        /// Opened and closed around each command; GetLogViewByBean closes it in a finally block
        /// even if the query throws.
        /// </summary>
        OracleDataAccess oda;
        public LogBF()
        {
            oda = new OracleDataAccess();
        }

        public void Insert(Jb_logBE bean, ref string errString)
        {

            string flag = "0";
            QueryParameterCollection param = new QueryParameterCollection();
            param.Add("p_operate_type_id", bean.Operate_type_id,DbType.Int32);
            param.Add("p_log_type_id", bean.Log_type_id,DbType.Int32);
            param.Add("p_worker_id", bean.Worker_id,DbType.Int32);
            param.Add("p_wks_id", bean.Wks_id,DbType.Int32);
            param.Add("p_worker_name", bean.Worker_name,DbType.String);
            param.Add("p_worker_ip", bean.Worker_ip,DbType.String);
            // The before and after content parameters are added without a DbType, so their type is
            // left to the data access layer.
            param.Add("p_content_before_operate", bean.Content_before_operate);
            param.Add("p_content_after_operate", bean.Content_after_operate);
            param.Add("p_flag", flag, DbType.String);
            param["p_flag"].Direction = ParameterDirection.Output;
            param["p_flag"].Size = 100;

            oda.Open();
            int N = oda.ExecuteNonQuery(CommandType.StoredProcedure, "ins_jb_log", param);
            flag = param["p_flag"].Value.ToString();
            oda.Close();
            if (flag != "0")
            {
                // Any non-zero status replaces errString with this fixed message; on "0",
                // errString is left as passed.
                errString = "插入日志失败！";
            }



        }

        /// <summary>
        /// 根据bean查询日志信息!
        /// </summary>
        public DataTable GetLogViewByBean(Jb_logBE bean)
        {
            // Starts with an always-true 1=1 so every optional condition below can be appended
            // with a leading "and".
            string strSql = "select  log_id , operate_type_id , log_type_id , worker_id , wks_id , worker_name , worker_ip , content_before_operate , content_after_operate , create_time , log_type_name , operate_type_name , wks_name from v_jb_log where 1=1";
            QueryParameterCollection param = new QueryParameterCollection();
            // Zero means no filter for each numeric id; e.g. Operate_type_id 0 and Log_type_id 3
            // adds only the Log_type_id condition.
            if (bean.Operate_type_id != 0)
            {

                strSql = strSql + " and operate_type_id =  " + bean.Operate_type_id;
            }
            if (bean.Log_type_id != 0)
            {
                strSql = strSql + " and Log_type_id =" + bean.Log_type_id;
            }
            if (bean.Worker_id != 0)
            {

                strSql = strSql + " and Worker_id = " + bean.Worker_id;
            }
            if (bean.Wks_id != 0)
            {
                strSql = strSql + " and Wks_id = " + bean.Wks_id;
            }
            // String filters are bound as named parameters; Worker_ip must match exactly.
            if (bean.Worker_ip != null)
            {
                strSql = strSql + " and Worker_ip = :p_worker_ip";
                param.Add("p_worker_ip", bean.Worker_ip, DbType.String);
            }
            // Always applied: limits results to the calendar day of bean.Create_time, from
            // 00:00:00 to 23:59:59, with the date text formatted by ToShortDateString.
            strSql=strSql+" and (  Create_time  > '"+ bean.Create_time.ToShortDateString()+" 00:00:00' and Create_time < '"+bean.Create_time.ToShortDateString()+" 23:59:59')";
            
            if (bean.Content_after_operate != null)
            {
                // '%' || :param || '%' makes this a contains-match, so text anywhere in the column
                // qualifies.
                strSql = strSql + "and Content_after_operate like  '%' || :p_content_after_operate || '%'";
                param.Add("p_content_after_operate", bean.Content_after_operate, DbType.String);
            }

            if (bean.Content_before_operate != null)
            {
                strSql = strSql + "and Content_before_operate like '%' || :p_content_before_operate || '%'";
                param.Add("p_content_before_operate", bean.Content_before_operate, DbType.String);
            }
            if (bean.Worker_name != null)
            {
                strSql = strSql + "and Worker_name like '%' || :p_worker_name || '%'";
                param.Add("p_worker_name", bean.Worker_name, DbType.String);
            }

            DataSet set;
            try
            {
                oda.Open();
                set = oda.ExecuteDataset(CommandType.Text, strSql, param);
            }
            finally
            {
                oda.Close();
            }
            // The query yields a single result set, returned as the first table.
            return set.Tables[0];   
 
        }



    }
}
