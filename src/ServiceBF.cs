/*
 * Records service activities in queues by calling Oracle stored procedures: mail, fax,
 * appointment, phone call, short message and letter. Each method fills a QueryParameterCollection,
 * opens the shared OracleDataAccess, runs one procedure, reads the integer output p_flag, and
 * closes the connection. A flag other than 0 goes to the shared ErrorBF, which writes a message
 * into the caller's errString for workID; a flag of 0 leaves errString as it was. Except for
 * InsertMail1, which takes every value as an argument, the methods read the common fields from a
 * W_activity_pointer_lstBE and the channel fields from an entity for that channel. They fix
 * is_billed to 1 and the state and status codes to 0.
 */
using System;
using System.Data;
using Websharp.Data;
using CheckUpBE;

namespace CheckUpBF
{
    /// <summary>
    /// 服务业务层
    /// </summary>
    public class ServiceBF
    {
        /// <summary>
        /// One data-access object is shared by every method of this instance. Each method opens it
        /// just before its procedure call and closes it after reading p_flag.
        /// </summary>
        OracleDataAccess oda;  //数据访问层
        QueryBF query;  //公用查询业务层
        /// <summary>
        /// Created once in the constructor and reused for every error lookup, so each failed call
        /// translates its flag through this same instance.
        /// </summary>
        ErrorBF errBF;  //错误业务层

        #region \构造方法/

        /// <summary>
        /// Builds all three helpers up front. No connection is opened here; that happens only
        /// inside each insert method.
        /// </summary>
        public ServiceBF()
        {
            oda = new OracleDataAccess();
            query = new QueryBF();
            errBF = new ErrorBF();
        }

        #endregion

        #region \新增邮件(逐项参数版)/

        /// <summary>
        /// 新增邮件(逐项参数版)
        /// </summary>
        /// <param name="errString">错误信息</param>
        /// <param name="workID">当前登录ID</param>
        public void InsertMail1(int p_queue_id, int p_is_billed, string p_subject, string p_description, int p_service_id, DateTime p_scheduled_start, DateTime p_scheduled_end, int p_actual_duration_minutes, int p_priority_code, int p_regarding_objectid, int p_regarding_object_type_code, string p_regarding_object_id_name, int p_state_code, int p_status_code, string p_submitted_by, int p_direction_code, string p_category, string p_subcategory, string p_sender, string p_to_recipients, int p_delivery_receipt_requested, int p_read_receipt_requested, int p_delivery_attempts, string p_mime_type, int p_compressed, string p_tracking_token, int p_notifications, int p_worker_id, ref string errString, int workID)
        {
            // Sent as the initial value of the output parameter. After the call it holds the
            // procedure's result, where 0 means success.
            int flag = 0; //判断是否出错,值为0则没有错误
            // Parameters are added under the procedure's parameter names. InsertMail builds the
            // same names in the same order for w_service.insert_mail, so a change to that
            // procedure's parameters must be made in both methods.
            QueryParameterCollection param = new QueryParameterCollection();
            param.Add("p_queue_id", p_queue_id, DbType.Int32);
            param.Add("p_is_billed", p_is_billed, DbType.Int32);
            param.Add("p_subject", p_subject, DbType.String);
            param.Add("p_description", p_description, DbType.String);
            param.Add("p_service_id", p_service_id, DbType.Int32);
            param.Add("p_scheduled_start", p_scheduled_start, DbType.DateTime);
            param.Add("p_scheduled_end", p_scheduled_end, DbType.DateTime);
            param.Add("p_actual_duration_minutes", p_actual_duration_minutes, DbType.Int32);
            param.Add("p_priority_code", p_priority_code, DbType.Int32);
            param.Add("p_regarding_objectid", p_regarding_objectid, DbType.Int32);
            param.Add("p_regarding_object_type_code", p_regarding_object_type_code, DbType.Int32);
            param.Add("p_regarding_object_id_name", p_regarding_object_id_name, DbType.String);
            param.Add("p_state_code", p_state_code, DbType.Int32);
            param.Add("p_status_code", p_status_code, DbType.Int32);
            param.Add("p_submitted_by", p_submitted_by, DbType.String);
            param.Add("p_direction_code", p_direction_code, DbType.Int32);
            param.Add("p_category", p_category, DbType.String);
            param.Add("p_subcategory", p_subcategory, DbType.String);
            param.Add("p_sender", p_sender, DbType.String);
            param.Add("p_to_recipients", p_to_recipients, DbType.String);
            param.Add("p_delivery_receipt_requested", p_delivery_receipt_requested, DbType.Int32);
            param.Add("p_read_receipt_requested", p_read_receipt_requested, DbType.Int32);
            param.Add("p_delivery_attempts", p_delivery_attempts, DbType.Int32);
            param.Add("p_mime_type", p_mime_type, DbType.String);
            param.Add("p_compressed", p_compressed, DbType.Int32);
            param.Add("p_tracking_token", p_tracking_token, DbType.String);
            param.Add("p_notifications", p_notifications, DbType.Int32);
            param.Add("p_worker_id", p_worker_id, DbType.Int32);
            param.Add("p_flag", flag, DbType.Int32);
            // Marked as output so the procedure can write its result back. The result is read
            // after ExecuteNonQuery through param["p_flag"].Value.
            param["p_flag"].Direction = ParameterDirection.Output;

            // Open comes right before the call, so the connection is held only while the procedure
            // runs and the flag is read.
            oda.Open();
            oda.ExecuteNonQuery(CommandType.StoredProcedure, "w_service.insert_mail", param);
            // Convert.ToInt32 turns the provider's returned value into an int. For example, a
            // returned 7 becomes 7 and is then passed on as the string "7".
            flag = Convert.ToInt32(param["p_flag"].Value);
            oda.Close();

            // Any nonzero flag, positive or negative, counts as a failure. The failure is reported
            // only through errString, so callers learn of it by checking that string.
            if (flag != 0) //出现错误
            {
                errBF.GetErrStrByCode(flag.ToString(), ref errString, workID);
                return;
            }
        }

