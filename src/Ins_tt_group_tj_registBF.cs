/*
 * Registers one person into a group health-checkup batch by calling Oracle stored procedures, then
 * writes either an error log or an operation log. Each registration method follows the same path:
 * it binds its arguments to a parameter collection, runs one registration procedure through the
 * shared `oda` connection, and reads back a status flag and a new registration id. A flag other
 * than "0" sends the code to `c_error_get_string_and_ins_log`, whose message replaces `errString`.
 * A "0" flag builds a `Jb_logBE` record for `LogBF`. The variants differ in the procedure they
 * call and the extra fields they pass; two of them also push the new registration to an external
 * interface, and a separate method moves a registration to another batch of its group.
 */
using System;
using System.Linq;
using Websharp.Data;
using System.Data;
using Common;
using CheckUpInterFace;
using CheckUpBF;

namespace CheckUpBF
{
    //体检预约 - 团体登记
    public class Ins_tt_group_tj_registBF
    {
        /// <summary>
        /// Data access object shared by every method of this instance. Each database call opens it
        /// just before `ExecuteNonQuery` and closes it just after, so no connection stays open
        /// between calls unless a call throws.
        /// </summary>
        OracleDataAccess oda;

        public Ins_tt_group_tj_registBF()
        {
            // The only place the shared data access object is created. Every method relies on this
            // field being set, so it is never null once construction succeeds.
            oda = new OracleDataAccess();
        }

        /// <summary>
        /// Basic group registration through `ins_tt_group_tj_regist`. It returns the new
        /// registration id as text. On failure it also rewrites `errString` with the message from
        /// the error procedure, and on success `errString` is left to whatever `LogBF.Insert` does
        /// with it.
        /// </summary>
        public string Insert(
            int p_SF_GR_PAYID,
            string com_name_string,
            string wkName,
            decimal p_BOOK_MEAL_PRICE,
            decimal p_BOOK_DISCONT_PRICE,
            decimal p_BOOK_MEAL_DISCOUNT,
            int p_gr_batch_id,
            int p_cid,
            string p_barcode,
            int p_trade_type_id,
            int p_create_by,
            string p_memo,
            string p_card_code,
            decimal p_discount,
            string p_com_id_string,
            int p_count,
            string p_meal_name,
            decimal p_should_pay,
            string p_clerk_code,
            string p_clerk_name,
            ref string errString,
            int workID)
        {
            // Starts as "0", which the code treats as success. The same value is also used to
            // create the two output parameters below, and it is replaced with the procedure's real
            // flag after the call.
            string flagResult = "0";
            // Stays empty until the procedure's output is read. That output text is what every
            // path of the method returns.
            string newRegId = "";

            // Each entry name is a parameter name of the stored procedure, and the `DbType` given
            // decides how the provider converts the C# value.
            QueryParameterCollection pars = new QueryParameterCollection();
            pars.Add("p_gr_batch_id", p_gr_batch_id, DbType.Int32);
            pars.Add("p_cid", p_cid, DbType.Int32);
            pars.Add("p_barcode", p_barcode, DbType.String);
            pars.Add("p_trade_type_id", p_trade_type_id, DbType.Int32);
            pars.Add("p_create_by", p_create_by, DbType.Int32);
            pars.Add("p_memo", p_memo, DbType.String);
            pars.Add("p_card_code", p_card_code, DbType.String);
            pars.Add("p_discount", p_discount, DbType.Decimal);
            // The combination id list is bound as fixed-length text, unlike the other strings,
            // which use variable-length `String`.
            pars.Add("p_com_id_string", p_com_id_string, DbType.StringFixedLength);
            pars.Add("p_count", p_count, DbType.Int32);
            pars.Add("p_meal_name", p_meal_name, DbType.String);
            pars.Add("p_should_pay", p_should_pay, DbType.Decimal);
            pars.Add("p_clerk_code", p_clerk_code, DbType.String);
            pars.Add("p_clerk_name", p_clerk_name, DbType.String);
            pars.Add("p_BOOK_MEAL_PRICE", p_BOOK_MEAL_PRICE, DbType.Decimal);
            pars.Add("p_BOOK_DISCONT_PRICE", p_BOOK_DISCONT_PRICE, DbType.Decimal);
            pars.Add("p_BOOK_MEAL_DISCOUNT", p_BOOK_MEAL_DISCOUNT, DbType.Decimal);
            // Status flag written by the procedure. The input value is ignored once the direction
            // is set to Output below.
            pars.Add("p_flag", flagResult, DbType.String);
            pars.Add("p_new_reg_id", flagResult, DbType.Int32);
            // Marked Output so the procedure fills in the id of the registration it created. That
            // id is read back as text after the call.
            pars["p_new_reg_id"].Direction = ParameterDirection.Output;
            pars.Add("p_SF_GR_PAYID", p_SF_GR_PAYID, DbType.Int32);
            pars["p_flag"].Direction = ParameterDirection.Output;
            // Output string parameters need a buffer size, so the flag text the procedure returns
            // is limited to 100 characters.
            pars["p_flag"].Size = 100;

            // Opened right before the call and closed after the outputs are read. If
            // `ExecuteNonQuery` throws, the exception leaves this method before `Close` and before
            // either branch below runs.
            oda.Open();
            // The registration procedure does the actual insert. This method only binds inputs and
            // interprets the flag it sets.
            int r = oda.ExecuteNonQuery(CommandType.StoredProcedure, "ins_tt_group_tj_regist", pars);
            // Any text other than "0" is treated as an error code. For example a flag of "1002"
            // goes to the error procedure unchanged as `p_error_code`.
            flagResult = pars["p_flag"].Value.ToString();
            // Converted to text whatever the procedure left there. On the failure path this text
            // is still returned, so callers must check `errString` or the flag outcome rather than
            // the id alone.
            newRegId = pars["p_new_reg_id"].Value.ToString();

            oda.Close();
            // Failure path: the flag is a code to be turned into a readable message. The else
            // branch writes the operation log only when the flag is exactly "0".
            if (flagResult != "0")
            {
                QueryParameterCollection pars2 = new QueryParameterCollection();
                // Passes the raw flag text from the registration call as the code to look up.
                pars2.Add("p_error_code", flagResult, DbType.String);
                // The caller's current `errString` is bound as the initial value. Because the
                // direction becomes Output two lines below, only the returned message is used.
                pars2.Add("p_error_String", errString, DbType.String);
                // The error procedure receives `workID`, while the success log below records
                // `p_create_by`. The two can differ if a caller passes different ids.
                pars2.Add("p_worker_id", workID, DbType.Int32);
                pars2["p_error_String"].Direction = ParameterDirection.Output;
                // Limits the returned message buffer to 300 characters.
                pars2["p_error_String"].Size = 300;

                oda.Open();
                // A second, separate round trip on the same connection object, made only after the
                // first call has closed it.
                oda.ExecuteNonQuery(CommandType.StoredProcedure, "c_error_get_string_and_ins_log", pars2);
                oda.Close();

                // Overwrites the caller's `errString` with the message for the code. This is how a
                // failed registration reports its reason, since the method itself does not throw
                // for a non-"0" flag.
                errString = pars2["p_error_String"].Value.ToString();
            }
            else
            {
                // Success path: records who registered whom. The log type and operation type come
                // from shared enums.
                CheckUpBE.Jb_logBE logModel = new CheckUpBE.Jb_logBE();
                logModel.Log_type_id = Convert.ToInt32(LogTypeS.BookingOrReg);
                logModel.Operate_type_id = (int)LogItem.AddS;
                // The workstation id is fixed at 3 for every registration logged by this class.
                logModel.Wks_id = 3;
                logModel.Worker_id = p_create_by;
                // The worker IP is taken from `Tools.getIPAddress` at the time of logging, not
                // supplied by the caller.
                logModel.Worker_ip = Tools.getIPAddress();
                logModel.Worker_name = wkName;
                // The text joins the labels "group registration", "checkup number", "package
                // combination", "combination discount" and "package name" with the values. For
                // example barcode T001, combination "A,B", discount 0.85 and meal M1 give
                // "团体登记，体检号：T001，套餐组合：A,B，组合折扣：0.85，套餐名称：M1".
                logModel.Content_before_operate = "团体登记，体检号：" + p_barcode + "，套餐组合：" + com_name_string + "，组合折扣：" + p_BOOK_MEAL_DISCOUNT + "，套餐名称：" + p_meal_name;
                // Empty because an insert has no after-state to record.
                logModel.Content_after_operate = "";

                // `errString` is passed by reference, so anything `LogBF.Insert` writes to it
                // reaches the caller even though the registration succeeded.
                new LogBF().Insert(logModel, ref errString);
            }
            // Returned on both branches. The caller gets the id text whether or not the flag was
            // "0".
            return newRegId;
        }

