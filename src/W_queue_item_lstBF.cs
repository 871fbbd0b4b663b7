/*
 * Wraps reads and writes of the w_queue_item_lst table behind one OracleDataAccess instance
 * created in the constructor. Insert, UpDate and Delete each build a parameter collection from a
 * W_queue_item_lstBE bean and call a stored procedure. They then read back the p_flag output code
 * and, for any code other than "0", pass it with the worker id and errString (by reference) to
 * ErrorBF.GetErrStrByCode. GetAll and GetDateByID run plain SELECT text and return the first table
 * of the result set.
 */
using System;
using System.Linq;
using System.Data;
using Websharp.Data;

namespace CheckUpBF
{
       public class W_queue_item_lstBF
        {
             /// <summary>
             /// Created once in the constructor and reused by every method; the write methods open
             /// and close it around each procedure call.
             /// </summary>
             private OracleDataAccess oda;
             public W_queue_item_lstBF()
             {
                 oda = new OracleDataAccess();
             }
             /// <summary>
             /// Sends every bean field except Queue_item_id to ins_w_queue_item_lst; UpDate and
             /// Delete are the ones that use that id as the key. When the procedure reports "0",
             /// the caller's errString is left as it was.
             /// </summary>
             public void Insert(CheckUpBE.W_queue_item_lstBE bean, ref string errString, int workID)
             {
                 string flag = "0";
                 QueryParameterCollection queryParam = new QueryParameterCollection(); 
	                             queryParam.Add("p_queue_id",bean.Queue_id,DbType.Int32);
                                 queryParam.Add("p_object_id",bean.Object_id,DbType.Int32);
                                 queryParam.Add("p_object_type_code",bean.Object_type_code,DbType.Int32);
                                 queryParam.Add("p_title",bean.Title,DbType.String);
                                 queryParam.Add("p_entered_on",bean.Entered_on,DbType.DateTime);
                                 queryParam.Add("p_priority_code",bean.Priority_code,DbType.Int32);
                                 queryParam.Add("p_to_recipients",bean.To_recipients,DbType.String);
                                 queryParam.Add("p_sender",bean.Sender,DbType.String);
                                 queryParam.Add("p_created_on",bean.Created_on,DbType.DateTime);
                                 queryParam.Add("p_created_by",bean.Created_by,DbType.Int32);
                                 queryParam.Add("p_modified_on",bean.Modified_on,DbType.DateTime);
                                 queryParam.Add("p_modified_by",bean.Modified_by,DbType.Int32);
                                 queryParam.Add("p_state_code",bean.State_code,DbType.Int32);
                                 queryParam.Add("p_status_code",bean.Status_code,DbType.Int32);
                                 queryParam.Add("p_deletion_state_code",bean.Deletion_state_code,DbType.Int32);
                                   // The "0" placed here is only the starting value; the parameter
                                   // is switched to output below, and after the call it holds
                                   // whatever code the procedure wrote, up to 100 characters.
                                   queryParam.Add("p_flag", flag, DbType.String);
                 queryParam["p_flag"].Direction = ParameterDirection.Output;
                 queryParam["p_flag"].Size = 100;
                 oda.Open();
                 int res = oda.ExecuteNonQuery(CommandType.StoredProcedure,"ins_w_queue_item_lst",queryParam);
                 // Read only after ExecuteNonQuery returns, because output values are filled in by
                 // the call itself.
                 flag = queryParam["p_flag"].Value.ToString();
                 oda.Close();
                 // Only a flag of exactly "0" counts as success; any other text, including a code
                 // with extra spaces, is handed to ErrorBF together with workID.
                 if(flag!="0")
                 {
                     ErrorBF eb = new ErrorBF();
                     eb.GetErrStrByCode(flag.ToString(), ref errString, workID);
                 }
             }
            
