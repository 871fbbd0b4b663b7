/*
 * Reads and writes rows of the w_phone_call_lst table through one OracleDataAccess object that
 * each instance keeps. Insert, UpDate and Delete map a W_phone_call_lstBE onto stored-procedure
 * parameters and take a string status from p_flag. Any status other than "0" is passed to ErrorBF,
 * which writes a message into the caller's errString. GetAll and GetDateByID query the table
 * directly. GetPhoneInfos combines a call with its activity and the duration and priority lookups.
 */
using System;
using System.Linq;
using Websharp.Data;
using System.Data;
using CheckUpBE;

namespace CheckUpBF
{
    public class W_phone_call_lstBF
    {
        /// <summary>
        /// Made in the constructor and shared by all methods. The write methods open it before and
        /// close it after each procedure call.
        /// </summary>
        private OracleDataAccess oda;
        public W_phone_call_lstBF()
        {
            oda = new OracleDataAccess();
        }
         /// <summary>
         /// Inserts without an activity id, passing phone number, direction, category, subcategory
         /// and subscription to ins_w_phone_call_lst.
         /// </summary>
         public void Insert(W_phone_call_lstBE bean,ref string errString, int workID)
        {
            string flag = "0";
            QueryParameterCollection param = new QueryParameterCollection();
              param.Add("p_phone_number", bean.Phone_number, DbType.String); 
              // Direction_code goes as Int32, and the other fields go as strings.
              param.Add("p_direction_code", bean.Direction_code, DbType.Int32); 
              param.Add("p_category", bean.Category, DbType.String); 
              param.Add("p_subcategory", bean.Subcategory, DbType.String); 
              param.Add("p_subscription", bean.Subscription, DbType.String); 
              // "0" is the starting and success value. p_flag is switched to an output of up to
              // 100 characters so the procedure can return its status code.
              param.Add("p_flag", flag,DbType.String);
                param["p_flag"].Direction = ParameterDirection.Output;
                param["p_flag"].Size = 100;
                oda.Open();
                int li_ret = oda.ExecuteNonQuery(CommandType.StoredProcedure, "ins_w_phone_call_lst", param);
                // The status is available only once ExecuteNonQuery returns. The row count in
                // li_ret plays no part.
                flag = (param["p_flag"].Value).ToString();
                oda.Close();
                // A "0" status returns with errString unchanged, and any other value is turned
                // into text by ErrorBF for workID.
                if (flag != "0")
                {
                    ErrorBF errBF = new ErrorBF();
                    errBF.GetErrStrByCode(flag.ToString(), ref errString, workID);
                    return;
                }
        }

         /// <summary>
         /// 修改
         /// </summary>
         public void UpDate(W_phone_call_lstBE bean ,ref string errString, int workID)
         {
            string flag = "0";
            QueryParameterCollection param = new QueryParameterCollection();
                // The call is keyed by Activity_id, followed by the same fields Insert passes.
                param.Add("p_activity_id", bean.Activity_id, DbType.Int32);
                param.Add("p_phone_number", bean.Phone_number, DbType.String);
                param.Add("p_direction_code", bean.Direction_code, DbType.Int32);
                param.Add("p_category", bean.Category, DbType.String);
                param.Add("p_subcategory", bean.Subcategory, DbType.String);
                param.Add("p_subscription", bean.Subscription, DbType.String);
                param.Add("p_flag", flag, DbType.String);
                param["p_flag"].Direction = ParameterDirection.Output;
                param["p_flag"].Size = 100;
                oda.Open();
                int li_ret = oda.ExecuteNonQuery(CommandType.StoredProcedure, "upd_w_phone_call_lst", param);
                flag = (param["p_flag"].Value).ToString();
                oda.Close();
                if (flag != "0")
                {
                    ErrorBF errBF = new ErrorBF();
                    errBF.GetErrStrByCode(flag.ToString(), ref errString, workID);
                    return;
                }
         }

         /// <summary>
         /// 删除
         /// </summary>
         public void Delete(W_phone_call_lstBE bean ,ref string errString, int workID)
         {
            string flag = "0";
            QueryParameterCollection param = new QueryParameterCollection();
                // Only the key is used, and the rest of the bean is ignored.
                param.Add("p_activity_id", bean.Activity_id, DbType.Int32);
                param.Add("p_flag", flag, DbType.String);
                param["p_flag"].Direction = ParameterDirection.Output;
                param["p_flag"].Size = 100;
                oda.Open();
                int li_ret = oda.ExecuteNonQuery(CommandType.StoredProcedure, "del_w_phone_call_lst", param);
                flag = (param["p_flag"].Value).ToString();
                oda.Close();
                if (flag != "0")
                {
                    ErrorBF errBF = new ErrorBF();
                    errBF.GetErrStrByCode(flag.ToString(), ref errString, workID);
                    return;
                }
         }
         public DataTable GetAll()
         {
           // Every phone-call row with its six columns, unfiltered and unordered.
           string strSql="select  ACTIVITY_ID , PHONE_NUMBER , DIRECTION_CODE , CATEGORY , SUBCATEGORY , SUBSCRIPTION from w_phone_call_lst";
            DataSet ds=new DataSet();
            ds=oda.ExecuteDataset(CommandType.Text,strSql);
             return ds.Tables[0];
         }
            public DataTable GetDateByID(int activity_id)
            {
               // With activity_id 3 the SQL ends "where ACTIVITY_ID = 3", and the query returns
               // the GetAll columns for that id.
               string strSql="select  ACTIVITY_ID , PHONE_NUMBER , DIRECTION_CODE , CATEGORY , SUBCATEGORY , SUBSCRIPTION from w_phone_call_lst where ACTIVITY_ID = "+ activity_id+"";
                  DataSet ds=new DataSet();
                  ds=oda.ExecuteDataset(CommandType.Text,strSql);
                  return ds.Tables[0];
            }
        /// <summary>
        /// 投诉电话信息
        /// </summary>
        public DataTable GetPhoneInfos(int activty_Id)
        {
            // Comma joins plus WHERE equalities act as inner joins of the activity (A), phone-call
            // (B), duration (c) and priority (d) tables. A call whose activity has a null or
            // unmatched duration or priority value is left out. Phone number, direction, category
            // and subcategory come from B, and subject, description, owner, timing and schedule
            // come from A.
            string strSql = " select a.subject,a.description,a.regarding_objectid,a.regarding_object_type_code, "
                        + " a.regarding_object_id_name,a.owning_worker_id,a.actual_duration_minutes,c.duration_minutes_name, "
                        + " a.priority_code, d.priority_name, "
                        + " a.actual_end, b.phone_number,b.direction_code, "
                        + " b.category,b.subcategory,a.SCHEDULED_START,a.SCHEDULED_END"
                        + " from w_activity_pointer_lst A,w_phone_call_lst B, "
                        + " W_DURATION_MINUTES_LST c,W_PRIORITY_CODE_LST d "
                        + " where A.Activity_Id = b.activity_id  "
                        + " and a.actual_duration_minutes = c.duration_minutes "
                        + " and a.priority_code = d.priority_code "
                        + " and A.Activity_Id= " + activty_Id;
            DataSet ds = new DataSet();
            ds = oda.ExecuteDataset(CommandType.Text, strSql);
            // Returns the first table, holding the rows for the requested activity.
            return ds.Tables[0];
        }
    }
}