        /// <summary>
        /// Same binding, error handling and logging as `Insert`, but runs
        /// `ins_tt_Group_tj_regist_Client`. Changes to the shared parameter list must be made in
        /// both methods and in the procedure signatures.
        /// </summary>
        public string InsertClient(
            int p_SF_GR_PAYID,
            string com_name_string,
            string wkName,
            decimal p_BOOK_MEAL_PRICE,
            decimal p_BOOK_DISCONT_PRICE,
            decimal p_BOOK_MEAL_DISCOUNT,
            int p_gr_batch_id,
            int p_cid,
            string p_barcode,
            int p_trade_type_id,
            int p_create_by,
            string p_memo,
            string p_card_code,
            decimal p_discount,
            string p_com_id_string,
            int p_count,
            string p_meal_name,
            decimal p_should_pay,
            string p_clerk_code,
            string p_clerk_name,
            ref string errString,
            int workID)
        {
            // Same initial "0" convention as in `Insert`: success unless the procedure sets
            // another flag.
            string flagResult = "0";
            string newRegId = "";

            QueryParameterCollection pars = new QueryParameterCollection();
            pars.Add("p_gr_batch_id", p_gr_batch_id, DbType.Int32);
            pars.Add("p_cid", p_cid, DbType.Int32);
            pars.Add("p_barcode", p_barcode, DbType.String);
            pars.Add("p_trade_type_id", p_trade_type_id, DbType.Int32);
            pars.Add("p_create_by", p_create_by, DbType.Int32);
            pars.Add("p_memo", p_memo, DbType.String);
            pars.Add("p_card_code", p_card_code, DbType.String);
            pars.Add("p_discount", p_discount, DbType.Decimal);
            // Fixed-length text binding for the combination id list, as in the other variants.
            pars.Add("p_com_id_string", p_com_id_string, DbType.StringFixedLength);
            pars.Add("p_count", p_count, DbType.Int32);
            pars.Add("p_meal_name", p_meal_name, DbType.String);
            pars.Add("p_should_pay", p_should_pay, DbType.Decimal);
            pars.Add("p_clerk_code", p_clerk_code, DbType.String);
            pars.Add("p_clerk_name", p_clerk_name, DbType.String);
            pars.Add("p_BOOK_MEAL_PRICE", p_BOOK_MEAL_PRICE, DbType.Decimal);
            pars.Add("p_BOOK_DISCONT_PRICE", p_BOOK_DISCONT_PRICE, DbType.Decimal);
            pars.Add("p_BOOK_MEAL_DISCOUNT", p_BOOK_MEAL_DISCOUNT, DbType.Decimal);
            pars.Add("p_flag", flagResult, DbType.String);
            // The registration id output is bound the same way as in `Insert`, so the returned
            // text has the same format.
            pars.Add("p_new_reg_id", flagResult, DbType.Int32);
            pars["p_new_reg_id"].Direction = ParameterDirection.Output;
            pars.Add("p_SF_GR_PAYID", p_SF_GR_PAYID, DbType.Int32);
            pars["p_flag"].Direction = ParameterDirection.Output;
            pars["p_flag"].Size = 100;

            oda.Open();
            // The only difference from `Insert` is this procedure name. All inputs and outputs
            // match.
            int r = oda.ExecuteNonQuery(CommandType.StoredProcedure, "ins_tt_Group_tj_regist_Client", pars);
            flagResult = pars["p_flag"].Value.ToString();
            newRegId = pars["p_new_reg_id"].Value.ToString();

            oda.Close();
            // Non-"0" flags take the same error-message path as in `Insert`.
            if (flagResult != "0")
            {
                QueryParameterCollection pars2 = new QueryParameterCollection();
                pars2.Add("p_error_code", flagResult, DbType.String);
                pars2.Add("p_error_String", errString, DbType.String);
                pars2.Add("p_worker_id", workID, DbType.Int32);
                pars2["p_error_String"].Direction = ParameterDirection.Output;
                // The message buffer is again 300 characters.
                pars2["p_error_String"].Size = 300;

                oda.Open();
                oda.ExecuteNonQuery(CommandType.StoredProcedure, "c_error_get_string_and_ins_log", pars2);
                oda.Close();

                // The caller's `errString` now holds the looked-up message.
                errString = pars2["p_error_String"].Value.ToString();
            }
            else
            {
                CheckUpBE.Jb_logBE logModel = new CheckUpBE.Jb_logBE();
                logModel.Log_type_id = Convert.ToInt32(LogTypeS.BookingOrReg);
                logModel.Operate_type_id = (int)LogItem.AddS;
                logModel.Wks_id = 3;
                logModel.Worker_id = p_create_by;
                logModel.Worker_ip = Tools.getIPAddress();
                logModel.Worker_name = wkName;
                // The log text still uses the caller's `p_barcode`, since this procedure returns
                // no new barcode.
                logModel.Content_before_operate = "团体登记，体检号：" + p_barcode + "，套餐组合：" + com_name_string + "，组合折扣：" + p_BOOK_MEAL_DISCOUNT + "，套餐名称：" + p_meal_name;
                logModel.Content_after_operate = "";

                new LogBF().Insert(logModel, ref errString);
            }
            // The id text is returned on both branches, as in `Insert`.
            return newRegId;
        }


