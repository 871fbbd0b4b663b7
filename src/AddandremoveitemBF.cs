/*
 * Registers the adding and removing of combination items for a checkup registration. It passes
 * prices, discounts and item strings to an Oracle stored procedure, then writes an operation log
 * when the procedure reports success. The three Insert overloads share one shape: build a
 * parameter collection, call a procedure on the shared OracleDataAccess, read back an output flag,
 * and branch on it. They differ only in the procedure called and in extra parameters: initial add
 * and remove prices, a pay type and a group name, plus a per-combination pay price string in the
 * last. A flag other than "0" yields a fixed failure message in errString and no log.
 */
using System;
using System.Data;

using CheckUpBE;
using Websharp.Data;
using Common;

namespace CheckUpBF
{
    public class AddandremoveitemBF
    {
        /// <summary>
        /// Connection wrapper created once per instance and reused by every overload. Each Insert
        /// opens it just before its procedure call and closes it right after reading the output
        /// flag.
        /// </summary>
        OracleDataAccess oda;
        public AddandremoveitemBF()
        {
            oda = new OracleDataAccess();
        }

        /// <summary>
        /// 加减组合
        /// </summary>
        /// <param name="removeComNamestr">移除组合字符串</param>
        /// <param name="addcomNamestr">加入组合字符串</param>
        /// <param name="barcode">条形码</param>
        /// <param name="wkName">登记修改人名字</param>
        /// <param name="p_com_discountstr">组合折扣</param>
        /// <param name="p_BOOK_MEAL_PRICE">原来套餐总价</param>
        /// <param name="p_BOOK_DISCONT_PRICE">原来组合优惠总价</param>
        /// <param name="p_BOOK_MEAL_DISCOUNT">原来套餐优惠</param>
        /// <param name="p_cid">客户基础信息id</param>
        /// <param name="p_reg_id">团体登记表id</param>
        /// <param name="p_create_by">修改人id</param>
        /// <param name="p_should_pay">加组合需付的总金额</param>
        /// <param name="p_Remove_Should_pay">去除组合需付的总金额</param>
        /// <param name="p_addcomstr">加组合id加金额字符串</param>
        /// <param name="p_addnum">加组合的数量</param>
        /// <param name="p_removestr">去组合id加金额的字符串</param>
        /// <param name="p_removenum">去组合的数量</param>
        /// <param name="p_meal_name">套餐名字</param>
        /// <param name="p_pay_kind_id">支付方式</param>
        /// <param name="workID">操作人员</param>
        /// <param name="p_BOOK_COM_DISCOUNT">原先总组合优惠</param>
         public void Insert(string removeComNamestr, string addcomNamestr, string barcode, string wkName,
             string p_com_discountstr, decimal p_BOOK_MEAL_PRICE, decimal p_BOOK_DISCONT_PRICE, decimal p_BOOK_MEAL_DISCOUNT,
                        int p_cid, int p_reg_id, int p_create_by, decimal p_should_pay, decimal p_Remove_Should_pay, string p_addcomstr,
                         int p_addnum, string p_removestr, int p_removenum, string p_meal_name, int p_pay_kind_id, ref string errString, int workID, decimal p_BOOK_COM_DISCOUNT)
        {
            // Seeds the output parameter. The procedure writes its status here, and the check
            // below reads "0" as success and anything else as failure.
            string p_flag = "0";//错误信息
            QueryParameterCollection paramers = new QueryParameterCollection();
            // Values flow through unchanged. No validation or arithmetic is done here on prices,
            // counts or the id-and-amount strings, so their format is whatever the procedure
            // expects.
            paramers.Add("p_cid", p_cid, DbType.Int32);
            paramers.Add("p_reg_id", p_reg_id, DbType.Int32);
            paramers.Add("p_create_by", p_create_by, DbType.Int32);
            paramers.Add("p_should_pay", p_should_pay, DbType.Decimal);
            paramers.Add("p_Remove_SHOULD_PAY", p_Remove_Should_pay, DbType.Decimal);
            paramers.Add("p_addcomstr", p_addcomstr, DbType.String);
            paramers.Add("p_com_discountstr", p_com_discountstr, DbType.String);
            paramers.Add("p_addnum", p_addnum, DbType.Int32);
            paramers.Add("p_removestr", p_removestr, DbType.String);
            paramers.Add("p_removenum", p_removenum, DbType.Int32);
            paramers.Add("p_meal_name", p_meal_name, DbType.String);
            paramers.Add("p_pay_kind_id", p_pay_kind_id, DbType.Int32);
            paramers.Add("p_BOOK_MEAL_PRICE", p_BOOK_MEAL_PRICE, DbType.Decimal);
            paramers.Add("p_BOOK_DISCONT_PRICE", p_BOOK_DISCONT_PRICE, DbType.Decimal);
            paramers.Add("p_BOOK_MEAL_DISCOUNT", p_BOOK_MEAL_DISCOUNT, DbType.Decimal);
            paramers.Add("p_BOOK_COM_DISCOUNT", p_BOOK_COM_DISCOUNT, DbType.Decimal);
            
            // A string output parameter needs a buffer size for the returned text to fit; 100
            // characters bounds the flag.
            paramers.Add("p_flag", p_flag, DbType.String);
            paramers["p_flag"].Direction = ParameterDirection.Output;
            paramers["p_flag"].Size = 100;
            oda.Open();
            // Success is judged only from p_flag, not from the returned count.
            int i = oda.ExecuteNonQuery(CommandType.StoredProcedure, "addandremoveitem", paramers);

            // The flag is read after execution and before Close. ToString turns it into text, so
            // any value that does not print exactly as "0", including an empty one, takes the
            // failure branch.
            p_flag = paramers["p_flag"].Value.ToString();

            oda.Close();
            // Failure gives a fixed message (registering the added and removed items failed,
            // please retry) rather than one specific to the returned code, and no log is written.
            if (p_flag != "0")//如果错误信息返回值不为0
            {
                errString = "登记加减项目失败，请重试！";

            }
            else//成功则插入一条log
            {
              
                 #region 插入一条log
                    {
                        // The log records who made the change and a readable summary of it. The
                        // barcode, added combination names, combination discounts, removed
                        // combination names and meal name are all joined into
                        // Content_before_operate, while Content_after_operate stays empty.
                        Jb_logBE logBean = new Jb_logBE();
                        // Operate_type_id and Wks_id are fixed numbers repeated in all three
                        // overloads, so every add/remove log carries the same log type, operation
                        // and workstation values.
                        logBean.Log_type_id = Convert.ToInt32(LogTypeS.BookingOrReg);
                        logBean.Operate_type_id = 1;
                        logBean.Wks_id = 3;
                        // The worker recorded in the log is p_create_by, not workID.
                        logBean.Worker_id = p_create_by;
                        logBean.Worker_ip = Common.Tools.getIPAddress();
                        logBean.Worker_name = wkName;
                        logBean.Content_before_operate = "登记加减项目" + "，体检号：" + barcode + "，添加组合：" + addcomNamestr + "，组合折扣：" + p_com_discountstr +
                        "， 删除组合：" + removeComNamestr + "，套餐名称：" + p_meal_name;
                        logBean.Content_after_operate = "";
                        LogBF la = new LogBF();
                        // errString is passed by reference, so whatever LogBF.Insert writes there
                        // reaches the caller even though the procedure itself succeeded.
                        la.Insert(logBean, ref errString);
                    }
                    #endregion
            }
        }


