/*
 * Books a visit without a meal by running ins_booking_nothasmeal, then reads back a status flag
 * and a new registration id. A flag of "0" leads to a booking log entry through LogBF noting that
 * no meal was chosen. Any other flag sets errString to a fixed failure message.
 */
using System;
using Websharp.Data;
using CheckUpBE;
using System.Data;
using Common;
namespace CheckUpBF
{
    /// <summary>
    /// ins_booking_nothasmeal的摘要说明。
    /// </summary>
    public class Ins_booking_nothasmealBF
    {
        /// <summary>
        /// Shared by the method below, which opens it around the single procedure call and closes
        /// it before logging.
        /// </summary>
        private OracleDataAccess oda;
        public Ins_booking_nothasmealBF()
        {
            oda = new OracleDataAccess();
        }
        /// <summary>
        /// 体检预约【不是套餐结构的预约 】
        /// </summary>
        /// <param name="wkName">操作员姓名</param>
        /// <param name="p_cid">客户ID</param>
        /// <param name="p_barcode">体检号</param>
        /// <param name="p_trade_type_id">体检类别</param>
        /// <param name="p_memo">备注</param>
        /// <param name="p_card_code">卡号</param>
        /// <param name="p_discount">折扣率</param>
        /// <param name="p_clerk_code">业务员ID</param>
        /// <param name="p_clerk_name">业务员名称</param>
        /// <param name="errString">错误信息</param>
        /// <returns></returns>
        public int Insert(string wkName, int p_cid, string p_barcode, int p_trade_type_id, string p_memo, string p_card_code
            , decimal p_discount, string p_clerk_code, string p_clerk_name, ref string errString, int workID)
        {
            string p_flag = "0";
            string p_new_reg_id = "";

            QueryParameterCollection queryParameters = new QueryParameterCollection();
            queryParameters.Add("p_cid", p_cid, DbType.Int32);
            queryParameters.Add("p_barcode", p_barcode, DbType.String);
            queryParameters.Add("p_trade_type_id", p_trade_type_id, DbType.Int32);
            // There is no separate creator argument. workID is sent as the creator and later
            // logged as the worker, so both records name the same operator.
            queryParameters.Add("p_create_by", workID, DbType.Int32);
            queryParameters.Add("p_memo", p_memo, DbType.String);
            queryParameters.Add("p_card_code", p_card_code, DbType.String);
            queryParameters.Add("p_discount", p_discount, DbType.Decimal);
            // Unlike the meal bookings, the clerk code is sent as given, without Trim, so a null
            // code does not throw here.
            queryParameters.Add("p_clerk_code", p_clerk_code, DbType.String);
            queryParameters.Add("p_clerk_name", p_clerk_name, DbType.String);
            queryParameters.Add("p_flag", p_flag, DbType.String);
            queryParameters.Add("p_new_reg_id", p_flag, DbType.Int32);          
            queryParameters["p_new_reg_id"].Direction = System.Data.ParameterDirection.Output;
            queryParameters["p_flag"].Direction = System.Data.ParameterDirection.Output;
            // The flag is a string output and needs a buffer, which is capped at 100 characters.
            // The Int32 id output needs none.
            queryParameters["p_flag"].Size = 100;
            oda.Open();
            int i = oda.ExecuteNonQuery(CommandType.StoredProcedure, "ins_booking_nothasmeal", queryParameters);
            p_flag = queryParameters["p_flag"].Value.ToString();
            p_new_reg_id = queryParameters["p_new_reg_id"].Value.ToString();
            oda.Close();
            
            // Only the exact text "0" is success. Any other flag is replaced by the fixed message,
            // but a returned id is still passed back to the caller.
            if (p_flag != "0")
            {
                errString = "预约保存失败，请重新保存！";
            }
            else
            {
                Jb_logBE logBelogT = new Jb_logBE();
                logBelogT.Log_type_id = Convert.ToInt32(LogTypeS.BookingOrReg);
                logBelogT.Operate_type_id = 1;//0删除1新增
                logBelogT.Wks_id = 3;
                logBelogT.Worker_id = workID;
                logBelogT.Worker_ip = Tools.getIPAddress();
                logBelogT.Worker_name = wkName;
                // The log text carries only the barcode and a no-meal note. Barcode 1001 gives
                // "预约，体检号：1001，没选择套餐".
                logBelogT.Content_before_operate = "预约，体检号：" + p_barcode + "，没选择套餐";
                logBelogT.Content_after_operate = "";
                LogBF logLog = new LogBF();
                // errString goes to the log insert by ref, so a message set there reaches the
                // caller after a successful booking.
                logLog.Insert(logBelogT, ref errString);
            }
            // Returns 0 if the procedure returns no registration id, for example on
            // failure.
            return string.IsNullOrEmpty(p_new_reg_id) ? 0 : Convert.ToInt32(p_new_reg_id);
        }
    }//class_end
}
