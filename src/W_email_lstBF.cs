/*
 * Reads and writes rows of the w_email_lst table through one OracleDataAccess object that each
 * instance keeps. Insert, UpDate and Delete copy fields of a W_email_lstBE into named parameters
 * and run a stored procedure. Each then reads a string status code back from p_flag and passes any
 * code other than "0" to ErrorBF, which fills the caller's errString. GetAll and GetDateByID query
 * the table with plain SQL text. GetEmailInfos joins an email row to its activity row and to two
 * lookup tables. The write methods return nothing, so a nonzero status reaches callers only
 * through errString.
 */
using System;
using System.Linq;
using Websharp.Data;
using System.Data;
using CheckUpBE;

namespace CheckUpBF
{
    public class W_email_lstBF
    {
        /// <summary>
        /// Created once in the constructor and reused by every method of this instance. The write
        /// methods open and close it around each procedure call, while the read methods call
        /// ExecuteDataset without calling Open or Close here.
        /// </summary>
        private OracleDataAccess oda;
        public W_email_lstBF()
        {
            oda = new OracleDataAccess();
        }
         /// <summary>
         /// Sends no activity id, unlike UpDate and Delete, so ins_w_email_lst receives only the
         /// content fields. errString is left as passed in when the procedure reports "0".
         /// </summary>
         public void Insert(W_email_lstBE bean,ref string errString, int workID)
        {
            // Seeds the status with "0", the value later read as success. It is only the starting
            // value of the output parameter and is overwritten once the procedure returns.
            string flag = "0";
            QueryParameterCollection param = new QueryParameterCollection();
              param.Add("p_submitted_by", bean.Submitted_by, DbType.String); 
              // Direction_code, the two receipt flags, Delivery_attempts, Compressed and
              // Tracking_token are sent as Int32 and the rest as strings, so the procedure's
              // parameter types must match these DbType choices.
              param.Add("p_direction_code", bean.Direction_code, DbType.Int32); 
              param.Add("p_category", bean.Category, DbType.String); 
              param.Add("p_subcategory", bean.Subcategory, DbType.String); 
              param.Add("p_sender", bean.Sender, DbType.String); 
              param.Add("p_to_recipients", bean.To_recipients, DbType.String); 
              param.Add("p_delivery_receipt_requested", bean.Delivery_receipt_requested, DbType.Int32); 
              param.Add("p_read_receipt_requested", bean.Read_receipt_requested, DbType.Int32); 
              param.Add("p_delivery_attempts", bean.Delivery_attempts, DbType.Int32); 
              param.Add("p_mime_type", bean.Mime_type, DbType.String); 
              param.Add("p_compressed", bean.Compressed, DbType.Int32);
              param.Add("p_tracking_token", bean.Tracking_token, DbType.Int32);
              param.Add("p_notifications", bean.Notifications, DbType.String); 
              param.Add("p_flag", flag,DbType.String);
                // Making p_flag an output parameter lets the procedure write its status code into
                // it. The Size on the next line reserves room for up to 100 characters of that
                // code.
                param["p_flag"].Direction = ParameterDirection.Output;
                param["p_flag"].Size = 100;
                oda.Open();
                // The affected-row count in li_ret is not consulted, and success or failure is
                // judged only from p_flag.
                int li_ret = oda.ExecuteNonQuery(CommandType.StoredProcedure, "ins_w_email_lst", param);
                // Output parameter values are filled in only after the command has run, so the
                // status is read here, after ExecuteNonQuery and before Close.
                flag = (param["p_flag"].Value).ToString();
                oda.Close();
                // For example, a returned "0" skips this block and leaves errString untouched,
                // while any other code is looked up by ErrorBF together with workID.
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
         public void UpDate(W_email_lstBE bean, ref string errString, int workID)
         {
            string flag = "0";
            QueryParameterCollection param = new QueryParameterCollection();
                // Activity_id is the key that UpDate adds ahead of the same fields Insert sends,
                // so upd_w_email_lst receives both the row key and the new values.
                param.Add("p_activity_id", bean.Activity_id, DbType.Int32);
                param.Add("p_submitted_by", bean.Submitted_by, DbType.String);
                param.Add("p_direction_code", bean.Direction_code, DbType.Int32);
                param.Add("p_category", bean.Category, DbType.String);
                param.Add("p_subcategory", bean.Subcategory, DbType.String);
                param.Add("p_sender", bean.Sender, DbType.String);
                param.Add("p_to_recipients", bean.To_recipients, DbType.String);
                param.Add("p_delivery_receipt_requested", bean.Delivery_receipt_requested, DbType.Int32);
                param.Add("p_read_receipt_requested", bean.Read_receipt_requested, DbType.Int32);
                param.Add("p_delivery_attempts", bean.Delivery_attempts, DbType.Int32);
                param.Add("p_mime_type", bean.Mime_type, DbType.String);
                param.Add("p_compressed", bean.Compressed, DbType.Int32);
                param.Add("p_tracking_token", bean.Tracking_token, DbType.Int32);
                param.Add("p_notifications", bean.Notifications, DbType.String);
                param.Add("p_flag", flag, DbType.String);
                param["p_flag"].Direction = ParameterDirection.Output;
                param["p_flag"].Size = 100;
                oda.Open();
                int li_ret = oda.ExecuteNonQuery(CommandType.StoredProcedure, "upd_w_email_lst", param);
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
         public void Delete(W_email_lstBE bean, ref string errString, int workID)
         {
            string flag = "0";
            QueryParameterCollection param = new QueryParameterCollection();
                // Only Activity_id is read from the bean, and every other field is ignored for a
                // delete.
                param.Add("p_activity_id", bean.Activity_id, DbType.Int32);
                param.Add("p_flag", flag, DbType.String);
                param["p_flag"].Direction = ParameterDirection.Output;
                param["p_flag"].Size = 100;
                oda.Open();
                int li_ret = oda.ExecuteNonQuery(CommandType.StoredProcedure, "del_w_email_lst", param);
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
         /// Returns every row and all fourteen columns of w_email_lst as the first table of the
         /// DataSet. No filter or ordering is applied, so rows come back in whatever order Oracle
         /// returns them.
         /// </summary>
         public DataTable GetAll()
         {
           string strSql="select  ACTIVITY_ID , SUBMITTED_BY , DIRECTION_CODE , CATEGORY , SUBCATEGORY , SENDER , TO_RECIPIENTS , DELIVERY_RECEIPT_REQUESTED , READ_RECEIPT_REQUESTED , DELIVERY_ATTEMPTS , MIME_TYPE , COMPRESSED , TRACKING_TOKEN , NOTIFICATIONS from w_email_lst";
            // The DataSet created here is replaced by the one ExecuteDataset returns.
            DataSet ds=new DataSet();
            ds=oda.ExecuteDataset(CommandType.Text,strSql);
             return ds.Tables[0];
         }
            public DataTable GetDateByID(int activity_id)
            {
               // The integer id is concatenated into the SQL text. For activity_id 42 the clause
               // reads "where ACTIVITY_ID = 42", and the query returns the same columns as GetAll
               // for the rows with that id.
               string strSql="select  ACTIVITY_ID , SUBMITTED_BY , DIRECTION_CODE , CATEGORY , SUBCATEGORY , SENDER , TO_RECIPIENTS , DELIVERY_RECEIPT_REQUESTED , READ_RECEIPT_REQUESTED , DELIVERY_ATTEMPTS , MIME_TYPE , COMPRESSED , TRACKING_TOKEN , NOTIFICATIONS from w_email_lst where ACTIVITY_ID = "+ activity_id+"";
                  DataSet ds=new DataSet();
                  ds=oda.ExecuteDataset(CommandType.Text,strSql);
                  return ds.Tables[0];
            }

        /// <summary>
        /// 投诉邮件信息
        /// </summary>
        public DataTable GetEmailInfos(int activty_Id)
        {
            // Comma joins with WHERE equalities act as inner joins over the activity row (A), its
            // email row (B) and the duration (c) and priority (d) lookups. An activity whose
            // actual_duration_minutes or priority_code is null or has no lookup match therefore
            // yields no row. Subject, description, owner, timing and schedule come from A, the
            // lookup names from c and d, and category, subcategory, sender and recipients from B.
            string strSql = " select a.subject,a.description,a.regarding_objectid,a.regarding_object_type_code,"
                            + " a.regarding_object_id_name,a.owning_worker_id,a.actual_duration_minutes,c.duration_minutes_name, "
                            + " a.priority_code, d.priority_name, "
                            + " a.actual_end,b.category,b.subcategory,b.sender,"
                            + " b.to_recipients,a.SCHEDULED_START,a.SCHEDULED_END "
                            + " from w_activity_pointer_lst A,w_email_lst B, "
                            + " W_DURATION_MINUTES_LST c,W_PRIORITY_CODE_LST d "
                            + " where A.Activity_Id = b.activity_id  "
                            + " and a.actual_duration_minutes = c.duration_minutes "
                            + " and a.priority_code = d.priority_code "
                            + " and A.Activity_Id= " + activty_Id;
            DataSet ds = new DataSet();
            ds = oda.ExecuteDataset(CommandType.Text, strSql);
            // Only the first table of the result is returned. It holds the rows for the single
            // activity id in the filter.
            return ds.Tables[0];
        }
    }
}
