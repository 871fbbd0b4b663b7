/*
 * Builds disease-prevalence rankings and per-disease patient lists for a health-check report,
 * using SQL assembled as strings against an Oracle database. Each public method first calls
 * GetRangeStrNew, which clears the come_person table and refills it with the registration ids that
 * match the date, batch or group, sex and age filters. It then returns a fragment that limits
 * later queries to those ids. GetAllIll counts sufferers per disease, works out each disease's
 * examined population, divides to get a rate and sorts by it. illPersonList lists the matching
 * people for one disease.
 */
using System;
using CommonAccess;
using CheckUpBE;
using CheckUpBF;
using System.Data;
using Websharp.Data;

namespace CheckUpBF
{
    /// <summary>
    /// 疾病排名
    /// </summary>
    public class NewIllPaiMin
    {
        /// <summary>
        /// Runs the read queries (GetTable, GetInt), while the delete and insert on come_person go
        /// through oda.
        /// </summary>
        private QueryBF query;
        private string rangStr;
        private OracleDataAccess oda;

        public NewIllPaiMin()
        {
            query = new QueryBF();
            oda = new OracleDataAccess();
        }

        //转义SQL字符串中的单引号
        private static string EscapeSql(string value)
        {
            // Doubles each single quote so an input such as 2020-01-01' stays inside its SQL
            // literal; null is returned as null.
            return value == null ? null : value.Replace("'", "''");
        }

        #region 获取范围语句

        //获取范围语句
        private string GetRangeStr(string startDate, string endDate, int groupID, int batchID, int sexID,int ageDown,int ageUp)
        {
            string rangStr = "";
            string groupStr = "";
            if (batchID != 0)//批次
            {
                groupStr = "and gr_batch_id = " + batchID;
            }
            else
            {
                if (groupID != 0)
                {
                    GroupPayQueryBF gpq = new GroupPayQueryBF();
                    string idStr = gpq.getItSlefAndChilder(groupID);
                    groupStr = groupStr + "and group_id in " + idStr;
                }
            }

            string rangStr1 = "";
            string rangStr2 = "";
            if (startDate != "")
            {
                string starDate = EscapeSql(startDate) + " 00:00:00";
                string enDate = EscapeSql(endDate) + " 23:59:59";
                rangStr1 = " and (time >= to_date('" + starDate + "','yyyy-MM-dd hh24:mi:ss')  and time <=  to_date('"
                    + enDate + "','yyyy-MM-dd hh24:mi:ss'))";
                rangStr2 = " and (create_time >= to_date('" + starDate + "','yyyy-MM-dd hh24:mi:ss')  and create_time <=  to_date('"
                    + enDate + "','yyyy-MM-dd hh24:mi:ss'))";
            }

            string retrStr = "select reg_id from tj_reg_time where check_state_id  in(47)";
            retrStr += rangStr1;
            retrStr = retrStr + "union  select distinct reg_id  from tj_ks_summary where 1=1 " + rangStr2;
            string retrStr2 = "select distinct reg_id from (" + retrStr + ")";

            rangStr = groupStr + " and reg_id in (" + retrStr2 + ")";
            if (sexID != 0)
                rangStr = rangStr + "and sex_id = " + sexID;

            //年龄
            if (ageDown != 0 && ageUp != 0)
            {
                rangStr = rangStr + "and (cid in(select cid from kh_client where get_age_by_bir(birthday) >= "
                    + ageDown + " and get_age_by_bir(birthday)<= " + ageUp + "))";
            }
            else
            {
                if (ageDown != 0)
                {
                    rangStr = rangStr + "and (cid in(select cid from kh_client where get_age_by_bir(birthday) >= "
                        + ageDown + "))";
                }
                if (ageUp != 0)
                {
                    rangStr = rangStr + "and (cid in(select cid from kh_client where get_age_by_bir(birthday) <= "
                        + ageUp + "))";
                }
            }

            return rangStr;
        }

        #endregion 获取范围语句

        #region 数据集获取

