/*
 * Reports how many SMS and email sends are pending, lists the pending rows, and finishes an
 * activity. The count methods and the finish method call procedures qualified by w_service. Each
 * returns its answer through an Int32 output parameter p_flag, read after the call and converted
 * to int. The list methods query the views wv_need_send_sms and wv_need_send_email directly. All
 * methods share one OracleDataAccess instance.
 */
using System;

using Websharp.Data;
using CheckUpBE;
using System.Data;


namespace CheckUpBF
{
    public class W_SeeBack
    {
        private OracleDataAccess oda;
        public W_SeeBack()
        {
            oda = new OracleDataAccess();

        }
        /************************************************
        * 描述： 获取需要发短信的人数
        * 参数：pWorkerID
        *               pWorkerID 营销活动执行人ID
        ************************************************/
        public int getNeedSendSmsCount(int pWorkerID)
        {
            int flag = 0;
            QueryParameterCollection qpc = new QueryParameterCollection();
            // The worker ID scopes the count. The answer comes back in p_flag, not as
            // ExecuteNonQuery's return value.
            qpc.Add("p_Worker_ID", pWorkerID, DbType.Int32);
            qpc.Add("p_flag", flag, DbType.Int32);
            qpc["p_flag"].Direction = ParameterDirection.Output;
            qpc["p_flag"].Size = 100;
            this.oda.Open();
            int result = this.oda.ExecuteNonQuery(CommandType.StoredProcedure, "w_service.get_need_send_sms_count", qpc);
            // Convert.ToInt32 turns the provider's output object into the int that is returned.
            flag = Convert.ToInt32(qpc["p_flag"].Value);
            this.oda.Close();
            return flag;
        }
        /************************************************
        * 描述： 获取需要发短信的人员详细列表
        ************************************************/
        public System.Data.DataTable getNeedSendSmsList()
        {
            // This method takes no worker ID, so the rows are whatever the view returns, unlike
            // the worker-scoped getNeedSendSmsCount.
            string str = "  select activity_id,Description,phone_number from wv_need_send_sms  ";
            DataSet ds = new DataSet();
            ds = oda.ExecuteDataset(CommandType.Text, str);
            return ds.Tables[0];
        }

        /************************************************
        * 描述： 获取需要发email的人数
        * 参数：pWorkerID
        *               pWorkerID 营销活动执行人ID
        ************************************************/
        public int getNeedSendEmailCount(int pWorkerID)
        {
            int flag = 0;
            QueryParameterCollection qpc = new QueryParameterCollection();
            qpc.Add("p_Worker_ID", pWorkerID, DbType.Int32);
            qpc.Add("p_flag", flag, DbType.Int32);
            qpc["p_flag"].Direction = ParameterDirection.Output;
            qpc["p_flag"].Size = 100;
            this.oda.Open();
            int result = this.oda.ExecuteNonQuery(CommandType.StoredProcedure, "w_service.get_need_send_email_count", qpc);
            flag = Convert.ToInt32(qpc["p_flag"].Value);
            this.oda.Close();
            return flag;
        }
        /************************************************
        * 描述： 获取需要发email的人员详细列表
        ************************************************/
        public System.Data.DataTable getNeedSendEmailList()
        {
            // The returned table has exactly these twelve columns, from activity_id through
            // notifications. The tab before "from" is only whitespace in the SQL.
            string str = " select activity_id, subject, description, sender, to_recipients, delivery_receipt_requested, read_receipt_requested, delivery_attempts, mime_type, compressed, tracking_token, notifications\tfrom wv_need_send_email ";
            DataSet ds = new DataSet();
            ds = oda.ExecuteDataset(CommandType.Text, str);
            return ds.Tables[0];
        }

        /************************************************
        * 描述： 结束营销活动
        * 参数：pActivityID
        *               pActivityID 营销活动ID
        *               pWorkerID 营销活动执行人ID
        ************************************************/
        public int finishActivityByActivityID(int pActivityID, int pWorkerID)
        {
            int flag = 0;
            QueryParameterCollection qpc = new QueryParameterCollection();
            qpc.Add("p_activity_id", pActivityID, DbType.Int32);
            qpc.Add("p_Worker_ID", pWorkerID, DbType.Int32);
            qpc.Add("p_flag", flag, DbType.Int32);
            qpc["p_flag"].Direction = ParameterDirection.Output;
            qpc["p_flag"].Size = 100;
            this.oda.Open();
            int result = this.oda.ExecuteNonQuery(CommandType.StoredProcedure, "w_service.finish_activity", qpc);
            // The integer status set by w_service.finish_activity is returned unchanged. No error
            // lookup happens here, so the caller has to interpret the value.
            flag = Convert.ToInt32(qpc["p_flag"].Value);
            this.oda.Close();
            return flag;
        }

    }
}
