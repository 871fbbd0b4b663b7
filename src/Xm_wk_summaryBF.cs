/*
 * Reads and writes department work-content summary rows in Oracle, using stored procedures for
 * writes and selects on v_xm_wk_summary for reads. Insert, UpDate and Delete each fill a parameter
 * collection from a Xm_wk_summaryBE, run one procedure, and read back a p_flag output string. Any
 * value other than "0" leads to a second call to c_error_get_string_and_ins_log, which turns that
 * code into message text for errString and takes workID as p_worker_id. The read methods run a
 * select, bind parameters when any were added, and return the first table of the resulting
 * DataSet. Every method opens oda before its command and closes it after reading the outputs.
 */
using System;
using System.Linq;
using Websharp.Data;
using System.Data;
using CheckUpBE;

namespace CheckUpBF
{
    /// <summary>
    /// CheckUp 工作内容汇总(科室)的业务操作
    /// </summary>
    public class Xm_wk_summaryBF
    {
        /// <summary>
        /// One data-access object, created in the constructor and used by every method, so a
        /// Xm_wk_summaryBF instance runs all its commands through this single object, opening and
        /// closing it around each one.
        /// </summary>
        private OracleDataAccess oda;

        /// <summary>
        /// 构造函数
        /// </summary>
        public Xm_wk_summaryBF()
        {
            this.oda = new OracleDataAccess();

        }//end Xm_wk_summaryBF() 构造函数

        /// <summary>
        /// 执行插入操作
        /// </summary>
        /// <param name="bean">实体对象</param>
        /// <param name="errString">ref string参数，调用处可以拿到错误信息</param>
        /// <returns>成功返回新记录ID，失败返回-1</returns>
        public int Insert(Xm_wk_summaryBE bean, ref string errString, int workID)
        {
            // Only the initial value of the p_flag output parameter; after the call it holds the
            // status the procedure returned.
            string flag = "0";
            string p_id = "";
            QueryParameterCollection qpc = new QueryParameterCollection();
            // Insert sends no wk_summary_id, place or pym; the id of the new row comes back
            // through the p_id output parameter.
            qpc.Add("p_item_id", bean.Item_id, DbType.Int32);
            qpc.Add("p_worker_id", bean.Worker_id, DbType.Int32);
            qpc.Add("p_creat_by", bean.Creat_by, DbType.Int32);
            qpc.Add("p_use_state_id", bean.Use_state_id, DbType.Int32);
            qpc.Add("p_check_result_flag_id", bean.Check_result_flag_id, DbType.Int32);
            qpc.Add("p_content", bean.Content, DbType.String);
            qpc.Add("p_memo", bean.Memo, DbType.String);
            qpc.Add("p_key", bean.Key, DbType.String);
            qpc.Add("p_can_del", bean.Can_del, DbType.Int32);
            qpc.Add("p_is_show", bean.Is_show, DbType.Int32);
            qpc.Add("p_is_defalt_show", bean.Is_defalt_show, DbType.Int32);
            qpc.Add("p_flag", flag, DbType.String);
            // An output string parameter needs a Size so the provider can allot room for the
            // returned text; 100 characters are allowed for the status code.
            qpc["p_flag"].Direction = ParameterDirection.Output;
            qpc["p_flag"].Size = 100;
            // The record id is returned as text through a string output and is converted to int
            // only when the status is "0".
            qpc.Add("p_id", flag, DbType.String);
            qpc["p_id"].Direction = ParameterDirection.Output;
            qpc["p_id"].Size = 100;
            oda.Open();
            // Success is judged from p_flag alone, not from the count of affected rows.
            int rowCount = oda.ExecuteNonQuery(CommandType.StoredProcedure, "ins_xm_wk_summary", qpc);
            // Both output values are read while the command's parameters are still populated,
            // before Close.
            flag = qpc["p_flag"].Value.ToString();
            p_id = qpc["p_id"].Value.ToString();
            oda.Close();

            // A status such as "1" sends that code to c_error_get_string_and_ins_log, writes the
            // returned message into errString and returns -1. Only "0" leads to the id being
            // parsed.
            if (flag != "0")
            {
                QueryParameterCollection QPC = new QueryParameterCollection();
                QPC.Add("p_error_code", flag, DbType.String);
                // The caller's errString only seeds this output parameter and is replaced by the
                // procedure's message below.
                QPC.Add("p_error_String", errString, DbType.String);
                QPC.Add("p_worker_id", workID, DbType.Int32);
                // The output string gets an explicit Size here, as the result-entry class sets 100
                // and 300.
                QPC["p_error_String"].Direction = ParameterDirection.Output;
                QPC["p_error_String"].Size = 300;
                oda.Open();
                oda.ExecuteNonQuery(CommandType.StoredProcedure, "c_error_get_string_and_ins_log", QPC);
                oda.Close();
                // Convert.ToString turns a DBNull output into an empty string instead of throwing.
                errString = Convert.ToString(QPC["p_error_String"].Value);
                return -1;
            }
            else
            { 
                // A returned "57" gives 57. Text that is empty or not numeric makes
                // Convert.ToInt32 throw a FormatException.
                return Convert.ToInt32(qpc["p_id"].Value.ToString());
            }
            
        }//end Insert(Xm_wk_summaryBE bean) 执行插入操作