        //获取患病率排名
        public DataTable GetAllIll(string startDate, string endDate, int groupID, int batchID, int sexID,int ageDown,int ageUp)
        {
            // Must run before the queries below, since it repopulates the come_person table that
            // rangStr refers to.
            string rangStr = GetRangeStrNew(startDate, endDate, groupID, batchID, sexID,ageDown,ageUp);
            // Gives one row per registration, and ordering by cid keeps a person's several visits
            // next to each other, which the collapsing loop further down depends on.
            string sql1 = "select  distinct (reg_id),cid from v_new_reg_base where 1=1 " + rangStr + " order by cid";//所有参检人员

            DataTable doctorList = query.GetTable(sql1);//参检人数
            int djrs = doctorList.Rows.Count;
            //总人数
            string sql7 = "select count( distinct (cid)) from v_new_reg_base where 1=1 " + rangStr;
            // Counts distinct people rather than registrations, so someone checked twice counts
            // once; this is the default denominator for every disease.
            int zrs = query.GetInt(sql7);

            // Sufferers are counted by distinct cid per ill_id, so repeat visits by the same
            // person add nothing.
            string sql2 = "select ill_id,ills_name as 疾病名称,count(distinct (cid)) as 患病人数 from v_check_result_ill where 1=1 ";
            sql2 = sql2 + rangStr + " group by ill_id,ills_name";
            DataTable dt = query.GetTable(sql2);

            dt.Columns.Add("参检数", typeof(System.String));
            dt.Columns.Add("患病率", typeof(decimal));
            dt.Columns.Add("同类人群", typeof(string));

            for (int i = 0; i < dt.Rows.Count; i++)
            {
                // Ordinary diseases use the overall headcount; type-1 diseases replace it below
                // with the number of people actually examined on their items.
                int cjs = zrs;
                int ill_id = Convert.ToInt32(dt.Rows[i]["ill_id"]);
                int hbrs = Convert.ToInt32(dt.Rows[i]["患病人数"]);
                //最新的计算代谢综合征的逻辑
                string sql13 = "select ills_name,ills_type_id,sicken_rate from report_m_iils where report_m_iils_id = " + ill_id;
                DataTable dt1 = query.GetTable(sql13);
                // Expects a report_m_iils row for every ill_id; with none, Rows[0] throws and the
                // whole ranking fails.
                string ills_name = dt1.Rows[0]["ills_name"].ToString();
                string ills_type_id = dt1.Rows[0]["ills_type_id"].ToString();


                // Type-1 diseases are rated only against people who took the related check items
                // listed in report_m_iils_coms.
                if (ills_type_id == "1")
                {
                    //代谢综合征的检验项目   糖化 高血压，腰围
                    string sql12 = "select com_id from report_m_iils_coms where report_m_iils_id  = " + ill_id;
                    DataTable comDT = query.GetTable(sql12);
                    // leap counts examined people, and tempzrs holds the previous row's cid for
                    // the repeat-visit check.
                    int leap = 0;
                    int tempzrs = 0;
                    for (int j = 0; j < doctorList.Rows.Count; j++)
                    {
                        bool flag = false;
                        int regid = Convert.ToInt32(doctorList.Rows[j]["reg_id"]);
                        int cid = Convert.ToInt32(doctorList.Rows[j]["cid"]);

                        for (int k = 0; k < comDT.Rows.Count; k++)
                        {
                            int comID = Convert.ToInt32(comDT.Rows[k]["com_id"]);
                            //查询item_id是否有记录
                            int countnum = query.GetInt("select count(reg_id) from v_tj_person_meal where reg_id = " + regid + " and com_id = " + comID + " and is_checked in(1,2)");
                            // 代谢综合征 needs every listed item checked: the first item with no record
                            // stops the loop with flag false, and an empty item list also leaves
                            // flag false.
                            if (ills_name == "代谢综合征")
                            {
                                if (countnum == 0)
                                {
                                    flag = false;
                                    break;
                                }
                                else
                                {
                                    flag = true;
                                }
                            }
                            else
                            {
                                // Other type-1 diseases accept the person as soon as one item has
                                // exactly one checked record.
                                if (countnum == 1)
                                {
                                    flag = true;
                                    break;
                                }
                            }
                        }

                        if (flag == true)//已经检查
                        {
                            // Only compares with the previous row's cid; sql1 orders doctorList by
                            // cid, so a person's repeat visits sit next to each other and collapse
                            // to one person.
                            if (tempzrs != cid)//一个人体检多次，折算成1次
                            {
                                leap = leap + 1;
                            }
                        }
                        // Example: flagged rows with cid 5, 5, 7 give leap values of 1, 1, 2.
                        tempzrs = cid;
                    }

                    cjs = leap;
                }

                decimal hbl = 0;
                // With no examined people the rate stays 0 instead of dividing by zero; otherwise,
                // for example, 12 sufferers over 48 examined gives 0.25, a fraction rather than a
                // percentage.
                if (cjs != 0)
                    hbl = Convert.ToDecimal(hbrs) / Convert.ToDecimal(cjs);

                dt.Rows[i]["参检数"] = cjs;
                dt.Rows[i]["患病率"] = hbl;
                // 同类人群 holds the disease's stored reference rate, copied as text.
                dt.Rows[i]["同类人群"] = dt1.Rows[0]["sicken_rate"].ToString();
            }


            //疾病排序
            DataView aDv = dt.DefaultView;
            // Sorting the view does not reorder dt itself; ToTable copies the rows out in sorted
            // order.
            aDv.Sort = "患病率 desc";

            return aDv.ToTable();
        }



