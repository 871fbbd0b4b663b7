/*
 * Records a short-message activity by passing the shared activity fields and the message's phone
 * number and classification to the stored procedure w_service.insert_Short_Message.
 * InsertShortMessage builds the parameter set, opens oda, runs the procedure, reads the output
 * status and closes the connection. A status of 0 leaves errString as given; any other value is
 * resolved into a message in errString by the ErrorBF instance made in the constructor.
 */
using System;
using System.Data;

using Websharp.Data;
using CommonHelper;
using CheckUpBE;

namespace CheckUpBF
{
    public class Fw_Short_MessageBF
    {
        /// <summary>
        /// Per-instance connection wrapper; each insert opens it and closes it again after reading
        /// the output.
        /// </summary>
        private OracleDataAccess oda;
        private QueryBF query;
        private ErrorBF errBF;

        public Fw_Short_MessageBF()
        {
            oda = new OracleDataAccess();
            query = new QueryBF();
            errBF = new ErrorBF();
        }

        /// <summary>
        /// 插入短信表
        /// </summary>
        /// <param name="queueID"></param>
        /// <param name="activityBE"></param>
        /// <param name="smsBE"></param>
        /// <param name="workID"></param>
        /// <param name="errString"></param>
        public void InsertShortMessage(int queueID, W_activity_pointer_lstBE activityBE, W_short_message_lstBE smsBE, int workID, ref string errString)
        {
            // Procedure status: 0 means the insert succeeded, anything else is an error code.
            int flag = 0;
            QueryParameterCollection parm = new QueryParameterCollection();
            parm.Add("p_queue_id", queueID, DbType.Int32); //    队列ID
            // Every message is inserted as billed (1) with state, status and direction codes 0.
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
            // The recipient number comes from smsBE; the same parameter name carries the number on
            // the phone-call path.
            parm.Add("p_phone_number", smsBE.Phone_number, DbType.String);
            parm.Add("p_direction_code", 0, DbType.Int32);
            parm.Add("p_category", smsBE.Category, DbType.String);
            parm.Add("p_subcategory", smsBE.Subcategory, DbType.String);
            parm.Add("p_subscription", smsBE.Subscription, DbType.String);
            parm.Add("p_worker_id", workID, DbType.Int32);
            parm.Add("p_flag", flag, DbType.Int32);
            // The output direction lets the procedure return its status through this parameter
            // after the call.
            parm["p_flag"].Direction = ParameterDirection.Output;
            parm["p_flag"].Size = 100;

            oda.Open();
            int result = oda.ExecuteNonQuery(CommandType.StoredProcedure, "w_service.insert_Short_Message", parm);
            // Converted to int so the zero test below can decide success.
            flag = Convert.ToInt32(parm["p_flag"].Value);
            oda.Close();

            if (flag != 0)
            {
                // E.g. a returned 9 is looked up as "9" with workID, filling errString.
                errBF.GetErrStrByCode(flag.ToString(), ref errString, workID);
            }

        }

    }
}
