/*
 * Applies a booking change that adds and removes combination items on a registration by calling an
 * Oracle stored procedure, then may write an operation log. Both Insert overloads follow the same
 * path: build named parameters, open the shared connection, run the procedure, read back the
 * p_flag output, close, and report failure through errString. They differ only in which procedure
 * they call and in the second one passing an extra pay-price string. A log entry is written only
 * after the procedure reports success and only when the caller asks for it.
 */
using System;
using System.Data;
using CheckUpBE;
using CheckUpInterFace;
using Websharp.Data;
using Common;

namespace CheckUpBF
{ 
public class Booking_addandremoveitemBF
{
    /// <summary>
    /// Shared by both overloads; each call opens it just before its one procedure execution and
    /// closes it right after reading the status.
    /// </summary>
    private OracleDataAccess oda;

    public Booking_addandremoveitemBF()
	{
        oda = new OracleDataAccess();
    }

    /// <summary>
    /// Sends the add and remove lists with their counts, the per-item discounts and the meal prices
    /// to booking_addandremoveitem. The name strings, barcode and worker name are used only to
    /// build the log text.
    /// </summary>
    public void Insert(bool caninsertlog, string removeComNamestr, string addcomNamestr, string barcode, string wkName, string p_com_discountstr, decimal p_BOOK_MEAL_PRICE, decimal p_BOOK_DISCONT_PRICE, decimal p_BOOK_MEAL_DISCOUNT, int p_reg_id, int p_create_by, string p_addcomstr, int p_addnum, string p_removestr, int p_removenum, string p_meal_name, ref string errString, int workID)
    {
        // The status comes back as text, and any value other than "0" counts as failure.
        string flag = "0";

        QueryParameterCollection param = new QueryParameterCollection();
        param.Add("p_reg_id", p_reg_id, DbType.Int32);
        param.Add("p_create_by", p_create_by, DbType.Int32);
        param.Add("p_addcomstr", p_addcomstr, DbType.String);
        param.Add("p_addnum", p_addnum, DbType.Int32);
        param.Add("p_com_discountstr", p_com_discountstr, DbType.String);
        param.Add("p_removestr", p_removestr, DbType.String);
        param.Add("p_removenum", p_removenum, DbType.Int32);
        param.Add("p_meal_name", p_meal_name, DbType.String);
        param.Add("p_BOOK_MEAL_PRICE", p_BOOK_MEAL_PRICE, DbType.Decimal);
        param.Add("p_BOOK_DISCONT_PRICE", p_BOOK_DISCONT_PRICE, DbType.Decimal);
        param.Add("p_BOOK_MEAL_DISCOUNT", p_BOOK_MEAL_DISCOUNT, DbType.Decimal);
        param.Add("p_flag", flag, DbType.String);

        // Marked as output so the procedure can write its status into it; Size gives the returned
        // string room for up to 100 characters.
        param["p_flag"].Direction = ParameterDirection.Output;
        param["p_flag"].Size = 100;

        oda.Open();
        int res = oda.ExecuteNonQuery(CommandType.StoredProcedure, "booking_addandremoveitem", param);
        flag = param["p_flag"].Value.ToString();
        oda.Close();

        // On failure errString is overwritten with a fixed retry message, and the method returns
        // before any log is written.
        if (flag != "0")//修改不成功
        {
            errString = "预约加减项目失败，请重新试！";
            return;
        }
        if (caninsertlog)//是否要记录日志，前台：预约登记不记录，后台预约登记要记录
        {
            Jb_logBE log = new Jb_logBE();
            log.Log_type_id = Convert.ToInt32(LogTypeS.BookingOrReg);
            log.Operate_type_id = 1;
            log.Wks_id = 3;
            log.Worker_id = p_create_by;
            log.Worker_ip = Tools.getIPAddress();
            log.Worker_name = wkName;
            // The before-content records the barcode, added and removed names, discounts and meal
            // name, and the after-content stays empty. errString goes to the log insert by
            // reference, so that call can also set it.
            log.Content_before_operate = "预约加减项目，体检号：" + barcode+"，添加组合：" + addcomNamestr + "，组合折扣：" + p_com_discountstr + "， 删除组合：" + removeComNamestr + "，套餐名称：" + p_meal_name;
            log.Content_after_operate = "";
            new LogBF().Insert(log, ref errString);
        }
    }

    /// <summary>
    /// Follows the same flow as the other overload, but calls booking_addandremoveitem_sc and also
    /// binds p_com_payMPircestr as p_com_payMPriceStr. That pay-price string is not written into
    /// the log text.
    /// </summary>
    public void Insert(bool caninsertlog, string removeComNamestr, string addcomNamestr, string barcode, string wkName, string p_com_discountstr, string p_com_payMPircestr,decimal p_BOOK_MEAL_PRICE, decimal p_BOOK_DISCONT_PRICE, decimal p_BOOK_MEAL_DISCOUNT, int p_reg_id, int p_create_by, string p_addcomstr, int p_addnum, string p_removestr, int p_removenum, string p_meal_name, ref string errString, int workID)
    {
        string flag = "0";

        QueryParameterCollection param = new QueryParameterCollection();
        param.Add("p_reg_id", p_reg_id, DbType.Int32);
        param.Add("p_create_by", p_create_by, DbType.Int32);
        param.Add("p_addcomstr", p_addcomstr, DbType.String);
        param.Add("p_addnum", p_addnum, DbType.Int32);
        param.Add("p_com_discountstr", p_com_discountstr, DbType.String);
        param.Add("p_com_payMPriceStr", p_com_payMPircestr, DbType.String);
        param.Add("p_removestr", p_removestr, DbType.String);
        param.Add("p_removenum", p_removenum, DbType.Int32);
        param.Add("p_meal_name", p_meal_name, DbType.String);
        param.Add("p_BOOK_MEAL_PRICE", p_BOOK_MEAL_PRICE, DbType.Decimal);
        param.Add("p_BOOK_DISCONT_PRICE", p_BOOK_DISCONT_PRICE, DbType.Decimal);
        param.Add("p_BOOK_MEAL_DISCOUNT", p_BOOK_MEAL_DISCOUNT, DbType.Decimal);

        param.Add("p_flag", flag, DbType.String);

        param["p_flag"].Direction = ParameterDirection.Output;
        param["p_flag"].Size = 100;

        oda.Open();
        int res = oda.ExecuteNonQuery(CommandType.StoredProcedure, "booking_addandremoveitem_sc", param);
        flag = param["p_flag"].Value.ToString();
        oda.Close();

        // Uses the same check as the other overload: anything but "0" sets the retry message and
        // skips logging.
        if (flag != "0")//修改不成功
        {
            errString = "预约加减项目失败，请重新试！";
            return;
        }
        if (caninsertlog)//是否要记录日志，前台：预约登记不记录，后台预约登记要记录
        {
            Jb_logBE log = new Jb_logBE();
            log.Log_type_id = Convert.ToInt32(LogTypeS.BookingOrReg);
            log.Operate_type_id = 1;
            log.Wks_id = 3;
            log.Worker_id = p_create_by;
            log.Worker_ip = Tools.getIPAddress();
            log.Worker_name = wkName;
            // The log text matches the other overload exactly, so log entries do not show which of
            // the two procedures ran.
            log.Content_before_operate = "预约加减项目，体检号：" + barcode + "，添加组合：" + addcomNamestr + "，组合折扣：" + p_com_discountstr + "， 删除组合：" + removeComNamestr + "，套餐名称：" + p_meal_name;
            log.Content_after_operate = "";
            new LogBF().Insert(log, ref errString);
        }
    }
}
}
