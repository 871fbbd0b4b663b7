/*
 * Reads and writes rows of the w_fax_lst table through one OracleDataAccess object that each
 * instance keeps. Insert, UpDate and Delete turn a W_fax_lstBE into stored-procedure parameters
 * and read a status string back from the output parameter p_flag. Any status other than "0" is
 * turned into text in errString by ErrorBF. GetAll and GetDateByID select fax rows with plain SQL
 * text, and GetFaxInfos joins a fax row to its activity and the duration and priority lookups.
 */
using System;
using System.Linq;
using Websharp.Data;
using System.Data;
using CheckUpBE;

namespace CheckUpBF
{
    public class W_fax_lstBF
    {
        /// <summary>
        /// Shared by all methods of the instance. Only the write methods call Open and Close around
        /// their procedure call.
        /// </summary>
        private OracleDataAccess oda;
        public W_fax_lstBF()
        {
            oda = new OracleDataAccess();
        }
         /// <summary>
         /// No activity id is passed. ins_w_fax_lst gets only the fax number, direction, cover page
         /// name, category, subcategory and subscription.
         /// </summary>
         public void Insert(W_fax_lstBE bean,ref string errString, int workID)
        {
            string flag = "0";
            QueryParameterCollection param = new QueryParameterCollection();
              param.Add("p_fax_number", bean.Fax_number, DbType.String); 
              // Direction_code is the only field sent as Int32, and all the others go as strings.
              param.Add("p_direction_code", bean.Direction_code, DbType.Int32); 
              param.Add("p_cover_page_name", bean.Cover_page_name, DbType.String); 
              param.Add("p_category", bean.Category, DbType.String); 
              param.Add("p_subcategory", bean.Subcategory, DbType.String); 
              param.Add("p_subscription", bean.Subscription, DbType.String); 
              // p_flag starts as "0" and becomes an output parameter of up to 100 characters.
              // After the call it holds the procedure's status code.
              param.Add("p_flag", flag,DbType.String);
                param["p_flag"].Direction = ParameterDirection.Output;
                param["p_flag"].Size = 100;
                oda.Open();
                int li_ret = oda.ExecuteNonQuery(CommandType.StoredProcedure, "ins_w_fax_lst", param);
                // The status can be read only after ExecuteNonQuery has run. The row count in
                // li_ret is ignored.
                flag = (param["p_flag"].Value).ToString();
                oda.Close();
                // "0" means success and leaves errString unchanged. Any other code is resolved by
                // ErrorBF for the given workID.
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
         public void UpDate(W_fax_lstBE bean ,ref string errString, int workID)
         {
            string flag = "0";
            QueryParameterCollection param = new QueryParameterCollection();
                // The row to change is chosen by bean.Activity_id, which is sent ahead of the same
                // six fields that Insert uses.
                param.Add("p_activity_id", bean.Activity_id, DbType.Int32);
                param.Add("p_fax_number", bean.Fax_number, DbType.String);
                param.Add("p_direction_code", bean.Direction_code, DbType.Int32);
                param.Add("p_cover_page_name", bean.Cover_page_name, DbType.String);
                param.Add("p_category", bean.Category, DbType.String);
                param.Add("p_subcategory", bean.Subcategory, DbType.String);
                param.Add("p_subscription", bean.Subscription, DbType.String);
                param.Add("p_flag", flag, DbType.String);
                param["p_flag"].Direction = ParameterDirection.Output;
                param["p_flag"].Size = 100;
                oda.Open();
                int li_ret = oda.ExecuteNonQuery(CommandType.StoredProcedure, "upd_w_fax_lst", param);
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
         public void Delete(W_fax_lstBE bean ,ref string errString, int workID)
         {
            string flag = "0";
            QueryParameterCollection param = new QueryParameterCollection();
                // Only the key is taken from the bean, so a bean holding just Activity_id is
                // enough to delete the row.
                param.Add("p_activity_id", bean.Activity_id, DbType.Int32);
                param.Add("p_flag", flag, DbType.String);
                param["p_flag"].Direction = ParameterDirection.Output;
                param["p_flag"].Size = 100;
                oda.Open();
                int li_ret = oda.ExecuteNonQuery(CommandType.StoredProcedure, "del_w_fax_lst", param);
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
         /// Returns all seven columns of every fax row, unfiltered and unordered, as the first
         /// table of the result.
         /// </summary>
         public DataTable GetAll()
         {
           string strSql="select  ACTIVITY_ID , FAX_NUMBER , DIRECTION_CODE , COVER_PAGE_NAME , CATEGORY , SUBCATEGORY , SUBSCRIPTION from w_fax_lst";
            DataSet ds=new DataSet();
            ds=oda.ExecuteDataset(CommandType.Text,strSql);
             return ds.Tables[0];
         }
            public DataTable GetDateByID(int activity_id)
            {
               // The int id is appended to the SQL text, so for id 7 the query ends "where
               // ACTIVITY_ID = 7".
               string strSql="select  ACTIVITY_ID , FAX_NUMBER , DIRECTION_CODE , COVER_PAGE_NAME , CATEGORY , SUBCATEGORY , SUBSCRIPTION from w_fax_lst where ACTIVITY_ID = "+ activity_id+"";
                  DataSet ds=new DataSet();
                  ds=oda.ExecuteDataset(CommandType.Text,strSql);
                  return ds.Tables[0];
            }

        /// <summary>
        /// 投诉传真信息
        /// </summary>
        public DataTable GetFaxInfos(int activty_Id)
        {
            // Inner-joins the activity (A), fax (B), duration (c) and priority (d) tables through
            // WHERE equalities. A fax activity whose duration or priority value is null or missing
            // from its lookup table returns no row. Fax number, direction, category and
            // subcategory come from B, and subject, description, owner, timing and schedule come
            // from A.
            string strSql = " select a.subject,a.description,a.regarding_objectid,a.regarding_object_type_code, "
                            + " a.regarding_object_id_name,a.owning_worker_id,a.actual_duration_minutes,c.duration_minutes_name, "
                            + " a.priority_code, d.priority_name, "
                            + " a.actual_end, b.fax_number,b.direction_code, "
                            + " b.category,b.subcategory,a.SCHEDULED_START,a.SCHEDULED_END"
                            + " from w_activity_pointer_lst A,w_fax_lst B, "
                            + " W_DURATION_MINUTES_LST c,W_PRIORITY_CODE_LST d "
                            + " where A.Activity_Id = b.activity_id  "
                            + " and a.actual_duration_minutes = c.duration_minutes "
                            + " and a.priority_code = d.priority_code "
                            + " and A.Activity_Id= " + activty_Id;
            DataSet ds = new DataSet();
            ds = oda.ExecuteDataset(CommandType.Text, strSql);
            // Only the first table of the returned DataSet is passed on.
            return ds.Tables[0];
        }
    }
}