        #endregion

        #region \新增邮件(队列特价版)/

        /// <summary>
        /// 新增邮件(队列特价版)
        /// </summary>
        /// <param name="queueID">队列ID<参考CheckUpConst.cs＞</param>
        /// <param name="activityBE">服务选项卡列表活动记录＜参考CheckUpBE＞</param>
        /// <param name="emailBE">邮件选项卡＜参考CheckUpBE＞</param>
        /// <param name="type">2：个人 1：客户</param>
        /// <param name="oID">客户或个人Id</param>
        /// <param name="oName">客户或个人名称</param>
        /// <param name="workID">当前登录ID</param>
        /// <param name="errString">错误信息(本参数放在最后)</param>
        public void InsertMail(int queueID,W_activity_pointer_lstBE activityBE, W_email_lstBE emailBE, int type, int oID, string oName, int workID, ref string errString)
        {
            // The flow matches InsertMail1, but here the values come from the entities and
            // arguments rather than one argument per column.
            int flag = 0; //判断是否出错,值为0则没有错误
            QueryParameterCollection param = new QueryParameterCollection();
            // The queue id sent here is the queueID argument, so each mail record goes to the
            // queue the caller passes.
            param.Add("p_queue_id", queueID, DbType.Int32);
            // Every mail queued here is recorded as billed (1) and starts with state and status 0,
            // whatever the entities hold.
            param.Add("p_is_billed", 1, DbType.Int32);
            param.Add("p_subject", activityBE.Subject, DbType.String);
            param.Add("p_description", activityBE.Description, DbType.String);
            param.Add("p_service_id", activityBE.Service_id, DbType.Int32);
            param.Add("p_scheduled_start", activityBE.Scheduled_start, DbType.DateTime);
            param.Add("p_scheduled_end", activityBE.Scheduled_end, DbType.DateTime);
            param.Add("p_actual_duration_minutes", activityBE.Actual_duration_minutes, DbType.Int32);
            param.Add("p_priority_code", activityBE.Priority_code, DbType.Int32);
            // The regarding object comes from the arguments, not from activityBE. For example,
            // type 2, oID 15 and oName "A" send 15, 2 and "A" in these three parameters.
            param.Add("p_regarding_objectid", oID, DbType.Int32);
            param.Add("p_regarding_object_type_code", type, DbType.Int32);
            param.Add("p_regarding_object_id_name", oName, DbType.String);
            param.Add("p_state_code", 0, DbType.Int32);
            param.Add("p_status_code", 0, DbType.Int32);
            // The submitter is the logged-in workID, sent in a string-typed parameter. The same id
            // goes out again as the integer p_worker_id.
            param.Add("p_submitted_by", workID, DbType.String);
            param.Add("p_direction_code", 0, DbType.Int32);
            // From here on, the values are the mail-specific fields of emailBE, in the order that
            // insert_mail expects.
            param.Add("p_category", emailBE.Category, DbType.String);
            param.Add("p_subcategory", emailBE.Subcategory, DbType.String);
            param.Add("p_sender", emailBE.Sender, DbType.String);
            param.Add("p_to_recipients", emailBE.To_recipients, DbType.String);
            param.Add("p_delivery_receipt_requested", emailBE.Delivery_receipt_requested, DbType.Int32);
            param.Add("p_read_receipt_requested", emailBE.Read_receipt_requested, DbType.Int32);
            param.Add("p_delivery_attempts", emailBE.Delivery_attempts, DbType.Int32);
            param.Add("p_mime_type", emailBE.Mime_type, DbType.String);
            param.Add("p_compressed", emailBE.Compressed, DbType. Int32);
            param.Add("p_tracking_token", emailBE.Tracking_token, DbType.String);
            param.Add("p_notifications", emailBE.Notifications, DbType.Int32);
            param.Add("p_worker_id", workID, DbType.Int32);
            param.Add("p_flag", flag, DbType.Int32);
            param["p_flag"].Direction = ParameterDirection.Output;

            oda.Open();
            // This calls the same procedure as InsertMail1, so both methods produce the same kind
            // of mail record.
            oda.ExecuteNonQuery(CommandType.StoredProcedure, "w_service.insert_mail", param);
            flag = Convert.ToInt32(param["p_flag"].Value);
            oda.Close();

            if (flag != 0) //出现错误
            {
                // The shared errBF fills errString for the logged-in workID, and the method then
                // returns with nothing else changed on this side.
                errBF.GetErrStrByCode(flag.ToString(), ref errString, workID);
                return;
            }
        }

