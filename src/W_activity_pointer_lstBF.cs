/*
 * Writes and reads rows of the w_activity_pointer_lst table through one OracleDataAccess object
 * that each instance keeps for its whole life. Insert, UpDate, Delete and the paired
 * Insert.../Update... methods all follow the same steps: copy bean properties into a
 * QueryParameterCollection, open the connection, run one stored procedure, read the string output
 * p_flag, close, and pass any flag other than "0" to ErrorBF so the caller's errString can be
 * filled. The paired methods send, in that single call, an activity bean, a second bean (email,
 * short message, phone call, letter, fax or task) and a queue-item bean. Their insert forms also
 * return the p_newactive_id output, or 0 when the flag is not "0". GetAll and GetDateByID select
 * the 23 activity columns with SQL text, and UpdateDeleteFlag and UpdateOverFlag set one code
 * column to 1 and report whether exactly one row changed.
 */
using System;
using System.Data;
using Websharp.Data;
using CheckUpBE;

namespace CheckUpBF
{
    /// <summary>
    /// Callers create an instance and call its methods one after another. Every method that opens
    /// oda also closes it before returning normally, so the connection is not held open between
    /// calls made through the same instance.
    /// </summary>
    public class W_activity_pointer_lstBF
    {
        /// <summary>
        /// Shared by every method. The stored-procedure writes open it, execute, read their output
        /// parameters and then close it, always in that order, so output values are read while the
        /// connection is still open.
        /// </summary>
        private OracleDataAccess oda;
        
        /// <summary>
        /// The data-access object is built here, but this class itself calls Open only inside the
        /// write methods, just before each execution.
        /// </summary>
        public W_activity_pointer_lstBF()
        {
            oda = new OracleDataAccess();
        }

        /// <summary>
        /// Adds one activity row through ins_w_activity_pointer_lst, sending 22 bean values plus
        /// the p_flag output. errString is written only when the returned flag differs from "0". On
        /// success it keeps whatever the caller passed in, so a caller detects failure by comparing
        /// errString with its value before the call. workID is never used here except to pass it on
        /// to ErrorBF.
        /// </summary>
        public void Insert(W_activity_pointer_lstBE bean, ref string errString,int workID)
        {
            // "0" serves two purposes: it is the input value of the p_flag output parameter, and
            // it is the success code that the comparison after the call looks for.
            string flag = "0";
            QueryParameterCollection col = new QueryParameterCollection();

            // Values go in exactly as the bean holds them, with no range, null or consistency
            // checks in this method. Activity_id is not among them, so this method does not choose
            // the new row's key.
            col.Add("p_activity_type_code", bean.Activity_type_code, DbType.Int32);
            col.Add("p_is_billed", bean.Is_billed, DbType.Int32);
            col.Add("p_subject", bean.Subject, DbType.String);
            col.Add("p_description", bean.Description, DbType.String);
            col.Add("p_service_id", bean.Service_id, DbType.Int32);
            col.Add("p_scheduled_start", bean.Scheduled_start, DbType.DateTime);

            col.Add("p_scheduled_end", bean.Scheduled_end, DbType.DateTime);
            col.Add("p_actual_start", bean.Actual_start, DbType.DateTime);
            col.Add("p_actual_end", bean.Actual_end, DbType.DateTime);
            col.Add("p_actual_duration_minutes", bean.Actual_duration_minutes, DbType.Int32);
            col.Add("p_priority_code", bean.Priority_code, DbType.Int32);
            col.Add("p_owning_worker_id", bean.Owning_worker_id, DbType.Int32);

            col.Add("p_regarding_objectid", bean.Regarding_objectid, DbType.Int32);
            col.Add("p_regarding_object_type_code", bean.Regarding_object_type_code, DbType.Int32);
            col.Add("p_regarding_object_id_name", bean.Regarding_object_id_name, DbType.String);
            // This single-row insert sends the bean's own Modified_on and Modified_by. The paired
            // insert methods further down instead fill their modified-on and modified-by
            // parameters from Created_on and Created_by.
            col.Add("p_created_on", bean.Created_on, DbType.DateTime);
            col.Add("p_created_by", bean.Created_by, DbType.Int32);
            col.Add("p_modified_on", bean.Modified_on, DbType.DateTime);

            col.Add("p_modified_by", bean.Modified_by, DbType.Int32);
            col.Add("p_state_code", bean.State_code, DbType.Int32);
            col.Add("p_status_code", bean.Status_code, DbType.Int32);
            col.Add("p_deletion_state_code", bean.Deletion_state_code, DbType.Int32);
            // p_flag is the only reply this method reads back. Marking it Output with Size 100
            // lets the procedure return a string of up to 100 characters in it.
            col.Add("p_flag", flag, DbType.String);
            col["p_flag"].Direction = ParameterDirection.Output;
            col["p_flag"].Size = 100;

            // Opened only after the whole collection is built, so the connection stays open just
            // for the execute and the read of p_flag.
            oda.Open();


            // The procedure name and parameter set are fixed per method. The outcome is decided
            // from p_flag below, not from this call's return value.
            int result = oda.ExecuteNonQuery(CommandType.StoredProcedure, "ins_w_activity_pointer_lst", col);
            // The output value has to be read after execution and before Close. ToString turns
            // whatever the provider returned into the text compared with "0".
            flag = col["p_flag"].Value.ToString();

            // Closing here, before the error lookup, means ErrorBF runs with this instance's
            // connection already closed.
            oda.Close();

            // Trace: if the procedure leaves p_flag at "0", the method returns with errString
            // unchanged. Any other text goes to ErrorBF as the code to look up.
            if (flag != "0")
            {
                ErrorBF errbf = new ErrorBF();

                // The flag is already a string, so ToString returns the same text. errString is
                // passed by reference and is the only value this method can change for the caller,
                // and workID is forwarded unchanged.
                errbf.GetErrStrByCode(flag.ToString(), ref errString, workID);
            }   

        }
        /// <summary>
        /// Updates one activity row through upd_w_activity_pointer_lst, identified by
        /// bean.Activity_id. Every one of the 22 data fields is sent as the bean holds it, not only
        /// the changed ones, so a partly filled bean still passes its unset properties to the
        /// procedure. Error handling matches Insert: errString changes only for a non-"0" flag.
        /// </summary>
        public void UpDate(W_activity_pointer_lstBE bean, ref string errString,int workID)
        {
            string flag = "0";
            QueryParameterCollection col = new QueryParameterCollection();

            // The key comes from the bean itself here. The paired update methods instead take the
            // key as a separate iActivety_Id argument.
            col.Add("p_activity_id", bean.Activity_id, DbType.Int32);
            col.Add("p_activity_type_code", bean.Activity_type_code, DbType.Int32);
            col.Add("p_is_billed", bean.Is_billed, DbType.Int32);
            col.Add("p_subject", bean.Subject, DbType.String);
            col.Add("p_description", bean.Description, DbType.String);
            col.Add("p_service_id", bean.Service_id, DbType.Int32);
            col.Add("p_scheduled_start", bean.Scheduled_start, DbType.DateTime);

            col.Add("p_scheduled_end", bean.Scheduled_end, DbType.DateTime);
            col.Add("p_actual_start", bean.Actual_start, DbType.DateTime);
            col.Add("p_actual_end", bean.Actual_end, DbType.DateTime);
            col.Add("p_actual_duration_minutes", bean.Actual_duration_minutes, DbType.Int32);
            col.Add("p_priority_code", bean.Priority_code, DbType.Int32);
            col.Add("p_owning_worker_id", bean.Owning_worker_id, DbType.Int32);

            col.Add("p_regarding_objectid", bean.Regarding_objectid, DbType.Int32);
            col.Add("p_regarding_object_type_code", bean.Regarding_object_type_code, DbType.Int32);
            col.Add("p_regarding_object_id_name", bean.Regarding_object_id_name, DbType.String);
            col.Add("p_created_on", bean.Created_on, DbType.DateTime);
            col.Add("p_created_by", bean.Created_by, DbType.Int32);
            // Modified_on and Modified_by come from the bean as given; nothing in this method
            // stamps the current time or user.
            col.Add("p_modified_on", bean.Modified_on, DbType.DateTime);

            col.Add("p_modified_by", bean.Modified_by, DbType.Int32);
            col.Add("p_state_code", bean.State_code, DbType.Int32);
            col.Add("p_status_code", bean.Status_code, DbType.Int32);
            col.Add("p_deletion_state_code", bean.Deletion_state_code, DbType.Int32);
            // Same p_flag contract as Insert: it starts as "0", returns up to 100 characters, and
            // is read back after the call.
            col.Add("p_flag", flag, DbType.String);
            col["p_flag"].Direction = ParameterDirection.Output;
            col["p_flag"].Size = 100;

            oda.Open();


            // Runs the update procedure with the key plus the same 22 fields and the flag, 24
            // parameters in all.
            int result = oda.ExecuteNonQuery(CommandType.StoredProcedure, "upd_w_activity_pointer_lst", col);
            flag = col["p_flag"].Value.ToString();

            oda.Close();

            // Only a flag different from "0" reaches ErrorBF; a "0" reply leaves errString as the
            // caller passed it.
            if (flag != "0")
            {
                ErrorBF errbf = new ErrorBF();

                errbf.GetErrStrByCode(flag.ToString(), ref errString, workID);
            }   

        }
        /// <summary>
        /// Calls del_w_activity_pointer_lst with only the row key and the flag. Unlike
        /// UpdateDeleteFlag, which sets deletion_state_code with SQL text, what happens to the row
        /// here is decided by the procedure. Failure is reported through errString in the same way
        /// as Insert.
        /// </summary>
        public void Delete(W_activity_pointer_lstBE bean, ref string errString,int workID)
        {
            string flag = "0";
            QueryParameterCollection col = new QueryParameterCollection();

            // Only Activity_id is read from the bean, so a bean carrying just the key is enough
            // for this call.
            col.Add("p_activity_id", bean.Activity_id, DbType.Int32);
            col.Add("p_flag", flag, DbType.String);
            col["p_flag"].Direction = ParameterDirection.Output;
            col["p_flag"].Size = 100;

            oda.Open();


            // The procedure receives two parameters: the key as input and p_flag as output.
            int result = oda.ExecuteNonQuery(CommandType.StoredProcedure, "del_w_activity_pointer_lst", col);
            flag = col["p_flag"].Value.ToString();

            oda.Close();

            // Same branch as the other writes: "0" means nothing further happens, any other flag
            // text is looked up through ErrorBF.
            if (flag != "0")
            {
                ErrorBF errbf = new ErrorBF();

                errbf.GetErrStrByCode(flag.ToString(), ref errString, workID);
            }   

        }
        
