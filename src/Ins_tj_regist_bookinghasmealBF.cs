/*
 * Registers a client who already has a booking. It runs ins_tj_regist_bookinghasmeal with the
 * existing registration id and the price figures, then checks the output flag. Success writes a
 * log entry through LogBF. Failure only sets errString, because the method returns nothing.
 */
using System;
using Websharp.Data;
using CheckUpBE;
using System.Data;
using Common;
namespace CheckUpBF
{
    /// <summary>
    /// ins_tj_regist_bookinghasmeal的摘要说明。
    /// </summary>
    public class Ins_tj_regist_bookinghasmealBF
    {
        /// <summary>
        /// Opened and closed around the one procedure call, so no connection stays open between
        /// calls on the same instance.
        /// </summary>
        private OracleDataAccess oda;
        public Ins_tj_regist_bookinghasmealBF()
        {
            oda = new OracleDataAccess();
        }
        /// <summary>
        /// 登记已预约的客户【ins_tj_regist_bookinghasmeal】
        /// </summary>
        /// <param name="p_meal_name">套餐名称</param>
        /// <param name="p_com_dis_string">组合折扣</param>
        /// <param name="com_name_string">组合名称</param>
        /// <param name="wkName">操作员姓名</param>
        /// <param name="p_barcode">体检号</param>
        /// <param name="p_BOOK_MEAL_PRICE">套餐原价</param>
        /// <param name="p_BOOK_DISCONT_PRICE">套餐折后价</param>
        /// <param name="p_BOOK_MEAL_DISCOUNT">套餐折扣</param>
        /// <param name="p_reg_id">登记号</param>
        /// <param name="p_create_by">操作员</param>
        /// <param name="p_card_code">体检卡号</param>
        /// <param name="p_discount">折扣</param>
        /// <param name="p_should_pay">应缴费用</param>
        /// <param name="errString">错误信息</param>
        /// <param name="workID">操作员ID</param>
        /// <remarks>已预约登记存储过程版本1</remarks>
        public void Insert(string p_meal_name, string p_com_dis_string, string com_name_string, string wkName, string p_barcode
            , decimal p_BOOK_MEAL_PRICE, decimal p_BOOK_DISCONT_PRICE, decimal p_BOOK_MEAL_DISCOUNT, int p_reg_id, int p_create_by, string p_card_code, decimal p_discount
            , decimal p_should_pay, ref string errString, int workID)
        {
            string p_flag = "0";

            // Only pricing, card, creator and the existing registration id are sent. The meal
            // name, combination names, discounts and barcode go only into the log text.
            QueryParameterCollection queryParameters = new QueryParameterCollection();
            queryParameters.Add("p_create_by", p_create_by, DbType.Int32);
            queryParameters.Add("p_card_code", p_card_code, DbType.String);
            queryParameters.Add("p_discount", p_discount, DbType.Decimal);
            queryParameters.Add("p_BOOK_MEAL_PRICE", p_BOOK_MEAL_PRICE, DbType.Decimal);
            queryParameters.Add("p_BOOK_DISCONT_PRICE", p_BOOK_DISCONT_PRICE, DbType.Decimal);
            queryParameters.Add("p_BOOK_MEAL_DISCOUNT", p_BOOK_MEAL_DISCOUNT, DbType.Decimal);
            queryParameters.Add("p_should_pay", p_should_pay, DbType.Decimal);
            // p_reg_id names the booking being registered. No new id comes back, so the flag is
            // the only output.
            queryParameters.Add("p_reg_id", p_reg_id, DbType.Int32);
            queryParameters.Add("p_flag", p_flag, DbType.String);
            queryParameters["p_flag"].Direction = System.Data.ParameterDirection.Output;
            queryParameters["p_flag"].Size = 100;
            oda.Open();
            int i = oda.ExecuteNonQuery(CommandType.StoredProcedure, "ins_tj_regist_bookinghasmeal", queryParameters);
            p_flag = queryParameters["p_flag"].Value.ToString();
            oda.Close();

            // Callers learn of a failure only through errString. The method has no return value
            // and does not throw on its own for a non-"0" flag.
            if (p_flag != "0")
            {
                errString = "预约登记失败，请重新尝试保存！";
            }
            else
            {
                Jb_logBE logBelogT = new Jb_logBE();
                logBelogT.Log_type_id = Convert.ToInt32(LogTypeS.BookingOrReg);
                logBelogT.Operate_type_id = 1;//0删除1新增
                logBelogT.Wks_id = 3;
                logBelogT.Worker_id = p_create_by;
                logBelogT.Worker_ip = Tools.getIPAddress();
                logBelogT.Worker_name = wkName;
                // The text is marked as registration of an existing booking, which keeps these
                // entries apart from new-booking entries that share the same log type.
                logBelogT.Content_before_operate = "登记(已预约)，体检号：" + p_barcode + "，套餐组合：" + com_name_string + "，组合折扣：" + p_com_dis_string + "，套餐名称：" + p_meal_name;
                logBelogT.Content_after_operate = "";
                LogBF logLog = new LogBF();
                // errString is passed by ref, so a message set by the log insert reaches the
                // caller after a successful registration.
                logLog.Insert(logBelogT, ref errString);
            }
        }
    }//class_end
}