        #endregion

        #region \传真队列/

        /// <summary>
        /// 新增传真(队列特价版)
        /// </summary>
        /// <param name="queueID">队列ID<参考CheckUpConst.cs＞</param>
        /// <param name="activityBE">服务选项卡列表活动记录＜参考CheckUpBE＞</param>
        /// <param name="faxBE">传真选项卡＜参考CheckUpBE＞</param>
        /// <param name="type">2：个人 1：客户</param>
        /// <param name="oID">客户或个人Id</param>
        /// <param name="oName">客户或个人名称</param>
        /// <param name="workID">当前登录ID</param>
        /// <param name="errString">错误信息(本参数放在最后)</param>
        public void InsertFax(int queueID, W_activity_pointer_lstBE activityBE, W_fax_lstBE faxBE, int type, int oID, string oName, int workID, ref string errString)
        {
            // The structure matches the mail methods, but the procedure is w_service.insert_fax
            // and the channel fields differ.
            int flag = 0; //判断是否出错,值为0则没有错误
            QueryParameterCollection param = new QueryParameterCollection();
            // Unlike InsertMail, the regarding fields come from activityBE; type, oID and oName
            // are not used.
            param.Add("p_queue_id", queueID, DbType.Int32);
            // As with mail, a fax is always recorded as billed, with state, status and direction
            // codes set to 0.
            param.Add("p_is_billed", 1, DbType.Int32);
            param.Add("p_subject", activityBE.Subject, DbType.String);
            param.Add("p_description", activityBE.Description, DbType.String);
            param.Add("p_service_id", activityBE.Service_id, DbType.Int32);
            param.Add("p_scheduled_start", activityBE.Scheduled_start, DbType.DateTime);
            param.Add("p_scheduled_end", activityBE.Scheduled_end, DbType.DateTime);
            param.Add("p_actual_duration_minutes", activityBE.Actual_duration_minutes, DbType.Int32);
            param.Add("p_priority_code", activityBE.Priority_code, DbType.Int32);
            param.Add("p_regarding_objectid", activityBE.Regarding_objectid, DbType.Int32);
            param.Add("p_regarding_object_type_code", activityBE.Regarding_object_type_code, DbType.Int32);
            param.Add("p_regarding_object_id_name", activityBE.Regarding_object_id_name, DbType.String);
            param.Add("p_state_code", 0, DbType.Int32);
            param.Add("p_status_code", 0, DbType.Int32);
            // The fax-specific fields from faxBE start here: fax number, cover page name,
            // category, subcategory and subscription. They take the place of the mail fields.
            param.Add("p_fax_number", faxBE.Fax_number, DbType.String);
            param.Add("p_direction_code", 0, DbType.Int32);
            param.Add("p_cover_page_name", faxBE.Cover_page_name, DbType.String);
            param.Add("p_category", faxBE.Category, DbType.String);
            param.Add("p_subcategory", faxBE.Subcategory, DbType.String);
            param.Add("p_subscription", faxBE.Subscription, DbType.String);
            // The worker id is the logged-in workID, not any value taken from faxBE.
            param.Add("p_worker_id", workID, DbType.Int32);
            param.Add("p_flag", flag, DbType.Int32);
            param["p_flag"].Direction = ParameterDirection.Output;

            oda.Open();
            oda.ExecuteNonQuery(CommandType.StoredProcedure, "w_service.insert_fax", param);
            flag = Convert.ToInt32(param["p_flag"].Value);
            oda.Close();

            // A nonzero flag is translated through errBF into errString. A flag of 0 ends the
            // method with errString unchanged.
            if (flag != 0) //出现错误
            {
                errBF.GetErrStrByCode(flag.ToString(), ref errString, workID);
                return;
            }
        }