        /// <summary>
        /// Adds a per-combination discount list, `p_com_dis_string`, to the client registration and
        /// calls `ins_tt_Group_tj_regist_1`. Note that `p_com_dis_string` sits third in the
        /// signature, which shifts every later argument compared with `InsertClient`.
        /// </summary>
        public string InsertClient_discount(
            int p_SF_GR_PAYID,
            string com_name_string,
            string p_com_dis_string,
            string wkName,
            decimal p_BOOK_MEAL_PRICE,
            decimal p_BOOK_DISCONT_PRICE,
            decimal p_BOOK_MEAL_DISCOUNT,
            int p_gr_batch_id,
            int p_cid,
            string p_barcode,
            int p_trade_type_id,
            int p_create_by,
            string p_memo,
            string p_card_code,
            decimal p_discount,
            string p_com_id_string,
            int p_count,
            string p_meal_name,
            decimal p_should_pay,
            string p_clerk_code,
            string p_clerk_name,
            ref string errString,
            int workID)
        {
            // "0" marks success here too, and this value is also used to create the output
            // parameters.
            string flagResult = "0";
            string newRegId = "";

            QueryParameterCollection pars = new QueryParameterCollection();
            pars.Add("p_gr_batch_id", p_gr_batch_id, DbType.Int32);
            pars.Add("p_cid", p_cid, DbType.Int32);
            pars.Add("p_barcode", p_barcode, DbType.String);
            pars.Add("p_trade_type_id", p_trade_type_id, DbType.Int32);
            pars.Add("p_create_by", p_create_by, DbType.Int32);
            pars.Add("p_memo", p_memo, DbType.String);
            pars.Add("p_card_code", p_card_code, DbType.String);
            pars.Add("p_discount", p_discount, DbType.Decimal);
            pars.Add("p_com_id_string", p_com_id_string, DbType.StringFixedLength);
            // The discount list is bound as fixed-length text, like the combination id list, under
            // the name `p_com_discountstr`.
            pars.Add("p_com_discountstr", p_com_dis_string, DbType.StringFixedLength);
            pars.Add("p_count", p_count, DbType.Int32);
            pars.Add("p_meal_name", p_meal_name, DbType.String);
            pars.Add("p_should_pay", p_should_pay, DbType.Decimal);
            pars.Add("p_clerk_code", p_clerk_code, DbType.String);
            pars.Add("p_clerk_name", p_clerk_name, DbType.String);
            pars.Add("p_BOOK_MEAL_PRICE", p_BOOK_MEAL_PRICE, DbType.Decimal);
            pars.Add("p_BOOK_DISCONT_PRICE", p_BOOK_DISCONT_PRICE, DbType.Decimal);
            pars.Add("p_BOOK_MEAL_DISCOUNT", p_BOOK_MEAL_DISCOUNT, DbType.Decimal);
            pars.Add("p_flag", flagResult, DbType.String);
            // The registration id output is created before its direction is set, as in the other
            // variants.
            pars.Add("p_new_reg_id", flagResult, DbType.Int32);
            pars["p_new_reg_id"].Direction = ParameterDirection.Output;
            pars.Add("p_SF_GR_PAYID", p_SF_GR_PAYID, DbType.Int32);
            pars["p_flag"].Direction = ParameterDirection.Output;
            pars["p_flag"].Size = 100;

            oda.Open();
            // Its inputs are those of `InsertClient` plus `p_com_discountstr`. Its outputs are the
            // same flag and registration id.
            int r = oda.ExecuteNonQuery(CommandType.StoredProcedure, "ins_tt_Group_tj_regist_1", pars);
            flagResult = pars["p_flag"].Value.ToString();
            newRegId = pars["p_new_reg_id"].Value.ToString();

            oda.Close();
            // The same error-message lookup path as in the earlier variants.
            if (flagResult != "0")
            {
                QueryParameterCollection pars2 = new QueryParameterCollection();
                pars2.Add("p_error_code", flagResult, DbType.String);
                pars2.Add("p_error_String", errString, DbType.String);
                pars2.Add("p_worker_id", workID, DbType.Int32);
                pars2["p_error_String"].Direction = ParameterDirection.Output;
                pars2["p_error_String"].Size = 300;

                oda.Open();
                oda.ExecuteNonQuery(CommandType.StoredProcedure, "c_error_get_string_and_ins_log", pars2);
                oda.Close();

                // The caller's `errString` is replaced only on this failure path.
                errString = pars2["p_error_String"].Value.ToString();
            }
            else
            {
                CheckUpBE.Jb_logBE logModel = new CheckUpBE.Jb_logBE();
                logModel.Log_type_id = Convert.ToInt32(LogTypeS.BookingOrReg);
                logModel.Operate_type_id = (int)LogItem.AddS;
                logModel.Wks_id = 3;
                logModel.Worker_id = p_create_by;
                logModel.Worker_ip = Tools.getIPAddress();
                logModel.Worker_name = wkName;
                // The log still records `p_barcode`, because this variant receives no barcode back
                // from the database.
                logModel.Content_before_operate = "团体登记，体检号：" + p_barcode + "，套餐组合：" + com_name_string + "，组合折扣：" + p_BOOK_MEAL_DISCOUNT + "，套餐名称：" + p_meal_name;
                logModel.Content_after_operate = "";

                new LogBF().Insert(logModel, ref errString);
            }
            // The id text is returned without further checks.
            return newRegId;
        }