        //疾病名单
        public DataTable illPersonList(string startDate, string endDate, int groupID, int batchID, int illID, int sexID,int ageDown,int ageUp)
        {
            // Fills come_person with the range of its own arguments, as GetAllIll does.
            string rangStr = GetRangeStrNew(startDate, endDate, groupID, batchID, sexID, ageDown, ageUp);
            // rangStr is appended after the ill_id condition, so it has to begin with " and".
            string sql1 = "select  barcode as 体检号,check_result as 体检结果, name as 姓名, sex_name as 性别, get_age_by_bir(birthday) as 年龄, marriage_type_name as 婚否, telephone as 联系电话,meal_name as 套餐, reg_id, group_id, "
                +" get_group_all_name_by_id(GROUP_ID) as 团体名称, "
                + " reg_date as 登记日期,reg_check_time as 体检时间, mc_date as 主检日期,cid as 档案号  from V_CHECK_RESULT_ILL_client where 1=1 and ill_id = " + illID;
            sql1 = sql1 + rangStr;

            DataTable dt = query.GetTable(sql1);
            return dt;
        }

        #endregion 数据集获取

        #region 保留小数点

        //保留两位小数点

        private decimal GetBFB(decimal dec)
        {
            dec = dec * 100;
            dec = Math.Round(dec, 2);
            return dec;
        }

        #endregion 保留小数点

        //获取范围字段new
        private string GetRangeStrNew(string startDate, string endDate, int groupID, int batchID, int sexID, int ageDown, int ageUp)
        {
            //清空来体检的人员表
            oda.Open();
            // Empties come_person before refilling it, so every call replaces the session's
            // previous attendee set (each session keeps its own rows there); GetAllIll and
            // illPersonList both read from it.
            oda.ExecuteNonQuery("delete come_person");
            // The delete and the later insert each open and close the connection on their own.
            oda.Close();

            string rangStr = "";
            string groupStr = "";
            // A nonzero batch id takes precedence and the group filter is then ignored; a group
            // filter covers the group and its children via getItSlefAndChilder.
            if (batchID != 0)//批次
            {
                groupStr = " and gr_batch_id = " + batchID;
            }
            else
            {
                if (groupID != 0)
                {
                    GroupPayQueryBF gpq = new GroupPayQueryBF();
                    string idStr = gpq.getItSlefAndChilder(groupID);
                    groupStr = groupStr + " and group_id in " + idStr;
                }
            }

            string rangStr1 = "";
            string rangStr2 = "";
            // An empty startDate drops all date limits, and endDate is then not used. Dates are
            // expected as yyyy-MM-dd, and the bounds cover the whole of both end days.
            if (startDate != "")
            {
                string starDate = EscapeSql(startDate) + " 00:00:00";
                string enDate = EscapeSql(endDate) + " 23:59:59";
                rangStr1 = " and (time >= to_date('" + starDate + "','yyyy-MM-dd hh24:mi:ss')  and time <=  to_date('"
                    + enDate + "','yyyy-MM-dd hh24:mi:ss'))";
                rangStr2 = " and (create_time >= to_date('" + starDate + "','yyyy-MM-dd hh24:mi:ss')  and create_time <=  to_date('"
                    + enDate + "','yyyy-MM-dd hh24:mi:ss'))";
            }

            //实际检查的范围
            string retrStr = "select reg_id from v_fendavio_come_person  where 1=1 " + groupStr;
            if (sexID != 0)
                retrStr = retrStr + "and sex_id = " + sexID;
            //年龄
            if (ageDown != 0 && ageUp != 0)
            {
                retrStr = retrStr + "and (cid in(select cid from kh_client where get_age_by_bir(birthday) >= "
                    + ageDown + " and get_age_by_bir(birthday)<= " + ageUp + "))";
            }
            else
            {
                if (ageDown != 0)
                {
                    retrStr = retrStr + "and (cid in(select cid from kh_client where get_age_by_bir(birthday) >= "
                        + ageDown + "))";
                }
                if (ageUp != 0)
                {
                    retrStr = retrStr + "and (cid in(select cid from kh_client where get_age_by_bir(birthday) <= "
                        + ageUp + "))";
                }
            }

            // A registration falls in the date range if its registration, reg-time or
            // department-summary timestamp does; union merges the three id sets.
            string retrStr1 = "select reg_id from tj_regist where 1= 1" + rangStr2;
            string retrStr3 = "select reg_id   from tj_reg_time where 1=1 " + rangStr1;
            string retrStr4 = "select reg_id   from tj_ks_summary where 1=1 " + rangStr2;

            string retrStr2 = " select distinct reg_id from(" + retrStr1 + " union " + retrStr3 + " union " + retrStr4 + ")";


            // Keeps only the date-matched ids that also pass the person filters.
            retrStr2 = retrStr2 + "where  reg_id in (" + retrStr + ")";

            //写入表
            string sqlCome = "insert into come_person" + retrStr2;

            oda.Open();

            // The insert names no columns, so the single reg_id select has to match come_person's
            // column layout.
            oda.ExecuteNonQuery(sqlCome);

            oda.Close();


            // Callers append this after "where 1=1", so later queries filter by the ids just
            // written.
            rangStr = " and reg_id in (select reg_id from come_person)";

            return rangStr;
        }
    }
}