        #endregion

        #region \预约队列/

        /// <summary>
        /// 新增预约(队列特价版)
        /// </summary>
        /// <param name="queueID">队列ID<参考CheckUpConst.cs＞</param>
        /// <param name="activityBE">服务选项卡列表活动记录＜参考CheckUpBE＞</param>
        /// <param name="appBE">预约选项卡＜参考CheckUpBE＞</param>
        /// <param name="type">2：个人 1：客户</param>
        /// <param name="oID">客户或个人Id</param>
        /// <param name="oName">客户或个人名称</param>
        /// <param name="workID">当前登录ID</param>
        /// <param name="errString">错误信息(本参数放在最后)</param>
        public void InsertApointment(int queueID, W_activity_pointer_lstBE activityBE, W_appointment_lstBE appBE, int type, int oID, string oName, int workID, ref string errString)
        {
            // This uses the same flag and call sequence as the other queue methods. The common
            // activity fields come first, then the appointment fields.
            int flag = 0; //判断是否出错,值为0则没有错误
            QueryParameterCollection param = new QueryParameterCollection();
            param.Add("p_queue_id", queueID, DbType.Int32);
            param.Add("p_is_billed", 1, DbType.Int32);
            param.Add("p_subject", activityBE.Subject, DbType.String);
            param.Add("p_description", activityBE.Description, DbType.String);
            param.Add("p_service_id", activityBE.Service_id, DbType.Int32);
            param.Add("p_scheduled_start", activityBE.Scheduled_start, DbType.DateTime);
            param.Add("p_scheduled_end", activityBE.Scheduled_end, DbType.DateTime);
            param.Add("p_actual_duration_minutes", activityBE.Actual_duration_minutes, DbType.Int32);
            param.Add("p_priority_code", activityBE.Priority_code, DbType.Int32);
            // The regarding id, type and name are taken from the activity record, so the caller
            // must fill them there before calling.
            param.Add("p_regarding_objectid", activityBE.Regarding_objectid, DbType.Int32);
            param.Add("p_regarding_object_type_code", activityBE.Regarding_object_type_code, DbType.Int32);
            param.Add("p_regarding_object_id_name", activityBE.Regarding_object_id_name, DbType.String);
            param.Add("p_state_code", 0, DbType.Int32);
            param.Add("p_status_code", 0, DbType.Int32);
            // The appointment fields from appBE replace the channel fields. No p_direction_code is
            // sent here, unlike in the mail, fax, phone, short message and letter methods.
            param.Add("p_is_all_day_event", appBE.Is_all_day_event, DbType.Int32);
            param.Add("p_location", appBE.Location, DbType.String);
            param.Add("p_category", appBE.Category, DbType.String);
            param.Add("p_subcategory", appBE.Subcategory, DbType.String);
            param.Add("p_subscription", appBE.Subscription, DbType.String);
            param.Add("p_worker_id", workID, DbType.Int32);
            param.Add("p_flag", flag, DbType.Int32);
            param["p_flag"].Direction = ParameterDirection.Output;

            oda.Open();
            // The procedure is w_service.insert_Appointment, and its result comes back through the
            // same integer p_flag.
            oda.ExecuteNonQuery(CommandType.StoredProcedure, "w_service.insert_Appointment", param);
            flag = Convert.ToInt32(param["p_flag"].Value);
            oda.Close();

            // A nonzero flag fills errString through the shared errBF.
            if (flag != 0) //出现错误
            {
                errBF.GetErrStrByCode(flag.ToString(), ref errString, workID);
                return;
            }
        }

