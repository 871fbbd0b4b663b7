/*
 * Builds health-checkup report tables from Oracle views through the shared query and tools
 * helpers. Both health-state methods build one SQL filter from the date range, the group ids and
 * the caller's raw inStr fragment. They count distinct cids per finding for the whole cohort and
 * for each age band and sex, add those counts and rates as columns of the caller's table, and then
 * drop findings nobody has. The two check-state methods group registrations by batch and count
 * them by guide and check state. The remaining methods fill group names, merge cids through a
 * stored procedure, and run two simple lookups.
 */
#region using

using System;
using System.Data;
using System.Linq;
using Websharp.Data;
using CheckUpInterFace;
using CheckUpBE;
using System.Data.OracleClient;
using Common;

#endregion

namespace CheckUpBF
{
    public partial class Illstat
    {
        /// <summary>
        /// 取得健康状况统计
        /// </summary>
        /// <param name="startDate"></param>
        /// <param name="endDate"></param>
        /// <param name="groupIDString"></param>
        /// <param name="type">查询类型，diag诊断，exam检查</param>
        /// <returns></returns>
        public DataTable GetHealthStateTalretec5(String startDate, String endDate, String groupIDString, DataTable ksAndIllTable, string type, ref string timeStr, string inStr,ref int showNum)
        {
            DateTime start = DateTime.Now;
            // con collects every filter clause and is shared by the participant query, the
            // detected-count query and the findings query, so all three cover the same date range,
            // groups and inStr cohort.
            string con = "";
            string starTimeStr = "";
            string endTimeStr = "";
            if (startDate != "")
            {
                // The to_date mask below is 'yyyy-MM-dd hh24:mi:ss', so startDate must be in
                // yyyy-MM-dd form; it becomes the first second of that day.
                starTimeStr = startDate + " 00:00:00";
            }
            if(endDate != "")
            {
                // endDate becomes the last second of its day, so registrations on the end date are
                // included in full.
                endTimeStr = endDate + " 23:59:59";
            }
            string time = "";
            if (startDate != "" && endDate != "")
            {
                // With both dates given, the clause is a closed range on reg_date; each to_date
                // bound is inclusive.
                time = " and (reg_date >= to_date('" + starTimeStr + "','yyyy-MM-dd hh24:mi:ss')  and reg_date <=  to_date('" + endTimeStr + "','yyyy-MM-dd hh24:mi:ss'))";
            }
            else
            {
                // In this branch at most one date is non-empty, so at most one of the two
                // one-sided clauses is set; with both dates empty, time stays empty and no date
                // filter applies.
                if (startDate != "")
                {
                    time = " and (reg_date >= to_date('" + starTimeStr + "','yyyy-MM-dd hh24:mi:ss'))";
                }
                if (endDate != "")
                {
                    time = " and (reg_date <=  to_date('" + endTimeStr + "','yyyy-MM-dd hh24:mi:ss'))";
                }
            }

            con += time;


            if (groupIDString != "")
            {
                // groupIDString goes into the IN list as written, so it must already be a
                // comma-separated list of ids; the clause has no leading space and relies on the
                // preceding ")" or the trailing space of the base query.
                con = con + "and group_id in (" + groupIDString + ")";
            }



            //总人数查询条件
            DataTable regResult = query.GetTable("select  cid,sex_id,reg_age from  V_FENDAVIO_REG_CLIENT_CHECK_STATE where check_state_id in(3,4,48,49,56) " + con+ inStr);
            //总人数
            int tijian_total_cid = query.getCountDistinct(regResult, "cid");

            // This string is built before the apostrophe replacement below and is placed in the
            // ksnameid IN list of the smaller findings query.
            string ksIDandIllIDTableStr = tools.GetTabelToString(ksAndIllTable);

            for (int i = 0; i < ksAndIllTable.Rows.Count; i++)
            {
                string rows2 = ksAndIllTable.Rows[i][2].ToString().Trim();
                // Findings are later matched by wrapping their text in single quotes, so ASCII
                // apostrophes are swapped for the full-width ’ on both the finding table and the
                // fetched rows to keep the two sides equal.
                if (rows2.IndexOf("'") > 0)
                {
                    ksAndIllTable.Rows[i][2] = rows2.Replace("'", "’");
                }
            }

           //检出人数
            showNum = query.GetInt(@"select count(distinct cid) from V_FENDAVIO_REGDATE_GROUPID3 where 1=1  " + con + inStr);
            // yihuanren holds one row per matching finding record, with cid, sex_id, reg_age,
            // check_result and ksnameid, and every per-finding count below is filtered from it in
            // memory.
            DataTable yihuanren = new DataTable();
            // Under 1000 finding rows the query is narrowed to the listed ksnameid values;
            // otherwise it fetches every record in the cohort. Both paths give the same counts,
            // because each per-finding filter below also requires ksnameid = ksID.
            if (ksAndIllTable.Rows.Count < 1000)
            {
                yihuanren = query.GetTable("select * from v_fendavio_new_jkzkhz where 1=1  " + con + inStr + "and ksnameid in (" + ksIDandIllIDTableStr + ")");
            }
            else
            {
                yihuanren = query.GetTable("select * from v_fendavio_new_jkzkhz where 1=1  " + con + inStr);
            }

            for (int i = 0; i < yihuanren.Rows.Count; i++)
            {
                // check_result gets the same apostrophe swap that Illbody receives in the filters,
                // so a result containing an apostrophe still equals its finding text.
                string rows2 = yihuanren.Rows[i]["check_result"].ToString().Trim();
                if (rows2.IndexOf("'") > 0)
                {
                    yihuanren.Rows[i]["check_result"] = rows2.Replace("'", "’");
                }
            }


            // 检出数 is Int32 while the other three are strings; the final pruning loop reads it back
            // as text and compares it with "0".
            ksAndIllTable.Columns.Add("检出数", Type.GetType("System.Int32"));
            ksAndIllTable.Columns.Add("体检总人数", Type.GetType("System.String"));
            ksAndIllTable.Columns.Add("总患病率", Type.GetType("System.String"));
            ksAndIllTable.Columns.Add("人员名单", Type.GetType("System.String"));

            // Each row of ageTable is one age band with inclusive bounds down and up, and each
            // band adds nine columns to the result.
            var ageTable = query.GetTable("select age_group_m_id as ageID,down,up,down||'--'||up as updown from kh_age_group_m ");


            for (int i = 0; i < ksAndIllTable.Rows.Count; i++)
            {

                //重组结果列， 添加统计后的列
                string Illbody = ksAndIllTable.Rows[i]["illbody"].ToString();
                // Column 0 must hold an integer department id; a non-numeric value makes
                // Convert.ToInt32 throw.
                int ksID = Convert.ToInt32(ksAndIllTable.Rows[i][0]);
                //患病人数可以
                DataTable ill1 = query.GetCondisonTable(yihuanren, "check_result='" + Illbody.Replace("'", "’") + "' and ksnameid = " + ksID);
                // The text of every matched record row goes into 人员名单, so the list can repeat a
                // cid that has several records, while 检出数 counts each cid once.
                string illPerson = tools.GetTabelToString(ill1);//检出人
                int n_ill = query.getCountDistinct(ill1, "cid");//检出数
                // When the cohort is empty the overall rate is 0.00001 rather than a division by
                // zero. Otherwise it is the distinct-cid ratio: for example, 12 of 400 gives 0.03
                // before GetBFB formats it.
                decimal ill_lvl = new decimal(0.00001);
                if (tijian_total_cid > 0)
                {
                    ill_lvl = Convert.ToDecimal(n_ill) / Convert.ToDecimal(tijian_total_cid);//患病率
                }
                ksAndIllTable.Rows[i]["检出数"] = n_ill;
                ksAndIllTable.Rows[i]["体检总人数"] = tijian_total_cid;
                ksAndIllTable.Rows[i]["总患病率"] = GetBFB(ill_lvl);
                ksAndIllTable.Rows[i]["人员名单"] = illPerson;

                //累加
                for (int j = 0; j < ageTable.Rows.Count; j++)
                {
                    // Both bounds are inclusive in strWheAge, so a band with down 20 and up 29
                    // counts reg_age 20 and 29 alike.
                    int down = Convert.ToInt32(ageTable.Rows[j]["down"]);
                    int up = Convert.ToInt32(ageTable.Rows[j]["up"]);
                    #region columnadd
                    // Column names combine sex, bounds and suffix: for example, down 20 and up 29
                    // give 女20至29检出. Two bands with the same bounds would make Columns.Add throw
                    // DuplicateNameException.
                    string female1 = "女" + down.ToString() + "至" + up.ToString() + "检出";
                    string female2 = "女" + down.ToString() + "至" + up.ToString() + "参检";
                    string female3 = "女" + down.ToString() + "至" + up.ToString() + "患病率";
                    string male1 = "男" + down.ToString() + "至" + up.ToString() + "检出";
                    string male2 = "男" + down.ToString() + "至" + up.ToString() + "参检";
                    string male3 = "男" + down.ToString() + "至" + up.ToString() + "患病率";
                    string all1 = "总" + down.ToString() + "至" + up.ToString() + "检出";
                    string all2 = "总" + down.ToString() + "至" + up.ToString() + "参检";
                    string all3 = "总" + down.ToString() + "至" + up.ToString() + "患病率";
                    // Band columns are added only during the first row's pass, so every later row
                    // finds them already in place. If the table has no rows, no band columns are
                    // added.
                    if (i == 0)
                    {
                        ksAndIllTable.Columns.Add(female1, Type.GetType("System.String"));
                        ksAndIllTable.Columns.Add(female2, Type.GetType("System.String"));
                        ksAndIllTable.Columns.Add(female3, Type.GetType("System.String"));

                        ksAndIllTable.Columns.Add(male1, Type.GetType("System.String"));
                        ksAndIllTable.Columns.Add(male2, Type.GetType("System.String"));
                        ksAndIllTable.Columns.Add(male3, Type.GetType("System.String"));

                        ksAndIllTable.Columns.Add(all1, Type.GetType("System.String"));
                        ksAndIllTable.Columns.Add(all2, Type.GetType("System.String"));
                        ksAndIllTable.Columns.Add(all3, Type.GetType("System.String"));
                    }
                    #endregion

                    // This fragment carries the finding match and starts with " and ", so it can
                    // follow the age and sex clause.
                    string strWhere = " and check_result='" + Illbody.Replace("'", "’") + "' and ksnameid = " + ksID + "";
                    string strWheAge = " (reg_age <= " + up + " and reg_age>= " + down + ")"; ;
                    // sex_id 1 feeds the 男 columns and sex_id 2 the 女 columns in the assignments
                    // below; the fragments need no space before "and" because the age clause ends
                    // with ")".
                    string strWhere1 = strWheAge + "and sex_id = 1 " + strWhere;//条件串，增加年龄
                    string strWhere2 = strWheAge + "and sex_id = 2  " + strWhere;//条件串2，增加年龄
                    // These two conditions leave out the finding, so the participant counts per
                    // band and sex come from regResult and repeat unchanged for every finding row.
                    string strWhere3 = strWheAge + "and sex_id = 1 ";//条件串3，增加年龄
                    string strWhere4 = strWheAge + "and sex_id = 2 ";//条件串4，增加年龄

                    //取得年龄的条件串，男女
                    int male_total_cid = 0;
                    int female_total_cid = 0;
                    DataTable resultTable3 = query.GetCondisonTable(regResult, strWhere3);
                    male_total_cid = query.getCountDistinct(resultTable3, "cid");//男总数
                    DataTable resultTable4 = query.GetCondisonTable(regResult, strWhere4);
                    female_total_cid = query.getCountDistinct(resultTable4, "cid");//女总

                    //取检出人数，男女，总数
                    DataTable resultTable5 = query.GetCondisonTable(yihuanren, strWhere1);
                    int ill_total_cid = query.getCountDistinct(resultTable5, "cid");//男检出数

                    //男患病率
                    decimal total_ill_lv = new decimal(0);
                    // A band with no male participants keeps a male rate of 0 instead of dividing
                    // by zero; the female rate below follows the same rule.
                    if (male_total_cid != 0)
                    {
                        total_ill_lv = Convert.ToDecimal(ill_total_cid) / Convert.ToDecimal(male_total_cid);//男患病率
                    }

                    DataTable resultTable2 = query.GetCondisonTable(yihuanren, strWhere2);
                    int female_total_ill_cid = query.getCountDistinct(resultTable2, "cid");//出数女
                    decimal female_ill_lv = new decimal(0);
                    if (female_total_cid != 0)
                    {  //总数女
                        female_ill_lv = Convert.ToDecimal(female_total_ill_cid) / Convert.ToDecimal(female_total_cid);//女患病率
                    }

                    decimal all_total_ill_lv = new decimal(0);//总计患病率
                    // The combined rate pools counts rather than averaging the two rates: for
                    // example, 3 of 50 men and 2 of 30 women give 5/80 = 0.0625.
                    if (female_total_cid + male_total_cid != 0)
                    {
                        all_total_ill_lv = Convert.ToDecimal(ill_total_cid + female_total_ill_cid) / Convert.ToDecimal(female_total_cid + male_total_cid);
                    }

                    #region assignment
                    // Integer counts are stored in the string-typed band columns, and the DataRow
                    // converts them to text.
                    ksAndIllTable.Rows[i][male1] = ill_total_cid;
                    ksAndIllTable.Rows[i][female1] = female_total_ill_cid;
                    ksAndIllTable.Rows[i][all1] = ill_total_cid + female_total_ill_cid;

                    ksAndIllTable.Rows[i][male2] = male_total_cid;
                    ksAndIllTable.Rows[i][female2] = female_total_cid;
                    ksAndIllTable.Rows[i][all2] = female_total_cid + male_total_cid;

                    ksAndIllTable.Rows[i][female3] = GetBFB(female_ill_lv);
                    ksAndIllTable.Rows[i][male3] = GetBFB(total_ill_lv);
                    ksAndIllTable.Rows[i][all3] = GetBFB(all_total_ill_lv);
                    #endregion
                }


            }

            // Renaming happens only after all rows are filled, because the loop above reads
            // columns by name. Only columns 1 and 2 get new names.
            for (int i = 0; i < ksAndIllTable.Columns.Count; i++)
            {
                if (i == 1)
                {
                    ksAndIllTable.Columns[i].ColumnName = "科室名称";
                }
                if (i == 2)
                {
                    ksAndIllTable.Columns[i].ColumnName = "检查结果";
                }
            }

            // The loop runs from the last row to the first, so RemoveAt does not shift rows that
            // are still to be checked. Findings with 检出数 "0" are dropped.
            for (int i = ksAndIllTable.Rows.Count - 1; i >= 0; i--)
            {
                string count = ksAndIllTable.Rows[i]["检出数"].ToString();
                if (count == "0")
                {
                    ksAndIllTable.Rows.RemoveAt(i);
                }
            }
            // The returned table is the caller's ksAndIllTable itself, now holding the added
            // columns and with rows removed.
            return ksAndIllTable;
        }
        /// <summary>
        /// 取得健康状况统计诊断统计
        /// </summary>
        /// <param name="startDate"></param>
        /// <param name="endDate"></param>
        /// <param name="groupIDString"></param>
        /// <returns></returns>
        public DataTable GetHealthStateTalretec6(String startDate, String endDate, String groupIDString, DataTable ksAndIllTable, string type, string inStr)
        {
            DateTime start = DateTime.Now;
            // The filter is built exactly as in GetHealthStateTalretec5: the same date clauses,
            // the same group IN list, and inStr appended afterwards.
            string con = "";
            string starTimeStr = "";
            string endTimeStr = "";
            if (startDate != "")
            {
                starTimeStr = startDate + " 00:00:00";
            }
            if (endDate != "")
            {
                endTimeStr = endDate + " 23:59:59";
            }
            string time = "";
            if (startDate != "" && endDate != "")
            {
                time = " and (reg_date >= to_date('" + starTimeStr + "','yyyy-MM-dd hh24:mi:ss')  and reg_date <=  to_date('" + endTimeStr + "','yyyy-MM-dd hh24:mi:ss'))";
            }
            else
            {
                if (startDate != "")
                {
                    time = " and (reg_date >= to_date('" + starTimeStr + "','yyyy-MM-dd hh24:mi:ss'))";
                }
                if (endDate != "")
                {
                    time = " and (reg_date <=  to_date('" + endTimeStr + "','yyyy-MM-dd hh24:mi:ss'))";
                }
            }
            con += time;
            if (groupIDString != "")
            {
                con = con + "and group_id in (" + groupIDString + ")";
            }

            DataTable regResult = query.GetTable("select  cid,sex_id,reg_age from  V_FENDAVIO_REG_CLIENT_CHECK_STATE where check_state_id in(3,4,48,49,56) " + con + inStr);

            //总人数

            int tijian_total_cid = query.getCountDistinct(regResult, "cid");

            string ksIDandIllIDTableStr = tools.GetTabelToString(ksAndIllTable);

            for (int i = 0; i < ksAndIllTable.Rows.Count; i++)
            {
                string rows2 = ksAndIllTable.Rows[i][0].ToString().Trim();
                if (rows2.IndexOf("'") > 0)
                {
                    ksAndIllTable.Rows[i][2] = rows2.Replace("'", "’");
                }
            }

            //检出人数

            DataTable yihuanren = new DataTable();

            // This path always fetches every diagnosis record in the cohort, because the per-row
            // filter below matches on diagnose_result alone.
            yihuanren = query.GetTable("select * from V_FENDAVIO_NEW_JKZKHZ_ZD where 1=1  " + con + inStr);
            
            for (int i = 0; i < yihuanren.Rows.Count; i++)
            {
                // diagnose_result gets the same apostrophe swap that Illbody receives in the
                // filters, so matching diagnoses still compare equal.
                string rows2 = yihuanren.Rows[i]["diagnose_result"].ToString().Trim();
                if (rows2.IndexOf("'") > 0)
                {
                    yihuanren.Rows[i]["diagnose_result"] = rows2.Replace("'", "’");
                }
            }


            // The result uses the same four summary columns as GetHealthStateTalretec5, so the
            // pruning loop can read 检出数 the same way.
            ksAndIllTable.Columns.Add("检出数", Type.GetType("System.Int32"));
            ksAndIllTable.Columns.Add("体检总人数", Type.GetType("System.String"));
            ksAndIllTable.Columns.Add("总患病率", Type.GetType("System.String"));
            ksAndIllTable.Columns.Add("人员名单", Type.GetType("System.String"));


            var ageTable = query.GetTable("select age_group_m_id as ageID,down,up,down||'--'||up as updown from kh_age_group_m ");



            // Column 0 holds the diagnosis text here, and there is no department id, so records
            // match on text only.
            for (int i = 0; i < ksAndIllTable.Rows.Count; i++)
            {

                //重组结果列， 添加统计后的列
                string Illbody = ksAndIllTable.Rows[i][0].ToString();
                //患病人数可以 过滤条件子表取值
                DataTable ill1 = query.GetCondisonTable(yihuanren, "diagnose_result ='" + Illbody.Replace("'", "’") + "'");
                string illPerson = tools.GetTabelToString(ill1);//检出人
                int n_ill = query.getCountDistinct(ill1, "cid");//检出数
                // Unlike GetHealthStateTalretec5, an empty cohort leaves the overall rate at 0.
                decimal ill_lvl = new decimal(0);
                if (tijian_total_cid > 0)
                {
                    ill_lvl = Convert.ToDecimal(n_ill) / Convert.ToDecimal(tijian_total_cid);//总体患病率
                }
                ksAndIllTable.Rows[i]["检出数"] = n_ill;
                ksAndIllTable.Rows[i]["体检总人数"] = tijian_total_cid;
                ksAndIllTable.Rows[i]["总患病率"] = GetBFB(ill_lvl);
                ksAndIllTable.Rows[i]["人员名单"] = illPerson;

                //累加
                for (int j = 0; j < ageTable.Rows.Count; j++)
                {
                    int down = Convert.ToInt32(ageTable.Rows[j]["down"]);
                    int up = Convert.ToInt32(ageTable.Rows[j]["up"]);
                    #region columnadd
                    string female1 = "女" + down.ToString() + "至" + up.ToString() + "检出";//count1
                    string female2 = "女" + down.ToString() + "至" + up.ToString() + "参检";//count2
                    string female3 = "女" + down.ToString() + "至" + up.ToString() + "患病率";//count3
                    string male1 = "男" + down.ToString() + "至" + up.ToString() + "检出";//count4
                    string male2 = "男" + down.ToString() + "至" + up.ToString() + "参检";//count5
                    string male3 = "男" + down.ToString() + "至" + up.ToString() + "患病率";//count6
                    string all1 = "总" + down.ToString() + "至" + up.ToString() + "检出";//count13
                    string all2 = "总" + down.ToString() + "至" + up.ToString() + "参检";//count14
                    string all3 = "总" + down.ToString() + "至" + up.ToString() + "患病率";//count15
                    if (i == 0)
                    {
                        ksAndIllTable.Columns.Add(female1, Type.GetType("System.String"));
                        ksAndIllTable.Columns.Add(female2, Type.GetType("System.String"));
                        ksAndIllTable.Columns.Add(female3, Type.GetType("System.String"));

                        ksAndIllTable.Columns.Add(male1, Type.GetType("System.String"));
                        ksAndIllTable.Columns.Add(male2, Type.GetType("System.String"));
                        ksAndIllTable.Columns.Add(male3, Type.GetType("System.String"));

                        ksAndIllTable.Columns.Add(all1, Type.GetType("System.String"));
                        ksAndIllTable.Columns.Add(all2, Type.GetType("System.String"));
                        ksAndIllTable.Columns.Add(all3, Type.GetType("System.String"));
                    }
                    #endregion
                    // There is no ksnameid clause here, so one diagnosis text collects records
                    // from every department.
                    string strWhere = " and diagnose_result='" + Illbody.Replace("'", "’") + "'";
                    string strWheAge = " (reg_age <= " + up + " and reg_age>= " + down + ")"; ;
                    string strWhere1 = strWheAge + "and sex_id = 1 " + strWhere;//条件串，增加年龄
                    string strWhere2 = strWheAge + "and sex_id = 2  " + strWhere;//条件串2，增加年龄
                    string strWhere3 = strWheAge + "and sex_id = 1 ";//条件串3，增加年龄
                    string strWhere4 = strWheAge + "and sex_id = 2 ";//条件串4，增加年龄

                    //取得年龄的条件串，男女总人数
                    int male_total_cid = 0;//男总数
                    int female_total_cid = 0;//女总
                    DataTable resultTable3 = query.GetCondisonTable(regResult, strWhere3);
                    male_total_cid = query.getCountDistinct(resultTable3, "cid");

                    DataTable resultTable4 = query.GetCondisonTable(regResult, strWhere4);
                    female_total_cid = query.getCountDistinct(resultTable4, "cid");

                    //取检出人数，男女，总数
                    DataTable resultTable5 = query.GetCondisonTable(yihuanren, strWhere1);
                    int ill_total_cid = query.getCountDistinct(resultTable5, "cid");//男检出数

                    //男患病率
                    decimal total_ill_lv = new decimal(0);
                    if (male_total_cid != 0)
                    {
                        total_ill_lv = Convert.ToDecimal(ill_total_cid) / Convert.ToDecimal(male_total_cid);//男患病率
                    }

                    DataTable resultTable2 = query.GetCondisonTable(yihuanren, strWhere2);
                    int female_total_ill_cid = query.getCountDistinct(resultTable2, "cid");//检出数女

                    //女患病率
                    decimal female_ill_lv = new decimal(0);
                    if (female_total_cid != 0)
                    {
                        female_ill_lv = Convert.ToDecimal(female_total_ill_cid) / Convert.ToDecimal(female_total_cid);//女患病率
                    }

                    //合计患病率
                    decimal all_total_ill_lv = new decimal(0);
                    // The combined rate again pools counts across both sexes in the band, with 0
                    // when the band has no participants.
                    if (female_total_cid + male_total_cid != 0)
                    {
                        all_total_ill_lv = Convert.ToDecimal(ill_total_cid + female_total_ill_cid) / Convert.ToDecimal(female_total_cid + male_total_cid);
                    }

                    #region assignment
                    ksAndIllTable.Rows[i][male1] = ill_total_cid;
                    ksAndIllTable.Rows[i][female1] = female_total_ill_cid;
                    ksAndIllTable.Rows[i][all1] = ill_total_cid + female_total_ill_cid;

                    ksAndIllTable.Rows[i][male2] = male_total_cid;
                    ksAndIllTable.Rows[i][female2] = female_total_cid;
                    ksAndIllTable.Rows[i][all2] = female_total_cid + male_total_cid;

                    ksAndIllTable.Rows[i][female3] = GetBFB(female_ill_lv);
                    ksAndIllTable.Rows[i][male3] = GetBFB(total_ill_lv);
                    ksAndIllTable.Rows[i][all3] = GetBFB(all_total_ill_lv);
                    #endregion
                }
            }

            // Rows are pruned from the end, as in GetHealthStateTalretec5. This method renames no
            // columns, so column 0 keeps its original name.
            for (int i = ksAndIllTable.Rows.Count - 1; i >= 0; i--)
            {
                string count = ksAndIllTable.Rows[i]["检出数"].ToString();
                if (count == "0")
                {
                    ksAndIllTable.Rows.RemoveAt(i);
                }
            }
            // The caller's table instance is returned, modified in place.
            return ksAndIllTable;
        }
        /// <summary>
        /// 获取 根据团体Id  进行检查统计
        /// </summary>
        public DataTable GetCheckStateJiLin(string groupIDString, string inStr)
        {
            string conditon = "";
            if (groupIDString != "")
            {
                // The group filter selects registrations through their reg_id in
                // V_FENDAVIO_BATCH_REG_BASE rather than by a group column on the view itself.
                conditon = conditon + " and reg_id in (select reg_id from V_FENDAVIO_BATCH_REG_BASE where group_id in (" + groupIDString + "))";
            }
            string sql = "select group_id,gr_batch_id,grbatch ,reg_id,cid,check_state_id,guide_b_state_id from   V_FENDAVIO_tjzk_for_jilin where 1=1";
            sql += conditon;
            // result, without inStr, drives the batch list and the 应检, 已检, 未检 and 注销 counts;
            // result2, with inStr, drives only the 检中 and 检完 counts.
            DataTable result = query.GetTable(sql);//整个人的条件
            DataTable result2 = query.GetTable(sql + inStr);//子表单位条件
            DataView dataview1 = result.DefaultView;
            // ToTable with distinct true gives one row per distinct group_id, gr_batch_id and
            // grbatch combination, which is one output row per batch.
            DataTable batchTable = dataview1.ToTable(true, "group_id", "gr_batch_id", "grbatch");
            batchTable.Columns.Add("分组", Type.GetType("System.String"));
            batchTable.Columns.Add("团体名称", Type.GetType("System.String"));
            batchTable.Columns.Add("应检人次", Type.GetType("System.String"));
            batchTable.Columns.Add("已检人次", Type.GetType("System.String"));
            batchTable.Columns.Add("未检人次", Type.GetType("System.String"));
            batchTable.Columns.Add("注销人次", Type.GetType("System.String"));
            batchTable.Columns.Add("检中人次", Type.GetType("System.String"));
            batchTable.Columns.Add("检完人次", Type.GetType("System.String"));
            batchTable.Columns.Add("检中+检完", Type.GetType("System.String"));

            for (int i = 0; i < batchTable.Rows.Count; i++)
            {
                int group_id = Convert.ToInt32(batchTable.Rows[i]["group_id"]);
                int gr_batch_id = Convert.ToInt32(batchTable.Rows[i]["gr_batch_id"]);
                int grbatch = Convert.ToInt32(batchTable.Rows[i]["grbatch"]);
                // Each batch makes a separate database call for its group's full name.
                string group_name = query.GetScalar("select get_group_all_name_by_id(" + group_id + ") from dual");
                // Rows are matched on gr_batch_id only, so a batch id shared by two groups would
                // count both groups' registrations in each row.
                DataTable fenzu = query.GetCondisonTable(result, "gr_batch_id = " + gr_batch_id);
                int yingjian = fenzu.Rows.Count;
                DataTable yinPai = query.GetCondisonTable(fenzu, "guide_b_state_id  = 3");
                int zhuxiao = yinPai.Rows.Count;//团体撤销 取消预约
                DataTable guochengZhong = query.GetCondisonTable(fenzu, "guide_b_state_id  <> 3");//过程中 『注冊』『登記』『取消体檢』『体检完成』
                int guochengZhong_count = guochengZhong.Rows.Count;
                DataTable weipai = query.GetCondisonTable(guochengZhong, "check_state_id  =23");//未审核
                int weiji = weipai.Rows.Count;//未检
                // 已检 is the rows not in guide state 3, less those in check state 23. For example,
                // 10 rows with 2 in guide state 3 and 1 of the other 8 in check state 23 give 应检
                // 10, 注销 2, 未检 1 and 已检 7.
                int yiji = guochengZhong_count - weiji; //已检 过程中 - 未检

                // The same exclusions are applied to result2, so 检中+检完 equals 已检 only when inStr
                // removes no rows of the batch. Within that set, check state 3 counts as 检中 and
                // the rest as 检完.
                DataTable jiancen = query.GetCondisonTable(result2, "gr_batch_id = " + gr_batch_id + " and guide_b_state_id <> 3 and check_state_id  <> 23 ");//检中+检完
                int jiancen_total = jiancen.Rows.Count;
                DataTable jiancenZhong = query.GetCondisonTable(jiancen, "check_state_id = 3");
                int jiancenZhong_count = jiancenZhong.Rows.Count;
                int jiancenOver_count = jiancen_total - jiancenZhong_count;

                batchTable.Rows[i]["分组"] = "分组";
                batchTable.Rows[i]["团体名称"] = group_name;
                batchTable.Rows[i]["应检人次"] = yingjian;
                batchTable.Rows[i]["已检人次"] = yiji;
                batchTable.Rows[i]["未检人次"] = weiji;
                batchTable.Rows[i]["注销人次"] = zhuxiao;
                batchTable.Rows[i]["检中人次"] = jiancenZhong_count;
                batchTable.Rows[i]["检完人次"] = jiancenOver_count;
                batchTable.Rows[i]["检中+检完"] = jiancen_total;
            }

            // The first three columns are renamed only after the loop, because the loop reads them
            // by their query names.
            batchTable.Columns[0].ColumnName = "团体id";
            batchTable.Columns[1].ColumnName = "批次id";
            batchTable.Columns[2].ColumnName = "批次名称";
            return batchTable;
        }
        /// <summary>
        /// 获取 根据团体Id  进行检查统计
        /// </summary>
        public DataTable GetCheckStateJiLin_Ywy(string groupIDString, string inStr,int WorkId)
        {
            string conditon = "";
            if (groupIDString != "")
            {
                conditon = conditon + " and reg_id in (select reg_id from V_FENDAVIO_BATCH_REG_BASE where group_id in (" + groupIDString + "))";
            }
            string sql = "select group_id,gr_batch_id,grbatch ,reg_id,cid,check_state_id,guide_b_state_id from   V_FENDAVIO_tjzk_for_jilin where 1=1";
            sql += conditon;   
            // The clerk restriction is added to sql before both queries run, so result and result2
            // keep only registrations whose clerk_code equals the worker_name of the worker with
            // WorkId.
            sql += string.Format(" and reg_id in (select reg_id from tj_reg_clerk u where u.clerk_code=(select t.worker_name from jb_worker_lst t where t.worker_id={0}))  ",WorkId);
            DataTable result = query.GetTable(sql);//整个人的条件
            
            DataTable result2 = query.GetTable(sql + inStr);//子表单位条件
            DataView dataview1 = result.DefaultView;
            // From here on the method repeats GetCheckStateJiLin step for step on the
            // clerk-restricted rows.
            DataTable batchTable = dataview1.ToTable(true, "group_id", "gr_batch_id", "grbatch");
            batchTable.Columns.Add("分组", Type.GetType("System.String"));
            batchTable.Columns.Add("团体名称", Type.GetType("System.String"));
            batchTable.Columns.Add("应检人次", Type.GetType("System.String"));
            batchTable.Columns.Add("已检人次", Type.GetType("System.String"));
            batchTable.Columns.Add("未检人次", Type.GetType("System.String"));
            batchTable.Columns.Add("注销人次", Type.GetType("System.String"));
            batchTable.Columns.Add("检中人次", Type.GetType("System.String"));
            batchTable.Columns.Add("检完人次", Type.GetType("System.String"));
            batchTable.Columns.Add("检中+检完", Type.GetType("System.String"));

            for (int i = 0; i < batchTable.Rows.Count; i++)
            {
                int group_id = Convert.ToInt32(batchTable.Rows[i]["group_id"]);
                int gr_batch_id = Convert.ToInt32(batchTable.Rows[i]["gr_batch_id"]);
                int grbatch = Convert.ToInt32(batchTable.Rows[i]["grbatch"]);
                string group_name = query.GetScalar("select get_group_all_name_by_id(" + group_id + ") from dual");
                DataTable fenzu = query.GetCondisonTable(result, "gr_batch_id = " + gr_batch_id);
                int yingjian = fenzu.Rows.Count;
                DataTable yinPai = query.GetCondisonTable(fenzu, "guide_b_state_id  = 3");
                int zhuxiao = yinPai.Rows.Count;//团体撤销 取消预约
                DataTable guochengZhong = query.GetCondisonTable(fenzu, "guide_b_state_id  <> 3");//过程中 『注冊』『登記』『取消体檢』『体检完成』
                int guochengZhong_count = guochengZhong.Rows.Count;
                DataTable weipai = query.GetCondisonTable(guochengZhong, "check_state_id  =23");//未审核
                int weiji = weipai.Rows.Count;//未检
                int yiji = guochengZhong_count - weiji; //已检 过程中 - 未检

                DataTable jiancen = query.GetCondisonTable(result2, "gr_batch_id = " + gr_batch_id + " and guide_b_state_id <> 3 and check_state_id  <> 23 ");//检中+检完
                int jiancen_total = jiancen.Rows.Count;
                DataTable jiancenZhong = query.GetCondisonTable(jiancen, "check_state_id = 3");
                int jiancenZhong_count = jiancenZhong.Rows.Count;
                int jiancenOver_count = jiancen_total - jiancenZhong_count;

                batchTable.Rows[i]["分组"] = "分组";
                batchTable.Rows[i]["团体名称"] = group_name;
                batchTable.Rows[i]["应检人次"] = yingjian;
                batchTable.Rows[i]["已检人次"] = yiji;
                batchTable.Rows[i]["未检人次"] = weiji;
                batchTable.Rows[i]["注销人次"] = zhuxiao;
                batchTable.Rows[i]["检中人次"] = jiancenZhong_count;
                batchTable.Rows[i]["检完人次"] = jiancenOver_count;
                batchTable.Rows[i]["检中+检完"] = jiancen_total;
            }

            batchTable.Columns[0].ColumnName = "团体id";
            batchTable.Columns[1].ColumnName = "批次id";
            batchTable.Columns[2].ColumnName = "批次名称";
            return batchTable;
        }