         /// <summary>
         /// Same flow as the first overload, but it calls AddAndRemoveItem_pay and also sends the
         /// initial add and remove prices, the selected pay type and the group name. The group name
         /// goes to the procedure but not into the log text.
         /// </summary>
         public void Insert(string removeComNamestr, string addcomNamestr, string barcode, string wkName,
             string p_com_discountstr, decimal p_BOOK_MEAL_PRICE, decimal p_BOOK_DISCONT_PRICE, decimal p_BOOK_MEAL_DISCOUNT,
                        int p_cid, int p_reg_id, int p_create_by, decimal p_should_pay, decimal p_Remove_Should_pay, string p_addcomstr,
                         int p_addnum, string p_removestr, int p_removenum, string p_meal_name, int p_pay_kind_id, ref string errString, int workID,
                         decimal p_BOOK_COM_DISCOUNT, decimal addInitPrice, decimal subInitPrice, int selPayType,string group_name)
         {
             string p_flag = "0";//错误信息
             QueryParameterCollection paramers = new QueryParameterCollection();
             paramers.Add("p_cid", p_cid, DbType.Int32);
             paramers.Add("p_reg_id", p_reg_id, DbType.Int32);
             paramers.Add("p_create_by", p_create_by, DbType.Int32);
             paramers.Add("p_should_pay", p_should_pay, DbType.Decimal);
             paramers.Add("p_Remove_SHOULD_PAY", p_Remove_Should_pay, DbType.Decimal);
             paramers.Add("p_addcomstr", p_addcomstr, DbType.String);
             paramers.Add("p_com_discountstr", p_com_discountstr, DbType.String);
             paramers.Add("p_addnum", p_addnum, DbType.Int32);
             paramers.Add("p_removestr", p_removestr, DbType.String);
             paramers.Add("p_removenum", p_removenum, DbType.Int32);
             paramers.Add("p_meal_name", p_meal_name, DbType.String);
             paramers.Add("p_pay_kind_id", p_pay_kind_id, DbType.Int32);
             paramers.Add("p_BOOK_MEAL_PRICE", p_BOOK_MEAL_PRICE, DbType.Decimal);
             paramers.Add("p_BOOK_DISCONT_PRICE", p_BOOK_DISCONT_PRICE, DbType.Decimal);
             paramers.Add("p_BOOK_MEAL_DISCOUNT", p_BOOK_MEAL_DISCOUNT, DbType.Decimal);
             paramers.Add("p_BOOK_COM_DISCOUNT", p_BOOK_COM_DISCOUNT, DbType.Decimal);

             // These four parameters are what this procedure takes beyond the first overload's
             // set; they are bound before p_flag, as in the other overloads.
             paramers.Add("p_add_init_price", addInitPrice, DbType.Decimal);
             paramers.Add("p_sub_init_price", subInitPrice, DbType.Decimal);
             paramers.Add("p_sel_pay_type", selPayType, DbType.Int32);
             paramers.Add("p_group_name", group_name, DbType.String);

             paramers.Add("p_flag", p_flag, DbType.String);
             paramers["p_flag"].Direction = ParameterDirection.Output;
             paramers["p_flag"].Size = 100;
             oda.Open();
             int i = oda.ExecuteNonQuery(CommandType.StoredProcedure, "AddAndRemoveItem_pay",paramers);

             p_flag = paramers["p_flag"].Value.ToString();

             oda.Close();
             // Same failure rule as the first overload: a fixed message, with no lookup of the
             // returned code.
             if (p_flag != "0")//如果错误信息返回值不为0
             {
                 errString = "登记加减项目失败，请重试！";

             }
             else//成功则插入一条log
             {

                 #region 插入一条log
                 {
                     Jb_logBE logBean = new Jb_logBE();
                     logBean.Log_type_id = Convert.ToInt32(LogTypeS.BookingOrReg);
                     logBean.Operate_type_id = 1;
                     logBean.Wks_id = 3;
                     logBean.Worker_id = p_create_by;
                     logBean.Worker_ip = Common.Tools.getIPAddress();
                     logBean.Worker_name = wkName;
                     logBean.Content_before_operate = "登记加减项目" + "，体检号：" + barcode + "，添加组合：" + addcomNamestr + "，组合折扣：" + p_com_discountstr +
                                     "， 删除组合：" + removeComNamestr + "，套餐名称：" + p_meal_name;
                     logBean.Content_after_operate = "";
                     LogBF la = new LogBF();
                     la.Insert(logBean, ref errString);
                 }
                 #endregion
             }
         }