        #endregion

        #region \电话队列/

        /// <summary>
        /// 新增电话(队列特价版)
        /// </summary>
        /// <param name="queueID">队列ID<参考CheckUpConst.cs＞</param>
        /// <param name="activityBE">服务选项卡列表活动记录＜参考CheckUpBE＞</param>
        /// <param name="phoneBE">电话选项卡＜参考CheckUpBE＞</param>
        /// <param name="type">2：个人 1：客户</param>
        /// <param name="oID">客户或个人Id</param>
        /// <param name="oName">客户或个人名称</param>
        /// <param name="workID">当前登录ID</param>
        /// <param name="errString">错误信息(本参数放在最后)</param>
        public void InsertPhoneCall(int queueID, W_activity_pointer_lstBE activityBE, W_phone_call_lstBE phoneBE, int type, int oID, string oName, int workID, ref string errString)
        {
            // The same pattern is used for phone calls: activity fields first, then phoneBE, then
            // the worker id and the output flag.
            int flag = 0; //判断是否出错,值为0则没有错误
            QueryParameterCollection param = new QueryParameterCollection();
            param.Add("p_queue_id", queueID, DbType.Int32);
            param.Add("p_is_billed", 1, DbType.Int32);
            param.Add("p_subject", activityBE.Subject, DbType.String);
            param.Add("p_description", activityBE.Description, DbType.String);
            param.Add("p_service_id", activityBE.Service_id, DbType.Int32);
            param.Add("p_scheduled_start", activityBE.Scheduled_start, DbType.DateTime);
            param.Add("p_scheduled_end", activityBE.Scheduled_end, DbType.DateTime);
            param.Add("p_actual_duration_minutes", activityBE.Actual_duration_minutes, DbType.Int32);
            param.Add("p_priority_code", activityBE.Priority_code, DbType.Int32);
            param.Add("p_regarding_objectid", activityBE.Regarding_objectid, DbType.Int32);
            param.Add("p_regarding_object_type_code", activityBE.Regarding_object_type_code, DbType.Int32);
            param.Add("p_regarding_object_id_name", activityBE.Regarding_object_id_name, DbType.String);
            param.Add("p_state_code", 0, DbType.Int32);
            param.Add("p_status_code", 0, DbType.Int32);
            // Only the phone number and the three classification fields come from phoneBE.
            // Everything before them is the shared activity part.
            param.Add("p_phone_number", phoneBE.Phone_number, DbType.String);
            param.Add("p_direction_code", 0, DbType.Int32);
            param.Add("p_category", phoneBE.Category, DbType.String);
            param.Add("p_subcategory", phoneBE.Subcategory, DbType.String);
            param.Add("p_subscription", phoneBE.Subscription, DbType.String);
            param.Add("p_worker_id", workID, DbType.Int32);
            param.Add("p_flag", flag, DbType.Int32);
            param["p_flag"].Direction = ParameterDirection.Output;

            oda.Open();
            // This method calls ins_llrinsert_phone_call rather than a procedure in the w_service
            // package used by the other queue methods. Its parameter list must stay in step with
            // that procedure.
            oda.ExecuteNonQuery(CommandType.StoredProcedure, "ins_llrinsert_phone_call", param);
            flag = Convert.ToInt32(param["p_flag"].Value);
            oda.Close();

            // A nonzero flag fills errString. A flag of 0 leaves it as the caller passed it.
            if (flag != 0) //出现错误
            {
                errBF.GetErrStrByCode(flag.ToString(), ref errString, workID);
                return;
            }
        }