            /// <summary>
            /// Same flow as Insert, but p_queue_item_id is added first to pick the row. Every other
            /// bean field is sent as it stands, including Created_on and Created_by, so the bean
            /// should hold the full current values before this call.
            /// </summary>
            public void UpDate(CheckUpBE.W_queue_item_lstBE bean, ref string errString, int workID)
             {
                 string flag = "0";
                 QueryParameterCollection queryParam = new QueryParameterCollection();  
		                                   queryParam.Add("p_queue_item_id",bean.Queue_item_id,DbType.Int32);
                                  queryParam.Add("p_queue_id",bean.Queue_id,DbType.Int32);
                                  queryParam.Add("p_object_id",bean.Object_id,DbType.Int32);
                                  queryParam.Add("p_object_type_code",bean.Object_type_code,DbType.Int32);
                                  queryParam.Add("p_title",bean.Title,DbType.String);
                                  queryParam.Add("p_entered_on",bean.Entered_on,DbType.DateTime);
                                  queryParam.Add("p_priority_code",bean.Priority_code,DbType.Int32);
                                  queryParam.Add("p_to_recipients",bean.To_recipients,DbType.String);
                                  queryParam.Add("p_sender",bean.Sender,DbType.String);
                                  queryParam.Add("p_created_on",bean.Created_on,DbType.DateTime);
                                  queryParam.Add("p_created_by",bean.Created_by,DbType.Int32);
                                  queryParam.Add("p_modified_on",bean.Modified_on,DbType.DateTime);
                                  queryParam.Add("p_modified_by",bean.Modified_by,DbType.Int32);
                                  queryParam.Add("p_state_code",bean.State_code,DbType.Int32);
                                  queryParam.Add("p_status_code",bean.Status_code,DbType.Int32);
                                  queryParam.Add("p_deletion_state_code",bean.Deletion_state_code,DbType.Int32);
                                                        queryParam.Add("p_flag", flag, DbType.String);
                 queryParam["p_flag"].Direction = ParameterDirection.Output;
                 queryParam["p_flag"].Size = 100;
                 oda.Open();
                 int res = oda.ExecuteNonQuery(CommandType.StoredProcedure,"upd_w_queue_item_lst",queryParam);
                 flag = queryParam["p_flag"].Value.ToString();
                 oda.Close();
                 if (flag != "0")
                 {
                     ErrorBF eb = new ErrorBF();
                     eb.GetErrStrByCode(flag.ToString(), ref errString, workID);
                 }
             }
            
            /// <summary>
            /// Only Queue_item_id is read from the bean; the other fields may be left unset.
            /// </summary>
            public void Delete(CheckUpBE.W_queue_item_lstBE bean, ref string errString, int workID)
            {
                string flag = "0";
                QueryParameterCollection queryParam = new QueryParameterCollection();
                                                        queryParam.Add("p_queue_item_id", bean.Queue_item_id, DbType.Int32);
                queryParam.Add("p_flag", flag, DbType.String);
                queryParam["p_flag"].Direction = ParameterDirection.Output;
                queryParam["p_flag"].Size = 100;
                oda.Open();
                int res = oda.ExecuteNonQuery(CommandType.StoredProcedure, "del_w_queue_item_lst", queryParam);
                flag = queryParam["p_flag"].Value.ToString();
                oda.Close();
                if (flag != "0")
                {
                    ErrorBF eb = new ErrorBF();
                    eb.GetErrStrByCode(flag.ToString(), ref errString, workID);
                }
            }
        
             /// <summary>
             /// Returns every row of the table with no filter or ordering; the columns come back in
             /// the order listed in the SELECT.
             /// </summary>
             public DataTable GetAll()
             {
                 string sql = "select  QUEUE_ITEM_ID , QUEUE_ID , OBJECT_ID , OBJECT_TYPE_CODE , TITLE , ENTERED_ON , PRIORITY_CODE , TO_RECIPIENTS , SENDER , CREATED_ON , CREATED_BY , MODIFIED_ON , MODIFIED_BY , STATE_CODE , STATUS_CODE , DELETION_STATE_CODE from w_queue_item_lst";
                 DataSet ds = new DataSet();
                 ds = oda.ExecuteDataset(CommandType.Text, sql);
                 return ds.Tables[0];
             }
             /// <summary>
             /// Returns a table whose rows match QUEUE_ITEM_ID; an unknown id gives an empty table
             /// rather than an exception. The int is written straight into the SQL text, so no
             /// parameter collection is built here.
             /// </summary>
             public DataTable GetDateByID(int queue_item_id)
             {
                 string sql = "select  QUEUE_ITEM_ID , QUEUE_ID , OBJECT_ID , OBJECT_TYPE_CODE , TITLE , ENTERED_ON , PRIORITY_CODE , TO_RECIPIENTS , SENDER , CREATED_ON , CREATED_BY , MODIFIED_ON , MODIFIED_BY , STATE_CODE , STATUS_CODE , DELETION_STATE_CODE from w_queue_item_lst where QUEUE_ITEM_ID = " + queue_item_id;
                 DataSet ds = new DataSet();
                 ds = oda.ExecuteDataset(CommandType.Text, sql);
                 return ds.Tables[0];
             }

         
   }
}