         /// <summary>
         /// Like the second overload, but it also takes p_com_payPriceStr and calls
         /// AddAndRemoveItem_pay_sc. The new argument sits right after p_com_discountstr. Both are
         /// strings, so a caller passing positional arguments must keep them in that order, because
         /// a swap still compiles.
         /// </summary>
         public void Insert(string removeComNamestr, string addcomNamestr, string barcode, string wkName,
            string p_com_discountstr,string p_com_payPriceStr, decimal p_BOOK_MEAL_PRICE, decimal p_BOOK_DISCONT_PRICE, decimal p_BOOK_MEAL_DISCOUNT,
                       int p_cid, int p_reg_id, int p_create_by, decimal p_should_pay, decimal p_Remove_Should_pay, string p_addcomstr,
                        int p_addnum, string p_removestr, int p_removenum, string p_meal_name, int p_pay_kind_id, ref string errString, int workID,
                        decimal p_BOOK_COM_DISCOUNT, decimal addInitPrice, decimal subInitPrice, int selPayType, string group_name)
        {
            string p_flag = "0";//错误信息
            QueryParameterCollection paramers = new QueryParameterCollection();
            paramers.Add("p_cid", p_cid, DbType.Int32);
            paramers.Add("p_reg_id", p_reg_id, DbType.Int32);
            paramers.Add("p_create_by", p_create_by, DbType.Int32);
            paramers.Add("p_should_pay", p_should_pay, DbType.Decimal);
            paramers.Add("p_Remove_SHOULD_PAY", p_Remove_Should_pay, DbType.Decimal);
            paramers.Add("p_addcomstr", p_addcomstr, DbType.String);
            paramers.Add("p_com_discountstr", p_com_discountstr, DbType.String);
            // p_com_payPriceStr is sent to the procedure but, like the other price strings, does
            // not appear in the log content.
            paramers.Add("p_com_payPriceStr", p_com_payPriceStr, DbType.String);
            paramers.Add("p_addnum", p_addnum, DbType.Int32);
            paramers.Add("p_removestr", p_removestr, DbType.String);
            paramers.Add("p_removenum", p_removenum, DbType.Int32);
            paramers.Add("p_meal_name", p_meal_name, DbType.String);
            paramers.Add("p_pay_kind_id", p_pay_kind_id, DbType.Int32);
            paramers.Add("p_BOOK_MEAL_PRICE", p_BOOK_MEAL_PRICE, DbType.Decimal);
            paramers.Add("p_BOOK_DISCONT_PRICE", p_BOOK_DISCONT_PRICE, DbType.Decimal);
            paramers.Add("p_BOOK_MEAL_DISCOUNT", p_BOOK_MEAL_DISCOUNT, DbType.Decimal);
            paramers.Add("p_BOOK_COM_DISCOUNT", p_BOOK_COM_DISCOUNT, DbType.Decimal);

            paramers.Add("p_add_init_price", addInitPrice, DbType.Decimal);
            paramers.Add("p_sub_init_price", subInitPrice, DbType.Decimal);
            paramers.Add("p_sel_pay_type", selPayType, DbType.Int32);
            paramers.Add("p_group_name", group_name, DbType.String);

            paramers.Add("p_flag", p_flag, DbType.String);
            paramers["p_flag"].Direction = ParameterDirection.Output;
            paramers["p_flag"].Size = 100;
            oda.Open();
            // Only the procedure name and the extra price string set this call apart from the
            // second overload.
            int i = oda.ExecuteNonQuery(CommandType.StoredProcedure, "AddAndRemoveItem_pay_sc", paramers);

            p_flag = paramers["p_flag"].Value.ToString();

            oda.Close();
            if (p_flag != "0")//如果错误信息返回值不为0
            {
                errString = "登记加减项目失败，请重试！";

            }
            else//成功则插入一条log
            {

                #region 插入一条log
                {
                    Jb_logBE logBean = new Jb_logBE();
                    logBean.Log_type_id = Convert.ToInt32(LogTypeS.BookingOrReg);
                    logBean.Operate_type_id = 1;
                    logBean.Wks_id = 3;
                    logBean.Worker_id = p_create_by;
                    logBean.Worker_ip = Common.Tools.getIPAddress();
                    logBean.Worker_name = wkName;
                    logBean.Content_before_operate = "登记加减项目" + "，体检号：" + barcode + "，添加组合：" + addcomNamestr + "，组合折扣：" + p_com_discountstr +
                                    "， 删除组合：" + removeComNamestr + "，套餐名称：" + p_meal_name;
                    logBean.Content_after_operate = "";
                    LogBF la = new LogBF();
                    la.Insert(logBean, ref errString);
                }
                #endregion
            }
        }

    }
}
