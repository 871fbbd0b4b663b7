/*
 * Reads and writes charging and account records in an Oracle database for individual and group
 * registrations, and turns result tables into summary tables and text reports. Fixed lookups and
 * single-key reads bind their values through a QueryParameterCollection and run on oda between
 * Open and Close. Most report queries instead splice ids, escaped literals or caller-built
 * condition fragments into the SQL text and run it through query.GetTable. Inserts of payment
 * records, group checkout rows and the batch reassignment go through stored procedures that answer
 * in a string output parameter p_flag, where "0" means success; a few column updates run as plain
 * bound UPDATE statements. The summary builders take DataTables from the caller and depend on
 * their Chinese column names.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Data;
using Websharp.Data;
using CommonHelper;

namespace CheckUpBF
{
    public class AccountBF
    {
        /// <summary>
        /// Shared OracleDataAccess used by the bound reads, the UPDATE statements, the
        /// stored-procedure calls and several report helpers. Most callers open it, run one command
        /// and close it; GetSFForJF and GetYwySFForJF keep it open while their per-row helpers run
        /// further commands on it.
        /// </summary>
        OracleDataAccess oda = null;
        /// <summary>
        /// QueryBF instance that runs ready-built SQL text through GetTable, GetScalar and
        /// GetDouble2. The summary builders also use it to filter in-memory tables with
        /// GetCondisonTable and to count with getCountDistinct.
        /// </summary>
        QueryBF query = null;
        /// <summary>
        /// Used only by GroupReg, where GetTabelToString turns each small lookup table into one
        /// display string for a cell.
        /// </summary>
        Common.Tools tool = null;
        /// <summary>
        /// SQL fragments that GroupReg appends directly after "where gr_batch_id = n", so each one
        /// starts with a space and an "and". jiaoFei selects pay_type_id 1 or 3 and tuiFei selects
        /// 2 or 4; GroupReg subtracts the second sum from the first.
        /// </summary>
        private string jiaoFei = " and pay_type_id in (1,3)";
        private string tuiFei = " and pay_type_id  in (2,4)";
        /// <summary>
        /// Each AccountBF owns its own data-access, query and tool objects. No method here creates
        /// them again, so one instance keeps a single connection wrapper for its whole lifetime.
        /// </summary>
        public AccountBF()
        {
            oda = new OracleDataAccess();
            query = new QueryBF();
            tool = new Common.Tools();
        }

        /// <summary>
        /// 转义SQL字符串常量中的单引号
        /// </summary>
        private static string EscapeSqlLiteral(string value)
        {
            // Doubles every single quote so a value can sit inside a '...' SQL literal; for
            // example "a'b" becomes "a''b". A null stays null, and concatenating a null string in
            // C# adds nothing. So a null barcode produces barcode = '' in the query text, which
            // Oracle treats as NULL, and no rows match. Only values placed between quotes pass
            // through here; condition fragments such as strSql or dateString are appended as
            // given.
            return value == null ? null : value.Replace("'", "''");
        }


        /// <summary>
        /// 获取支付方式信息
        /// </summary>
        /// <returns></returns>
        public DataTable GetZFFS(int pay_mode_id)
        {
            // Selects the sf_pay_mode rows whose pay_mode_id equals the argument, using a fixed
            // column list. Callers that read columns by name depend on these names. An unknown id
            // gives a table with no rows.
            string sql = "select  pay_mode_id " +
            ", create_by " +
            ", modify_by " +
            ", use_state_id " +
            ", pay_mode_name " +
            ", memo " +
            ", place " +
            ", pym " +
            ", key " +
            ", can_del " +
            ", is_show " +
            ", is_defalt_show " +
            ", create_time " +
            ", modify_time " +
            "from sf_pay_mode " +
            "where pay_mode_id = :pay_mode_id";

            QueryParameterCollection pc = new QueryParameterCollection();
            pc.Add("pay_mode_id", pay_mode_id, DbType.Int32);

            DataSet ds = new DataSet();

            oda.Open();

            // pc always holds the one parameter added above, so the bound overload runs. The else
            // branch is reached only when the collection is empty, as in the lookups that add no
            // parameters.
            if (pc.Count > 0)
            { ds = oda.ExecuteDataset(CommandType.Text, sql, pc); }
            else
            {
                ds = oda.ExecuteDataset(CommandType.Text, sql);
            }

            // ExecuteDataset has already returned a filled DataSet, so the table stays readable
            // after Close.
            oda.Close();

            return ds.Tables[0];
        }

        public int UpdateCheckZFFS(int zffsID, int payDetailID, string cardCode,string memo)
        {
            int result = 0;
            string sql = "";
            // Rewrites the pay mode, card code and memo of one sf_check_pay_detail row, chosen by
            // check_pay_detail_id; zffsID goes into pay_mode_id. Each :name in the text has a
            // matching entry added to pc.
            sql = "update sf_check_pay_detail set pay_mode_id = :zffsID,card_code = :cardCode,memo = :memo where check_pay_detail_id= :payDetailID";
            QueryParameterCollection pc = new QueryParameterCollection();
            pc.Add("zffsID", zffsID, DbType.Int32);
            pc.Add("payDetailID", payDetailID, DbType.Int32);
            pc.Add("cardCode", cardCode, DbType.String);
            pc.Add("memo", memo, DbType.String);

            DataSet ds = new DataSet();

            oda.Open();

            if (pc.Count > 0)
            { result = oda.ExecuteNonQuery(CommandType.Text, sql, pc); }
            else
            {
                result = oda.ExecuteNonQuery(CommandType.Text, sql);
            }
            oda.Close();
            // The value is ExecuteNonQuery's count of updated rows. It is 0 when no detail row has
            // that id, and 1 when the id is a unique key.
            return result;

        }

        public int UpdateGRZFFS(int zffsID, int payDetailID, string kpCode, string memo)
        {
            int result = 0;
            string sql = "";
            // Same update pattern on sf_gr_pay_detail, keyed by gr_pay_detail_id. Here kpCode is
            // written to bill_code rather than to a card_code column.
            sql = "update sf_gr_pay_detail set pay_mode_id = :zffsID, bill_code = :kpCode,memo = :memo where gr_pay_detail_id= :payDetailID";
            QueryParameterCollection pc = new QueryParameterCollection();
            pc.Add("zffsID", zffsID, DbType.Int32);
            pc.Add("payDetailID", payDetailID, DbType.Int32);
            pc.Add("kpCode", kpCode, DbType.String);
            pc.Add("memo", memo, DbType.String);

            DataSet ds = new DataSet();

            oda.Open();

            if (pc.Count > 0)
            { result = oda.ExecuteNonQuery(CommandType.Text, sql, pc); }
            else
            {
                result = oda.ExecuteNonQuery(CommandType.Text, sql);
            }
            oda.Close();
            return result;
        }


        public int UpdateSf_gr_Pay_Memo(int batchID)
        {
            int result = 0;
            string sql = "";
            // Writes the fixed memo '已结账' on every sf_gr_pay row of the batch, not just one, and
            // returns how many rows it changed. Running it twice leaves the same memo and returns
            // the same count.
            sql = "update sf_gr_pay set memo = '已结账' where gr_batch_id= :batchID";
            QueryParameterCollection pc = new QueryParameterCollection();
            pc.Add("batchID", batchID, DbType.Int32);

            DataSet ds = new DataSet();

            oda.Open();

            if (pc.Count > 0)
            { result = oda.ExecuteNonQuery(CommandType.Text, sql, pc); }
            else
            {
                result = oda.ExecuteNonQuery(CommandType.Text, sql);
            }
            oda.Close();
            return result;
        }



        /// <summary>
        /// 获取支付方式信息
        /// </summary>
        /// <returns></returns>
        public DataTable GetZFFSAll()
        {

            // Reads every pay mode from the view V_SF_PAY_MODE with no filter, so rows are not
            // limited by is_show or use state. The view adds three *_NAME columns that the
            // base-table query in GetZFFS does not select.
            string sql = "select  PAY_MODE_ID , CREATE_BY , MODIFY_BY , USE_STATE_ID , PAY_MODE_NAME , MEMO , PLACE , PYM , KEY , CAN_DEL , IS_SHOW , IS_DEFALT_SHOW , CREATE_TIME , MODIFY_TIME , USE_STATE_NAME , CREATE_BY_NAME , MODIFY_BY_NAME from V_SF_PAY_MODE";

            QueryParameterCollection pc = new QueryParameterCollection();


            DataSet ds = new DataSet();

            oda.Open();

            // Nothing is ever added to pc here, so the unbound ExecuteDataset overload runs.
            if (pc.Count > 0)
            { ds = oda.ExecuteDataset(CommandType.Text, sql, pc); }
            else
            {
                ds = oda.ExecuteDataset(CommandType.Text, sql);
            }

            oda.Close();

            return ds.Tables[0];
        }


        /// <summary>
        /// 获取支付方式信息
        /// </summary>
        /// <returns></returns>
        public DataTable GetZFLX()
        {

            DataTable tableZFLX = null;


            return tableZFLX;
        }


        /// <summary>
        /// 获取支付方式信息
        /// </summary>
        /// <returns></returns>
        public DataTable GetPayType()
        {

            // Only rows with is_show = 1 are returned. Sorting by is_defalt_show descending puts
            // the rows with the largest flag value first, so a caller that takes row 0 gets one of
            // them.
            string sql = "select  PAY_TYPE_ID , CREATE_BY , MODIFY_BY , USE_STATE_ID , PAY_TYPE_NAME , MEMO , PLACE , PYM , KEY , CAN_DEL , IS_SHOW , IS_DEFALT_SHOW , CREATE_TIME , MODIFY_TIME from SF_PAY_TYPE  where is_show=1 order by is_defalt_show desc";

            QueryParameterCollection pc = new QueryParameterCollection();


            DataSet ds = new DataSet();

            oda.Open();

            if (pc.Count > 0)
            { ds = oda.ExecuteDataset(CommandType.Text, sql, pc); }
            else
            {
                ds = oda.ExecuteDataset(CommandType.Text, sql);
            }

            oda.Close();

            return ds.Tables[0];
        }


        /// <summary>
        /// 获取支付方式信息
        /// </summary>
        /// <returns></returns>
        public DataTable GetPayKindAll()
        {

            // Reads all pay kinds from V_SF_PAY_KIND with no filter and no ORDER BY, so the row
            // order is whatever the database returns.
            string sql = "select  PYM , PLACE , TABLE_NAME , PAY_KIND_NAME , USE_STATE_ID , PAY_KIND_ID , CREATE_BY , MODIFY_BY , MEMO , KEY , CAN_DEL , IS_SHOW , IS_DEFALT_SHOW , CREATE_TIME , MODIFY_TIME from V_SF_PAY_KIND";

            QueryParameterCollection pc = new QueryParameterCollection();


            DataSet ds = new DataSet();

            oda.Open();

            if (pc.Count > 0)
            { ds = oda.ExecuteDataset(CommandType.Text, sql, pc); }
            else
            {
                ds = oda.ExecuteDataset(CommandType.Text, sql);//没有where条件
            }

            oda.Close();

            return ds.Tables[0];
        }


        #region 个人应收管理


        /// <summary>
        /// 获取个人所有应收费信息
        /// </summary>
        /// <returns></returns>
        public DataTable GetGRYSAll()
        {


            // Reads every row of V_ACCOUNT_TJ_GR_YS_BYISRECEIVE. Nothing in the text limits the
            // result, so its size depends only on the view.
            string sql = "select  CCODE , NAME , BIRTHDAY , SEX_NAME , ACCOUNT_CODE , PAY_TYPE_NAME , PAY_KIND_NAME , CREATE_BY , TABLE_RECORD_ID , CREATE_TIME , RECEIVABLE , IS_RECEIVE from V_ACCOUNT_TJ_GR_YS_BYISRECEIVE";


            QueryParameterCollection pc = new QueryParameterCollection();

            DataSet ds = new DataSet();

            oda.Open();

            if (pc.Count > 0)
            { ds = oda.ExecuteDataset(CommandType.Text, sql, pc); }
            else
            {
                ds = oda.ExecuteDataset(CommandType.Text, sql);
            }

            oda.Close();

            return ds.Tables[0];
        }



        public DataTable GetGRTJYSByTableRecordId(int TABLE_RECORD_ID)
        {
            // Same columns as GetGRYSAll, narrowed to one TABLE_RECORD_ID bound as Int32.
            string sql = "select  CCODE , NAME , BIRTHDAY , SEX_NAME , ACCOUNT_CODE , PAY_TYPE_NAME , PAY_KIND_NAME , CREATE_BY , TABLE_RECORD_ID , CREATE_TIME , RECEIVABLE , IS_RECEIVE from V_ACCOUNT_TJ_GR_YS_BYISRECEIVE where TABLE_RECORD_ID = :TABLE_RECORD_ID";

            QueryParameterCollection pc = new QueryParameterCollection();

            pc.Add("TABLE_RECORD_ID", TABLE_RECORD_ID, DbType.Int32);

            DataSet ds = new DataSet();

            oda.Open();

            if (pc.Count > 0)
            { ds = oda.ExecuteDataset(CommandType.Text, sql, pc); }
            else
            {
                ds = oda.ExecuteDataset(CommandType.Text, sql);
            }

            oda.Close();

            return ds.Tables[0];
        }



        /// <summary>
        /// 获取个人未发生应收费信息
        /// </summary>
        /// <returns></returns>
        public DataTable GetNoReceiveByAccountCode(string ACCOUNT_CODE)
        {
            // Lists the receivables of one account whose is_receive is 0 or 2. RECEIVABLE is
            // rounded to two decimals in SQL; for example 12.345 becomes 12.35 under Oracle ROUND.
            // The selected ids (account_should_pay_id, ACCOUNT_ID, TABLE_RECORD_ID, PAY_KIND_ID,
            // PAY_TYPE_ID) line up with parameters of InsertAccountMoneyDetail.
            string sql = "select account_should_pay_id,ACCOUNT_ID, ACCOUNT_CODE , CREATE_TIME ,  round(RECEIVABLE,2) RECEIVABLE , IS_RECEIVE , PAY_KIND_NAME , TABLE_NAME , PAY_TYPE_NAME ,PAY_TYPE_ID, CREATE_BY , TABLE_RECORD_ID , PAY_KIND_ID from V_ACCOUNT_SHOULD_PAY_NORECEIVE where ACCOUNT_CODE = :ACCOUNT_CODE and (is_receive = 0 or is_receive=2)";

            QueryParameterCollection pc = new QueryParameterCollection();

            pc.Add("ACCOUNT_CODE", ACCOUNT_CODE, DbType.String);

            DataSet ds = new DataSet();

            oda.Open();

            if (pc.Count > 0)
            { ds = oda.ExecuteDataset(CommandType.Text, sql, pc); }
            else
            {
                ds = oda.ExecuteDataset(CommandType.Text, sql);
            }

            oda.Close();


            return ds.Tables[0];
        }

        /// <summary>
        /// 获取个人未发生应收费信息
        /// </summary>
        /// <returns></returns>
        public DataTable GetNoReceiveByGroupKhBarcode(string Group_KH_Barcode)
        {
            // Same receivable columns and is_receive filter, but it picks the records whose
            // table_record_id appears in V_GROUP_KH_ACCOUNT_INFO for the given 体检号. The result is
            // therefore not limited to one ACCOUNT_CODE.
            string sql = "select account_should_pay_id,ACCOUNT_ID, ACCOUNT_CODE , CREATE_TIME ,  round(RECEIVABLE,2) RECEIVABLE , IS_RECEIVE , PAY_KIND_NAME , TABLE_NAME , PAY_TYPE_NAME ,PAY_TYPE_ID, CREATE_BY , TABLE_RECORD_ID , PAY_KIND_ID from V_ACCOUNT_SHOULD_PAY_NORECEIVE where table_record_id in(select t.table_record_id from V_GROUP_KH_ACCOUNT_INFO t where 体检号 = :Group_KH_Barcode) and  (is_receive = 0 or is_receive=2)";

            QueryParameterCollection pc = new QueryParameterCollection();

            pc.Add("Group_KH_Barcode", Group_KH_Barcode, DbType.String);

            DataSet ds = new DataSet();

            oda.Open();

            if (pc.Count > 0)
            { ds = oda.ExecuteDataset(CommandType.Text, sql, pc); }
            else
            {
                ds = oda.ExecuteDataset(CommandType.Text, sql);
            }

            oda.Close();


            return ds.Tables[0];
        }

        public int GetNoReceiveRegIDByGroupKhBarcode(string Group_KH_Barcode)
        {
            // Maps a barcode to its reg_id through TJ_REGIST.
            string sql = "select reg_id from TJ_REGIST where BARCODE = :Group_KH_Barcode";

            QueryParameterCollection pc = new QueryParameterCollection();

            pc.Add("Group_KH_Barcode", Group_KH_Barcode, DbType.String);

            DataSet ds = new DataSet();

            oda.Open();

            if (pc.Count > 0)
            { ds = oda.ExecuteDataset(CommandType.Text, sql, pc); }
            else
            {
                ds = oda.ExecuteDataset(CommandType.Text, sql);
            }

            oda.Close();

            // Returns the first row's reg_id through StaticTool.ToInt, or 0 when the barcode is
            // not found. 0 therefore also means "no registration".
            if (ds.Tables[0].Rows.Count > 0)
            {
                return CommonAccess.StaticTool.ToInt(ds.Tables[0].Rows[0][0]);
            }
            else return 0;
        }


        public string GetGrAccountCodeByCcode(string ccode)
        {
            string account_code = "";

            // Reuses the receivable query keyed by 体检号 only to pick out an ACCOUNT_CODE.
            // RECEIVABLE is rounded to one decimal here, though that column is never read. The
            // \r\n inside the text is plain whitespace to Oracle.
            string sql = "select account_should_pay_id,ACCOUNT_ID, ACCOUNT_CODE , CREATE_TIME ,  round(RECEIVABLE,1) RECEIVABLE , IS_RECEIVE , PAY_KIND_NAME , TABLE_NAME , PAY_TYPE_NAME ,PAY_TYPE_ID, CREATE_BY , TABLE_RECORD_ID , PAY_KIND_ID from V_ACCOUNT_SHOULD_PAY_NORECEIVE  t\r\nwhere t.table_record_id in(select t.table_record_id from V_GROUP_KH_ACCOUNT_INFO t where 体检号 = :ccode) and  (is_receive = 0 or is_receive=2)";
            QueryParameterCollection pc = new QueryParameterCollection();


            pc.Add("ccode", ccode, DbType.String);

            DataSet ds = new DataSet();

            oda.Open();

            if (pc.Count > 0)
            { ds = oda.ExecuteDataset(CommandType.Text, sql, pc); }
            else
            {
                ds = oda.ExecuteDataset(CommandType.Text, sql);
            }

            oda.Close();

            // Only the first returned row is used. Rows whose is_receive is not 0 or 2 never
            // qualify, so a code whose receivables have other states also returns the empty
            // string.
            if (ds.Tables[0].Rows.Count > 0)
            {
                account_code = ds.Tables[0].Rows[0]["ACCOUNT_CODE"].ToString();
            }

            return account_code;
        }

        public string GetGrAccountCodeByBarcode(string barcode)
        {
            string account_code = "";
            return account_code;
        }


        public string GetAccountCodeByBarcode(string barcode)
        {
            string account_code = "";
            // Looks up the account for a barcode in v_account_by_ccodeorbarcode, restricted to
            // is_default_account = 1. The empty string means no default account was found.
            string sql = "select ACCOUNT_CODE from v_account_by_ccodeorbarcode where BARCODE = :barcode and is_default_account = 1";
            QueryParameterCollection pc = new QueryParameterCollection();

            pc.Add("barcode", barcode, DbType.String);

            DataSet ds = new DataSet();

            oda.Open();

            if (pc.Count > 0)
            { ds = oda.ExecuteDataset(CommandType.Text, sql, pc); }
            else
            {
                ds = oda.ExecuteDataset(CommandType.Text, sql);
            }

            oda.Close();

            if (ds.Tables[0].Rows.Count > 0)
            {
                account_code = ds.Tables[0].Rows[0]["ACCOUNT_CODE"].ToString();
            }

            return account_code;
        }


        public string GetAccountCodeByCcode(string ccode)
        {
            string account_code = "";
            // Same lookup as GetAccountCodeByBarcode, keyed by CCODE instead of BARCODE.
            string sql = "select  ACCOUNT_CODE from v_account_by_ccodeorbarcode where CCODE = :ccode and is_default_account = 1";
            QueryParameterCollection pc = new QueryParameterCollection();


            pc.Add("ccode", ccode, DbType.String);

            DataSet ds = new DataSet();

            oda.Open();

            if (pc.Count > 0)
            { ds = oda.ExecuteDataset(CommandType.Text, sql, pc); }
            else
            {
                ds = oda.ExecuteDataset(CommandType.Text, sql);
            }

            oda.Close();

            if (ds.Tables[0].Rows.Count > 0)
            {
                account_code = ds.Tables[0].Rows[0]["ACCOUNT_CODE"].ToString();
            }
            return account_code;
        }


        public string GetAccountCodeByCard(string card)
        {
            string account_code = "";

            return account_code;
        }


        public string GetAccountCodeBySFZH(string identity_card)
        {
            string account_code = "";
            // Unlike the barcode and ccode lookups, this query has no is_default_account
            // condition. When one identity card maps to several accounts, the first row the
            // database returns decides the result.
            string sql = "select  CCODE , IS_DEFAULT_ACCOUNT , ACCOUNT_CODE , BARCODE , IDENTITY_CARD from v_account_by_ccodeorbarcode where IDENTITY_CARD = :identity_card";
            QueryParameterCollection pc = new QueryParameterCollection();

            pc.Add("identity_card", identity_card, DbType.String);

            DataSet ds = new DataSet();

            oda.Open();

            if (pc.Count > 0)
            { ds = oda.ExecuteDataset(CommandType.Text, sql, pc); }
            else
            {
                ds = oda.ExecuteDataset(CommandType.Text, sql);
            }

            oda.Close();
            if (ds.Tables[0].Rows.Count > 0)
            {
                account_code = ds.Tables[0].Rows[0]["ACCOUNT_CODE"].ToString();
            }
            return account_code;
        }


        /// <summary>
        /// 获取个人未发生应收费信息
        /// </summary>
        /// <returns></returns>
        public DataTable GetIsReceiveByAccountCode(string ACCOUNT_CODE)
        {
            // Reads V_ACCOUNT_SHOULD_PAY_ISRECEIVE for one account, with no is_receive condition
            // in the text; any filtering comes from the view itself.
            string sql = "select  ACCOUNT_CODE , CREATE_TIME , RECEIVABLE , IS_RECEIVE , PAY_KIND_NAME , TABLE_NAME , PAY_TYPE_NAME ,PAY_TYPE_ID, CREATE_BY , TABLE_RECORD_ID , PAY_KIND_ID from V_ACCOUNT_SHOULD_PAY_ISRECEIVE where ACCOUNT_CODE = :ACCOUNT_CODE";

            QueryParameterCollection pc = new QueryParameterCollection();

            pc.Add("ACCOUNT_CODE", ACCOUNT_CODE, DbType.String);

            DataSet ds = new DataSet();

            oda.Open();

            if (pc.Count > 0)
            { ds = oda.ExecuteDataset(CommandType.Text, sql, pc); }
            else
            {
                ds = oda.ExecuteDataset(CommandType.Text, sql);
            }

            oda.Close();


            return ds.Tables[0];
        }


        /// <summary>
        /// 获取默认账号的已结账账单信息
        /// </summary>
        /// <param name="type">类型（1：客户编号；2：姓名；3：年龄；4：预约单号；）</param>
        /// <param name="selectValue">查询的值</param>
        /// <returns></returns>
        public DataTable GetDSF(int type, string selectContext, string selectValue)
        {
            DataTable tableDSF = null;
            return tableDSF;
        }


        /// <summary>
        /// 获取默认账号的已结账账单信息
        /// </summary>
        /// <param name="type">类型（1：客户编号；2：姓名；3：年龄；4：预约单号；）</param>
        /// <param name="selectValue">查询的值</param>
        /// <returns></returns>
        public DataTable GetYSF(int type, string selectContext, string selectValue)
        {
            DataTable tableDSF = null;

            return tableDSF;
        }

        /// <summary>
        /// 添加账户金额信息
        /// </summary>
        /// <param name="p_account_id">账单号</param>
        /// <param name="p_pay_kind_id">支付类型</param>
        /// <param name="p_create_by">用户编号</param>
        /// <param name="p_use_state_id">使用状态（0：无效 1:有效]</param>
        /// <param name="p_money">实际金额</param>
        /// <param name="p_memo">备注</param>
        /// <param name="p_pay_type_id">支付方式</param>
        /// <param name="errString">返回错误信息</param>
        /// <returns></returns>
        public bool InsertAccountMoneyDetail(int p_account_id,
int p_pay_kind_id,
int p_create_by,
int p_use_state_id,
decimal p_money,
string p_memo,
int p_pay_type_id,
int table_Record_Id,
int IS_RECEIVE,
int ACCOUNT_SHOULD_PAY_ID,
int pay_Mode_ID,
string card_Code, ref string errString)
        {
            bool result = false;
            string flag = "0";

            // Builds the call to add_kh_sf_account_money_detail: twelve inputs plus the string
            // output p_flag. The names added to pc are the ones sent, and they differ from the C#
            // argument names in places; ACCOUNT_SHOULD_PAY_ID, for example, goes out as
            // p_ACCOUNT_SHOULD_PAY_ID.
            QueryParameterCollection pc = new QueryParameterCollection();

            pc.Add("p_account_id", p_account_id, DbType.Int32);
            pc.Add("p_pay_kind_id", p_pay_kind_id, DbType.Int32);
            pc.Add("p_create_by", p_create_by, DbType.Int32);
            pc.Add("p_use_state_id", p_use_state_id, DbType.Int32);
            pc.Add("p_money", p_money, DbType.Decimal);
            pc.Add("p_memo", p_memo, DbType.String);
            pc.Add("p_pay_type_id", p_pay_type_id, DbType.Int32);
            pc.Add("table_Record_Id", table_Record_Id, DbType.Int32);
            pc.Add("IS_RECEIVE", IS_RECEIVE, DbType.Int32);
            pc.Add("p_ACCOUNT_SHOULD_PAY_ID", ACCOUNT_SHOULD_PAY_ID, DbType.Int32);
            pc.Add("pay_Mode_ID", pay_Mode_ID, DbType.Int32);
            pc.Add("card_Code", card_Code, DbType.String);
            pc.Add("p_flag", flag, DbType.String);
            // p_flag is added with "0" and then switched to Output. Size 100 sets how much room is
            // reserved for the returned text.
            pc["p_flag"].Direction = ParameterDirection.Output;
            pc["p_flag"].Size = 100;


            oda.Open();
            int num = oda.ExecuteNonQuery(CommandType.StoredProcedure, "add_kh_sf_account_money_detail", pc);
            // Success is decided by the flag alone, which is read before Close.
            flag = pc["p_flag"].Value.ToString();
            oda.Close();
            // Any flag other than "0" counts as a failure code. ErrorBF.GetErrStrByCode turns it
            // into a message in errString, with p_create_by passed along, and false is returned.
            // On "0", errString keeps whatever the caller passed in.
            if (flag != "0")
            {
                ErrorBF error = new ErrorBF();
                error.GetErrStrByCode(flag.ToString(), ref errString, p_create_by);
                result = false;
            }
            else
            {
                result = true;
            }
            return result;
        }

        /// <summary>
        /// 添加账户金额信息
        /// </summary>
        /// <param name="p_account_id">账单号</param>
        /// <param name="p_pay_kind_id">支付类型</param>
        /// <param name="p_create_by">用户编号</param>
        /// <param name="p_use_state_id">使用状态（0：无效 1:有效]</param>
        /// <param name="p_money">实际金额</param>
        /// <param name="p_memo">备注</param>
        /// <param name="p_pay_type_id">支付方式</param>
        /// <param name="errString">返回错误信息</param>
        /// <returns></returns>
        public bool InsertAccountMoneyDetail(int p_account_id,
int p_pay_kind_id,
int p_create_by,
int p_use_state_id,
decimal p_money,
string p_memo,
int p_pay_type_id,
int table_Record_Id,
int IS_RECEIVE,
int ACCOUNT_SHOULD_PAY_ID,
int pay_Mode_ID,
string card_Code, ref string errString, string kdys)
        {
            bool result = false;
            string flag = "0";

            QueryParameterCollection pc = new QueryParameterCollection();

            pc.Add("p_account_id", p_account_id, DbType.Int32);
            pc.Add("p_pay_kind_id", p_pay_kind_id, DbType.Int32);
            pc.Add("p_create_by", p_create_by, DbType.Int32);
            pc.Add("p_use_state_id", p_use_state_id, DbType.Int32);
            pc.Add("p_money", p_money, DbType.Decimal);
            pc.Add("p_memo", p_memo, DbType.String);
            pc.Add("p_pay_type_id", p_pay_type_id, DbType.Int32);
            pc.Add("table_Record_Id", table_Record_Id, DbType.Int32);
            pc.Add("IS_RECEIVE", IS_RECEIVE, DbType.Int32);
            pc.Add("p_ACCOUNT_SHOULD_PAY_ID", ACCOUNT_SHOULD_PAY_ID, DbType.Int32);
            pc.Add("pay_Mode_ID", pay_Mode_ID, DbType.Int32);
            pc.Add("card_Code", card_Code, DbType.String);
            pc.Add("kdys", kdys, DbType.String);
            pc.Add("p_flag", flag, DbType.String);
            pc["p_flag"].Direction = ParameterDirection.Output;
            pc["p_flag"].Size = 100;


            oda.Open();
            // This overload also binds kdys and calls ADD_KH_Account_Money_Detail_1. Everything
            // else, including the flag handling, matches the first overload.
            int num = oda.ExecuteNonQuery(CommandType.StoredProcedure, "ADD_KH_Account_Money_Detail_1", pc);
            flag = pc["p_flag"].Value.ToString();
            oda.Close();
            if (flag != "0")
            {
                ErrorBF error = new ErrorBF();
                error.GetErrStrByCode(flag.ToString(), ref errString, p_create_by);
                result = false;
            }
            else
            {
                result = true;
            }
            return result;
        }


        public bool InsertAccountMoneyDetail(int p_account_id,
int p_pay_kind_id,
int p_create_by,
int p_use_state_id,
decimal p_money,
string p_memo,
int p_pay_type_id,
int table_Record_Id,
int IS_RECEIVE,
int ACCOUNT_SHOULD_PAY_ID,
int pay_Mode_ID,
string card_Code, ref string errString, string kdys, int person_reg_id, int person_type)
        {
            bool result = false;
            string flag = "0";

            QueryParameterCollection pc = new QueryParameterCollection();

            pc.Add("p_account_id", p_account_id, DbType.Int32);
            pc.Add("p_pay_kind_id", p_pay_kind_id, DbType.Int32);
            pc.Add("p_create_by", p_create_by, DbType.Int32);
            pc.Add("p_use_state_id", p_use_state_id, DbType.Int32);
            pc.Add("p_money", p_money, DbType.Decimal);
            pc.Add("p_memo", p_memo, DbType.String);
            pc.Add("p_pay_type_id", p_pay_type_id, DbType.Int32);
            pc.Add("table_Record_Id", table_Record_Id, DbType.Int32);
            pc.Add("IS_RECEIVE", IS_RECEIVE, DbType.Int32);
            pc.Add("p_ACCOUNT_SHOULD_PAY_ID", ACCOUNT_SHOULD_PAY_ID, DbType.Int32);
            pc.Add("pay_Mode_ID", pay_Mode_ID, DbType.Int32);
            pc.Add("card_Code", card_Code, DbType.String);
            pc.Add("kdys", kdys, DbType.String);
            pc.Add("p_person_reg_id", person_reg_id, DbType.Int32);
            pc.Add("p_person_type", person_type, DbType.Int32);
            pc.Add("p_flag", flag, DbType.String);
            pc["p_flag"].Direction = ParameterDirection.Output;
            pc["p_flag"].Size = 100;


            oda.Open();
            // Third overload: binds kdys plus p_person_reg_id and p_person_type and calls
            // ADD_KH_Account_Money_Detail_2. The flag contract is the same, so switching overloads
            // changes only which procedure runs and which extra values reach it.
            int num = oda.ExecuteNonQuery(CommandType.StoredProcedure, "ADD_KH_Account_Money_Detail_2", pc);
            flag = pc["p_flag"].Value.ToString();
            oda.Close();
            if (flag != "0")
            {
                ErrorBF error = new ErrorBF();
                error.GetErrStrByCode(flag.ToString(), ref errString, p_create_by);
                result = false;
            }
            else
            {
                result = true;
            }
            return result;
        }

        /// <summary>
        /// 添加账户金额合并支付方式信息
        /// </summary>
        /// <param name="zffsID">支付方式编号</param>
        /// <param name="userID">用户编号</param>
        /// <param name="accountMoneyID">账户金额登记号</param>
        /// <param name="kpCode">卡票号</param>
        /// <param name="zfje">支付金额</param>
        /// <param name="memo">备注</param>
        /// <param name="payKindID">支付类型（1：缴费，2：团体结账，3：组合减项登记）</param>
        /// <returns></returns>
        public bool InsertCheckPayDetail(int p_pay_mode_id,
int p_create_by,
int p_check_pay_id,
string p_card_code,
decimal p_pay_money,
string p_memo,
int p_pay_kind_id, ref string errString)
        {
            // Records one payment line against a check pay record through
            // ADD_KH_SF_Check_Pay_Detail. result starts as true, but both branches return
            // directly, so the returned value comes only from the flag test.
            bool result = true;
            string flag = "0";

            QueryParameterCollection pc = new QueryParameterCollection();

            pc.Add("p_pay_mode_id", p_pay_mode_id, DbType.Int32);
            pc.Add("p_create_by", p_create_by, DbType.Int32);
            pc.Add("p_check_pay_id", p_check_pay_id, DbType.Int32);
            pc.Add("p_card_code", p_card_code, DbType.String);
            pc.Add("p_pay_money", p_pay_money, DbType.Decimal);
            pc.Add("p_memo", p_memo, DbType.String);

            pc.Add("p_pay_kind_id", p_pay_kind_id, DbType.Int32);
            pc.Add("p_flag", flag, DbType.String);
            pc["p_flag"].Direction = ParameterDirection.Output;
            pc["p_flag"].Size = 100;

            oda.Open();
            int num = oda.ExecuteNonQuery(CommandType.StoredProcedure, "ADD_KH_SF_Check_Pay_Detail", pc);
            flag = pc["p_flag"].Value.ToString();
            oda.Close();
            // Failure handling matches InsertAccountMoneyDetail: the code goes through ErrorBF
            // into errString.
            if (flag != "0")
            {
                ErrorBF error = new ErrorBF();
                error.GetErrStrByCode(flag.ToString(), ref errString, p_create_by);
                result = false;
                return false;
            }
            else
            {
                result = true;
                return true;
            }
        }


        public int AddSfGroupPayRow(int p_GROUP_ID,
            string p_GROUP_NAME,
            decimal p_SHOULD_PAY,
            decimal p_PAY_PRICE,
            int p_ACCOUNT_END,
            int p_PAY_OVER_BY,
            string p_PAY_OVER_MEMO,
           string p_GROUP_PAY_NAME,
            ref string errString)
        {
            // Creates a group checkout header through Add_Sf_Group_Pay and returns either its new
            // id or a negative marker. Example: flag "0" with p_new_pay_id "57" returns 57. Flag
            // "-2" returns -2 and leaves errString unchanged. Flag "3" returns -1 and sets
            // errString to "3".
            string flag = "0";

            int newPayID = 0;

            QueryParameterCollection pc = new QueryParameterCollection();

            pc.Add("p_GROUP_ID", p_GROUP_ID, DbType.Int32);
            pc.Add("p_GROUP_NAME", p_GROUP_NAME, DbType.String);
            pc.Add("p_SHOULD_PAY", p_SHOULD_PAY, DbType.Decimal);
            pc.Add("p_PAY_PRICE", p_PAY_PRICE, DbType.Decimal);
            pc.Add("p_ACCOUNT_END", p_ACCOUNT_END, DbType.Decimal);
            pc.Add("p_PAY_OVER_BY", p_PAY_OVER_BY, DbType.Int32);
            pc.Add("p_PAY_OVER_MEMO", p_PAY_OVER_MEMO, DbType.String);
            pc.Add("p_GROUP_PAY_NAME", p_GROUP_PAY_NAME, DbType.String);
            pc.Add("p_flag", flag, DbType.String);
            // The new id comes back as a string output of size 100. StaticTool.ToInt converts it,
            // so callers get an int even though the binding is text.
            pc.Add("p_new_pay_id", newPayID, DbType.String);
            pc["p_flag"].Direction = ParameterDirection.Output;
            pc["p_flag"].Size = 100;
            pc["p_new_pay_id"].Direction = ParameterDirection.Output;
            pc["p_new_pay_id"].Size = 100;

            oda.Open();
            int num = oda.ExecuteNonQuery(CommandType.StoredProcedure, "Add_Sf_Group_Pay", pc);
            flag = pc["p_flag"].Value.ToString();

            // The id output is read whenever the flag is not "-2", even for other failure flags.
            // In those cases the branch below overwrites it with -1.
            if (flag != "-2")
            {
                newPayID = CommonAccess.StaticTool.ToInt(pc["p_new_pay_id"].Value);
            }
            else
            {
                newPayID = -2;
            }
            oda.Close();
            if (flag == "-2")
            {
                return -2;
            }
            else if (flag != "0")
            {
                // Unlike the InsertAccountMoneyDetail overloads, this hands the raw flag text back
                // in errString without passing it through ErrorBF.
                errString = flag;
                newPayID = -1;
                return newPayID;
            }
            else
            {
                return newPayID;
            }
        }


        /// <summary>
        /// Adds one payment-method line (mode, money, card code, memo) under a group pay id through
        /// Add_Sf_Group_Mode. It returns true on flag "0"; otherwise it puts the raw flag into
        /// errString and returns false. AddSfGroupPayRow is the method here that produces a group
        /// pay id.
        /// </summary>
        public bool AddSfGroupPayModeRow(int p_GROUP_PAY_ID,
            int p_PAY_MODE_ID,
            int p_CREATE_BY,
            decimal p_PAY_MONEY,
            string p_CARD_CODED,
            string p_PAY_MEMO,
           ref string errString)
        {
            string flag = "0";

            QueryParameterCollection pc = new QueryParameterCollection();

            pc.Add("p_GROUP_PAY_ID", p_GROUP_PAY_ID, DbType.Int32);
            pc.Add("p_PAY_MODE_ID", p_PAY_MODE_ID, DbType.Int32);
            pc.Add("p_CREATE_BY", p_CREATE_BY, DbType.Int32);
            pc.Add("p_PAY_MONEY", p_PAY_MONEY, DbType.Decimal);
            pc.Add("p_CARD_CODED", p_CARD_CODED, DbType.String);
            pc.Add("p_PAY_MEMO", p_PAY_MEMO, DbType.String);
            pc.Add("p_flag", flag, DbType.String);
            pc["p_flag"].Direction = ParameterDirection.Output;
            pc["p_flag"].Size = 100;



            oda.Open();
            int num = oda.ExecuteNonQuery(CommandType.StoredProcedure, "Add_Sf_Group_Mode", pc);
            flag = pc["p_flag"].Value.ToString();
            oda.Close();
            if (flag != "0")
            {
                errString = flag;

                return false;
            }
            else
            {
                return true;
            }
        }



        /// <summary>
        /// Removes a group pay row by id through Del_Sf_Group_Pay. It follows the same true/false
        /// and raw-flag contract as AddSfGroupPayModeRow.
        /// </summary>
        public bool DeleteSfGroupPayRow(int p_GROUP_PAY_ID,
            ref string errString)
        {
            string flag = "0";

            QueryParameterCollection pc = new QueryParameterCollection();

            pc.Add("p_GROUP_PAY_ID", p_GROUP_PAY_ID, DbType.Int32);
            pc.Add("p_flag", flag, DbType.String);
            pc["p_flag"].Direction = ParameterDirection.Output;
            pc["p_flag"].Size = 100;

            oda.Open();
            int num = oda.ExecuteNonQuery(CommandType.StoredProcedure, "Del_Sf_Group_Pay", pc);
            flag = pc["p_flag"].Value.ToString();
            oda.Close();
            if (flag != "0")
            {
                errString = flag;

                return false;
            }
            else
            {
                return true;
            }
        }



        /// <summary>
        /// Links one check pay record to a group pay id through Add_Sf_Group_Detail, with the same
        /// raw-flag contract.
        /// </summary>
        public bool AddSfGroupPaydetailRow(
    int p_GROUP_PAY_ID,
    int p_CHECK_PAY_ID,
    ref string errString)
        {
            string flag = "0";

            QueryParameterCollection pc = new QueryParameterCollection();

            pc.Add("p_GROUP_PAY_ID", p_GROUP_PAY_ID, DbType.Int32);
            pc.Add("p_CHECK_PAY_ID", p_CHECK_PAY_ID, DbType.Int32);
            pc.Add("p_flag", flag, DbType.String);
            pc["p_flag"].Direction = ParameterDirection.Output;
            pc["p_flag"].Size = 100;


            oda.Open();
            int num = oda.ExecuteNonQuery(CommandType.StoredProcedure, "Add_Sf_Group_Detail", pc);
            flag = pc["p_flag"].Value.ToString();
            oda.Close();
            if (flag != "0")
            {
                errString = flag;

                return false;
            }
            else
            {
                return true;
            }
        }

        public DataTable GetRegidByPayTypeID(int payTypeID)
        {
            // The id is an int, so it goes into the SQL text as digits. The Chinese aliases become
            // the column captions of the returned table. decode maps IS_PAY_ALL 1 to '缴完' and 2 to
            // '未缴完'; any other value, NULL included, becomes '未缴费'.
            string sql = "select NAME as 姓名,SEX_NAME as 性别,BARCODE as 预约单号,CHECK_TIMES AS 体检次数,REG_AGE as 年龄,PAY_MODE_NAME as 支付方式,SHOULD_PAY as 应交金额,HAS_PAY 实缴金额,PAY_TIME as 时间 ,decode( IS_PAY_ALL,1,'缴完',2,'未缴完','未缴费')  as 缴费是否全部完成,PAY_TYPE_Name as 缴费类型,GROUP_NAME as 团体名称,WORKER_NAME AS 操作人帐号,REAL_NAME AS 操作人姓名,DEPA_NAME as 操作人所属部门,CHECK_PAY_ID as 编号 from v_GETALL_sf_check_pay where pay_type_id = " + payTypeID;
            return query.GetTable(sql);
        }


        public DataTable GetPayInfoBySql(string strSql)
        {
            // strSql is appended straight after "where 1=1", so it must be empty or start with a
            // space and a connector. For example, " and pay_type_id = 1" gives "... where 1=1 and
            // pay_type_id = 1". Compared with GetRegidByPayTypeID, this query also returns
            // group_id as 团体ID.
            string sql = "select NAME as 姓名,SEX_NAME as 性别,BARCODE as 预约单号,CHECK_TIMES AS 体检次数,REG_AGE as 年龄,PAY_MODE_NAME as 支付方式,SHOULD_PAY as 应交金额,HAS_PAY 实缴金额,PAY_TIME as 时间 ,decode( IS_PAY_ALL,1,'缴完',2,'未缴完','未缴费')  as 缴费是否全部完成,PAY_TYPE_Name as 缴费类型,GROUP_NAME as 团体名称,group_id as 团体ID ,WORKER_NAME AS 操作人帐号,REAL_NAME AS 操作人姓名,DEPA_NAME as 操作人所属部门,CHECK_PAY_ID as 编号 from v_GETALL_sf_check_pay where 1=1" + strSql;
            return query.GetTable(sql);
        }


        public DataTable GetPayInfoByRegID(int cid)
        {
            // Same view and decode mapping, filtered on cid, with 缴费时间 moved to the first column.
            string sql = "select  PAY_TIME as 缴费时间 ,cid as 客户编号,NAME as 姓名,SEX_NAME as 性别,REG_AGE as 年龄,BARCODE as 预约单号,CHECK_TIMES AS 体检次数,PAY_MODE_NAME as 支付方式,SHOULD_PAY as 应交金额,HAS_PAY 实缴金额,decode( IS_PAY_ALL,1,'缴完',2,'未缴完','未缴费')  as 缴费是否全部完成,PAY_TYPE_Name as 缴费类型,GROUP_NAME as 团体名称,WORKER_NAME AS 操作人帐号,REAL_NAME AS 操作人姓名,DEPA_NAME as 操作人所属部门,CHECK_PAY_ID as 编号 from v_GETALL_sf_check_pay where cid= " + cid;
            return query.GetTable(sql);
        }


        /// <summary>
        /// 通过check_pay_id得到综合项目价格
        /// </summary>
        /// <param name="payTypeID"></param>
        /// <returns></returns>
        public DataTable GetComByCheckPayID(int payTypeID)
        {
            // Whatever its name, the argument is compared with check_pay_id, so this lists the
            // priced items of that one pay record.
            string sql = " select pay_type_name as 缴费类型 ,com_name as 收费项目,com_price as 项目价格,pay_price as 收费价格,discount 折扣,Actual_Price 应收金额  from v_sf_check_pay_com where check_pay_id = " + payTypeID;
            return query.GetTable(sql);
        }


        /// <summary>
        /// 通过预约单号得到综合项目价格
        /// </summary>
        /// <param name="barocde"></param>
        /// <returns></returns>
        public DataTable GetComByCheckPayBarcode(string barocde)
        {
            // Lists the items of every pay record under one barcode, ordered by pay_type_name so
            // items of the same type sit together. The barcode is escaped and quoted.
            string sql = "select barcode as 预约单号,pay_type_name as 缴费类型 ,com_name as 收费项目,com_price as 项目价格,pay_price as 收费价格,discount 折扣,Actual_Price 应收金额 from v_sf_check_pay_com where barcode = '" + EscapeSqlLiteral(barocde) + "' order by pay_type_name";
            return query.GetTable(sql);
        }
        /// <summary>
        /// 通过预约单号/收费方式获取体检收费项目
        /// </summary>
        /// <param name="barocde"></param>
        /// <param name="pay_type_id"></param>
        /// <returns></returns>
        public DataTable GetComByCheckPayBarcode(string barocde, int pay_type_id)
        {
            // Narrows the barcode query to one pay_type_id and drops the discount and actual-price
            // columns.
            string sql = "select barcode as 预约单号,pay_type_name as 缴费类型 ,com_name as 收费项目,com_price as 项目价格,pay_price as 收费价格 from v_sf_check_pay_com where barcode = '" + EscapeSqlLiteral(barocde) + "' and  pay_type_id =" + pay_type_id + " order by pay_type_name";
            return query.GetTable(sql);

        }

        /// <summary>
        /// 获取体检的收费项目信息
        /// </summary>
        /// <param name="sfID"></param>
        /// <returns></returns>
        public DataTable GetComByCheckPayBarcode(string barocde, int pay_type_id, int sfID)
        {
            // Narrows further to one check_pay_id. If sfID does not belong to that barcode and pay
            // type, no rows come back.
            string sql = "select check_pay_id as 收费ID,barcode as 预约单号,pay_type_name as 缴费类型 ,com_name as 收费项目,com_price as 项目价格,pay_price as 收费价格 from v_sf_check_pay_com where check_pay_id =" + sfID + " and barcode = '" + EscapeSqlLiteral(barocde) + "' and  pay_type_id =" + pay_type_id + " order by pay_type_name";
            return query.GetTable(sql);
        }


        /// <summary>
        /// 通过缴费ID得到支付详细
        /// </summary>
        /// <param name="checkPayID"></param>
        /// <returns></returns>
        public DataTable getSfCheckPayDetailByCheckPayID(int checkPayID)
        {
            // Lists the payment-detail lines of one pay record, including check_pay_detail_id and
            // pay_mode_id. These are the kinds of ids UpdateCheckZFFS takes as payDetailID and
            // zffsID.
            string sql = "select REAL_NAME as 收费员,  PAY_MODE_NAME as 支付方式 , PAY_MONEY as 发生金额, PAY_TIME as 发生时间, CARD_CODE as 卡票据号, MEMO as 备注,check_pay_detail_id as 明细记录编号,check_pay_id,pay_mode_id from v_sf_check_pay_detail  where CHECK_PAY_ID = " + checkPayID;
            return query.GetTable(sql);
        }


        public DataTable getGRPayDetailByCheckPayID(string dateString)
        {
            // dateString follows "where 1=1  " as a condition fragment beginning with " and"; this
            // query reads v_sf_check_pay_detail.
            string sql = "select t.check_pay_id 收费ID,pay_mode_name 支付方式,pay_money 已收金额,card_code 票据号,memo 备注,pay_time 收款时间 from v_sf_check_pay_detail t  where 1=1  " + dateString;
            return query.GetTable(sql);

        }
        public DataTable getPersonPayDetailByCheckPayID(string dateString)
        {
            // Same as getGRPayDetailByCheckPayID except that it reads the view
            // V_SF_CHECK_PAY_DETAIL_1.
            string sql = "select t.check_pay_id 收费ID,pay_mode_name 支付方式,pay_money 已收金额,card_code 票据号,memo 备注,pay_time 收款时间 from V_SF_CHECK_PAY_DETAIL_1 t  where 1=1  " + dateString;
            return query.GetTable(sql);

        }



        /// <summary>
        /// 获取团体缴费明细信息
        /// </summary>
        /// <param name="groupID">团体编号</param>
        /// <returns></returns>
        public DataTable getGRPayDetailByGroupID(int groupID)
        {
            // Group batch payment lines for one group_id. gr_pay_detail_id is exposed as 明细记录编号,
            // the id that UpdateGRZFFS takes as payDetailID.
            string sql = "select grbatch as 批次号,batch_time as 批次时间,batch_memo as 批次说明,worker_name as 收费员编号,real_name as 收费人姓名,pay_money as 发生金额,pay_type_name as 缴费类型,pay_mode_name as 支付方式,bill_code as 卡票据号,memo as 备注,gr_pay_detail_id as 明细记录编号 from v_account_gr_batch_pay_detail  where group_id = " + groupID;
            return query.GetTable(sql);
        }

        /// <summary>
        /// 获取批次登记人员信息
        /// </summary>
        /// <param name="groupID">团体编号</param>
        /// <returns></returns>
        public DataTable getGRRegInfoByGroupID(int groupID)
        {
            // Lists the people registered in any batch of the group, from
            // v_tt_gr_batch_regist_client.
            string sql = "select ccode as 客户编号,barcode as 预约单号,name as 姓名,sex_name as 性别,age as 年龄,meal_name as 套餐名称,identity_card as 身份证号,class_name as 等级,marriage_type_name as 婚姻,book_meal_price as 套餐价格,book_discont_price as 折扣价格,telephone as 联系电话,info_memo as 备注, v_client_base_info_group_name as 现在所属团体,create_time as 批次建立时间 from v_tt_gr_batch_regist_client t  where group_id = " + groupID;
            return query.GetTable(sql);

        }

        public DataTable getGRRegInfoByGroupID(int groupID, string strBarCode)
        {
            // Same query, restricted to one barcode. strBarCode is trimmed before escaping, so a
            // null argument throws NullReferenceException before any query runs.
            string sql = "select ccode as 客户编号,barcode as 预约单号,name as 姓名,sex_name as 性别,age as 年龄,meal_name as 套餐名称,identity_card as 身份证号,class_name as 等级,marriage_type_name as 婚姻,book_meal_price as 套餐价格,book_discont_price as 折扣价格,telephone as 联系电话,info_memo as 备注, v_client_base_info_group_name as 现在所属团体,create_time as 批次建立时间 from v_tt_gr_batch_regist_client t  where group_id = " + groupID + " and barcode='" + EscapeSqlLiteral(strBarCode.Trim()) + "' ";
            return query.GetTable(sql);

        }

        /// <summary>
        /// 获取批次登记人员信息
        /// </summary>
        /// <param name="tableRecordID">账单ID</param>
        /// <returns></returns>
        public DataTable getGRRegInfoByTableRecordID(int tableRecordID)
        {
            // distinct(ccode) applies DISTINCT to the whole selected row (ccode, barcode, name),
            // not to ccode alone.
            string sql = " select distinct(ccode),barcode,name from V_ACCOUNT_GROUP_MD  where table_record_id = " + tableRecordID;
            return query.GetTable(sql);
        }
        /// <summary>
        /// 获取批次登记人员详细信息
        /// </summary>
        /// <param name="tableRecordID">账单ID</param>
        /// <returns></returns>
        public DataTable getGRRegDetailInfoByTableRecordID(int tableRecordID)
        {
            // With select *, the returned columns follow the view definition; the key column in
            // that view is named 收费号.
            string sql = " select * from v_account_group_md_detail  where 收费号 = " + tableRecordID;
            return query.GetTable(sql);

        }

        /// <summary>
        /// 获取团体体检人员信息
        /// </summary>
        /// <param name="groupID">体检编号</param>
        /// <returns></returns>
        public DataTable getGRRegInfoByGroupIDAndBatch(int groupID, int batchID)
        {
            // Same columns as getGRRegInfoByGroupID, narrowed to one grbatch value.
            string sql = "select ccode as 客户编号,barcode as 预约单号,name as 姓名,sex_name as 性别,age as 年龄,meal_name as 套餐名称,identity_card as 身份证号,class_name as 等级,marriage_type_name as 婚姻,book_meal_price as 套餐价格,book_discont_price as 折扣价格,telephone as 联系电话,info_memo as 备注, v_client_base_info_group_name as 现在所属团体,create_time as 批次建立时间 from v_tt_gr_batch_regist_client t where group_id = " + groupID + " and grbatch= " + batchID;
            return query.GetTable(sql);
        }

        public DataTable getGRRegInfoByGroupIDAndBatch(int groupID, int batchID, string strBarCode)
        {
            // Adds a trimmed, escaped barcode to the group-and-batch filter; a null barcode throws
            // on Trim.
            string sql = "select ccode as 客户编号,barcode as 预约单号,name as 姓名,sex_name as 性别,age as 年龄,meal_name as 套餐名称,identity_card as 身份证号,class_name as 等级,marriage_type_name as 婚姻,book_meal_price as 套餐价格,book_discont_price as 折扣价格,telephone as 联系电话,info_memo as 备注, v_client_base_info_group_name as 现在所属团体,create_time as 批次建立时间 from v_tt_gr_batch_regist_client t where group_id = " + groupID + " and grbatch= " + batchID + " and barcode='" + EscapeSqlLiteral(strBarCode.Trim()) + "'";
            return query.GetTable(sql);
        }


        /// <summary>
        /// 获取缴费明细
        /// </summary>
        /// <param name="gr_pay_id"></param>
        /// <returns></returns>
        public DataTable getAccountGrPayRecord(int gr_pay_id)
        {
            // Pay record rows keyed by the view column 收费编号; the columns come from the view.
            string sql = "select * from v_account_gr_pay_record t where 收费编号= " + gr_pay_id;


            return query.GetTable(sql);

        }

        public DataTable getGRPayDetailByGrPayID(int grPayID)
        {
            // Batch payment lines keyed by gr_pay_id instead of group_id, with the same columns as
            // getGRPayDetailByGroupID.
            string sql = "select grbatch as 批次号,batch_time as 批次时间,batch_memo as 批次说明,worker_name as 收费员编号,real_name as 收费人姓名 ,pay_money as 发生金额,pay_type_name as 缴费类型,pay_mode_name as 支付方式,bill_code as 卡票据号,memo as 备注,gr_pay_detail_id as 明细记录编号 from v_account_gr_batch_pay_detail  where gr_pay_id = " + grPayID;
            return query.GetTable(sql);
        }



        public DataTable getGRDetailByGrPayID(string dateString)
        {
            // Lists group payments filtered by a caller fragment appended after "where 1=1 ";
            // haspay is shown as 实收价.
            string sql = "select gr_pay_id 收费ID,group_name 团体名称,pay_type_name 缴费类型,pay_mode_name as 支付方式,bill_code as 卡票据号,haspay as 实收价,memo as 备注,pay_time 收款时间 from v_account_gr_batch_pay_detail  where 1=1 " + dateString;
            return query.GetTable(sql);
        }


        public DataTable getGRCountByGrPayID(string dateString)
        {
            // Sums haspay per group name, pay type and pay mode. "group by" follows the fragment
            // with no space, so dateString must be empty or end in whitespace to keep the keywords
            // apart.
            string sql = "select distinct(group_name) 团体名称,(pay_type_name) 缴费类型,(pay_mode_name) as 支付方式,sum(haspay) as 汇总价 from v_account_gr_batch_pay_detail  where 1=1 " + dateString + "group by group_name,pay_type_name,pay_mode_name";
            return query.GetTable(sql);
        }



        public DataTable getSfCheckPayDetailByCheckPayBarcode(string barocde)
        {
            // Payment lines for all pay records under an escaped barcode.
            string sql = "select REAL_NAME as 收费员, PAY_MODE_NAME as 支付方式 , PAY_MONEY as 发生金额, PAY_TIME as 发生时间,CARD_CODE as 卡票据号, MEMO as 备注,check_pay_detail_id as 明细记录编号 from v_sf_check_pay_detail  where barcode = '" + EscapeSqlLiteral(barocde) + "'";
            return query.GetTable(sql);
        }
        public DataTable getSfGRPayDetailByGRID(int gr_id)
        {
         
            // gr_id is an int but sits inside quotes, so Oracle compares gr_id with a text literal
            // such as '12' and converts it.
            string sql = "select group_name as 团体名称,grbatch as 批次, batch_memo as 批次说明,REAL_NAME as 收费员姓名,worker_name as 收费员账号, pay_type_name as 缴费类型,PAY_MODE_NAME as 支付方式 , PAY_MONEY as 发生金额, PAY_TIME as 发生时间,BILL_CODE as 卡票据号, MEMO as 备注 from v_account_batch_pay_detail_all  where gr_id = '" + gr_id + "'";
            return query.GetTable(sql);
        }





        public DataTable GetDistinctCreatByFromSfCheckPay()
        {
            // Distinct operator account names across all rows of v_getall_sf_check_pay.
            string sql = "select distinct WORKER_NAME from v_getall_sf_check_pay";
            return query.GetTable(sql);
        }



        /// <summary>
        /// Looks up the reg_id for the barcode, then joins every com_id of that registration in
        /// tj_person_meal, each followed by a comma, and reports how many there were. Example:
        /// com_id 5 and 7 give "5,7," with comCount 2; no rows give "" with comCount 0.
        /// </summary>
        public string GetComStringByRegID(string barcode, ref int comCount)
        {
            string comString = "";
            int reg_ID = this.GetRegIDByBarcode(barcode);
            string sql = "select com_id from tj_person_meal where reg_id=  " + reg_ID;
            DataTable table = query.GetTable(sql);
            comCount = table.Rows.Count;
            for (int i = 0; i < table.Rows.Count; i++)
            {
                comString = comString + table.Rows[i]["com_id"].ToString() + ",";
            }
            return comString;
        }


        public int GetRegIDByBarcode(string barcode)
        {
            // Calls the database function getregidbybarcode on dual, which returns exactly one
            // row. If the function returns NULL, Convert.ToInt32 throws InvalidCastException,
            // because DBNull cannot be converted.
            string sql = "select getregidbybarcode('" + EscapeSqlLiteral(barcode) + "') as regid from dual";
            DataTable table = query.GetTable(sql);
            int regID = Convert.ToInt32(table.Rows[0][0]);
            return regID;
        }
        /// <summary>
        /// 获取个人应收费信息
        /// </summary>
        /// <returns></returns>
        public DataTable GetActiveMoneyByAccountCode(string account_code)
        {
            // Receivable summary of one account from V_Account_Check_Should_Pay, bound by
            // account_code. IS_PAY_ALL is mapped through decode, as in the pay-record queries.
            string sql = "select  CCODE as 客户编号 , NAME as 姓名 ,meal_name as 套餐名称,PAY_TYPE_NAME 缴费类型 ,  HAS_PAY as 已缴金额, RECEIVABLE as 待缴款,SHOULD_PAY 应缴金额 , decode( IS_PAY_ALL,1,'缴完',2,'未缴完','未缴费')  as 缴费完毕, PAY_KIND_NAME as 支付类型, BIRTHDAY as 出生日期 , SEX_NAME as 性别 , BARCODE 预约单号, CARD_CODE as 卡号 , REG_AGE as 登记时年龄 , MARRIAGE_TYPE_NAME as 婚否 ,  MEMO  as 客户备注,  ACCOUNT_CODE as 账号, ADDRESS as 地址 , TABLE_RECORD_ID as 收费记录号 from V_Account_Check_Should_Pay where ACCOUNT_CODE = :account_code";

            QueryParameterCollection pc = new QueryParameterCollection();

            pc.Add("account_code", account_code, DbType.String);

            DataSet ds = new DataSet();

            oda.Open();

            if (pc.Count > 0)
            { ds = oda.ExecuteDataset(CommandType.Text, sql, pc); }
            else
            {
                ds = oda.ExecuteDataset(CommandType.Text, sql);
            }

            oda.Close();

            return ds.Tables[0];
        }

        /// <summary>
        /// 获取团体应收费信息
        /// </summary>
        /// <returns></returns>
        public DataTable GetGroupActiveMoneyByAccountCode(string account_code)
        {
            // Group counterpart of GetActiveMoneyByAccountCode: reads batch receivables from
            // V_Account_Gr_Batch_Pay for one account code.
            string sql = "select group_name as 团体名称,ACCOUNT_CODE as 团体账号,group_memo as 团体说明,GRBATCH as 批次号,batch_memo as 批次说明,modify_time as 批次建立时间,PAY_TYPE_NAME 缴费类型 ,  HAS_PAY as 已缴金额, RECEIVABLE as 待缴款,SHOULD_PAY 应缴金额 , decode( IS_PAY_ALL,1,'缴完',2,'未缴完','未缴费')  as 缴费完毕, PAY_KIND_NAME as 支付类型, gr_memo as 团体备注, TABLE_RECORD_ID as 收费记录号 from V_Account_Gr_Batch_Pay where ACCOUNT_CODE = :account_code";

            QueryParameterCollection pc = new QueryParameterCollection();

            pc.Add("account_code", account_code, DbType.String);

            DataSet ds = new DataSet();

            oda.Open();

            if (pc.Count > 0)
            { ds = oda.ExecuteDataset(CommandType.Text, sql, pc); }
            else
            {
                ds = oda.ExecuteDataset(CommandType.Text, sql);
            }

            oda.Close();

            return ds.Tables[0];
        }


        /// <summary>
        /// 获取所有支付类型
        /// </summary>
        /// <returns></returns>
        public DataTable GetAllKindName()
        {
            // Reads pay kinds straight from the sf_pay_kind table, including TABLE_RECORD_ID,
            // which the view query in GetPayKindAll does not select.
            string sql = "select  PAY_KIND_ID , PAY_KIND_NAME , TABLE_NAME , MEMO , PLACE , PYM , KEY , CAN_DEL , IS_SHOW , IS_DEFALT_SHOW , CREATE_TIME , MODIFY_TIME , TABLE_RECORD_ID from sf_pay_kind";

            QueryParameterCollection pc = new QueryParameterCollection();

            DataSet ds = new DataSet();

            oda.Open();

            if (pc.Count > 0)
            { ds = oda.ExecuteDataset(CommandType.Text, sql, pc); }
            else
            {
                ds = oda.ExecuteDataset(CommandType.Text, sql);
            }

            oda.Close();

            return ds.Tables[0];
        }

        /// <summary>
        /// 获取个人应收费信息
        /// </summary>
        /// <returns></returns>
        public DataTable GetAccountCheckShouldPayBySQL(string strSql)
        {
            // Individual receivable report narrowed by strSql after "where 1=1 ". SHOULD_PAY and
            // RECEIVABLE are rounded to two decimals. IS_PAY_ALL and IS_RECEIVE are both decoded
            // to captions, with any value other than 1 or 2 shown as the third caption. pc stays
            // empty, so the unbound overload always runs.
            string sql = "select  ACCOUNT_CODE 账号 , CREATE_TIME 发生时间,CCODE 客户编号 ,BARCODE 预约单号,  NAME 姓名, SEX_NAME 性别, REG_AGE 年龄, meal_name as 套餐名称, round(SHOULD_PAY,2) 应收金额, decode( IS_PAY_ALL,1,'缴完',2,'未缴完','未缴费')  是否支付完毕, HAS_PAY 已收金额, round(RECEIVABLE,2) 应发生金额, decode( IS_RECEIVE,1,'发生完毕',2,'未发生完','未发生')  是否发生完毕, GROUP_NAME 所属团体名称, PAY_KIND_NAME 支付类型,  PAY_TYPE_NAME 缴费类型,CHECK_TIMES 体检次数, DISCOUNT 折扣,CARD_CODE 会员卡号, BOOK_MEAL_PRICE 套餐价格, BOOK_DISCONT_PRICE 折扣价格, BOOK_MEAL_DISCOUNT 套餐折扣,  BIRTHDAY 出生日期, PYM 姓名拼音码, MARRIAGE_TYPE_NAME 婚否, IDENTITY_CARD 身份证号, class_name as 所属等级,client_class_type_name as 等级类型,SCORE 积分, GROUP_ID 团体编号, ADDRESS 地址, KDYS 开单医生,ywy 业务员,PAY_TYPE_ID 缴费类型编号,detail_pay_real_name 收款人,detail_pay_worker_name 收款人账号, detail_pay_mode_name 支付方式 ,detail_card_code 卡票据号,detail_memo 收费备注,ACCOUNT_SHOULD_PAY_ID 应收记录编号, ACCOUNT_ID 默认账号ID,  TABLE_RECORD_ID 收费记录号, PAY_KIND_ID 支付类型编号, REG_ID 预约单号ID, MODIFY_BY 收费人编号,check_pay_id as 收费ID from v_account_check_should_pay where 1=1 " + strSql;
            QueryParameterCollection pc = new QueryParameterCollection();

            DataSet ds = new DataSet();

            oda.Open();

            if (pc.Count > 0)
            { ds = oda.ExecuteDataset(CommandType.Text, sql, pc); }
            else
            {
                ds = oda.ExecuteDataset(CommandType.Text, sql);
            }

            oda.Close();

            return ds.Tables[0];
        }
        /// <summary>
        /// 分登记员的统计
        /// </summary>
        /// <param name="condtion">条件</param>
        /// <returns></returns>
        public DataTable GetPersonYSFBySql(string condtion)
        {
            // Per-registrar report over V_ACCOUNT_CHECK_SHOULD_PAY_1, limited to IS_PAY_ALL 1 or
            // 2. 原价 comes from a correlated subquery that sums pay_price over the items with the
            // same check_pay_id, so it is NULL when the record has no items. condtion follows the
            // IS_PAY_ALL test and must begin with a connector.
            string sql =
" select check_pay_id 收费ID,A.PAY_TYPE_NAME 缴费类型,A.BARCODE 预约单号,NAME 姓名, SEX_NAME 性别, REG_AGE 年龄,  GROUP_NAME 团体名称, meal_name as 套餐名称, " +
"  (select sum(pay_price)  from v_sf_check_pay_com m where  m.check_pay_id = A.check_pay_id ) as 原价, " +
" should_pay 应收金额 , " +
" HAS_PAY 已收金额, detail_pay_mode_name 支付方式 , " +
"  detail_card_code 票据号, modify_by 收款人,CREATE_TIME 收款时间 from V_ACCOUNT_CHECK_SHOULD_PAY_1 A" +
"  where (IS_PAY_ALL = 1 or IS_PAY_ALL = 2) " + condtion;
            QueryParameterCollection pc = new QueryParameterCollection();

            DataSet ds = new DataSet();

            oda.Open();

            if (pc.Count > 0)
            { ds = oda.ExecuteDataset(CommandType.Text, sql, pc); }
            else
            {
                ds = oda.ExecuteDataset(CommandType.Text, sql);
            }

            oda.Close();

            return ds.Tables[0];
        }

        /// <summary>
        /// 分业务员的统计
        /// </summary>
        /// <param name="condtion">条件</param>
        /// <returns></returns>
        public DataTable GetPersonYywYSFBySql(string condtion)
        {
            // Same view and IS_PAY_ALL filter, keeping only rows with a non-null ywycode and
            // exposing ywycode and ywy as 业务员ID and 业务员姓名.
            string sql =
" select check_pay_id 收费ID,A.PAY_TYPE_NAME 缴费类型,A.BARCODE 预约单号,NAME 姓名, GROUP_NAME 团体名称, meal_name as 套餐名称,  " +
" should_pay 应收金额 , " +
" HAS_PAY 已收金额, detail_pay_mode_name 支付方式 , " +
"  detail_card_code 票据号, modify_by 收款人,CREATE_TIME 收款时间,ywycode 业务员ID,ywy 业务员姓名  " +
" from v_account_check_should_pay_1 A" +
"  where (IS_PAY_ALL = 1 or IS_PAY_ALL = 2) and ywycode is not null " + condtion;
            QueryParameterCollection pc = new QueryParameterCollection();

            DataSet ds = new DataSet();

            oda.Open();

            if (pc.Count > 0)
            { ds = oda.ExecuteDataset(CommandType.Text, sql, pc); }
            else
            {
                ds = oda.ExecuteDataset(CommandType.Text, sql);
            }

            oda.Close();

            return ds.Tables[0];
        }


        /// <summary>
        /// 获取团体应收费信息
        /// </summary>
        /// <returns></returns>
        public DataTable GetAccountGroupShouldPayBySQL(string strSql)
        {
            // Group receivable report. strSql goes before the fixed ORDER BY create_time DESC, so
            // it can add conditions but not its own ordering. gr_batch_id is selected without a
            // caption because the clerk loop below reads it.
            string sql = "  select  ACCOUNT_CODE 账号 , GROUP_NAME 所属团体名称, GRBATCH as 批次号,batch_memo as 批次说明,modify_time as 批次建立时间, round(SHOULD_PAY,2) 应收金额, decode( IS_PAY_ALL,1,'缴完',2,'未缴完','未缴费')  是否支付完毕, HAS_PAY 已收金额, round(RECEIVABLE,2) 应发生金额 ,decode( IS_RECEIVE,1,'发生完毕',2,'未发生完','未发生')  是否发生完毕,CREATE_TIME 发生时间,PAY_KIND_NAME 支付类型,  PAY_TYPE_NAME 缴费类型, KDYS 开单医生,class_name as 所属等级,client_class_type_name as 等级类型,detail_pay_real_name as 收款人,detail_pay_worker_name as 收款账号,detail_pay_mode_name as 支付方式,detail_card_code as 卡票据号,detail_memo as 备注,sf_gr_pay_memo 结账备注,GROUP_ID 团体编号, PAY_TYPE_ID 缴费类型编号, ACCOUNT_SHOULD_PAY_ID 应收记录编号, ACCOUNT_ID 默认账号ID,  TABLE_RECORD_ID 收费记录号, PAY_KIND_ID 支付类型编号,gr_pay_id as 收费ID,gr_batch_id,modify_by 收费人编号 from v_account_gr_batch_pay where 1=1 " + strSql + " ORDER BY create_time DESC";

            QueryParameterCollection pc = new QueryParameterCollection();

            DataSet ds = new DataSet();

            oda.Open();

            if (pc.Count > 0)
            { ds = oda.ExecuteDataset(CommandType.Text, sql, pc); }
            else
            {
                ds = oda.ExecuteDataset(CommandType.Text, sql);
            }

            oda.Close();

            DataTable dt = ds.Tables[0];

            //2015-04-21添加业务员信息
            dt.Columns.Add("业务员");
            // The two clerk columns are added as string columns after the fill, and each row then
            // costs one more query.
            dt.Columns.Add("业务员编号");
            int BATCH_ID = 0;
            DataTable dtYY = new DataTable();
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                BATCH_ID = CommonAccess.StaticTool.ToInt(dt.Rows[i]["gr_batch_id"]);
                // For each row, takes one clerk from tj_reg_clerk among the registrations of that
                // row's batch. rownum = 1 keeps a single match, so a batch with several clerks
                // shows only one. A batch with no clerk leaves both cells DBNull.
                sql = "select  clerk_name,CLERK_CODE from tj_reg_clerk where tj_reg_clerk.reg_id in (select m.reg_id from tt_gr_batchl_reg m where m.gr_batch_id = " + BATCH_ID + ") and rownum = 1 ";

                dtYY = query.GetTable(sql);

                if (dtYY.Rows.Count > 0)
                {
                    dt.Rows[i]["业务员"] = dtYY.Rows[0]["clerk_name"].ToString();
                    dt.Rows[i]["业务员编号"] = dtYY.Rows[0]["CLERK_CODE"].ToString();
                }
            }

            return dt;
        }


        /// <summary>
        /// 获取团体应收费信息客户联系方式
        /// </summary>
        /// <returns></returns>
        public DataTable Group_GetAccountGroupShouldPayBySQL(string strSql)
        {
            // Same view as GetAccountGroupShouldPayBySQL, but without rounding, fixed ordering or
            // the clerk lookup; strSql is appended last.
            string sql = "select  ACCOUNT_CODE 账号 , GROUP_NAME 所属团体名称, GRBATCH as 批次号,batch_memo as 批次说明,modify_time as 批次建立时间, SHOULD_PAY 应收金额, decode( IS_PAY_ALL,1,'缴完',2,'未缴完','未缴费')  是否支付完毕, HAS_PAY 已收金额, RECEIVABLE 应发生金额 ,decode( IS_RECEIVE,1,'发生完毕',2,'未发生完','未发生')  是否发生完毕,PAY_KIND_NAME 支付类型,  PAY_TYPE_NAME 缴费类型, class_name as 所属等级,client_class_type_name as 等级类型,GROUP_ID 团体编号, PAY_TYPE_ID 缴费类型编号, ACCOUNT_SHOULD_PAY_ID 应收记录编号, ACCOUNT_ID 默认账号ID,  TABLE_RECORD_ID 收费记录号, PAY_KIND_ID 支付类型编号,gr_pay_id as 收费ID from v_account_gr_batch_pay where 1=1 " + strSql;

            QueryParameterCollection pc = new QueryParameterCollection();

            DataSet ds = new DataSet();

            oda.Open();

            if (pc.Count > 0)
            { ds = oda.ExecuteDataset(CommandType.Text, sql, pc); }
            else
            {
                ds = oda.ExecuteDataset(CommandType.Text, sql);
            }

            oda.Close();
            // The contact columns are added only when there are rows, so an empty result has no
            // 联系人 or 联系方式 column.
            if (ds.Tables[0].Rows.Count > 0)
            {
                ds.Tables[0].Columns.Add("联系人");
                ds.Tables[0].Columns.Add("联系方式");

                for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
                {
                    // Each row creates two GroupPayQueryBF objects and runs two lookups. 团体编号 goes
                    // through ToString and Convert.ToInt32, so a NULL group id becomes "" and
                    // throws FormatException.
                    ds.Tables[0].Rows[i]["联系方式"] = new GroupPayQueryBF().GetContactString(Convert.ToInt32(ds.Tables[0].Rows[i]["团体编号"].ToString()));
                    ds.Tables[0].Rows[i]["联系人"] = new GroupPayQueryBF().GetManagertString(Convert.ToInt32(ds.Tables[0].Rows[i]["团体编号"].ToString()));
                }
            }
            return ds.Tables[0];
        }

        /// <summary>
        /// Column layout of the GroupReg result. Every column is typed string, so the numeric 实收金额
        /// is stored as text.
        /// </summary>
        private DataTable CreateGroupRegTable()
        {
            DataTable dt = new DataTable();

            dt.Columns.Add("批次登记日期", typeof(string));
            dt.Columns.Add("交款日期", typeof(string));
            dt.Columns.Add("体检日期", typeof(string));
            dt.Columns.Add("经办人", typeof(string));
            dt.Columns.Add("单位名称", typeof(string));
            dt.Columns.Add("批次名称", typeof(string));
            dt.Columns.Add("单位地址", typeof(string));
            dt.Columns.Add("联系人", typeof(string));
            dt.Columns.Add("联系人性别", typeof(string));
            dt.Columns.Add("联系人电话", typeof(string));
            dt.Columns.Add("人数", typeof(string));
            dt.Columns.Add("实收金额", typeof(string));
            dt.Columns.Add("交款方式", typeof(string));

            return dt;
        }

        /// <summary>
        /// Builds one summary row for each group batch created in the given day range. Each row
        /// holds manager names, pay dates, check dates, address, contact person, head count, net
        /// paid amount and pay modes, and every field is fetched with its own query per batch.
        /// </summary>
        public DataTable GroupReg(string startStr, string endStr)
        {
            DataTable dt = CreateGroupRegTable();

            // startStr and endStr are expected in yyyy-MM-dd form to match the to_date mask.
            // Adding 00:00:00 and 23:59:59 makes the range cover whole days, inclusive at both
            // ends.
            string start = EscapeSqlLiteral(startStr) + " 00:00:00";
            string end = EscapeSqlLiteral(endStr) + " 23:59:59";
            string str = " and (create_time >= to_date('" + start + "','yyyy-MM-dd hh24:mi:ss')  and create_time <=  to_date('" + end + "','yyyy-MM-dd hh24:mi:ss'))";
            string sql = "select create_time, gr_batch_id,grbatch,group_id, group_name from v_tt_gr_batch where 1=1 " + str + " order by create_time";
            DataTable dt1 = query.GetTable(sql);

            for (int i = 0; i < dt1.Rows.Count; i++)
            {
                string createTime = dt1.Rows[i]["create_time"].ToString(); ;
                string groupName = dt1.Rows[i]["group_name"].ToString();
                string batch_Name = dt1.Rows[i]["grbatch"].ToString();
                int gr_batch_id = Convert.ToInt32(dt1.Rows[i]["gr_batch_id"]);

                // The same create_time window is applied again to the manager-name query, so only
                // batch rows inside the range contribute names.
                string sql1 = "select distinct (modify_by_name) from v_tt_gr_batch where gr_batch_id = " + gr_batch_id + str;
                DataTable dt2 = query.GetTable(sql1);
                string mana = tool.GetTabelToString(dt2);

                int G_g_id = Convert.ToInt32(dt1.Rows[i]["group_id"]);
                // A single query on dual gathers three scalar subqueries: contact content of types
                // 2 and 6, aliased phone and address, and the number of registrations in the
                // batch.
                string sql2 = "select (select content from tt_gr_contact where contact_type_id = 2 and group_id = " + G_g_id + ") as phone,(select content from tt_gr_contact where contact_type_id = 6 and group_id = " + G_g_id + ") as address,(select count(reg_id) from tt_gr_batchl_reg where GR_BATCH_ID = " + gr_batch_id + ") as batch_reg_num  from dual";
                DataTable dt4 = query.GetTable(sql2);

                string adress = dt4.Rows[0]["address"].ToString();
                string reg_num = dt4.Rows[0]["batch_reg_num"].ToString();


                // Sums has_pay for the batch under jiaoFei, then under tuiFei, and takes the
                // difference. For example, 1000 under jiaoFei and 200 under tuiFei put 800 into
                // 实收金额.
                double zongjiaofei = query.GetDouble2("select sum(has_pay) from sf_gr_pay  where gr_batch_id =" + gr_batch_id + jiaoFei);
                double zongtuifei = query.GetDouble2("select sum(has_pay) from sf_gr_pay  where gr_batch_id =" + gr_batch_id + tuiFei);

                double real_zongjiaofei = zongjiaofei - zongtuifei;

                string sql3 = "select distinct pay_mode_name from v_sf_gr_pay_detail where gr_pay_id in(select gr_pay_id from sf_gr_pay where gr_batch_id = " + gr_batch_id + " )";
                DataTable dt5 = query.GetTable(sql3);
                string pay_type = tool.GetTabelToString(dt5);

                // The distinct modify_time values of the batch's payment details are joined by
                // tool into the 交款日期 text.
                string sql4 = "select distinct modify_time from v_sf_gr_pay_detail where gr_batch_id = " + gr_batch_id;
                DataTable dt6 = query.GetTable(sql4);
                string pay_time = tool.GetTabelToString(dt6);


                // The earliest and latest reg_check_time of the batch decide the 体检日期 text.
                string sql5 = "select min(reg_check_time) from V_FENDAVIO_BATCH_REG where gr_batch_id = " + gr_batch_id;
                string sql6 = "select max(reg_check_time) from V_FENDAVIO_BATCH_REG where gr_batch_id = " + gr_batch_id;

                string check_time = "";
                string minTime = query.GetScalar(sql5);
                string maxTime = query.GetScalar(sql6);

                // Both present and equal gives that one value; both present and different gives
                // "min至max". Otherwise the result is whichever value is non-empty, or "" when both
                // are empty.
                if (minTime != "" && maxTime != "")
                {
                    if (minTime == maxTime)
                    {
                        check_time = minTime;
                    }
                    else
                    {
                        check_time = minTime + "至" + maxTime;
                    }
                }
                else
                {
                    check_time = minTime + maxTime;
                }


                // The group manager is the v_tt_gr_manager row with the latest modify_time. If
                // several rows share that time, only the first is read.
                string sql7 = "select cid,name,sex_name from v_tt_gr_manager where group_id = " + G_g_id + " and modify_time = (select max(modify_time) from v_tt_gr_manager where group_id = " + G_g_id + ")";
                DataTable dt7 = query.GetTable(sql7);
                string man_name = "";
                string man_sex = "";
                string man_phone = "";

                if (dt7.Rows.Count > 0)
                {
                    int cid = Convert.ToInt32(dt7.Rows[0]["cid"]);
                    man_name = dt7.Rows[0]["name"].ToString();
                    man_sex = dt7.Rows[0]["sex_name"].ToString();
                    // The contact phone text joins every kh_client_contact content of type 1 or 2
                    // for that person.
                    string sql8 = "select content from kh_client_contact where (contact_type_id = 2 or contact_type_id = 1) and cid = " + cid;
                    DataTable dt8 = query.GetTable(sql8);
                    man_phone = tool.GetTabelToString(dt8);
                }

                DataRow dr = dt.NewRow();
                dr["批次登记日期"] = createTime;
                dr["交款日期"] = pay_time;
                dr["体检日期"] = check_time;
                dr["经办人"] = mana;
                dr["单位名称"] = groupName;
                dr["批次名称"] = batch_Name;
                dr["单位地址"] = adress;
                dr["联系人"] = man_name;
                dr["联系人性别"] = man_sex;
                dr["联系人电话"] = man_phone;
                dr["人数"] = reg_num;
                dr["实收金额"] = real_zongjiaofei;
                dr["交款方式"] = pay_type;
                dt.Rows.Add(dr);
            }
            return dt;
        }


        /// <summary>
        /// 获取团体应收费信息
        /// </summary>
        /// <returns></returns>
        public DataTable GetSFForJF(string strSql)
        {
            // Group payment report with per-person scaling. The '' literals come back NULL from
            // Oracle and are filled in row by row; 人数 starts at 0.
            string sql = "  select gr_pay_id 收费ID, PAY_TYPE_ID 缴费类型编号,PAY_TYPE_NAME 缴费类型,  group_id 团体编码 , GROUP_NAME 团体名称, GRBATCH as 批次号,  '' as 套餐名称,  detail_pay_mode_name as 支付方式, detail_card_code 票据号,'' 检查项目,  0 as 人数 , SHOULD_PAY 原价,HAS_PAY 实收价,TABLE_RECORD_ID 收费记录号,modify_by 收费员编号,create_time 收款时间 from V_ACCOUNT_GR_BATCH_PAY_1 where  1=1  " + strSql;

            DataSet ds = new DataSet();

            oda.Open();

            ds = oda.ExecuteDataset(CommandType.Text, sql);


            DataTable dt = ds.Tables[0];

            // An empty result closes the connection and returns at once, skipping the per-row
            // lookups.
            if (dt.Rows.Count == 0)
            {
                oda.Close();
                return dt;
            }

            // For each row, the meal lookup runs once and the person counts run several times on
            // the still-open oda connection, so the cost grows with the row count.
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                int tableRecordID = Convert.ToInt32(dt.Rows[i]["收费记录号"]);
                dt.Rows[i]["套餐名称"] = GetMealNameForSF(tableRecordID);
                dt.Rows[i]["人数"] = GetPersonCountForJF(tableRecordID);
                // The price becomes a per-head value over GetYJPerson, is rounded to cents, then
                // multiplied by GetPersonCountForJF. Example: 原价 1000 with counts 3 and 2 gives
                // 1000/3 = 333.333…, rounded to 333.33, times 2 = 666.66. Decimal.Round rounds
                // halves to even by default. 实收价 goes through the same steps.
                dt.Rows[i]["原价"] = CommonAccess.StaticTool.ToDecimal(dt.Rows[i]["原价"]) / CommonAccess.StaticTool.ToDecimal(GetYJPerson(tableRecordID));
                dt.Rows[i]["原价"] = Decimal.Round(decimal.Parse(dt.Rows[i]["原价"].ToString()), 2);
                dt.Rows[i]["原价"] = Convert.ToDecimal(dt.Rows[i]["原价"]) * Convert.ToDecimal(GetPersonCountForJF(tableRecordID));
                dt.Rows[i]["实收价"] = Convert.ToDecimal(dt.Rows[i]["实收价"]) / Convert.ToDecimal(GetYJPerson(tableRecordID));
                dt.Rows[i]["实收价"] = Decimal.Round(decimal.Parse(dt.Rows[i]["实收价"].ToString()), 2);
                dt.Rows[i]["实收价"] = Convert.ToDecimal(dt.Rows[i]["实收价"]) * Convert.ToDecimal(GetPersonCountForJF(tableRecordID));
            }
            oda.Close();
            return dt;
        }

        public string GetSFPersonNameForJF(int sfCode)
        {
            // Returns "姓名:体检号" when one person belongs to the record, "......" when several do,
            // and "" when none do.
            string sql = "select 姓名 || ':' || 体检号 from V_GROUP_KH_ACCOUNT_INFO t where t.table_record_id = " + sfCode;
            DataTable dt = query.GetTable(sql);
            if (dt.Rows.Count > 1)
            {
                return "......";
            }
            else
            {
                if (dt.Rows.Count > 0)
                {
                    return dt.Rows[0][0].ToString();
                }
                else
                {
                    return "";
                }
            }
        }

        /// <summary>
        /// 获取带业务员信息的团体收费信息（无业务员的记录不统计）
        /// </summary>
        /// <returns></returns>
        public DataTable GetYwySFForJF(string strSql)
        {
            // Same query as GetSFForJF with gr_batch_id added, which the clerk lookup per batch
            // needs.
            string sql = "  select gr_pay_id 收费ID, PAY_TYPE_ID 缴费类型编号,PAY_TYPE_NAME 缴费类型,  group_id 团体编码 , GROUP_NAME 团体名称, GRBATCH as 批次号,  '' as 套餐名称,  detail_pay_mode_name as 支付方式, detail_card_code 票据号,'' 检查项目,  0 as 人数 , SHOULD_PAY 原价,HAS_PAY 实收价,TABLE_RECORD_ID 收费记录号,modify_by 收费员编号,create_time 收款时间,gr_batch_id from V_ACCOUNT_GR_BATCH_PAY_1 where  1=1 " + strSql;

            DataSet ds = new DataSet();

            oda.Open();

            ds = oda.ExecuteDataset(CommandType.Text, sql);


            DataTable dt = ds.Tables[0];

            if (dt.Rows.Count == 0)
            {
                oda.Close();
                return dt;
            }

            dt.Columns.Add("业务员ID");
            dt.Columns.Add("业务员姓名");
            int BATCH_ID = 0;
            DataTable dtYY = new DataTable();
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                BATCH_ID = CommonAccess.StaticTool.ToInt(dt.Rows[i]["gr_batch_id"]);
                sql = "select  clerk_name,CLERK_CODE from tj_reg_clerk where tj_reg_clerk.reg_id in (select m.reg_id from tt_gr_batchl_reg m where m.gr_batch_id = " + BATCH_ID + ") and rownum = 1 ";

                dtYY = query.GetTable(sql);

                if (dtYY.Rows.Count > 0)
                {
                    dt.Rows[i]["业务员ID"] = dtYY.Rows[0]["CLERK_CODE"].ToString();
                    dt.Rows[i]["业务员姓名"] = dtYY.Rows[0]["clerk_name"].ToString();
                }
                else
                {
                    // Rows whose batch has no clerk are only marked Deleted here. Rows loaded in
                    // Unchanged state stay in Rows until AcceptChanges, so the loop indexes keep
                    // lining up.
                    dt.Rows[i].Delete();
                }
            }
            // AcceptChanges removes the marked rows, so the pricing loop sees only rows that got a
            // clerk. Reading a Deleted row's fields would throw.
            dt.AcceptChanges();

            // Same per-head scaling as GetSFForJF, applied only to the rows that remain.
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                int tableRecordID = Convert.ToInt32(dt.Rows[i]["收费记录号"]);
                dt.Rows[i]["套餐名称"] = GetMealNameForSF(tableRecordID);
                dt.Rows[i]["人数"] = GetPersonCountForJF(tableRecordID);
                dt.Rows[i]["原价"] = CommonAccess.StaticTool.ToDecimal(dt.Rows[i]["原价"]) / CommonAccess.StaticTool.ToDecimal(GetYJPerson(tableRecordID));
                dt.Rows[i]["原价"] = Decimal.Round(decimal.Parse(dt.Rows[i]["原价"].ToString()), 2);
                dt.Rows[i]["原价"] = Convert.ToDecimal(dt.Rows[i]["原价"]) * Convert.ToDecimal(GetPersonCountForJF(tableRecordID));
                dt.Rows[i]["实收价"] = Convert.ToDecimal(dt.Rows[i]["实收价"]) / Convert.ToDecimal(GetYJPerson(tableRecordID));
                dt.Rows[i]["实收价"] = Decimal.Round(decimal.Parse(dt.Rows[i]["实收价"].ToString()), 2);
                dt.Rows[i]["实收价"] = Convert.ToDecimal(dt.Rows[i]["实收价"]) * Convert.ToDecimal(GetPersonCountForJF(tableRecordID));
            }
            oda.Close();
            return dt;
        }

        /// <summary>
        /// 获取个人相应的套餐名称
        /// </summary>
        /// <param name="record_id"></param>
        /// <returns></returns>
        public string GetMealNameForSF(int record_id)
        {
            // Returns the first distinct meal name among the registrations tied to the record
            // whose memo is NULL. With several meals, the first one the database returns wins;
            // with none, the result is "".
            string sql = " select distinct meal_name from v_tj_person_meal where reg_id in " +
    " ( select reg_id from  V_ACCOUNT_GROUP_MD  where table_record_id=" + record_id + " ) " +
    " and memo is null ";
            // This method does not call Open; in GetSFForJF and GetYwySFForJF it runs while their
            // connection is open.
            DataSet ds = oda.ExecuteDataset(sql);

            if (ds.Tables[0].Rows.Count == 0)
            {
                return "";
            }
            else
            {
                return ds.Tables[0].Rows[0][0].ToString();
            }
        }

        /// <summary>
        /// 获取个人最实际的人数
        /// </summary>
        /// <param name="record_id"></param>
        /// <returns></returns>
        public int GetPersonCountForJF(int record_id)
        {
            int personCount = 0;
            // Counts rows in V_ACCOUNT_GROUP_MD_lw for the record. count(*) always returns one
            // row, and 0 is raised to 1, so the result is at least 1.
            string sql = "  select count(*)as PersonCount from V_ACCOUNT_GROUP_MD_lw  where table_record_id=" + record_id;

                        DataTable dt = oda.ExecuteDataset(CommandType.Text, sql).Tables[0];
            if (dt.Rows.Count > 0)
            {
                personCount = Convert.ToInt32(dt.Rows[0][0]);
                if (personCount <= 0)
                {
                    personCount = 1;
                }
            }
            return personCount;
        }

        public int GetYJPerson(int record_id)
        {
            int personCount = 0;
            string sql = "  select count(*)as PersonCount from V_ACCOUNT_GROUP_MD  where table_record_id=" + record_id;

            DataTable dt = oda.ExecuteDataset(CommandType.Text, sql).Tables[0];
            if (dt.Rows.Count > 0)
            {
                personCount = Convert.ToInt32(dt.Rows[0][0]);
                // Counts rows in V_ACCOUNT_GROUP_MD and replaces 0 with 1. GetSFForJF divides by
                // this value, so the divisor is at least 1.
                if (personCount == 0)
                {
                    personCount = 1;
                }
            }
            return personCount;
        }

        public double GetShijiRenShuLV(int record_id)
        {
            // Divides the two counts inside Oracle, which keeps the fraction; for example 3/4
            // gives 0.75. A V_ACCOUNT_GROUP_MD count of 0 makes Oracle raise its divisor-is-zero
            // error.
            string sql = "  select(  " +
" (select count(*)as PersonCount from V_ACCOUNT_GROUP_MD_lw  where table_record_id=" + record_id + ")/(select count(*)as PersonCount from V_ACCOUNT_GROUP_MD  where table_record_id=" + record_id + ")) as Count" + " from dual";

            DataSet ds = oda.ExecuteDataset(CommandType.Text, sql);
            DataTable dt = ds.Tables[0];
            double Count = Convert.ToDouble(dt.Rows[0][0]);
            return Count;
        }
        /// <summary>
        /// 获取团体应收费信息
        /// </summary>
        /// <returns></returns>
        public DataTable GetJFForAddorSubItem(string strSql, string typename)
        {
            // Add/subtract-item report for one PAY_TYPE_NAME (trimmed and escaped) with IS_PAY_ALL
            // 1 or 2. 原价 is the constant 0, and the '' columns come back NULL.
            string sql = " select A.gr_pay_id 收费ID, A.pay_type_id 缴费类型编号 ,A.PAY_TYPE_NAME 缴费类型 , " +
      "  A.group_id 团体编码 , A.GROUP_NAME 团体名称, A.GRBATCH as 批次号,  '' as 套餐名称,  detail_pay_mode_name as 支付方式," +
 "  '' 检查项目,detail_card_code 票据号,  0 as 人数 ," +
 " 0 as  原价,  HAS_PAY 实收价,modify_by 收费员编号,create_time 收款时间  " +
   "    from v_account_gr_batch_pay_1  A where (A.IS_PAY_ALL = 1 or A.IS_PAY_ALL = 2) and A.PAY_TYPE_NAME='" + EscapeSqlLiteral(typename.Trim()) + "' " + strSql;

            DataSet ds = new DataSet();

            oda.Open();

            ds = oda.ExecuteDataset(CommandType.Text, sql);


            DataTable dt = ds.Tables[0];

            if (dt.Rows.Count == 0)
            {
                oda.Close();
                return dt;
            }
            // Groups rows by group code, batch, type id, type name, group name, meal, pay mode and
            // item; the two constant "0" keys do not split anything. 人数 is the number of rows in
            // the group, so three matching rows give 人数 3. 原价 sums the constant 0, and 实收价 and
            // 收费记录号 are 0. Field<decimal> throws on DBNull, so 团体编码, 批次号 and 缴费类型编号 must be
            // non-null, while Field<string> returns null for NULL text.
            var res = from p in dt.AsEnumerable() group p by new { 团体编码 = p.Field<decimal>("团体编码"), 批次号 = p.Field<decimal>("批次号"), 检查项目 = p.Field<string>("检查项目"), 缴费类型编号 = p.Field<decimal>("缴费类型编号"), 缴费类型 = p.Field<string>("缴费类型"), 团体名称 = p.Field<string>("团体名称"), 套餐名称 = p.Field<string>("套餐名称"), 支付方式 = p.Field<string>("支付方式"), 实收价 = "0", 收费记录号 = "0" } into g select new { g.Key.缴费类型编号, g.Key.缴费类型, g.Key.团体编码, g.Key.团体名称, g.Key.批次号, g.Key.套餐名称, g.Key.支付方式, g.Key.检查项目, 人数 = Convert.ToDecimal(g.Count()), 原价 = g.Sum(pp => pp.Field<decimal>("原价")), 实收价 = Convert.ToDecimal(g.Key.实收价), 收费记录号 = Convert.ToDecimal(g.Key.收费记录号) };
            // StaticTool.LinqToDataTable turns the anonymous grouped rows into the returned
            // DataTable.
            DataTable result = CommonAccess.StaticTool.LinqToDataTable(res.AsEnumerable());
            oda.Close();
            return result;
        }


        public List<string> GetItemAndPersonCountForAdd(int record_id, string typename)
        {
            List<string> list = new List<string>();
     
            // Lists item names and registrations of one record for the trimmed, escaped pay type
            // name.
            string sql = "  select com_name,reg_id from v_tj_gr_reg_item_count_lw where pay_type_name ='" + EscapeSqlLiteral(typename.Trim()) + "'  and table_record_id=" + record_id;

            DataTable dt = oda.ExecuteDataset(sql).Tables[0];
          
            string str = "";

            int coutn = 0;
            // The loop keeps only the last row's COM_NAME and counts the rows. Three rows give
            // [third row's name, "3"]; none give ["", "0"].
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                str = dt.Rows[i]["COM_NAME"].ToString();

                coutn++;
            }
            list.Add(str);
            list.Add(coutn.ToString());
            return list;
        }
        /// <summary>
        /// 通过预约单号判断是否属于团体预约
        /// </summary>
        /// <param name="barCode"></param>
        /// <returns></returns>
        public Boolean IsGroupReg(string barCode)
        {
            // Returns true when the barcode's registration appears in any group batch row of
            // tt_gr_batchl_reg.
            string sql = " select * from tt_gr_batchl_reg t where reg_id = (select reg_id from tj_regist where barcode = '" + EscapeSqlLiteral(barCode) + "') ";
            DataTable dt = query.GetTable(sql);
            if (dt.Rows.Count > 0)
            {
                return true;
            }
            else
            {
                return false;
            }
        }


        public Boolean IsGroupRegByRegId(int reg_id)
        {
            // Same test as IsGroupReg, keyed by reg_id directly.
            string sql = " select reg_id from tt_gr_batchl_reg t where reg_id = " + reg_id;
            DataTable dt = query.GetTable(sql);
            if (dt.Rows.Count > 0)
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// 获取某个团体总的结账记录信息
        /// </summary>
        /// <param name="group_id"></param>
        /// <returns></returns>
        public DataTable GetGroupAccoupEndInfo(int group_id)
        {
            // Checkout headers of one group from v_SF_GROUP_PAY. group_pay_id is left without a
            // caption and is the key the mode and person lookups below take.
            string sql = "select group_name 结账团体名称,GROUP_PAY_NAME 结账名称,should_pay 应收款,pay_price 结账金额,worker_name 结账账号,real_name 结账人,pay_over_time 结账时间,pay_over_memo 结账备注,group_pay_id,group_id from v_SF_GROUP_PAY t where t.group_id = " + group_id;
            DataSet ds = oda.ExecuteDataset(CommandType.Text, sql);
            DataTable dt = ds.Tables[0];
            return dt;
        }

        /// <summary>
        /// 获取团体结账方式支付明细信息
        /// </summary>
        /// <param name="group_pay_id"></param>
        /// <returns></returns>
        public DataTable GetGroupAccoupModeInfo(int GROUP_PAY_ID)
        {
            // Payment-mode lines of one group checkout, keyed by group_pay_id.
            string sql = "select pay_mode_name 支付方式,t.pay_money 支付金额,t.card_code 卡票据号,t.pay_memo 支付备注,t.pay_time 支付时间,worker_name 操作人账号,real_name 操作人姓名 from v_SF_GROUP_PAY_MODE t where t.group_pay_id = " + GROUP_PAY_ID;
            DataSet ds = oda.ExecuteDataset(CommandType.Text, sql);
            DataTable dt = ds.Tables[0];
            return dt;
        }

        /// <summary>
        /// 获取团体结账人员明细信息
        /// </summary>
        /// <param name="group_id"></param>
        /// <returns></returns>
        public DataTable GetGroupAccoupPersonInfo(int GROUP_PAY_ID)
        {
            // The columns follow the view V_SF_GROUP_PAY_DETAIL.
            string sql = "select * from V_SF_GROUP_PAY_DETAIL t where t.group_pay_id = " + GROUP_PAY_ID;
            DataSet ds = oda.ExecuteDataset(CommandType.Text, sql);
            DataTable dt = ds.Tables[0];
            return dt;
        }

        /// <summary>
        /// 通过预约单号判断是否结账完毕
        /// </summary>
        /// <param name="barCode"></param>
        /// <returns></returns>
        public bool IsEndPayByBarCode(string barCode)
        {
            // nvl maps a NULL is_checkout to 0. The method reads Rows[0] without checking the
            // count, so a barcode with no state row throws IndexOutOfRangeException. The text "0"
            // gives false; anything else gives true.
            string sql = string.Format(" select nvl(t.is_checkout,0) from tj_regist_state t where t.reg_id=(select reg_id from tj_regist t where t.barcode='{0}' )", EscapeSqlLiteral(barCode));

            DataTable dt = oda.ExecuteDataset(CommandType.Text, sql).Tables[0];
            if (dt.Rows[0][0].ToString() == "0")
            {
                return false;
            }
            else
            {
                return true;
            }
        }


        /// <summary>
        /// 获取某个团体总的结账记录信息
        /// </summary>
        /// <param name="group_id">id为0时结账团查为所有数据</param>
        /// <returns></returns>
        public DataTable GetGroupAccoupNoEndInfo(int group_id)
        {
            // The literal filter values are compared with the Chinese-valued columns of
            // v_account_all_should_pay, and 总团体id is matched against the int as digits.
            string sql = "select * from v_account_all_should_pay t where t.类型 ='团体' and  t.结账状态 = '未结账' and t.是否审核 ='已审核' and 总团体id = " + group_id;
            DataSet ds = oda.ExecuteDataset(CommandType.Text, sql);
            DataTable dt = ds.Tables[0];
            return dt;
        }

        public DataTable GetGroupAccoupNoEndInfoAll()
        {
            // Applies the same filter for every group, then reduces the rows to one per distinct
            // (总团体, 总团体id) pair.
            string sql = "select * from v_account_all_should_pay t where t.类型 ='团体' and  t.结账状态 = '未结账' and t.是否审核 ='已审核'";
            DataSet ds = oda.ExecuteDataset(CommandType.Text, sql);
            DataTable tableAllGroup = ds.Tables[0];

            string[] columnName = { "总团体", "总团体id" };
            DataTable dtDistinct = Common.DataTableDistinct.SelectDistinct(tableAllGroup, columnName);

            DataTable dtShow = new DataTable();
            dtShow.Columns.Add("GROUP_ID");
            dtShow.Columns.Add("GROUP_NAME");
            dtShow.Columns.Add("FATHER");
            dtShow.Columns.Add("KEY");

            for (int i = 0; i < dtDistinct.Rows.Count; i++)
            {
                // Pairs with an empty 总团体id are skipped. Each kept pair becomes a row with FATHER
                // "0" and an empty KEY, so all rows share the same FATHER value.
                if (!dtDistinct.Rows[i]["总团体id"].ToString().Trim().Equals(""))
                {
                    DataRow dr = dtShow.NewRow();
                    dr["GROUP_ID"] = CommonAccess.StaticTool.ToInt(dtDistinct.Rows[i]["总团体id"]);
                    dr["GROUP_NAME"] = dtDistinct.Rows[i]["总团体"].ToString();
                    dr["FATHER"] = "0";
                    dr["KEY"] = "";
                    dtShow.Rows.Add(dr);
                }
            }

            return dtShow;
        }
        /// <summary>
        /// 根据当前团体ID获取其最顶级的父团体编号
        /// </summary>
        /// <param name="group_id"></param>
        /// <returns></returns>
        public int GetGroupFatherTopIdByGroupID(int group_id)
        {
            string group_father_id = "";
            // get_group_top_id_by_id runs on dual, so one value comes back. DBNull.ToString() is
            // "", so a NULL result maps to 0 below.
            string sql = "select get_group_top_id_by_id(" + group_id + ") from dual";

            oda.Open();
            group_father_id = oda.ExecuteScalar(CommandType.Text, sql).ToString();
            oda.Close();
            if (group_father_id.Equals(""))
            {
                return 0;
            }
            else
            {
                return CommonAccess.StaticTool.ToInt(group_father_id);
            }
        }

        /// <summary>
        /// 获取某个团体名称通过团体编号
        /// </summary>
        /// <param name="group_id"></param>
        /// <returns></returns>
        public string GetGroupNameByGroupID(int group_id)
        {
            // Returns the first column of the first row from ExecuteScalar, converted to string.
            string sql = "select t.group_name from tt_groups t where t.group_id = " + group_id;
            string group_name = "";
            oda.Open();

            group_name = oda.ExecuteScalar(CommandType.Text, sql).ToString();
            oda.Close();
            return group_name;
        }

        /// <summary>
        /// 获取团体应缴费统计信息
        /// </summary>
        /// <param name="dtGroupAccount"></param>
        public StringBuilder GetGroupAccountCountInfo(DataTable dtGroupAccount)
        {

            // Builds a text report: a header with the number of distinct 总团体 values, then for each
            // group the head count, sex split, 登记-state count, head count per meal and charge
            // totals.
            StringBuilder info = new StringBuilder();
            //统计个人账户信息，如应收费总金额
            string[] columnName = { "总团体" };//列出总团体名称
            DataTable finalGroupColumn = Common.DataTableDistinct.SelectDistinct(dtGroupAccount, columnName);
            info.Append("团体应收费统计：\r\n  一共有" + finalGroupColumn.Rows.Count.ToString() + "个团体汇总信息\r\n");
            for (int j = 0; j < finalGroupColumn.Rows.Count; j++)
            {
                //统计总人数
                info.Append((j + 1).ToString() + "、" + finalGroupColumn.Rows[j]["总团体"].ToString() + "：");//团体名称
                // Filters dtGroupAccount in memory with a DataTable filter expression on the
                // trimmed group name.
                DataTable dts = query.GetCondisonTable(dtGroupAccount, "总团体='" + finalGroupColumn.Rows[j]["总团体"].ToString().Trim() + "'");
                // getCountDistinct counts distinct 客户编号, so a person with several item rows is
                // counted once.
                info.Append("    总人数：" + query.getCountDistinct(dts, "客户编号").ToString() + "人。");//总的人数
                //男性
                DataTable dtss = query.GetCondisonTable(dts, "性别='男'");
                info.Append("    男性：" + query.getCountDistinct(dtss, "客户编号").ToString() + "人。");
                //女性
                dtss = query.GetCondisonTable(dts, "性别='女'");
                info.Append("    女性：" + query.getCountDistinct(dtss, "客户编号").ToString() + "人。");
                info.Append("\r\n");//添加一行
                //未检人数
                DataTable dtWj = query.GetCondisonTable(dts, "体检状态='登记'");
                // The not-yet-checked line appears only when at least one row has 体检状态 '登记'.
                if (dtWj.Rows.Count > 0)
                {
                    info.Append("    其中未检人数：" + query.getCountDistinct(dtWj, "客户编号").ToString() + "人。\r\n");
                }

                //使用的各个套餐信息
                string[] meals = { "套餐名称" };
                DataTable tableMealContent = Common.DataTableDistinct.SelectDistinct(dts, meals);
                DataTable dtMealUser = new DataTable();
                for (int j1 = 0; j1 < tableMealContent.Rows.Count; j1++)
                {
                    if (!tableMealContent.Rows[j1]["套餐名称"].ToString().Trim().Equals(""))
                    {
                        dtMealUser = query.GetCondisonTable(dts, "套餐名称='" + tableMealContent.Rows[j1]["套餐名称"].ToString().Trim() + "'");
                        info.Append("    使用套餐：《" + tableMealContent.Rows[j1][0].ToString() + " 》的人数：" + query.getCountDistinct(dtMealUser, "客户编号").ToString() + "人。\r\n");
                    }
                }

                //线统计总金额方便使用
                decimal yuanJia = 0, taocan = 0, jiaxiang = 0, jianxiang = 0;
                // Every 收费价格 goes into yuanJia and also into one of three totals by 收费类型 '缴费',
                // '加项' or '减项'; empty text counts as 0. Example: 300 缴费, 50 加项 and 20 减项 give
                // yuanJia 370, taocan 300, jiaxiang 50, jianxiang 20. Rows of any other type count
                // only toward yuanJia.
                for (int y = 0; y < dts.Rows.Count; y++)
                {
                    string value = dts.Rows[y]["收费价格"].ToString().Trim();
                    yuanJia = yuanJia + (value == string.Empty ? 0 : Convert.ToDecimal(value));
                    if (dts.Rows[y]["收费类型"].ToString().Equals("缴费"))
                    {
                        taocan = taocan + (value == string.Empty ? 0 : Convert.ToDecimal(value));
                    }
                    else if (dts.Rows[y]["收费类型"].ToString().Equals("加项"))
                    {
                        jiaxiang = jiaxiang + (value == string.Empty ? 0 : Convert.ToDecimal(value));
                    }
                    else if (dts.Rows[y]["收费类型"].ToString().Equals("减项"))
                    {
                        jianxiang = jianxiang + (value == string.Empty ? 0 : Convert.ToDecimal(value));
                    }
                }

                info.Append("    团体应收：" + yuanJia.ToString() + "，其中：\r\n    套餐金额：" + taocan.ToString() + "\r\n    加项金额：" + jiaxiang.ToString() + "\r\n    减项金额：" + jianxiang.ToString() + "\r\n");
            }

            return info;
        }

        public DataTable GetGroupAccountCountInfo_LW(DataTable dtGroupAccount)
        {

            StringBuilder info = new StringBuilder();
            //统计个人账户信息，如应收费总金额
            string[] columnName = { "总团体" };//列出总团体名称
            DataTable finalGroupColumn = Common.DataTableDistinct.SelectDistinct(dtGroupAccount, columnName);
            // Table form of the group summary: one row per 总团体, with the meal list, the charge
            // totals and the paid and unpaid amounts.
            DataTable dt = new DataTable();
            dt.Columns.Add("团体名称", typeof(string));
            dt.Columns.Add("使用套餐", typeof(string));
            dt.Columns.Add("团体应收", typeof(decimal));
            dt.Columns.Add("套餐金额", typeof(decimal));
            dt.Columns.Add("加项金额", typeof(decimal));
            dt.Columns.Add("减项金额", typeof(decimal));
            dt.Columns.Add("团体已收", typeof(decimal));
            dt.Columns.Add("个人已收", typeof(decimal));
            dt.Columns.Add("团体未收", typeof(decimal));

            for (int j = 0; j < finalGroupColumn.Rows.Count; j++)
            {
                //统计总人数
                info.Append((j + 1).ToString() + "、" + finalGroupColumn.Rows[j]["总团体"].ToString() + "：");//团体名称
                DataTable dts = query.GetCondisonTable(dtGroupAccount, "总团体='" + finalGroupColumn.Rows[j]["总团体"].ToString().Trim() + "'");
                //使用的各个套餐信息
                string[] meals = { "套餐名称" };
                DataTable tableMealContent = Common.DataTableDistinct.SelectDistinct(dts, meals);
                DataTable dtMealUser = new DataTable();

                //线统计总金额方便使用
                decimal yuanJia = 0, taocan = 0, jiaxiang = 0, jianxiang = 0;
                // tuanyi and geren sum the group-paid and person-paid columns; empty text counts
                // as 0.
                decimal tuanyi = 0, geren = 0, tuanwei = 0;
                for (int y = 0; y < dts.Rows.Count; y++)
                {
                    tuanyi += dts.Rows[y]["团体已支付金额"].ToString() == string.Empty ? 0 : Convert.ToDecimal(dts.Rows[y]["团体已支付金额"].ToString());
                    geren += dts.Rows[y]["个人已支付金额"].ToString() == string.Empty ? 0 : Convert.ToDecimal(dts.Rows[y]["个人已支付金额"].ToString());
                    yuanJia = yuanJia + (dts.Rows[y]["收费价格"].ToString() == string.Empty ? 0 : Convert.ToDecimal(dts.Rows[y]["收费价格"].ToString()));
                    if (dts.Rows[y]["收费类型"].ToString().Equals("缴费"))
                    {
                        taocan = taocan + (dts.Rows[y]["收费价格"].ToString() == string.Empty ? 0 : Convert.ToDecimal(dts.Rows[y]["收费价格"].ToString()));
                    }
                    else if (dts.Rows[y]["收费类型"].ToString().Equals("加项"))
                    {
                        jiaxiang = jiaxiang + (dts.Rows[y]["收费价格"].ToString() == string.Empty ? 0 : Convert.ToDecimal(dts.Rows[y]["收费价格"].ToString()));
                    }
                    else if (dts.Rows[y]["收费类型"].ToString().Equals("减项"))
                    {
                        jianxiang = jianxiang + (dts.Rows[y]["收费价格"].ToString() == string.Empty ? 0 : Convert.ToDecimal(dts.Rows[y]["收费价格"].ToString()));
                    }
                }
                // The unpaid amount is the sum of the three totals minus both paid sums. For
                // example, 300 + 50 + 20 − 100 − 150 = 120. yuanJia is not part of this sum, so
                // rows of other charge types do not affect 团体未收.
                tuanwei = (taocan + jiaxiang + jianxiang) - geren - tuanyi;
                DataRow dr = dt.NewRow();

                // Each non-blank meal name is followed by \r\n, and the whole list gets a leading
                // \r\n. For example, "A" and "B" give "\r\nA\r\nB\r\n"; with no names the text
                // stays empty.
                string mealNames = string.Empty;
                for (int j1 = 0; j1 < tableMealContent.Rows.Count; j1++)
                {
                    if (tableMealContent.Rows[j1]["套餐名称"].ToString().Trim() != string.Empty)
                    {
                        mealNames += tableMealContent.Rows[j1]["套餐名称"].ToString();
                        mealNames += "\r\n";
                    }
                }
                if (mealNames.Trim() != string.Empty)
                {
                    mealNames = "\r\n" + mealNames;
                }

                dr["团体名称"] = finalGroupColumn.Rows[j]["总团体"].ToString().Trim();
                dr["使用套餐"] = mealNames;
                dr["团体应收"] = yuanJia;
                dr["套餐金额"] = taocan;
                dr["加项金额"] = jiaxiang;
                dr["减项金额"] = jianxiang;
                dr["团体已收"] = tuanyi;
                dr["个人已收"] = geren;
                dr["团体未收"] = tuanwei;
                dt.Rows.Add(dr);
            }

            return dt;
        }



        /// <summary>
        /// Same report as GetGroupAccountCountInfo, but it also adds every 收费价格 into
        /// sum_allgroup_money. The ref total is never reset, so the caller's starting value is
        /// kept: starting at 0, groups of 370 and 200 leave 570.
        /// </summary>
        public StringBuilder GetAllGroupAccountCountInfo(DataTable dtGroupAccount, ref Decimal sum_allgroup_money)
        {
             StringBuilder info = new StringBuilder();
            //统计个人账户信息，如应收费总金额
            string[] columnName = { "总团体" };//列出总团体名称
            DataTable finalGroupColumn = Common.DataTableDistinct.SelectDistinct(dtGroupAccount, columnName);
            info.Append("团体应收费统计：\r\n  一共有" + finalGroupColumn.Rows.Count.ToString() + "个团体汇总信息\r\n");
            for (int j = 0; j < finalGroupColumn.Rows.Count; j++)
            {
                //统计总人数
                info.Append((j + 1).ToString() + "、" + finalGroupColumn.Rows[j]["总团体"].ToString() + "：");//团体名称
                DataTable dts = query.GetCondisonTable(dtGroupAccount, "总团体='" + finalGroupColumn.Rows[j]["总团体"].ToString().Trim() + "'");
                info.Append("    总人数：" + query.getCountDistinct(dts, "客户编号").ToString() + "人。");//总的人数
                //男性
                DataTable dtss = query.GetCondisonTable(dts, "性别='男'");
                info.Append("    男性：" + query.getCountDistinct(dtss, "客户编号").ToString() + "人。");
                //女性
                dtss = query.GetCondisonTable(dts, "性别='女'");
                info.Append("    女性：" + query.getCountDistinct(dtss, "客户编号").ToString() + "人。");
                info.Append("\r\n");//添加一行
                //未检人数
                DataTable dtWj = query.GetCondisonTable(dts, "体检状态='登记'");
                if (dtWj.Rows.Count > 0)
                {
                    info.Append("    其中未检人数：" + query.getCountDistinct(dtWj, "客户编号").ToString() + "人。\r\n");
                }

                //使用的各个套餐信息
                string[] meals = { "套餐名称" };
                DataTable tableMealContent = Common.DataTableDistinct.SelectDistinct(dts, meals);
                DataTable dtMealUser = new DataTable();
                for (int j1 = 0; j1 < tableMealContent.Rows.Count; j1++)
                {
                    if (!tableMealContent.Rows[j1]["套餐名称"].ToString().Trim().Equals(""))
                    {
                        dtMealUser = query.GetCondisonTable(dts, "套餐名称='" + tableMealContent.Rows[j1]["套餐名称"].ToString().Trim() + "'");
                        info.Append("    使用套餐：《" + tableMealContent.Rows[j1][0].ToString() + " 》的人数：" + query.getCountDistinct(dtMealUser, "客户编号").ToString() + "人。\r\n");
                    }
                }

                //线统计总金额方便使用
                decimal yuanJia = 0, taocan = 0, jiaxiang = 0, jianxiang = 0;
                for (int y = 0; y < dts.Rows.Count; y++)
                {
                    yuanJia = yuanJia + (dts.Rows[y]["收费价格"].ToString() == string.Empty ? 0 : Convert.ToDecimal(dts.Rows[y]["收费价格"].ToString()));
                    sum_allgroup_money = sum_allgroup_money + (dts.Rows[y]["收费价格"].ToString() == string.Empty ? 0 : Convert.ToDecimal(dts.Rows[y]["收费价格"].ToString()));
                    if (dts.Rows[y]["收费类型"].ToString().Equals("缴费"))
                    {
                        taocan = taocan + (dts.Rows[y]["收费价格"].ToString() == string.Empty ? 0 : Convert.ToDecimal(dts.Rows[y]["收费价格"].ToString()));
                    }
                    else if (dts.Rows[y]["收费类型"].ToString().Equals("加项"))
                    {
                        jiaxiang = jiaxiang + (dts.Rows[y]["收费价格"].ToString() == string.Empty ? 0 : Convert.ToDecimal(dts.Rows[y]["收费价格"].ToString()));
                    }
                    else if (dts.Rows[y]["收费类型"].ToString().Equals("减项"))
                    {
                        jianxiang = jianxiang + (dts.Rows[y]["收费价格"].ToString() == string.Empty ? 0 : Convert.ToDecimal(dts.Rows[y]["收费价格"].ToString()));
                    }
                }

                info.Append("    团体应收：" + yuanJia.ToString() + "，其中：\r\n    套餐金额：" + taocan.ToString() + "\r\n    加项金额：" + jiaxiang.ToString() + "\r\n    减项金额：" + jianxiang.ToString() + "\r\n");
            }

            return info;
        }

        /// <summary>
        /// 获取个人应收费统计信息
        /// </summary>
        /// <param name="dtGroupAccount"></param>
        public StringBuilder GetPersonAccountCountInfo(DataTable dtPersonAccount, System.Collections.ArrayList account_Pay)
        {

            // Individual text summary: totals of 收费价格 and 已缴金额, then one line for each name in
            // account_Pay.
            StringBuilder info = new StringBuilder();

            //统计个人账户信息，如应收费总金额
            decimal yuanJia = 0, ysfJine = 0;
            for (int y = 0; y < dtPersonAccount.Rows.Count; y++)
            {
                yuanJia = yuanJia + (dtPersonAccount.Rows[y]["收费价格"].ToString() == string.Empty ? 0 : Convert.ToDecimal(dtPersonAccount.Rows[y]["收费价格"].ToString()));
                ysfJine = ysfJine + (dtPersonAccount.Rows[y]["已缴金额"].ToString() == string.Empty ? 0 : Convert.ToDecimal(dtPersonAccount.Rows[y]["已缴金额"].ToString()));
            }
            info.Append("散客应收费统计：\r\n  应收总金额：" + yuanJia.ToString() + "，已收总金额：" + ysfJine.ToString() + "\r\n");
            decimal temp = 0;
            for (int j = 0; j < account_Pay.Count; j++)
            {
                info.Append("    支付方式：[" + account_Pay[j].ToString().Trim() + "]的总金额：");
                for (int k = 0; k < dtPersonAccount.Rows.Count; k++)
                {
                    // Each trimmed account_Pay entry must be a column name of dtPersonAccount, or
                    // the row indexer throws ArgumentException. Empty cells are skipped, and temp
                    // is reset after each pay method.
                    if (!dtPersonAccount.Rows[k][account_Pay[j].ToString().Trim()].ToString().Equals(""))
                    {
                        temp += Convert.ToDecimal(dtPersonAccount.Rows[k][account_Pay[j].ToString().Trim()]);
                    }
                }
                info.Append(temp.ToString() + "\r\n");
                temp = 0;
            }
            return info;
        }



        public DataTable GetPersonAccountCountInfo_LW(DataTable dtPersonAccount, System.Collections.ArrayList account_Pay)
        {


            //统计个人账户信息，如应收费总金额
            decimal yuanJia = 0, ysfJine = 0;

            // Table form of the individual summary: one row per pay method, each repeating the
            // three totals.
            DataTable dt = new DataTable();
            dt.Columns.Add("应收金额", typeof(decimal));
            dt.Columns.Add("已收金额", typeof(decimal));
            dt.Columns.Add("未收金额", typeof(decimal));
            dt.Columns.Add("支付方式", typeof(string));
            dt.Columns.Add("金额", typeof(decimal));

            string value = string.Empty;
            string payType = string.Empty;
            DataRow dr;


            for (int y = 0; y < dtPersonAccount.Rows.Count; y++)
            {
                value = dtPersonAccount.Rows[y]["收费价格"].ToString() == string.Empty ? "0" : dtPersonAccount.Rows[y]["收费价格"].ToString();
                yuanJia = yuanJia + Convert.ToDecimal(value);
                value = dtPersonAccount.Rows[y]["已缴金额"].ToString() == string.Empty ? "0" : dtPersonAccount.Rows[y]["已缴金额"].ToString();
                ysfJine = ysfJine + Convert.ToDecimal(value);
            }

            dr = null;
            // With no pay methods, a single row carries the totals, an empty 支付方式 and 金额 0, so the
            // result never has zero rows.
            if (account_Pay.Count == 0)
            {
                dr = dt.NewRow();
                dr["应收金额"] = yuanJia;
                dr["已收金额"] = ysfJine;
                dr["未收金额"] = yuanJia - ysfJine;
                dr["支付方式"] = string.Empty;
                dr["金额"] = 0;
                dt.Rows.Add(dr);
            }
            else
            {
                // Example: 500 charged and 300 paid with methods A and B give two rows, both
                // showing 500/300/200, with the column sums of A and of B in 金额.
                for (int j = 0; j < account_Pay.Count; j++)
                {

                    dr = dt.NewRow();
                    dr["应收金额"] = yuanJia;
                    dr["已收金额"] = ysfJine;
                    dr["未收金额"] = yuanJia - ysfJine;
                    decimal temp = 0;
                    for (int k = 0; k < dtPersonAccount.Rows.Count; k++)
                    {
                        if (!dtPersonAccount.Rows[k][account_Pay[j].ToString().Trim()].ToString().Equals(""))
                        {
                            temp = temp + Convert.ToDecimal(dtPersonAccount.Rows[k][account_Pay[j].ToString().Trim()]);
                        }
                    }
                    dr["支付方式"] = account_Pay[j].ToString().Trim();
                    dr["金额"] = temp;
                    dt.Rows.Add(dr);
                }
            }


            return dt;
        }


        //团体汇总信息
        /// <summary>
        /// 团体登记
        /// </summary>

        public DataTable GetGroupCheckSumCountInfo(DataTable dtGroupCheckCount)
        {
                DataTable dt = new DataTable();
                dt.Columns.Add("团体名称");
                dt.Columns.Add("未检人次");
                dt.Columns.Add("检中人次");
                dt.Columns.Add("检完人次");
                dt.Columns.Add("检中+检完");


                string[] columnName = { "father_id", "father_name" };//列出团体编号名称
                // Per top group (father_id, father_name), counts distinct reg_id values for sets
                // of check_state_id.
                DataTable finalGroupColumn = Common.DataTableDistinct.SelectDistinct(dtGroupCheckCount, columnName);//获取总共的团体编号名称

                for (int i = 0; i < finalGroupColumn.Rows.Count; i++)
                {
                    DataRow dr = dt.NewRow();
                    dr["团体名称"] =  finalGroupColumn.Rows[i]["father_name"].ToString();

                    // father_id is compared as a quoted string inside the filter expression.
                    DataTable newTable1 = query.GetCondisonTable(dtGroupCheckCount, "father_id='" + finalGroupColumn.Rows[i]["father_id"].ToString().Trim() + "'");

                    //未检人次
                    DataTable table = query.GetCondisonTable(newTable1, "check_state_id in(2,23)");
                    dr["未检人次"] =  query.getCountDistinct(table, "reg_id").ToString();

                    //检中人次
                    table = query.GetCondisonTable(newTable1, "check_state_id not in(2,23,48,56,50)");//和20110824取消总检 所以 取消总检状态的人员
                    // The in-progress set excludes 2, 23, 48, 56 and 50, so a registration in
                    // state 50 falls into none of the three counts.
                    int checkingNumber = query.getCountDistinct(table, "reg_id");
                    dr["检中人次"] = checkingNumber.ToString();

                    //检完人次
                    table = query.GetCondisonTable(newTable1, "check_state_id in(48,56)");
                    int checkEndNumber = query.getCountDistinct(table, "reg_id");
                    dr["检完人次"] = checkEndNumber.ToString();

                    // Sum of the two counts as text; for example, 5 in progress and 3 finished
                    // give "8".
                    dr["检中+检完"] = (checkingNumber + checkEndNumber).ToString();

                    dt.Rows.Add(dr);
                }

               return dt;
        }

        /// <summary>
        /// 获取医院名称2015-07-10
        /// </summary>
        /// <returns></returns>
        public string GetHospitalName()
        {
            // Returns the name of the hospital row with HOSPITAL_ID = 1, through query.GetScalar.
            string sql = "select HOSPITAL_NAME from v_hospital_info where HOSPITAL_ID = 1";
            string hospitalName = query.GetScalar(sql);
            return hospitalName;
        }



        /// <summary>
        /// 通过预约id判断是否属于已结算完毕
        /// </summary>
        /// <param name="barCode"></param>
        /// <returns></returns>
        public bool IsEndPayByReg_Id(int reg_Id)
        {
            bool result = false;
            // Reads Account_End from the registration's pay records. Only the first row counts: it
            // returns true when that row's trimmed text is "1", and false when there are no rows.
            string sql = string.Format(" select t.Account_End  from sf_check_pay t where t.reg_id={0} ", reg_Id);

            DataTable dt = oda.ExecuteDataset(sql).Tables[0];

            if (dt.Rows.Count > 0 && dt.Rows[0][0].ToString().Trim() == "1")
            {
                result = true;
            }

            return result;
        }



        /// <summary>
        /// 更新预约单的团体和批次
        /// </summary>
        /// <param name="regId"></param>
        /// <returns></returns>
        public string updateGroupAndBatchByRegId(int reg_id,
             int group_id,
string group_name,
int batch_id,
string batch_name,
string batch_memo,
 int modify_by,
string logInfo)
        {
            // Moves a registration to another group and batch through upd_GroupAndBatch_Info,
            // passing logInfo along. It returns "" on success and the raw flag text otherwise, so
            // callers test for an empty string rather than a bool.
            string result = string.Empty;
            string flag = "0";

            QueryParameterCollection pc = new QueryParameterCollection();

            pc.Add("p_reg_id", reg_id, DbType.Int32);
            pc.Add("p_group_id", group_id, DbType.Int32);
            pc.Add("p_group_name", group_name, DbType.String);
            pc.Add("p_batch_id", batch_id, DbType.Int32);
            pc.Add("p_batch_name", batch_name, DbType.String);
            pc.Add("p_batch_memo", batch_memo, DbType.String);
            pc.Add("p_modify_by", modify_by, DbType.Int32);
            pc.Add("p_logInfo", logInfo, DbType.String);
            pc.Add("p_flag", flag, DbType.String);
            pc["p_flag"].Direction = ParameterDirection.Output;
            pc["p_flag"].Size = 100;

            oda.Open();
            int num = oda.ExecuteNonQuery(CommandType.StoredProcedure, "upd_GroupAndBatch_Info", pc);
            flag = pc["p_flag"].Value.ToString();
            oda.Close();
            if (flag != "0")
            {
                result = flag;
            }
            return result;

        }

        #endregion
    }
}