        /// <summary>
        /// Returns every row of w_activity_pointer_lst as a DataTable. There is no where clause, so
        /// rows that UpdateDeleteFlag or UpdateOverFlag have set to 1 are included, and a caller
        /// wanting to hide them has to filter on DELETION_STATE_CODE or STATE_CODE itself.
        /// </summary>
        public DataTable GetAll()
        {
            // Lists all 23 columns explicitly, in the same order as GetDateByID. Code that reads
            // columns by position depends on this order.
            string strSql = @"select  ACTIVITY_ID , ACTIVITY_TYPE_CODE , IS_BILLED , SUBJECT , DESCRIPTION , SERVICE_ID , SCHEDULED_START , SCHEDULED_END , ACTUAL_START , ACTUAL_END , ACTUAL_DURATION_MINUTES , PRIORITY_CODE , OWNING_WORKER_ID , REGARDING_OBJECTID , REGARDING_OBJECT_TYPE_CODE , REGARDING_OBJECT_ID_NAME , CREATED_ON , CREATED_BY , MODIFIED_ON , MODIFIED_BY , STATE_CODE , STATUS_CODE , DELETION_STATE_CODE from w_activity_pointer_lst";

            DataSet ds = new DataSet();

            // Runs as command text, not as a stored procedure. The returned DataSet replaces the
            // one created just above.
            ds = oda.ExecuteDataset(CommandType.Text, strSql);


            // The single select produces one table, so index 0 is its result. An empty table means
            // there are no rows, not an error.
            return ds.Tables[0];
        }

        /// <summary>
        /// Selects the 23 activity columns for one ACTIVITY_ID and returns the first table of the
        /// result. An unknown id gives a table with zero rows, and there is no deletion or state
        /// filter, so flagged rows are still returned.
        /// </summary>
        public DataTable GetDateByID(int activity_id)
        {
            // activity_id is an int, so concatenation writes it as a plain number. For example, 42
            // gives the text ending "where ACTIVITY_ID = 42".
            string strSql = @"select  ACTIVITY_ID , ACTIVITY_TYPE_CODE , IS_BILLED , SUBJECT , DESCRIPTION , SERVICE_ID , SCHEDULED_START , SCHEDULED_END , ACTUAL_START , ACTUAL_END , ACTUAL_DURATION_MINUTES , PRIORITY_CODE , OWNING_WORKER_ID , REGARDING_OBJECTID , REGARDING_OBJECT_TYPE_CODE , REGARDING_OBJECT_ID_NAME , CREATED_ON , CREATED_BY , MODIFIED_ON , MODIFIED_BY , STATE_CODE , STATUS_CODE , DELETION_STATE_CODE from w_activity_pointer_lst where ACTIVITY_ID = " + activity_id;

            DataSet ds = new DataSet();

            ds = oda.ExecuteDataset(CommandType.Text, strSql);


            // Callers should check Rows.Count before reading Rows[0], because a missing id yields
            // an empty table rather than an exception from this method.
            return ds.Tables[0];
        }