        #endregion


        #region \短信队列/

        /// <summary>
        /// 新增短信(队列特价版)
        /// </summary>
        /// <param name="queueID">队列ID<参考CheckUpConst.cs＞</param>
        /// <param name="activityBE">服务选项卡列表活动记录＜参考CheckUpBE＞</param>
        /// <param name="smsBE">短信选项卡＜参考CheckUpBE＞</param>
        /// <param name="type">2：个人 1：客户</param>
        /// <param name="oID">客户或个人Id</param>
        /// <param name="oName">客户或个人名称</param>
        /// <param name="workID">当前登录ID</param>
        /// <param name="errString">错误信息(本参数放在最后)</param>
        public void InsertShortMessage(int queueID, W_activity_pointer_lstBE activityBE, W_short_message_lstBE smsBE, int type, int oID, string oName, int workID, ref string errString)
        {
            // The parameter names and order match InsertPhoneCall exactly, with smsBE in place of
            // phoneBE.
            int flag = 0; //判断是否出错,值为0则没有错误
            QueryParameterCollection param = new QueryParameterCollection();
            param.Add("p_queue_id", queueID, DbType.Int32);
            param.Add("p_is_billed", 1, DbType.Int32);
            param.Add("p_subject", activityBE.Subject, DbType.String);
            param.Add("p_description", activityBE.Description, DbType.String);
            param.Add("p_service_id", activityBE.Service_id, DbType.Int32);
            param.Add("p_scheduled_start", activityBE.Scheduled_start, DbType.DateTime);
            param.Add("p_scheduled_end", activityBE.Scheduled_end, DbType.DateTime);
            param.Add("p_actual_duration_minutes", activityBE.Actual_duration_minutes, DbType.Int32);
            param.Add("p_priority_code", activityBE.Priority_code, DbType.Int32);
            param.Add("p_regarding_objectid", activityBE.Regarding_objectid, DbType.Int32);
            param.Add("p_regarding_object_type_code", activityBE.Regarding_object_type_code, DbType.Int32);
            param.Add("p_regarding_object_id_name", activityBE.Regarding_object_id_name, DbType.String);
            param.Add("p_state_code", 0, DbType.Int32);
            param.Add("p_status_code", 0, DbType.Int32);
            // The target number of the short message is sent under the same name, p_phone_number,
            // as in InsertPhoneCall.
            param.Add("p_phone_number", smsBE.Phone_number, DbType.String);
            param.Add("p_direction_code", 0, DbType.Int32);
            param.Add("p_category", smsBE.Category, DbType.String);
            param.Add("p_subcategory", smsBE.Subcategory, DbType.String);
            param.Add("p_subscription", smsBE.Subscription, DbType.String);
            param.Add("p_worker_id", workID, DbType.Int32);
            param.Add("p_flag", flag, DbType.Int32);
            param["p_flag"].Direction = ParameterDirection.Output;
            // Only this queue method sets a Size on the integer flag. The result is still read
            // with Convert.ToInt32, as in the others.
            param["p_flag"].Size = 100;

            oda.Open();

            // The short message goes into w_service.insert_Short_Message with the shared activity
            // fields and the smsBE fields.
            oda.ExecuteNonQuery(CommandType.StoredProcedure, "w_service.insert_Short_Message", param);

            flag = Convert.ToInt32(param["p_flag"].Value);
            oda.Close();

            // Any nonzero result is looked up through errBF and written into errString for workID.
            if (flag != 0) //出现错误
            {
                errBF.GetErrStrByCode(flag.ToString(), ref errString, workID);
                return;
            }

        }

