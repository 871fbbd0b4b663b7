/*
 * Records a fax activity by passing the shared activity fields and the fax fields to the stored
 * procedure w_service.insert_fax in one call. InsertFax builds the parameter list, opens the
 * connection held in oda, executes, reads the output status and closes the connection. A nonzero
 * status is turned into a readable message through the ErrorBF instance made in the constructor.
 * The caller learns of a failure only through errString, which is left as passed when the
 * procedure reports 0.
 */
using System;
using System.Data;

using Websharp.Data;
using CommonHelper;
using CheckUpBE;

namespace CheckUpBF
{
    public class Fw_FaxBF
    {
        /// <summary>
        /// One data-access object per instance, opened and closed around each procedure call rather
        /// than held open.
        /// </summary>
        private OracleDataAccess oda;
        private QueryBF query;
        private ErrorBF errBF;

        public Fw_FaxBF()
        {
            oda = new OracleDataAccess();
            query = new QueryBF();
            errBF = new ErrorBF();
        }

        /// <summary>
        /// 插入传真表
        /// </summary>
        /// <param name="queueID"></param>
        /// <param name="activityBE"></param>
        /// <param name="faxBE"></param>
        /// <param name="workID"></param>
        /// <param name="errString"></param>
        public void InsertFax(int queueID, W_activity_pointer_lstBE activityBE, W_fax_lstBE faxBE, int workID, ref string errString)
        {

            // Status code from the procedure: 0 means success, any other value is an error code
            // looked up in ErrorBF.
            int flag = 0;
            QueryParameterCollection parm = new QueryParameterCollection();
            parm.Add("p_queue_id", queueID, DbType.Int32); //    队列ID
            // Every new fax row is sent as billed (1) with state, status and direction codes 0;
            // only the two objects and the two integer arguments vary per call.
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
            parm.Add("p_fax_number", faxBE.Fax_number, DbType.String);
            parm.Add("p_direction_code", 0, DbType.Int32);
            parm.Add("p_cover_page_name", faxBE.Cover_page_name, DbType.String);  //封面
            parm.Add("p_category", faxBE.Category, DbType.String);
            parm.Add("p_subcategory", faxBE.Subcategory, DbType.String);
            parm.Add("p_subscription", faxBE.Subscription, DbType.String);
            parm.Add("p_worker_id", workID, DbType.Int32);
            parm.Add("p_flag", flag, DbType.Int32);
            // Marking p_flag as output lets the procedure write its status back into this
            // parameter object, which is read after execution.
            parm["p_flag"].Direction = ParameterDirection.Output;

            oda.Open();
            int result = oda.ExecuteNonQuery(CommandType.StoredProcedure, "w_service.insert_fax", parm);
            // Read after execution: before the call the parameter still holds the 0 it was created
            // with.
            flag = Convert.ToInt32(parm["p_flag"].Value);
            oda.Close();

            if (flag != 0)
            {
                // For example, a returned flag of 5 is passed as "5" together with workID, and
                // ErrorBF writes the matching message into errString.
                errBF.GetErrStrByCode(flag.ToString(), ref errString, workID);
            }
        }


    }
}
