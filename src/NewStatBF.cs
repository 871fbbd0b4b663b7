/*
 * Builds Oracle SQL text for examination-registration statistics, runs it through one shared
 * QueryBF, and returns the results as DataTables. Person lists and per-state counts narrow reg_id
 * with an IN subquery from GetComPerson or GetComeCheckPerson, which unions reg_ids from
 * tj_reg_time and tj_ks_summary over a whole-day date window. When a batch id or group id is
 * given, a batch or group filter is added, and a nonzero batch id takes precedence over the group
 * id. Group summaries first select the distinct batches, then CreateBatchTable resets the shared
 * batchTable field and AddOneBatchRow appends one row per batch, so these two must run in that
 * order. The component statistics normalize a comma-separated reg_id list with ToIdList, split it
 * into IN lists of at most 1000 ids, and total it in memory.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using CheckUpBE;
using Checkup.DAL;
using LogHelper;

namespace CheckUpBF
{
    /// <summary>
    /// 验收统计
    /// </summary>
    public class NewStatBF
    {
        /// <summary>
        /// Created once in the constructor and used by every method to run its SQL text and read
        /// scalars back.
        /// </summary>
        QueryBF query;

        /// <summary>
        /// CreateBatchTable replaces this field with a new table on each GroupQuery or GroupQuerys
        /// call, and AddOneBatchRow fills it. A later call assigns a new table rather than clearing
        /// the old one, so a table already returned to a caller keeps its rows.
        /// </summary>
        private DataTable batchTable;

        //查询基础语句
        private string sqlBase = @"select reg_id,ccode as 档案号,barcode as 体检号, group_id, decode(group_id, null,'散户',get_group_all_name_by_id(GROUP_ID))  as 团体名称,  name as 姓名, sex_name as 性别, get_age_by_bir(birthday) as 年龄, marriage_type_name as 婚否, get_phone_by_cid(cid) as 联系电话,meal_name as 套餐,check_state_name as 体检状态 ,check_times as 体检次数,print_state_name as 打印状态, reg_date as 登记日期,reg_check_time as 体检时间, mc_date as 主检日期,auditing_state_name as 审核状态,get_email_by_cid(cid) as 电子邮箱 from  v_new_reg_base where 1=1 ";

        //查询基础语句
        private string sqlBase2 = @"select reg_id,ccode as 档案号,barcode as 体检号,group_id, decode(group_id, null,'散户',get_group_all_name_by_id(GROUP_ID))  as 团体名称,  name as 姓名, sex_name as 性别, age as 年龄, marriage_type_name as 婚否, phone as 联系电话,meal_name as 套餐,check_state_name as 体检状态 ,check_times as 体检次数,print_state_name as 打印状态, reg_date as 登记日期,reg_check_time as 体检时间, mc_date as 主检日期,auditing_state_name as 审核状态,get_email_by_cid(cid) as 电子邮箱 from  V_NEW_REG_BASE_AGE_PHONE where 1=1 ";

        private string isChecked = " and is_checked = 1";
        /// <summary>
        /// AddOneBatchRow uses these two pay_type_id sets to split each batch's pay-view rows into
        /// charges and refunds, then subtracts the refund sums from the charge sums.
        /// </summary>
        private string jiaoFei = " and pay_type_id in (1,3)";
        private string tuiFei = " and pay_type_id  in (2,4) ";

        public NewStatBF()
        {
            query = new QueryBF();
        }

        /// <summary>
        /// 查询
        /// </summary>
        /// <returns></returns>
        public DataTable Query(string startDate, string endDate, int groupID, int batchID, string inStr, string type,bool isAgeOrPhone)
        {
            // The batch filter wins. A nonzero batchID ignores groupID entirely, and if both are
            // zero no group or batch restriction is added. The fragment starts with "and" and no
            // leading space, so it relies on the text before it ending in a space, as both base
            // statements do.
            string groupBatchSqlStr = "";
            if (batchID != 0)
            {
                groupBatchSqlStr = "and gr_batch_id = " + batchID;
            }
            else
            {
                if (groupID != 0)
                {
                    // The returned text is spliced straight after "in ", so it must already be a
                    // complete parenthesized list that Oracle can read.
                    GroupPayQueryBF GPQBF = new GroupPayQueryBF(); string a = GPQBF.getItSlefAndChilder(groupID); groupBatchSqlStr = groupBatchSqlStr + "and group_id in " + a;
                }
            }
            // With isAgeOrPhone set, sqlBase2 reads age and phone as stored columns of
            // V_NEW_REG_BASE_AGE_PHONE. sqlBase instead derives them per row through
            // get_age_by_bir and get_phone_by_cid. The column aliases are the same in both.
            string baseSql = sqlBase;
            if (isAgeOrPhone)
            {
                baseSql = sqlBase2;
            }
          string addSql="";
          // Maps the type label to a check_state_id filter. For example, "检完" gives " and
          // check_state_id in (4,49,56)". 登记 and any unknown label fall to default and add no
          // state filter.
          switch (type)
            {
                case "检中":
                    addSql += " and check_state_id = 3";
                    break;
                case "检完":
                    addSql += " and check_state_id in (4,49,56)";
                    break;
                case "主检完":
                    addSql += " and check_state_id = 48";
                    break;
                case "未检":
                    addSql += " and check_state_id = 23";
                    break;
                default:
                    addSql = "";
                    break;
            }
            // 登记 is the only label that filters on reg_date inside the window. Every other label
            // ignores reg_date and takes people with tj_reg_time or tj_ks_summary activity in the
            // window, then keeps those whose current check_state_id matches addSql.
            if (type == "登记")
            {
                baseSql = baseSql + groupBatchSqlStr + inStr + GetTimeStr(startDate, endDate, "reg_date") + "order by reg_date";
            }
            else
            { 
                // An empty startDate leaves the subquery without any time condition, so every
                // reg_id found in either source table qualifies.
                baseSql = baseSql + "and reg_id in (" + GetComPerson(startDate, endDate) + ")";
                // inStr is appended verbatim after the group or batch filter, so callers must pass
                // either an empty string or a complete " and ..." condition.
                baseSql = baseSql + addSql + groupBatchSqlStr + inStr + " order by reg_date";//登记到检中人员
            }
            return query.GetTable(baseSql);
        }
        /// <summary>
        /// 登记
        /// 检中时间人员
        /// 检完时间人员
        /// 已检未检时间人员,查询时转换为登记和检中人员
        /// </summary>
        /// <param name="startDate"></param>
        /// <param name="endDate"></param>
        /// <returns></returns>
        public string GetComPerson(string startDate, string endDate)
        {
            //加时间条件
            string timeSql = "";
            string timeSql2 = "";
            // Only startDate is tested. A non-empty start with an empty endDate still builds the
            // upper bound from " 23:59:59" alone.
            if (startDate != "")
            {
                // The window covers whole days. It starts at 00:00:00 on startDate and ends at
                // 23:59:59 on endDate, so equal start and end dates select that full day.
                string startTime = SqlText(startDate) + " 00:00:00";
                string endTime = SqlText(endDate) + " 23:59:59";
                // timeSql filters tj_reg_time.time and timeSql2 filters tj_ks_summary.create_time.
                // The two tables carry their timestamps in differently named columns.
                timeSql = " and (time >= to_date('" + startTime + "','yyyy-MM-dd hh24:mi:ss')  and time <=  to_date('" + endTime + "','yyyy-MM-dd hh24:mi:ss'))";
                timeSql2 = " and (create_time >= to_date('" + startTime + "','yyyy-MM-dd hh24:mi:ss')  and create_time <=  to_date('" + endTime + "','yyyy-MM-dd hh24:mi:ss'))";
            }

            // A person qualifies through a tj_reg_time row with state 23 or 47 in the window, or
            // through any tj_ks_summary row created in the window. Each half of the union gets its
            // own time condition.
            string comePerson = "select reg_id from tj_reg_time where check_state_id  in(23,47)";//已检，登记
            comePerson += timeSql;
            comePerson += "union  select distinct reg_id  from tj_ks_summary where 1=1 " + timeSql2;
            // Returns SQL text, not data. Callers embed it as "reg_id in (...)", and the outer
            // distinct leaves one row per reg_id.
            string s = "select distinct reg_id from (" + comePerson + ")"; return s;
        }

        //上年
        public string GetComPersonLastYear(string startDate, string endDate)
        {
            //加时间条件
            string timeSql = "";
            string timeSql2 = "";
            if (startDate != "")
            {
                string startTime = SqlText(startDate) + " 00:00:00";
                string endTime = SqlText(endDate) + " 23:59:59";
                // Oracle date minus a number subtracts days, so both bounds move back exactly 365
                // days. The window is not a calendar year earlier: across a 29 February it lands
                // one day off the same calendar dates.
                timeSql = " and (time >= to_date('" + startTime + "','yyyy-MM-dd hh24:mi:ss')-365  and time <=  to_date('" + endTime + "','yyyy-MM-dd hh24:mi:ss')-365)";
                timeSql2 = " and (create_time >= to_date('" + startTime + "','yyyy-MM-dd hh24:mi:ss')-365  and create_time <=  to_date('" + endTime + "','yyyy-MM-dd hh24:mi:ss')-365)";
            }

            string comePerson = "select reg_id from tj_reg_time where check_state_id  in(23,47)";//已检，登记
            comePerson += timeSql;
            comePerson += "union  select distinct reg_id  from tj_ks_summary where 1=1 " + timeSql2;
            // Like GetComPerson, this returns query text for an IN subquery rather than running
            // anything.
            string s2 = "select distinct reg_id from (" + comePerson + ")"; return s2;
        }
        /// <summary>
        /// Builds a whole-day range condition on any column, for example " and (reg_date &gt;= ...
        /// and reg_date &lt;= ...)". The column name is inserted exactly as given.
        /// </summary>
        private string GetTimeStr(string startDate, string endDate, string cloumName)
        {
            //加时间条件
            string timeSql = "";
            // An empty startDate returns an empty string, which removes the date restriction from
            // the caller's query.
            if (startDate != "")
            {
                string startTime = SqlText(startDate) + " 00:00:00";
                string endTime = SqlText(endDate) + " 23:59:59";
                timeSql = " and (" + cloumName + " >= to_date('" + startTime + "','yyyy-MM-dd hh24:mi:ss')  and " + cloumName + " <=  to_date('" + endTime + "','yyyy-MM-dd hh24:mi:ss'))";
            }

           

            return timeSql;
        }

        /// <summary>
        /// 检中
        /// </summary>
        /// <param name="startDate"></param>
        /// <param name="endDate"></param>
        /// <returns></returns>
        public string GetComeCheckPerson(string startDate, string endDate)
        {
            //加时间条件
            string timeSql = "";
            string timeSql2 = "";
            // Same window construction as GetComPerson: the day start of startDate through
            // 23:59:59 of endDate.
            if (startDate != "")
            {
                string startTime = SqlText(startDate) + " 00:00:00";
                string endTime = SqlText(endDate) + " 23:59:59";
                timeSql = " and (time >= to_date('" + startTime + "','yyyy-MM-dd hh24:mi:ss')  and time <=  to_date('" + endTime + "','yyyy-MM-dd hh24:mi:ss'))";

                timeSql2 = " and (create_time >= to_date('" + startTime + "','yyyy-MM-dd hh24:mi:ss')  and create_time <=  to_date('" + endTime + "','yyyy-MM-dd hh24:mi:ss'))";


            }

            // Differs from GetComPerson only here. tj_reg_time contributes rows with state 47
            // alone, while the tj_ks_summary half is unchanged.
            string comePerson = "select reg_id from tj_reg_time where check_state_id  in(47)";//已检，登记
            comePerson += timeSql;
            comePerson += "union  select distinct reg_id  from tj_ks_summary where 1=1 " + timeSql2;
            // Returns subquery text. GroupQuery and GetNewHealthState use it as the population of
            // people who came in for examination.
            string s = "select distinct reg_id from (" + comePerson + ")"; return s;
        }

       /// <summary>
       /// 团队批次检中统计
       /// </summary>
       /// <param name="startDate"></param>
       /// <param name="endDate"></param>
       /// <param name="groupID"></param>
       /// <param name="batchID"></param>
       /// <returns></returns>
        public DataTable GroupQuery(string startDate, string endDate, int groupID, int batchID)
        {
            // Same precedence as in Query: a nonzero batchID, then groupID, then no filter.
            string groupBatchSqlStr = "";
            if (batchID != 0)
            {
                groupBatchSqlStr = "and gr_batch_id = " + batchID;
            }
            else
            {
                if (groupID != 0)
                {
                    GroupPayQueryBF GPQBF = new GroupPayQueryBF(); string a = GPQBF.getItSlefAndChilder(groupID); groupBatchSqlStr = groupBatchSqlStr + "and group_id in " + a;
                }
            }
            // Selects distinct (gr_batch_id, group_id) pairs for batches that have at least one
            // person from GetComeCheckPerson. Rows without a batch are excluded, and the result is
            // ordered by group_id.
            string baseSql = "select distinct gr_batch_id,group_id from v_new_reg_base where 1=1 and gr_batch_id is not null and reg_id in(" + GetComeCheckPerson(startDate, endDate) + " ) " + groupBatchSqlStr + "order by group_id";

            //抽取团体批次
            DataTable batchIDDT = query.GetTable(baseSql);

            //创建新表
            CreateBatchTable();

            //交费汇总
            for (int i = 0; i < batchIDDT.Rows.Count; i++)
            {
                // Only column 0, gr_batch_id, is read. Each pair yields one summary row, and that
                // row's totals cover the whole batch, not only the people inside the date window.
                AddOneBatchRow(Convert.ToInt32(batchIDDT.Rows[i][0]));
            }
            // The returned object is the batchTable field itself, as built by CreateBatchTable and
            // the loop above.
            return batchTable;
        }
       /// <summary>
       /// 有是否已检人员
       /// </summary>
       /// <param name="startDate"></param>
       /// <param name="endDate"></param>
       /// <param name="groupID"></param>
       /// <param name="batchID"></param>
       /// <returns></returns>
        public DataTable GroupQuerys(string startDate, string endDate, int groupID, int batchID)
        {
           

            // Identical to GroupQuery apart from the population subquery below.
            string groupBatchSqlStr = "";
            if (batchID != 0)
            {
                groupBatchSqlStr = "and gr_batch_id = " + batchID;
            }
            else
            {
                if (groupID != 0)
                {
                    GroupPayQueryBF GPQBF = new GroupPayQueryBF(); string a = GPQBF.getItSlefAndChilder(groupID); groupBatchSqlStr = groupBatchSqlStr + "and group_id in " + a;
                }
            }
            // Uses GetComPerson, so batches that have only state-23 tj_reg_time rows in the window
            // also get a summary row.
            string baseSql = "select distinct gr_batch_id,group_id from v_new_reg_base where 1=1 and gr_batch_id is not null and reg_id in(" + GetComPerson(startDate, endDate) + " ) " + groupBatchSqlStr + "order by group_id";

            //抽取团体批次
            DataTable batchIDDT = query.GetTable(baseSql);

            //创建新表
            CreateBatchTable();

            //交费汇总
            for (int i = 0; i < batchIDDT.Rows.Count; i++)
            {
                // One AddOneBatchRow call per selected pair, each issuing its own set of database
                // queries.
                AddOneBatchRow(Convert.ToInt32(batchIDDT.Rows[i][0]));
            }
            return batchTable;
        }
        /// <summary>
        /// Lists the people themselves instead of per-batch summaries, using the same GetComPerson
        /// population and the same group or batch precedence.
        /// </summary>
        public DataTable GroupPersonsQuerys(string startDate, string endDate, int groupID, int batchID)
        {
            string groupBatchSqlStr = "";
            if (batchID != 0)
            {
                groupBatchSqlStr = "and gr_batch_id = " + batchID;
            }
            else
            {
                if (groupID != 0)
                {
                    GroupPayQueryBF GPQBF = new GroupPayQueryBF(); string a = GPQBF.getItSlefAndChilder(groupID); groupBatchSqlStr = groupBatchSqlStr + "and group_id in " + a;
                }
            }

            // Only people with a gr_batch_id are listed, sorted by group_id. reg_id comes last so
            // callers can use it for follow-up lookups.
            string baseSql = "select ccode 档案号,name 姓名,sex_name 性别,barcode 体检号,meal_name 套餐 ,reg_id from v_new_reg_base where 1=1 and gr_batch_id is not null and reg_id in(" + GetComPerson(startDate, endDate) + " ) " + groupBatchSqlStr + "order by group_id";

           
            return query.GetTable(baseSql);
        }
        /// <summary>
        /// Takes a comma-separated list of group ids. Unlike the int overload, it adds no batch
        /// filter and does not pass through getItSlefAndChilder.
        /// </summary>
        public DataTable GroupPersonsQuerys(string startDate, string endDate,string  groupIDS)
        {

            string groupBatchSqlStr = "";
            // An empty groupIDS means no group filter. Any other value goes through ToIdList,
            // which throws FormatException on a blank or non-numeric entry, so "3,,5" or "3,"
            // fails before any query runs.
            if (groupIDS!="")
            {
                groupBatchSqlStr =groupBatchSqlStr+ " and group_id in ("+ToIdList(groupIDS)+")";
            }

            // Same select list and population as the other overload, so both return tables with
            // identical columns.
            string baseSql = "select ccode 档案号,name 姓名,sex_name 性别,barcode 体检号,meal_name 套餐 ,reg_id from v_new_reg_base where 1=1 and gr_batch_id is not null and reg_id in(" + GetComPerson(startDate, endDate) + " ) " + groupBatchSqlStr + "order by group_id";

            
            return query.GetTable(baseSql);
        }
        /// <summary>
        /// 创建团体表
        /// </summary>
        private void CreateBatchTable()
        {
            // Every column is typed string, so the double amounts and the scalar counts assigned
            // in AddOneBatchRow are stored converted to text.
            batchTable = new DataTable();
            batchTable.Columns.Add("groupID", typeof(string));
            batchTable.Columns.Add("团体名称", typeof(string));
            batchTable.Columns.Add("联系人", typeof(string));
            batchTable.Columns.Add("联系方式", typeof(string));
            batchTable.Columns.Add("团体批次", typeof(string));
            batchTable.Columns.Add("批次登记时间", typeof(string));
            batchTable.Columns.Add("应收金额", typeof(string));
            batchTable.Columns.Add("实收金额", typeof(string));
            batchTable.Columns.Add("应检人次", typeof(string));
            batchTable.Columns.Add("未检人次", typeof(string));
            batchTable.Columns.Add("检中人次", typeof(string));
            batchTable.Columns.Add("检完人次", typeof(string));
            batchTable.Columns.Add("主检完人次", typeof(string));
            // Holds the batch id, so a caller can pass it back to GetClientBybatch for a row the
            // user picks.
            batchTable.Columns.Add("gr_batch_id",typeof(string));  
        }

        /// <summary>
        /// 加一条行
        /// </summary>
        /// <param name="batchID"></param>
        private void AddOneBatchRow(int batchID)
        {
            // The row is added to batchTable only at the end, after every lookup has succeeded.
            DataRow row = batchTable.NewRow();

            // Four sums over the pay view: should_pay and has_pay, each for charge types and for
            // refund types.
            double page_should_pay = query.GetDouble2("select sum(should_pay) as should_pay from  V_FENDAVIO_GROUP_PAY_QUERY  where gr_batch_id = " + batchID + jiaoFei);
            double return_should_pay = query.GetDouble2("select sum(should_pay) as should_pay from  V_FENDAVIO_GROUP_PAY_QUERY  where gr_batch_id = " + batchID + tuiFei);
            double page_has_pay = query.GetDouble2("select sum(has_pay) as has_pay from  V_FENDAVIO_GROUP_PAY_QUERY  where gr_batch_id = " + batchID + jiaoFei);
            double return_has_pay = query.GetDouble2("select sum(has_pay) as has_pay from  V_FENDAVIO_GROUP_PAY_QUERY  where gr_batch_id = " + batchID  + tuiFei);//还要减
            // Net amounts are charges minus refunds. For example, should_pay of 1000 on charge
            // rows and 200 on refund rows stores 800 in 应收金额.
            double should_pay=page_should_pay - return_should_pay;
            double has_pay = page_has_pay - return_has_pay;
            row["应收金额"] = should_pay;
            row["实收金额"] = has_pay;

            // Rows[0] is read without a count check, so a batch id missing from v_tt_gr_batch
            // throws here and no row is added.
            DataTable dt = query.GetTable("select group_id,grbatch,create_time,memo,get_group_all_name_by_id(group_id) as group_name from v_tt_gr_batch  where gr_batch_id = " + batchID);
            row["groupID"] = dt.Rows[0]["group_id"].ToString();
            row["团体名称"] = dt.Rows[0]["group_name"].ToString();
            row["团体批次"] = dt.Rows[0]["grbatch"].ToString();
            // create_time is stored through ToString, so its text form depends on the current
            // culture.
            row["批次登记时间"] = dt.Rows[0]["create_time"].ToString();

            DataTable dt1 = query.GetTable("select distinct memo from V_FENDAVIO_GROUP_PAY_QUERY where gr_batch_id = " + batchID);
            // 应检人次 counts every registration in the batch whose state is not 22. The following
            // counts use the same state filters as Query's labels.
            row["应检人次"] = query.GetScalar("select count(reg_id) from V_NEW_REG_BASE where gr_batch_id = " + batchID + "and check_state_id <> 22");
            row["未检人次"] = query.GetScalar("select count(*) from V_NEW_REG_BASE where  gr_batch_id = " + batchID + "and check_state_id = 23 ");
            row["检中人次"] = query.GetScalar("select count(reg_id) from V_NEW_REG_BASE where  gr_batch_id = " + batchID + " and check_state_id = 3 ");
            row["检完人次"] = query.GetScalar("select count(reg_id) from V_NEW_REG_BASE where  gr_batch_id = " + batchID + " and check_state_id  in(4,49,56) ");
            row["主检完人次"] = query.GetScalar("select count(reg_id) from V_NEW_REG_BASE where  gr_batch_id = " + batchID + " and check_state_id = 48 ");

            // The group id is fetched again from tt_gr_batch and only feeds the contact name and
            // phone lookups below.
            int groupID = query.GetInt("select group_id from tt_gr_batch where gr_batch_id = " + batchID);
            row["联系人"] = query.GetScalar("select name from V_TT_GR_MANAGER where  group_id = " + groupID);
            // Calls an Oracle function through dual and stores whatever scalar comes back.
            row["联系方式"] = query.GetScalar("select get_guhua_by_groupid(" + groupID + ") from dual ");

            // Kept as text so the column matches the string type set by CreateBatchTable.
            row["gr_batch_id"] = batchID.ToString();
            //加行
            batchTable.Rows.Add(row);

        }


        /// <summary>
        /// 通过gr_batch_id拿客户信息
        /// </summary>
        /// <param name="gr_batch_id"></param>
        /// <returns></returns>
        public DataTable GetClientBybatch(int gr_batch_id) 
        {
            // Lists every distinct registration in one batch. Rows include reg_id and cid for the
            // cid-based lookups below.
            return query.GetTable("select distinct ccode 档案号,barcode 体检号, NAME 姓名,sex_name 性别,meal_name 套餐名称,reg_age 登记年龄,check_times 体检次数,reg_id,cid from V_NEW_REG_BASE where  gr_batch_id = " + gr_batch_id);
        
        }
        /// <summary>
        /// 通过cid查询管理数据
        /// </summary>
        /// <param name="cid"></param>
        /// <returns></returns>
        public DataTable GetClientCheckManagerbyCid(int cid)
        {
            // Joins registration, client and state rows on cid and check_state_id, listing every
            // examination of one client newest check_times first.
            return query.GetTable("select check_times 体检历史,tj_check_state.check_state_name 体检状态,barcode 体检号,ccode 档案号 ,tj_regist.cid,tj_regist.reg_id  from tj_regist,v_client_base_info ,tj_check_state where v_client_base_info.cid=tj_regist.cid and tj_check_state.check_state_id =tj_regist.check_state_id and tj_regist.cid=" + cid + " order by check_times desc");
            
        }
        /// <summary>
        /// 通过barcode查询管理数据
        /// </summary>
        /// <param name="barcode"></param>
        /// <returns></returns>
        public DataTable GetClientCheckManagerbybarcode(string barcode)
        {
            // Resolves the barcode to its cid, then lists that client's whole examination history,
            // not only the registration with that barcode.
            return query.GetTable("select check_times 体检历史,tj_check_state.check_state_name 体检状态,barcode 体检号,ccode 档案号 ,tj_regist.cid,tj_regist.reg_id  from tj_regist,v_client_base_info ,tj_check_state where v_client_base_info.cid=tj_regist.cid and tj_check_state.check_state_id =tj_regist.check_state_id and tj_regist.cid in(select cid from tj_regist where barcode='"+SqlText(barcode)+"') order by check_times desc");
            
        }
        /// <summary>
        /// 通过ccode查询管理数据
        /// </summary>
        /// <param name="ccode"></param>
        /// <returns></returns>
        public DataTable GetClientCheckManagerbyCcode(string ccode)
        {
            // Same columns and ordering as the cid and barcode variants, matched on the archive
            // code in v_client_base_info.
            return query.GetTable("select check_times 体检历史,tj_check_state.check_state_name 体检状态,barcode 体检号,ccode 档案号 ,tj_regist.cid,tj_regist.reg_id  from tj_regist,v_client_base_info ,tj_check_state where v_client_base_info.cid=tj_regist.cid and tj_check_state.check_state_id =tj_regist.check_state_id and v_client_base_info.ccode='" + SqlText(ccode) + "' order by check_times desc");
            
        }
        /// <summary>
        /// 获取疾病信息
        /// </summary>
        /// <param name="startDate"></param>
        /// <param name="endDate"></param>
        /// <param name="groupID"></param>
        /// <param name="batchID"></param>
        /// <returns></returns>
        public DataTable GetNewHealthState(string startDate, string endDate, int groupID, int batchID,DataTable illTable)
        {
            // Same batch-over-group precedence as the other queries.
            string groupBatchSqlStr = "";
            if (batchID != 0)
            {
                groupBatchSqlStr = "and gr_batch_id = " + batchID;
            }
            else
            {
                if (groupID != 0)
                {
                    GroupPayQueryBF GPQBF = new GroupPayQueryBF(); string a = GPQBF.getItSlefAndChilder(groupID); groupBatchSqlStr = groupBatchSqlStr + "and group_id in " + a;
                }
            }
            //疾病统计表
            DataTable newTable = new DataTable();
            // 百分比 is defined here, but nothing in this method assigns it.
            newTable.Columns.Add("疾病名称", typeof(string));
            newTable.Columns.Add("参检数", typeof(string));
            newTable.Columns.Add("检出数", typeof(string));
            newTable.Columns.Add("百分比", typeof(string));
            newTable.Columns.Add("同类人群", typeof(string));
            //查询性别年龄段
            DataTable ageTable = query.GetTable("select down,up from kh_age_group_m");
            //参检数
            int checkNum = query.GetInt("select count(distinct reg_id) from V_NEW_REG_BASE  where reg_id in(" + GetComeCheckPerson(startDate, endDate) + " ) " + groupBatchSqlStr);
            // checkNum is computed once and repeated on every disease row. baseSql counts distinct
            // people in V_new_JKZKHZ within the GetComeCheckPerson population and is extended per
            // disease below.
            string baseSql = "select count(distinct reg_id) from V_new_JKZKHZ  where reg_id in(" + GetComeCheckPerson(startDate, endDate) + " ) " + groupBatchSqlStr;
            // illTable must hold the disease id in column 0, the display name in column 1 and the
            // 同类人群 text in column 2.
            for (int i = 0; i < illTable.Rows.Count; i++)
            {
                DataRow row = newTable.NewRow();
 
                int id=Convert.ToInt32(illTable.Rows[i][0]);
                //疾病名
                string illString = illTable.Rows[i][1].ToString();
                row["疾病名称"] = illString;
                //参检数
                row["参检数"]=checkNum;
                // A person counts as detected if any check_result equals one of the detial_name
                // values listed for this disease id.
                string checkedNumSql = baseSql + " and check_result in (select detial_name from report_m_iils_detial where report_m_iils_id = " + id + ")";
                int checkedNum = query.GetInt(checkedNumSql);
                row["检出数"] = checkedNum;
                row["同类人群"] = illTable.Rows[i][2].ToString();
                // Each row of kh_age_group_m produces a female and a male count column.
                for (int j = 0; j < ageTable.Rows.Count; j++)
                {
                    int down = Convert.ToInt32(ageTable.Rows[j]["down"]);
                    int up = Convert.ToInt32(ageTable.Rows[j]["up"]);
                    // For example, down 20 and up 29 give columns "女20至29" and "男20至29".
                    string femaleString = "女" + down.ToString()+"至"+up.ToString();
                    string maleString = "男" + down.ToString() + "至" + up.ToString();
                    // Age columns are added only while filling the first disease, and later rows
                    // reuse them. An empty illTable therefore returns only the five fixed columns,
                    // and two age bands with equal bounds would make Columns.Add throw.
                    if (i == 0)
                    {
                        newTable.Columns.Add(femaleString, typeof(string));
                        newTable.Columns.Add(maleString, typeof(string));
                    }
                    
                        // Both bounds are inclusive, so a reg_age equal to up or down falls in
                        // this band.
                        string ageSql = "and (reg_age <= " + up + " and reg_age>= " + down + ")";
                        string s = checkedNumSql + ageSql;
                        // Each band and sex costs one more count query, so a call runs two queries
                        // per disease per band.
                        row[femaleString] = query.GetInt(s + "and sex_name = '女'");
                        row[maleString] = query.GetInt(s + "and sex_name = '男'");
                    
                }

                newTable.Rows.Add(row);
            }
            // Row order follows illTable, and column order is the fixed columns followed by the
            // age bands in kh_age_group_m order.
            return newTable;
        }
        /// <summary>
        /// 通过regid查询cid
        /// </summary>
        /// <param name="reg_id"></param>
        /// <returns></returns>
        public int GetCidByRegid(int reg_id) 
        {
            // Returns the cid of one registration, converted by QueryBF.GetInt.
            return query.GetInt("select cid from tj_regist where reg_id="+reg_id);
        }
          /// <summary>
        /// 通过barcode查询cid
        /// </summary>
        /// <param name="barcode"></param>
        /// <returns></returns>
        public int GetCidBybarcode(string barcode) 
        {
            // The barcode is quote-escaped by SqlText before it is placed inside the literal.
            return query.GetInt("select cid from tj_regist where barcode='" + SqlText(barcode) + "'");
        }


        /// <summary>
        /// 查询
        /// </summary>
        /// <returns></returns>
        public DataTable GetTableWithNum(string startDate, string endDate, int groupID, int batchID, string inStr,bool isAgeOrPhone)
        {
            // Chooses which view the counts read from, following the same switch as Query.
            string sqlBase = "v_new_reg_base";
            if (isAgeOrPhone)
            {
                sqlBase = "V_NEW_REG_BASE_AGE_PHONE";
            }

            // count(reg_id) counts registrations in the chosen view, so one person registered
            // twice counts twice.
            string baseSql = "select count(reg_id) from " + sqlBase + " where 1 = 1 ";
                //分团体批次
            string groupBatchSqlStr = "";
            if (batchID != 0)
            {
                groupBatchSqlStr = "and gr_batch_id = " + batchID;
            }
            else
            {
                if (groupID != 0)
                {
                    GroupPayQueryBF GPQBF = new GroupPayQueryBF(); string a = GPQBF.getItSlefAndChilder(groupID); groupBatchSqlStr = groupBatchSqlStr + "and group_id in " + a;
                }
            }
            // Six fixed rows whose 状态 labels drive the switch below. The row order is the order
            // shown to the caller.
            DataTable dataTable = new DataTable("Values");
            dataTable.Columns.Add("状态", typeof(string));
            dataTable.Columns.Add("人次", typeof(string));
            //总人次
            DataRow sumRow = dataTable.NewRow();
            sumRow["状态"] = "总人次";
            dataTable.Rows.Add(sumRow);
            //登记人次
            DataRow regRow = dataTable.NewRow();
            regRow["状态"] = "登记";
            dataTable.Rows.Add(regRow);
            //未检人次
            DataRow notCheckRow = dataTable.NewRow();
            notCheckRow["状态"] = "未检";
            dataTable.Rows.Add(notCheckRow);
            //检中
            DataRow checkgingRow = dataTable.NewRow();
            checkgingRow["状态"] = "检中";
            dataTable.Rows.Add(checkgingRow);
            //检完
            DataRow checkRow = dataTable.NewRow();
            checkRow["状态"] = "检完";
            dataTable.Rows.Add(checkRow);
            //主检完
            DataRow approveRow = dataTable.NewRow();
            approveRow["状态"] = "主检完";
            dataTable.Rows.Add(approveRow);
            // addSql is reassigned on every pass, so one row's state filter never carries into the
            // next.
            string addSql = "";
            for (int i = 0; i < dataTable.Rows.Count; i++)
            {
                // Uses the same label-to-state mapping as Query. 总人次 and 登记 get no state filter.
                switch (dataTable.Rows[i][0].ToString())
                {
                    case "检中":
                        addSql = " and check_state_id = 3";
                        break;
                    case "检完":
                        addSql = " and check_state_id in (4,49,56)";
                        break;
                    case "主检完":
                        addSql = " and check_state_id = 48";
                        break;
                    case "未检":
                        addSql = " and check_state_id = 23";
                        break;
                    default:
                        addSql = "";
                        break;

                }
                // Every row except 登记 counts people from the GetComPerson population. 总人次
                // therefore counts everyone with activity in the window, whatever their state.
                string s = baseSql + addSql + groupBatchSqlStr + inStr + "and reg_id in (" + GetComPerson(startDate, endDate) + ")";
                // 登记 replaces the whole statement and counts registrations by reg_date in the
                // window, matching the 登记 branch of Query.
                if (dataTable.Rows[i][0].ToString() == "登记")
                {
                    s = baseSql + groupBatchSqlStr + inStr + GetTimeStr(startDate, endDate, "reg_date");
                }
                // Each row costs one count query, so a call issues six.
                dataTable.Rows[i][1] = query.GetInt(s);
               
            }
            return dataTable;
        }

       
     /// <summary>
        /// 统计科室明细
     /// </summary>
     /// <param name="regIDstring"></param>
     /// <returns></returns>
        public DataTable GetComCheckState(string regIDstring) 
        {
            // Normalizes the id list first. Blank entries throw, and each id comes back as plain
            // digits before it is placed in SQL.
            regIDstring = ToIdList(regIDstring);
            // strArr is used only for the count and for slicing chunks. The ids themselves are
            // already normalized.
            string[] strArr = regIDstring.Split(',');
            // The inner subquery's parenthesis is left open on purpose. Both branches below close
            // it with " )" after adding the reg_id condition.
            string comSqlStr = " select com_id,com_name,pay_price from tc_com where  com_id in(select distinct  com_id from tj_person_meal where 1=1 ";
            // One row per person per component. Department names come from Oracle functions keyed
            // by com_id, and is_checked drives the counts.
            string perSqlStr = " select Get_TopKsTypeName_ByComID(com_id) as topKsType,  Get_KsTypeName_ByComID(com_id) as kstypename, get_ksname_bycomid(com_id) as ksname, reg_id,com_id,is_checked from v_tj_person_meal where 1=1 ";
            string inSqlStr = string.Empty;
            // Number of 1000-id chunks, rounded up. For example, 2500 ids give 3.
            double count = Math.Ceiling(Convert.ToDouble(strArr.Length) / 1000);
            // Up to 1000 ids fit in one IN list, the most Oracle accepts in a literal list.
            if (!(strArr.Length > 1000))
            {
                comSqlStr += string.Format(" and reg_id in ({0}) )", regIDstring);
                perSqlStr += string.Format(" and reg_id in ({0}) ", regIDstring);
            }
            else
            {
                // Chunk i covers indices 1000*i through 1000*i+999. For 2500 ids that is 0-999,
                // 1000-1999 and 2000-2499.
                for (int i = 0; i < count; i++)
                {
                    string str = string.Empty;
                    for (int j = 1000 * i; j < strArr.Length; j++)
                    {
                        str += strArr[j];
                        str += ",";
                        // At the last index of a full chunk, the trailing comma is trimmed and the
                        // inner loop stops.
                        if (j == 1000 * (i + 1) - 1)
                        {
                            str = str.Remove(str.Length - 1);
                            break;
                        }
                        // The final, possibly short chunk runs out of ids instead, so its trailing
                        // comma is trimmed here.
                        if (j == strArr.Length - 1)
                        {
                            str = str.Remove(str.Length - 1);
                        }
                    }
                    // The conditions join as "1=1 and reg_id in (a) or reg_id in (b) ...". AND
                    // binds tighter than OR, and 1=1 is true, so the result matches any chunk.
                    if (i == 0)
                    {
                        inSqlStr += string.Format(" and reg_id in ({0})", str);
                    }
                    else
                    {
                        inSqlStr += string.Format(" or reg_id in ({0})", str);
                    }
                }
                // The same OR chain goes into the still-open component subquery, which is then
                // closed.
                comSqlStr += inSqlStr + " )";
                perSqlStr += inSqlStr;
            }

            // comDT supplies names and prices per component, and perDT supplies the person rows
            // that are counted in memory.
            DataTable comDT = query.GetTable(comSqlStr);
            DataTable perDT = query.GetTable(perSqlStr);
            DataView dv = perDT.DefaultView;
            // One row per distinct com_id found among the person rows. Components with no person
            // rows never appear.
            DataTable distinctComDT = dv.ToTable(true, "com_id");

            //增加列
            distinctComDT.Columns.Add("科室类型", typeof(string));
            distinctComDT.Columns.Add("一级科室", typeof(string));
            distinctComDT.Columns.Add("科室名称", typeof(string));
            distinctComDT.Columns.Add("组合名称", typeof(string));
            distinctComDT.Columns.Add("登记人数", typeof(int));
            distinctComDT.Columns.Add("已检人数", typeof(int));
            distinctComDT.Columns.Add("未检人数", typeof(int));
            distinctComDT.Columns.Add("单价", typeof(string));
            distinctComDT.Columns.Add("已检费用", typeof(string));
            distinctComDT.Columns.Add("未检费用", typeof(string));

            //赋值
            for (int i = 0; i < distinctComDT.Rows.Count; i++)
            {
                // Each statistic below filters perDT in memory with a DataTable expression instead
                // of querying the database again.
                int comID = Convert.ToInt32(distinctComDT.Rows[i]["com_id"]);               
                // 登记人数 counts every person row for the component. is_checked 1 or 2 counts as
                // checked and 0 or 3 as unchecked, so a row with any other value adds to the total
                // only.
                int registerCount = query.GetCondisonCount(perDT, "com_id = " + comID);
                int checkedCount = query.GetCondisonCount(perDT, "com_id = " + comID + " and is_checked in (1,2)");
                int unCheckedCount = query.GetCondisonCount(perDT, "com_id = " + comID + " and is_checked in (0,3)");
                distinctComDT.Rows[i]["科室类型"] = query.GetConditionScalar(perDT, "topKsType","com_id = "+comID);
                distinctComDT.Rows[i]["一级科室"] = query.GetConditionScalar(perDT, "kstypename", "com_id = " + comID);
                distinctComDT.Rows[i]["科室名称"] = query.GetConditionScalar(perDT, "ksname", "com_id = " + comID);
                distinctComDT.Rows[i]["组合名称"] = query.GetConditionScalar(comDT,"com_name","com_id = " + comID);
                distinctComDT.Rows[i]["登记人数"] = registerCount;
                distinctComDT.Rows[i]["已检人数"] = checkedCount;
                distinctComDT.Rows[i]["未检人数"]= unCheckedCount;
                distinctComDT.Rows[i]["单价"] = query.GetConditionScalar(comDT, "pay_price", "com_id = " + comID); ;
                // 单价 is stored as text and parsed back with Convert.ToDecimal. For example, a
                // price of 50 with 4 checked gives 200.
                distinctComDT.Rows[i]["已检费用"] = Convert.ToDecimal(distinctComDT.Rows[i]["单价"]) * checkedCount;
                distinctComDT.Rows[i]["未检费用"] = Convert.ToDecimal(distinctComDT.Rows[i]["单价"]) * unCheckedCount;
            }

            return distinctComDT;
        }

        /// <summary>
        /// 统计科室明细
        /// </summary>
        /// <param name="regIDstring"></param>
        /// <returns></returns>
        public DataTable GetComCheckStateWithPersonList(string regIDstring,ref DataTable p_personDT)
        {
            // Same normalization, chunking and per-component totals as GetComCheckState. The
            // difference is that the person rows are also handed back.
            regIDstring = ToIdList(regIDstring);
            string[] strArr = regIDstring.Split(',');
            string comSqlStr = " select com_id,com_name,pay_price from tc_com where  com_id in(select distinct  com_id from tj_person_meal where 1=1 ";
            string perSqlStr = " select Get_TopKsTypeName_ByComID(com_id) as topKsType,  Get_KsTypeName_ByComID(com_id) as kstypename, get_ksname_bycomid(com_id) as ksname, reg_id,com_id,is_checked from v_tj_person_meal where 1=1 ";
            string inSqlStr = string.Empty;
            // Same chunk count as GetComCheckState. For example, 1001 ids give 2 chunks of 1000
            // and 1.
            double count = Math.Ceiling(Convert.ToDouble(strArr.Length) / 1000);
            if (!(strArr.Length > 1000))
            {
                comSqlStr += string.Format(" and reg_id in ({0}) )", regIDstring);
                perSqlStr += string.Format(" and reg_id in ({0}) ", regIDstring);
            }
            else
            {
                for (int i = 0; i < count; i++)
                {
                    string str = string.Empty;
                    for (int j = 1000 * i; j < strArr.Length; j++)
                    {
                        str += strArr[j];
                        str += ",";
                        if (j == 1000 * (i + 1) - 1)
                        {
                            str = str.Remove(str.Length - 1);
                            break;
                        }
                        if (j == strArr.Length - 1)
                        {
                            str = str.Remove(str.Length - 1);
                        }
                    }
                    if (i == 0)
                    {
                        inSqlStr += string.Format(" and reg_id in ({0})", str);
                    }
                    else
                    {
                        inSqlStr += string.Format(" or reg_id in ({0})", str);
                    }
                }
                comSqlStr += inSqlStr + " )";
                perSqlStr += inSqlStr;
            }

            DataTable comDT = query.GetTable(comSqlStr);
            DataTable perDT = query.GetTable(perSqlStr);
            // The caller receives the same perDT instance the totals are computed from, set before
            // any totals are added.
            p_personDT = perDT;
            DataView dv = perDT.DefaultView;
            // Distinct com_id rows become the result, so its rows match what the caller can group
            // p_personDT by.
            DataTable distinctComDT = dv.ToTable(true, "com_id");

            //增加列
            distinctComDT.Columns.Add("科室类型", typeof(string));
            distinctComDT.Columns.Add("一级科室", typeof(string));
            distinctComDT.Columns.Add("科室名称", typeof(string));
            distinctComDT.Columns.Add("组合名称", typeof(string));
            distinctComDT.Columns.Add("登记人数", typeof(int));
            distinctComDT.Columns.Add("已检人数", typeof(int));
            distinctComDT.Columns.Add("未检人数", typeof(int));
            distinctComDT.Columns.Add("单价", typeof(string));
            distinctComDT.Columns.Add("已检费用", typeof(string));
            distinctComDT.Columns.Add("未检费用", typeof(string));

            //赋值
            for (int i = 0; i < distinctComDT.Rows.Count; i++)
            {
                int comID = Convert.ToInt32(distinctComDT.Rows[i]["com_id"]);               
                int registerCount = query.GetCondisonCount(perDT, "com_id = " + comID);
                int checkedCount = query.GetCondisonCount(perDT, "com_id = " + comID + " and is_checked in (1,2)");
                int unCheckedCount = query.GetCondisonCount(perDT, "com_id = " + comID + " and is_checked in (0,3)");
                distinctComDT.Rows[i]["科室类型"] = query.GetConditionScalar(perDT, "topKsType","com_id = "+comID);
                distinctComDT.Rows[i]["一级科室"] = query.GetConditionScalar(perDT, "kstypename", "com_id = " + comID);
                distinctComDT.Rows[i]["科室名称"] = query.GetConditionScalar(perDT, "ksname", "com_id = " + comID);
                distinctComDT.Rows[i]["组合名称"] = query.GetConditionScalar(comDT,"com_name","com_id = " + comID);
                distinctComDT.Rows[i]["登记人数"] = registerCount;
                distinctComDT.Rows[i]["已检人数"] = checkedCount;
                distinctComDT.Rows[i]["未检人数"]= unCheckedCount;
                distinctComDT.Rows[i]["单价"] = query.GetConditionScalar(comDT, "pay_price", "com_id = " + comID); ;
                distinctComDT.Rows[i]["已检费用"] = Convert.ToDecimal(distinctComDT.Rows[i]["单价"]) * checkedCount;
                distinctComDT.Rows[i]["未检费用"] = Convert.ToDecimal(distinctComDT.Rows[i]["单价"]) * unCheckedCount;
            }

            return distinctComDT;
        }
              /// <summary>
        /// 统计科室明细
     /// </summary>
     /// <param name="regIDstring"></param>
     /// <returns></returns>
        public DataTable GetComCheckStateAndUserList(string regIDstring) 
        {
            // Same normalization and chunking as GetComCheckState. The person rows here carry
            // display columns and are attached as child rows.
            regIDstring = ToIdList(regIDstring);
            string[] strArr = regIDstring.Split(',');
            string comSqlStr = " select com_id,com_name,pay_price from tc_com where  com_id in(select distinct  com_id from tj_person_meal where 1=1 ";
            // This view supplies name, sex, class, barcode, group and a text check state. reg_id
            // is filtered on in the WHERE clause but not selected.
            string perSqlStr = @"select name as 姓名,SEX_NAME as 性别,CLASS_NAME as 等级,barcode as 预约单号, group_name as 团体名称 ,Get_TopKsTypeName_ByComID(com_id) as topKsType,  Get_KsTypeName_ByComID(com_id) as kstypename,  get_ksname_bycomid(com_id) as ksname,com_id,is_checked,is_checked_china 检查状态 from V_PERSON_MEAL_INFO_Arrang where 1 = 1   ";
            string inSqlStr = string.Empty;
            double count = Math.Ceiling(Convert.ToDouble(strArr.Length) / 1000);
            // Up to 1000 ids fit in a single IN list, and larger lists are OR-chained in chunks as
            // above.
            if (!(strArr.Length > 1000))
            {
                comSqlStr += string.Format(" and reg_id in ({0}) )", regIDstring);
                perSqlStr += string.Format(" and reg_id in ({0}) ", regIDstring);
            }
            else
            {
                for (int i = 0; i < count; i++)
                {
                    string str = string.Empty;
                    for (int j = 1000 * i; j < strArr.Length; j++)
                    {
                        str += strArr[j];
                        str += ",";
                        if (j == 1000 * (i + 1) - 1)
                        {
                            str = str.Remove(str.Length - 1);
                            break;
                        }
                        if (j == strArr.Length - 1)
                        {
                            str = str.Remove(str.Length - 1);
                        }
                    }
                    if (i == 0)
                    {
                        inSqlStr += string.Format(" and reg_id in ({0})", str);
                    }
                    else
                    {
                        inSqlStr += string.Format(" or reg_id in ({0})", str);
                    }
                }
                comSqlStr += inSqlStr + " )";
                perSqlStr += inSqlStr;
            }

            // Component prices and the person rows are fetched separately, as in the other two
            // variants.
            DataTable comDT = query.GetTable(comSqlStr);
            DataTable perDT = query.GetTable(perSqlStr);
            DataView dv = perDT.DefaultView;
            DataTable distinctComDT = dv.ToTable(true, "com_id");

            //增加列
            distinctComDT.Columns.Add("科室类型", typeof(string));
            distinctComDT.Columns.Add("一级科室", typeof(string));
            distinctComDT.Columns.Add("科室名称", typeof(string));
            distinctComDT.Columns.Add("组合名称", typeof(string));
            distinctComDT.Columns.Add("登记人数", typeof(int));
            distinctComDT.Columns.Add("已检人数", typeof(int));
            distinctComDT.Columns.Add("未检人数", typeof(int));
            distinctComDT.Columns.Add("单价", typeof(string));
            distinctComDT.Columns.Add("已检费用", typeof(string));
            distinctComDT.Columns.Add("未检费用", typeof(string));

            //赋值
            for (int i = 0; i < distinctComDT.Rows.Count; i++)
            {
                int comID = Convert.ToInt32(distinctComDT.Rows[i]["com_id"]);               
                int registerCount = query.GetCondisonCount(perDT, "com_id = " + comID);
                int checkedCount = query.GetCondisonCount(perDT, "com_id = " + comID + " and is_checked in (1,2)");
                int unCheckedCount = query.GetCondisonCount(perDT, "com_id = " + comID + " and is_checked in (0,3)");
                distinctComDT.Rows[i]["科室类型"] = query.GetConditionScalar(perDT, "topKsType","com_id = "+comID);
                distinctComDT.Rows[i]["一级科室"] = query.GetConditionScalar(perDT, "kstypename", "com_id = " + comID);
                distinctComDT.Rows[i]["科室名称"] = query.GetConditionScalar(perDT, "ksname", "com_id = " + comID);
                distinctComDT.Rows[i]["组合名称"] = query.GetConditionScalar(comDT,"com_name","com_id = " + comID);
                distinctComDT.Rows[i]["登记人数"] = registerCount;
                distinctComDT.Rows[i]["已检人数"] = checkedCount;
                distinctComDT.Rows[i]["未检人数"]= unCheckedCount;
                distinctComDT.Rows[i]["单价"] = query.GetConditionScalar(comDT, "pay_price", "com_id = " + comID); ;
                distinctComDT.Rows[i]["已检费用"] = Convert.ToDecimal(distinctComDT.Rows[i]["单价"]) * checkedCount;
                distinctComDT.Rows[i]["未检费用"] = Convert.ToDecimal(distinctComDT.Rows[i]["单价"]) * unCheckedCount;
            }

            // Puts the totals and a copy of the person rows in one DataSet so that a relation can
            // link them.
            DataSet ds = new DataSet();
            // The totals table is named "Main", and the copy of the person rows keeps its own
            // name.
            distinctComDT.TableName = "Main";
            ds.Tables.Add(distinctComDT);
            ds.Tables.Add(perDT.Copy());    
             // The column lookup by "COM_ID" ignores case when only one name matches, so it
             // resolves to com_id in both tables. Parent com_ids are distinct and every child
             // com_id came from the same rows, so the default constraints hold.
             DataRelation relCustOrderr  =  new   DataRelation("人员列表",
                ds.Tables [0].Columns[ "COM_ID"],ds.Tables [1].Columns[ "COM_ID"]);

                // The relation is named "人员列表", which is the name a caller passes to GetChildRows
                // to reach one component's people.
                ds.Relations.Add(relCustOrderr);
            // The returned table stays attached to the DataSet, so its ChildRelations still reach
            // the person rows.
            return ds.Tables[0];
        }

        /// <summary>
        /// Doubles each single quote so the value can sit inside a '...' SQL literal. For example,
        /// O'Neil becomes O''Neil.
        /// </summary>
        private static string SqlText(string value)
        {
            // A null value is returned unchanged rather than turned into an empty string.
            return value == null ? value : value.Replace("'", "''");
        }

        /// <summary>
        /// Parses every comma-separated entry as a long and rejoins the entries. For example, " 7,
        /// 08" becomes "7,8", and a blank or non-numeric entry throws FormatException.
        /// </summary>
        private static string ToIdList(string ids)
        {
            return string.Join(",", ids.Split(',').Select(s => long.Parse(s.Trim()).ToString()).ToArray());
        }
    }
}