        #endregion

        #region \信件队列/

        /// <summary>
        /// 新增信件(队列特价版)
        /// </summary>
        /// <param name="queueID">队列ID<参考CheckUpConst.cs＞</param>
        /// <param name="activityBE">服务选项卡列表活动记录＜参考CheckUpBE＞</param>
        /// <param name="letterBE">信件选项卡＜参考CheckUpBE＞</param>
        /// <param name="type">2：个人 1：客户</param>
        /// <param name="oID">客户或个人Id</param>
        /// <param name="oName">客户或个人名称</param>
        /// <param name="workID">当前登录ID</param>
        /// <param name="errString">错误信息(本参数放在最后)</param>
        public void InsertLetter(int queueID, W_activity_pointer_lstBE activityBE, W_letter_lstBE letterBE, int type, int oID, string oName, int workID, ref string errString)
        {
            // This follows the same sequence as the other queue methods, ending with the letter
            // procedure in the w_service package.
            int flag = 0; //判断是否出错,值为0则没有错误
            QueryParameterCollection param = new QueryParameterCollection();
            param.Add("p_queue_id", queueID, DbType.Int32);
            param.Add("p_is_billed", 1, DbType.Int32);
            param.Add("p_subject", activityBE.Subject, DbType.String);
            param.Add("p_description", activityBE.Description, DbType.String);
            param.Add("p_service_id", activityBE.Service_id, DbType.Int32);
            param.Add("p_scheduled_start", activityBE.Scheduled_start, DbType.DateTime);
            param.Add("p_scheduled_end", activityBE.Scheduled_end, DbType.DateTime);
            param.Add("p_actual_duration_minutes", activityBE.Actual_duration_minutes, DbType.Int32);
            param.Add("p_priority_code", activityBE.Priority_code, DbType.Int32);
            param.Add("p_regarding_objectid", activityBE.Regarding_objectid, DbType.Int32);
            param.Add("p_regarding_object_type_code", activityBE.Regarding_object_type_code, DbType.Int32);
            param.Add("p_regarding_object_id_name", activityBE.Regarding_object_id_name, DbType.String);
            param.Add("p_state_code", 0, DbType.Int32);
            param.Add("p_status_code", 0, DbType.Int32);
            // letterBE.Address is sent as p_letter_address. Besides category, subcategory and
            // subscription, it is the only field taken from letterBE.
            param.Add("p_letter_address", letterBE.Address, DbType.String);
            param.Add("p_direction_code", 0, DbType.Int32);
            param.Add("p_category", letterBE.Category, DbType.String);
            param.Add("p_subcategory", letterBE.Subcategory, DbType.String);
            param.Add("p_subscription", letterBE.Subscription, DbType.String);
            // The worker id is the logged-in workID, the same value the other queue methods send.
            param.Add("p_worker_id", workID, DbType.Int32);
            param.Add("p_flag", flag, DbType.Int32);
            param["p_flag"].Direction = ParameterDirection.Output;

            oda.Open();
            
            // This calls w_service.insert_leter with the shared activity fields and the letter
            // fields, and gets its result back in p_flag.
            oda.ExecuteNonQuery(CommandType.StoredProcedure, "w_service.insert_leter", param);

            flag = Convert.ToInt32(param["p_flag"].Value);
            oda.Close();

            // A nonzero flag fills errString through the shared errBF, then the method returns.
            if (flag != 0) //出现错误
            {
                errBF.GetErrStrByCode(flag.ToString(), ref errString, workID);
                return;
            }

        }

        #endregion
    }
}