        /// <summary>
        /// 收费项
        /// </summary>
        /// <param name="p_SF_GR_PAYID"></param>
        /// <param name="com_name_string"></param>
        /// <param name="p_com_dis_string"></param>
        /// <param name="p_com_paymPrice_string"></param>
        /// <param name="wkName"></param>
        /// <param name="p_BOOK_MEAL_PRICE"></param>
        /// <param name="p_BOOK_DISCONT_PRICE"></param>
        /// <param name="p_BOOK_MEAL_DISCOUNT"></param>
        /// <param name="p_gr_batch_id"></param>
        /// <param name="p_cid"></param>
        /// <param name="p_barcode"></param>
        /// <param name="p_trade_type_id"></param>
        /// <param name="p_create_by"></param>
        /// <param name="p_memo"></param>
        /// <param name="p_card_code"></param>
        /// <param name="p_discount"></param>
        /// <param name="p_com_id_string"></param>
        /// <param name="p_count"></param>
        /// <param name="p_meal_name"></param>
        /// <param name="p_should_pay"></param>
        /// <param name="p_clerk_code"></param>
        /// <param name="p_clerk_name"></param>
        /// <param name="errString"></param>
        /// <param name="workID"></param>
        /// <param name="meal_id"></param>
        /// <param name="m_price"></param>
        /// <param name="sel_pay_type"></param>
        /// <param name="work_type"></param>
        /// <param name="newBarcode"></param>
        /// <returns></returns>
        public string InsertClient_discount_pay(
            int p_SF_GR_PAYID,
            string com_name_string,
            string p_com_dis_string,
            string p_com_paymPrice_string,
            string wkName,
            decimal p_BOOK_MEAL_PRICE,
            decimal p_BOOK_DISCONT_PRICE,
            decimal p_BOOK_MEAL_DISCOUNT,
            int p_gr_batch_id,
            int p_cid,
            string p_barcode,
            int p_trade_type_id,
            int p_create_by,
            string p_memo,
            string p_card_code,
            decimal p_discount,
            string p_com_id_string,
            int p_count,
            string p_meal_name,
            decimal p_should_pay,
            string p_clerk_code,
            string p_clerk_name,
            ref string errString,
            int workID
            , int meal_id
            , decimal m_price
            , int sel_pay_type
            , int work_type
            , ref string newBarcode
            )
        {
            // Payment-aware registration via `ins_tt_Group_tj_regist_gz`. Compared with the
            // discount variant it adds work type, per-combination prices, meal id and price and
            // payment type. The barcode the database assigns comes back through the `ref
            // newBarcode` argument.
            string flagResult = "0";
            string newRegId = "";

            QueryParameterCollection pars = new QueryParameterCollection();
            pars.Add("p_gr_batch_id", p_gr_batch_id, DbType.Int32);
            pars.Add("p_cid", p_cid, DbType.Int32);
            pars.Add("p_barcode", p_barcode, DbType.String);
            pars.Add("p_trade_type_id", p_trade_type_id, DbType.Int32);
            // Work type is bound here from the `work_type` argument, which comes late in the
            // signature.
            pars.Add("p_work_type_id", work_type, DbType.Int32);
            pars.Add("p_create_by", p_create_by, DbType.Int32);
            pars.Add("p_memo", p_memo, DbType.String);
            pars.Add("p_card_code", p_card_code, DbType.String);
            pars.Add("p_discount", p_discount, DbType.Decimal);
            pars.Add("p_com_id_string", p_com_id_string, DbType.StringFixedLength);
            pars.Add("p_com_discountstr", p_com_dis_string, DbType.StringFixedLength);
            pars.Add("p_count", p_count, DbType.Int32);
            pars.Add("p_meal_name", p_meal_name, DbType.String);
            pars.Add("p_should_pay", p_should_pay, DbType.Decimal);
            pars.Add("p_clerk_code", p_clerk_code, DbType.String);
            pars.Add("p_clerk_name", p_clerk_name, DbType.String);
            pars.Add("p_BOOK_MEAL_PRICE", p_BOOK_MEAL_PRICE, DbType.Decimal);
            pars.Add("p_BOOK_DISCONT_PRICE", p_BOOK_DISCONT_PRICE, DbType.Decimal);
            pars.Add("p_BOOK_MEAL_DISCOUNT", p_BOOK_MEAL_DISCOUNT, DbType.Decimal);
            pars.Add("p_flag", flagResult, DbType.String);
            pars.Add("p_new_reg_id", flagResult, DbType.Int32);
            // `newBarcode` is bound with the caller's value, but the direction is set to Output
            // below. After the call the procedure's value replaces it.
            pars.Add("p_new_barcode", newBarcode, DbType.String);
            pars["p_new_reg_id"].Direction = ParameterDirection.Output;
            pars["p_new_barcode"].Direction = ParameterDirection.Output;
            pars.Add("p_SF_GR_PAYID", p_SF_GR_PAYID, DbType.Int32);
            pars["p_flag"].Direction = ParameterDirection.Output;
            pars["p_flag"].Size = 100;
            // Output buffer for the assigned barcode, limited to 100 characters.
            pars["p_new_barcode"].Size = 100;
            // These four inputs are added after the output parameters. The procedure receives them
            // by the names given here.
            pars.Add("p_m_price", m_price, DbType.Decimal);
            pars.Add("p_meal_id", meal_id, DbType.Int32);
            pars.Add("p_sel_pay_type", sel_pay_type, DbType.Int32);
            // The per-combination payment prices are bound as variable-length `String`, unlike the
            // id and discount lists.
            pars.Add("p_com_price_string", p_com_paymPrice_string, DbType.String);
            oda.Open();
            // Besides the flag and id, this procedure also returns the barcode it assigned.
            int r = oda.ExecuteNonQuery(CommandType.StoredProcedure, "ins_tt_Group_tj_regist_gz", pars);
            flagResult = pars["p_flag"].Value.ToString();
            newRegId = pars["p_new_reg_id"].Value.ToString();
            // Trimmed because the returned text may carry padding. For example "T0001   " becomes
            // "T0001" before it is logged or handed back.
            newBarcode = pars["p_new_barcode"].Value.ToString().Trim();
            // Closed after all three outputs are read.
            oda.Close();
            if (flagResult != "0")
            {
                QueryParameterCollection pars2 = new QueryParameterCollection();
                pars2.Add("p_error_code", flagResult, DbType.String);
                pars2.Add("p_error_String", errString, DbType.String);
                pars2.Add("p_worker_id", workID, DbType.Int32);
                pars2["p_error_String"].Direction = ParameterDirection.Output;
                // The message buffer is 300 characters, as in the other variants.
                pars2["p_error_String"].Size = 300;

                oda.Open();
                oda.ExecuteNonQuery(CommandType.StoredProcedure, "c_error_get_string_and_ins_log", pars2);
                oda.Close();

                // On failure `newBarcode` has already been overwritten above with whatever the
                // procedure returned, and the error text is placed in `errString`.
                errString = pars2["p_error_String"].Value.ToString();
            }
            else
            {
                CheckUpBE.Jb_logBE logModel = new CheckUpBE.Jb_logBE();
                logModel.Log_type_id = Convert.ToInt32(LogTypeS.BookingOrReg);
                logModel.Operate_type_id = (int)LogItem.AddS;
                logModel.Wks_id = 3;
                logModel.Worker_id = p_create_by;
                logModel.Worker_ip = Tools.getIPAddress();
                logModel.Worker_name = wkName;
                // Logs the barcode returned by the database, not the caller's `p_barcode`, so the
                // log matches the stored registration.
                logModel.Content_before_operate = "团体登记，体检号：" + newBarcode
                    + "，套餐组合：" + com_name_string + "，组合折扣：" + p_BOOK_MEAL_DISCOUNT + "，套餐名称：" + p_meal_name;
                logModel.Content_after_operate = "";

                new LogBF().Insert(logModel, ref errString);
            }
            // This overload stops here and does not contact the checkup interface.
            return newRegId;
        }
        /// <summary>
        /// 收费项
        /// </summary>
        /// <param name="p_SF_GR_PAYID"></param>
        /// <param name="com_name_string"></param>
        /// <param name="p_com_dis_string"></param>
        /// <param name="p_com_paymPrice_string"></param>
        /// <param name="wkName"></param>
        /// <param name="p_BOOK_MEAL_PRICE"></param>
        /// <param name="p_BOOK_DISCONT_PRICE"></param>
        /// <param name="p_BOOK_MEAL_DISCOUNT"></param>
        /// <param name="p_gr_batch_id"></param>
        /// <param name="p_cid"></param>
        /// <param name="p_barcode"></param>
        /// <param name="p_trade_type_id"></param>
        /// <param name="p_create_by"></param>
        /// <param name="p_memo"></param>
        /// <param name="p_card_code"></param>
        /// <param name="p_discount"></param>
        /// <param name="p_com_id_string"></param>
        /// <param name="p_count"></param>
        /// <param name="p_meal_name"></param>
        /// <param name="p_should_pay"></param>
        /// <param name="p_clerk_code"></param>
        /// <param name="p_clerk_name"></param>
        /// <param name="errString"></param>
        /// <param name="workID"></param>
        /// <param name="meal_id"></param>
        /// <param name="m_price"></param>
        /// <param name="sel_pay_type"></param>
        /// <param name="work_type"></param>
        /// <param name="newBarcode"></param>
        /// <returns></returns>
        public string InsertClient_discount_pay(
            int p_SF_GR_PAYID,
            string com_name_string,
            string p_com_dis_string,
            string p_com_paymPrice_string,
            string wkName,
            decimal p_BOOK_MEAL_PRICE,
            decimal p_BOOK_DISCONT_PRICE,
            decimal p_BOOK_MEAL_DISCOUNT,
            int p_gr_batch_id,
            int p_cid,
            string p_barcode,
            int p_trade_type_id,
            int p_create_by,
            string p_memo,
            string p_card_code,
            decimal p_discount,
            string p_com_id_string,
            int p_count,
            string p_meal_name,
            decimal p_should_pay,
            string p_clerk_code,
            string p_clerk_name,
            ref string errString,
            int workID
            , int meal_id
            , decimal m_price
            , int sel_pay_type
            , int work_type
            , ref string newBarcode
            , int regInGroupId//记录客户端组ID
            )
        {
            // Extends the payment registration with `regInGroupId` and calls
            // `ins_tt_Group_tj_regist_200609`. After a successful insert it pushes the
            // registration to the configured checkup interface, and a rejection from the interface
            // surfaces as an exception.
            string flagResult = "0";
            string newRegId = "";

            QueryParameterCollection pars = new QueryParameterCollection();
            pars.Add("p_gr_batch_id", p_gr_batch_id, DbType.Int32);
            pars.Add("p_cid", p_cid, DbType.Int32);
            pars.Add("p_barcode", p_barcode, DbType.String);
            pars.Add("p_trade_type_id", p_trade_type_id, DbType.Int32);
            // Work type binding matches the first payment overload.
            pars.Add("p_work_type_id", work_type, DbType.Int32);
            pars.Add("p_create_by", p_create_by, DbType.Int32);
            pars.Add("p_memo", p_memo, DbType.String);
            pars.Add("p_card_code", p_card_code, DbType.String);
            pars.Add("p_discount", p_discount, DbType.Decimal);
            pars.Add("p_com_id_string", p_com_id_string, DbType.StringFixedLength);
            pars.Add("p_com_discountstr", p_com_dis_string, DbType.StringFixedLength);
            pars.Add("p_count", p_count, DbType.Int32);
            pars.Add("p_meal_name", p_meal_name, DbType.String);
            pars.Add("p_should_pay", p_should_pay, DbType.Decimal);
            pars.Add("p_clerk_code", p_clerk_code, DbType.String);
            pars.Add("p_clerk_name", p_clerk_name, DbType.String);
            pars.Add("p_BOOK_MEAL_PRICE", p_BOOK_MEAL_PRICE, DbType.Decimal);
            pars.Add("p_BOOK_DISCONT_PRICE", p_BOOK_DISCONT_PRICE, DbType.Decimal);
            pars.Add("p_BOOK_MEAL_DISCOUNT", p_BOOK_MEAL_DISCOUNT, DbType.Decimal);
            pars.Add("p_flag", flagResult, DbType.String);
            pars.Add("p_new_reg_id", flagResult, DbType.Int32);
            pars.Add("p_new_barcode", newBarcode, DbType.String);
            pars["p_new_reg_id"].Direction = ParameterDirection.Output;
            pars["p_new_barcode"].Direction = ParameterDirection.Output;
            pars.Add("p_SF_GR_PAYID", p_SF_GR_PAYID, DbType.Int32);
            pars["p_flag"].Direction = ParameterDirection.Output;
            pars["p_flag"].Size = 100;
            // Assigned barcode limited to 100 characters, as in the first payment overload.
            pars["p_new_barcode"].Size = 100;
            pars.Add("p_m_price", m_price, DbType.Decimal);
            pars.Add("p_meal_id", meal_id, DbType.Int32);
            pars.Add("p_sel_pay_type", sel_pay_type, DbType.Int32);
            pars.Add("p_com_price_string", p_com_paymPrice_string, DbType.String);
            // The only input this overload adds to the first payment overload's parameter list.
            pars.Add("p_regInGroupId", regInGroupId, DbType.Int32);
            oda.Open();
            // Its inputs are those of `ins_tt_Group_tj_regist_gz` plus the client group id. The
            // outputs are unchanged.
            int r = oda.ExecuteNonQuery(CommandType.StoredProcedure, "ins_tt_Group_tj_regist_200609", pars);
            flagResult = pars["p_flag"].Value.ToString();
            newRegId = pars["p_new_reg_id"].Value.ToString();
            // Trimmed before it is used in the log and before the interface step, so the ref
            // argument holds the trimmed value.
            newBarcode = pars["p_new_barcode"].Value.ToString().Trim();
            oda.Close();
            if (flagResult != "0")
            {
                QueryParameterCollection pars2 = new QueryParameterCollection();
                pars2.Add("p_error_code", flagResult, DbType.String);
                pars2.Add("p_error_String", errString, DbType.String);
                pars2.Add("p_worker_id", workID, DbType.Int32);
                pars2["p_error_String"].Direction = ParameterDirection.Output;
                pars2["p_error_String"].Size = 300;

                oda.Open();
                oda.ExecuteNonQuery(CommandType.StoredProcedure, "c_error_get_string_and_ins_log", pars2);
                oda.Close();

                // On failure `errString` carries the database message, and the method returns
                // early below without contacting the interface.
                errString = pars2["p_error_String"].Value.ToString();
            }
            else
            {
                CheckUpBE.Jb_logBE logModel = new CheckUpBE.Jb_logBE();
                logModel.Log_type_id = Convert.ToInt32(LogTypeS.BookingOrReg);
                logModel.Operate_type_id = (int)LogItem.AddS;
                logModel.Wks_id = 3;
                logModel.Worker_id = p_create_by;
                logModel.Worker_ip = Tools.getIPAddress();
                logModel.Worker_name = wkName;
                // As in the first payment overload, the log records the barcode returned by the
                // database.
                logModel.Content_before_operate = "团体登记，体检号：" + newBarcode
                    + "，套餐组合：" + com_name_string + "，组合折扣：" + p_BOOK_MEAL_DISCOUNT + "，套餐名称：" + p_meal_name;
                logModel.Content_after_operate = "";

                new LogBF().Insert(logModel, ref errString);
            }

            // The interface step runs only after the success branch above. The
            // choice of interface comes from a system parameter, read on every call.
            if (flagResult != "0")
            {
                // Failed registrations return the id text here, after `errString` has been set.
                return newRegId;
            }
            // A new configuration object and interface instance are created on every successful
            // registration. Nothing is cached between calls.
            InterFaceConfig config = new InterFaceConfig();
            string id = new Query_sys_para_lstBF().Get_Interface_CheckUp_Info();
            // `CheckUpConfig` picks the implementation from the parameter value read on the line
            // above.
            ICheckUp Interface = config.CheckUpConfig(id);
            // Base information is initialised before the worker name is assigned, so a worker name
            // set during initialisation would be replaced by the next line.
            Interface.InitBaseInfo();
            // The interface receives the worker's `use_key` from `jb_worker_lst`, looked up by
            // `p_create_by` with the id written directly into the SQL text.
            Interface.Worker_name = new QueryBF().GetScalar("select t.use_key from jb_worker_lst t where t.worker_id=" + p_create_by);
            // The member id and the new registration id are sent as text.
            string result = Interface.SendClinetManager(p_cid.ToString(), newRegId.ToString());
            if (!result.Equals(""))
            {
                // Raises the interface reply as the exception message. By this point `newBarcode`
                // has already been written to the caller's ref argument, and the registration and
                // its log entry already exist.
                throw new Exception(result);
            }
            // Reached only when the interface returns an empty string.
            return newRegId;
        }

