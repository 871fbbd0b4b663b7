/*
 * Wraps one OracleDataAccess connection around the w_short_message_lst table. The three write
 * methods call Oracle stored procedures and turn a status code other than "0" into an error
 * message. The read methods run SQL text and return the first result table. Each write opens the
 * connection, runs the procedure, reads the p_flag output and closes the connection again.
 * GetShortMsgInfos joins a message row to its activity record and to the duration and priority
 * lookup tables.
 */
using System;
using Websharp.Data;
using CheckUpBE;
using System.Data;

namespace CheckUpBF
{
   public class W_short_message_lstBF
    {
       /// <summary>
       /// Every method shares this connection. The writes open and close it around each procedure
       /// call, while the reads call ExecuteDataset without an explicit Open.
       /// </summary>
       private OracleDataAccess oda;
       public W_short_message_lstBF()
        {
          oda = new OracleDataAccess();
        }
       //添加
       public void Insert(W_short_message_lstBE bean, ref string errString,int workID)
       {

            // The procedure sets p_flag as an output string. Only a value other than "0" takes the
            // error path, so "0" means success. The initial "0" only fills the parameter's input
            // value.
            string flag = "0";
            QueryParameterCollection qpc = new QueryParameterCollection();
            // Insert sends no p_activity_id, whereas UpDate and Delete name the row through that
            // parameter.
            qpc.Add("p_phone_number", bean.Phone_number, DbType.String);
            qpc.Add("p_direction_code", bean.Direction_code, DbType.Int32);
            qpc.Add("p_category", bean.Category, DbType.String);
            qpc.Add("p_subcategory", bean.Subcategory, DbType.String);
            qpc.Add("p_subscription", bean.Subscription, DbType.String);
            qpc.Add("p_flag", flag, DbType.String);
            qpc["p_flag"].Direction = ParameterDirection.Output;
            // Sets the output buffer for the returned status text to 100.
            qpc["p_flag"].Size = 100;
            this.oda.Open();
            int result = this.oda.ExecuteNonQuery(CommandType.StoredProcedure, "ins_w_short_message_lst", qpc);
            // Read after ExecuteNonQuery, once the procedure has written its status.
            flag = qpc["p_flag"].Value.ToString();
            this.oda.Close();
            if (flag != "0")
            {
                ErrorBF errBF = new ErrorBF();
                // The code, the caller's errString by reference and workID go to
                // ErrorBF.GetErrStrByCode. When the flag is "0", errString is left as the caller
                // passed it.
                errBF.GetErrStrByCode(flag.ToString(), ref errString,workID);

            }


       }
       //修改
       public void UpDate(W_short_message_lstBE bean, ref string errString,int workID)
       {

            string flag = "0";
            QueryParameterCollection qpc = new QueryParameterCollection();
            // p_activity_id picks the row to change; the other parameters carry its new values.
            qpc.Add("p_activity_id", bean.Activity_id, DbType.Int32);
            qpc.Add("p_phone_number", bean.Phone_number, DbType.String);
            qpc.Add("p_direction_code", bean.Direction_code, DbType.Int32);
            qpc.Add("p_category", bean.Category, DbType.String);
            qpc.Add("p_subcategory", bean.Subcategory, DbType.String);
            qpc.Add("p_subscription", bean.Subscription, DbType.String);
            qpc.Add("p_flag", flag, DbType.String);
            qpc["p_flag"].Direction = ParameterDirection.Output;
            qpc["p_flag"].Size = 100;
            this.oda.Open();
            int result = this.oda.ExecuteNonQuery(CommandType.StoredProcedure, "upd_w_short_message_lst", qpc);
            flag = qpc["p_flag"].Value.ToString();
            this.oda.Close();
            if (flag != "0")
            {
                ErrorBF errBF = new ErrorBF();
                errBF.GetErrStrByCode(flag.ToString(), ref errString,workID);

            }

       }
       //删除
       public void Delete(W_short_message_lstBE bean, ref string errString,int workID)
       {

            string flag = "0";
            QueryParameterCollection qpc = new QueryParameterCollection();
            // Delete sends only the key, so the bean's other fields play no part.
            qpc.Add("p_activity_id", bean.Activity_id, DbType.Int32);
            qpc.Add("p_flag", flag, DbType.String);
            qpc["p_flag"].Direction = ParameterDirection.Output;
            qpc["p_flag"].Size = 100;
            this.oda.Open();
            int result = this.oda.ExecuteNonQuery(CommandType.StoredProcedure, "del_w_short_message_lst", qpc);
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
           string str = "select  ACTIVITY_ID , PHONE_NUMBER , DIRECTION_CODE , CATEGORY , SUBCATEGORY , SUBSCRIPTION from w_short_message_lst";
           DataSet ds = new DataSet();
           ds = oda.ExecuteDataset(CommandType.Text, str);
           // The query yields one result table, and Tables[0] holds all its rows. When the table
           // is empty, an empty DataTable comes back.
           return ds.Tables[0];
           
       }
       //根据ID查询实体
       public DataTable GetDateByID(int activity_id)
       {
           // The int is concatenated as its decimal text. For example, 42 gives "... where
           // ACTIVITY_ID = 42". If no row matches, the returned table is empty.
           string str = "select  ACTIVITY_ID , PHONE_NUMBER , DIRECTION_CODE , CATEGORY , SUBCATEGORY , SUBSCRIPTION from w_short_message_lst where ACTIVITY_ID = " + activity_id + "";
           DataSet ds = new DataSet();
           ds = oda.ExecuteDataset(CommandType.Text, str);
           return ds.Tables[0];
       }

       /**
        * 描述： 查询短信信息
        * 返回： DataTable
        */
       public DataTable GetShortMsgInfos(int activty_Id)
       {
           // The comma-separated tables plus the where clause act as inner joins. A row comes back
           // only when the activity, its message row, a duration entry equal to
           // actual_duration_minutes and a priority entry all exist. An activity with a null or
           // unlisted duration therefore yields an empty table.
           string sql = @" select " + 
                        "a.subject,a.description,a.regarding_objectid,a.regarding_object_type_code, " + 
                        " a.regarding_object_id_name,a.owning_worker_id,a.actual_duration_minutes,c.duration_minutes_name, " + 
                        " a.priority_code, d.priority_name, " + 
                        " a.actual_end, b.phone_number,b.direction_code, " + 
                        " b.category,b.subcategory,a.SCHEDULED_START,a.SCHEDULED_END from w_activity_pointer_lst A,w_short_message_lst B, " + 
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