        /// <summary>
        /// Marks a row with deletion_state_code = 1 instead of removing it, and returns true only
        /// when exactly one row was affected. An id that matches nothing gives 0 and false; if the
        /// id ever matched two rows, both would be updated and the method would still return false.
        /// </summary>
        public Boolean UpdateDeleteFlag(int activity_id)
        {
            // The where clause does not test the current deletion_state_code, so a row already
            // flagged is matched again on a second call. For example, id 7 produces "... where
            // activity_id= 7".
            string strSql = @"  update w_activity_pointer_lst set deletion_state_code=1 where activity_id= " + activity_id;

            oda.Open();
            // This overload takes only the SQL text. Its returned count is the affected-row figure
            // that decides the Boolean result below.
            int result = oda.ExecuteNonQuery(strSql);
            oda.Close();

            // Only an exact count of 1 counts as success; 0 and any larger count both fall through
            // to false.
            if (result == 1)
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Sets state_code to 1 for one activity and returns true only when exactly one row was
        /// affected. status_code and deletion_state_code are left untouched, so a row can carry
        /// both this mark and the deletion mark at once.
        /// </summary>
        public Boolean UpdateOverFlag(int activity_id)
        {
            // As in UpdateDeleteFlag, the int id is written into the text as a number and the
            // current state_code is not tested, so repeating the call matches the same row again.
            string strSql = @"  update w_activity_pointer_lst set state_code=1 where activity_id= " + activity_id;

            oda.Open();
            // Opened and closed around the single statement, so no other statement shares this
            // connection session within the method.
            int result = oda.ExecuteNonQuery(strSql);
            oda.Close();

            // Same rule as UpdateDeleteFlag: a count of exactly 1 returns true; 0 or more than 1
            // returns false.
            if (result == 1)
            {
                return true;
            }
            else
            {
                return false;
            }
        }
        
       
        /// <summary>
        /// Writes an activity, an email and a queue item in one call to ins_ACTIV_EMAIL_Queue and
        /// returns the new activity id, or 0 when p_flag is not "0". Suffix 1 marks parameters
        /// taken from bean1, suffix 2 those from bean2 and suffix 3 those from bean3. No id links
        /// the three beans on the C# side; they travel together in the same parameter collection.
        /// </summary>
        public int InsertActiveAndEmailAndQueue(W_activity_pointer_lstBE bean1,W_email_lstBE bean2,W_queue_item_lstBE bean3
            , ref string errString, int workID)
        {
            string flag = "0";
            // The 0 here is both the input value of the p_newactive_id output and the method's
            // result when the flag reports a failure.
            int newactive_id = 0;

            QueryParameterCollection col = new QueryParameterCollection();

            // The activity group sends 20 of the activity bean's values. Activity_id, Actual_start
            // and Actual_end are not among them, although Actual_duration_minutes is.
            col.Add("p_activity_type_code1", bean1.Activity_type_code, DbType.Int32);
            col.Add("p_is_billed1", bean1.Is_billed, DbType.Int32);
            col.Add("p_subject1", bean1.Subject, DbType.String);
            col.Add("p_description1", bean1.Description, DbType.String);
            col.Add("p_service_id1", bean1.Service_id, DbType.Int32);
            col.Add("p_scheduled_start1", bean1.Scheduled_start, DbType.DateTime);

            col.Add("p_scheduled_end1", bean1.Scheduled_end, DbType.DateTime);
            col.Add("p_actual_duration_minutes1", bean1.Actual_duration_minutes, DbType.Int32);
            col.Add("p_priority_code1", bean1.Priority_code, DbType.Int32);
            col.Add("p_owning_worker_id1", bean1.Owning_worker_id, DbType.Int32);

            col.Add("p_regarding_objectid1", bean1.Regarding_objectid, DbType.Int32);
            col.Add("p_regarding_object_type_code1", bean1.Regarding_object_type_code, DbType.Int32);
            col.Add("p_regarding_object_id_name1", bean1.Regarding_object_id_name, DbType.String);
            col.Add("p_created_on1", bean1.Created_on, DbType.DateTime);
            col.Add("p_created_by1", bean1.Created_by, DbType.Int32);
            // p_modified_on1 is filled from Created_on, so on insert the activity's modified time
            // equals its created time, and the bean's Modified_on is never read.
            col.Add("p_modified_on1", bean1.Created_on, DbType.DateTime);

            // Likewise p_modified_by1 takes Created_by, so the creator is also recorded as the
            // modifier.
            col.Add("p_modified_by1", bean1.Created_by, DbType.Int32);
            col.Add("p_state_code1", bean1.State_code, DbType.Int32);
            col.Add("p_status_code1", bean1.Status_code, DbType.Int32);
            col.Add("p_deletion_state_code1", bean1.Deletion_state_code, DbType.Int32);


            // The email group has 13 values from bean2, covering sender, recipients, receipt
            // requests, delivery attempts, MIME type, compression, tracking token and
            // notifications. No created, modified or state fields are read from bean2.
            col.Add("p_submitted_by2", bean2.Submitted_by, DbType.String);
            col.Add("p_direction_code2", bean2.Direction_code, DbType.Int32);
            col.Add("p_category2", bean2.Category, DbType.String);
            col.Add("p_subcategory2", bean2.Subcategory, DbType.String);

            col.Add("p_sender2", bean2.Sender, DbType.String);
            col.Add("p_to_recipients2", bean2.To_recipients, DbType.String);
            col.Add("p_delivery_receipt_requested2", bean2.Delivery_receipt_requested, DbType.Int32);
            col.Add("p_read_receipt_requested2", bean2.Read_receipt_requested, DbType.Int32);
            col.Add("p_delivery_attempts2", bean2.Delivery_attempts, DbType.Int32);
            col.Add("p_mime_type2", bean2.Mime_type, DbType.String);
            col.Add("p_compressed2", bean2.Compressed, DbType.Int32);
            col.Add("p_tracking_token2", bean2.Tracking_token, DbType.Int32);
            col.Add("p_notifications2", bean2.Notifications, DbType.String);


            // p_queue_id carries no suffix and is sent only by the insert methods. The matching
            // update methods never pass a queue id.
            col.Add("p_queue_id", bean3.Queue_id, DbType.Int32);
            col.Add("p_object_type_code3", bean3.Object_type_code, DbType.Int32);
            col.Add("p_title3", bean3.Title, DbType.String);
            // Entered_on is sent separately from Created_on, so the queue item's entry time and
            // creation time can differ.
            col.Add("p_entered_on3", bean3.Entered_on, DbType.DateTime);
            col.Add("p_priority_code3", bean3.Priority_code, DbType.Int32);
            col.Add("p_to_recipients3", bean3.To_recipients, DbType.String);
            col.Add("p_sender3", bean3.Sender, DbType.String);
            col.Add("p_created_on3", bean3.Created_on, DbType.DateTime);
            col.Add("p_created_by3", bean3.Created_by, DbType.Int32);
            // As with the activity group, the queue item's modified-on and modified-by are filled
            // from bean3's Created_on and Created_by.
            col.Add("p_modified_on3", bean3.Created_on, DbType.DateTime);
            col.Add("p_modified_by3", bean3.Created_by, DbType.Int32);
            col.Add("p_state_code3", bean3.State_code, DbType.Int32);
            col.Add("p_status_code3", bean3.Status_code, DbType.Int32);
            col.Add("p_deletion_state_code3", bean3.Deletion_state_code, DbType.Int32);


            // The same status reply as in the single-row methods: "0" means success, any other
            // text is a code for ErrorBF.
            col.Add("p_flag", flag, DbType.String);
            col["p_flag"].Direction = ParameterDirection.Output;
            col["p_flag"].Size = 100;

            // The second output carries the id of the new activity. The Size of 100 is set here as
            // well, even though the value is an Int32.
            col.Add("p_newactive_id", newactive_id, DbType.Int32);
            col["p_newactive_id"].Direction = ParameterDirection.Output;
            col["p_newactive_id"].Size = 100;

            oda.Open();
            
            // All three groups and both outputs go to one procedure call, so the activity, email
            // and queue item are written by a single execution.
            int result = oda.ExecuteNonQuery(CommandType.StoredProcedure, "ins_ACTIV_EMAIL_Queue", col);
            // Only the flag is read at this point. The id is read later, and only on the success
            // path.
            flag = col["p_flag"].Value.ToString();

            oda.Close();

            // A non-"0" flag means the id output is not read, so a failed insert always returns 0
            // rather than any partial value.
            if (flag != "0")
            {
                ErrorBF errbf = new ErrorBF();

                // errString receives the lookup result for the flag; the caller sees failure both
                // here and in the 0 return value.
                errbf.GetErrStrByCode(flag.ToString(), ref errString, workID);
               
            }
            else
            {
                // Convert.ToInt32 turns whatever numeric object the provider placed in the output
                // parameter into an int before it is returned.
                newactive_id = Convert.ToInt32(col["p_newactive_id"].Value);
            }
            // Trace: if the flag comes back "0" and the id output holds 57, the method returns 57.
            // If the flag is anything else, errString is looked up and 0 is returned.
            return newactive_id;
        }

        /// <summary>
        /// Updates an activity, its email and its queue item through upd_ACTIV_EMAIL_Queue, with
        /// the row chosen by iActivety_Id rather than bean1.Activity_id. Failure is reported only
        /// through errString, since the method returns nothing.
        /// </summary>
        public void UpdateActiveAndEmailAndQueue(W_activity_pointer_lstBE bean1, W_email_lstBE bean2, W_queue_item_lstBE bean3
            , ref string errString, int workID,int iActivety_Id)
        {
            string flag = "0";   

            QueryParameterCollection col = new QueryParameterCollection();

            // The key comes from the separate argument. Whatever bean1.Activity_id holds is
            // ignored by this method.
            col.Add("p_activity_id", iActivety_Id, DbType.Int32);
            col.Add("p_activity_type_code1", bean1.Activity_type_code, DbType.Int32);
            col.Add("p_is_billed1", bean1.Is_billed, DbType.Int32);
            col.Add("p_subject1", bean1.Subject, DbType.String);
            col.Add("p_description1", bean1.Description, DbType.String);
            col.Add("p_service_id1", bean1.Service_id, DbType.Int32);
            col.Add("p_scheduled_start1", bean1.Scheduled_start, DbType.DateTime);

            col.Add("p_scheduled_end1", bean1.Scheduled_end, DbType.DateTime);
            col.Add("p_actual_duration_minutes1", bean1.Actual_duration_minutes, DbType.Int32);
            col.Add("p_priority_code1", bean1.Priority_code, DbType.Int32);
            col.Add("p_owning_worker_id1", bean1.Owning_worker_id, DbType.Int32);

            col.Add("p_regarding_objectid1", bean1.Regarding_objectid, DbType.Int32);
            col.Add("p_regarding_object_type_code1", bean1.Regarding_object_type_code, DbType.Int32);
            col.Add("p_regarding_object_id_name1", bean1.Regarding_object_id_name, DbType.String);
           
            // Update sends no created-on or created-by parameters. p_modified_on1 and
            // p_modified_by1 are still filled from bean1's Created_on and Created_by, so the
            // caller must put the modification time and user there.
            col.Add("p_modified_on1", bean1.Created_on, DbType.DateTime);
            col.Add("p_modified_by1", bean1.Created_by, DbType.Int32);
            col.Add("p_state_code1", bean1.State_code, DbType.Int32);
            col.Add("p_status_code1", bean1.Status_code, DbType.Int32);
            col.Add("p_deletion_state_code1", bean1.Deletion_state_code, DbType.Int32);


            // The email group is the same 13 values as in the insert, so the update sends bean2's
            // full set each time.
            col.Add("p_submitted_by2", bean2.Submitted_by, DbType.String);
            col.Add("p_direction_code2", bean2.Direction_code, DbType.Int32);
            col.Add("p_category2", bean2.Category, DbType.String);
            col.Add("p_subcategory2", bean2.Subcategory, DbType.String);

            col.Add("p_sender2", bean2.Sender, DbType.String);
            col.Add("p_to_recipients2", bean2.To_recipients, DbType.String);
            col.Add("p_delivery_receipt_requested2", bean2.Delivery_receipt_requested, DbType.Int32);
            col.Add("p_read_receipt_requested2", bean2.Read_receipt_requested, DbType.Int32);
            col.Add("p_delivery_attempts2", bean2.Delivery_attempts, DbType.Int32);
            col.Add("p_mime_type2", bean2.Mime_type, DbType.String);
            col.Add("p_compressed2", bean2.Compressed, DbType.Int32);
            col.Add("p_tracking_token2", bean2.Tracking_token, DbType.Int32);
            col.Add("p_notifications2", bean2.Notifications, DbType.String);

            // The queue group has no p_queue_id and no created fields, only title, entry time,
            // priority, recipients, sender, modified fields and the three codes.
            col.Add("p_object_type_code3", bean3.Object_type_code, DbType.Int32);
            col.Add("p_title3", bean3.Title, DbType.String);
            col.Add("p_entered_on3", bean3.Entered_on, DbType.DateTime);
            col.Add("p_priority_code3", bean3.Priority_code, DbType.Int32);
            col.Add("p_to_recipients3", bean3.To_recipients, DbType.String);
            col.Add("p_sender3", bean3.Sender, DbType.String);
           
            // Here too the modified time comes from bean3.Created_on, so that property carries the
            // modification timestamp for this call.
            col.Add("p_modified_on3", bean3.Created_on, DbType.DateTime);
            
            col.Add("p_modified_by3", bean3.Created_by, DbType.Int32);
            col.Add("p_state_code3", bean3.State_code, DbType.Int32);
            col.Add("p_status_code3", bean3.Status_code, DbType.Int32);
            col.Add("p_deletion_state_code3", bean3.Deletion_state_code, DbType.Int32);


            // Only p_flag is returned; there is no id output because the key is already known.
            col.Add("p_flag", flag, DbType.String);
            col["p_flag"].Direction = ParameterDirection.Output;
            col["p_flag"].Size = 100;

            

            oda.Open();
           

            // One execution covers all three groups, matching the insert that created them.
            int result = oda.ExecuteNonQuery(CommandType.StoredProcedure, "upd_ACTIV_EMAIL_Queue", col);
            flag = col["p_flag"].Value.ToString();

            oda.Close();

            // A "0" flag leaves errString as passed in; any other flag is looked up through
            // ErrorBF with workID.
            if (flag != "0")
            {
                ErrorBF errbf = new ErrorBF();

                errbf.GetErrStrByCode(flag.ToString(), ref errString, workID);
            }
           
        }

        /// <summary>
        /// Writes an activity, a short message and a queue item through ins_ACTIV_ShortMsg_Queue
        /// and returns the new activity id, or 0 on a non-"0" flag. The activity and queue groups
        /// match the email insert; only the middle group differs.
        /// </summary>
        public int InsertActiveAndShortMsgAndQueue(W_activity_pointer_lstBE bean1, W_short_message_lstBE bean2, W_queue_item_lstBE bean3
           , ref string errString, int workID)
        {
            string flag = "0";
            // Starts at 0 and stays 0 unless the success branch reads the output.
            int newactive_id = 0;

            QueryParameterCollection col = new QueryParameterCollection();

            col.Add("p_activity_type_code1", bean1.Activity_type_code, DbType.Int32);
            col.Add("p_is_billed1", bean1.Is_billed, DbType.Int32);
            col.Add("p_subject1", bean1.Subject, DbType.String);
            col.Add("p_description1", bean1.Description, DbType.String);
            col.Add("p_service_id1", bean1.Service_id, DbType.Int32);
            col.Add("p_scheduled_start1", bean1.Scheduled_start, DbType.DateTime);

            col.Add("p_scheduled_end1", bean1.Scheduled_end, DbType.DateTime);
            col.Add("p_actual_duration_minutes1", bean1.Actual_duration_minutes, DbType.Int32);
            col.Add("p_priority_code1", bean1.Priority_code, DbType.Int32);
            col.Add("p_owning_worker_id1", bean1.Owning_worker_id, DbType.Int32);

            col.Add("p_regarding_objectid1", bean1.Regarding_objectid, DbType.Int32);
            col.Add("p_regarding_object_type_code1", bean1.Regarding_object_type_code, DbType.Int32);
            col.Add("p_regarding_object_id_name1", bean1.Regarding_object_id_name, DbType.String);
            col.Add("p_created_on1", bean1.Created_on, DbType.DateTime);
            col.Add("p_created_by1", bean1.Created_by, DbType.Int32);
            col.Add("p_modified_on1", bean1.Created_on, DbType.DateTime);

            col.Add("p_modified_by1", bean1.Created_by, DbType.Int32);
            col.Add("p_state_code1", bean1.State_code, DbType.Int32);
            col.Add("p_status_code1", bean1.Status_code, DbType.Int32);
            col.Add("p_deletion_state_code1", bean1.Deletion_state_code, DbType.Int32);

            // The short-message group is 5 values from bean2: phone number, direction code,
            // category, subcategory and subscription.
            col.Add("p_phone_number2", bean2.Phone_number, DbType.String);
            col.Add("p_direction_code2", bean2.Direction_code, DbType.Int32);
            col.Add("p_category2", bean2.Category, DbType.String);
            col.Add("p_subcategory2", bean2.Subcategory, DbType.String);
            col.Add("p_subscription2", bean2.Subscription, DbType.String);

            // The queue group is sent in full, including To_recipients and Sender from bean3, even
            // though the middle bean here has a phone number instead of those fields.
            col.Add("p_queue_id", bean3.Queue_id, DbType.Int32);
            col.Add("p_object_type_code3", bean3.Object_type_code, DbType.Int32);
            col.Add("p_title3", bean3.Title, DbType.String);
            col.Add("p_entered_on3", bean3.Entered_on, DbType.DateTime);
            col.Add("p_priority_code3", bean3.Priority_code, DbType.Int32);
            col.Add("p_to_recipients3", bean3.To_recipients, DbType.String);
            col.Add("p_sender3", bean3.Sender, DbType.String);
            col.Add("p_created_on3", bean3.Created_on, DbType.DateTime);
            col.Add("p_created_by3", bean3.Created_by, DbType.Int32);
            // The modified-on and modified-by values are again filled from bean3's Created_on and
            // Created_by.
            col.Add("p_modified_on3", bean3.Created_on, DbType.DateTime);
            col.Add("p_modified_by3", bean3.Created_by, DbType.Int32);
            col.Add("p_state_code3", bean3.State_code, DbType.Int32);
            col.Add("p_status_code3", bean3.Status_code, DbType.Int32);
            col.Add("p_deletion_state_code3", bean3.Deletion_state_code, DbType.Int32);

            col.Add("p_flag", flag, DbType.String);
            col["p_flag"].Direction = ParameterDirection.Output;
            col["p_flag"].Size = 100;

            // The id output is declared after p_flag; both are read back only after execution.
            col.Add("p_newactive_id", newactive_id, DbType.Int32);
            col["p_newactive_id"].Direction = ParameterDirection.Output;
            col["p_newactive_id"].Size = 100;

            oda.Open();

            // Runs the short-message insert procedure with all three groups in one call.
            int result = oda.ExecuteNonQuery(CommandType.StoredProcedure, "ins_ACTIV_ShortMsg_Queue", col);
            flag = col["p_flag"].Value.ToString();

            oda.Close();

            // Failure path: errString is looked up and the id output is left unread, so the method
            // returns 0.
            if (flag != "0")
            {
                ErrorBF errbf = new ErrorBF();

                errbf.GetErrStrByCode(flag.ToString(), ref errString, workID);

            }
            else
            {
                // Success path: the output id is converted to int and becomes the return value.
                newactive_id = Convert.ToInt32(col["p_newactive_id"].Value);
            }
            return newactive_id;
        }

        /// <summary>
        /// Updates an activity, its short message and its queue item through
        /// upd_ACTIV_ShortMsg_Queue, keyed by iActivety_Id. Like the other update methods, it sends
        /// no created fields and no queue id.
        /// </summary>
        public void UpdateActiveAndShortMsgAndQueue(W_activity_pointer_lstBE bean1, W_short_message_lstBE bean2, W_queue_item_lstBE bean3
            , ref string errString, int workID, int iActivety_Id)
        {
            string flag = "0";

            QueryParameterCollection col = new QueryParameterCollection();

            // The row key comes from iActivety_Id, not from bean1.Activity_id.
            col.Add("p_activity_id", iActivety_Id, DbType.Int32);
            col.Add("p_activity_type_code1", bean1.Activity_type_code, DbType.Int32);
            col.Add("p_is_billed1", bean1.Is_billed, DbType.Int32);
            col.Add("p_subject1", bean1.Subject, DbType.String);
            col.Add("p_description1", bean1.Description, DbType.String);
            col.Add("p_service_id1", bean1.Service_id, DbType.Int32);
            col.Add("p_scheduled_start1", bean1.Scheduled_start, DbType.DateTime);

            col.Add("p_scheduled_end1", bean1.Scheduled_end, DbType.DateTime);
            col.Add("p_actual_duration_minutes1", bean1.Actual_duration_minutes, DbType.Int32);
            col.Add("p_priority_code1", bean1.Priority_code, DbType.Int32);
            col.Add("p_owning_worker_id1", bean1.Owning_worker_id, DbType.Int32);

            col.Add("p_regarding_objectid1", bean1.Regarding_objectid, DbType.Int32);
            col.Add("p_regarding_object_type_code1", bean1.Regarding_object_type_code, DbType.Int32);
            col.Add("p_regarding_object_id_name1", bean1.Regarding_object_id_name, DbType.String);

            // Modified-on and modified-by for the activity are taken from bean1's Created_on and
            // Created_by.
            col.Add("p_modified_on1", bean1.Created_on, DbType.DateTime);
            col.Add("p_modified_by1", bean1.Created_by, DbType.Int32);
            col.Add("p_state_code1", bean1.State_code, DbType.Int32);
            col.Add("p_status_code1", bean1.Status_code, DbType.Int32);
            col.Add("p_deletion_state_code1", bean1.Deletion_state_code, DbType.Int32);

            // The same 5 short-message values as in the insert, so the update replaces them as one
            // set.
            col.Add("p_phone_number2", bean2.Phone_number, DbType.String);
            col.Add("p_direction_code2", bean2.Direction_code, DbType.Int32);
            col.Add("p_category2", bean2.Category, DbType.String);
            col.Add("p_subcategory2", bean2.Subcategory, DbType.String);
            col.Add("p_subscription2", bean2.Subscription, DbType.String);

         
            // The queue group starts at the object type code because p_queue_id is not sent on
            // update.
            col.Add("p_object_type_code3", bean3.Object_type_code, DbType.Int32);
            col.Add("p_title3", bean3.Title, DbType.String);
            col.Add("p_entered_on3", bean3.Entered_on, DbType.DateTime);
            col.Add("p_priority_code3", bean3.Priority_code, DbType.Int32);
            col.Add("p_to_recipients3", bean3.To_recipients, DbType.String);
            col.Add("p_sender3", bean3.Sender, DbType.String);
           
            // bean3.Created_on supplies the queue item's modified time for this update.
            col.Add("p_modified_on3", bean3.Created_on, DbType.DateTime);
          
            col.Add("p_modified_by3", bean3.Created_by, DbType.Int32);
            col.Add("p_state_code3", bean3.State_code, DbType.Int32);
            col.Add("p_status_code3", bean3.Status_code, DbType.Int32);
            col.Add("p_deletion_state_code3", bean3.Deletion_state_code, DbType.Int32);


            col.Add("p_flag", flag, DbType.String);
            col["p_flag"].Direction = ParameterDirection.Output;
            col["p_flag"].Size = 100;



            oda.Open();


            // Runs the short-message update procedure once for all three groups.
            int result = oda.ExecuteNonQuery(CommandType.StoredProcedure, "upd_ACTIV_ShortMsg_Queue", col);
            flag = col["p_flag"].Value.ToString();

            oda.Close();

            // Only a flag other than "0" leads to an ErrorBF lookup.
            if (flag != "0")
            {
                ErrorBF errbf = new ErrorBF();

                errbf.GetErrStrByCode(flag.ToString(), ref errString, workID);
            }

        }


        /// <summary>
        /// Writes an activity, a phone call and a queue item through ins_ACTIV_Phone_Queue and
        /// returns the new activity id, or 0 on a non-"0" flag. Its parameter names match the
        /// short-message insert exactly; the second bean here is a W_phone_call_lstBE.
        /// </summary>
        public int InsertActiveAndPhoneAndQueue(W_activity_pointer_lstBE bean1,W_phone_call_lstBE bean2,W_queue_item_lstBE bean3
           , ref string errString, int workID)
        {
            string flag = "0";
            // The return value stays at this 0 unless the flag comes back "0".
            int newactive_id = 0;

            QueryParameterCollection col = new QueryParameterCollection();

            col.Add("p_activity_type_code1", bean1.Activity_type_code, DbType.Int32);
            col.Add("p_is_billed1", bean1.Is_billed, DbType.Int32);
            col.Add("p_subject1", bean1.Subject, DbType.String);
            col.Add("p_description1", bean1.Description, DbType.String);
            col.Add("p_service_id1", bean1.Service_id, DbType.Int32);
            col.Add("p_scheduled_start1", bean1.Scheduled_start, DbType.DateTime);

            col.Add("p_scheduled_end1", bean1.Scheduled_end, DbType.DateTime);
            col.Add("p_actual_duration_minutes1", bean1.Actual_duration_minutes, DbType.Int32);
            col.Add("p_priority_code1", bean1.Priority_code, DbType.Int32);
            col.Add("p_owning_worker_id1", bean1.Owning_worker_id, DbType.Int32);

            col.Add("p_regarding_objectid1", bean1.Regarding_objectid, DbType.Int32);
            col.Add("p_regarding_object_type_code1", bean1.Regarding_object_type_code, DbType.Int32);
            col.Add("p_regarding_object_id_name1", bean1.Regarding_object_id_name, DbType.String);
            col.Add("p_created_on1", bean1.Created_on, DbType.DateTime);
            col.Add("p_created_by1", bean1.Created_by, DbType.Int32);
            // As in the other paired inserts, the activity's modified values repeat Created_on and
            // Created_by.
            col.Add("p_modified_on1", bean1.Created_on, DbType.DateTime);

            col.Add("p_modified_by1", bean1.Created_by, DbType.Int32);
            col.Add("p_state_code1", bean1.State_code, DbType.Int32);
            col.Add("p_status_code1", bean1.Status_code, DbType.Int32);
            col.Add("p_deletion_state_code1", bean1.Deletion_state_code, DbType.Int32);

            // The phone-call group is the same 5 names as the short-message group: phone number,
            // direction code, category, subcategory and subscription.
            col.Add("p_phone_number2", bean2.Phone_number, DbType.String);
            col.Add("p_direction_code2", bean2.Direction_code, DbType.Int32);
            col.Add("p_category2", bean2.Category, DbType.String);
            col.Add("p_subcategory2", bean2.Subcategory, DbType.String);
            col.Add("p_subscription2", bean2.Subscription, DbType.String);

            // The queue id is sent here on insert and never on the matching update.
            col.Add("p_queue_id", bean3.Queue_id, DbType.Int32);
            col.Add("p_object_type_code3", bean3.Object_type_code, DbType.Int32);
            col.Add("p_title3", bean3.Title, DbType.String);
            col.Add("p_entered_on3", bean3.Entered_on, DbType.DateTime);
            col.Add("p_priority_code3", bean3.Priority_code, DbType.Int32);
            col.Add("p_to_recipients3", bean3.To_recipients, DbType.String);
            col.Add("p_sender3", bean3.Sender, DbType.String);
            col.Add("p_created_on3", bean3.Created_on, DbType.DateTime);
            col.Add("p_created_by3", bean3.Created_by, DbType.Int32);
            col.Add("p_modified_on3", bean3.Created_on, DbType.DateTime);
            col.Add("p_modified_by3", bean3.Created_by, DbType.Int32);
            col.Add("p_state_code3", bean3.State_code, DbType.Int32);
            col.Add("p_status_code3", bean3.Status_code, DbType.Int32);
            col.Add("p_deletion_state_code3", bean3.Deletion_state_code, DbType.Int32);

            col.Add("p_flag", flag, DbType.String);
            col["p_flag"].Direction = ParameterDirection.Output;
            col["p_flag"].Size = 100;

            // The new-id output is declared with the same name as in the other insert methods.
            col.Add("p_newactive_id", newactive_id, DbType.Int32);
            col["p_newactive_id"].Direction = ParameterDirection.Output;
            col["p_newactive_id"].Size = 100;

            oda.Open();

            // One execution writes all three groups; the procedure name is the only thing that
            // separates this call from the short-message insert.
            int result = oda.ExecuteNonQuery(CommandType.StoredProcedure, "ins_ACTIV_Phone_Queue", col);
            flag = col["p_flag"].Value.ToString();

            oda.Close();

            // On a non-"0" flag the new id is not read and 0 is returned alongside the filled
            // errString.
            if (flag != "0")
            {
                ErrorBF errbf = new ErrorBF();

                errbf.GetErrStrByCode(flag.ToString(), ref errString, workID);

            }
            else
            {
                // On success the output value is converted to int; a caller can treat any nonzero
                // return as the id of the new activity row.
                newactive_id = Convert.ToInt32(col["p_newactive_id"].Value);
            }
            return newactive_id;
        }

        /// <summary>
        /// Updates an activity, its phone call and its queue item through upd_ACTIV_Phone_Queue,
        /// keyed by iActivety_Id, and reports failure only through errString.
        /// </summary>
        public void UpdateActiveAndPhoneAndQueue(W_activity_pointer_lstBE bean1, W_phone_call_lstBE bean2, W_queue_item_lstBE bean3
        , ref string errString, int workID, int iActivety_Id)
        {
            string flag = "0";

            QueryParameterCollection col = new QueryParameterCollection();

            // The key comes from the argument, so bean1 does not need its Activity_id set.
            col.Add("p_activity_id", iActivety_Id, DbType.Int32);
            col.Add("p_activity_type_code1", bean1.Activity_type_code, DbType.Int32);
            col.Add("p_is_billed1", bean1.Is_billed, DbType.Int32);
            col.Add("p_subject1", bean1.Subject, DbType.String);
            col.Add("p_description1", bean1.Description, DbType.String);
            col.Add("p_service_id1", bean1.Service_id, DbType.Int32);
            col.Add("p_scheduled_start1", bean1.Scheduled_start, DbType.DateTime);

            col.Add("p_scheduled_end1", bean1.Scheduled_end, DbType.DateTime);
            col.Add("p_actual_duration_minutes1", bean1.Actual_duration_minutes, DbType.Int32);
            col.Add("p_priority_code1", bean1.Priority_code, DbType.Int32);
            col.Add("p_owning_worker_id1", bean1.Owning_worker_id, DbType.Int32);

            col.Add("p_regarding_objectid1", bean1.Regarding_objectid, DbType.Int32);
            col.Add("p_regarding_object_type_code1", bean1.Regarding_object_type_code, DbType.Int32);
            col.Add("p_regarding_object_id_name1", bean1.Regarding_object_id_name, DbType.String);

            // Modified time and user for the activity are read from bean1's Created_on and
            // Created_by.
            col.Add("p_modified_on1", bean1.Created_on, DbType.DateTime);
            col.Add("p_modified_by1", bean1.Created_by, DbType.Int32);
            col.Add("p_state_code1", bean1.State_code, DbType.Int32);
            col.Add("p_status_code1", bean1.Status_code, DbType.Int32);
            col.Add("p_deletion_state_code1", bean1.Deletion_state_code, DbType.Int32);

            // The same 5 phone-call values as in the insert.
            col.Add("p_phone_number2", bean2.Phone_number, DbType.String);
            col.Add("p_direction_code2", bean2.Direction_code, DbType.Int32);
            col.Add("p_category2", bean2.Category, DbType.String);
            col.Add("p_subcategory2", bean2.Subcategory, DbType.String);
            col.Add("p_subscription2", bean2.Subscription, DbType.String);


            // No p_queue_id on update; the queue group has 12 values.
            col.Add("p_object_type_code3", bean3.Object_type_code, DbType.Int32);
            col.Add("p_title3", bean3.Title, DbType.String);
            col.Add("p_entered_on3", bean3.Entered_on, DbType.DateTime);
            col.Add("p_priority_code3", bean3.Priority_code, DbType.Int32);
            col.Add("p_to_recipients3", bean3.To_recipients, DbType.String);
            col.Add("p_sender3", bean3.Sender, DbType.String);
        
            // The queue item's modified time comes from bean3.Created_on.
            col.Add("p_modified_on3", bean3.Created_on, DbType.DateTime);

            col.Add("p_modified_by3", bean3.Created_by, DbType.Int32);
            col.Add("p_state_code3", bean3.State_code, DbType.Int32);
            col.Add("p_status_code3", bean3.Status_code, DbType.Int32);
            col.Add("p_deletion_state_code3", bean3.Deletion_state_code, DbType.Int32);


            col.Add("p_flag", flag, DbType.String);
            col["p_flag"].Direction = ParameterDirection.Output;
            col["p_flag"].Size = 100;



            oda.Open();


            // Runs the phone update procedure once with all three groups and p_flag.
            int result = oda.ExecuteNonQuery(CommandType.StoredProcedure, "upd_ACTIV_Phone_Queue", col);
            flag = col["p_flag"].Value.ToString();

            oda.Close();

            // A "0" flag ends the method with errString unchanged.
            if (flag != "0")
            {
                ErrorBF errbf = new ErrorBF();

                errbf.GetErrStrByCode(flag.ToString(), ref errString, workID);
            }

        }



        /// <summary>
        /// Writes an activity, a letter and a queue item through ins_ACTIV_Letter_Queue and returns
        /// the new activity id, or 0 on a non-"0" flag.
        /// </summary>
        public int InsertActiveAndLetterAndQueue(W_activity_pointer_lstBE bean1, W_letter_lstBE bean2, W_queue_item_lstBE bean3
          , ref string errString, int workID)
        {
            string flag = "0";
            // Returned unchanged as 0 when the procedure reports a failure.
            int newactive_id = 0;

            QueryParameterCollection col = new QueryParameterCollection();

            col.Add("p_activity_type_code1", bean1.Activity_type_code, DbType.Int32);
            col.Add("p_is_billed1", bean1.Is_billed, DbType.Int32);
            col.Add("p_subject1", bean1.Subject, DbType.String);
            col.Add("p_description1", bean1.Description, DbType.String);
            col.Add("p_service_id1", bean1.Service_id, DbType.Int32);
            col.Add("p_scheduled_start1", bean1.Scheduled_start, DbType.DateTime);

            col.Add("p_scheduled_end1", bean1.Scheduled_end, DbType.DateTime);
            col.Add("p_actual_duration_minutes1", bean1.Actual_duration_minutes, DbType.Int32);
            col.Add("p_priority_code1", bean1.Priority_code, DbType.Int32);
            col.Add("p_owning_worker_id1", bean1.Owning_worker_id, DbType.Int32);

            col.Add("p_regarding_objectid1", bean1.Regarding_objectid, DbType.Int32);
            col.Add("p_regarding_object_type_code1", bean1.Regarding_object_type_code, DbType.Int32);
            col.Add("p_regarding_object_id_name1", bean1.Regarding_object_id_name, DbType.String);
            col.Add("p_created_on1", bean1.Created_on, DbType.DateTime);
            col.Add("p_created_by1", bean1.Created_by, DbType.Int32);
            // As in the other paired inserts, the activity's modified values repeat Created_on and
            // Created_by.
            col.Add("p_modified_on1", bean1.Created_on, DbType.DateTime);

            col.Add("p_modified_by1", bean1.Created_by, DbType.Int32);
            col.Add("p_state_code1", bean1.State_code, DbType.Int32);
            col.Add("p_status_code1", bean1.Status_code, DbType.Int32);
            col.Add("p_deletion_state_code1", bean1.Deletion_state_code, DbType.Int32);

            // The letter group replaces the phone number with Address; the other four names match
            // the short-message and phone groups.
            col.Add("p_address2", bean2.Address, DbType.String);
            col.Add("p_direction_code2", bean2.Direction_code, DbType.Int32);
            col.Add("p_category2", bean2.Category, DbType.String);
            col.Add("p_subcategory2", bean2.Subcategory, DbType.String);
            col.Add("p_subscription2", bean2.Subscription, DbType.String);

            // The queue group is sent in full on insert, including Queue_id and the created
            // fields.
            col.Add("p_queue_id", bean3.Queue_id, DbType.Int32);
            col.Add("p_object_type_code3", bean3.Object_type_code, DbType.Int32);
            col.Add("p_title3", bean3.Title, DbType.String);
            col.Add("p_entered_on3", bean3.Entered_on, DbType.DateTime);
            col.Add("p_priority_code3", bean3.Priority_code, DbType.Int32);
            col.Add("p_to_recipients3", bean3.To_recipients, DbType.String);
            col.Add("p_sender3", bean3.Sender, DbType.String);
            col.Add("p_created_on3", bean3.Created_on, DbType.DateTime);
            col.Add("p_created_by3", bean3.Created_by, DbType.Int32);
            col.Add("p_modified_on3", bean3.Created_on, DbType.DateTime);
            col.Add("p_modified_by3", bean3.Created_by, DbType.Int32);
            col.Add("p_state_code3", bean3.State_code, DbType.Int32);
            col.Add("p_status_code3", bean3.Status_code, DbType.Int32);
            col.Add("p_deletion_state_code3", bean3.Deletion_state_code, DbType.Int32);

            col.Add("p_flag", flag, DbType.String);
            col["p_flag"].Direction = ParameterDirection.Output;
            col["p_flag"].Size = 100;

            // The output that carries the new activity id back to the caller.
            col.Add("p_newactive_id", newactive_id, DbType.Int32);
            col["p_newactive_id"].Direction = ParameterDirection.Output;
            col["p_newactive_id"].Size = 100;

            oda.Open();

            // Runs the letter insert procedure for all three groups in one call.
            int result = oda.ExecuteNonQuery(CommandType.StoredProcedure, "ins_ACTIV_Letter_Queue", col);
            flag = col["p_flag"].Value.ToString();

            oda.Close();

            // Failure path: errString is looked up and the id is never read, so the method returns
            // 0.
            if (flag != "0")
            {
                ErrorBF errbf = new ErrorBF();

                errbf.GetErrStrByCode(flag.ToString(), ref errString, workID);

            }
            else
            {
                // Success path: the output id is converted and returned.
                newactive_id = Convert.ToInt32(col["p_newactive_id"].Value);
            }
            return newactive_id;
        }

        /// <summary>
        /// Updates an activity, its letter and its queue item through upd_ACTIV_Letter_Queue, keyed
        /// by iActivety_Id. It sends no created fields and no queue id.
        /// </summary>
        public void UpdateActiveAndLetterAndQueue(W_activity_pointer_lstBE bean1, W_letter_lstBE bean2, W_queue_item_lstBE bean3
       , ref string errString, int workID, int iActivety_Id)
        {
            string flag = "0";

            QueryParameterCollection col = new QueryParameterCollection();

            // The separate key argument decides which activity the procedure updates.
            col.Add("p_activity_id", iActivety_Id, DbType.Int32);
            col.Add("p_activity_type_code1", bean1.Activity_type_code, DbType.Int32);
            col.Add("p_is_billed1", bean1.Is_billed, DbType.Int32);
            col.Add("p_subject1", bean1.Subject, DbType.String);
            col.Add("p_description1", bean1.Description, DbType.String);
            col.Add("p_service_id1", bean1.Service_id, DbType.Int32);
            col.Add("p_scheduled_start1", bean1.Scheduled_start, DbType.DateTime);

            col.Add("p_scheduled_end1", bean1.Scheduled_end, DbType.DateTime);
            col.Add("p_actual_duration_minutes1", bean1.Actual_duration_minutes, DbType.Int32);
            col.Add("p_priority_code1", bean1.Priority_code, DbType.Int32);
            col.Add("p_owning_worker_id1", bean1.Owning_worker_id, DbType.Int32);

            col.Add("p_regarding_objectid1", bean1.Regarding_objectid, DbType.Int32);
            col.Add("p_regarding_object_type_code1", bean1.Regarding_object_type_code, DbType.Int32);
            col.Add("p_regarding_object_id_name1", bean1.Regarding_object_id_name, DbType.String);

            // As in the other updates, bean1's Created_on and Created_by supply the modification
            // time and user.
            col.Add("p_modified_on1", bean1.Created_on, DbType.DateTime);
            col.Add("p_modified_by1", bean1.Created_by, DbType.Int32);
            col.Add("p_state_code1", bean1.State_code, DbType.Int32);
            col.Add("p_status_code1", bean1.Status_code, DbType.Int32);
            col.Add("p_deletion_state_code1", bean1.Deletion_state_code, DbType.Int32);

            // The same 5 letter values as in the insert.
            col.Add("p_address2", bean2.Address, DbType.String);
            col.Add("p_direction_code2", bean2.Direction_code, DbType.Int32);
            col.Add("p_category2", bean2.Category, DbType.String);
            col.Add("p_subcategory2", bean2.Subcategory, DbType.String);
            col.Add("p_subscription2", bean2.Subscription, DbType.String);


            col.Add("p_object_type_code3", bean3.Object_type_code, DbType.Int32);
            col.Add("p_title3", bean3.Title, DbType.String);
            col.Add("p_entered_on3", bean3.Entered_on, DbType.DateTime);
            col.Add("p_priority_code3", bean3.Priority_code, DbType.Int32);
            col.Add("p_to_recipients3", bean3.To_recipients, DbType.String);
            col.Add("p_sender3", bean3.Sender, DbType.String);

            // bean3.Created_on supplies the queue item's modified time here.
            col.Add("p_modified_on3", bean3.Created_on, DbType.DateTime);

            col.Add("p_modified_by3", bean3.Created_by, DbType.Int32);
            col.Add("p_state_code3", bean3.State_code, DbType.Int32);
            col.Add("p_status_code3", bean3.Status_code, DbType.Int32);
            col.Add("p_deletion_state_code3", bean3.Deletion_state_code, DbType.Int32);


            col.Add("p_flag", flag, DbType.String);
            col["p_flag"].Direction = ParameterDirection.Output;
            col["p_flag"].Size = 100;



            oda.Open();


            // Runs the letter update procedure once with all groups and p_flag.
            int result = oda.ExecuteNonQuery(CommandType.StoredProcedure, "upd_ACTIV_Letter_Queue", col);
            flag = col["p_flag"].Value.ToString();

            oda.Close();

            // Only a flag other than "0" triggers the error lookup.
            if (flag != "0")
            {
                ErrorBF errbf = new ErrorBF();

                errbf.GetErrStrByCode(flag.ToString(), ref errString, workID);
            }

        }

        /// <summary>
        /// Writes an activity, a fax and a queue item through ins_ACTIV_Fax_Queue and returns the
        /// new activity id, or 0 on a non-"0" flag.
        /// </summary>
        public int InsertActiveAndFaxAndQueue(W_activity_pointer_lstBE bean1, W_fax_lstBE bean2, W_queue_item_lstBE bean3
         , ref string errString, int workID)
        {
            string flag = "0";
            // Stays 0 unless the success branch reads the output.
            int newactive_id = 0;

            QueryParameterCollection col = new QueryParameterCollection();

            col.Add("p_activity_type_code1", bean1.Activity_type_code, DbType.Int32);
            col.Add("p_is_billed1", bean1.Is_billed, DbType.Int32);
            col.Add("p_subject1", bean1.Subject, DbType.String);
            col.Add("p_description1", bean1.Description, DbType.String);
            col.Add("p_service_id1", bean1.Service_id, DbType.Int32);
            col.Add("p_scheduled_start1", bean1.Scheduled_start, DbType.DateTime);

            col.Add("p_scheduled_end1", bean1.Scheduled_end, DbType.DateTime);
            col.Add("p_actual_duration_minutes1", bean1.Actual_duration_minutes, DbType.Int32);
            col.Add("p_priority_code1", bean1.Priority_code, DbType.Int32);
            col.Add("p_owning_worker_id1", bean1.Owning_worker_id, DbType.Int32);

            col.Add("p_regarding_objectid1", bean1.Regarding_objectid, DbType.Int32);
            col.Add("p_regarding_object_type_code1", bean1.Regarding_object_type_code, DbType.Int32);
            col.Add("p_regarding_object_id_name1", bean1.Regarding_object_id_name, DbType.String);
            col.Add("p_created_on1", bean1.Created_on, DbType.DateTime);
            col.Add("p_created_by1", bean1.Created_by, DbType.Int32);
            // The activity's modified values repeat Created_on and Created_by, as in every paired
            // insert.
            col.Add("p_modified_on1", bean1.Created_on, DbType.DateTime);

            col.Add("p_modified_by1", bean1.Created_by, DbType.Int32);
            col.Add("p_state_code1", bean1.State_code, DbType.Int32);
            col.Add("p_status_code1", bean1.Status_code, DbType.Int32);
            col.Add("p_deletion_state_code1", bean1.Deletion_state_code, DbType.Int32);

            // The fax group has 6 values: fax number, direction code, cover page name, category,
            // subcategory and subscription. That is one more than the short-message, phone and
            // letter groups.
            col.Add("p_fax_number2", bean2.Fax_number, DbType.String);
            col.Add("p_direction_code2", bean2.Direction_code, DbType.Int32);
            col.Add("p_cover_page_name2", bean2.Cover_page_name, DbType.String);
            col.Add("p_category2", bean2.Category, DbType.String);
            col.Add("p_subcategory2", bean2.Subcategory, DbType.String);
            col.Add("p_subscription2", bean2.Subscription, DbType.String);


            // The queue id and the queue item's created fields are sent only on insert.
            col.Add("p_queue_id", bean3.Queue_id, DbType.Int32);
            col.Add("p_object_type_code3", bean3.Object_type_code, DbType.Int32);
            col.Add("p_title3", bean3.Title, DbType.String);
            col.Add("p_entered_on3", bean3.Entered_on, DbType.DateTime);
            col.Add("p_priority_code3", bean3.Priority_code, DbType.Int32);
            col.Add("p_to_recipients3", bean3.To_recipients, DbType.String);
            col.Add("p_sender3", bean3.Sender, DbType.String);
            col.Add("p_created_on3", bean3.Created_on, DbType.DateTime);
            col.Add("p_created_by3", bean3.Created_by, DbType.Int32);
            col.Add("p_modified_on3", bean3.Created_on, DbType.DateTime);
            col.Add("p_modified_by3", bean3.Created_by, DbType.Int32);
            col.Add("p_state_code3", bean3.State_code, DbType.Int32);
            col.Add("p_status_code3", bean3.Status_code, DbType.Int32);
            col.Add("p_deletion_state_code3", bean3.Deletion_state_code, DbType.Int32);

            col.Add("p_flag", flag, DbType.String);
            col["p_flag"].Direction = ParameterDirection.Output;
            col["p_flag"].Size = 100;

            // The new-id output is read only when p_flag reports success.
            col.Add("p_newactive_id", newactive_id, DbType.Int32);
            col["p_newactive_id"].Direction = ParameterDirection.Output;
            col["p_newactive_id"].Size = 100;

            oda.Open();

            // Runs the fax insert procedure once for all three groups.
            int result = oda.ExecuteNonQuery(CommandType.StoredProcedure, "ins_ACTIV_Fax_Queue", col);
            flag = col["p_flag"].Value.ToString();

            oda.Close();

            // A non-"0" flag fills errString and returns 0.
            if (flag != "0")
            {
                ErrorBF errbf = new ErrorBF();

                errbf.GetErrStrByCode(flag.ToString(), ref errString, workID);

            }
            else
            {
                // On success the provider's output value is converted to int and returned.
                newactive_id = Convert.ToInt32(col["p_newactive_id"].Value);
            }
            return newactive_id;
        }

        /// <summary>
        /// Updates an activity, its fax and its queue item through upd_ACTIV_Fax_Queue, keyed by
        /// iActivety_Id, and reports failure only through errString.
        /// </summary>
        public void UpdateActiveAndFaxAndQueue(W_activity_pointer_lstBE bean1, W_fax_lstBE bean2, W_queue_item_lstBE bean3
      , ref string errString, int workID, int iActivety_Id)
        {
            string flag = "0";

            QueryParameterCollection col = new QueryParameterCollection();

            // The key comes from the argument, not from bean1.
            col.Add("p_activity_id", iActivety_Id, DbType.Int32);
            col.Add("p_activity_type_code1", bean1.Activity_type_code, DbType.Int32);
            col.Add("p_is_billed1", bean1.Is_billed, DbType.Int32);
            col.Add("p_subject1", bean1.Subject, DbType.String);
            col.Add("p_description1", bean1.Description, DbType.String);
            col.Add("p_service_id1", bean1.Service_id, DbType.Int32);
            col.Add("p_scheduled_start1", bean1.Scheduled_start, DbType.DateTime);

            col.Add("p_scheduled_end1", bean1.Scheduled_end, DbType.DateTime);
            col.Add("p_actual_duration_minutes1", bean1.Actual_duration_minutes, DbType.Int32);
            col.Add("p_priority_code1", bean1.Priority_code, DbType.Int32);
            col.Add("p_owning_worker_id1", bean1.Owning_worker_id, DbType.Int32);

            col.Add("p_regarding_objectid1", bean1.Regarding_objectid, DbType.Int32);
            col.Add("p_regarding_object_type_code1", bean1.Regarding_object_type_code, DbType.Int32);
            col.Add("p_regarding_object_id_name1", bean1.Regarding_object_id_name, DbType.String);

            // The activity's modified time and user are read from bean1's Created_on and
            // Created_by.
            col.Add("p_modified_on1", bean1.Created_on, DbType.DateTime);
            col.Add("p_modified_by1", bean1.Created_by, DbType.Int32);
            col.Add("p_state_code1", bean1.State_code, DbType.Int32);
            col.Add("p_status_code1", bean1.Status_code, DbType.Int32);
            col.Add("p_deletion_state_code1", bean1.Deletion_state_code, DbType.Int32);

            // The same 6 fax values as in the insert, including the cover page name.
            col.Add("p_fax_number2", bean2.Fax_number, DbType.String);
            col.Add("p_direction_code2", bean2.Direction_code, DbType.Int32);
            col.Add("p_cover_page_name2", bean2.Cover_page_name, DbType.String);
            col.Add("p_category2", bean2.Category, DbType.String);
            col.Add("p_subcategory2", bean2.Subcategory, DbType.String);
            col.Add("p_subscription2", bean2.Subscription, DbType.String);


            col.Add("p_object_type_code3", bean3.Object_type_code, DbType.Int32);
            col.Add("p_title3", bean3.Title, DbType.String);
            col.Add("p_entered_on3", bean3.Entered_on, DbType.DateTime);
            col.Add("p_priority_code3", bean3.Priority_code, DbType.Int32);
            col.Add("p_to_recipients3", bean3.To_recipients, DbType.String);
            col.Add("p_sender3", bean3.Sender, DbType.String);

            // bean3.Created_on provides the queue item's modified time.
            col.Add("p_modified_on3", bean3.Created_on, DbType.DateTime);

            col.Add("p_modified_by3", bean3.Created_by, DbType.Int32);
            col.Add("p_state_code3", bean3.State_code, DbType.Int32);
            col.Add("p_status_code3", bean3.Status_code, DbType.Int32);
            col.Add("p_deletion_state_code3", bean3.Deletion_state_code, DbType.Int32);


            col.Add("p_flag", flag, DbType.String);
            col["p_flag"].Direction = ParameterDirection.Output;
            col["p_flag"].Size = 100;



            oda.Open();


            // Runs the fax update procedure once with every group and p_flag.
            int result = oda.ExecuteNonQuery(CommandType.StoredProcedure, "upd_ACTIV_Fax_Queue", col);
            flag = col["p_flag"].Value.ToString();

            oda.Close();

            // A "0" flag ends the method without touching errString.
            if (flag != "0")
            {
                ErrorBF errbf = new ErrorBF();

                errbf.GetErrStrByCode(flag.ToString(), ref errString, workID);
            }

        }


        /// <summary>
        /// Writes an activity, a task and a queue item through ins_ACTIV_TASK_Queue and returns the
        /// new activity id, or 0 on a non-"0" flag.
        /// </summary>
        public int InsertActiveAndTaskAndQueue(W_activity_pointer_lstBE bean1,W_task_lstBE bean2,W_queue_item_lstBE bean3
         , ref string errString, int workID)
        {
            string flag = "0";
            // Returned as 0 whenever the flag is not "0".
            int newactive_id = 0;

            QueryParameterCollection col = new QueryParameterCollection();

            col.Add("p_activity_type_code1", bean1.Activity_type_code, DbType.Int32);
            col.Add("p_is_billed1", bean1.Is_billed, DbType.Int32);
            col.Add("p_subject1", bean1.Subject, DbType.String);
            col.Add("p_description1", bean1.Description, DbType.String);
            col.Add("p_service_id1", bean1.Service_id, DbType.Int32);
            col.Add("p_scheduled_start1", bean1.Scheduled_start, DbType.DateTime);

            col.Add("p_scheduled_end1", bean1.Scheduled_end, DbType.DateTime);
            col.Add("p_actual_duration_minutes1", bean1.Actual_duration_minutes, DbType.Int32);
            col.Add("p_priority_code1", bean1.Priority_code, DbType.Int32);
            col.Add("p_owning_worker_id1", bean1.Owning_worker_id, DbType.Int32);

            col.Add("p_regarding_objectid1", bean1.Regarding_objectid, DbType.Int32);
            col.Add("p_regarding_object_type_code1", bean1.Regarding_object_type_code, DbType.Int32);
            col.Add("p_regarding_object_id_name1", bean1.Regarding_object_id_name, DbType.String);
            col.Add("p_created_on1", bean1.Created_on, DbType.DateTime);
            col.Add("p_created_by1", bean1.Created_by, DbType.Int32);
            // The activity's modified values repeat Created_on and Created_by, as in the other
            // paired inserts.
            col.Add("p_modified_on1", bean1.Created_on, DbType.DateTime);

            col.Add("p_modified_by1", bean1.Created_by, DbType.Int32);
            col.Add("p_state_code1", bean1.State_code, DbType.Int32);
            col.Add("p_status_code1", bean1.Status_code, DbType.Int32);
            col.Add("p_deletion_state_code1", bean1.Deletion_state_code, DbType.Int32);

            // The task group is the smallest: category, subcategory and Percent_complete as an
            // Int32, with no direction code.
            col.Add("p_category2", bean2.Category, DbType.String);
            col.Add("p_subcategory2", bean2.Subcategory, DbType.String);
            col.Add("p_percent_complete2", bean2.Percent_complete, DbType.Int32);

            // The queue id and the queue item's created fields are sent here on insert.
            col.Add("p_queue_id", bean3.Queue_id, DbType.Int32);
            col.Add("p_object_type_code3", bean3.Object_type_code, DbType.Int32);
            col.Add("p_title3", bean3.Title, DbType.String);
            col.Add("p_entered_on3", bean3.Entered_on, DbType.DateTime);
            col.Add("p_priority_code3", bean3.Priority_code, DbType.Int32);
            col.Add("p_to_recipients3", bean3.To_recipients, DbType.String);
            col.Add("p_sender3", bean3.Sender, DbType.String);
            col.Add("p_created_on3", bean3.Created_on, DbType.DateTime);
            col.Add("p_created_by3", bean3.Created_by, DbType.Int32);
            col.Add("p_modified_on3", bean3.Created_on, DbType.DateTime);
            col.Add("p_modified_by3", bean3.Created_by, DbType.Int32);
            col.Add("p_state_code3", bean3.State_code, DbType.Int32);
            col.Add("p_status_code3", bean3.Status_code, DbType.Int32);
            col.Add("p_deletion_state_code3", bean3.Deletion_state_code, DbType.Int32);

            col.Add("p_flag", flag, DbType.String);
            col["p_flag"].Direction = ParameterDirection.Output;
            col["p_flag"].Size = 100;

            // The output for the new activity id, read only on the success path.
            col.Add("p_newactive_id", newactive_id, DbType.Int32);
            col["p_newactive_id"].Direction = ParameterDirection.Output;
            col["p_newactive_id"].Size = 100;

            oda.Open();

            // Runs the task insert procedure once for all three groups.
            int result = oda.ExecuteNonQuery(CommandType.StoredProcedure, "ins_ACTIV_TASK_Queue", col);
            flag = col["p_flag"].Value.ToString();

            oda.Close();

            // Failure leaves the id unread, so 0 is returned together with the filled errString.
            if (flag != "0")
            {
                ErrorBF errbf = new ErrorBF();

                errbf.GetErrStrByCode(flag.ToString(), ref errString, workID);

            }
            else
            {
                // On success the output is converted to int and becomes the method's result.
                newactive_id = Convert.ToInt32(col["p_newactive_id"].Value);
            }
            return newactive_id;
        }

        /// <summary>
        /// Updates an activity, its task and its queue item through upd_ACTIV_TASK_Queue, keyed by
        /// iActivety_Id. Like the other update methods, it sends no created fields and no queue id,
        /// and reports failure only through errString.
        /// </summary>
        public void UpdateActiveAndTaskAndQueue(W_activity_pointer_lstBE bean1, W_task_lstBE bean2, W_queue_item_lstBE bean3
     , ref string errString, int workID, int iActivety_Id)
        {
            string flag = "0";

            QueryParameterCollection col = new QueryParameterCollection();

            // iActivety_Id picks the row; bean1.Activity_id is not read.
            col.Add("p_activity_id", iActivety_Id, DbType.Int32);
            col.Add("p_activity_type_code1", bean1.Activity_type_code, DbType.Int32);
            col.Add("p_is_billed1", bean1.Is_billed, DbType.Int32);
            col.Add("p_subject1", bean1.Subject, DbType.String);
            col.Add("p_description1", bean1.Description, DbType.String);
            col.Add("p_service_id1", bean1.Service_id, DbType.Int32);
            col.Add("p_scheduled_start1", bean1.Scheduled_start, DbType.DateTime);

            col.Add("p_scheduled_end1", bean1.Scheduled_end, DbType.DateTime);
            col.Add("p_actual_duration_minutes1", bean1.Actual_duration_minutes, DbType.Int32);
            col.Add("p_priority_code1", bean1.Priority_code, DbType.Int32);
            col.Add("p_owning_worker_id1", bean1.Owning_worker_id, DbType.Int32);

            col.Add("p_regarding_objectid1", bean1.Regarding_objectid, DbType.Int32);
            col.Add("p_regarding_object_type_code1", bean1.Regarding_object_type_code, DbType.Int32);
            col.Add("p_regarding_object_id_name1", bean1.Regarding_object_id_name, DbType.String);

            // bean1's Created_on and Created_by supply the modification time and user for this
            // update.
            col.Add("p_modified_on1", bean1.Created_on, DbType.DateTime);
            col.Add("p_modified_by1", bean1.Created_by, DbType.Int32);
            col.Add("p_state_code1", bean1.State_code, DbType.Int32);
            col.Add("p_status_code1", bean1.Status_code, DbType.Int32);
            col.Add("p_deletion_state_code1", bean1.Deletion_state_code, DbType.Int32);

            // The same 3 task values as in the insert, so Percent_complete is sent on every
            // update.
            col.Add("p_category2", bean2.Category, DbType.String);
            col.Add("p_subcategory2", bean2.Subcategory, DbType.String);
            col.Add("p_percent_complete2", bean2.Percent_complete, DbType.Int32);


            col.Add("p_object_type_code3", bean3.Object_type_code, DbType.Int32);
            col.Add("p_title3", bean3.Title, DbType.String);
            col.Add("p_entered_on3", bean3.Entered_on, DbType.DateTime);
            col.Add("p_priority_code3", bean3.Priority_code, DbType.Int32);
            col.Add("p_to_recipients3", bean3.To_recipients, DbType.String);
            col.Add("p_sender3", bean3.Sender, DbType.String);

            // The queue item's modified time comes from bean3.Created_on.
            col.Add("p_modified_on3", bean3.Created_on, DbType.DateTime);

            col.Add("p_modified_by3", bean3.Created_by, DbType.Int32);
            col.Add("p_state_code3", bean3.State_code, DbType.Int32);
            col.Add("p_status_code3", bean3.Status_code, DbType.Int32);
            col.Add("p_deletion_state_code3", bean3.Deletion_state_code, DbType.Int32);


            col.Add("p_flag", flag, DbType.String);
            col["p_flag"].Direction = ParameterDirection.Output;
            col["p_flag"].Size = 100;



            oda.Open();


            // Runs the task update procedure once with all three groups and p_flag.
            int result = oda.ExecuteNonQuery(CommandType.StoredProcedure, "upd_ACTIV_TASK_Queue", col);
            flag = col["p_flag"].Value.ToString();

            oda.Close();

            // A flag other than "0" is the only case in which ErrorBF is called and errString can
            // change.
            if (flag != "0")
            {
                ErrorBF errbf = new ErrorBF();

                errbf.GetErrStrByCode(flag.ToString(), ref errString, workID);
            }

        }
    }
  



}
