/*
 * Books a health-check visit by running one of three Oracle stored procedures, one per Insert
 * overload, through a shared OracleDataAccess. Each overload builds a named parameter collection
 * from its arguments, runs the procedure, then reads back two output parameters: a status flag and
 * a new registration id. A flag of "0" counts as success and is followed by a booking log entry
 * written through LogBF. Any other flag sets errString to a fixed failure message and writes no
 * log. The overloads differ in the procedure name and in their extra inputs: first a meal id, then
 * also a pay-price string and a price type.
 */
using System;
using Websharp.Data;
using CheckUpBE;
using System.Data;
using Common;
namespace CheckUpBF
{
    /// <summary>
    /// 普通预约，存储过程：ins_Booking_AddMeal
    /// </summary>
    public class Ins_booking_addmealBF
    {
        /// <summary>
        /// Created once per instance and shared by all three overloads. Each call opens it just
        /// before the procedure runs and closes it right after the outputs are read.
        /// </summary>
        private OracleDataAccess oda;
        public Ins_booking_addmealBF()
        {
            oda = new OracleDataAccess();
        }

        /// <summary>
        /// 体检预约【部分被项目设为折扣 已用】
        /// </summary>
        /// <param name="com_name_string">组合名称</param>
        /// <param name="wkName">操作员姓名</param>
        /// <param name="p_com_dis_string">组合折扣</param>
        /// <param name="p_BOOK_MEAL_PRICE">套餐原价</param>
        /// <param name="p_BOOK_DISCONT_PRICE">套餐折后价格</param>
        /// <param name="p_BOOK_MEAL_DISCOUNT">套餐折扣</param>
        /// <param name="p_cid">客户ID</param>
        /// <param name="p_barcode">体检号</param>
        /// <param name="p_trade_type_id">体检类别</param>
        /// <param name="p_create_by">操作员</param>
        /// <param name="p_memo">备注</param>
        /// <param name="p_card_code">卡号</param>
        /// <param name="p_discount">折扣率</param>
        /// <param name="p_com_id_string">组合ID</param>
        /// <param name="p_count">预约人数</param>
        /// <param name="p_meal_name">套餐名称</param>
        /// <param name="p_clerk_code">业务员ID</param>
        /// <param name="p_clerk_name">业务员名称</param>
        /// <param name="errString">错误信息</param>
        /// <returns></returns>
        public int Insert(string com_name_string,string wkName, string p_com_dis_string, decimal p_BOOK_MEAL_PRICE, decimal p_BOOK_DISCONT_PRICE
            , decimal p_BOOK_MEAL_DISCOUNT, int p_cid, string p_barcode, int p_trade_type_id, int p_create_by, string p_memo, string p_card_code
            , decimal p_discount, string p_com_id_string, int p_count, string p_meal_name, string p_clerk_code, string p_clerk_name, ref string errString, int workID)
        {
            // Starts as "0" and is sent as the starting value of the output flag. After the call
            // it is overwritten with what the procedure wrote, so the success test below sees only
            // the procedure's value.
            string p_flag = "0";
            string p_new_reg_id = "";

            QueryParameterCollection queryParameters = new QueryParameterCollection();
            queryParameters.Add("p_cid", p_cid, DbType.Int32);
            queryParameters.Add("p_barcode", p_barcode, DbType.String);
            queryParameters.Add("p_trade_type_id", p_trade_type_id, DbType.Int32);
            queryParameters.Add("p_create_by", p_create_by, DbType.Int32);
            queryParameters.Add("p_memo", p_memo, DbType.String);
            queryParameters.Add("p_card_code", p_card_code, DbType.String);
            queryParameters.Add("p_discount", p_discount, DbType.Decimal);
            queryParameters.Add("p_com_id_string", p_com_id_string, DbType.String);
            queryParameters.Add("p_com_dis_string", p_com_dis_string, DbType.String);
            queryParameters.Add("p_count", p_count, DbType.Int32);
            queryParameters.Add("p_meal_name", p_meal_name, DbType.String);
            queryParameters.Add("p_BOOK_MEAL_PRICE", p_BOOK_MEAL_PRICE, DbType.Decimal);
            queryParameters.Add("p_BOOK_DISCONT_PRICE", p_BOOK_DISCONT_PRICE, DbType.Decimal);
            queryParameters.Add("p_BOOK_MEAL_DISCOUNT", p_BOOK_MEAL_DISCOUNT, DbType.Decimal);
            // Trim strips surrounding spaces from the clerk code before it reaches the procedure.
            // A null p_clerk_code throws NullReferenceException here, before any database work is
            // done.
            queryParameters.Add("p_clerk_code", p_clerk_code.Trim(), DbType.String);
            queryParameters.Add("p_clerk_name", p_clerk_name, DbType.String);
            queryParameters.Add("p_flag", p_flag, DbType.String);
            queryParameters.Add("p_new_reg_id", p_flag, DbType.Int32);          
            // Both the flag and the new id are marked Output before execution, so that their
            // values after the call come from the procedure and not from what was sent in.
            queryParameters["p_flag"].Direction = System.Data.ParameterDirection.Output;
            queryParameters["p_new_reg_id"].Direction = System.Data.ParameterDirection.Output;
            // An output string parameter needs a buffer size, and 100 characters is the most flag
            // text the procedure can hand back. The numeric id needs no size.
            queryParameters["p_flag"].Size = 100;
            oda.Open();
            // Success is judged from p_flag alone, not from the row count this call returns.
            int i = oda.ExecuteNonQuery(CommandType.StoredProcedure, "ins_Booking_AddMeal", queryParameters);
            p_flag = queryParameters["p_flag"].Value.ToString();
            // DBNull.ToString() yields an empty string, so an id the procedure leaves null becomes
            // 0 at the return.
            p_new_reg_id = queryParameters["p_new_reg_id"].Value.ToString();
            oda.Close();

            // Only the exact text "0" counts as success. A flag such as "1" or an error text is a
            // failure, the procedure's own flag is replaced by the fixed message, and logging is
            // skipped.
            if (p_flag != "0")
            {
                errString = "预约保存失败，请重新保存！";
            }
            else
            {
                // The log entry is built only after a successful save, so the log records only
                // bookings the procedure accepted.
                Jb_logBE logBelogT = new Jb_logBE();
                logBelogT.Log_type_id = Convert.ToInt32(LogTypeS.BookingOrReg);
                logBelogT.Operate_type_id = 1;//0删除1新增
                logBelogT.Wks_id = 3;
                logBelogT.Worker_id = p_create_by;
                logBelogT.Worker_ip = Tools.getIPAddress();
                logBelogT.Worker_name = wkName;
                // All details of the booking go into the before-operate text. For barcode 1001 it
                // starts "预约，体检号：1001，套餐组合：", followed by the combination names, discounts and
                // meal name. Null parts concatenate as empty text.
                logBelogT.Content_before_operate = "预约，体检号：" + p_barcode + "，套餐组合：" + com_name_string + "，组合折扣：" + p_com_dis_string + "，套餐名称：" + p_meal_name;
                // A new booking has no after state, so the after text is left empty.
                logBelogT.Content_after_operate = "";
                LogBF logLog = new LogBF();
                // errString is passed by ref, so anything the log insert puts there reaches the
                // caller even though the booking itself succeeded.
                logLog.Insert(logBelogT, ref errString);
            }
            // Returns 0 if the procedure returns no registration id, for example on
            // failure.
            return string.IsNullOrEmpty(p_new_reg_id) ? 0 : Convert.ToInt32(p_new_reg_id);
        }
        /// <summary>
        /// 体检预约【存储过程ins_Booking_AddMeal_ID】
        /// </summary>
        /// <param name="com_name_string">组合名称</param>
        /// <param name="wkName">操作员姓名</param>
        /// <param name="p_com_dis_string">组合折扣</param>
        /// <param name="p_BOOK_MEAL_PRICE">套餐原价</param>
        /// <param name="p_BOOK_DISCONT_PRICE">套餐折后价格</param>
        /// <param name="p_BOOK_MEAL_DISCOUNT">套餐折扣</param>
        /// <param name="p_cid">客户ID</param>
        /// <param name="p_barcode">体检号</param>
        /// <param name="p_trade_type_id">体检类别</param>
        /// <param name="p_create_by">操作员</param>
        /// <param name="p_memo">备注</param>
        /// <param name="p_card_code">卡号</param>
        /// <param name="p_discount">折扣率</param>
        /// <param name="p_com_id_string">组合ID</param>
        /// <param name="p_count">预约人数</param>
        /// <param name="p_meal_name">套餐名称</param>
        /// <param name="p_clerk_code">业务员ID</param>
        /// <param name="p_clerk_name">业务员名称</param>
        /// <param name="errString">错误信息</param>
        /// <param name="p_meal_id">套餐ID</param> 
        /// <returns></returns>
        public int Insert(string com_name_string,string wkName, string p_com_dis_string, decimal p_BOOK_MEAL_PRICE, decimal p_BOOK_DISCONT_PRICE
            , decimal p_BOOK_MEAL_DISCOUNT, int p_cid, string p_barcode, int p_trade_type_id, int p_create_by, string p_memo, string p_card_code
            , decimal p_discount, string p_com_id_string, int p_count, string p_meal_name, string p_clerk_code, string p_clerk_name, ref string errString, int workID,int p_meal_id)
        {
            // Follows the same flow as the first overload. The differences are the p_meal_id input
            // and the ins_Booking_AddMeal_ID procedure.
            string p_flag = "0";
            string p_new_reg_id = "";

            QueryParameterCollection queryParameters = new QueryParameterCollection();
            queryParameters.Add("p_cid", p_cid, DbType.Int32);
            queryParameters.Add("p_barcode", p_barcode, DbType.String);
            queryParameters.Add("p_trade_type_id", p_trade_type_id, DbType.Int32);
            queryParameters.Add("p_create_by", p_create_by, DbType.Int32);
            queryParameters.Add("p_memo", p_memo, DbType.String);
            queryParameters.Add("p_card_code", p_card_code, DbType.String);
            queryParameters.Add("p_discount", p_discount, DbType.Decimal);
            queryParameters.Add("p_com_id_string", p_com_id_string, DbType.String);
            queryParameters.Add("p_com_dis_string", p_com_dis_string, DbType.String);
            queryParameters.Add("p_count", p_count, DbType.Int32);
            queryParameters.Add("p_meal_name", p_meal_name, DbType.String);
            queryParameters.Add("p_BOOK_MEAL_PRICE", p_BOOK_MEAL_PRICE, DbType.Decimal);
            queryParameters.Add("p_BOOK_DISCONT_PRICE", p_BOOK_DISCONT_PRICE, DbType.Decimal);
            queryParameters.Add("p_BOOK_MEAL_DISCOUNT", p_BOOK_MEAL_DISCOUNT, DbType.Decimal);
            queryParameters.Add("p_clerk_code", p_clerk_code.Trim(), DbType.String);
            queryParameters.Add("p_clerk_name", p_clerk_name, DbType.String);
            // The meal id is sent as an Int32 next to the meal name, so the procedure gets the
            // meal both by name and by id.
            queryParameters.Add("p_meal_id", p_meal_id, DbType.Int32);
            queryParameters.Add("p_flag", p_flag, DbType.String);
            queryParameters.Add("p_new_reg_id", p_flag, DbType.Int32);
            queryParameters["p_flag"].Direction = System.Data.ParameterDirection.Output;
            queryParameters["p_new_reg_id"].Direction = System.Data.ParameterDirection.Output;
            queryParameters["p_flag"].Size = 100;
            oda.Open();
            int i = oda.ExecuteNonQuery(CommandType.StoredProcedure, "ins_Booking_AddMeal_ID", queryParameters);
            p_flag = queryParameters["p_flag"].Value.ToString();
            p_new_reg_id = queryParameters["p_new_reg_id"].Value.ToString();
            oda.Close();

            // A failed flag does not force the return value to 0. Whatever id the procedure wrote
            // is still returned, so errString is the only failure signal.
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
                logBelogT.Worker_id = p_create_by;
                logBelogT.Worker_ip = Tools.getIPAddress();
                logBelogT.Worker_name = wkName;
                logBelogT.Content_before_operate = "预约，体检号：" + p_barcode + "，套餐组合：" + com_name_string + "，组合折扣：" + p_com_dis_string + "，套餐名称：" + p_meal_name;
                logBelogT.Content_after_operate = "";
                LogBF logLog = new LogBF();
                logLog.Insert(logBelogT, ref errString);
            }
            // An empty id gives 0. Convert.ToInt32 throws FormatException if the id text is not a
            // whole number.
            return string.IsNullOrEmpty(p_new_reg_id) ? 0 : Convert.ToInt32(p_new_reg_id);
        }
        /// <summary>
        /// 体检预约【存储过程ins_Booking_AddMeal_ID_200603】
        /// </summary>
        /// <param name="com_name_string">组合名称</param>
        /// <param name="wkName">操作员姓名</param>
        /// <param name="p_com_dis_string">组合折扣</param>
        /// <param name="p_BOOK_MEAL_PRICE">套餐原价</param>
        /// <param name="p_BOOK_DISCONT_PRICE">套餐折后价格</param>
        /// <param name="p_BOOK_MEAL_DISCOUNT">套餐折扣</param>
        /// <param name="p_cid">客户ID</param>
        /// <param name="p_barcode">体检号</param>
        /// <param name="p_trade_type_id">体检类别</param>
        /// <param name="p_create_by">操作员</param>
        /// <param name="p_memo">备注</param>
        /// <param name="p_card_code">卡号</param>
        /// <param name="p_discount">折扣率</param>
        /// <param name="p_com_id_string">组合ID</param>
        /// <param name="p_count">预约人数</param>
        /// <param name="p_meal_name">套餐名称</param>
        /// <param name="p_clerk_code">业务员ID</param>
        /// <param name="p_clerk_name">业务员名称</param>
        /// <param name="errString">错误信息</param>
        /// <param name="p_meal_id">套餐ID</param> 
        /// <param name="selPrice_Type">价格分类0原价1折后价3收费价</param>
        /// <returns></returns>
        /// <remarks>体检预约【存储过程ins_Booking_AddMeal_ID_200603】</remarks>
        public int Insert(string com_name_string, string wkName, string p_com_dis_string, string p_com_payPrice_string, decimal p_BOOK_MEAL_PRICE, decimal p_BOOK_DISCONT_PRICE
            , decimal p_BOOK_MEAL_DISCOUNT, int p_cid, string p_barcode, int p_trade_type_id, int p_create_by, string p_memo, string p_card_code
            , decimal p_discount, string p_com_id_string, int p_count, string p_meal_name, string p_clerk_code, string p_clerk_name, ref string errString, int workID, int p_meal_id, int selPrice_Type)
        {
            // Follows the same flow again, against ins_Booking_AddMeal_ID_200603, with a
            // per-combination pay-price string and a price type added to the inputs.
            string p_flag = "0";
            string p_new_reg_id = "";

            QueryParameterCollection queryParameters = new QueryParameterCollection();
            queryParameters.Add("p_cid", p_cid, DbType.Int32);
            queryParameters.Add("p_barcode", p_barcode, DbType.String);
            queryParameters.Add("p_trade_type_id", p_trade_type_id, DbType.Int32);
            queryParameters.Add("p_create_by", p_create_by, DbType.Int32);
            queryParameters.Add("p_memo", p_memo, DbType.String);
            queryParameters.Add("p_card_code", p_card_code, DbType.String);
            queryParameters.Add("p_discount", p_discount, DbType.Decimal);
            queryParameters.Add("p_com_id_string", p_com_id_string, DbType.String);
            queryParameters.Add("p_com_dis_string", p_com_dis_string, DbType.String);
            // The pay-price string travels next to the combination id and discount strings. Like
            // them, it goes as one string that this method does not parse.
            queryParameters.Add("p_com_payPrice_string", p_com_payPrice_string, DbType.String);
            
            queryParameters.Add("p_count", p_count, DbType.Int32);
            queryParameters.Add("p_meal_name", p_meal_name, DbType.String);
            queryParameters.Add("p_BOOK_MEAL_PRICE", p_BOOK_MEAL_PRICE, DbType.Decimal);
            queryParameters.Add("p_BOOK_DISCONT_PRICE", p_BOOK_DISCONT_PRICE, DbType.Decimal);
            queryParameters.Add("p_BOOK_MEAL_DISCOUNT", p_BOOK_MEAL_DISCOUNT, DbType.Decimal);
            queryParameters.Add("p_clerk_code", p_clerk_code.Trim(), DbType.String);
            queryParameters.Add("p_clerk_name", p_clerk_name, DbType.String);
            queryParameters.Add("p_meal_id", p_meal_id, DbType.Int32);
            queryParameters.Add("p_flag", p_flag, DbType.String);
            queryParameters.Add("p_new_reg_id", p_flag, DbType.Int32);
            queryParameters["p_flag"].Direction = System.Data.ParameterDirection.Output;
            queryParameters["p_new_reg_id"].Direction = System.Data.ParameterDirection.Output;
            queryParameters["p_flag"].Size = 100;
            // The price type is an ordinary input added after the output settings. selPrice_Type
            // is sent unchanged, with no range check here, so any integer reaches the procedure as
            // given.
            queryParameters.Add("p_priceType", selPrice_Type, DbType.Int32);
            oda.Open();
            int i = oda.ExecuteNonQuery(CommandType.StoredProcedure, "ins_Booking_AddMeal_ID_200603", queryParameters);
            p_flag = queryParameters["p_flag"].Value.ToString();
            p_new_reg_id = queryParameters["p_new_reg_id"].Value.ToString();
            oda.Close();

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
                logBelogT.Worker_id = p_create_by;
                logBelogT.Worker_ip = Tools.getIPAddress();
                logBelogT.Worker_name = wkName;
                // The log text matches the other overloads and leaves out the pay prices and the
                // price type.
                logBelogT.Content_before_operate = "预约，体检号：" + p_barcode + "，套餐组合：" + com_name_string + "，组合折扣：" + p_com_dis_string + "，套餐名称：" + p_meal_name;
                logBelogT.Content_after_operate = "";
                LogBF logLog = new LogBF();
                logLog.Insert(logBelogT, ref errString);
            }
            return string.IsNullOrEmpty(p_new_reg_id) ? 0 : Convert.ToInt32(p_new_reg_id);
        }
    }//class_end
}
