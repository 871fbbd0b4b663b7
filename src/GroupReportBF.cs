/*
 * Builds the figures and the two-table data set behind a group health-check report. The
 * six-argument constructor turns a registration date range and either batch IDs or a group with
 * its child groups into one shared SQL filter, dataAndGroupIDStr. It then counts the checked
 * registrations once into canJianZhongRenShu. Every report query appends that filter, and most
 * rate columns divide by the stored count. GetReortDataSet combines an organization table with a
 * "Values" detail table whose rows carry section names, sequence numbers, display flags and value
 * columns. The parameterless constructor leaves query unset, and GetTT_BatchByGroup_id is the one
 * method that creates its own.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Globalization;
using Common;
using System.Data;
using CheckUpBE;
using PageEditor;
namespace CheckUpBF
{
    public class GroupReportBF
    {
        /// <summary>
        /// Used only for cutTail while ReportTable2 composes the per-sex illness sentences.
        /// </summary>
        private Tools tools;
        private QueryBF query;
        /// <summary>
        /// Starts as null, which concatenates as empty. Each clause added to it begins with " and
        /// ", so it can only follow an existing where condition.
        /// </summary>
        private string dataAndGroupIDStr;//日期和单位ID组合成的where条件
        /// <summary>
        /// Counts distinct registrations with reg_is_checked &lt;&gt; 0 under the shared filter.
        /// Other methods append sex or age conditions to this text.
        /// </summary>
        private string strCanJianZhongRenShu;
        /// <summary>
        /// Set by the constructor and recomputed by GetTiJianDuiXiang. It is the denominator of
        /// every 患病率 column built in this class except the one in GetNewAllIll.
        /// </summary>
        private int canJianZhongRenShu; //所有已检完人的个数,包括男和女
        /// <summary>
        /// 建立组织报告时，BLL对象
        /// </summary>
        public GroupReportBF()
        {
        }

        /// <summary>
        /// </summary>
        /// <param name="startRegDate">开始登记日期</param>
        /// <param name="endRegDate">结束登记日期</param>
        /// <param name="groupID">单位ID</param>
        public GroupReportBF(string startRegDate, string endRegDate, int groupID,string batchIDstring)
        {
            // Both helpers are created here, so every method that queries needs an instance built
            // with this constructor, except GetTT_BatchByGroup_id.
            query = new QueryBF();
            tools = new Tools();
            // The date clause is added only when the start date is non-empty, and the end date is
            // then used as given. The times appended to the bounds make the range cover both end
            // days in full, from 00:00:00 to 23:59:59, inclusive.
            if (startRegDate != "")//日期条件
            {
                string startDate = EscapeSqlLiteral(startRegDate) + " 00:00:00";
                string endDate = EscapeSqlLiteral(endRegDate) + " 23:59:59";
                string tmp = " and (reg_date >= to_date('" + startDate + "','yyyy-MM-dd hh24:mi:ss')  and reg_date <=  to_date('" + endDate + "','yyyy-MM-dd hh24:mi:ss'))";
                dataAndGroupIDStr += tmp;
            }
            // Batch IDs take precedence, so when batchIDstring is non-empty, groupID is ignored
            // entirely.
            if (batchIDstring != "")
            {
                // ToIdList rewrites the caller's list as plain integers before it is embedded. For
                // example, " '12', 7" becomes "12,7".
                dataAndGroupIDStr = dataAndGroupIDStr + " and reg_id in (select distinct reg_id from tt_gr_batchl_reg where GR_BATCH_ID in (" + ToIdList(batchIDstring) +"))";
            }
            else
            {
                // Zero means no group condition, so with no date and no batch the filter stays
                // empty and covers all registrations.
                if (groupID != 0)//单位条件
                {
                    GroupPayQueryBF groupPayQuery = new GroupPayQueryBF();
                    string items = groupPayQuery.getItSlefAndChilder(groupID);
                    // The result is placed directly after "in", so the SQL parses only if
                    // getItSlefAndChilder returns a parenthesized list or subquery.
                    dataAndGroupIDStr = dataAndGroupIDStr + " and group_id in " + items;
                }
            }
            strCanJianZhongRenShu = "select count(distinct(reg_id)) from v_fendavio_reg_client where reg_is_checked <> 0" + dataAndGroupIDStr;
            // Runs once per instance, so later methods see the count as it stood at construction
            // unless GetTiJianDuiXiang refreshes it.
            canJianZhongRenShu = query.GetInt(strCanJianZhongRenShu);
        }

        /// <summary>
        /// 转义SQL字符串中的单引号
        /// </summary>
        private static string EscapeSqlLiteral(string value)
        {
            // Doubling each single quote keeps a quote inside the value from ending the SQL string
            // literal. Null passes through unchanged.
            return value == null ? null : value.Replace("'", "''");
        }

        /// <summary>
        /// 将逗号分隔的ID列表规范为数字列表
        /// </summary>
        private static string ToIdList(string ids)
        {
            // Each part is trimmed, one pair of surrounding single quotes is removed, and the rest
            // must parse as a long. For example, " '005' " becomes "5". An empty part, as in
            // "1,,2", throws FormatException, and a value out of long range throws
            // OverflowException.
            string[] parts = ids.Split(',');
            for (int i = 0; i < parts.Length; i++)
            {
                string p = parts[i].Trim();
                if (p.Length >= 2 && p[0] == '\'' && p[p.Length - 1] == '\'')
                {
                    p = p.Substring(1, p.Length - 2).Trim();
                }
                parts[i] = long.Parse(p, NumberStyles.Integer, CultureInfo.InvariantCulture).ToString(CultureInfo.InvariantCulture);
            }
            return string.Join(",", parts);
        }


        /// <summary>
        /// 得到总检率
        /// </summary>
        /// <returns></returns>
        public string GetCanJianQingKuang()
        {
            string all = "";//应检总人数
            // Total registrations under the filter, whether checked or not. The men and women
            // totals reuse this text with a sex condition appended, where sex_id 1 is labelled 男性
            // and 2 is labelled 女性.
            string totalStr = "select count(distinct(reg_id)) from v_fendavio_reg_client where 1=1 " + dataAndGroupIDStr;
            int total = query.GetInt(totalStr);
            string tempSql1 = totalStr + "and sex_id = 1";
            int totalMen = query.GetInt(tempSql1);
            string tempSql2 = totalStr + "and sex_id = 2";
            int totalWomen = query.GetInt(tempSql2);

            // Checked counts per sex come from the shared checked-count query. The overall checked
            // figure comes from the stored field rather than a new query.
            string YijiancanjianSql1 = strCanJianZhongRenShu + "and sex_id = 1";
            int Yijiancanjian1 = query.GetInt(YijiancanjianSql1);
            string YijiancanjianSql2 = strCanJianZhongRenShu + "and sex_id = 2";
            int Yijiancanjian2 = query.GetInt(YijiancanjianSql2);

            all += "应检总人数" + total + "," ;
            all += "其中男性" + totalMen + "人," ;
            all += "女性" + totalWomen + "人；" ;

            all += "实际参检总人数" + canJianZhongRenShu + ",";
            all += "其中男性" + Yijiancanjian1+ "人,";
            all += "女性" + Yijiancanjian2 + "人；";
            // Each rate is guarded against a zero denominator and then prints a literal "0%". For
            // example, 1 checked of 3 gives 0.333..., and GetBFB turns that into 33.33, so the
            // text reads "总体检率:33.33%,".
            if (total != 0)
            {
                decimal totalTCL = Convert.ToDecimal(canJianZhongRenShu) / Convert.ToDecimal(total);
                all += "总体检率:" + GetBFB(totalTCL) + "%," ;
            }
            else
            {
                all += "总体检率: 0%," ;
            }
            if (totalMen != 0)
            {
                decimal menTCL = Convert.ToDecimal(Yijiancanjian1) / Convert.ToDecimal(totalMen);
                all += "男性体检率:" + GetBFB(menTCL) + "%," ;
            }
            else
            {
                all += "男性体检率: 0%," ;
            }
            if (totalWomen != 0)
            {
                decimal womenTCL = Convert.ToDecimal(Yijiancanjian2) / Convert.ToDecimal(totalWomen);
                all += "女性体检率:" + GetBFB(womenTCL) + "%。" ;
            }
            else
            {
                all += "女性体检率: 0%。";
            }
            return all;
        }

        /// <summary>
        /// 体检率，针对检项统计
        /// </summary>
        /// <returns></returns>
        public string GetCanJianQingKuangByCheckResult()
        {
            // Produces the same queries, figures and sentence as GetCanJianQingKuang.
            string all = "";//应检总人数
            string totalStr = "select count(distinct(reg_id)) from v_fendavio_reg_client where 1=1 " + dataAndGroupIDStr;
            int total = query.GetInt(totalStr);
            string tempSql1 = totalStr + "and sex_id = 1";
            int totalMen = query.GetInt(tempSql1);
            string tempSql2 = totalStr + "and sex_id = 2";
            int totalWomen = query.GetInt(tempSql2);

            string YijiancanjianSql1 = strCanJianZhongRenShu + "and sex_id = 1";
            int Yijiancanjian1 = query.GetInt(YijiancanjianSql1);
            string YijiancanjianSql2 = strCanJianZhongRenShu + "and sex_id = 2";
            int Yijiancanjian2 = query.GetInt(YijiancanjianSql2);

            all += "应检总人数" + total + ",";
            all += "其中男性" + totalMen + "人,";
            all += "女性" + totalWomen + "人；";

            all += "实际参检总人数" + canJianZhongRenShu + ",";
            all += "其中男性" + Yijiancanjian1 + "人,";
            all += "女性" + Yijiancanjian2 + "人；";
            // Same zero guards and formatting as GetCanJianQingKuang.
            if (total != 0)
            {
                decimal totalTCL = Convert.ToDecimal(canJianZhongRenShu) / Convert.ToDecimal(total);
                all += "总体检率:" + GetBFB(totalTCL) + "%,";
            }
            else
            {
                all += "总体检率: 0%,";
            }
            if (totalMen != 0)
            {
                decimal menTCL = Convert.ToDecimal(Yijiancanjian1) / Convert.ToDecimal(totalMen);
                all += "男性体检率:" + GetBFB(menTCL) + "%,";
            }
            else
            {
                all += "男性体检率: 0%,";
            }
            if (totalWomen != 0)
            {
                decimal womenTCL = Convert.ToDecimal(Yijiancanjian2) / Convert.ToDecimal(totalWomen);
                all += "女性体检率:" + GetBFB(womenTCL) + "%。";
            }
            else
            {
                all += "女性体检率: 0%。";
            }
            return all;
        }


        /// <summary>
        /// 得到年龄特征
        /// </summary>
        /// <returns></returns>
        public DataTable GetNianLingTeZhen()
        {
            // The result has one row for men and one for women. Its first column 性别 holds the
            // label, followed by one column per age band.
            DataTable dt = new DataTable();
            dt.Columns.Add("性别");
            DataRow drMen = dt.NewRow();
            DataRow drWomen = dt.NewRow();
            // Bands are read in the order the table returns them, and each becomes a column named
            // "down至up".
            DataTable agegroupdt = query.GetTable("select down,up from kh_age_group_m");
            drMen["性别"] = "男";
            drWomen["性别"] = "女";
            for (int i = 0; i < agegroupdt.Rows.Count; i++)
            {
                int startAge = Convert.ToInt32(agegroupdt.Rows[i]["down"]);
                int endAge = Convert.ToInt32(agegroupdt.Rows[i]["up"]);
                string tmp = startAge.ToString() + "至" + endAge.ToString();
                dt.Columns.Add(tmp,typeof(string));
                // Both bounds are inclusive. For example, a band with down 20 and up 29 counts
                // checked people aged 20 through 29.
                string zhongJianWhere = "and (" + "reg_age <= " + endAge + " and reg_age>= " + startAge + ")";
                // Each cell holds the count of checked registrations of that sex in the band.
                drMen[tmp] = query.GetInt(strCanJianZhongRenShu + zhongJianWhere + "and sex_id = 1");
                drWomen[tmp] = query.GetInt(strCanJianZhongRenShu + zhongJianWhere + "and sex_id = 2");
            }
            dt.Rows.Add(drMen);
            dt.Rows.Add(drWomen);
            return dt;
        }

        /// <summary>
        /// 得到体检日期
        /// </summary>
        /// <returns></returns>
        public string GetCheckDate()
        {
            // The earliest and the latest check time under the filter, each as yyyy-mm-dd text,
            // joined as "min至max".
            string minDate = query.GetScalar("select to_char( min(reg_check_time),'yyyy-mm-dd') from v_fendavio_reg_client where 1=1 " + dataAndGroupIDStr);
            string maxDate = query.GetScalar("select to_char( max(reg_check_time),'yyyy-mm-dd') from v_fendavio_reg_client where 1=1 " + dataAndGroupIDStr);
            string dateRange = minDate + "至" + maxDate;
            return dateRange;
        }

        /// <summary>
        /// 体检对象
        /// </summary>
        public string GetTiJianDuiXiang()
        {
            string all = "";//应检总人数
            string totalStr = "select count(distinct(reg_id)) from v_fendavio_reg_client where 1=1 " + dataAndGroupIDStr;
            int total = query.GetInt(totalStr);

            // Overwrites both shared fields, so later calls to the rate and prevalence methods use
            // this fresh count.
            strCanJianZhongRenShu = "select count(distinct(reg_id)) from v_fendavio_reg_client where reg_is_checked <> 0" + dataAndGroupIDStr;
            canJianZhongRenShu = query.GetInt(strCanJianZhongRenShu);

            all += "应检总人数" + total + ",";

            all += "实际参检"+canJianZhongRenShu+ ",";
            // A zero total prints "体检率: 0。" without a percent sign, unlike the other rate texts.
            if (total != 0)
            {
                decimal totalTCL = Convert.ToDecimal(canJianZhongRenShu) / Convert.ToDecimal(total);
                all += "体检率:" + GetBFB(totalTCL) + "%。";
            }
            else
            {
                all += "体检率: 0。";
            }
            return all;
        }


        /// <summary>
        /// 得到所有疾病
        /// </summary>
        /// <returns></returns>
        public DataTable GetALLIll()
        {
            // Diagnosis results grouped and ordered by patient count, largest first, with the
            // Chinese aliases 疾病名称 and 人数.
            string sql = "select  diagnose_result as 疾病名称, count(reg_id) as 人数 from v_fendavio_zj_mc_diagonse where 1=1 " + dataAndGroupIDStr + " group by diagnose_result order by count(reg_id) desc ";
            DataTable dt = query.GetTable(sql);
            dt.Columns.Add("患病率", typeof(string));
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                int number = Convert.ToInt32(dt.Rows[i]["人数"]);
                // Prevalence is the diagnosis count over all checked people of both sexes, as a
                // string. For example, 12 of 80 gives "15.00%".
                dt.Rows[i]["患病率"] = GetBFB(Convert.ToDecimal(number) / Convert.ToDecimal(canJianZhongRenShu)) + "%";
            }
            return dt;
        }

        /// <summary>
        /// 检出项目统计，针对检项结果
        /// </summary>
        /// <returns></returns>
        public DataTable GetALLIllByCheckResult()
        {
            // Same shape as GetALLIll, but groups the detail view's check_result values instead of
            // diagnoses.
            string sql = "select  check_result as 疾病名称, count(reg_id) as 人数 from v_fendavio_zj_mc_detail where 1=1 " + dataAndGroupIDStr + " group by check_result order by count(reg_id) desc ";
            DataTable dt = query.GetTable(sql);
            dt.Columns.Add("患病率", typeof(string));
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                int number = Convert.ToInt32(dt.Rows[i]["人数"]);
                dt.Rows[i]["患病率"] = GetBFB(Convert.ToDecimal(number) / Convert.ToDecimal(canJianZhongRenShu)) + "%";
            }
            return dt;
        }

        /// <summary>
        /// 男性检出项目统计，针对检项结果
        /// </summary>
        /// <returns></returns>
        public DataTable GetALLIllByCheckResultAndSex1()
        {
            // Counts only sex_id 1 rows, but the rate below still divides by the checked count for
            // both sexes.
            string sql = "select  check_result as 疾病名称, count(reg_id) as 人数 from v_fendavio_zj_mc_detail where sex_id = 1 " + dataAndGroupIDStr + " group by check_result order by count(reg_id) desc ";
            DataTable dt = query.GetTable(sql);
            dt.Columns.Add("患病率", typeof(string));
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                int number = Convert.ToInt32(dt.Rows[i]["人数"]);
                dt.Rows[i]["患病率"] = GetBFB(Convert.ToDecimal(number) / Convert.ToDecimal(canJianZhongRenShu)) + "%";
            }
            return dt;
        }

        /// <summary>
        /// 女性检出项目统计，针对检项结果
        /// </summary>
        /// <returns></returns>
        public DataTable GetALLIllByCheckResultAndSex2()
        {
            // Counts only sex_id 2 rows, and the rate divides by the checked count for both sexes.
            string sql = "select  check_result as 疾病名称, count(reg_id) as 人数 from v_fendavio_zj_mc_detail where sex_id = 2 " + dataAndGroupIDStr + " group by check_result order by count(reg_id) desc ";
            DataTable dt = query.GetTable(sql);
            dt.Columns.Add("患病率", typeof(string));
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                int number = Convert.ToInt32(dt.Rows[i]["人数"]);
                dt.Rows[i]["患病率"] = GetBFB(Convert.ToDecimal(number) / Convert.ToDecimal(canJianZhongRenShu)) + "%";
            }
            return dt;
        }

        /// <summary>
        /// 得到所有男性检出的疾病
        /// </summary>
        /// <returns></returns>
        public DataTable GetALLIllMen()
        {
            // Diagnoses for sex_id 1, with rates over the checked count for both sexes.
            string sql = "select  diagnose_result  as 疾病名称, count(reg_id) as 人数 from v_fendavio_zj_mc_diagonse where sex_id = 1" + dataAndGroupIDStr + " group by diagnose_result order by count(reg_id) desc ";
            DataTable dt = query.GetTable(sql);
            dt.Columns.Add("患病率", typeof(string));
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                int number = Convert.ToInt32(dt.Rows[i]["人数"]);
                dt.Rows[i]["患病率"] = GetBFB(Convert.ToDecimal(number) / Convert.ToDecimal(canJianZhongRenShu)) + "%";
            }
            return dt;
        }


        /// <summary>
        /// 得到所有女性检出的疾病
        /// </summary>
        /// <returns></returns>
        public DataTable GetALLIllWomen()
        {
            // Diagnoses for sex_id 2, with rates over the checked count for both sexes.
            string sql = "select  diagnose_result  as 疾病名称, count(reg_id) as 人数 from v_fendavio_zj_mc_diagonse where sex_id = 2 " + dataAndGroupIDStr + " group by diagnose_result order by count(reg_id) desc ";
            DataTable dt = query.GetTable(sql);
            dt.Columns.Add("患病率", typeof(string));
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                int number = Convert.ToInt32(dt.Rows[i]["人数"]);
                dt.Rows[i]["患病率"] = GetBFB(Convert.ToDecimal(number) / Convert.ToDecimal(canJianZhongRenShu)) + "%";
            }
            return dt;
        }
        /// <summary>
        /// 得到检查项目
        /// </summary>
        /// <returns></returns>
        public DataTable GetCheckCom()
        {
            // Distinct check categories under the filter, ordered by id. Each category row is then
            // filled with its item names.
            string sqlKinds = " select distinct kstypeid , kstypename as 分类 from V_TJ_PERSON_MEAL_for_gp_rpt where 1=1 " + dataAndGroupIDStr + "  and kstypeid is not null order by kstypeid";
            DataTable kindsDt = query.GetTable(sqlKinds);
            kindsDt.Columns.Add("项目内容", typeof(string));
            kindsDt.Columns.Add("备注", typeof(string));
            for (int i = 0; i < kindsDt.Rows.Count; i++)
            {
                int kstypeid = Convert.ToInt32(kindsDt.Rows[i]["kstypeid"]);//大类
                string kstypename = kindsDt.Rows[i]["分类"].ToString();//大类名称
                // One extra query per category lists its distinct item names.
                string sql = "select distinct com_name from v_tj_person_meal_for_gp_rpt where kstypeid = " + kstypeid + dataAndGroupIDStr;//加上日期与单位条件
                DataTable dt = query.GetTable(sql);
                string item = "";
                for (int j = 0; j < dt.Rows.Count; j++)
                {
                    string itemName = dt.Rows[j]["com_name"].ToString();
                    // Names are joined with a trailing comma, so two items A and B give "A,B,".
                    item = item + itemName + ",";
                }
                kindsDt.Rows[i]["项目内容"] = item;
            }
            // The id is only needed for the per-category query. Removing it leaves the columns 分类,
            // 项目内容 and 备注, and 备注 is never filled.
            kindsDt.Columns.Remove("kstypeid");
            return kindsDt;
        }

        /// <summary>
        /// Turns a fraction into a percentage with two decimals. Math.Round on a decimal defaults
        /// to round-half-to-even, so 0.123450 becomes 12.345 and then 12.34.
        /// </summary>
        private decimal GetBFB(decimal dec)
        {
            dec = dec * 100;
            dec = Math.Round(dec, 2);

            return dec;
        }

        /// <summary>
        /// 得到报表数据集。
        /// </summary>
        /// <param name="groupName">单位名称</param>
        /// <param name="isAge">是否进行年龄阶段统计，是为true，否为false</param>
        /// <param name="isZtqk">是否进行总体情况比较，是为true，否为false</param>
        /// <param name="isMeal">是否进行体检项目统计，是为true，否为false</param>
        /// <param name="mealTable">体检项目统计数据 语音录入。</param>
        /// <param name="tjqkfxStr">体检情况分析  语音录入。</param>
        /// <param name="menIllTable">男性主要疾病表</param>
        /// <param name="menIllresonTable">男性相关因素表</param>
        /// <param name="menSumTable">男性分析总结</param>
        /// <param name="womenIllTable">女性主要疾病表</param>
        /// <param name="womenIllresonTable">女性相关因素表</param>
        /// <param name="womenSumTable">女性分析总结</param>
        /// <param name="jbpmTable">疾病汇总统计</param>
        /// <param name="isZhenDuan">是否进行诊断数据的报告打印</param>
        /// <returns></returns>
        public DataSet GetReortDataSet(string groupName, bool isAge, bool isZtqk, bool isMeal, DataTable mealTable, string tjqkfxStr, DataTable menIllTable, DataTable menIllresonTable, DataTable menSumTable, DataTable womenIllTable, DataTable womenIllresonTable, DataTable womenSumTable, DataTable jbpmTable,bool isZhenDuan)
        {
            // The Organization table is added first and the Values table second. Both use
            // OrganizationID 1 to relate their rows.
            DataSet reportDs = new DataSet();
            reportDs.Tables.Add(ReportTable1(groupName));
            reportDs.Tables.Add(ReportTable2(isAge,isZtqk,isMeal,mealTable, tjqkfxStr, menIllTable, menIllresonTable, menSumTable, womenIllTable, womenIllresonTable, womenSumTable, jbpmTable,isZhenDuan));
            return reportDs;
        }

        /// <summary>
        /// 得到团体报告中组织表
        /// </summary>
        /// <param name="groupName"></param>
        /// <returns></returns>
        private DataTable ReportTable1(string groupName)
        {
            // Holds a single row with id 1 and the group name supplied by the caller.
            DataTable dtOrg = new DataTable("Organization");
            dtOrg.Columns.Add("OrganizationID", typeof(string));
            dtOrg.Columns.Add("OrganizationName1", typeof(string));
            DataRow drOrg = dtOrg.NewRow();
            drOrg["OrganizationID"] = 1;
            drOrg["OrganizationName1"] = groupName;
            dtOrg.Rows.Add(drOrg);
            return dtOrg;
        }

        /// <summary>
        /// 得到团体报告中内容表
        /// </summary>
        /// <returns></returns>
        private DataTable CreateDetailTable()//创建数据集格式。
        {
            // Every column is text except ValueCol4, which is int. Anything written to ValueCol4
            // must therefore convert to an integer.
            DataTable dtValues = new DataTable("Values");
            dtValues.Columns.Add("Values ID", typeof(string));
            dtValues.Columns.Add("OrganizationID", typeof(string));
            dtValues.Columns.Add("ClassName", typeof(string));
            dtValues.Columns.Add("ClassSequenceNumber", typeof(string));
            dtValues.Columns.Add("InfoAggregateType", typeof(string));
            dtValues.Columns.Add("TableType", typeof(string));
            dtValues.Columns.Add("ValueIsShow", typeof(string));
            dtValues.Columns.Add("ValueCol1", typeof(string));
            dtValues.Columns.Add("ValueCol2", typeof(string));
            dtValues.Columns.Add("ValueCol3", typeof(string));
            dtValues.Columns.Add("ValueCol4", typeof(int));
            dtValues.Columns.Add("ValueCol5", typeof(string));
            return dtValues;
        }

        /// <summary>
        /// 得到团体报告中内容表
        /// </summary>
        /// <returns></returns>
        private DataTable ReportTable2(bool isAge, bool isZtqk, bool isMeal, DataTable mealTable, string tjqkfxStr, DataTable menIllTable, DataTable menIllresonTable, DataTable menSumTable, DataTable womenIllTable, DataTable womenIllresonTable, DataTable womenSumTable, DataTable jbpmTable,bool isZhenDuan)
        {
            // The numbering counter. The first two rows both keep id 0 unless the isMeal branch
            // renumbers them.
            int valueID = 0;
            DataTable dtValues = CreateDetailTable();//创建数据集格式。
            DataRow drVal = dtValues.NewRow();
            drVal["Values ID"] = valueID;
            // The check-date row always opens section one.
            drVal["ClassName"] = "一、体检基本情况";
            drVal["ClassSequenceNumber"] = 1;
            drVal["InfoAggregateType"] = 1;
            drVal["TableType"] = 0;
            drVal["ValueIsShow"] = 0;
            drVal["ValueCol1"] = "体检日期：" + GetCheckDate();
            dtValues.Rows.Add(drVal);

            //总体情况
            if (isZtqk)
            {
                DataRow drVal1 = dtValues.NewRow();
                drVal1["Values ID"] = valueID;
                drVal1["ClassName"] = "一、体检基本情况";
                drVal1["ClassSequenceNumber"] = 1;
                drVal1["InfoAggregateType"] = 1;
                drVal1["TableType"] = 0;
                drVal1["ValueIsShow"] = 0;
                drVal1["ValueCol1"] = "总体情况：" + GetCanJianQingKuang();
                dtValues.Rows.Add(drVal1);
            }

            //体检项目统计
            if (isMeal)
            {
                // When a meal table follows, the rows already present are renumbered from 1, so
                // the meal rows continue with unique ids.
                for (int i = 0; i < dtValues.Rows.Count; i++)
                {
                    valueID++;
                    dtValues.Rows[i]["Values ID"] = valueID;
                    dtValues.Rows[i]["ClassName"] = "一、体检基本情况";
                    dtValues.Rows[i]["ClassSequenceNumber"] = 1;
                    dtValues.Rows[i]["InfoAggregateType"] = 1;
                    dtValues.Rows[i]["TableType"] = 0;
                    dtValues.Rows[i]["ValueIsShow"] = 0;
                }
                // Copies the first three columns of each meal row, so mealTable needs at least
                // three columns. Only the first row is flagged ValueIsShow 1, marking where the
                // table starts.
                for (int i = 0; i < mealTable.Rows.Count; i++)
                {
                    DataRow drMeal = dtValues.NewRow();
                    valueID++;
                    drMeal["Values ID"] = valueID;
                    drMeal["ClassName"] = "一、体检基本情况";
                    drMeal["ClassSequenceNumber"] = 1;
                    drMeal["InfoAggregateType"] = 2;
                    drMeal["TableType"] = 1;//0为word，1为excel。
                    if (i == 0)
                    {
                        drMeal["ValueIsShow"] = 1;
                    }
                    else
                    {
                        drMeal["ValueIsShow"] = 0;
                    }
                    drMeal["ValueCol1"] = mealTable.Rows[i][0].ToString();
                    drMeal["ValueCol2"] = mealTable.Rows[i][1].ToString();
                    drMeal["ValueCol3"] = mealTable.Rows[i][2].ToString();
                    dtValues.Rows.Add(drMeal);
                }
            }

            //体检情况分析
            string menIllstr = "";
            // The men's paragraph has three parts. First the illness names joined with 、 and
            // closed with 等。, then the related factors numbered (1), (2) and so on, then each
            // summary line on its own \r\n line. Any part whose table is empty is left out.
            if (menIllTable.Rows.Count > 0)
            {
                menIllstr = menIllstr + "男性体检中检出的疾病集中在";
            }
            for (int j = 0; j < menIllTable.Rows.Count; j++)
            {
                menIllstr = menIllstr + menIllTable.Rows[j][0].ToString();
                menIllstr = menIllstr + "、";
            }
            if (menIllTable.Rows.Count > 0)
            {
                menIllstr = tools.cutTail(menIllstr);
                menIllstr = menIllstr + "等。";
            }
            if (menIllresonTable.Rows.Count > 0)
            {
                menIllstr = menIllstr + "这些疾病主要与以下因素有关：";
            }
            for (int j = 0; j < menIllresonTable.Rows.Count; j++)
            {
                string tempStr = menIllresonTable.Rows[j][0].ToString();
                menIllstr = menIllstr + "(" + (j + 1) + ")" + tempStr;
            }
            for (int i = 0; i < menSumTable.Rows.Count; i++)
            {
                menIllstr = menIllstr + "\r\n" + menSumTable.Rows[i][0].ToString();
            }

            // Same composition as the men's paragraph, built from the women's tables.
            string womenIllstr = "";
            if (womenIllTable.Rows.Count > 0)
            {
                womenIllstr = womenIllstr + "女性体检中检出的疾病集中在";
            }
            for (int j = 0; j < womenIllTable.Rows.Count; j++)
            {
                womenIllstr = womenIllstr + womenIllTable.Rows[j][0].ToString();
                womenIllstr = womenIllstr + "、";
            }
            if (womenIllTable.Rows.Count > 0)
            {
                womenIllstr = tools.cutTail(womenIllstr);
                womenIllstr = womenIllstr + "等。";
            }
            if (womenIllresonTable.Rows.Count > 0)
            {
                womenIllstr = womenIllstr + "这些疾病主要与以下因素有关：";
            }
            for (int j = 0; j < womenIllresonTable.Rows.Count; j++)
            {
                string tempStr = womenIllresonTable.Rows[j][0].ToString();
                womenIllstr = womenIllstr + "(" + (j + 1) + ")" + tempStr;
            }
            for (int i = 0; i < womenSumTable.Rows.Count; i++)
            {
                womenIllstr = womenIllstr + "\r\n" + womenSumTable.Rows[i][0].ToString();
            }

            // Section two always gets exactly three rows, in order: the dictated analysis, the
            // men's text and the women's text.
            for (int i = 1; i <= 3; i++)
            {
                DataRow drVal2 = dtValues.NewRow();
                valueID++;
                drVal2["Values ID"] = valueID;
                drVal2["ClassName"] = "二、体检情况分析";
                drVal2["ClassSequenceNumber"] = 2;
                drVal2["InfoAggregateType"] = 1;
                drVal2["TableType"] = 0;
                drVal2["ValueIsShow"] = 0;
                switch (i)
                {
                    case 1: drVal2["ValueCol1"] = tjqkfxStr;
                        break;
                    case 2:
                            drVal2["ValueCol1"] = menIllstr;
                        break;
                    case 3:
                            drVal2["ValueCol1"] = womenIllstr;
                        break;

                }
                dtValues.Rows.Add(drVal2);
            }

            //常见疾病分部表格
            for (int i = 0; i < jbpmTable.Rows.Count; i++)
            {
                DataRow drIll = dtValues.NewRow();
                valueID++;
                drIll["Values ID"] = valueID;
                drIll["ClassName"] = "三、体检结果统计";
                drIll["ClassSequenceNumber"] = 3;
                drIll["InfoAggregateType"] = 2;
                drIll["TableType"] = 2;
                if (i == 0)
                {
                    drIll["ValueIsShow"] = 1;

                }
                else
                {
                    drIll["ValueIsShow"] = 0;
                }

                drIll["ValueCol1"] = i + 1;
                drIll["ValueCol2"] = jbpmTable.Rows[i][0].ToString();
                // ValueCol4 is the int column, so the second column of jbpmTable must hold integer
                // text.
                drIll["ValueCol4"] = jbpmTable.Rows[i][1].ToString();
                drIll["ValueCol5"] = jbpmTable.Rows[i][2].ToString();
                dtValues.Rows.Add(drIll);
            }

            // The organization link is set last so that it covers the rows of every section.
            for (int i = 0; i < dtValues.Rows.Count; i++)
            {
                dtValues.Rows[i]["OrganizationID"] = 1;
            }
            return dtValues;
        }


        /// <summary>
        /// 按单位ID获得批次表
        /// </summary>
        /// <param name="group_id"></param>
        /// <returns></returns>
        public DataTable GetTT_BatchByGroup_id(int group_id)
        {
            // Creates its own QueryBF, so this works on an instance made by the parameterless
            // constructor. It uses no report filter, only the group id.
            query = new QueryBF();
            string strSql = "select  GR_BATCH_ID  批次ID , GRBATCH  批次 ,CREATE_TIME 创建时间,MEMO 备注 from tt_gr_batch where GROUP_ID = " + group_id + " order by grbatch";
            return query.GetTable(strSql);

        }



        /// <summary>
        /// 体检情况分析
        /// </summary>
        /// <returns></returns>
        public List<string> GetCanJianQingKuang_LW()
        {
            // Holds the same figures as GetCanJianQingKuang as nine strings in a fixed order:
            // total, men, women, checked, checked men, checked women, then the overall, men and
            // women rates. Callers read them by position.
            List<string> column = new List<string>();
            string totalStr = "select count(distinct(reg_id)) from v_fendavio_reg_client where 1=1 " + dataAndGroupIDStr;
            int total = query.GetInt(totalStr);
            string tempSql1 = totalStr + "and sex_id = 1";
            int totalMen = query.GetInt(tempSql1);
            string tempSql2 = totalStr + "and sex_id = 2";
            int totalWomen = query.GetInt(tempSql2);

            string YijiancanjianSql1 = strCanJianZhongRenShu + "and sex_id = 1";
            int Yijiancanjian1 = query.GetInt(YijiancanjianSql1);
            string YijiancanjianSql2 = strCanJianZhongRenShu + "and sex_id = 2";
            int Yijiancanjian2 = query.GetInt(YijiancanjianSql2);
            column.Add(total.ToString());
            column.Add(totalMen.ToString());
            column.Add(totalWomen.ToString());
            column.Add(canJianZhongRenShu.ToString());
            column.Add(Yijiancanjian1.ToString());
            column.Add(Yijiancanjian2.ToString());
            // A zero denominator yields "0%". Otherwise the rate comes from GetBFB with "%"
            // appended, for example "33.33%".
            if (total != 0)
            {
                decimal totalTCL = Convert.ToDecimal(canJianZhongRenShu) / Convert.ToDecimal(total);
                column.Add(GetBFB(totalTCL) + "%");
            }
            else
            {
                column.Add("0%");
            }
            if (totalMen != 0)
            {
                decimal menTCL = Convert.ToDecimal(Yijiancanjian1) / Convert.ToDecimal(totalMen);
                column.Add(GetBFB(menTCL) + "%");
            }
            else
            {
                column.Add("0%");
            }
            if (totalWomen != 0)
            {
                decimal womenTCL = Convert.ToDecimal(Yijiancanjian2) / Convert.ToDecimal(totalWomen);
                column.Add(GetBFB(womenTCL) + "%");
            }
            else
            {
                column.Add("0%");
            }
            return column;
        }

        /// <summary>
        /// 获取总体检出疾病
        /// </summary>
        public DataTable GetNewAllIll(int sexID)
        {
            // These distinct registrations of the given sex in check states 3, 4, 48 or 49 give
            // the default denominator. Their count is bbNum.
            string bbSql = "select  distinct (reg_id) from V_NEW_REG_BASE where check_state_id in(3,4,48,49) and sex_id = " + sexID + dataAndGroupIDStr;
            DataTable dtBB = query.GetTable(bbSql);
            int bbNum = dtBB.Rows.Count;//报表已检完总人数
            // For each illness, the number of distinct registrations of that sex that have it.
            string allSql = "select ill_id,ills_name as 疾病名称,count(distinct reg_id) as 患病人数 from v_check_result_ill where 1=1 ";
            allSql = allSql + "and sex_id = " + sexID;
            allSql = allSql + dataAndGroupIDStr + " group by ill_id,ills_name";
            DataTable dt = query.GetTable(allSql);
            dt.Columns.Add("实际体检人数", typeof(string));
            dt.Columns.Add("患病率", typeof(decimal));
            dt.Columns.Add("同类人群患病率", typeof(string));
            // Each illness row gets its examined count, a numeric rate and a reference rate from
            // the illness settings.
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                int num = bbNum;
                //得到疾病id，患病人数
                int ill_id = Convert.ToInt32(dt.Rows[i]["ill_id"]);
                int sickenNumber = Convert.ToInt32(dt.Rows[i]["患病人数"]);
                
                //通过疾病id得到疾病名称，疾病类型，同类人群患病率
                DataTable illDt = query.GetTable("select ills_name,ills_type_id,sicken_rate from report_m_iils where report_m_iils_id = " + ill_id);
                string ill_name = illDt.Rows[0]["ills_name"].ToString();
                string ills_type_id = illDt.Rows[0]["ills_type_id"].ToString();

                // For a combined illness (type "1"), the denominator is replaced by the number of
                // people in dtBB who completed the illness's linked items.
                if (ills_type_id == "1")//如果是组合疾病
                {
                     //通过疾病ID得到组合成疾病的检项id
                    DataTable comidDt = query.GetTable("select com_id from report_m_iils_coms where report_m_iils_id  = " + ill_id);
                    int personTotal = 0;
                    for (int k = 0; k < dtBB.Rows.Count; k++)
                    {
                        bool state = false;//此人是否做完组合疾病的体检。
                        int regID = Convert.ToInt32(dtBB.Rows[k]["reg_id"]);
                        for (int h = 0; h < comidDt.Rows.Count; h++)
                        {
                            int comID = Convert.ToInt32(comidDt.Rows[h]["com_id"]);//检项ID
                            //查询此人是否已经检完某项检项
                            int isPerson = query.GetInt("select count(reg_id) from v_tj_person_meal where reg_id = " + regID + " and com_id = " + comID + " and is_checked in(1,2)");
                            // For 代谢综合征, a person counts only if every linked item has a checked
                            // record, and the first missing one stops the loop. For other combined
                            // illnesses, one item with exactly one checked record is enough. For
                            // example, item counts 1, 1 and 0 give false for the first rule and
                            // true for the second.
                            if (ill_name == "代谢综合征")
                            {
                                if (isPerson == 0)
                                {
                                    state = false;
                                    break;
                                }
                                else
                                {
                                    state = true;
                                }
                            }
                            else
                            {
                                if (isPerson == 1)
                                {
                                    state = true;
                                    break;
                                }
                            }
                        }
                        if (state == true)
                        {
                            personTotal++;//记录有多少人做了此项体检。
                        }
                    }
                    // If no items are linked, nobody counts and num is 0.
                    num = personTotal;
                }
                // More sick people than examined ones stops the whole report with an exception
                // asking for the illness settings to be completed.
                if (sickenNumber > num)
                {
                    throw new fendavioException("<" + ill_name + "> 这个疾病还有未添加的详细信息，请点疾病设置进行添加");
                }
                dt.Rows[i]["实际体检人数"] = num;//实际体检人数
                decimal cJillRate = 0;//初级疾病患病率
                // A zero denominator leaves the rate at 0 instead of dividing.
                if (num != 0)
                {
                    cJillRate = Convert.ToDecimal(sickenNumber) / Convert.ToDecimal(num);
                }
                dt.Rows[i]["患病率"] = GetBFB(cJillRate);//患病率

                dt.Rows[i]["同类人群患病率"] = illDt.Rows[0]["sicken_rate"].ToString();//同类人群患病率
            }
            // 患病率 is a decimal column, so the sort is numeric, highest rate first. ToTable returns
            // a new sorted table.
            DataView dv = dt.DefaultView;//更新表
            dv.Sort = "患病率 desc";//排序
            dt = dv.ToTable();
            return dt;
        }  

    }
}
