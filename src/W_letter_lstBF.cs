/*
 * Reads and writes rows of the w_letter_lst table through one OracleDataAccess object that each
 * instance keeps. The three write methods build parameters from a W_letter_lstBE, call ins_, upd_
 * or del_w_letter_lst, and read the status string back from p_flag. A nonzero status is converted
 * to a message in errString by ErrorBF. The read methods run text SQL and return the first table
 * of the result. GetLetterInfos adds the related activity and the duration and priority names.
 */
using System;
using System.Linq;
using Websharp.Data;
using System.Data;
using CheckUpBE;

namespace CheckUpBF
{
    public class W_letter_lstBF
    {
        /// <summary>
        /// Reused by every method. Open and Close are called only by Insert, UpDate and Delete.
        /// </summary>
        private OracleDataAccess oda;
        public W_letter_lstBF()
        {
            oda = new OracleDataAccess();
        }
         /// <summary>
         /// The activity id is not among the parameters, so ins_w_letter_lst receives only address,
         /// direction, category, subcategory and subscription.
         /// </summary>
         public void Insert(W_letter_lstBE bean,ref string errString, int workID)
        {
            string flag = "0";
            QueryParameterCollection param = new QueryParameterCollection();
              param.Add("p_address", bean.Address, DbType.String); 
              // Direction_code is sent as Int32, and the remaining fields are sent as strings.
              param.Add("p_direction_code", bean.Direction_code, DbType.Int32); 
              param.Add("p_category", bean.Category, DbType.String); 
              param.Add("p_subcategory", bean.Subcategory, DbType.String); 
              param.Add("p_subscription", bean.Subscription, DbType.String); 
              // The status parameter is seeded with "0". The next two lines turn it into an output
              // of up to 100 characters that the procedure overwrites.
              param.Add("p_flag", flag,DbType.String);
                param["p_flag"].Direction = ParameterDirection.Output;
                param["p_flag"].Size = 100;
                oda.Open();
                int li_ret = oda.ExecuteNonQuery(CommandType.StoredProcedure, "ins_w_letter_lst", param);
                // Read after the command completes, because output values are only filled in then.
                // li_ret is not used.
                flag = (param["p_flag"].Value).ToString();
                oda.Close();
                // Only a status of "0" leaves errString as the caller passed it. Any other code
                // goes to ErrorBF with workID.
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
         public void UpDate(W_letter_lstBE bean ,ref string errString, int workID)
         {
            string flag = "0";
            QueryParameterCollection param = new QueryParameterCollection();
                // bean.Activity_id selects the row, and the fields after it carry the new values.
                param.Add("p_activity_id", bean.Activity_id, DbType.Int32);
                param.Add("p_address", bean.Address, DbType.String);
                param.Add("p_direction_code", bean.Direction_code, DbType.Int32);
                param.Add("p_category", bean.Category, DbType.String);
                param.Add("p_subcategory", bean.Subcategory, DbType.String);
                param.Add("p_subscription", bean.Subscription, DbType.String);
                param.Add("p_flag", flag, DbType.String);
                param["p_flag"].Direction = ParameterDirection.Output;
                param["p_flag"].Size = 100;
                oda.Open();
                int li_ret = oda.ExecuteNonQuery(CommandType.StoredProcedure, "upd_w_letter_lst", param);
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
         public void Delete(W_letter_lstBE bean ,ref string errString, int workID)
         {
            string flag = "0";
            QueryParameterCollection param = new QueryParameterCollection();
                // Delete uses Activity_id alone, so the other bean fields may hold anything.
                param.Add("p_activity_id", bean.Activity_id, DbType.Int32);
                param.Add("p_flag", flag, DbType.String);
                param["p_flag"].Direction = ParameterDirection.Output;
                param["p_flag"].Size = 100;
                oda.Open();
                int li_ret = oda.ExecuteNonQuery(CommandType.StoredProcedure, "del_w_letter_lst", param);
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
           // Selects the six letter columns for every row, with no filter or ordering.
           string strSql="select  ACTIVITY_ID , ADDRESS , DIRECTION_CODE , CATEGORY , SUBCATEGORY , SUBSCRIPTION from w_letter_lst";
            DataSet ds=new DataSet();
            ds=oda.ExecuteDataset(CommandType.Text,strSql);
             return ds.Tables[0];
         }
            public DataTable GetDateByID(int activity_id)
            {
               // For activity_id 15 the text becomes "... where ACTIVITY_ID = 15", and it returns
               // the same columns as GetAll for that id.
               string strSql="select  ACTIVITY_ID , ADDRESS , DIRECTION_CODE , CATEGORY , SUBCATEGORY , SUBSCRIPTION from w_letter_lst where ACTIVITY_ID = "+ activity_id+"";
                  DataSet ds=new DataSet();
                  ds=oda.ExecuteDataset(CommandType.Text,strSql);
                  return ds.Tables[0];
            }

        /// <summary>
        /// 投诉信件信息
        /// </summary>
        public DataTable GetLetterInfos(int activty_Id)
        {
            // The WHERE equalities make these inner joins. The activity (A) must have a letter row
            // (B), a duration value found in c and a priority value found in d, otherwise the
            // result is empty. Address, direction, category and subcategory come from B, and
            // subject, description, owner, timing and schedule come from A.
            string strSql = " select a.subject,a.description,a.regarding_objectid,a.regarding_object_type_code, "
                            + " a.regarding_object_id_name,a.owning_worker_id,a.actual_duration_minutes,c.duration_minutes_name, "
                            + " a.priority_code, d.priority_name, "
                            + " a.actual_end, b.address,b.direction_code, "
                            + " b.category,b.subcategory,a.SCHEDULED_START,a.SCHEDULED_END"
                            + " from w_activity_pointer_lst A,w_letter_lst B, "
                            + " W_DURATION_MINUTES_LST c,W_PRIORITY_CODE_LST d "
                            + " where A.Activity_Id = b.activity_id  "
                            + " and a.actual_duration_minutes = c.duration_minutes "
                            + " and a.priority_code = d.priority_code "
                            + " and A.Activity_Id= " + activty_Id;
            DataSet ds = new DataSet();
            ds = oda.ExecuteDataset(CommandType.Text, strSql);
            // The caller gets the first table of the DataSet, holding the rows for that single
            // activity id.
            return ds.Tables[0];
        }
    }
}
