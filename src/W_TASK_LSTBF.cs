/*
 * Maps task rows in w_task_lst, keyed by activity ID. Add, change and remove go through the stored
 * procedures ins_w_task_lst, upd_w_task_lst and del_w_task_lst. Each reports a string status code
 * in p_flag, which is handed to ErrorBF when it is not "0". Reads run SQL text through the same
 * OracleDataAccess and return the first result table. GetTaskInfos combines a task with its
 * activity record and its duration and priority names.
 */
using System;
using Websharp.Data;
using CheckUpBE;
using System.Data;

namespace CheckUpBF
{
   public class W_task_lstBF
    {
       private OracleDataAccess oda;
       public W_task_lstBF()
        {
          oda = new OracleDataAccess();
        }
       //添加
       public void Insert(W_task_lstBE bean, ref string errString,int workID)
       {

            string flag = "0";
            QueryParameterCollection qpc = new QueryParameterCollection();
            // The insert sends category, subcategory and percent complete, but no activity ID.
            qpc.Add("p_category", bean.Category, DbType.String);
            qpc.Add("p_subcategory", bean.Subcategory, DbType.String);
            // Percent_complete goes out as Int32, and this code does not check its range.
            qpc.Add("p_percent_complete", bean.Percent_complete, DbType.Int32);
            qpc.Add("p_flag", flag, DbType.String);
            qpc["p_flag"].Direction = ParameterDirection.Output;
            qpc["p_flag"].Size = 100;
            this.oda.Open();
            int result = this.oda.ExecuteNonQuery(CommandType.StoredProcedure, "ins_w_task_lst", qpc);
            // Value.ToString() gives the status as text, so the test below is a string comparison
            // with "0".
            flag = qpc["p_flag"].Value.ToString();
            this.oda.Close();
            if (flag != "0")
            {
                ErrorBF errBF = new ErrorBF();
                // On failure, the code, workID and the caller's errString by reference go to
                // ErrorBF.GetErrStrByCode. On success, errString is left unchanged.
                errBF.GetErrStrByCode(flag.ToString(), ref errString,workID);

            }


       }
       //修改
       public void UpDate(W_task_lstBE bean, ref string errString,int workID)
       {

            string flag = "0";
            QueryParameterCollection qpc = new QueryParameterCollection();
            // p_activity_id selects the task to change; the remaining parameters are its new
            // values.
            qpc.Add("p_activity_id", bean.Activity_id, DbType.Int32);
            qpc.Add("p_category", bean.Category, DbType.String);
            qpc.Add("p_subcategory", bean.Subcategory, DbType.String);
            qpc.Add("p_percent_complete", bean.Percent_complete, DbType.Int32);
            qpc.Add("p_flag", flag, DbType.String);
            qpc["p_flag"].Direction = ParameterDirection.Output;
            qpc["p_flag"].Size = 100;
            this.oda.Open();
            int result = this.oda.ExecuteNonQuery(CommandType.StoredProcedure, "upd_w_task_lst", qpc);
            flag = qpc["p_flag"].Value.ToString();
            this.oda.Close();
            if (flag != "0")
            {
                ErrorBF errBF = new ErrorBF();
                errBF.GetErrStrByCode(flag.ToString(), ref errString,workID);

            }

       }
       //删除
       public void Delete(W_task_lstBE bean, ref string errString,int workID)
       {

            string flag = "0";
            QueryParameterCollection qpc = new QueryParameterCollection();
            // Delete needs only the activity ID; the bean's other fields are ignored.
            qpc.Add("p_activity_id", bean.Activity_id, DbType.Int32);
            qpc.Add("p_flag", flag, DbType.String);
            qpc["p_flag"].Direction = ParameterDirection.Output;
            qpc["p_flag"].Size = 100;
            this.oda.Open();
            int result = this.oda.ExecuteNonQuery(CommandType.StoredProcedure, "del_w_task_lst", qpc);
            flag = qpc["p_flag"].Value.ToString();
            this.oda.Close();
            if (flag != "0")
            {
                ErrorBF errBF = new ErrorBF();
                errBF.GetErrStrByCode(flag.ToString(), ref errString,workID);

            }

       }
       ///得到所有数据为DataTable
       public System.Data.DataTable GetAll()
       {
           string str = "select  ACTIVITY_ID , CATEGORY , SUBCATEGORY , PERCENT_COMPLETE from w_task_lst";
           DataSet ds = new DataSet();
           ds = oda.ExecuteDataset(CommandType.Text, str);
           // The result is the first table of the returned DataSet. It holds all rows, or none if
           // the table is empty.
           return ds.Tables[0];
           
       }
       //根据ID查询实体
       public DataTable GetDateByID(int activity_id)
       {
           // The int becomes decimal text in the SQL. For example, 7 gives "where ACTIVITY_ID =
           // 7". If no row matches, an empty table comes back.
           string str = "select  ACTIVITY_ID , CATEGORY , SUBCATEGORY , PERCENT_COMPLETE from w_task_lst where ACTIVITY_ID = " + activity_id + "";
           DataSet ds = new DataSet();
           ds = oda.ExecuteDataset(CommandType.Text, str);
           return ds.Tables[0];
       }

       /**
        * 描述： 查询电话任务信息
        * 返回： DataTable
        */
       public DataTable GetTaskInfos(int activty_Id)
       {
           // This is the same join as the short-message query but against w_task_lst, without
           // phone fields. Under inner-join rules, a missing task row, duration entry or priority
           // entry leaves the result empty.
           string sql = @" select " +
                        "a.subject,a.description,a.regarding_objectid,a.regarding_object_type_code, " +
                        " a.regarding_object_id_name,a.owning_worker_id,a.actual_duration_minutes,c.duration_minutes_name, " +
                        " a.priority_code, d.priority_name, " +
                        " a.actual_end,  " +
                        " b.category,b.subcategory,a.SCHEDULED_START,a.SCHEDULED_END from w_activity_pointer_lst A,w_task_lst B, " +
                        " W_DURATION_MINUTES_LST c,W_PRIORITY_CODE_LST d " +
                        " where A.Activity_Id = b.activity_id  " +
                        " and a.actual_duration_minutes = c.duration_minutes " +
                        " and a.priority_code = d.priority_code " +
                        " and A.Activity_Id= " + activty_Id;

           DataSet ds = new DataSet();
           ds = oda.ExecuteDataset(CommandType.Text, sql);
           return ds.Tables[0];
       }
    }
}