        /// <summary>
        /// 获取 团体Id 对应得名称
        /// </summary>
        public DataTable addAllGroupName(DataTable table)
        {
            // The incoming table must already have group_id and dwID columns; both new columns are
            // filled from one in-memory lookup table.
            table.Columns.Add("单位名称", Type.GetType("System.String"));
            table.Columns.Add("体检跟随团体", Type.GetType("System.String"));
            DataTable zuzhiDataTable = query.GetTable("select group_id,allName from v_fendavio_all_groupName");
            for (int i = 0; i < table.Rows.Count; i++)
            {
                int group_id_Custom2 = 0;
                // With a group_id present, 体检跟随团体 gets that group's full name. Otherwise group_id
                // is overwritten with dwID and 体检跟随团体 stays DBNull.
                if (!table.Rows[i]["group_id"].ToString().Trim().Equals(""))
                {
                    int group_id = Convert.ToInt32(table.Rows[i]["group_id"]);
                    string zhuti_all_name = query.GetConditionScalar(zuzhiDataTable, "allName", "group_id = " + group_id);
                    table.Rows[i]["体检跟随团体"] = zhuti_all_name;
                }
                else
                {
                    group_id_Custom2 = Convert.ToInt32(table.Rows[i]["dwID"]);
                    table.Rows[i]["group_id"] = group_id_Custom2;
                }
                // dwID is read for every row, so an empty or null dwID makes Convert.ToInt32
                // throw, whatever branch ran above.
                group_id_Custom2 = Convert.ToInt32(table.Rows[i]["dwID"]);
                string customer2_all_name = query.GetConditionScalar(zuzhiDataTable, "allName", "group_id = " + group_id_Custom2);
                table.Rows[i]["单位名称"] = customer2_all_name;
            }

            return table;
        }