        /// <summary>
        /// 收费项
        /// </summary>
        /// <param name="p_SF_GR_PAYID"></param>
        /// <param name="com_name_string"></param>
        /// <param name="p_com_dis_string"></param>
        /// <param name="p_com_paymPrice_string"></param>
        /// <param name="wkName"></param>
        /// <param name="p_BOOK_MEAL_PRICE"></param>
        /// <param name="p_BOOK_DISCONT_PRICE"></param>
        /// <param name="p_BOOK_MEAL_DISCOUNT"></param>
        /// <param name="p_gr_batch_id"></param>
        /// <param name="p_cid"></param>
        /// <param name="p_barcode"></param>
        /// <param name="p_trade_type_id"></param>
        /// <param name="p_create_by"></param>
        /// <param name="p_memo"></param>
        /// <param name="p_card_code"></param>
        /// <param name="p_discount"></param>
        /// <param name="p_com_id_string"></param>
        /// <param name="p_count"></param>
        /// <param name="p_meal_name"></param>
        /// <param name="p_should_pay"></param>
        /// <param name="p_clerk_code"></param>
        /// <param name="p_clerk_name"></param>
        /// <param name="errString"></param>
        /// <param name="workID"></param>
        /// <param name="meal_id"></param>
        /// <param name="m_price"></param>
        /// <param name="sel_pay_type"></param>
        /// <param name="strDoctorName">医生姓名</param>
        /// <param name="strDoctorPhone"></param>
        /// <returns></returns>
        public string InsertClient_discount_pay(
            int p_SF_GR_PAYID,
            string com_name_string,
            string p_com_dis_string,
            string p_com_paymPrice_string,
            string wkName,
            decimal p_BOOK_MEAL_PRICE,
            decimal p_BOOK_DISCONT_PRICE,
            decimal p_BOOK_MEAL_DISCOUNT,
            int p_gr_batch_id,
            int p_cid,
            string p_barcode,
            int p_trade_type_id,
            int p_create_by,
            string p_memo,
            string p_card_code,
            decimal p_discount,
            string p_com_id_string,
            int p_count,
            string p_meal_name,
            decimal p_should_pay,
            string p_clerk_code,
            string p_clerk_name,
            ref string errString,
            int workID
            , int meal_id
            , decimal m_price
            , int sel_pay_type
            , int work_type
            , ref string newBarcode
            , int regInGroupId//记录客户端组ID
            , string strDoctorName
            , string strDoctorPhone
            , string strBaoxiaoType
            )
        {
            // Adds doctor name, doctor phone and `strBaoxiaoType` to the client-group payment
            // registration and calls `ins_tt_Group_tj_regist_sysy`. The success and interface
            // steps match the overload above.
            string flagResult = "0";
            string newRegId = "";

            QueryParameterCollection pars = new QueryParameterCollection();
            pars.Add("p_gr_batch_id", p_gr_batch_id, DbType.Int32);
            pars.Add("p_cid", p_cid, DbType.Int32);
            pars.Add("p_barcode", p_barcode, DbType.String);
            pars.Add("p_trade_type_id", p_trade_type_id, DbType.Int32);
            // Work type is bound in the same position as in the other payment overloads.
            pars.Add("p_work_type_id", work_type, DbType.Int32);
            pars.Add("p_create_by", p_create_by, DbType.Int32);
            pars.Add("p_memo", p_memo, DbType.String);
            pars.Add("p_card_code", p_card_code, DbType.String);
            pars.Add("p_discount", p_discount, DbType.Decimal);
            pars.Add("p_com_id_string", p_com_id_string, DbType.StringFixedLength);
            pars.Add("p_com_discountstr", p_com_dis_string, DbType.StringFixedLength);
            pars.Add("p_count", p_count, DbType.Int32);
            pars.Add("p_meal_name", p_meal_name, DbType.String);
            pars.Add("p_should_pay", p_should_pay, DbType.Decimal);
            pars.Add("p_clerk_code", p_clerk_code, DbType.String);
            pars.Add("p_clerk_name", p_clerk_name, DbType.String);
            pars.Add("p_BOOK_MEAL_PRICE", p_BOOK_MEAL_PRICE, DbType.Decimal);
            pars.Add("p_BOOK_DISCONT_PRICE", p_BOOK_DISCONT_PRICE, DbType.Decimal);
            pars.Add("p_BOOK_MEAL_DISCOUNT", p_BOOK_MEAL_DISCOUNT, DbType.Decimal);
            pars.Add("p_flag", flagResult, DbType.String);
            pars.Add("p_new_reg_id", flagResult, DbType.Int32);
            pars.Add("p_new_barcode", newBarcode, DbType.String);
            pars["p_new_reg_id"].Direction = ParameterDirection.Output;
            pars["p_new_barcode"].Direction = ParameterDirection.Output;
            pars.Add("p_SF_GR_PAYID", p_SF_GR_PAYID, DbType.Int32);
            pars["p_flag"].Direction = ParameterDirection.Output;
            pars["p_flag"].Size = 100;
            // Assigned barcode limited to 100 characters.
            pars["p_new_barcode"].Size = 100;
            pars.Add("p_m_price", m_price, DbType.Decimal);
            pars.Add("p_meal_id", meal_id, DbType.Int32);
            pars.Add("p_sel_pay_type", sel_pay_type, DbType.Int32);
            pars.Add("p_com_price_string", p_com_paymPrice_string, DbType.String);
            // Client group id, as in the overload above.
            pars.Add("p_regInGroupId", regInGroupId, DbType.Int32);
            // Doctor name, doctor phone and `strBaoxiaoType` are passed as plain strings with no
            // checks on this side.
            pars.Add("p_doctor_name", strDoctorName, DbType.String);
            pars.Add("p_doctor_phone", strDoctorPhone, DbType.String);
            pars.Add("p_baoxiao_type", strBaoxiaoType, DbType.String);
            oda.Open();
            // Its inputs are the previous overload's inputs plus the three doctor fields. The
            // outputs are the same flag, id and barcode.
            int r = oda.ExecuteNonQuery(CommandType.StoredProcedure, "ins_tt_Group_tj_regist_sysy", pars);
            flagResult = pars["p_flag"].Value.ToString();
            newRegId = pars["p_new_reg_id"].Value.ToString();
            // Trimmed so the log and the caller receive the barcode without padding.
            newBarcode = pars["p_new_barcode"].Value.ToString().Trim();
            oda.Close();
            if (flagResult != "0")
            {
                QueryParameterCollection pars2 = new QueryParameterCollection();
                pars2.Add("p_error_code", flagResult, DbType.String);
                pars2.Add("p_error_String", errString, DbType.String);
                pars2.Add("p_worker_id", workID, DbType.Int32);
                pars2["p_error_String"].Direction = ParameterDirection.Output;
                pars2["p_error_String"].Size = 300;

                oda.Open();
                oda.ExecuteNonQuery(CommandType.StoredProcedure, "c_error_get_string_and_ins_log", pars2);
                oda.Close();

                // On failure `errString` holds the database message and the interface step is
                // skipped.
                errString = pars2["p_error_String"].Value.ToString();
            }
            else
            {
                CheckUpBE.Jb_logBE logModel = new CheckUpBE.Jb_logBE();
                logModel.Log_type_id = Convert.ToInt32(LogTypeS.BookingOrReg);
                logModel.Operate_type_id = (int)LogItem.AddS;
                logModel.Wks_id = 3;
                logModel.Worker_id = p_create_by;
                logModel.Worker_ip = Tools.getIPAddress();
                logModel.Worker_name = wkName;
                // Logs the database-assigned barcode. The doctor fields do not appear in the log
                // text.
                logModel.Content_before_operate = "团体登记，体检号：" + newBarcode
                    + "，套餐组合：" + com_name_string + "，组合折扣：" + p_BOOK_MEAL_DISCOUNT + "，套餐名称：" + p_meal_name;
                logModel.Content_after_operate = "";

                new LogBF().Insert(logModel, ref errString);
            }

            // As in the overload above, this step runs only on success. A non-empty
            // interface reply is thrown after the registration has been saved.
            if (flagResult != "0")
            {
                // Returns early when the flag is not "0", without contacting the interface.
                return newRegId;
            }
            InterFaceConfig config = new InterFaceConfig();
            string id = new Query_sys_para_lstBF().Get_Interface_CheckUp_Info();
            // The interface implementation is chosen from the system parameter read just above.
            ICheckUp Interface = config.CheckUpConfig(id);
            Interface.InitBaseInfo();
            // Same worker key lookup as in the overload above, keyed by `p_create_by`.
            Interface.Worker_name = new QueryBF().GetScalar("select t.use_key from jb_worker_lst t where t.worker_id=" + p_create_by);
            // The registration id sent here is the text read from `p_new_reg_id`.
            string result = Interface.SendClinetManager(p_cid.ToString(), newRegId.ToString());
            if (!result.Equals(""))
            {
                // The exception carries the interface text. The caller's `newBarcode` has already
                // been set.
                throw new Exception(result);
            }
            // Returned only when the interface reply is empty.
            return newRegId;
        }

