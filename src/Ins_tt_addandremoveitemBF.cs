/*
 * Runs a group add-and-remove-combination change for one registration through an Oracle stored
 * procedure, then writes an operation log when it succeeds. There are three Insert overloads, and
 * each calls a different procedure. Each later overload sends every parameter of the one before it
 * plus some new ones. They share one flow: build the parameter collection, open the shared
 * data-access object, execute, read the output flag, and close. A flag of "0" leads to a log entry
 * through LogBF. Any other flag puts a failure message naming the barcode into errString instead.
 */
using System;
using System.Data;
using System.Data.OracleClient;
using CheckUpBE;
using Websharp.Data;
namespace CheckUpBF
{
  /// <summary>
  /// Holds one OracleDataAccess for its lifetime. Every Insert opens it just before executing and
  /// closes it right after reading the outputs.
  /// </summary>
  public  class Ins_tt_addandremoveitemBF
    {
      /// <summary>
      /// Shared by all three overloads, so two calls on the same instance use the same connection
      /// object.
      /// </summary>
      private OracleDataAccess oda;
      public Ins_tt_addandremoveitemBF()
      {
          oda = new OracleDataAccess();
      }
      /// <summary>
      /// Base overload that calls ins_tt_addandremoveitem. The caller gets the outcome only through
      /// errString: it is set on a procedure failure, and on success it is whatever LogBF.Insert
      /// leaves in it.
      /// </summary>
      public void Insert(int p_Rmove_SF_GR_PAYID, int p_Add_SF_GR_PAYID, string removeComNamestr, string addcomNamestr, string barcode,string wkName,decimal p_BOOK_MEAL_PRICE, decimal p_BOOK_DISCONT_PRICE, decimal p_BOOK_MEAL_DISCOUNT, int p_reg_id, int p_create_by, decimal p_Add_money, decimal p_remove_money, string p_addcomstr, int p_addnum, string p_removestr, int p_removenum, string p_meal_name, ref string errString, int workID, decimal p_BOOK_COM_DISCOUNT) {
          // Only the value the procedure writes back into p_flag counts. The "0" here is just the
          // initial input value of the output parameter.
          string p_flag = "0";
          var queryParams = new QueryParameterCollection();
          queryParams.Add("p_reg_id", p_reg_id, DbType.Int32);
          queryParams.Add("p_create_by", p_create_by, DbType.Int32);
          queryParams.Add("p_Add_money", p_Add_money, DbType.Decimal);
          queryParams.Add("p_remove_money", p_remove_money, DbType.Decimal);
          // The added and removed combination lists are sent as fixed-length strings, with their
          // counts sent separately in p_addnum and p_removenum.
          queryParams.Add("p_addcomstr", p_addcomstr, DbType.StringFixedLength);
          queryParams.Add("p_addnum", p_addnum, DbType.Int32);
          queryParams.Add("p_removestr", p_removestr, DbType.StringFixedLength);
          queryParams.Add("p_removenum", p_removenum, DbType.Int32);
          queryParams.Add("p_BOOK_MEAL_PRICE", p_BOOK_MEAL_PRICE, DbType.Decimal);
          queryParams.Add("p_BOOK_DISCONT_PRICE", p_BOOK_DISCONT_PRICE, DbType.Decimal);
          queryParams.Add("p_BOOK_MEAL_DISCOUNT", p_BOOK_MEAL_DISCOUNT, DbType.Decimal);
          queryParams.Add("p_meal_name", p_meal_name, DbType.String);
          // The integer pay IDs are sent as their text, so a pay ID of 0 arrives as the string "0"
          // and not as null.
          queryParams.Add("p_Add_SF_GR_PAYID", p_Add_SF_GR_PAYID.ToString(), DbType.String);
          queryParams.Add("p_Rmove_SF_GR_PAYID", p_Rmove_SF_GR_PAYID.ToString(), DbType.String);//DbType.String可以为空
          queryParams.Add("p_BOOK_COM_DISCOUNT", p_BOOK_COM_DISCOUNT, DbType.Decimal);
          queryParams.Add("p_flag", p_flag, DbType.String);
          queryParams["p_flag"].Direction = System.Data.ParameterDirection.Output;
          // A string output parameter needs a buffer size, so up to 100 characters of flag text
          // can come back.
          queryParams["p_flag"].Size = 100;
          oda.Open();
          int result = oda.ExecuteNonQuery(System.Data.CommandType.StoredProcedure, "ins_tt_addandremoveitem", queryParams);
          // Read after execution and before Close. The flag is the only result of the procedure
          // that this method looks at; the integer return value is not checked.
          p_flag = queryParams["p_flag"].Value.ToString();
          oda.Close();
          //程序异常代码
          if (p_flag != "0")
          {
              // Any flag other than "0", including an empty one, counts as failure, and no log is
              // written. For example, flag "1" with barcode "A001" sets errString to the fixed
              // message followed by "A001".
              errString = "团体加减项操作异常，客户体检号：" + barcode;
          }
          else
          {
              #region 日志相关

              // A log entry is built only on success, with log type BookingOrReg, Operate_type_id
              // 1 and Wks_id 3 fixed in code. The worker and the client IP come from the caller
              // and Common.Tools.
              Jb_logBE log = new Jb_logBE();
              log.Log_type_id = Convert.ToInt32(LogTypeS.BookingOrReg);
              log.Operate_type_id = 1;
              log.Wks_id = 3;
              log.Worker_id = p_create_by;
              log.Worker_ip = Common.Tools.getIPAddress();
              log.Worker_name = wkName;
              // Records the barcode, the added and removed combination names, the meal discount
              // value and the meal name. There is no after-operation text.
              log.Content_before_operate = "团体加减项目，体检号：" + barcode + "，添加组合：" + addcomNamestr + "，组合折扣：" + p_BOOK_MEAL_DISCOUNT + "， 删除组合：" + removeComNamestr + "，套餐名称：" + p_meal_name;
              log.Content_after_operate = "";
              LogBF bf = new LogBF();
              // errString is passed on by reference, so a logging problem can write into the same
              // string the caller checks.
              bf.Insert(log, ref errString);

              #endregion
          }

      }