        /// <summary>
        /// 执行更新操作
        /// </summary>
        /// <param name="bean">实体对象</param>
        /// <param name="errString">ref string参数，调用处可以拿到错误信息</param>
        public void UpDate(Xm_wk_summaryBE bean, ref string errString, int workID)
        {
            // Unlike Insert, this identifies the row by wk_summary_id, also sends modify_by, place
            // and pym, and returns nothing, so failure shows only through errString.
            string flag = "0";
            QueryParameterCollection qpc = new QueryParameterCollection();
            qpc.Add("p_wk_summary_id", bean.Wk_summary_id, DbType.Int32);
            qpc.Add("p_item_id", bean.Item_id, DbType.Int32);
            qpc.Add("p_worker_id", bean.Worker_id, DbType.Int32);
            qpc.Add("p_modify_by", bean.Modify_by, DbType.Int32);
            qpc.Add("p_use_state_id", bean.Use_state_id, DbType.Int32);
            qpc.Add("p_check_result_flag_id", bean.Check_result_flag_id, DbType.Int32);
            qpc.Add("p_content", bean.Content, DbType.String);
            qpc.Add("p_memo", bean.Memo, DbType.String);
            qpc.Add("p_place", bean.Place, DbType.Int32);
            qpc.Add("p_pym", bean.Pym, DbType.String);
            qpc.Add("p_key", bean.Key, DbType.String);
            qpc.Add("p_can_del", bean.Can_del, DbType.Int32);
            qpc.Add("p_is_show", bean.Is_show, DbType.Int32);
            qpc.Add("p_is_defalt_show", bean.Is_defalt_show, DbType.Int32);
            qpc.Add("p_flag", flag, DbType.String);
            qpc["p_flag"].Direction = ParameterDirection.Output;
            qpc["p_flag"].Size = 100;
            oda.Open();
            int rowCount = oda.ExecuteNonQuery(CommandType.StoredProcedure, "upd_xm_wk_summary", qpc);
            flag = qpc["p_flag"].Value.ToString();
            oda.Close();

            // On failure errString is replaced with the looked-up message. On success it keeps
            // whatever value the caller passed in.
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
                errString = Convert.ToString(QPC["p_error_String"].Value);
            }
            
        }//end UpDate(Xm_wk_summaryBE bean) 执行更新操作 