        /// <summary>
        /// 收费项
        /// </summary>
        /// <param name="p_SF_GR_PAYID"></param>
        /// <param name="com_name_string"></param>
        /// <param name="p_com_dis_string"></param>
        /// <param name="p_com_paymPrice_string"></param>
        /// <param name="wkName"></param>
        /// <param name="p_BOOK_MEAL_PRICE"></param>
        /// <param name="p_BOOK_DISCONT_PRICE"></param>
        /// <param name="p_BOOK_MEAL_DISCOUNT"></param>
        /// <param name="p_gr_batch_id"></param>
        /// <param name="p_cid"></param>
        /// <param name="p_barcode"></param>
        /// <param name="p_trade_type_id"></param>
        /// <param name="p_create_by"></param>
        /// <param name="p_memo"></param>
        /// <param name="p_card_code"></param>
        /// <param name="p_discount"></param>
        /// <param name="p_com_id_string"></param>
        /// <param name="p_count"></param>
        /// <param name="p_meal_name"></param>
        /// <param name="p_should_pay"></param>
        /// <param name="p_clerk_code"></param>
        /// <param name="p_clerk_name"></param>
        /// <param name="errString"></param>
        /// <param name="workID"></param>
        /// <param name="meal_id"></param>
        /// <param name="m_price"></param>
        /// <param name="sel_pay_type"></param>
        /// <param name="newBarcode"></param>
        /// <returns></returns>
        public string InsertClient_discount_pay_buyongle(
            int p_SF_GR_PAYID,
            string com_name_string,
            string p_com_dis_string,
            string wkName,
            decimal p_BOOK_MEAL_PRICE,
            decimal p_BOOK_DISCONT_PRICE,
            decimal p_BOOK_MEAL_DISCOUNT,
            int p_gr_batch_id,
            int p_cid,
            string p_barcode,
            int p_trade_type_id,
            int p_create_by,
            string p_memo,
            string p_card_code,
            decimal p_discount,
            string p_com_id_string,
            int p_count,
            string p_meal_name,
            decimal p_should_pay,
            string p_clerk_code,
            string p_clerk_name,
            ref string errString,
            int workID
            , int meal_id
            , decimal m_price
            , int sel_pay_type
            , ref string newBarcode
            )
        {
            // Payment registration through `ins_tt_Group_tj_regist_3`. Unlike the other payment
            // overloads it passes no work type, combination price string or client group id, and
            // it has no interface step.
            string flagResult = "0";
            string newRegId = "";

            QueryParameterCollection pars = new QueryParameterCollection();
            pars.Add("p_gr_batch_id", p_gr_batch_id, DbType.Int32);
            pars.Add("p_cid", p_cid, DbType.Int32);
            pars.Add("p_barcode", p_barcode, DbType.String);
            pars.Add("p_trade_type_id", p_trade_type_id, DbType.Int32);
            // No `p_work_type_id` is added in this variant. The create-by id follows the trade
            // type directly.
            pars.Add("p_create_by", p_create_by, DbType.Int32);
            pars.Add("p_memo", p_memo, DbType.String);
            pars.Add("p_card_code", p_card_code, DbType.String);
            pars.Add("p_discount", p_discount, DbType.Decimal);
            pars.Add("p_com_id_string", p_com_id_string, DbType.StringFixedLength);
            pars.Add("p_com_discountstr", p_com_dis_string, DbType.StringFixedLength);
            pars.Add("p_count", p_count, DbType.Int32);
            pars.Add("p_meal_name", p_meal_name, DbType.String);
            pars.Add("p_should_pay", p_should_pay, DbType.Decimal);
            pars.Add("p_clerk_code", p_clerk_code, DbType.String);
            pars.Add("p_clerk_name", p_clerk_name, DbType.String);
            pars.Add("p_BOOK_MEAL_PRICE", p_BOOK_MEAL_PRICE, DbType.Decimal);
            pars.Add("p_BOOK_DISCONT_PRICE", p_BOOK_DISCONT_PRICE, DbType.Decimal);
            pars.Add("p_BOOK_MEAL_DISCOUNT", p_BOOK_MEAL_DISCOUNT, DbType.Decimal);
            pars.Add("p_flag", flagResult, DbType.String);
            pars.Add("p_new_reg_id", flagResult, DbType.Int32);
            // The barcode output is set up as in the other payment overloads, with its direction
            // and 100-character size set below.
            pars.Add("p_new_barcode", newBarcode, DbType.String);
            pars["p_new_reg_id"].Direction = ParameterDirection.Output;
            pars["p_new_barcode"].Direction = ParameterDirection.Output;
            pars.Add("p_SF_GR_PAYID", p_SF_GR_PAYID, DbType.Int32);
            pars["p_flag"].Direction = ParameterDirection.Output;
            pars["p_flag"].Size = 100;
            pars["p_new_barcode"].Size = 100;
            pars.Add("p_m_price", m_price, DbType.Decimal);
            pars.Add("p_meal_id", meal_id, DbType.Int32);
            // This is the last input. The list stops at payment type, without the price string.
            pars.Add("p_sel_pay_type", sel_pay_type, DbType.Int32);
            oda.Open();
            // Takes the same inputs as `ins_tt_Group_tj_regist_gz` except the work type and price
            // string.
            int r = oda.ExecuteNonQuery(CommandType.StoredProcedure, "ins_tt_Group_tj_regist_3", pars);
            flagResult = pars["p_flag"].Value.ToString();
            newRegId = pars["p_new_reg_id"].Value.ToString();
            // The assigned barcode is trimmed and written to the ref argument on both branches.
            newBarcode = pars["p_new_barcode"].Value.ToString().Trim();
            oda.Close();
            if (flagResult != "0")
            {
                QueryParameterCollection pars2 = new QueryParameterCollection();
                pars2.Add("p_error_code", flagResult, DbType.String);
                pars2.Add("p_error_String", errString, DbType.String);
                pars2.Add("p_worker_id", workID, DbType.Int32);
                pars2["p_error_String"].Direction = ParameterDirection.Output;
                pars2["p_error_String"].Size = 300;

                oda.Open();
                oda.ExecuteNonQuery(CommandType.StoredProcedure, "c_error_get_string_and_ins_log", pars2);
                oda.Close();

                // The looked-up message replaces `errString` on failure.
                errString = pars2["p_error_String"].Value.ToString();
            }
            else
            {
                CheckUpBE.Jb_logBE logModel = new CheckUpBE.Jb_logBE();
                logModel.Log_type_id = Convert.ToInt32(LogTypeS.BookingOrReg);
                logModel.Operate_type_id = (int)LogItem.AddS;
                logModel.Wks_id = 3;
                logModel.Worker_id = p_create_by;
                logModel.Worker_ip = Tools.getIPAddress();
                logModel.Worker_name = wkName;
                // The log records the barcode returned by the database.
                logModel.Content_before_operate = "团体登记，体检号：" + newBarcode
                    + "，套餐组合：" + com_name_string + "，组合折扣：" + p_BOOK_MEAL_DISCOUNT + "，套餐名称：" + p_meal_name;
                logModel.Content_after_operate = "";

                new LogBF().Insert(logModel, ref errString);
            }
            // The id text is returned directly. No external interface is called.
            return newRegId;
        }
        /// <summary>
        /// 执业客户端使用
        /// </summary>
        /// <param name="p_SF_GR_PAYID"></param>
        /// <param name="com_name_string"></param>
        /// <param name="p_com_dis_string"></param>
        /// <param name="wkName"></param>
        /// <param name="p_BOOK_MEAL_PRICE"></param>
        /// <param name="p_BOOK_DISCONT_PRICE"></param>
        /// <param name="p_BOOK_MEAL_DISCOUNT"></param>
        /// <param name="p_gr_batch_id"></param>
        /// <param name="p_cid"></param>
        /// <param name="p_barcode"></param>
        /// <param name="p_trade_type_id"></param>
        /// <param name="p_create_by"></param>
        /// <param name="p_memo"></param>
        /// <param name="p_card_code"></param>
        /// <param name="p_discount"></param>
        /// <param name="p_com_id_string"></param>
        /// <param name="p_count"></param>
        /// <param name="p_meal_name"></param>
        /// <param name="p_should_pay"></param>
        /// <param name="p_clerk_code"></param>
        /// <param name="p_clerk_name"></param>
        /// <param name="errString"></param>
        /// <param name="workID"></param>
        /// <param name="jclb"></param>
        /// <param name="jhgl"></param>
        /// <returns></returns>
        public string InsertZhiyeClient(
            int p_SF_GR_PAYID,
            string com_name_string,
            string p_com_dis_string,
            string wkName,
            decimal p_BOOK_MEAL_PRICE,
            decimal p_BOOK_DISCONT_PRICE,
            decimal p_BOOK_MEAL_DISCOUNT,
            int p_gr_batch_id,
            int p_cid,
            string p_barcode,
            int p_trade_type_id,
            int p_create_by,
            string p_memo,
            string p_card_code,
            decimal p_discount,
            string p_com_id_string,
            int p_count,
            string p_meal_name,
            decimal p_should_pay,
            string p_clerk_code,
            string p_clerk_name,
            ref string errString,
            int workID,
            int jclb,
            int jhgl
            )
        {
            // Registration through `ins_tt_Group_tj_regist_Zhiye`, adding the integer inputs
            // `jclb` and `jhgl` to the discount variant's parameters. It returns no new barcode.
            string flagResult = "0";
            string newRegId = "";

            QueryParameterCollection pars = new QueryParameterCollection();
            pars.Add("p_gr_batch_id", p_gr_batch_id, DbType.Int32);
            pars.Add("p_cid", p_cid, DbType.Int32);
            pars.Add("p_barcode", p_barcode, DbType.String);
            pars.Add("p_trade_type_id", p_trade_type_id, DbType.Int32);
            pars.Add("p_create_by", p_create_by, DbType.Int32);
            pars.Add("p_memo", p_memo, DbType.String);
            pars.Add("p_card_code", p_card_code, DbType.String);
            pars.Add("p_discount", p_discount, DbType.Decimal);
            pars.Add("p_com_id_string", p_com_id_string, DbType.StringFixedLength);
            // The discount list is bound as fixed-length text, as in `InsertClient_discount`.
            pars.Add("p_com_discountstr", p_com_dis_string, DbType.StringFixedLength);
            pars.Add("p_count", p_count, DbType.Int32);
            pars.Add("p_meal_name", p_meal_name, DbType.String);
            pars.Add("p_should_pay", p_should_pay, DbType.Decimal);
            pars.Add("p_clerk_code", p_clerk_code, DbType.String);
            pars.Add("p_clerk_name", p_clerk_name, DbType.String);
            pars.Add("p_BOOK_MEAL_PRICE", p_BOOK_MEAL_PRICE, DbType.Decimal);
            pars.Add("p_BOOK_DISCONT_PRICE", p_BOOK_DISCONT_PRICE, DbType.Decimal);
            pars.Add("p_BOOK_MEAL_DISCOUNT", p_BOOK_MEAL_DISCOUNT, DbType.Decimal);
            // `jclb` and `jhgl` are passed unchanged as 32-bit integers.
            pars.Add("p_jclb", jclb, DbType.Int32);
            pars.Add("p_jhgl", jhgl, DbType.Int32);
            pars.Add("p_flag", flagResult, DbType.String);
            // The registration id output is set up as in the other variants.
            pars.Add("p_new_reg_id", flagResult, DbType.Int32);
            pars["p_new_reg_id"].Direction = ParameterDirection.Output;
            pars.Add("p_SF_GR_PAYID", p_SF_GR_PAYID, DbType.Int32);
            pars["p_flag"].Direction = ParameterDirection.Output;
            pars["p_flag"].Size = 100;

            oda.Open();
            // Its inputs are those of `ins_tt_Group_tj_regist_1` plus `p_jclb` and `p_jhgl`.
            int r = oda.ExecuteNonQuery(CommandType.StoredProcedure, "ins_tt_Group_tj_regist_Zhiye", pars);
            flagResult = pars["p_flag"].Value.ToString();
            newRegId = pars["p_new_reg_id"].Value.ToString();

            oda.Close();
            // The same error-message path as the other registration methods.
            if (flagResult != "0")
            {
                QueryParameterCollection pars2 = new QueryParameterCollection();
                pars2.Add("p_error_code", flagResult, DbType.String);
                pars2.Add("p_error_String", errString, DbType.String);
                pars2.Add("p_worker_id", workID, DbType.Int32);
                pars2["p_error_String"].Direction = ParameterDirection.Output;
                pars2["p_error_String"].Size = 300;

                oda.Open();
                oda.ExecuteNonQuery(CommandType.StoredProcedure, "c_error_get_string_and_ins_log", pars2);
                oda.Close();

                // The caller's `errString` receives the message for the flag code.
                errString = pars2["p_error_String"].Value.ToString();
            }
            else
            {
                CheckUpBE.Jb_logBE logModel = new CheckUpBE.Jb_logBE();
                logModel.Log_type_id = Convert.ToInt32(LogTypeS.BookingOrReg);
                logModel.Operate_type_id = (int)LogItem.AddS;
                logModel.Wks_id = 3;
                logModel.Worker_id = p_create_by;
                logModel.Worker_ip = Tools.getIPAddress();
                logModel.Worker_name = wkName;
                // Logs the caller's `p_barcode`, because this variant does not read a barcode
                // back.
                logModel.Content_before_operate = "团体登记，体检号：" + p_barcode + "，套餐组合：" + com_name_string + "，组合折扣：" + p_BOOK_MEAL_DISCOUNT + "，套餐名称：" + p_meal_name;
                logModel.Content_after_operate = "";

                new LogBF().Insert(logModel, ref errString);
            }
            // The id text is returned on both branches.
            return newRegId;
        }