      /// <summary>
      /// Adds the original prices of the added and removed items, the selected pay type, the group
      /// batch and the group name. It sends them to Ins_tt_AddAndRemoveItem_pay, with the same flag
      /// check and logging as the base overload.
      /// </summary>
      public void Insert(int p_Rmove_SF_GR_PAYID, int p_Add_SF_GR_PAYID, string removeComNamestr, string addcomNamestr, string barcode, string wkName, decimal p_BOOK_MEAL_PRICE, decimal p_BOOK_DISCONT_PRICE, decimal p_BOOK_MEAL_DISCOUNT, int p_reg_id, int p_create_by, decimal p_Add_money, decimal p_remove_money, string p_addcomstr, int p_addnum, string p_removestr, int p_removenum, string p_meal_name, ref string errString, int workID, decimal p_BOOK_COM_DISCOUNT, decimal addInitPrice, decimal subInitPrice, int selPayType, int group_bacth, string group_name) {
          string p_flag = "0";
          var queryParams = new QueryParameterCollection();
          queryParams.Add("p_reg_id", p_reg_id, DbType.Int32);
          queryParams.Add("p_create_by", p_create_by, DbType.Int32);
          queryParams.Add("p_Add_money", p_Add_money, DbType.Decimal);
          queryParams.Add("p_remove_money", p_remove_money, DbType.Decimal);
          queryParams.Add("p_addcomstr", p_addcomstr, DbType.StringFixedLength);
          queryParams.Add("p_addnum", p_addnum, DbType.Int32);
          queryParams.Add("p_removestr", p_removestr, DbType.StringFixedLength);
          queryParams.Add("p_removenum", p_removenum, DbType.Int32);
          queryParams.Add("p_BOOK_MEAL_PRICE", p_BOOK_MEAL_PRICE, DbType.Decimal);
          queryParams.Add("p_BOOK_DISCONT_PRICE", p_BOOK_DISCONT_PRICE, DbType.Decimal);
          queryParams.Add("p_BOOK_MEAL_DISCOUNT", p_BOOK_MEAL_DISCOUNT, DbType.Decimal);
          queryParams.Add("p_meal_name", p_meal_name, DbType.String);
          queryParams.Add("p_Add_SF_GR_PAYID", p_Add_SF_GR_PAYID.ToString(), DbType.String);
          queryParams.Add("p_Rmove_SF_GR_PAYID", p_Rmove_SF_GR_PAYID.ToString(), DbType.String);//DbType.String可以为空
          queryParams.Add("p_BOOK_COM_DISCOUNT", p_BOOK_COM_DISCOUNT, DbType.Decimal);
          queryParams.Add("p_add_init_price", addInitPrice, DbType.Decimal);//新加字段原价，应收金额
          queryParams.Add("p_sub_init_price", subInitPrice, DbType.Decimal);//新加字段原价，应收金额
          queryParams.Add("p_sel_pay_type", selPayType, DbType.Int32);//新加
          // The caller's group_bacth value is bound under the name p_group_grbatch.
          queryParams.Add("p_group_grbatch", group_bacth, DbType.Int32);
          queryParams.Add("p_group_name", group_name, DbType.String);
          queryParams.Add("p_flag", p_flag, DbType.String);
          queryParams["p_flag"].Direction = System.Data.ParameterDirection.Output;
          queryParams["p_flag"].Size = 100;
          oda.Open();
          int result = oda.ExecuteNonQuery(System.Data.CommandType.StoredProcedure, "Ins_tt_AddAndRemoveItem_pay", queryParams);//调用带支付参数的存储过程
          p_flag = queryParams["p_flag"].Value.ToString();
          oda.Close();
          //程序异常代码
          if (p_flag != "0") {
              errString = "团体加减项操作异常，客户体检号：" + barcode;
          } else {
              #region 日志相关

              // Same success-only log record as the base overload. The new pay and price arguments
              // do not appear in the log text.
              Jb_logBE log = new Jb_logBE();
              log.Log_type_id = Convert.ToInt32(LogTypeS.BookingOrReg);
              log.Operate_type_id = 1;
              log.Wks_id = 3;
              log.Worker_id = p_create_by;
              log.Worker_ip = Common.Tools.getIPAddress();
              log.Worker_name = wkName;
              log.Content_before_operate = "团体加减项目，体检号：" + barcode + "，添加组合：" + addcomNamestr + "，组合折扣：" + p_BOOK_MEAL_DISCOUNT + "， 删除组合：" + removeComNamestr + "，套餐名称：" + p_meal_name;
              log.Content_after_operate = "";
              LogBF bf = new LogBF();
              bf.Insert(log, ref errString);

              #endregion
          }

      }
      /// <summary>
      /// Extends the pay overload with per-combination discount and pay-price strings. It calls
      /// Ins_tt_AddAndRemoveItem_pay_sc and otherwise behaves the same.
      /// </summary>
      public void Insert(int p_Rmove_SF_GR_PAYID, int p_Add_SF_GR_PAYID, string removeComNamestr, string addcomNamestr, string barcode, string wkName, decimal p_BOOK_MEAL_PRICE, decimal p_BOOK_DISCONT_PRICE, decimal p_BOOK_MEAL_DISCOUNT, int p_reg_id, int p_create_by, decimal p_Add_money, decimal p_remove_money, string p_addcomstr, int p_addnum, string p_removestr, int p_removenum, string p_meal_name, ref string errString, int workID, decimal p_BOOK_COM_DISCOUNT, decimal addInitPrice, decimal subInitPrice, int selPayType, int group_bacth, string group_name, string p_com_dis_string, string p_com_price_string) {
          string p_flag = "0";
          var queryParams = new QueryParameterCollection();
          queryParams.Add("p_reg_id", p_reg_id, DbType.Int32);
          queryParams.Add("p_create_by", p_create_by, DbType.Int32);
          queryParams.Add("p_Add_money", p_Add_money, DbType.Decimal);
          queryParams.Add("p_remove_money", p_remove_money, DbType.Decimal);
          queryParams.Add("p_addcomstr", p_addcomstr, DbType.StringFixedLength);
          queryParams.Add("p_addnum", p_addnum, DbType.Int32);
          queryParams.Add("p_removestr", p_removestr, DbType.StringFixedLength);
          queryParams.Add("p_removenum", p_removenum, DbType.Int32);
          queryParams.Add("p_BOOK_MEAL_PRICE", p_BOOK_MEAL_PRICE, DbType.Decimal);
          queryParams.Add("p_BOOK_DISCONT_PRICE", p_BOOK_DISCONT_PRICE, DbType.Decimal);
          queryParams.Add("p_BOOK_MEAL_DISCOUNT", p_BOOK_MEAL_DISCOUNT, DbType.Decimal);
          queryParams.Add("p_meal_name", p_meal_name, DbType.String);
          queryParams.Add("p_Add_SF_GR_PAYID", p_Add_SF_GR_PAYID.ToString(), DbType.String);
          queryParams.Add("p_Rmove_SF_GR_PAYID", p_Rmove_SF_GR_PAYID.ToString(), DbType.String);//DbType.String可以为空
          queryParams.Add("p_BOOK_COM_DISCOUNT", p_BOOK_COM_DISCOUNT, DbType.Decimal);
          queryParams.Add("p_add_init_price", addInitPrice, DbType.Decimal);//新加字段原价，应收金额
          queryParams.Add("p_sub_init_price", subInitPrice, DbType.Decimal);//新加字段原价，应收金额
          queryParams.Add("p_sel_pay_type", selPayType, DbType.Int32);//新加
          queryParams.Add("p_group_grbatch", group_bacth, DbType.Int32);
          queryParams.Add("p_group_name", group_name, DbType.String);
          queryParams.Add("p_flag", p_flag, DbType.String);
          queryParams["p_flag"].Direction = System.Data.ParameterDirection.Output;
          queryParams["p_flag"].Size = 100;

          // These two inputs are added after the p_flag output, so they come last in the
          // collection.
          queryParams.Add("p_com_discountstr", p_com_dis_string, DbType.String);//新加字段每个组合折扣
          queryParams.Add("p_com_payPriceStr", p_com_price_string, DbType.String);//新加字段每个组合实付价格

          oda.Open();
          int result = oda.ExecuteNonQuery(System.Data.CommandType.StoredProcedure, "Ins_tt_AddAndRemoveItem_pay_sc", queryParams);//调用带支付参数的存储过程
          p_flag = queryParams["p_flag"].Value.ToString();
          oda.Close();
          //程序异常代码
          if (p_flag != "0") {
              // Same failure handling as the other overloads: the procedure name is not in the
              // message, only the barcode.
              errString = "团体加减项操作异常，客户体检号：" + barcode;
          } else {
              #region 日志相关

              Jb_logBE log = new Jb_logBE();
              log.Log_type_id = Convert.ToInt32(LogTypeS.BookingOrReg);
              log.Operate_type_id = 1;
              log.Wks_id = 3;
              log.Worker_id = p_create_by;
              log.Worker_ip = Common.Tools.getIPAddress();
              log.Worker_name = wkName;
              // The log text is the same in all three overloads, so a log entry does not show
              // which procedure ran.
              log.Content_before_operate = "团体加减项目，体检号：" + barcode + "，添加组合：" + addcomNamestr + "，组合折扣：" + p_BOOK_MEAL_DISCOUNT + "， 删除组合：" + removeComNamestr + "，套餐名称：" + p_meal_name;
              log.Content_after_operate = "";
              LogBF bf = new LogBF();
              bf.Insert(log, ref errString);

              #endregion
          }
      }
    }
}