        public void HeBingCid(int zhuCid, string FuCids)
        {
            // Each call opens its own OracleDataAccess connection and closes it after the
            // procedure returns.
            OracleDataAccess oda = new OracleDataAccess();
            string flag = "0";
            QueryParameterCollection inputParams = new QueryParameterCollection();
            inputParams.Add("p_zhuCid", zhuCid, DbType.Int32);
            // FuCids goes to the procedure as one string, and the procedure decides how to split
            // it.
            inputParams.Add("p_fuCids", FuCids, DbType.String);
            inputParams.Add("p_flag", flag, DbType.String);
            // p_flag is declared as an output parameter with room for 100 characters, so the
            // procedure can report its outcome there.
            inputParams["p_flag"].Direction = ParameterDirection.Output;
            inputParams["p_flag"].Size = 100;

            oda.Open();
            int count = oda.ExecuteNonQuery(CommandType.StoredProcedure, "HeBingCids", inputParams);
            // The flag is read after execution; the procedure reports success with "0".
            flag = inputParams["p_flag"].Value.ToString();

            oda.Close();
            // Any flag other than "0" raises MyException after the connection has been closed.
            if (flag != "0")
                throw new MyException("合并失败");
        }

        public DataTable GetUserInfoByRegId(int reg_Id)
        {
            // In Oracle an empty string is NULL and DECODE treats two NULLs as equal, so a missing
            // reg_age falls back to the age computed from the client's birthday.
            string sql = "select tj_regist.barcode,jb_sex_lst.sex_name,decode(tj_regist.reg_age, '',get_age_by_bir(kh_client.birthday),tj_regist.reg_age) as reg_age";
           sql += "             ,get_mobile_by_cid(kh_client.cid) as mobile";
           // These are inner joins, so a registration with no client row or no sex row returns an
           // empty table.
           sql += "             from tj_regist inner join kh_client  on tj_regist.cid = kh_client.cid";
           sql += "             inner";
           sql += "             join jb_sex_lst on kh_client.sex_id = jb_sex_lst.sex_id";
           sql += "             where tj_regist.reg_id = " + reg_Id;
            return query.GetTable(sql);
        }
        public DataTable GetAllIlls()
        {
            string sql = "select report_m_iils_id,ills_name";
            sql += " from report_m_iils";
            // Only illnesses flagged with query_use = 1 are returned.
            sql += "  where query_use = 1 ";
            return query.GetTable(sql);
        }
    }
}
