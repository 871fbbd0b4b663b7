/*
 * Records a phone-call activity by sending the shared activity fields and the call's number and
 * classification to the stored procedure W_SERVICE.insert_Phone_Call. InsertPhoneCall fills the
 * parameters, opens oda, executes, reads the output status and closes the connection. A status of
 * 0 leaves errString unchanged; otherwise the ErrorBF made in the constructor turns the code into
 * a message in errString. The parameter set matches the short-message insert field for field.
 */
using System;
using System.Data;

using Websharp.Data;
using CommonHelper;
using CheckUpBE;

namespace CheckUpBF
{
    public class Fw_Phone_CallBF
    {
        /// <summary>
        /// One connection wrapper per instance, opened and closed inside each call.
        /// </summary>
        private OracleDataAccess oda;
        private QueryBF query;
        private ErrorBF errBF;

        public Fw_Phone_CallBF()
        {
            oda = new OracleDataAccess();
            query = new QueryBF();
            errBF = new ErrorBF();
        }

        /// <summary>
        /// 插入电话呼叫列表
        /// </summary>
        /// <param name="queueID"></param>
        /// <param name="activityBE"></param>
        /// <param name="phoneBE"></param>
        /// <param name="workID"></param>
        /// <param name="errString"></param>
        public void InsertPhoneCall(int queueID, W_activity_pointer_lstBE activityBE, W_phone_call_lstBE phoneBE, int workID, ref string errString)
        {
            // Initial value of the output status; replaced by whatever the procedure writes.
            int flag = 0;
            QueryParameterCollection parm = new QueryParameterCollection();
            parm.Add("p_queue_id", queueID, DbType.Int32); //    队列ID
            // Fixed values for every call: billed 1, and state, status and direction codes 0.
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
            // The call's number comes from phoneBE; all other per-record values come from
            // activityBE and the two integer arguments.
            parm.Add("p_phone_number", phoneBE.Phone_number, DbType.String);
            parm.Add("p_direction_code", 0, DbType.Int32);
            parm.Add("p_category", phoneBE.Category, DbType.String);
            parm.Add("p_subcategory", phoneBE.Subcategory, DbType.String);
            parm.Add("p_subscription", phoneBE.Subscription, DbType.String);
            parm.Add("p_worker_id", workID, DbType.Int32);
            parm.Add("p_flag", flag, DbType.Int32);
            // Declaring p_flag as output is what lets the procedure return its status into this
            // parameter.
            parm["p_flag"].Direction = ParameterDirection.Output;

            oda.Open();
            int result = oda.ExecuteNonQuery(CommandType.StoredProcedure, "W_SERVICE.insert_Phone_Call", parm);
            // Must be read after ExecuteNonQuery; before it the parameter still holds 0.
            flag = Convert.ToInt32(parm["p_flag"].Value);
            oda.Close();

            if (flag != 0)
            {
                // A status of, say, 3 is passed as "3" with workID, and ErrorBF writes the message
                // into errString.
                errBF.GetErrStrByCode(flag.ToString(), ref errString, workID);
            }
        }

    }
}