        /// <summary>
        /// Moves a registration to another batch of the same group. The batch is found by its
        /// number within the group, and the method returns true only when the update changed at
        /// least one row.
        /// </summary>
        public bool Update_tt_groupBatch_byregid(int reg_id, int group_id, int newBatch, int wkid)
        {
            // One query object serves both the lookup and the update.
            QueryBF query = new QueryBF();
            // Finds the batch's key from the group id and batch number. For example group 12 with
            // batch number 2 might yield `gr_batch_id` 57.
            DataTable batchTable = query.GetTable("select gr_batch_id from TT_GR_BATCH t where group_id = " + group_id + " and grbatch = " + newBatch);
            // No matching batch means nothing is updated and the method returns false.
            if (batchTable.Rows.Count > 0)
            {
                // Uses the first row returned. The lookup has no ORDER BY, so if several batches
                // share the number the chosen one is not fixed. `MODIFY_BY` records `wkid`.
                string sql = "update TT_GR_BATCHL_REG set MODIFY_BY = " + wkid + " , gr_batch_id = " + Convert.ToInt32(batchTable.Rows[0]["gr_batch_id"]) + " where reg_id = " + reg_id;
                // `execSql` returns an affected-row count. Zero, for example for a `reg_id` with
                // no row, falls through to false.
                if (query.execSql(sql) > 0)
                {
                    return true;
                }
            }
            // Reached when the batch is missing or the update touched no rows.
            return false;
        }

    }
}