        /// <summary>
        /// 执行删除操作
        /// </summary>
        /// <param name="bean">实体对象</param>
        /// <param name="errString">ref string参数，调用处可以拿到错误信息</param>
        public void Delete(Xm_wk_summaryBE bean, ref string errString, int workID)
        {
            string flag = "0";
            QueryParameterCollection qpc = new QueryParameterCollection();
            // Only the bean's wk_summary_id is sent; every other field of the bean is ignored by
            // Delete.
            qpc.Add("p_wk_summary_id", bean.Wk_summary_id, DbType.Int32);
            qpc.Add("p_flag", flag, DbType.String);
            qpc["p_flag"].Direction = ParameterDirection.Output;
            qpc["p_flag"].Size = 100;
            oda.Open();
            int rowCount = oda.ExecuteNonQuery(CommandType.StoredProcedure, "del_xm_wk_summary", qpc);
            flag = qpc["p_flag"].Value.ToString();
            oda.Close();

            // Failure is handled as in UpDate: the message goes into errString, the error is
            // logged with workID, and nothing is returned.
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
                errString = Convert.ToString(QPC["p_error_String"].Value);
            }
            
        }//end 执行删除操作

        /// <summary>
        /// 获取全部数据
        /// </summary>
        /// <returns>返回包含结果的DataTable</returns>
        public DataTable GetAll()
        {
            // Reads every row of the view with no filter or ordering clause, so row order is
            // whatever Oracle returns.
            string strSql = "select  ksname , ksnameplace , check_result_flag_name , use_state_name , wk_summary_id , ksnameid , worker_id , creat_by , modify_by , use_state_id , check_result_flag_id , content , memo , place , pym , key , can_del , is_show , is_defalt_show , create_time , modify_time , ksplace from v_xm_wk_summary";
            QueryParameterCollection qpc = new QueryParameterCollection();
            DataSet ds = new DataSet();
            
            oda.Open();
            // No parameters are added to qpc here, so the overload without parameters is the
            // branch that runs.
            if (qpc.Count > 0)
            {
                ds = oda.ExecuteDataset(CommandType.Text, strSql, qpc);
            }
            else
            {
                ds = oda.ExecuteDataset(CommandType.Text, strSql);
            }
            oda.Close();
            // The single select fills one table, and that first table is returned. An empty view
            // gives a table with columns but no rows.
            return ds.Tables[0];
        }//end GetAll() 获取全部数据

        /// <summary>
        /// 根据工作内容汇总ID获取记录
        /// </summary>
        /// <param name="wk_summary_id">工作内容汇总ID</param>
        /// <returns></returns>
        public DataTable Getv_xm_wk_summaryBySummary_id(int wk_summary_id)
        {
            // :wk_summary_id is a bind placeholder filled from the qpc entry of that name, so the
            // id is never written into the SQL text.
            string strSql = "select  ksname , ksnameplace , check_result_flag_name , use_state_name , wk_summary_id , ksnameid , worker_id , creat_by , modify_by , use_state_id , check_result_flag_id , content , memo , place , pym , key , can_del , is_show , is_defalt_show , create_time , modify_time , ksplace from v_xm_wk_summary where wk_summary_id = :wk_summary_id";
            QueryParameterCollection qpc = new QueryParameterCollection();
            qpc.Add("wk_summary_id", wk_summary_id, DbType.Int32);
            DataSet ds = new DataSet();

            oda.Open();
            // qpc always holds one entry here, so the parameterised overload runs.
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
        /// 根据科室ID获取 科室工作内容总结
        /// </summary>
        /// <param name="ksnameid">科室ID</param>
        /// <returns></returns>
        public DataTable GetXM_SummaryByKSNameID(int ksnameid)
        {
            // Filters on ksnameid, the department id column of the view, and returns every
            // matching summary row.
            string strSql = "select  ksname , ksnameplace , check_result_flag_name , use_state_name , wk_summary_id , ksnameid , worker_id , creat_by , modify_by , use_state_id , check_result_flag_id , content , memo , place , pym , key , can_del , is_show , is_defalt_show , create_time , modify_time , ksplace from v_xm_wk_summary where ksnameid = :ksnameid";
            QueryParameterCollection qpc = new QueryParameterCollection();
            qpc.Add("ksnameid", ksnameid, DbType.Int32);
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
        /// 根据科室ID与拼音简称获取科室总结内容
        /// </summary>
        /// <param name="ksnameid">科室ID</param>
        /// <param name="pym">拼音简称</param>
        /// <returns></returns>
        public DataTable GetXM_SummaryByKSNameIDAndPym(int ksnameid, string pym)
        {
            string strSql = "select  ksname , ksnameplace , check_result_flag_name , use_state_name , wk_summary_id , ksnameid , worker_id , creat_by , modify_by , use_state_id , check_result_flag_id , content , memo , place , pym , key , can_del , is_show , is_defalt_show , create_time , modify_time , ksplace from v_xm_wk_summary where ksnameid = :ksnameid and pym like :pym";
            QueryParameterCollection qpc = new QueryParameterCollection();
            qpc.Add("ksnameid", ksnameid, DbType.Int32);
            // The input is wrapped in % for a substring match, so "zx" matches a pym of "azxb". A
            // null pym concatenates to "%%", which matches every non-null pym for that department.
            qpc.Add("pym", "%" + pym + "%", DbType.String);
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
        /// 获取科室列表
        /// </summary>
        /// <returns></returns>
        public DataTable GetXM_WK_SummaryKSNameTable()
        {
            // Selects the same full column list from the view with no filter and no DISTINCT, so
            // its rows match GetAll's.
            string strSql = "select  ksname , ksnameplace , check_result_flag_name , use_state_name , wk_summary_id , ksnameid , worker_id , creat_by , modify_by , use_state_id , check_result_flag_id , content , memo , place , pym , key , can_del , is_show , is_defalt_show , create_time , modify_time , ksplace from v_xm_wk_summary ";
            QueryParameterCollection qpc = new QueryParameterCollection();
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
        /// 根据工作ID获取科室工作内容汇总
        /// </summary>
        /// <returns></returns>
        public DataTable GetXM_SummaryByWorkID(int workID)
        {
            // Here ksnameid is returned under the alias item_id, so callers of this method find
            // the department id in an item_id column rather than ksnameid.
            string strSql = "select ksname , ksnameplace , check_result_flag_name , use_state_name , wk_summary_id , ksnameid item_id, worker_id , creat_by , modify_by , use_state_id , check_result_flag_id , content , memo , place , pym , key , can_del , is_show , is_defalt_show , create_time , modify_time , ksplace from v_xm_wk_summary where worker_id = :worker_id";
            QueryParameterCollection qpc = new QueryParameterCollection();
            qpc.Add("worker_id", workID, DbType.Int32);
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
    }
}
