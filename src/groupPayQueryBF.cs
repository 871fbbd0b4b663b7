/*
 * Builds report tables for a health-check billing system from an Oracle database. The reports
 * cover group and batch payment summaries, daily, monthly and yearly takings, doctor, department
 * and charge-item workload and income, and payer detail with one column per pay mode. Every report
 * builds SQL text and runs it through the QueryBF helper, or through the OracleDataAccess object
 * for two group lookups. The result is either returned as it is or walked to fill a DataTable
 * whose columns come from one of the create methods. Payment totals in the group, batch and period
 * reports are netted as the jiaoFei sum minus the tuiFei sum. Group reports expand a group into
 * itself plus all its descendants through a recursive search that writes into the shared idString
 * field, so calls on one instance must not overlap.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using Websharp.Data;
using System.Collections;

namespace CheckUpBF
{
    /// <summary>
    /// Each report method rebuilds its DataTable field, fills it and returns that same object. A
    /// second call replaces the field, while tables handed out earlier keep their rows. docTable is
    /// reused by QueryDoctor, QueryDoctor2, both QueryDoctorDetail overloads and
    /// QueryDoctorDetailZJ.
    /// </summary>
    public class GroupPayQueryBF
    {
        /// <summary>
        /// query runs nearly every SQL statement in the class. oda is opened and closed by hand
        /// only in GetAllGroupsAndGrByPym and GetGroupfatherLst. tools turns multi-row results into
        /// text for batch rows.
        /// </summary>
        QueryBF query;
        Common.Tools tools;
        OracleDataAccess oda;

        /// <summary>
        /// Each table field is null until its create method runs, and that method is called at the
        /// top of the report that fills it.
        /// </summary>
        DataTable groupTable;
        DataTable batchTable;
        DataTable dayTable;
        DataTable monthTable;
        DataTable yearTable;
        DataTable docTable;
        DataTable docTable2;
        DataTable ksTable;
        DataTable comTable;
        /// <summary>
        /// Running totals that only search2 adds to; no code here sets them back to zero.
        /// </summary>
        double sholdPay = 0;
        double hasPay = 0;
        /// <summary>
        /// Scratch buffer written by getItSlefAndChilder, getItSlefAndChilder2 and the recursive
        /// search. Each entry point clears it first, which is why calls on one instance must not
        /// run at the same time.
        /// </summary>
        string idString = "";
        /// <summary>
        /// SQL fragment appended to item-level doctor and department queries to keep only rows with
        /// is_checked = 1. The spaces on both sides let it follow any preceding clause.
        /// </summary>
        string isChecked = " and is_checked = 1 ";
        /// <summary>
        /// Pay rows are split by pay_type_id into the jiaoFei set (1, 3) and the tuiFei set (2, 4).
        /// Net amounts here are the jiaoFei sum minus the tuiFei sum: for example, 1000 under
        /// jiaoFei and 200 under tuiFei give 800.
        /// </summary>
        string jiaoFei = " and pay_type_id in (1,3)";
        string tuiFei = " and pay_type_id  in (2,4) ";
        /// <summary>
        /// Sum prefixes that end in "where 1=1", so a period report can append a time window and
        /// then jiaoFei or tuiFei. The period reports always query both views as a pair and add
        /// their two nets into one figure per window.
        /// </summary>
        string grView = "select sum(pay_money) from v_sf_check_pay_detail where 1=1";
        string ttView = "select sum(pay_money) from v_sf_gr_pay_detail where 1=1";
        /// <summary>
        /// Callback kept by the second constructor; the default constructor leaves it null.
        /// </summary>
        Action _action;

        /// <summary>
        /// Creates the three helpers that the query paths use; each instance gets its own QueryBF,
        /// Tools and OracleDataAccess.
        /// </summary>
        public GroupPayQueryBF()
        {
            query = new QueryBF();
            tools = new Common.Tools();
            oda = new OracleDataAccess();
        }

        public delegate void MyDelegate(DataTable dataTable);
        public event MyDelegate myDelegate;

        /// <summary>
        /// Same setup as the default constructor, plus storing the given callback in _action.
        /// </summary>
        public GroupPayQueryBF(Action action)
        {

            _action = action;
            query = new QueryBF();
            tools = new Common.Tools();
            oda = new OracleDataAccess();
        }
        #region 团体
        //创建团体表
        void createGroupTable()
        {
            // Every column is typed string, so the doubles and ints that AddOneGroupRow assigns
            // are stored in text form.
            groupTable = new DataTable();
            groupTable.Columns.Add("groupID", typeof(string));
            groupTable.Columns.Add("团体名称", typeof(string));
            groupTable.Columns.Add("团体级别", typeof(string));
            groupTable.Columns.Add("应收金额", typeof(string));
            groupTable.Columns.Add("实收金额", typeof(string));
            groupTable.Columns.Add("是否完成缴费", typeof(string));
            groupTable.Columns.Add("未缴金额", typeof(string));
            groupTable.Columns.Add("是否完成体检", typeof(string));
            groupTable.Columns.Add("应检总人数", typeof(string));
            groupTable.Columns.Add("已检总人数", typeof(string));
            groupTable.Columns.Add("未检总人数", typeof(string));
            groupTable.Columns.Add("团体联系方式", typeof(string));
            groupTable.Columns.Add("备注", typeof(string));
        }

        /// <summary>
        /// Returns true when tt_groups has at least one row whose father is groupID. rownum = 1
        /// lets Oracle stop after the first match, since only existence matters.
        /// </summary>
        bool isHasChildren(int groupID)
        {
            string isHS = "select * from tt_groups where father = " + groupID + " and rownum = 1";

            DataTable tt = query.GetTable(isHS);

            if (tt.Rows.Count > 0)
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Depth-first walk of the father links. Each child id is appended as "id,", and a child's
        /// own subtree is appended before the next sibling. Each child costs at least one extra
        /// query. The father links must form a tree, because a loop would recurse without end.
        /// </summary>
        void search(int groupID)
        {
            string selectFatherLst = "select  group_id from tt_groups where father = " + groupID;
            DataTable tableFatherLst = query.GetTable(selectFatherLst);
            for (int i = 0; i < tableFatherLst.Rows.Count; i++)
            {
                idString += tableFatherLst.Rows[i]["group_id"].ToString();
                idString += ",";
                if (isHasChildren(Convert.ToInt32(tableFatherLst.Rows[i]["group_id"])))
                {
                    search(Convert.ToInt32(tableFatherLst.Rows[i]["group_id"]));
                }
            }
        }

        /// <summary>
        /// Returns a parenthesised id list of the group and all its descendants, ready for an "in"
        /// clause. Example: group 5 has children 7 and 9, and 7 has child 12. The buffer becomes
        /// "(5,7,12,9," and then "(5,7,12,9)". Sibling order follows the row order of the query.
        /// </summary>
        public String getItSlefAndChilder(int groupID)
        {
            idString = "";

            idString += "(";

            idString    +=      groupID + ",";
            search(groupID);

            // Drops the trailing comma. The buffer always holds at least "(groupID,", so there is
            // always a comma to drop.
            idString = idString.Substring(0, idString.Length - 1);
            idString += ")";
            return idString;
        }

        /// <summary>
        /// Same walk without parentheses, keeping the trailing comma, for example "5,7,12,9,". This
        /// lets callers join the lists of several groups and trim only once at the end.
        /// </summary>
        public String getItSlefAndChilder2(int groupID)
        {
            idString = "";
            idString += groupID + ",";
            search(groupID);
            return idString;
        }

        //获取联系方式
        public string GetContactString(int groupID)
        {
            // Builds one display string from contact rows of type 2 (telephone) and type 6
            // (address), with each value followed by "/". Example: phones a and b plus address c
            // give "电话：a/b/地址：c/". With no rows the result is "".
            string ff = "";
            //电话
            string selectTelSql = "select content from tt_gr_contact where contact_type_id = 2 and group_id = " + groupID;
            DataTable selectTelTable = query.GetTable(selectTelSql);
            //地址
            string selectAddressSql = "select content from tt_gr_contact where contact_type_id = 6 and group_id = " + groupID;
            DataTable selectAddressTable = query.GetTable(selectAddressSql);
            if (selectTelTable.Rows.Count > 0)
            {
                ff += "电话：";
                for (int i = 0; i < selectTelTable.Rows.Count; i++)
                {
                    ff = ff + selectTelTable.Rows[i]["content"].ToString() + "/";
                }
            }
            if (selectAddressTable.Rows.Count > 0)
            {
                ff += "地址：";
                for (int i = 0; i < selectAddressTable.Rows.Count; i++)
                {
                    ff = ff + selectAddressTable.Rows[i]["content"].ToString() + "/";
                }
            }
            return ff;
        }

        //获取统计负责人
        public string GetManagertString(int groupID)
        {
            // Joins every manager name for the group with "、" and no trailing separator. Names x,
            // y and z give "x、y、z"; no rows give "".
            string managerName = "";
            string getManagerSql = "select name from v_tt_gr_manager where group_id = " + groupID;
            DataTable managerTable = query.GetTable(getManagerSql);
            for (int i = 0; i < managerTable.Rows.Count; i++)
            {
                if (managerName == "")
                {
                    managerName = managerTable.Rows[i][0].ToString();
                }
                else {
                    managerName = managerName + "、" + managerTable.Rows[i][0].ToString();
                }
            }
            return managerName;
        }

        //向表中增加一行
        void AddOneGroupRow(int groupID, string dateStr, bool isNeedChildGroup)
        {
            // Adds one summary row for a group, or nothing when all four pay sums are zero.
            // Amounts come from V_FENDAVIO_GROUP_PAY_QUERY, filtered by the group list, dateStr
            // and either jiaoFei or tuiFei. Head counts and completion come from
            // V_FENDAVIO_GR_PAY_CHCEKSTATE.
            string groupIDString = "";
            //计算这一个团体
            if (isNeedChildGroup)
            {
                // With isNeedChildGroup set, sums and counts cover the group plus every
                // descendant. Name, level and memo still come from the group's own row.
                groupIDString = getItSlefAndChilder(groupID);
            }
            else
            {
                groupIDString = "(" + groupID + ")";
            }
            // v_tt_groups_all must have a row for the group whenever any sum is non-zero. Rows[0]
            // is read in that case, and an empty table would throw IndexOutOfRangeException.
            DataTable dtt = query.GetTable("select group_name,class_name,memo from v_tt_groups_all where group_id = " + groupID);
            //应缴
            double shouldIn = query.GetDouble2("select sum(should_pay) as should_pay from  V_FENDAVIO_GROUP_PAY_QUERY  where group_id in " + groupIDString + dateStr + jiaoFei);
            double shouldOut = query.GetDouble2("select sum(should_pay) as should_pay from  V_FENDAVIO_GROUP_PAY_QUERY  where group_id in " + groupIDString + dateStr + tuiFei);
            //实际
            double hasIn = query.GetDouble2("select sum(has_pay) as has_pay from  V_FENDAVIO_GROUP_PAY_QUERY  where group_id in " + groupIDString + dateStr + jiaoFei);
            double hasOut = query.GetDouble2("select sum(has_pay) as has_pay from  V_FENDAVIO_GROUP_PAY_QUERY  where group_id in " + groupIDString + dateStr + tuiFei);
           
            // Groups with nothing due and nothing paid in either direction are left out of the
            // report.
            if (shouldIn == 0 && shouldOut == 0 && hasIn == 0&& hasOut==0)
            {
                return;
            }
            else {
                DataRow dr = groupTable.NewRow();
                dr["groupID"] = groupID;
                dr["团体名称"] = dtt.Rows[0][0].ToString();
                dr["团体级别"] = dtt.Rows[0][1].ToString();
                dr["备注"] = dtt.Rows[0][2].ToString();
                // Worked example: shouldIn 1000, shouldOut 200, hasIn 700 and hasOut 0 give s =
                // 800 and h = 700. The unpaid amount is then 100, so the payment flag becomes 否.
                double s = shouldIn - shouldOut;
                double h = hasIn - hasOut;
                dr["应收金额"] = s;
                dr["实收金额"] = h;

                double noMoneySum = s - h;
                dr["未缴金额"] = noMoneySum;
                // Exact double comparison: only an unpaid amount of exactly zero counts as fully
                // paid. An overpaid group (s − h below zero) is marked 否 here, whereas
                // AddOneBatchRow treats any value at or below zero as paid.
                if (noMoneySum == 0)
                {
                    dr["是否完成缴费"] = "是";
                }
                else
                {
                    dr["是否完成缴费"] = "否";
                }
                // Any registrant in the group list with check_state_id 3 or 23 marks the group as
                // not finished. This check does not apply dateStr, unlike the head counts that
                // follow.
                DataTable dt = query.GetTable("select reg_id from V_FENDAVIO_GR_PAY_CHCEKSTATE where check_state_id in(3,23) and group_id in " + groupIDString);
                if (dt.Rows.Count > 0)
                {
                    dr["是否完成体检"] = "否";
                }
                else
                {
                    dr["是否完成体检"] = "是";
                }
                //计算体检人数
                int yj = query.GetInt("select count(distinct(reg_id)) from V_FENDAVIO_GR_PAY_CHCEKSTATE where group_id in " + groupIDString + dateStr);
                dr["应检总人数"] = yj;
                //已检
                dr["已检总人数"] = query.GetScalar("select count(distinct(reg_id)) from V_FENDAVIO_GR_PAY_CHCEKSTATE where  group_id in " + groupIDString + dateStr + "and check_state_id not in(23) ");
                //未检
                dr["未检总人数"] = query.GetScalar("select count(distinct(reg_id)) from V_FENDAVIO_GR_PAY_CHCEKSTATE where  group_id in " + groupIDString + dateStr + "and check_state_id in(23) ");

                // Contact text comes from the group itself only, even when the sums include child
                // groups.
                dr["团体联系方式"] = GetContactString(groupID);
                groupTable.Rows.Add(dr);

            }
            


        }

        //查询所有团体
        public DataTable QueryGroup(string groupIDString, string dateStr, bool isNeedChildGroup)
        {
            // groupIDString is a bare comma list (no parentheses), or "" for all groups. Each
            // distinct group_id found in the pay view under dateStr gives at most one row through
            // AddOneGroupRow. With isNeedChildGroup set, a parent and a child that are both found
            // each get a row, and the parent's row already includes the child's amounts.
            createGroupTable();
            string sql = "select distinct group_id from v_fendavio_group_pay_query where 1 = 1 " + dateStr;
            if (groupIDString != "")
            {
                sql = sql + " and group_id in ( " + groupIDString + ")";
            }
            DataTable selectGroupTable = query.GetTable(sql);
            // A skipped group costs five queries and an added row costs eleven. Expanding child
            // groups adds up to two more queries per descendant.
            for (int i = 0; i < selectGroupTable.Rows.Count; i++)
            {
                AddOneGroupRow(Convert.ToInt32(selectGroupTable.Rows[i]["group_id"]), dateStr, isNeedChildGroup);
            }

            return groupTable;
        }
        #endregion
        #region 批次
        //创建批次表
        void CreateBatchTable()
        {
            // Batch report layout; as in the group table, every column holds text.
            batchTable = new DataTable();
            batchTable.Columns.Add("batchID", typeof(string));
            batchTable.Columns.Add("团体名称", typeof(string));
            batchTable.Columns.Add("团体批次", typeof(string));
            batchTable.Columns.Add("批次时间", typeof(string));
            batchTable.Columns.Add("批次说明", typeof(string));
            batchTable.Columns.Add("应收金额", typeof(string));
            batchTable.Columns.Add("实收金额", typeof(string));
            batchTable.Columns.Add("是否完成缴费", typeof(string));
            batchTable.Columns.Add("未缴金额", typeof(string));
            batchTable.Columns.Add("应检总人数", typeof(string));
            batchTable.Columns.Add("已检总人数", typeof(string));
            batchTable.Columns.Add("未检总人数", typeof(string));
            batchTable.Columns.Add("未检应退金额", typeof(string));
            batchTable.Columns.Add("备注", typeof(string));
            batchTable.Columns.Add("业务员帐号", typeof(string));
            batchTable.Columns.Add("业务员姓名", typeof(string));
            batchTable.Columns.Add("是否完成体检", typeof(string));

        }
        //向表中增加一行
        void AddOneBatchRow(int batchID)
        {
            // Builds one batch row with no date filter. Net due and paid come from
            // V_FENDAVIO_GROUP_PAY_QUERY and header fields from V_TT_GR_BATCH_ALL. Clerks come
            // from tj_reg_clerk through tt_gr_batchl_reg, followed by check-state counts and the
            // getBatchYingTuiMoney amount. Unlike AddOneGroupRow, it always adds the row, even
            // when every amount is zero.
            DataRow dr = batchTable.NewRow();
            dr["batchID"] = batchID;
            // Same netting as for groups, keyed on gr_batch_id alone.
            double shouldIn = query.GetDouble2("select sum(should_pay) as should_pay from  V_FENDAVIO_GROUP_PAY_QUERY  where gr_batch_id = " + batchID + jiaoFei);
            double shoudledOut = query.GetDouble2("select sum(should_pay) as should_pay from  V_FENDAVIO_GROUP_PAY_QUERY  where gr_batch_id = " + batchID + tuiFei);
            double hasIn = query.GetDouble2("select sum(has_pay) as has_pay from  V_FENDAVIO_GROUP_PAY_QUERY  where gr_batch_id = " + batchID + jiaoFei);
            double hasOut = query.GetDouble2("select sum(has_pay) as has_pay from  V_FENDAVIO_GROUP_PAY_QUERY  where gr_batch_id = " + batchID + tuiFei);
            double s = shouldIn - shoudledOut;
            double h = hasIn - hasOut;
            dr["应收金额"] = s;
            dr["实收金额"] = h;
            double noMoney = s - h;
            dr["未缴金额"] = noMoney;
            // An unpaid amount at or below zero counts as paid. An overpaid batch, for example s =
            // 500 and h = 600 giving −100, is marked 是.
            if (noMoney <= 0)
            {
                dr["是否完成缴费"] = "是";
            }
            else
            {
                dr["是否完成缴费"] = "否";
            }

            // The batch must exist in V_TT_GR_BATCH_ALL, because Rows[0] is read directly and an
            // empty result throws.
            DataTable befSQL = query.GetTable("select grbatch,create_time,memo,group_name from V_TT_GR_BATCH_ALL  where gr_batch_id = " + batchID);
            dr["团体名称"] = befSQL.Rows[0]["group_name"].ToString();
            dr["团体批次"] = befSQL.Rows[0]["grbatch"].ToString();
            dr["批次时间"] = befSQL.Rows[0]["create_time"].ToString();
            dr["批次说明"] = befSQL.Rows[0]["memo"].ToString();
            //备注
            DataTable worDKer = query.GetTable("select distinct memo from V_FENDAVIO_GROUP_PAY_QUERY where gr_batch_id = " + batchID);
            dr["备注"] = tools.GetTabelToString(worDKer);
            //业务员账号与姓名
            DataTable clerkCodeTable = query.GetTable("select distinct(clerk_code) from tj_reg_clerk where reg_id  in(select reg_id from tt_gr_batchl_reg where gr_batch_id = " + batchID + ")");
            dr["业务员帐号"] = tools.GetTabelToString(clerkCodeTable);
            DataTable clerkNameTable = query.GetTable("select distinct(clerk_name) from tj_reg_clerk where reg_id  in(select reg_id from tt_gr_batchl_reg where gr_batch_id = " + batchID + ")");
            dr["业务员姓名"] = tools.GetTabelToString(clerkNameTable);
            // Same rule as for groups: any registrant in state 3 or 23 makes the batch unfinished.
            DataTable ddt = query.GetTable("select reg_id from V_FENDAVIO_GR_PAY_CHCEKSTATE where check_state_id in(3,23) and gr_batch_id = " + batchID);
            if (ddt.Rows.Count > 0)
            {
                dr["是否完成体检"] = "否";
            }
            else {
                dr["是否完成体检"] = "是";

            }

            // These counts ignore dates. The total, 已检 (excluding state 23) and 未检 (state 23 only)
            // all count distinct reg_id values.
            dr["应检总人数"] = query.GetInt("select count(distinct(reg_id)) from V_FENDAVIO_GR_PAY_CHCEKSTATE  where gr_batch_id = " + batchID);
            dr["已检总人数"] = query.GetScalar("select count(distinct(reg_id)) from V_FENDAVIO_GR_PAY_CHCEKSTATE where gr_batch_id = " + batchID + "and check_state_id not in(23) ");
            dr["未检总人数"] = query.GetScalar("select count(distinct(reg_id)) from V_FENDAVIO_GR_PAY_CHCEKSTATE where  gr_batch_id = " + batchID + "and check_state_id in(23) ");
            // Sum of discounted meal prices for registrants still in state 23, shown next to the
            // counts.
            double wjytm = getBatchYingTuiMoney(batchID);
            dr["未检应退金额"] = wjytm;
            
            double notPayMoneyAll = s - h - wjytm;

            batchTable.Rows.Add(dr);
        }

        //通过批次ID 获得未检人员人数
        public DataTable GetWeiJianInfoByGrBatchID(int grBatchID)
        {
            // Lists the batch's registrants with is_regid_checked = 0, using Chinese aliases as
            // column headers. decode turns the flag into a status label.
            string strSql = "select ccode as 档案号,barcode as 体检号,name as 姓名,sex_name as 性别,reg_age as 登记时年龄,address as 地址,identity_card as 身份证号,marriage_type_name as 婚否,decode(is_regid_checked,1,'检完',0,'未检') as 体检状态,meal_name as 套餐名称,book_meal_price as 套餐价格,book_discont_price as 套餐折扣价格  from v_fendavio_batch_reg where is_regid_checked = 0 and gr_batch_id = " + grBatchID;

            return query.GetTable(strSql);
        }
        //通过批次ID 获得已检人员人数
        public DataTable GetYiJianInfoByGrBatchID(int grBatchID)
        {
            // Lists registrants whose is_regid_checked is 1, 2 or 3, using the same column aliases
            // as the list of unchecked registrants.
            string strSql = "select ccode as 档案号,barcode as 体检号,name as 姓名,sex_name as 性别,reg_age as 登记时年龄,address as 地址,identity_card as 身份证号,marriage_type_name as 婚否,decode(is_regid_checked,1,'检完',0,'未检',2,'未检完') as 体检状态,meal_name as 套餐名称,book_meal_price as 套餐价格,book_discont_price as 套餐折扣价格  from v_fendavio_batch_reg where is_regid_checked in (1,2,3) and gr_batch_id = " + grBatchID;
            return query.GetTable(strSql);
        }

        /// <summary>
        /// Sums b.book_discont_price from tj_regist for registrants linked to the batch through
        /// tt_gr_batchl_reg whose check_state_id is 23.
        /// </summary>
        public double getBatchYingTuiMoney(int batchID)
        {
            string bookDiscontPrice = "b.book_discont_price";

            string wjytmSql = "select sum(" + bookDiscontPrice + ")   FROM tt_gr_batchl_reg a, tj_regist b  WHERE a.reg_id = b.reg_id  and b.check_state_id = 23 and  a.gr_batch_id = " + batchID;
            return query.GetDouble2(wjytmSql);
        }
        /// <summary>
        /// Lists batches under dateStr, adding one AddOneBatchRow row per batch kept. The list can
        /// be limited to the given groups plus their descendants, and to batches with a registrant
        /// handled by clerkCode.
        /// </summary>
        public DataTable QueryBatch(List<int> groupIDlst, string dateStr, string clerkCode)
        {
            this.CreateBatchTable();
            DataTable batchIDTable = new DataTable();
            string sql = "select distinct(gr_batch_id) from V_FENDAVIO_GROUP_PAY_QUERY where 1=1" + dateStr;
            string lll = "";
            // An empty list skips the group filter. Example: groups 5 and 20, where 5 has
            // descendants 7, 12 and 9, build "5,7,12,9,20,". After trimming this becomes "group_id
            // in (5,7,12,9,20)".
            if (groupIDlst.Count != 0)
            {
                for (int i = 0; i < groupIDlst.Count; i++)
                {
                    int gID = groupIDlst[i];
                    lll += getItSlefAndChilder2(gID);
                }
                // Trims the last comma. getItSlefAndChilder2 always returns at least "id,", so the
                // string is never empty here.
                lll = lll.Substring(0, lll.Length - 1);
                sql = sql + " and group_id in (" + lll + ")";
            }
            batchIDTable = query.GetTable(sql);
            for (int i = 0; i < batchIDTable.Rows.Count; i++)
            {
                int batchID = Convert.ToInt32(batchIDTable.Rows[i]["gr_batch_id"]);
                ///限定业务员编码遍历 
                if (clerkCode != "")
                {
                    // When a clerk code is given, a batch is kept if any of its registrants has
                    // exactly that clerk_code. The loop stops at the first match, so the batch is
                    // added only once.
                    DataTable ttt = query.GetTable("select clerk_code from tj_reg_clerk where reg_id  in(select reg_id from tt_gr_batchl_reg where gr_batch_id = " + batchID + ")");
                    for (int j = 0; j < ttt.Rows.Count; j++)
                    {
                        if (clerkCode == ttt.Rows[j]["clerk_code"].ToString())
                        {
                            this.AddOneBatchRow(batchID);
                            break;
                        }
                    }
                }
                else
                {
                    this.AddOneBatchRow(batchID);
                }
            }
            return batchTable;
        }
        #endregion
        #region
        /// <summary>
        /// 按照支付方式查询
        /// </summary>
        /// <param name="groupIDlst"></param>
        /// <param name="dateStr"></param>
        /// <returns></returns>
        public DataTable QueryBatchByZFFS(List<int> groupIDlst, string dateStr)
        {
            // Same group expansion as QueryBatch, but returns the pay detail rows of
            // V_ACCOUNT_GR_BATCH_PAY_DETAIL directly. Amounts are passed through the database
            // function jsje together with the pay type name.
            DataTable batchIDTable = new DataTable();
            string sql = "select group_name as 团体名称,grbatch as 批次, pay_type_name as 缴费类型,pay_mode_name as 支付方式,jsje(pay_type_name,pay_money) as 金额,pay_time as 操作时间,BILL_CODE as 卡号,worker_name as 操作人账号,real_name as 操作人姓名,MEMO as 备注 from V_ACCOUNT_GR_BATCH_PAY_DETAIL where 1=1" + dateStr;
            string lll = "";
            if (groupIDlst.Count != 0)
            {
                for (int i = 0; i < groupIDlst.Count; i++)
                {
                    int gID = groupIDlst[i];
                    lll += getItSlefAndChilder2(gID);
                }
                lll = lll.Substring(0, lll.Length - 1);
                sql = sql + " and group_id in (" + lll + ")";
            }
            batchIDTable = query.GetTable(sql);
            return batchIDTable;
        }
        #endregion
        #region 财务日报
        /// <summary>
        /// Daily report layout: one row per day with the day's net, month-to-date, year-to-date and
        /// the same day last year.
        /// </summary>
        void CreateDayTable()
        {
            dayTable = new DataTable();
            dayTable.Columns.Add("时间", typeof(string));
            dayTable.Columns.Add("今日发生额", typeof(string));
            dayTable.Columns.Add("月累计发生额", typeof(string));
            dayTable.Columns.Add("年累计发生额", typeof(string));
            dayTable.Columns.Add("去年同期日发生额", typeof(string));
        }

        //查询财务日报
        public DataTable QueryDayReport(string startStr, string endStr)
        {
            // Parses both dates with Convert.ToDateTime under the current culture. Emits one row
            // per calendar day from start to end inclusive, and each row costs sixteen sum
            // queries.
            CreateDayTable();
            DateTime timeStart = Convert.ToDateTime(startStr);
            DateTime timeEnd = Convert.ToDateTime(endStr);
            TimeSpan tsd = timeEnd - timeStart;
            // TimeSpan.Days counts whole days, so a start and end three days apart give 4 rows. An
            // end a full day or more before the start gives no rows.
            int day = tsd.Days + 1;
            // Steps back one day so the loop can advance first and still begin on the start date.
            timeStart = timeStart.AddDays(-1);
            for (int i = 0; i < day; i++)
            {
                timeStart = timeStart.AddDays(1);
                // The window starts at timeStart's full ToString text, which must come out in a
                // form the to_date mask 'yyyy-MM-dd hh24:mi:ss' accepts. For a start parsed from a
                // bare date, the time part is midnight.
                string dateStr = timeStart.ToString();
                // The day ends at 23:59:59 on the same date, and both bounds of this window are
                // inclusive.
                string dateEnd = timeStart.ToShortDateString() + " 23:59:59";
                string timeType1 = "and (modify_time >= to_date('" + dateStr + "','yyyy-MM-dd hh24:mi:ss')  and modify_time <=  to_date('" + dateEnd + "','yyyy-MM-dd hh24:mi:ss'))";
                double grPayin = query.GetDouble2(grView + timeType1 + jiaoFei);
                double grPayout = query.GetDouble2(grView + timeType1 + tuiFei);
                double ttPayin = query.GetDouble2(ttView + timeType1 + jiaoFei);
                double ttPayout = query.GetDouble2(ttView + timeType1 + tuiFei);
                // Day net = (grView jiaoFei − grView tuiFei) + (ttView jiaoFei − ttView tuiFei).
                // For example, 300 − 50 and 1000 − 0 give 1250.
                double datePay = (grPayin - grPayout) + (ttPayin - ttPayout);
                //月
                string dateYear = timeStart.Year.ToString();
                string dateMon = timeStart.Month.ToString();
                if (dateMon.Length == 1)
                {
                    dateMon = "0" + dateMon;
                }
                // Month-to-date covers rows in the same year and two-digit month, up to the end of
                // the current day. to_char with 'mm' yields a leading zero, which is why the month
                // text is padded first.
                string timeType2 = " and modify_time  <=  to_date('" + dateEnd + "','yyyy-MM-dd hh24:mi:ss') and (to_char( modify_time,'YYYY') = '" + dateYear + "' and  to_char(modify_time,'mm') = '" + dateMon + "')";
                double monGrPayin = query.GetDouble2(grView + timeType2 + jiaoFei);
                double monGrPayout = query.GetDouble2(grView + timeType2 + tuiFei);
                double mon11 = query.GetDouble2(ttView + timeType2 + jiaoFei);
                double mon22 = query.GetDouble2(ttView + timeType2 + tuiFei);
                double monPay = (monGrPayin - monGrPayout) + (mon11 - mon22);
                //年
                string timeType3 = " and modify_time  <=  to_date('" + dateEnd + "','yyyy-MM-dd hh24:mi:ss') and (to_char(modify_time,'YYYY')) = '" + dateYear + "'";
                // Year-to-date covers rows in the same year, up to the end of the current day.
                double yearGrPayin = query.GetDouble2(grView + timeType3 + jiaoFei);
                double yearGrPayout = query.GetDouble2(grView + timeType3 + tuiFei);
                double year11 = query.GetDouble2(ttView + timeType3 + jiaoFei);
                double year22 = query.GetDouble2(ttView + timeType3 + tuiFei);

                //同期年月日
                double qYear = (yearGrPayin - yearGrPayout) + (year11 - year22);
                // Same date one year back; AddYears turns 29 February into 28 February. The window
                // spans that whole day, both bounds inclusive.
                DateTime tyear = timeStart.AddYears(-1);
                string yyytime = tyear.ToString();
                string yyytime2 = tyear.ToShortDateString() + " 23:59:59";
                string timeType4 = " and modify_time >= to_date('" + yyytime + "','yyyy-MM-dd hh24:mi:ss')  and modify_time <=  to_date('" + yyytime2 + "','yyyy-MM-dd hh24:mi:ss')";
                double lastGrPayin = query.GetDouble2(grView + timeType4 + jiaoFei);
                double lastGrPayout = query.GetDouble2(grView + timeType4 + tuiFei);
                double last11 = query.GetDouble2(ttView + timeType4 + jiaoFei);
                double last22 = query.GetDouble2(ttView + timeType4 + tuiFei);
                double last = (lastGrPayin - lastGrPayout) + (last11 - last22);
                //组合

                DataRow dr = dayTable.NewRow();
                // Amounts are written with double.ToString, so their format follows the current
                // culture.
                dr["时间"] = timeStart.ToShortDateString();
                dr["今日发生额"] = datePay.ToString();
                dr["月累计发生额"] = monPay.ToString();
                dr["年累计发生额"] = qYear.ToString();
                dr["去年同期日发生额"] = last.ToString();
                dayTable.Rows.Add(dr);
            }

            return dayTable;
        }
        #endregion
        #region
        /// <summary>
        /// Monthly report layout filled by QueryMonthReport.
        /// </summary>
        void CreateMonthTable()
        {
            monthTable = new DataTable();
            monthTable.Columns.Add("时间", typeof(string));
            monthTable.Columns.Add("月发生额", typeof(string));
            monthTable.Columns.Add("年累计发生额", typeof(string));
            monthTable.Columns.Add("去年同期月发生额", typeof(string));
        }
        #endregion
        #region 年度报表
        /// <summary>
        /// Yearly report layout filled by QueryYearReport: the year's net and the two years before
        /// it.
        /// </summary>
        void createYearTable()
        {
            yearTable = new DataTable();
            yearTable.Columns.Add("时间", typeof(string));
            yearTable.Columns.Add("年累计发生额", typeof(string));
            yearTable.Columns.Add("去年发生额", typeof(string));
            yearTable.Columns.Add("前年发生额", typeof(string));
        }
        #endregion
        #region 医生业绩
        /// <summary>
        /// Doctor workload layout. 科室编号 and 费用 are filled only by the QueryDoctorDetail overloads;
        /// the other doctor reports leave them empty.
        /// </summary>
        void createDocTable()
        {
            docTable = new DataTable();
            docTable.Columns.Add("医生编号", typeof(string));
            docTable.Columns.Add("医生用户名", typeof(string));
            docTable.Columns.Add("医生姓名", typeof(string));
            docTable.Columns.Add("体检科室", typeof(string));
            docTable.Columns.Add("检查人次", typeof(string));
            docTable.Columns.Add("科室编号", typeof(string));
            docTable.Columns.Add("费用", typeof(string));
        }
        #endregion
        #region 医生业绩2
        /// <summary>
        /// Alternative doctor layout keyed by charge-item combination instead of department.
        /// </summary>
        void createDocTable2()
        {
            docTable2 = new DataTable();
            docTable2.Columns.Add("医生编号", typeof(string));
            docTable2.Columns.Add("医生用户名", typeof(string));
            docTable2.Columns.Add("医生姓名", typeof(string));
            docTable2.Columns.Add("组合名称", typeof(string));
            docTable2.Columns.Add("检查人次", typeof(string));
            docTable2.Columns.Add("组合编号", typeof(string));
        }

        /// <summary>
        /// 医生业绩统计
        /// </summary>
        /// <param name="docIDString"></param>
        /// <param name="dateStr"></param>
        /// <returns></returns>
        public DataTable QueryDoctor(string docIDString, string dateStr)
        {
            // For each doctor (modify_by) found under dateStr and isChecked, lists each department
            // they recorded items in. It counts distinct registrations per doctor and department.
            // docIDString is a bare comma list, or "" for all doctors.
            createDocTable();
            // distinct covers the whole tuple, so a doctor whose name fields differ between rows
            // appears once per distinct combination.
            string sql = "select distinct(modify_by),modify_by_name,real_name from v_fendavio_tj_check_items where 1=1 " + dateStr + isChecked;
            if (docIDString != "")
            {
                sql = sql + "and modify_by in (" + docIDString + ")";
            }
            DataTable docid = query.GetTable(sql);
            for (int i = 0; i < docid.Rows.Count; i++)
            {
                int p_doc_ID = Convert.ToInt32(docid.Rows[i]["modify_by"]);
                string p_docName = docid.Rows[i]["modify_by_name"].ToString();
                string real_name = docid.Rows[i]["real_name"].ToString();
                // Department list per doctor, repeating dateStr and isChecked so the counts use
                // the same selection as the outer query.
                DataTable kss = query.GetTable("select distinct ksnameid,ksname  from v_fendavio_tj_check_items where modify_by = " + p_doc_ID + dateStr + isChecked);
                for (int j = 0; j < kss.Rows.Count; j++)
                {
                    int p_ksID = Convert.ToInt32(kss.Rows[j]["ksnameid"]);
                    string p_ksName = kss.Rows[j]["ksname"].ToString();
                    // One count query per doctor and department; QueryDoctor2 does this counting
                    // in memory from a single query instead.
                    int num = query.GetInt("select count(distinct reg_id) from v_fendavio_tj_check_items where modify_by = " + p_doc_ID + " and ksnameid = " + p_ksID + dateStr + isChecked);
                    DataRow dr = docTable.NewRow();
                    dr["医生编号"] = p_doc_ID;
                    dr["医生用户名"] = p_docName;
                    dr["体检科室"] = p_ksName;
                    dr["检查人次"] = num;
                    dr["医生姓名"] = real_name;
                    docTable.Rows.Add(dr);
                }
            }
            return docTable;
        }
        #endregion
        #region 体检科室收入
        /// <summary>
        /// Department income layout; 收费价格*人数 holds price times head count.
        /// </summary>
        void createKsTable()
        {
            ksTable = new DataTable();
            ksTable.Columns.Add("科室", typeof(string));
            ksTable.Columns.Add("体检收费项目", typeof(string));
            ksTable.Columns.Add("检查人次", typeof(string));
            ksTable.Columns.Add("项目收费价格", typeof(string));
            ksTable.Columns.Add("收费价格*人数", typeof(string));
        }
        /// <summary>
        /// 体检科室收入
        /// </summary>
        /// <param name="ksIDString"></param>
        /// <param name="dateStr"></param>
        /// <returns></returns>
        public DataTable QueryKs(string ksIDString, string dateStr)
        {
            // Works per department, then per charge item (com_id) within it. It counts distinct
            // registrations and multiplies them by the item's PAY_PRICE from tc_com. ksIDString is
            // a bare comma list or "".
            createKsTable();
            string sql = "select distinct(ksnameid),ksname from v_fendavio_tj_check_items where 1=1 " + dateStr + isChecked;
            if (ksIDString != "")
            {
                sql = sql + "and ksnameid in (" + ksIDString + ")";
            }
            DataTable ksid = query.GetTable(sql);
            for (int i = 0; i < ksid.Rows.Count; i++)
            {
                int p_ksID = Convert.ToInt32(ksid.Rows[i]["ksnameid"]);
                string p_ksName = ksid.Rows[i]["ksname"].ToString();
                // Items are listed per department under the same dateStr and isChecked, and each
                // pair then needs its own count query.
                DataTable coms = query.GetTable("select distinct com_id,com_name from v_fendavio_tj_check_items where ksnameid = " + p_ksID + dateStr + isChecked);
                for (int j = 0; j < coms.Rows.Count; j++)
                {
                    int p_comID = Convert.ToInt32(coms.Rows[j]["com_id"]);
                    string p_comName = coms.Rows[j]["com_name"].ToString();
                    int num = query.GetInt("select count(distinct reg_id) from v_fendavio_tj_check_items where com_id = " + p_comID + " and ksnameid = " + p_ksID + dateStr + isChecked);
                    DataRow dr = ksTable.NewRow();
                    dr["科室"] = p_ksName;
                    dr["体检收费项目"] = p_comName;
                    dr["检查人次"] = num;
                    // Example: PAY_PRICE 30 with 4 registrations gives 120 in 收费价格*人数.
                    string selectPriceSql = "select PAY_PRICE from tc_com where com_id= " + p_comID;
                    double price = query.GetDouble(selectPriceSql);
                    dr["项目收费价格"] = price;
                    dr["收费价格*人数"] = price * num;

                    ksTable.Rows.Add(dr);
                }
            }
            return ksTable;
        }
        #endregion
        #region 体检项目收入
        void createComTable()
        {
            comTable = new DataTable();
            comTable.Columns.Add("收费项目名称", typeof(string));
            comTable.Columns.Add("检查人次", typeof(string));
            comTable.Columns.Add("项目收费价格", typeof(string));
            comTable.Columns.Add("合计", typeof(string));
        }
        /// <summary>
        /// One row per charge item found under dateStr and isChecked, excluding rows whose
        /// check_rusult is '自动放弃'. 合计 is head count × com_pay_price.
        /// </summary>
        public DataTable QueryCom(string comIDString, string dateStr)
        {
            createComTable();
            // distinct covers id, name and price together, so an item that appears with two
            // different prices yields two rows.
            string sql = "select distinct(com_id),com_name,com_pay_price from v_fendavio_tj_check_items where check_rusult <> '自动放弃' " + dateStr + isChecked;
            if (comIDString != "")
            {
                sql = sql + "and com_id in (" + comIDString + ")";
            }
            DataTable comIDTable = query.GetTable(sql);
            for (int i = 0; i < comIDTable.Rows.Count; i++)
            {
                int p_comID = Convert.ToInt32(comIDTable.Rows[i]["com_id"]);
                string p_comName = comIDTable.Rows[i]["com_name"].ToString();
                string pay_price = comIDTable.Rows[i]["com_pay_price"].ToString();
                int num = query.GetInt("select count(distinct reg_id) from v_fendavio_tj_check_items where com_id = " + p_comID + dateStr + isChecked);
                DataRow dr = comTable.NewRow();
                dr["收费项目名称"] = p_comName;
                dr["检查人次"] = num;
                dr["项目收费价格"] = pay_price;
                dr["合计"] = "";
                // An empty price string leaves 合计 as "". Otherwise the text must parse as a number
                // under the current culture; for example, "25" with 6 registrations gives 150.
                if (pay_price != "")
                {
                    dr["合计"] = num * Convert.ToDouble(pay_price);
                }
                comTable.Rows.Add(dr);
            }
            return comTable;
        }
        #endregion
        #region 团体IDlst应收实收
        //找到所有子集的方法(父子关系的问题)
        void search2(int groupID)
        {
            // Adds each returned row's should_pay and has_pay to the shared sholdPay and hasPay
            // fields, and may call search, which appends to idString.
            string selectFatherLst = "select should_pay,has_pay,father from v_fendavio_group_pay_query where groupID " + groupID;
            DataTable tableFatherLst = query.GetTable(selectFatherLst);
            for (int i = 0; i < tableFatherLst.Rows.Count; i++)
            {
                sholdPay += Convert.ToDouble(tableFatherLst.Rows[i]["should_pay"]);
                hasPay += Convert.ToDouble(tableFatherLst.Rows[i]["has_pay"]);
                if (isHasChildren(groupID))
                {
                    search(Convert.ToInt32(tableFatherLst.Rows[i]["father"]));

                }
            }
        }
        #endregion
        #region 团体缴费明细 暂时弃用但是不要删除
        //查询所有缴款情况
        private DataTable GetSfGrPay(string inSql)
        {
            // inSql is appended after "where 1=1", so it must be empty or begin with " and".
            // Columns get Chinese aliases for display.
            string sql = @" select group_name as 团体名称, grbatch as 批次, class_name as  团体级别, should_pay as 应收总额,has_pay as 实收总额,  is_pay_all as 是否完成缴费,not_pay as  未缴金额,memo as  备注,is_batch_checked as 是否完成体检, batch_reg_num as 应检总人数 from v_fendavio_group_pay_query where 1=1";
            sql = sql + inSql;
            return query.GetTable(sql);
        }

        #endregion
        #region 临时设置个界面 做个查询
        /// <summary>
        /// 医生列表
        /// </summary>
        /// <returns></returns>
        public DataTable GetAllDoctorList()
        {
            // Full doctor list with Chinese aliases and no filter.
            string strSql = @"select  worker_id 医生编码,   real_name 医生姓名, group_name 工作组 , depa_name 所属部门 from v_jb_worker_lst";
            return query.GetTable(strSql);
        }
        /// <summary>
        /// 科室列表
        /// </summary>
        /// <returns></returns>
        public DataTable GetAllKs()
        {
            // Item list without rows whose NOTE_TYPE_ID is 9, ordered by item_id and including the
            // father column.
            string strSql = @"select  item_id , note_type_id ,note_type_name, item_name , father from v_items where NOTE_TYPE_ID <> 9  order by item_id ";
            return query.GetTable(strSql);
        }
        /// <summary>
        /// 收费项目
        /// </summary>
        /// <returns></returns>
        public DataTable GetAllItem()
        {
            // All charge items, with Chinese aliases.
            string strSql = @"select  com_id 收费项目ID , com_name 收费项目名称  , com_type_id 收费项目类型ID , com_type_name 收费项目类型  from v_tc_com";
            return query.GetTable(strSql);
        }
        #endregion
        /// <summary>
        /// 团体列表
        /// </summary>
        /// <returns></returns>
        public DataTable GetAllGroups()
        {
            // Groups ordered by place, with their father and pym columns.
            string strSql = @" select  group_id ,  group_name ,father, pym from v_tt_groups order by place ";
            return query.GetTable(strSql);
        }
        /// <summary>
        /// 团体列表(包括散客)
        /// </summary>
        /// <returns></returns>
        public DataTable GetAllGroupsAndGr()
        {
            // Same four columns as GetAllGroups, read from v_tt_groups_and_gr.
            string strSql = @" select  group_id ,  group_name ,father, pym from v_tt_groups_and_gr order by place ";
            return query.GetTable(strSql);
        }

        /// <summary>
        /// 团体列表(包括散客) 根据账号权限
        /// </summary>
        /// <returns></returns>
        public DataTable GetAllGroupsAndGrByAccount()
        {
            // Same four columns, read from V_TT_GROUPS_Account.
            string strSql = @" select  group_id ,  group_name ,father, pym from V_TT_GROUPS_Account order by place ";
            return query.GetTable(strSql);
        }
        /// <summary>
        /// 团体列表(包括散客)并按pym搜索
        /// </summary>
        /// <returns></returns>
        public DataTable GetAllGroupsAndGrByPym(string pym)
        {
            // Finds groups whose pym contains the text, expands them to every id in their
            // fatherLst1 lists, and returns those rows. With no match it returns a new DataTable
            // without columns.
            string pymGroup = GetGroupfatherLst(pym, 2);
            if (pymGroup.Trim() != "")
            {
                string strSql = @" select  group_id ,  group_name ,father, pym from v_tt_groups_and_gr where group_id in(" + pymGroup + ")"
                                + "  order by place ";
                // The parameter collection is always empty, so the plain ExecuteDataset branch is
                // the one that runs.
                QueryParameterCollection sqlParams = new QueryParameterCollection();
                DataSet ds = new DataSet();
                oda.Open();
                if (sqlParams.Count > 0)
                {
                    ds = oda.ExecuteDataset(CommandType.Text, strSql, sqlParams);
                }
                else
                {
                    ds = oda.ExecuteDataset(CommandType.Text, strSql);
                }
                oda.Close();
                // Only the first result table is used, and the connection is closed before the
                // table is returned.
                DataTable dt = ds.Tables[0];
                return dt;
            }
            else
                return new DataTable();
        }
        /// <summary>
        /// 通过值（团体名称与pym）获得对应团体信息的父级列表
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        public string GetGroupfatherLst(string value, int type)
        {
            //根据名称查询具体团体信息
            string selectGroupfatherlst = string.Empty;
            // Doubling single quotes keeps the value inside the SQL literal. % and _ are not
            // escaped and still act as LIKE wildcards. null becomes "", which matches every
            // non-null name or pym.
            string safeValue = (value ?? "").Replace("'", "''");
            QueryParameterCollection sqlParams = new QueryParameterCollection();
            DataSet ds = new DataSet();
            // type 1 matches group_name case-sensitively; any other type matches pym after
            // upper-casing both sides.
            if (type == 1)
            {
                selectGroupfatherlst = "SELECT v_tt_groups.fatherLst1 FROM v_tt_groups where v_tt_groups.group_name like '%" + safeValue + "%'";
                oda.Open();
                if (sqlParams.Count > 0)
                {
                    ds = oda.ExecuteDataset(CommandType.Text, selectGroupfatherlst, sqlParams);
                }
                else
                {
                    ds = oda.ExecuteDataset(CommandType.Text, selectGroupfatherlst);
                }
                oda.Close();
            }
            else
            {
                selectGroupfatherlst = "SELECT v_tt_groups.fatherLst1 FROM v_tt_groups where upper(v_tt_groups.pym)  like '%" + safeValue.ToUpper() + "%'";
                oda.Open();
                if (sqlParams.Count > 0)
                {
                    ds = oda.ExecuteDataset(CommandType.Text, selectGroupfatherlst, sqlParams);
                }
                else
                {
                    ds = oda.ExecuteDataset(CommandType.Text, selectGroupfatherlst);
                }
                oda.Close();
            }
            // Each matching row carries a comma-separated fatherLst1 string. These ids are merged
            // into one comma list without repeats, in first-seen order.
            DataTable dt = ds.Tables[0];
            //获取所有父级MANAGERLST
            string[] fatherlst;
            Common.Tools tool = new Common.Tools();
            string totalfatherlst = "";
            // passlist holds each id already emitted, stored as ",id,". Example: rows whose parts
            // are 1, 4, 9 and 1, 4, 11 give "1,4,9,11".
            ArrayList passlist = new ArrayList();
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                fatherlst = tool.GetSplitString(",", dt.Rows[i][0].ToString());
                for (int j = 0; j < fatherlst.Length; j++)
                {

                    string id = "," + fatherlst[j].ToString().Trim() + ",";
                    // Blank parts are skipped, and the first id is written without a leading
                    // comma.
                    if (!passlist.Contains(id) && fatherlst[j].ToString().Trim() != "")
                    {
                        if (totalfatherlst.Trim() != "")
                        {
                            totalfatherlst = totalfatherlst + "," + fatherlst[j].ToString().Trim();
                            ///添加进入passlist中去
                            passlist.Add(id);
                        }
                        else
                        {
                            totalfatherlst = fatherlst[j].ToString().Trim();
                            ///添加进入passlist中去
                            passlist.Add(id);
                        }
                    }

                }
            }
            return totalfatherlst;
        }


        /// <summary>
        /// Adds max_money and shold_max to each group row. shold_max is the sum of should_pay in
        /// v_sf_gr_pay_max_money for that group, or null when it has no rows there.
        /// </summary>
        public DataTable GetAllGroups_MaxMoney()
        {
            string strSql = @" select  group_id ,  group_name ,father, pym,max_money,(select sum(should_pay) from v_sf_gr_pay_max_money t where t.group_id =m.GROUP_ID) as shold_max  from v_tt_groups m order by place ";
            return query.GetTable(strSql);
        }




        /// <summary>
        /// 根据PYM获取团体列表 带最大管控金额
        /// </summary>
        /// <returns></returns>
        public DataTable GetGroupByPYM(string pym)
        {
            // Same pym expansion as GetAllGroupsAndGrByPym, but returns the max_money columns from
            // v_tt_groups through query. No match gives a DataTable without columns.
            string pymGroup = GetGroupfatherLst(pym, 2);
            if (pymGroup.Trim() != "")
            {
                string strSql = @"select  group_id ,  group_name ,father, pym,max_money,(select sum(should_pay) from v_sf_gr_pay_max_money t where t.group_id =m.GROUP_ID) as shold_max  from v_tt_groups  m where group_id in(" + pymGroup + ") order by place";
                return query.GetTable(strSql);
            }
            else
                return new DataTable();
        }


        /// <summary>
        /// 查询批次缴费情况
        /// </summary>
        /// <param name="batchID"></param>
        /// <returns></returns>
        public DataTable QueryGrPayDetail(int batchID)
        {
            // Pay rows of one batch from v_sf_gr_pay_detail, with Chinese aliases, in the view's
            // own order.
            string strSql = @"select group_name as 团体名称, grbatch as 批次名称,pay_time as 收费时间, create_by_name as 收费人,pay_type_name as 缴费类型, pay_money as 收费金额,pay_mode_name as 支付方式 from v_sf_gr_pay_detail where gr_batch_id = " + batchID;
            return query.GetTable(strSql);
        }

        /// <summary>
        /// 获取批次下的加项明细
        /// </summary>
        /// <param name="batchID"></param>
        /// <returns></returns>
        public DataTable getBatchCom(int batchID)
        {
            // Charge-item rows of one batch, ordered by reg_id so each registrant's items sit
            // together.
            string strSql = @"select ccode as 档案号,barcode as 体检号,name as 姓名,reg_age as 登记时年龄 ,sex_name as 性别,com_name as 组合名称,pay_price  as 组合价格 from v_fendavio_batch_com_detail where gr_batch_id = " + batchID + @"  order by reg_id";
            return query.GetTable(strSql);
        }

        /// <summary>
        /// 查询账户情况（提供网页的账户情况）
        /// </summary>
        /// <param name="cond"></param>
        /// <returns></returns>
        public DataTable getAllAccountPay(string cond)
        {
            // cond is appended after "where 1 = 1" and before the ordering, so it must be empty or
            // start with " and".
            string strSql = @"select * from v_account_all_should_pay where 1 = 1 " + cond + " order by 签到时间";
            return query.GetTable(strSql);
        }

        /// <summary>
        /// 查询账户情况（提供网页的账户情况 这样加心的一个sql语句，注意区分使用）
        /// </summary>
        /// <param name="cond"></param>
        /// <returns></returns>
        public DataTable getAllAcountPay_lw(string cond)
        {
            // Same rows plus three per-row subqueries keyed on 收费编号. One gives a doctor value; the
            // other two join all card_code and memo values with wm_concat, replacing its commas
            // with "|". In the doctor subquery, rownum = 1 is applied before max, so only one row
            // feeds it.
            string strSql = @" select t.*
                           ,(select max(doctor) from v_sf_checkpayDetail_type where check_pay_id = t.收费编号 and rownum = 1)  as 开单医生
                           ,(select replace(wm_concat(card_code), ',', '|') from v_sf_checkpayDetail_type where check_pay_id = t.收费编号 )  as 票据号
                           ,(select replace(wm_concat(memo), ',', '|') from v_sf_checkpayDetail_type where check_pay_id = t.收费编号 )  as 收费备注
                            from v_account_all_should_pay t where 1=1 " + cond + " order by 签到时间";

            return query.GetTable(strSql);
        }


        /// <summary>
        /// 按人名查询(加减项发票使用)
        /// </summary>
        /// <param name="name"></param>
        /// <returns></returns>
        public DataTable getAllAccountPayByName(string name)
        {
            // Exact match on 姓名 with single quotes doubled; null becomes "".
            string strSql = @"select * from v_account_all_should_pay where 1 = 1 and 姓名 ='" + (name ?? "").Replace("'", "''") + "' order by 签到时间";
            return query.GetTable(strSql);
        }



        /// <summary>
        /// 查询缴费人相关支付方式总金额
        /// </summary>
        /// <param name="dt"></param>
        /// <param name="zffs_names"></param>
        /// <returns></returns>
        public DataTable getAllAccountZFFS(DataTable dt, ref ArrayList zffs_names)
        {
            // Adds three text columns and one column per pay mode to the caller's dt, and returns
            // that same dt. They are filled from V_SF_CHECK_PAY_DETAIL_1 rows keyed by each row's
            // 收费编号. zffs_names carries the pay mode names across calls and is extended in place.
            DataTable checkPayDetail_dt = new DataTable();
            string docName = "";//开单医生
            string memo = "";//备注
            string cardCode = ""; //票据号
            string zffsName = "";//支付方式名称
            string sql = "";

            Common.Tools tools_lwl = new Common.Tools();//本地公用方法类

            // dt must not already have columns with these names, or Columns.Add throws
            // DuplicateNameException.
            dt.Columns.Add("开单医生");//额外添加的一列，开单医生
            dt.Columns.Add("收费备注");//额外添加的一列，收费备注
            dt.Columns.Add("票据号");//额外添加的一列，票据号

            //遍历缴费人员
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                //清空变量
                docName = "";
                // Cleared for each payer so the joined text belongs to one row only. All three
                // texts are later passed through Tools.cutTail before being stored.
                memo = "";
                cardCode = "";

                // 收费编号 must hold integer text, or Convert.ToInt32 throws.
                sql = "select card_code,pay_money,memo,pay_mode_name,doctor from V_SF_CHECK_PAY_DETAIL_1 t where t.check_pay_id = " + Convert.ToInt32(dt.Rows[i]["收费编号"].ToString().Trim()); ;
                checkPayDetail_dt = query.GetTable(sql);//按当前缴费人的主键，从V_SF_CHECK_PAY_DETAIL_1视图中查询出该缴费人相关的数据集

                //遍历相关的数据集，按照经验列额外没有的列
                for (int j = 0; j < checkPayDetail_dt.Rows.Count; j++)
                {
                    //开单医生
                    if (!docName.Contains(checkPayDetail_dt.Rows[j]["doctor"].ToString().Trim()))
                    {
                        // Contains is a substring test. An empty value always counts as contained
                        // and is never added, and a value found inside one already collected, such
                        // as "ab" after "abc", is skipped. The memo and card code below follow the
                        // same rule.
                        docName = docName + checkPayDetail_dt.Rows[j]["doctor"].ToString().Trim() + "|";
                    }
                    //备注
                    if (!memo.Contains(checkPayDetail_dt.Rows[j]["memo"].ToString().Trim()))
                    {
                        memo = memo + checkPayDetail_dt.Rows[j]["memo"].ToString().Trim() + "|";
                    }
                    //票据号
                    if (!cardCode.Contains(checkPayDetail_dt.Rows[j]["card_code"].ToString().Trim()))
                    {
                        cardCode = cardCode + checkPayDetail_dt.Rows[j]["card_code"].ToString().Trim() + "|";
                    }

                    //循环支付方式(动态列),此处对list的数据进行去重
                    zffsName = checkPayDetail_dt.Rows[j]["pay_mode_name"].ToString().Trim();
                    // A pay mode not yet in zffs_names gets a new column on dt. A mode already in
                    // the list must already be a column of this dt. This includes names carried
                    // over from a call on another table.
                    if (!zffs_names.Contains(zffsName))
                    {
                        zffs_names.Add(zffsName);
                        dt.Columns.Add(zffsName);
                        // Amounts for the same mode are added as decimals: detail rows of 50 and
                        // 30 under one mode leave 80 in that column. The first amount is copied as
                        // text.
                        if (dt.Rows[i][zffsName].ToString().Trim().Equals(""))
                        {
                            dt.Rows[i][zffsName] = checkPayDetail_dt.Rows[j]["pay_money"].ToString().Trim();
                        }
                        else
                        {
                            dt.Rows[i][zffsName] = Convert.ToDecimal(dt.Rows[i][zffsName]) + Convert.ToDecimal(checkPayDetail_dt.Rows[j]["pay_money"].ToString().Trim());
                        }
                    }
                    else
                    {
                        if (dt.Rows[i][zffsName].ToString().Trim().Equals(""))
                        {
                            dt.Rows[i][zffsName] = checkPayDetail_dt.Rows[j]["pay_money"].ToString().Trim();
                        }
                        else
                        {
                            dt.Rows[i][zffsName] = Convert.ToDecimal(dt.Rows[i][zffsName]) + Convert.ToDecimal(checkPayDetail_dt.Rows[j]["pay_money"].ToString().Trim());
                        }
                    }
                }

                //设置所额外加的三列的值
                dt.Rows[i]["开单医生"] = tools_lwl.cutTail(docName.ToString());
                dt.Rows[i]["收费备注"] = tools_lwl.cutTail(memo.ToString());
                dt.Rows[i]["票据号"] = tools_lwl.cutTail(cardCode.ToString());
            }

            return dt;
        }

        /// <summary>
        /// 查询缴费人相关支付方式总金额  此处是网页数据
        /// </summary>
        /// <param name="dt"></param>
        /// <param name="zffs_names"></param>
        /// <returns></returns>
        public DataTable getAllAccountZFFS_LW(DataTable dt, ref ArrayList zffs_names)
        {
            // Same pay-mode column building as getAllAccountZFFS, but read from
            // v_sf_checkpayDetail_type and adding no doctor, memo or card columns.
            DataTable checkPayDetail_dt = new DataTable();
            string zffsName = "";//支付方式名称
            string sql = "";

            Common.Tools tools_lwl = new Common.Tools();//本地公用方法类
            //遍历缴费人员
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                sql = "select pay_money,pay_mode_name from v_sf_checkpayDetail_type t where t.check_pay_id = " + Convert.ToInt32(dt.Rows[i]["收费编号"].ToString().Trim()); ;
                checkPayDetail_dt = query.GetTable(sql);//按当前缴费人的主键，从v_sf_checkpayDetail_type视图中查询出该缴费人相关的数据集

                //遍历相关的数据集，按照经验列额外没有的列
                for (int j = 0; j < checkPayDetail_dt.Rows.Count; j++)
                {
                    //循环支付方式(动态列),此处对list的数据进行去重
                    zffsName = checkPayDetail_dt.Rows[j]["pay_mode_name"].ToString().Trim();
                    if (!zffs_names.Contains(zffsName))
                    {
                        zffs_names.Add(zffsName);
                        dt.Columns.Add(zffsName);
                        if (dt.Rows[i][zffsName].ToString().Trim().Equals(""))
                        {
                            dt.Rows[i][zffsName] = checkPayDetail_dt.Rows[j]["pay_money"].ToString().Trim();
                        }
                        else
                        {
                            dt.Rows[i][zffsName] = Convert.ToDecimal(dt.Rows[i][zffsName]) + Convert.ToDecimal(checkPayDetail_dt.Rows[j]["pay_money"].ToString().Trim());
                        }
                    }
                    else
                    {
                        if (dt.Rows[i][zffsName].ToString().Trim().Equals(""))
                        {
                            dt.Rows[i][zffsName] = checkPayDetail_dt.Rows[j]["pay_money"].ToString().Trim();
                        }
                        else
                        {
                            dt.Rows[i][zffsName] = Convert.ToDecimal(dt.Rows[i][zffsName]) + Convert.ToDecimal(checkPayDetail_dt.Rows[j]["pay_money"].ToString().Trim());
                        }
                    }
                }

            }

            return dt;
        }

        /// <summary>
        /// 按checkpayId查询支付方式
        /// </summary>
        /// <param name="check_pay_id"></param>
        /// <returns></returns>
        public DataTable getZFFSByCheckPayId(int check_pay_id)
        {
            DataTable dt = new DataTable();
            string sql = "";
            // Pay mode breakdown of one payment, with Chinese aliases.
            sql = "select pay_mode_name 支付方式,pay_money 支付金额,doctor 开单医生,card_code 卡票据号,memo 备注 from V_SF_CHECK_PAY_DETAIL_1 t where t.check_pay_id = " + check_pay_id;
            dt = query.GetTable(sql);
            return dt;
        }

        /// <summary>
        /// 查询账户帐号对应详细缴费
        /// </summary>
        /// <param name="check_pay_id"></param>
        /// <returns></returns>
        public DataTable getAllAccountPayDetail(int check_pay_id)
        {
            // Full detail rows of one payment id.
            string strSql = @"select * from v_account_all_detail_pay where 收费编号 = " + check_pay_id;
            return query.GetTable(strSql);
        }

        /// <summary>
        /// 查询统计报表月报
        /// </summary>
        /// <param name="startStr"></param>
        /// <param name="endStr"></param>
        /// <returns></returns>
        public DataTable QueryMonthReport(string startStr, string endStr)
        {
            // One row per month from the start month to the end month inclusive. Each row holds
            // the month's net, a running total from last December, and the same window one year
            // back. Every window is built from timeStart's own day, not from the first of the
            // month.
            CreateMonthTable();
            DateTime timeStart = DateTime.Parse(startStr);
            DateTime timeEnd = DateTime.Parse(endStr);
            // The month difference ignores days. A start in month 11 and an end in month 2 of the
            // next year give 12 + 2 − 11 = 3, so 4 rows.
            int monNum = (timeEnd.Year - timeStart.Year) * 12 + timeEnd.Month - timeStart.Month;
            // Steps back one month so the loop can advance first. AddMonths clamps to the last day
            // of a month, so a start on day 31 can drop to 30 or less before the first row, and
            // later months keep the lower day.
            timeStart = timeStart.AddMonths(-1);
            for (int i = 0; i < monNum + 1; i++)
            {

                timeStart = timeStart.AddMonths(1);
                int yr = timeStart.Year;
                string mon = timeStart.Month.ToString();
                if (mon.Length == 1)
                {
                    mon = "0" + mon;
                }
                // Window start is timeStart's date at 00:00:00, built from ToShortDateString,
                // which must match the to_date mask under the current culture.
                string timeYear = timeStart.ToShortDateString() + " 00:00:00";

                // ts1 is one month past the same date a year back, at 00:00:00; it ends last
                // year's same-period window.
                DateTime tStart = timeStart.AddYears(-1);
                tStart = tStart.AddMonths(1);
                string ts1 = tStart.ToShortDateString() + " 00:00:00";//去年开始
                // ts2 is one month on minus one day, at 23:59:59. A day-1 start gives the last day
                // of that month; a day-15 start gives the 14th of the next month.
                tStart = timeStart.AddMonths(1);
                tStart = tStart.AddDays(-1);
                string ts2 = tStart.ToShortDateString() + " 23:59:59";

                // The upper bound is strict (<), so the window stops just before ts2.
                string newTime = " and (modify_time >= to_date('" + timeYear + "','yyyy-MM-dd hh24:mi:ss')  and modify_time <  to_date('" + ts2 + "','yyyy-MM-dd hh24:mi:ss'))";
                double Gmon11 = query.GetDouble2(grView + newTime + jiaoFei);
                double Gmon22 = query.GetDouble2(grView + newTime + tuiFei);
                double Tmon11 = query.GetDouble2(ttView + newTime + jiaoFei);
                double Tmon22 = query.GetDouble2(ttView + newTime + tuiFei);
                double monPay = (Gmon11 - Gmon22) + (Tmon11 - Tmon22);

                // The running-total window starts in December of the previous year, on timeStart's
                // day number, and ends at ts2. Its date text is put together by hand as
                // year-12-day.
                int tym2 = timeStart.Year - 1;
                string tSmm2 = tym2.ToString() + "-12-" + timeStart.Day.ToString() + " 00:00:00";
                string iii = " and (modify_time >= to_date('" + tSmm2 + "','yyyy-MM-dd hh24:mi:ss')  and modify_time <  to_date('" + ts2 + "','yyyy-MM-dd hh24:mi:ss'))";
                double Gmon111 = query.GetDouble2(grView + iii + jiaoFei);
                double Gmon222 = query.GetDouble2(grView + iii + tuiFei);
                double Tmon111 = query.GetDouble2(ttView + iii + jiaoFei);
                double Tmon222 = query.GetDouble2(ttView + iii + tuiFei);
                double yearS = (Gmon111 - Gmon222) + (Tmon111 - Tmon222);

                // Same window one year back: from timeStart minus a year, using its full ToString
                // text, up to ts1.
                DateTime sta = timeStart.AddYears(-1);
                string stt = " and (modify_time >= to_date('" + sta + "','yyyy-MM-dd hh24:mi:ss')  and modify_time <  to_date('" + ts1 + "','yyyy-MM-dd hh24:mi:ss'))";
                double Gmon1111 = query.GetDouble2(grView + stt + jiaoFei);
                double Gmon2222 = query.GetDouble2(grView + stt + tuiFei);
                double Tmon1111 = query.GetDouble2(ttView + stt + jiaoFei);
                double Tmon2222 = query.GetDouble2(ttView + stt + tuiFei);
                double tongqi = (Gmon1111 - Gmon2222) + (Tmon1111 - Tmon2222);

                DataRow dr = monthTable.NewRow();
                // The time column shows the window as "start至end".
                dr["时间"] = timeYear + "至" + ts2;
                dr["月发生额"] = monPay.ToString();
                dr["年累计发生额"] = yearS.ToString();
                dr["去年同期月发生额"] = tongqi.ToString();
                monthTable.Rows.Add(dr);
            }

            return monthTable;
        }
        #region 查询统计报表年报
        /// <summary>
        /// One row per calendar year from the start year to the end year inclusive. Each window
        /// runs a full year from timeStart's month and day.
        /// </summary>
        public DataTable QueryYearReport(string startStr, string endStr)
        {
            createYearTable();
            DateTime timeStart = DateTime.Parse(startStr);
            DateTime timeEnd = DateTime.Parse(endStr);
            // Only years are compared: a start in year Y and an end in Y + 2 give 3 rows.
            int monNum = (timeEnd.Year - timeStart.Year);
            monNum++;
            timeStart = timeStart.AddYears(-1);
            for (int i = 0; i < monNum; i++)
            {
                timeStart = timeStart.AddYears(1);
                // Window [ts, ts1): from timeStart's date at midnight up to, but not including,
                // the same date a year later.
                string ts = timeStart.ToShortDateString() + " 00:00:00";
                string ts1 = timeStart.AddYears(1).ToShortDateString() + " 00:00:00";
                string time = " and (modify_time >= to_date('" + ts + "','yyyy-MM-dd hh24:mi:ss')  and modify_time <  to_date('" + ts1 + "','yyyy-MM-dd hh24:mi:ss'))";
                double Gmon1 = query.GetDouble2(grView + time + jiaoFei);
                double Gmon2 = query.GetDouble2(grView + time + tuiFei);
                double Tmon1 = query.GetDouble2(ttView + time + jiaoFei);
                double Tmon2 = query.GetDouble2(ttView + time + tuiFei);
                double yearPay = (Gmon1 - Gmon2) + (Tmon1 - Tmon2);

                // Previous year's matching window, ending where this year's window starts.
                string tmm2 = timeStart.AddYears(-1).ToShortDateString() + " 00:00:00";
                string te = timeStart.ToShortDateString() + " 00:00:00";
                string time2 = " and (modify_time >= to_date('" + tmm2 + "','yyyy-MM-dd hh24:mi:ss')  and modify_time <  to_date('" + te + "','yyyy-MM-dd hh24:mi:ss'))";
                double Gmon11 = query.GetDouble2(grView + time2 + jiaoFei);
                double Gmon22 = query.GetDouble2(grView + time2 + tuiFei);
                double Tmon11 = query.GetDouble2(ttView + time2 + jiaoFei);
                double Tmon22 = query.GetDouble2(ttView + time2 + tuiFei);
                double yearS = (Gmon11 - Gmon22) + (Tmon11 - Tmon22);


                // Window two years back, ending where the previous year's window starts.
                string tSmm2 = timeStart.AddYears(-2).ToShortDateString() + " 00:00:00";
                string tSmm22 = timeStart.AddYears(-1).ToShortDateString() + " 00:00:00";
                string iii = " and (modify_time >= to_date('" + tSmm2 + "','yyyy-MM-dd hh24:mi:ss')  and modify_time <  to_date('" + tSmm22 + "','yyyy-MM-dd hh24:mi:ss'))";
                double Gmon111 = query.GetDouble2(grView + iii + jiaoFei);
                double Gmon222 = query.GetDouble2(grView + iii + tuiFei);
                double Tmon111 = query.GetDouble2(ttView + iii + jiaoFei);
                double Tmon222 = query.GetDouble2(ttView + iii + tuiFei);
                double yearSAll = (Gmon111 - Gmon222) + (Tmon111 - Tmon222);

                DataRow dr = yearTable.NewRow();
                dr["时间"] = ts + " 至 " + ts1;
                dr["年累计发生额"] = yearPay.ToString();
                dr["去年发生额"] = yearS.ToString();
                dr["前年发生额"] = yearSAll.ToString();
                yearTable.Rows.Add(dr);
            }
            return yearTable;
        }
        #endregion
        #region 查询统计报表
        /// <summary>
        /// Single-row total for the whole range: from the start date at 00:00:00 up to, but
        /// excluding, 23:59:59 on the end date. It is netted the same way as the other period
        /// reports.
        /// </summary>
        public DataTable QueryFree(string startStr, string endStr)
        {
            DataTable b = new DataTable();
            b.Columns.Add("时间", typeof(string));
            b.Columns.Add("发生额", typeof(string));

            DateTime timeStart = DateTime.Parse(startStr);
            DateTime timeEnd = DateTime.Parse(endStr);

            string ts = timeStart.ToShortDateString() + " 00:00:00";
            string ts1 = timeEnd.ToShortDateString() + " 23:59:59";
            string time = " and (modify_time >= to_date('" + ts + "','yyyy-MM-dd hh24:mi:ss')  and modify_time <  to_date('" + ts1 + "','yyyy-MM-dd hh24:mi:ss'))";
            double Gmon111 = query.GetDouble2(grView + time + jiaoFei);
            double Gmon222 = query.GetDouble2(grView + time + tuiFei);
            double Tmon111 = query.GetDouble2(ttView + time + jiaoFei);
            double Tmon222 = query.GetDouble2(ttView + time + tuiFei);
            double yearSAll = (Gmon111 - Gmon222) + (Tmon111 - Tmon222);

            DataRow dr = b.NewRow();
            dr["时间"] = ts + "至" + ts1;
            dr["发生额"] = yearSAll.ToString();
            b.Rows.Add(dr);
            return b;
        }
        #endregion
        #region 医生基于收费项目业绩统计
        /// <summary>
        /// Counts distinct registrations per doctor and department from one query on
        /// V_FENDAVIO_TJ_CHECK_ITEMS_ysgzl, instead of one query per pair. It fills docTable
        /// without 科室编号 or 费用.
        /// </summary>
        public DataTable QueryDoctor2(string docIDString, string dateStr)
        {
            DateTime dy = DateTime.Now;
            createDocTable();
            string sql = "select distinct modify_by,modify_by_name,real_name,ksnameid,ksname ,reg_id from V_FENDAVIO_TJ_CHECK_ITEMS_ysgzl where 1=1 " + dateStr + isChecked;
            if (docIDString != "")
            {
                sql = sql + "and modify_by in (" + docIDString + ")";
            }
            DataTable tableALL = query.GetTable(sql);
            DataView view = tableALL.DefaultView;
            view.Sort = "modify_by";
            // ToTable with distinct set to true gives one row per doctor and department
            // combination, sorted by modify_by through the view.
            DataTable tableSort = view.ToTable(true, new string[] { "modify_by", "modify_by_name", "real_name", "ksnameid", "ksname" });
            for (int i = 0; i < tableSort.Rows.Count; i++)
            {
                int nums = 0;
                DataRow dr = docTable.NewRow();
                ArrayList pass = new ArrayList();
                int p_doc_ID = Convert.ToInt32(tableSort.Rows[i]["modify_by"]);
                string p_docName = tableSort.Rows[i]["modify_by_name"].ToString();
                int ks_id = Convert.ToInt32(tableSort.Rows[i]["ksnameid"]);
                string ks_name = tableSort.Rows[i]["ksname"].ToString();
                string real_name = tableSort.Rows[i]["real_name"].ToString();
                dr["医生编号"] = p_doc_ID;
                dr["医生用户名"] = p_docName;
                dr["医生姓名"] = real_name;
                dr["体检科室"] = ks_name;
                // Picks the detail rows of this pair. Each reg_id is counted once through the
                // "doctor#department#reg" keys in pass, so rows for reg 8, 8 and 9 give 2.
                DataRow[] rows = tableALL.Select("modify_by = " + p_doc_ID + "and ksnameid = " + ks_id);
                foreach (DataRow row in rows)
                {
                    string p_reg = row["reg_id"].ToString();
                    string pp = p_doc_ID + "#" + ks_id + "#" + p_reg;
                    if (!pass.Contains(pp))
                    {
                        nums++;
                    }
                    pass.Add(pp);
                }
                dr["检查人次"] = nums;
                docTable.Rows.Add(dr);
            }
            DateTime dy2 = DateTime.Now;
            TimeSpan ts = dy2 - dy;
            return docTable;
        }
        #endregion
        #region 体检科室基于收费项目的统计
        /// <summary>
        /// Same in-memory counting as QueryDoctor2, per department and charge item from
        /// v_fendavio_tj_check_items_ksgzl. Price text is copied from com_pay_price, and 收费价格*人数
        /// stays empty.
        /// </summary>
        public DataTable QueryKs2(string ksIDString, string dateStr,ref string timeStr)
        {
            DateTime dy = DateTime.Now;
            createKsTable();
            string sql = "select distinct ksnameid,ksname,com_id,com_name,com_pay_price,reg_id from v_fendavio_tj_check_items_ksgzl where 1=1 " + dateStr;
            if (ksIDString != "")
            {
                sql = sql + "and ksnameid in (" + ksIDString + ")";
            }
            DataTable tableALL = query.GetTable(sql);
            DataView view = tableALL.DefaultView;
            view.Sort = "ksnameid";
            DataTable tableSort = view.ToTable(true, new string[] { "ksnameid", "ksname", "com_id", "com_name", "com_pay_price" });
            for (int i = 0; i < tableSort.Rows.Count; i++)
            {
                int nums = 0;
                DataRow dr = ksTable.NewRow();
                ArrayList pass = new ArrayList();
                int p_ksID = Convert.ToInt32(tableSort.Rows[i]["ksnameid"]);
                string p_ksName = tableSort.Rows[i]["ksname"].ToString();
                int p_comID = Convert.ToInt32(tableSort.Rows[i]["com_id"]);
                string p_comName = tableSort.Rows[i]["com_name"].ToString();
                string p_priceName = tableSort.Rows[i]["com_pay_price"].ToString();
                dr["科室"] = p_ksName;
                dr["体检收费项目"] = p_comName;
                dr["项目收费价格"] = p_priceName;
                // Keys here are department#item#reg, so each registration counts once per pair.
                DataRow[] rows = tableALL.Select(" ksnameid = " + p_ksID + "and com_id = " + p_comID);
                foreach (DataRow row in rows)
                {
                    string p_reg = row["reg_id"].ToString();
                    string pp = p_ksID + "#" + p_comID + "#" + p_reg;
                    if (!pass.Contains(pp))
                    {
                        nums++;
                    }
                    pass.Add(pp);
                }
                dr["检查人次"] = nums;
                ksTable.Rows.Add(dr);
            }
            DateTime dy2 = DateTime.Now;
            TimeSpan ts = dy2 - dy;
            // timeStr receives the elapsed TimeSpan's ToString text followed by a fixed suffix and
            // a newline.
            timeStr = ts.ToString() + "毫秒\n";
            
            return ksTable;
        }


        /// <summary>
        /// 新->基于收费项目的统计
        /// </summary>
        /// <param name="ksIDString"></param>
        /// <param name="dateStr"></param>
        /// <returns></returns>
        public DataTable QueryKs2(string ksIDString, string dateStr)
        {
            // Computes the same figures in the database, grouped by department and charge item.
            // 检查人次 is the distinct reg_id count and 收费项目总金额 is com_pay_price × that count, ordered
            // by department, then item.
            string strSql = @" select ksnameid, com_id, ksname as 科室, com_name as 体检收费项目,
                    com_pay_price 项目收费价格, count(distinct(reg_id)) as 检查人次,
                    com_pay_price * count(distinct(reg_id)) as 收费项目总金额 from
                      v_fendavio_tj_check_items_ksgzl where 1 = 1 " + dateStr;
            if (ksIDString != "")
            {
                strSql = strSql + "and ksnameid in (" + ksIDString + ")";
            }
            // group by goes after the optional ksnameid filter, which is why it is appended last.
            strSql += " group by ksnameid, ksname, com_id, com_name, com_pay_price   order by ksnameid,com_id  ";
            DataTable dt = query.GetTable(strSql);

            return dt;
        }

        /// <summary>
        /// 新->基于收费项目的统计(加批次条件)
        /// </summary>
        /// <param name="ksIDString"></param>
        /// <param name="dateStr"></param>
        /// <returns></returns>
        public DataTable QueryKs2_Pici(string ksIDString, string dateStr, string strPiciList)
        {
            // As QueryKs2, limited to registrations in the given batches through tt_gr_batchl_reg.
            // strPiciList must be a non-empty comma list of batch ids, because "in ()" is not
            // valid SQL.
            string strSql = @"  select ksnameid, com_id, ksname as 科室, com_name as 体检收费项目,
                    com_pay_price 项目收费价格, count(distinct(v_fendavio_tj_check_items_ksgzl.reg_id)) as 检查人次,
                     com_pay_price * count(distinct(v_fendavio_tj_check_items_ksgzl.reg_id)) as 收费项目总金额 from

                      v_fendavio_tj_check_items_ksgzl 
                       inner join tt_gr_batchl_reg  on  v_fendavio_tj_check_items_ksgzl.Reg_Id = tt_gr_batchl_reg.Reg_Id 
                           where 1=1 
                          and tt_gr_batchl_reg.gr_batch_id in(" + strPiciList + ") " + dateStr;
            if (ksIDString != "")
            {
                strSql = strSql + "and ksnameid in (" + ksIDString + ")";
            }

            strSql += " group by ksnameid, ksname, com_id, com_name, com_pay_price  order by ksnameid,com_id   ";
            DataTable dt = query.GetTable(strSql);

            return dt;
        }


        #endregion
        #region 医生基于收费项目业绩统计带出明细
        /// <summary>
        /// Doctor workload with fees: type 1 groups by department, type 2 by charge item. The full
        /// row set goes back through detailTable. For each doctor and group, 检查人次 counts distinct
        /// reg_id values and 费用 sums PAY_PRICE from GetPayPriceByKsByModifyBy.
        /// </summary>
        public DataTable QueryDoctorDetail(string docIDString, string dateStr, ref DataTable detailTable, int type)
        {
            DateTime dy = DateTime.Now;
            createDocTable();

            string sql = "select distinct modify_by,modify_by_name,real_name,ksnameid,ksname ,reg_id,barcode,name,sex_name,reg_age,group_name,null as checktime from V_FENDAVIO_TJ_CHECK_ITEMS_ysgzl where 1=1 " + dateStr + isChecked;
            // For type 2 the item columns are aliased as ksnameid and ksname, so the rest of this
            // method and DoubleDoctorDetail handle both types with the same column names.
            if (type == 2)
            {
                sql = "select distinct modify_by,modify_by_name,real_name,com_id as ksnameid,com_name as ksname ,reg_id,barcode,name,sex_name,reg_age,group_name,null as checktime from V_FENDAVIO_TJ_CHECK_ITEMS_ysgzl_com where 1=1 " + dateStr + isChecked;
            }
            if (docIDString != "")
            {
                sql = sql + "and modify_by in (" + docIDString + ")";
            }
            DataTable tableALL = query.GetTable(sql);
            // detailTable is the same object as tableALL, with an empty SHORTTIME column and a
            // null checktime; DoubleDoctorDetail can fill both.
            tableALL.Columns.Add("SHORTTIME", typeof(string));
            detailTable = tableALL;
            DataView view = tableALL.DefaultView;
            view.Sort = "modify_by";
            DataTable tableSort = view.ToTable(true, new string[] { "modify_by", "modify_by_name", "real_name", "ksnameid","ksname" });
            for (int i = 0; i < tableSort.Rows.Count; i++)
            {
                string allreg = string.Empty;
                int nums = 0;
                DataRow dr = docTable.NewRow();
                ArrayList pass = new ArrayList();
                int p_doc_ID = Convert.ToInt32(tableSort.Rows[i]["modify_by"]);
                string p_docName = tableSort.Rows[i]["modify_by_name"].ToString();
                int ks_id = Convert.ToInt32(tableSort.Rows[i]["ksnameid"]);
                string ks_name = tableSort.Rows[i]["ksname"].ToString();
                string real_name = tableSort.Rows[i]["real_name"].ToString();
                dr["医生编号"] = p_doc_ID;
                dr["医生用户名"] = p_docName;
                dr["医生姓名"] = real_name;
                dr["体检科室"] = ks_name;
                dr["科室编号"] = ks_id;
                DataRow[] rows = tableALL.Select("modify_by = " + p_doc_ID + "and ksnameid = " + ks_id);
                foreach (DataRow row in rows)
                {
                    string p_reg = row["reg_id"].ToString();
                    // allreg collects every reg_id of the pair, duplicates included. For example,
                    // "8,8,9," is trimmed to "8,8,9". It stays empty when no rows match.
                    allreg += p_reg;
                    allreg += ",";
                    string pp = p_doc_ID + "#" + ks_id + "#" + p_reg;
                    if (!pass.Contains(pp))
                    {
                        nums++;
                    }
                    pass.Add(pp);
                    
                }
                dr["检查人次"] = nums;
                if (allreg != string.Empty)
                {
                    allreg=allreg.Remove(allreg.Length - 1);
                }
                // The list is passed through StaticTool.SplitIntGreaterThan1000Count with the
                // column name "t.reg_id". Its result is inserted as the body of "t.reg_id in
                // (...)" in GetPayPriceByKsByModifyBy.
                allreg = CommonAccess.StaticTool.SplitIntGreaterThan1000Count(allreg, "t.reg_id");
                DataTable payTable = GetPayPriceByKsByModifyBy(allreg, ks_id, p_doc_ID,type);
                // Field<decimal> needs PAY_PRICE to come back as a non-null decimal, or the cast
                // throws. No rows sum to 0.
                dr["费用"] = payTable.AsEnumerable().Sum(t => t.Field<decimal>("PAY_PRICE")).ToString();
                docTable.Rows.Add(dr);
            }
            DateTime dy2 = DateTime.Now;
            TimeSpan ts = dy2 - dy;
            return docTable;
        }

        /// <summary>
        /// Same as the four-argument overload, further limited to registrations whose clerk_code
        /// equals the worker_name of the jb_worker_lst row with worker_id workId.
        /// </summary>
        public DataTable QueryDoctorDetail(string docIDString, string dateStr, ref DataTable detailTable, int type,int workId)
        {
            DateTime dy = DateTime.Now;
            createDocTable();

            string sql = "select distinct modify_by,modify_by_name,real_name,ksnameid,ksname ,reg_id,barcode,name,sex_name,reg_age,group_name,null as checktime from V_FENDAVIO_TJ_CHECK_ITEMS_ysgzl where 1=1 " + dateStr + isChecked;
            if (type == 2)
            {
                sql = "select distinct modify_by,modify_by_name,real_name,com_id as ksnameid,com_name as ksname ,reg_id,barcode,name,sex_name,reg_age,group_name,null as checktime from V_FENDAVIO_TJ_CHECK_ITEMS_ysgzl_com where 1=1 " + dateStr + isChecked;
            }
            if (docIDString != "")
            {
                sql = sql + "and modify_by in (" + docIDString + ")";
            }
            //workid
            sql += string.Format(@" and reg_id in (select reg_id from tj_reg_clerk u where u.clerk_code=(select t.worker_name from jb_worker_lst t where t.worker_id={0}))  ", workId);
            DataTable tableALL = query.GetTable(sql);
            tableALL.Columns.Add("SHORTTIME", typeof(string));
            detailTable = tableALL;
            DataView view = tableALL.DefaultView;
            view.Sort = "modify_by";
            DataTable tableSort = view.ToTable(true, new string[] { "modify_by", "modify_by_name", "real_name", "ksnameid", "ksname" });
            for (int i = 0; i < tableSort.Rows.Count; i++)
            {
                string allreg = string.Empty;
                int nums = 0;
                DataRow dr = docTable.NewRow();
                ArrayList pass = new ArrayList();
                int p_doc_ID = Convert.ToInt32(tableSort.Rows[i]["modify_by"]);
                string p_docName = tableSort.Rows[i]["modify_by_name"].ToString();
                int ks_id = Convert.ToInt32(tableSort.Rows[i]["ksnameid"]);
                string ks_name = tableSort.Rows[i]["ksname"].ToString();
                string real_name = tableSort.Rows[i]["real_name"].ToString();
                dr["医生编号"] = p_doc_ID;
                dr["医生用户名"] = p_docName;
                dr["医生姓名"] = real_name;
                dr["体检科室"] = ks_name;
                dr["科室编号"] = ks_id;
                DataRow[] rows = tableALL.Select("modify_by = " + p_doc_ID + "and ksnameid = " + ks_id);
                foreach (DataRow row in rows)
                {
                    string p_reg = row["reg_id"].ToString();
                    allreg += p_reg;
                    allreg += ",";
                    string pp = p_doc_ID + "#" + ks_id + "#" + p_reg;
                    if (!pass.Contains(pp))
                    {
                        nums++;
                    }
                    pass.Add(pp);

                }
                dr["检查人次"] = nums;
                if (allreg != string.Empty)
                {
                    allreg = allreg.Remove(allreg.Length - 1);
                }
                allreg = CommonAccess.StaticTool.SplitIntGreaterThan1000Count(allreg, "t.reg_id");
                DataTable payTable = GetPayPriceByKsByModifyBy(allreg, ks_id, p_doc_ID, type);
                dr["费用"] = payTable.AsEnumerable().Sum(t => t.Field<decimal>("PAY_PRICE")).ToString();
                docTable.Rows.Add(dr);
            }
            DateTime dy2 = DateTime.Now;
            TimeSpan ts = dy2 - dy;
            return docTable;
        }


        /// <summary>
        /// 根据条件获取PAY_PRICE总和
        /// </summary>
        /// <param name="strRegList"></param>
        /// <param name="ksId">可以是项目ID</param>
        /// <param name="modify"></param>
        /// <param name="type">1:科室2:项目</param>
        /// <returns></returns>
        public DataTable GetPayPriceByKsByModifyBy(string strRegList, int ksId, int modify,int type)
        {
            // Returns the checked items (is_checked = 1) of the listed registrations, joined to
            // tj_check_item on reg_id and com_id = place. For type 1 it keeps rows whose ksId from
            // get_ksnameid_bycomid(com_id) equals ksId; for any other type, rows whose com_id
            // equals it. Rows must also have modify_by equal to modify, and select distinct
            // removes repeated joined rows.
            string alogic_sql = @"  select distinct * from 
                            (
                               select get_ksnameid_bycomid(com_id) as ksId, get_ksname_bycomid(com_id) as ksname, t.reg_id, com_id, t.is_checked, t.pay_price, tt.modify_by
                                from v_tj_person_meal t
                                inner join tj_check_item tt on t.reg_id = tt.reg_id and t.com_id = tt.place  where t.reg_id in (" + strRegList + ") and t.is_checked = 1  ) where ksId = " + ksId + "   and modify_by=" + modify;


            if (type != 1)
                alogic_sql=  @"  select distinct * from 
                            (
                               select get_ksnameid_bycomid(com_id) as ksId, get_ksname_bycomid(com_id) as ksname, t.reg_id, com_id, t.is_checked, t.pay_price, tt.modify_by
                                from v_tj_person_meal t
                                inner join tj_check_item tt on t.reg_id = tt.reg_id and t.com_id = tt.place  where t.reg_id in (" + strRegList + ") and t.is_checked = 1  ) where com_id = " + ksId + "   and modify_by=" + modify;
            

            // Logs the final SQL text through LogHelper before running it.
            LogHelper.LogerHelper.InfoLog("重组后的查询" + alogic_sql);
            return query.GetTable(alogic_sql);
        }

        /// <summary>
        /// 获取当月医生工作量统计,日工作小时统计
        /// </summary>
        public DataTable GetWorkdaysGroupByModifyBy(string strDate_Start, string strDate_End, string strModifyByList)
        {
            // Counts, per modify_by, the distinct days on which tj_check_item rows were modified
            // between the two dates, both days inclusive. Rows are first grouped by exact
            // modify_time, and each timestamp is credited to the smallest modify_by that shares
            // it.
            string selectSql = string.Empty;
            if (strModifyByList.Trim() == string.Empty)
            {
                // Example: a doctor with rows on three different days gets workCount 3, however
                // many rows each day has. Dates must be text in yyyy-MM-dd form. strModifyByList
                // is a bare comma list, or blank for all doctors.
                selectSql = @" select modify_by,count(workday) as workCount from 
                        (
                            select distinct min(t.modify_by) as modify_by ,to_char(t.modify_time,'yyyy-MM-dd') as workDay from tj_check_item t where 1=1  and t.modify_time >= to_date('" + strDate_Start + " 00:00:00','yyyy-MM-dd hh24:mi:ss') and t.modify_time <= to_date('" + strDate_End + " 23:59:59','yyyy-MM-dd hh24:mi:ss') group by t.modify_time " +
                   @" ) " +
                   @" group by modify_by ";
            }
            else
            {
                selectSql = @" select modify_by,count(workday) as workCount from 
                        (
                            select distinct min(t.modify_by) as modify_by ,to_char(t.modify_time,'yyyy-MM-dd') as workDay from tj_check_item t where 1=1  and t.modify_time >= to_date('" + strDate_Start + " 00:00:00','yyyy-MM-dd hh24:mi:ss') and t.modify_time <= to_date('" + strDate_End + " 23:59:59','yyyy-MM-dd hh24:mi:ss') and t.modify_by in (" + strModifyByList + ")    group by t.modify_time " +
                   @" ) " +
                   @" group by modify_by ";
            }

            return query.GetTable(selectSql);
        }

        /// <summary>
        /// Fills checktime and SHORTTIME only for rows of one doctor and department, at one query
        /// per matching row. checktime is the earliest modify_time for that registration,
        /// department or item, and doctor; SHORTTIME is its short date.
        /// </summary>
        public void DoubleDoctorDetail(int p_ksID, int p_doc_ID, ref DataTable detailTable, int type)
        {
            for (int i = 0; i < detailTable.Rows.Count; i++)
            {
                int regid = Convert.ToInt32(detailTable.Rows[i]["reg_id"]);
                int ksid = Convert.ToInt32(detailTable.Rows[i]["ksnameid"]);
                int modyby = Convert.ToInt32(detailTable.Rows[i]["modify_by"]);
                if (p_ksID == ksid && p_doc_ID == modyby)
                {
                    string getone = "select min(modify_time) from V_FENDAVIO_TJ_CHECK_ITEMS_ysgzl where reg_id = " + regid + " and ksnameid = " + ksid + " and modify_by = " + modyby;
                    // For type 2 the ksnameid column holds com_id, matching the aliasing in
                    // QueryDoctorDetail, so the lookup switches to the _com view and com_id.
                    if (type == 2)
                    {
                        getone = "select min(modify_time) from V_FENDAVIO_TJ_CHECK_ITEMS_ysgzl_com where reg_id = " + regid + " and com_id = " + ksid + " and modify_by = " + modyby;
                    }

                    string oneTime = query.GetScalar(getone);
                    detailTable.Rows[i]["checktime"] = oneTime;
                    // Convert.ToDateTime must be able to parse the scalar text under the current
                    // culture.
                    detailTable.Rows[i]["SHORTTIME"] = Convert.ToDateTime(oneTime).ToShortDateString();
                }

            }
        }
        /// <summary>
        /// Same filling for every row of detailTable, at one query per row.
        /// </summary>
        public void DoubleDoctorDetail(ref DataTable detailTable, int type)
        {
            for (int i = 0; i < detailTable.Rows.Count; i++)
            {
                int regid = Convert.ToInt32(detailTable.Rows[i]["reg_id"]);
                int ksid = Convert.ToInt32(detailTable.Rows[i]["ksnameid"]);
                int modyby = Convert.ToInt32(detailTable.Rows[i]["modify_by"]);
                string getone = "select min(modify_time) from V_FENDAVIO_TJ_CHECK_ITEMS_ysgzl where reg_id = " + regid + " and ksnameid = " + ksid + " and modify_by = " + modyby;
                if (type == 2)
                {
                    getone = "select min(modify_time) from V_FENDAVIO_TJ_CHECK_ITEMS_ysgzl_com where reg_id = " + regid + " and com_id = " + ksid + " and modify_by = " + modyby;
                }

                string oneTime = query.GetScalar(getone);
                detailTable.Rows[i]["checktime"] = oneTime;
                detailTable.Rows[i]["SHORTTIME"] = Convert.ToDateTime(oneTime).ToShortDateString();

            }
        }
        /// <summary>
        /// Doctor summary keyed by create_by from V_FENDAVIO_TJ_CHECK_ITEMS_zjgzl. detailTable gets
        /// every row with checktime filled. docTable gets one row per create_by and name pair,
        /// counting distinct reg_id values.
        /// </summary>
        public DataTable QueryDoctorDetailZJ(string docIDString, string dateStr, ref DataTable detailTable)
        {
            DateTime dy = DateTime.Now;
            createDocTable();
            string sql = "select distinct create_by,modify_time,modify_by_name,real_name,reg_id,barcode,name,sex_name,reg_age,get_group_all_name_by_id(group_id) as group_name,null as checktime from V_FENDAVIO_TJ_CHECK_ITEMS_zjgzl where 1=1 " + dateStr;
            if (docIDString != "")
            {
                sql = sql + "and create_by in (" + docIDString + ")";
            }
            DataTable tableALL = query.GetTable(sql);
            // checktime is filled before detailTable is handed back, unlike in QueryDoctorDetail,
            // at one query per row.
            for (int i = 0; i < tableALL.Rows.Count; i++)
            {
                int regid = Convert.ToInt32(tableALL.Rows[i]["reg_id"]);
                int ksid = Convert.ToInt32(tableALL.Rows[i]["create_by"]);
                string getone = "select min(modify_time) from V_FENDAVIO_TJ_CHECK_ITEMS_zjgzl where reg_id = " + regid + "  and create_by = " + ksid;
                string oneTime = query.GetScalar(getone);
                tableALL.Rows[i]["checktime"] = oneTime;
            }
            detailTable = tableALL;
            DataView view = tableALL.DefaultView;
            view.Sort = "create_by";
            DataTable tableSort = view.ToTable(true, new string[] { "create_by", "modify_by_name", "real_name" });
            for (int i = 0; i < tableSort.Rows.Count; i++)
            {
                int nums = 0;
                DataRow dr = docTable.NewRow();
                ArrayList pass = new ArrayList();
                int p_doc_ID = Convert.ToInt32(tableSort.Rows[i]["create_by"]);
                string p_docName = tableSort.Rows[i]["modify_by_name"].ToString();
                string real_name = tableSort.Rows[i]["real_name"].ToString();
                dr["医生编号"] = p_doc_ID;
                dr["医生用户名"] = p_docName;
                dr["医生姓名"] = real_name;
                // Rows are selected by create_by alone, and each reg_id counts once through the
                // "doctor#reg" keys.
                DataRow[] rows = tableALL.Select("create_by = " + p_doc_ID);
                foreach (DataRow row in rows)
                {
                    string p_reg = row["reg_id"].ToString();
                    string pp = p_doc_ID + "#" + p_reg;
                    if (!pass.Contains(pp))
                    {
                        nums++;
                    }
                    pass.Add(pp);
                }
                dr["检查人次"] = nums;
                docTable.Rows.Add(dr);
            }
            DateTime dy2 = DateTime.Now;
            TimeSpan ts = dy2 - dy;
            return docTable;
        }
        #endregion
        #region 体检科室基于收费项目统计带出明细
        /// <summary>
        /// Item-level detail rows from v_fendavio_tj_check_items_ksgzlmx, with disPrice = PAY_PRICE
        /// × BOOK_MEAL_DISCOUNT and one checktime query per row.
        /// </summary>
        public DataTable QueryKsDetail(string ksIDString, string dateStr,int comID, int ksnameid)
        {
            string sql = "select distinct ksnameid,ksname ,worker_name,real_name,com_id,com_name ,reg_id,barcode,name,sex_name,reg_age,group_name,null as checktime,PAY_PRICE,BOOK_MEAL_DISCOUNT,PAY_PRICE * BOOK_MEAL_DISCOUNT disPrice from v_fendavio_tj_check_items_ksgzlmx where 1=1 " + dateStr;
            // A non-zero comID narrows the rows to that item within ksnameid and ignores
            // ksIDString. With comID 0, the optional department list applies instead.
            if (comID != 0)
            {
                sql = sql + "and com_id = " + comID + "and ksnameid = " + ksnameid;
            }
            else
            {
            if (ksIDString != "")
            {
                sql = sql + "and ksnameid in (" + ksIDString + ")";
            }
            }
            
            DataTable tableALL = query.GetTable(sql);
            for (int i = 0; i < tableALL.Rows.Count; i++)
            {
                int regid = Convert.ToInt32(tableALL.Rows[i]["reg_id"]);
                int ksid = Convert.ToInt32(tableALL.Rows[i]["ksnameid"]);
                int comid = Convert.ToInt32(tableALL.Rows[i]["com_id"]);
                // checktime here is the earliest modify_time as a 'yyyy-MM-dd' string from
                // to_char, not a full timestamp.
                string getone = "select to_char(min(modify_time),'yyyy-MM-dd') from v_fendavio_tj_check_items_ksgzlmx where reg_id = " + regid + " and ksnameid = " + ksid + " and com_id = " + comid;
                string oneTime = query.GetScalar(getone);
                tableALL.Rows[i]["checktime"] = oneTime;
            }
            return tableALL;
        }
        #endregion
        #region 医生基于收费项目的业绩统计分析_异步执行

        #endregion
        #region 医生作量的明细
        /// <summary>
        /// 按医生及项目统计
        /// </summary>
        /// <param name="docID"></param>
        /// <param name="dateStr"></param>
        /// <returns></returns>
        public DataTable QueryDocCom(string docID, string dateStr)
        {
            // Grouped in the database per doctor and charge item: 检查人次 is the distinct reg_id
            // count and money is com_pay_price × that count.
            string sql = "select modify_by,real_name as 医生姓名,com_id, com_name as 体检收费项目,com_pay_price 项目收费价格,count(distinct(reg_id)) as 检查人次,com_pay_price*count(distinct(reg_id)) as money from v_fendavio_tj_check_items_ksgzl where 1=1 " + dateStr;
            if (docID != "")
            {
                sql = sql + "and modify_by in (" + docID + ")";
            }
            sql += " group by modify_by,real_name,com_id,com_name,com_pay_price";
            DataTable dataTable = query.GetTable(sql);
            return dataTable;
        }

        /// <summary>
        /// 按医生及项目统计数据对应明细
        /// </summary>
        /// <param name="docIDs"></param>
        /// <param name="dateStr"></param>
        /// <param name="comID"></param>
        /// <param name="docID"></param>
        /// <returns></returns>
        public DataTable QueryDocComDetail(string docIDs, string dateStr, int comID, int docID)
        {
            // Detail rows behind QueryDocCom. A non-zero comID selects one doctor and item;
            // otherwise the optional doctor list applies. checktime is the earliest modify_time
            // per row.
            string sql = "select distinct modify_by,real_name,com_id,com_name ,reg_id,barcode,name,sex_name,reg_age,group_name,null as checktime from v_fendavio_tj_check_items_ksgzlmx where 1=1 " + dateStr;
            if (comID != 0)
            {
                sql = sql + "and com_id = " + comID + "and modify_by = " + docID;
            }
            else
            {
                if (docIDs != "")
                {
                    sql = sql + "and modify_by in (" + docIDs + ")";
                }
            }
            DataTable tableALL = query.GetTable(sql);
            for (int i = 0; i < tableALL.Rows.Count; i++)
            {
                int regid = Convert.ToInt32(tableALL.Rows[i]["reg_id"]);
                int ksid = Convert.ToInt32(tableALL.Rows[i]["modify_by"]);
                int comid = Convert.ToInt32(tableALL.Rows[i]["com_id"]);
                string getone = "select min(modify_time) from v_fendavio_tj_check_items_ksgzlmx where reg_id = " + regid + " and modify_by = " + ksid + " and com_id = " + comid;
                string oneTime = query.GetScalar(getone);
                tableALL.Rows[i]["checktime"] = oneTime;
            }
            return tableALL;
        }
        #endregion

        //等待收费区附加-未检项目
        public string GetNoCheckedComList(int RegId, string sftype)
        {
            // Builds "name discount" pairs of one registration's unchecked items, joined by "、".
            // 减项 and 退费 return "".
            string rtnString = string.Empty;
            if (sftype == "减项")
            {
            }
            else if (sftype == "退费")
            {
            }
            else
            {
                //执行当前sql
                string sqlString = string.Empty;

                //当sftype='缴费',到已签到的
                if (sftype == "缴费")
                {
                    // 缴费 lists unchecked items with no memo, while 加项 lists those with a memo;
                    // both keep type_place, then com_place order.
                    sqlString = string.Format(@"select com_name,person_meal_discount,memo from v_tj_person_meal where reg_id={0} and is_checked=0 and memo is null  order by type_place,com_place ", RegId);
                }
                if (sftype == "加项")
                {
                    sqlString = string.Format(@"select com_name,person_meal_discount,memo from v_tj_person_meal where reg_id={0} and is_checked=0 and memo is not null  order by type_place,com_place ", RegId);
                }
                DataTable dt  = query.GetTable(sqlString); 
                for (int a=0;a<dt.Rows.Count;a++)
                {
                    // Example: items A at 0.9 and B at 1 give "A 0.9、B 1" once the final "、" is
                    // removed.
                    rtnString += string.Format("{0} {1}", dt.Rows[a]["com_name"].ToString(), dt.Rows[a]["person_meal_discount"].ToString());
                    rtnString += "、";
                }
                //去除末尾“、”
                if (rtnString != string.Empty)
                    rtnString = rtnString.Remove(rtnString.Length - 1);

            }
            return rtnString;

        }

    }
}
