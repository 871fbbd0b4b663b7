/*
 * Builds report DataTables of payments and check-up activity for a date range by running many
 * small SQL queries through QueryBF and copying their results into rows. SkDay and SkTt step
 * through the range one calendar day at a time and issue count and sum queries for each day.
 * GroupReg, WaiJian and HealthManager first fetch a list of IDs and then query details for each
 * ID. Filters are appended as text to base queries ending in "where 1=1"; date strings for the
 * latter reports go through Quote and the ID list through SafeIdList. Common.Tools flattens
 * multi-row lookups into one string per cell.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;

namespace CheckUpBF
{
    public class PayQueryFor306BF
    {
        /// <summary>
        /// Runs every query in the class; GetInt, GetDouble2, GetScalar and GetTable each take a
        /// complete SQL string.
        /// </summary>
        QueryBF query;
        Common.Tools tool;
        /// <summary>
        /// Base sum queries over two pay-detail views; the trailing "where 1=1" lets callers append
        /// any number of " and ..." filters, such as a time window, a clerk condition, jiaoFei or
        /// tuiFei.
        /// </summary>
        string grView = "select sum(pay_money) from v_sf_check_pay_detail where 1=1";
        string ttView = "select sum(pay_money) from v_sf_gr_pay_detail where 1=1";
        /// <summary>
        /// jiaoFei and tuiFei split rows by pay_type_id into two fixed sets, and each begins with "
        /// and" so it can follow any where clause.
        /// </summary>
        string jiaoFei=" and pay_type_id in (1,3)";
        string tuiFei=" and pay_type_id  in (2,4)";
        public PayQueryFor306BF()
        {
            query=new QueryBF();
            tool=new Common.Tools();

        }
        /// <summary>
        /// Doubles each single quote, so O'Neil becomes O''Neil and the quote is read as part of
        /// the SQL literal; null returns null, which string concatenation later treats as empty.
        /// </summary>
        private static string Quote(string value)
        {
            return value == null ? null : value.Replace("'", "''");
        }
        /// <summary>
        /// Keeps only digits, commas and spaces, so "12, 7;x" becomes "12, 7"; the result is placed
        /// inside an "in ( )" list, and null returns null.
        /// </summary>
        private static string SafeIdList(string value)
        {
            if (value == null)
            {
                return null;
            }
            return new string(value.Where(c => char.IsDigit(c) || c == ',' || c == ' ').ToArray());
        }
        /// <summary>
        /// N1、收费统计
        /// </summary>
        private DataTable CreateDayTable()
        {
            // Every column is typed String, so the numbers the report assigns are stored as text.
            DataTable dt = new DataTable();
            dt.Columns.Add("收费日期", typeof(String));
            dt.Columns.Add("无人带人数", typeof(String));
            dt.Columns.Add("无人带收款金额", typeof(String));
            dt.Columns.Add("有人带人数", typeof(String));
            dt.Columns.Add("有人带收款金额", typeof(String));
            dt.Columns.Add("合计人数", typeof(String));
            dt.Columns.Add("合计收款金额", typeof(String));
            return dt;
        }
        /// <summary>
        /// Produces one row per calendar day from startStr to endStr inclusive, splitting head
        /// counts and amounts by whether clerk_code is null (kh) or not null (sfy).
        /// </summary>
        public DataTable SkDay(string startStr, string endStr)
        {
            string kh = " and clerk_code is  null";
            string sfy = " and clerk_code is not null";
            DataTable dt = CreateDayTable();
            DateTime oriDateTime =DateTime.Parse(startStr);
            TimeSpan ts = Convert.ToDateTime(endStr)-Convert.ToDateTime(startStr);
            // ts.Days + 1 counts both ends, so a start and end three days apart give four rows; an
            // end a day or more before the start gives no iterations and an empty table.
            int intervalNum=ts.Days+1;
            // Steps back one day so that the AddDays(1) at the top of the loop lands on the start
            // date in the first pass.
            oriDateTime=oriDateTime.AddDays(-1);
            for (int i = 0; i < intervalNum; i++)
            {
                oriDateTime= oriDateTime.AddDays(1);
                // The window runs from the DateTime's ToString text to its short date plus
                // 23:59:59, and to_date reads both with the yyyy-MM-dd hh24:mi:ss mask.
                string starttime=oriDateTime.ToString();
                string endstr = oriDateTime.ToShortDateString() + " 23:59:59";
                string timeStr = " and (pay_time >= to_date('" + starttime + "','yyyy-MM-dd hh24:mi:ss')  and pay_time <=  to_date('" + endstr + "','yyyy-MM-dd hh24:mi:ss'))";
                // Counting distinct reg_id means a person with several payment lines that day is
                // counted once.
                string wrCountStr = "select count(distinct reg_id)as num  from V_SF_CHECK_PAY_DETAIL where 1=1" + timeStr;
                int wrclientnum = query.GetInt(wrCountStr + kh);
                int yrclientnum = query.GetInt(wrCountStr + sfy);
                double wrsum = query.GetDouble2(grView + timeStr + kh + jiaoFei);
                double wrrsum = query.GetDouble2(grView + timeStr + kh + tuiFei);
                double yrsum = query.GetDouble2(grView + timeStr + sfy + jiaoFei);
                double yrrsum = query.GetDouble2(grView + timeStr + sfy + tuiFei);


                DataRow dr = dt.NewRow();
                dr["收费日期"] = oriDateTime.ToShortDateString();
                dr["无人带人数"] = wrclientnum;
                // Each amount column adds that group's jiaoFei sum and tuiFei sum; the two total
                // columns add the kh and sfy figures.
                dr["无人带收款金额"] = wrsum + wrrsum;
                dr["有人带人数"] = yrclientnum;
                dr["有人带收款金额"] = yrsum + yrrsum;
                dr["合计人数"] = wrclientnum + yrclientnum;
                dr["合计收款金额"] = (wrsum + wrrsum) + (yrsum + yrrsum);
                dt.Rows.Add(dr);

            }
            return dt;

        }
        /// <summary>
        ///N2收费统计(散体)
        /// </summary>
        private DataTable CreateSkTtTable()
        {
            DataTable dt = new DataTable();
            dt.Columns.Add("收费日期", typeof(String));
            dt.Columns.Add("散客人数", typeof(String));
            dt.Columns.Add("散客收款金额", typeof(String));
            dt.Columns.Add("团体人数", typeof(String));
            dt.Columns.Add("团体收款金额", typeof(String));
            dt.Columns.Add("合计人数", typeof(String));
            dt.Columns.Add("合计收款金额", typeof(String));
            return dt;
        }
        /// <summary>
        /// Uses the same day-by-day loop as SkDay but splits by source: the individual count and
        /// amount come from the check pay views, and the group count and amount from the group pay
        /// view and tt_gr_batchl_reg.
        /// </summary>
        public DataTable SkTt(string startStr, string endStr)
        {
            DataTable dt = CreateSkTtTable();
            DateTime oriDateTime = Convert.ToDateTime(startStr);
            TimeSpan ts = Convert.ToDateTime(endStr) - Convert.ToDateTime(startStr);
            int intervalNum = ts.Days + 1;
            oriDateTime = oriDateTime.AddDays(-1);
            for (int i = 0; i < intervalNum; i++)
            {
                oriDateTime = oriDateTime.AddDays(1);
                string starttime=oriDateTime.ToString();
                string endstr = oriDateTime.ToShortDateString() + " 23:59:59";
                string timeStr = " and (pay_time >= to_date('" + starttime + "','yyyy-MM-dd hh24:mi:ss')  and pay_time <=  to_date('" + endstr + "','yyyy-MM-dd hh24:mi:ss'))";
                int sknum = query.GetInt("select count(distinct reg_id)as sknum from V_SF_CHECK_PAY_DETAIL where 1=1" + timeStr);
                // Counts every registration in any batch that has a payment line in the day's
                // window, whether or not that person paid that day.
                string ttpcnumsql = "select count(reg_id)  from tt_gr_batchl_reg  where gr_batch_id in (select distinct (gr_batch_id) from v_sf_gr_pay_detail where 1=1 " + timeStr + ")";
                int ttpcnum = query.GetInt(ttpcnumsql);
                double skjftot = query.GetDouble2(grView + timeStr + jiaoFei);
                double sktttot = query.GetDouble2(grView + timeStr + tuiFei);
                // The individual amount adds its jiaoFei and tuiFei sums, while the group amount
                // below subtracts the tuiFei sum from the jiaoFei sum.
                double skjestot = skjftot + sktttot;
                double ttjftot = query.GetDouble2(ttView + timeStr + jiaoFei);
                double ttttret = query.GetDouble2(ttView + timeStr + tuiFei);
                double ttjestot = ttjftot - ttttret;

                DataRow dr = dt.NewRow();
                dr["收费日期"] = oriDateTime.ToShortDateString();
                dr["散客人数"] = sknum;
                dr["散客收款金额"] = skjestot;
                dr["团体人数"] = ttpcnum;
                dr["团体收款金额"] = ttjestot;
                dr["合计人数"] = sknum + ttpcnum;
                dr["合计收款金额"] = skjestot + ttjestot;
                dt.Rows.Add(dr);



            }
            return dt;
        }
        /// <summary>
        /// N3团体体检人员交款情况
        /// </summary>
        private DataTable CreateGroupRegTable()
        {
            DataTable dt = new DataTable();
            dt.Columns.Add("批次登记日期", typeof(String));
            dt.Columns.Add("交款日期", typeof(String));
            dt.Columns.Add("体检日期", typeof(String));
            dt.Columns.Add("经办人", typeof(String));
            dt.Columns.Add("单位名称", typeof(String));
            dt.Columns.Add("批次名称", typeof(String));
            dt.Columns.Add("单位地址", typeof(String));
            dt.Columns.Add("联系人", typeof(String));
            dt.Columns.Add("联系人性别", typeof(String));
            dt.Columns.Add("联系人电话", typeof(String));
            dt.Columns.Add("人数", typeof(String));
            dt.Columns.Add("实收金额", typeof(String));
            dt.Columns.Add("交款方式", typeof(String));
            return dt;
        }
        /// <summary>
        /// Lists each group batch created in the range, ordered by create_time, and then runs ten
        /// lookups per batch (nine when no manager row exists): handler, contact details, head
        /// count, net paid, pay modes, pay times and check dates.
        /// </summary>
        public DataTable GroupReg(string startStr, string endStr)
        {
            DataTable dt = CreateGroupRegTable();
            // Quote escapes the input, and the 00:00:00 and 23:59:59 bounds make both end dates
            // inclusive.
            string starttime=Quote(startStr) + " 00:00:00";
            string endstr = Quote(endStr) + " 23:59:59";
            string timeStr = " and (create_time >= to_date('" + starttime + "','yyyy-MM-dd hh24:mi:ss')  and create_time <=  to_date('" + endstr + "','yyyy-MM-dd hh24:mi:ss'))";
            string sqlstr = "select create_time, gr_batch_id,grbatch,group_id, group_name from v_tt_gr_batch where 1=1 " + timeStr +" order by create_time";
            DataTable resultdt = query.GetTable(sqlstr);
            for (int i = 0; i < resultdt.Rows.Count; i++)
            {
                string createtime = resultdt.Rows[i]["create_time"].ToString();
                string groupname = resultdt.Rows[i]["group_name"].ToString();
                string grbatch = resultdt.Rows[i]["grbatch"].ToString();
                int grbatchid = Convert.ToInt32(resultdt.Rows[i]["gr_batch_id"]);
               
                // Reuses the create_time window, so only handler names on batch rows inside the
                // range are collected; several distinct names are joined into one string by
                // GetTabelToString.
                string modifysql = "select distinct (modify_by_name) from v_tt_gr_batch where gr_batch_id = " + grbatchid + timeStr ;
                DataTable modifytable = query.GetTable(modifysql);
                string modifyby = tool.GetTabelToString(modifytable);
                int groupid = Convert.ToInt32(resultdt.Rows[i]["group_id"]);
                // Selecting from dual yields one row, so Rows[0] is read without a count check;
                // each contact subquery must return at most one row, or Oracle rejects the query.
                string groupsql = "select (select content from tt_gr_contact where contact_type_id = 2 and group_id = " + groupid + ") as phone,(select content from tt_gr_contact where contact_type_id = 6 and group_id = " + groupid + ") as address,(select count(reg_id) from tt_gr_batchl_reg where GR_BATCH_ID = " + grbatchid + ") as batch_reg_num  from dual";
                DataTable groupdt = query.GetTable(groupsql);
                string grbatchaddress = groupdt.Rows[0]["address"].ToString();
                string batchregnum = groupdt.Rows[0]["batch_reg_num"].ToString();
                double hasplayin = query.GetDouble2("select sum(has_pay) from sf_gr_pay  where gr_batch_id =" + grbatchid+jiaoFei);
                double hasplayout = query.GetDouble2("select sum(has_pay) from sf_gr_pay  where gr_batch_id =" + grbatchid + tuiFei);
                // Net paid is the batch's has_pay under jiaoFei minus its has_pay under tuiFei,
                // taken over all of the batch's payments regardless of the date range.
                double hasplay = hasplayin - hasplayout;
                string paymodesql = "select distinct pay_mode_name from v_sf_gr_pay_detail where gr_pay_id in(select gr_pay_id from sf_gr_pay where gr_batch_id = " + grbatchid + " )";
                DataTable paymodetable = query.GetTable(paymodesql);
                string paymodestr = tool.GetTabelToString(paymodetable);
                string paytimestr = "select distinct modify_time from v_sf_gr_pay_detail where gr_batch_id = " + grbatchid;
                DataTable paytimetable = query.GetTable(paytimestr);
                string paytime = tool.GetTabelToString(paytimetable);
                string mintimestr = "select min(reg_check_time) from V_FENDAVIO_BATCH_REG where gr_batch_id = " + grbatchid;
                string maxtimestr = "select max(reg_check_time) from V_FENDAVIO_BATCH_REG where gr_batch_id = " + grbatchid;
                string checktime = "";
                string min = query.GetScalar(mintimestr);
                string max = query.GetScalar(maxtimestr);
                // When both dates are present, the cell shows one date if they are equal and
                // "min至max" otherwise; when one is missing, concatenation shows the other, and
                // when both are missing the cell is empty.
                if (min != "" && max != "")
                {
                    if (min == max)
                    {
                        checktime = min;
                    }
                    else
                    {
                        checktime = min + "至" + max;
                    }
                }
                else
                {
                    checktime = min + max;
                }
                // max(modify_time) is taken per group, so each group gets its newest contact
                // record.
                string duijiesql = "select cid,name,sex_name from v_tt_gr_manager where group_id = " + groupid + " and modify_time = (select max(modify_time) from v_tt_gr_manager where group_id = " + groupid + ")";
                DataTable duijietable = query.GetTable(duijiesql);
                string duijiename = "";
                string duijiesex = "";
                string dudiephone = "";
                // The manager name, sex and phone stay empty when the group has no manager rows;
                // if several rows share the latest modify_time, the first one returned is used.
                if (duijietable.Rows.Count > 0)
                {
                    int duijiecid = Convert.ToInt32(duijietable.Rows[0]["cid"]);
                    duijiename = duijietable.Rows[0]["name"].ToString();
                    duijiesex = duijietable.Rows[0]["sex_name"].ToString();
                    // Takes contact types 1 and 2 for the manager's cid and joins all matches into
                    // one string.
                    string duijiephonesql = "select content from kh_client_contact where (contact_type_id = 2 or contact_type_id = 1) and cid = " + duijiecid;
                    DataTable duijiephonetable = query.GetTable(duijiephonesql);
                    dudiephone = tool.GetTabelToString(duijiephonetable);
                }
                DataRow dr = dt.NewRow();
                dr["批次登记日期"] = createtime;
                dr["交款日期"] = paytime;
                dr["体检日期"] = checktime;
                dr["经办人"] = modifyby;
                dr["单位名称"] = groupname;
                dr["批次名称"] = grbatch;
                dr["单位地址"] = grbatchaddress;
                dr["联系人"] = duijiename;
                dr["联系人性别"] = duijiesex;
                dr["联系人电话"] = dudiephone;
                dr["人数"] = batchregnum;
                dr["实收金额"] = hasplay;
                dr["交款方式"] = paymodestr;
                dt.Rows.Add(dr);
            }
            return dt;
        }
        /// <summary>
        /// N6放射外检统计
        /// </summary>
        public DataTable WaiJian(string startStr, string endStr, string comIDString)
        {
            string starttime=Quote(startStr) + " 00:00:00";
            string endstr = Quote(endStr) + " 23:59:59";
            string timeStr = " and (modify_time >= to_date('" + starttime + "','yyyy-MM-dd hh24:mi:ss')  and modify_time <=  to_date('" + endstr + "','yyyy-MM-dd hh24:mi:ss'))";
            string sqlstr = "select reg_id, com_id,modify_time as 体检结果回传日期 ,kh_type as 客户类型,group_name_all as 单位名称,name as 姓名,com_name as 外检项目,pay_price as 项目收费金额 from v_fendavio_waijian where com_id in ( " + SafeIdList(comIDString) + " ) and is_checked = 1 " + timeStr;
            DataTable tab = query.GetTable(sqlstr);
            tab.Columns.Add("外检科别", typeof(String));
            tab.Columns.Add("是否交款", typeof(String));
            for (int i = 0; i < tab.Rows.Count; i++)
            {
                int thiscomid = Convert.ToInt32(tab.Rows[i]["com_id"]);
                string tcsql = "select distinct ksname from v_tc_com_detail where com_id = " + thiscomid;
                DataTable tctable = query.GetTable(tcsql);
                string ks = tool.GetTabelToString(tctable);

                int thisregid = Convert.ToInt32(tab.Rows[i]["reg_id"]);
                // decode maps is_pay 1 and 0 to the two literals and any other value to null;
                // place is matched against the row's com_id.
                string thissql = "select decode(is_pay,1,'是',0,'否') from tj_check_item where reg_id = " + thisregid + " and place = " + thiscomid;
                string thisstate = query.GetScalar(thissql);

                tab.Rows[i]["外检科别"] = ks;
                tab.Rows[i]["是否交款"] = thisstate;
            }
            // reg_id and com_id are needed only for the per-row lookups above, so they are dropped
            // before the table is returned.
            tab.Columns.Remove(tab.Columns["reg_id"]);
            tab.Columns.Remove(tab.Columns["com_id"]);
            // This runs after the removals, when the columns are modify_time, kh_type,
            // group_name_all, name, com_name and pay_price followed by the two added ones, so
            // ordinal 4 puts the department column between name and com_name.
            tab.Columns["外检科别"].SetOrdinal(4);
            return tab;
        }
        /// <summary>
        /// N8收取健康管理费统计
        /// </summary>
        private DataTable CreateHealthManagerTable()
        {
            DataTable dt = new DataTable();
            dt.Columns.Add("体检日期", typeof(String));
            dt.Columns.Add("姓名", typeof(String));
            dt.Columns.Add("人数", typeof(String));
            dt.Columns.Add("总金额", typeof(String));
            dt.Columns.Add("所属套餐", typeof(String));
            dt.Columns.Add("健康管理服务费", typeof(String));
            return dt;
        }
        /// <summary>
        /// Produces one row per distinct reg_id that has a com_type_id 141 item with reg_check_time
        /// in the range.
        /// </summary>
        public DataTable HealthManager(string startStr, string endStr)
        {
            DataTable dt = CreateHealthManagerTable();
            string starttime=Quote(startStr) + " 00:00:00";
            string endstr = Quote(endStr) + " 23:59:59";
            string timeStr = " and (reg_check_time >= to_date('" + starttime + "','yyyy-MM-dd hh24:mi:ss')  and reg_check_time <=  to_date('" + endstr + "','yyyy-MM-dd hh24:mi:ss'))";
            string sqlstr = "select distinct (reg_id) from v_tj_person_meal where com_type_id= 141  "+timeStr;
            DataTable resultdt = query.GetTable(sqlstr);
            for (int i = 0; i < resultdt.Rows.Count; i++)
            {
                int thisregid = Convert.ToInt32(resultdt.Rows[i]["reg_id"]);
                string sql = "select reg_check_time,meal_name,(select name from v_fendavio_reg_client where reg_id =" + thisregid + " )as name,(select group_id from v_fendavio_reg_client where reg_id =" + thisregid + " ) as group_id from v_tj_person_meal where reg_id = " + thisregid;
                // The reg_id came from this same view, so at least one row exists for Rows[0];
                // when there are several meal rows, only the first row's date and meal name are
                // used.
                DataTable tab = query.GetTable(sql);
                string regchecktime = Convert.ToDateTime(tab.Rows[0]["reg_check_time"]).ToShortDateString();
                string regname = tab.Rows[0]["name"].ToString();
                string mealname = tab.Rows[0]["meal_name"].ToString();
                int groupid = Convert.ToInt32(tab.Rows[0]["group_id"]);
                string total = "";
                // The total is computed only when group_id is 6103, as the has_pay in sf_check_pay
                // under jiaoFei minus that under tuiFei; for any other group it stays empty.
                if (groupid == 6103)
                {
                    string skpaysql = "select sum(has_pay) as has_pay from sf_check_pay where reg_id = " + thisregid;
                    double skplayin = query.GetDouble2(skpaysql + jiaoFei);
                    double skplayout = query.GetDouble2(skpaysql + tuiFei);
                    total = (skplayin - skplayout).ToString();
                }
                else
                {
                    total = "";
                }
                // Filtering and grouping on the same com_type_id gives at most one row, which
                // holds the sum of that registration's matching prices.
                string manageryuesql = "select sum(pay_price) from v_Tj_Person_Meal where reg_id = " + thisregid + " and com_type_id = 141 group by com_type_id";
                double manageryue = query.GetDouble2(manageryuesql);
                DataRow dr = dt.NewRow();
                dr["体检日期"] = regchecktime;
                dr["姓名"] = regname;
                dr["总金额"] = total;
                dr["所属套餐"] = mealname;
                dr["健康管理服务费"] = manageryue;
                dt.Rows.Add(dr);
            }
            return dt;
        }
        /// <summary>
        /// Returns every row of v_tc_com, with the three columns renamed through SQL aliases and no
        /// filter applied.
        /// </summary>
        public DataTable GetComViewAll()
        {
            string sqlstr = "select  com_id 组合编码 , com_name 组合名称 ,  com_type_name 组合类型  from v_tc_com";
            return query.GetTable(sqlstr);
        }
    }
}
