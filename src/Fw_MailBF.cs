/*
 * Records an e-mail activity by passing the shared activity fields and the mail-specific fields to
 * the stored procedure w_service.insert_mail. InsertMail builds the parameter set, opens oda, runs
 * the procedure, reads the output status and closes the connection. A status of 0 leaves errString
 * as given; any other value is resolved into a message by the ErrorBF instance created in the
 * constructor. The mail path carries more fields than the other activity inserts: sender,
 * recipients, receipt flags, delivery attempts, MIME type, compression, tracking token and
 * notifications.
 */
using System;
using System.Data;

using Websharp.Data;
using CommonHelper;
using CheckUpBE;

namespace CheckUpBF
{
    public class Fw_MailBF
    {
        /// <summary>
        /// Opened and closed around each procedure call; not kept open between calls.
        /// </summary>
        private OracleDataAccess oda;
        private QueryBF query;
        private ErrorBF errBF;

        public Fw_MailBF()
        {
            oda = new OracleDataAccess();
            query = new QueryBF();
            errBF = new ErrorBF();
        }

        /// <summary>
        /// 插入mail表
        /// </summary>
        /// <param name="queueID"></param>
        /// <param name="activityBE"></param>
        /// <param name="emailBE"></param>
        /// <param name="workID"></param>
        /// <param name="errString"></param>
        public void InsertMail(int queueID, W_activity_pointer_lstBE activityBE, W_email_lstBE emailBE, int workID, ref string errString)
        {

            // Procedure status: 0 for success, otherwise an error code that ErrorBF can translate.
            int flag = 0;
            QueryParameterCollection parm = new QueryParameterCollection();
            parm.Add("p_queue_id", queueID, DbType.Int32); //    队列ID
            // Each mail is inserted as billed (1) with state, status and direction codes 0,
            // whatever the incoming objects hold.
            parm.Add("p_is_billed", 1, DbType.Int32);
            parm.Add("p_subject", activityBE.Subject, DbType.String);
            parm.Add("p_description", activityBE.Description, DbType.String);
            parm.Add("p_service_id", activityBE.Service_id, DbType.Int32);
            parm.Add("p_scheduled_start", activityBE.Scheduled_start, DbType.DateTime);
            parm.Add("p_scheduled_end", activityBE.Scheduled_end, DbType.DateTime);
            parm.Add("p_actual_duration_minutes", activityBE.Actual_duration_minutes, DbType.Int32);
            parm.Add("p_priority_code", activityBE.Priority_code, DbType.Int32);
            parm.Add("p_regarding_objectid", activityBE.Regarding_objectid, DbType.Int32);
            parm.Add("p_regarding_object_type_code", activityBE.Regarding_object_type_code, DbType.Int32);
            parm.Add("p_regarding_object_id_name", activityBE.Regarding_object_id_name, DbType.String);
            parm.Add("p_state_code", 0, DbType.Int32);
            parm.Add("p_status_code", 0, DbType.Int32);
            // workID supplies p_submitted_by here and is sent again as p_worker_id below, so both
            // parameters receive the same value.
            parm.Add("p_submitted_by", workID, DbType.String);
            parm.Add("p_direction_code", 0, DbType.Int32);
            parm.Add("p_category", emailBE.Category, DbType.String);
            parm.Add("p_subcategory", emailBE.Subcategory, DbType.String);
            parm.Add("p_sender", emailBE.Sender, DbType.String);
            parm.Add("p_to_recipients", emailBE.To_recipients, DbType.String);
            // The receipt-request, compressed and notifications values are sent as integers, so
            // the bean's values must convert to Int32.
            parm.Add("p_delivery_receipt_requested", emailBE.Delivery_receipt_requested, DbType.Int32);
            parm.Add("p_read_receipt_requested", emailBE.Read_receipt_requested, DbType.Int32);
            parm.Add("p_delivery_attempts", emailBE.Delivery_attempts, DbType.Int32);
            parm.Add("p_mime_type", emailBE.Mime_type, DbType.String);
            parm.Add("p_compressed", emailBE.Compressed, DbType.Int32);
            parm.Add("p_tracking_token", emailBE.Tracking_token, DbType.String);
            parm.Add("p_notifications", emailBE.Notifications, DbType.Int32);
            parm.Add("p_worker_id", workID, DbType.Int32);
            parm.Add("p_flag", flag, DbType.Int32);
            // Output direction makes the procedure's status readable from this parameter once the
            // call returns.
            parm["p_flag"].Direction = ParameterDirection.Output;

            oda.Open();
            int result = oda.ExecuteNonQuery(CommandType.StoredProcedure, "w_service.insert_mail", parm);
            // Converted to int for the zero test below.
            flag = Convert.ToInt32(parm["p_flag"].Value);
            oda.Close();

            if (flag != 0)
            {
                // Only reached on a nonzero status; e.g. a flag of 7 is looked up as "7" with
                // workID and the message lands in errString.
                errBF.GetErrStrByCode(flag.ToString(), ref errString, workID);
            }

        }




    }
}
