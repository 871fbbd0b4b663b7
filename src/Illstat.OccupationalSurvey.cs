/*
 * Builds wide, spreadsheet-style DataTables from physical exam data, plus two flat result lists.
 * The two GetHeng methods work the same way. They first add fixed columns and one or more header
 * rows that hold display labels. Then they add a column for each department and check item found
 * by a shared SQL filter, and fill one row per registration by running DataTable.Select on tables
 * fetched in advance with query.GetTable. GetHengCheckItemGroupBeijing3 also passes back, through
 * its ref parameters, two tables of column spans, and GetCellComTable computes the second one from
 * the finished table's second header row. The GetCheckResult010309 methods append a
 * caller-supplied filter to a per-item result query and return the table produced by
 * addAllGroupName.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Collections;

namespace CheckUpBF
{
    public partial class Illstat
    {
        /// <summary>
        /// Builds the occupational exam report. The result has one label row, then one row per
        /// registration that matches regids, a comma-separated list of numeric registration ids,
        /// and the optional date range. startDate and endDate must fit the yyyy-MM-dd part of the
        /// to_date format below, because a time of day is added to each.
        /// </summary>
        public System.Data.DataTable GetHengCheckItemGroupForZyb(string regids, string startDate, string endDate)
        {
            // Holds the registration filter fragment. It is appended to every query below, so it
            // must either be empty or start with " and".
            string sql = "";
            if (regids.Trim() != "")
            {
                string[] regid_liststr = regids.Split(',');
                for (int r = 0; r < regid_liststr.Length; r++)
                {
                    // Each id is parsed as a long with the invariant culture and written back. Any
                    // entry that is not a whole number, including an empty entry from "1,,2",
                    // throws FormatException. Only digit strings therefore reach the SQL text, and
                    // any spaces around commas are dropped.
                    regid_liststr[r] = long.Parse(regid_liststr[r].Trim(), System.Globalization.CultureInfo.InvariantCulture).ToString(System.Globalization.CultureInfo.InvariantCulture);
                }
                regids = string.Join(",", regid_liststr);
                string regidWhere = string.Empty;
                // Counts the blocks of 1000 ids. For example, 2500 ids give Math.Ceiling(2.5) = 3
                // blocks.
                double number = Math.Ceiling(Convert.ToDouble(regid_liststr.Length) / 1000);

                // Oracle rejects an IN list of more than 1000 expressions. Larger lists are
                // therefore split into several IN clauses joined with OR.
                if (regid_liststr.Length <= 1000)
                {
                    sql = string.Format(" and reg_id in ({0}) ", regids);
                }
                else
                {
                    for (int m = 0; m < number; m++)
                    {
                        string regidsss = string.Empty;
                        // Collects ids from index 1000*m up to at most 1000*(m+1)-1. With 2500 ids
                        // and m = 2, i runs from 2000 to 2499, and the last-index branch removes
                        // the trailing comma.
                        for (int i = 1000 * m; i < regid_liststr.Length; i++)
                        {
                            regidsss += regid_liststr[i];
                            regidsss += ",";
                            // The block is full, so its trailing comma is dropped and the block
                            // ends early.
                            if (i == 1000 * (m + 1) - 1)
                            {
                                regidsss = regidsss.Remove(regidsss.Length - 1);
                                break;
                            }
                            if (i == regid_liststr.Length - 1)
                            {
                                regidsss = regidsss.Remove(regidsss.Length - 1);
                            }
                        }
                        if (m == 0)
                        {
                            regidWhere += string.Format(" and (reg_id in ({0})", regidsss);
                        }
                        else
                        {
                            regidWhere += string.Format(" or reg_id in ({0})", regidsss);
                        }
                    }
                    sql = regidWhere + ")";
                }
            }
            string dateSql = "";
            string dateSql2 = "";
            // The date filter is built only when startDate is non-empty. Single quotes are doubled
            // so each value stays inside its SQL string literal.
            if (startDate != "")
            {
                string start = (startDate ?? "").Replace("'", "''") + " 00:00:00";
                string end = (endDate ?? "").Replace("'", "''") + " 23:59:59";
                // dateSql filters on reg_date and is used with the view queries. dateSql2 applies
                // the same range to tj_regist.create_time through a reg_id subquery, for tables
                // that are filtered by reg_id instead.
                dateSql = " and (reg_date >= to_date('" + start + "','yyyy-MM-dd hh24:mi:ss')  and reg_date <=  to_date('" + end + "','yyyy-MM-dd hh24:mi:ss'))";
                dateSql2 = " and reg_id in( select reg_id from tj_regist where (create_time >= to_date('" + start + "','yyyy-MM-dd hh24:mi:ss')  and create_time <=  to_date('" + end + "','yyyy-MM-dd hh24:mi:ss')))";
            }
            // The fixed columns come first. The Chinese-named columns use their label as both the
            // column key and the header text.
            System.Data.DataTable retTable = new System.Data.DataTable();
            retTable.Columns.Add("ccode", typeof(string));
            retTable.Columns.Add("barcode", typeof(string));
            retTable.Columns.Add("groupss", typeof(string));
            retTable.Columns.Add("grouptj", typeof(string));
            retTable.Columns.Add("name", typeof(string));
            retTable.Columns.Add("sexName", typeof(string));
            retTable.Columns.Add("regAge", typeof(string));

            retTable.Columns.Add("工号", typeof(string));
            retTable.Columns.Add("总工龄", typeof(string));
            retTable.Columns.Add("接害工龄", typeof(string));
            retTable.Columns.Add("有害因素", typeof(string));
            retTable.Columns.Add("工种", typeof(string));
            retTable.Columns.Add("车间", typeof(string));
            retTable.Columns.Add("类别", typeof(string));
            retTable.Columns.Add("职业禁忌", typeof(string));
            retTable.Columns.Add("identity_card", typeof(string));

            retTable.Columns.Add("class", typeof(string));
            retTable.Columns.Add("checkTime", typeof(string));
            retTable.Columns.Add("meal", typeof(string));

            System.Data.DataRow newRow = retTable.NewRow();
            newRow["ccode"] = "档案号";
            newRow["barcode"] = "体检号";
            newRow["groupss"] = "所属单位";
            newRow["grouptj"] = "体检跟随团体";
            newRow["name"] = "姓名";
            newRow["sexName"] = "性别";
            newRow["regAge"] = "年龄";

            newRow["工号"] = "工号";
            newRow["总工龄"] = "总工龄";
            newRow["接害工龄"] = "接害工龄";
            newRow["有害因素"] = "有害因素";
            newRow["工种"] = "工种";
            newRow["车间"] = "车间";
            newRow["类别"] = "类别";
            newRow["职业禁忌"] = "职业禁忌";
            newRow["identity_card"] = "身份证";

            newRow["class"] = "级别";
            newRow["checkTime"] = "体检时间";
            newRow["meal"] = "体检套餐";

            // One row per registration, inner-joined to its kh_client_zyb record, so registrations
            // without such a record are left out. The wz_zdb subqueries turn the stored codes for
            // worker type, workshop and industry type into names.
            string term = " select ccode,reg_age,class_name,meal_name, reg_id,get_group_all_name_by_id(group_id) as group_name_all_tj,\r\n                get_group_all_name_by_id(group_id_ss) as group_name_all_ss, barcode,name,sex_name,reg_age,identity_card,\r\n                (select min(time) from tj_reg_time where check_state_id =3 and reg_id =base.reg_id ) as check_time \r\n                ,zyb.workercode,zyb.workyears,zyb.harmfulyears\r\n                ,(select NAME  from wz_zdb where WZ_ZDFLB_ID =10001 and WZ_ZDB_ID = zyb.workertype ) as workertype\r\n                ,(select NAME  from wz_zdb where WZ_ZDFLB_ID =10002 and WZ_ZDB_ID = zyb.workshop ) as workshop\r\n                ,(select NAME  from wz_zdb where WZ_ZDFLB_ID =10003 and WZ_ZDB_ID = zyb.industrytype ) as industrytype\r\n                ,zyb.harmfulfactors,zyb.taboo\r\n                from v_fendavio_reg_client_base_hx base\r\n                inner join kh_client_zyb zyb on base.reg_id=zyb.regid\r\n                where 1=1 " + sql + dateSql;

            // All lookups are fetched once here and filtered in memory for each registration.
            // Ttable3 maps harmful-factor ids to names, Ttable1 lists checked items, and Ttable2
            // lists departments in ksplace order. Ttable4 holds department summaries, and Ttable5
            // holds item results. Ttable6 holds the main conclusions and advice, and it uses the
            // registration filter only.
            System.Data.DataTable Ttable = query.GetTable(term);
            System.Data.DataTable Ttable3 = query.GetTable(" select WZ_ZDB_ID,NAME  from wz_zdb where WZ_ZDFLB_ID =10004 ");

            System.Data.DataTable Ttable1 = query.GetTable("select distinct(item_id),item_name,ksplace,ksnameid,ksname from V_TJ_CHECK_ITEMS_hengxiang where 1=1" + sql + dateSql + "and is_checked = 1 order by ksplace");
            System.Data.DataTable Ttable2 = query.GetTable("select distinct ksnameid,ksname,ksplace from V_TJ_CHECK_ITEMS_hengxiang where 1=1" + sql + dateSql + "and is_checked = 1 order by ksplace");
            System.Data.DataTable Ttable4 = query.GetTable("select a.reg_id,a.item_id, b.sum_content from tj_ks_summary a ,tj_ks_sumary_detail b where a.ks_summary_id = b.ks_summary_id" + sql + dateSql2);
            System.Data.DataTable Ttable5 = query.GetTable(" select t.reg_id,t.item_id,t.check_rusult,t.check_result_flag_id,get_kstypename_by_item_id(t.item_id) as kstype,xm.result_type_id from tj_check_item t inner join xm_item xm on t.item_id = xm.item_id where t.is_checked = 1 " + sql + dateSql2);
            System.Data.DataTable Ttable6 = query.GetTable("select (select reg_id from zj_main_check where mc_id=t.mc_id) reg_id, mc_id,check_result,advice from zj_mc_detail t where mc_id in(select mc_id from zj_main_check where 1=1 " + sql + ")");

            // Column order follows the order they are added. Each department gets a label column,
            // then its item columns, then a "sum" + ksnameid summary column. Columns.Add throws
            // DuplicateNameException if an item_id appears under two departments or matches a
            // department id.
            for (int k = 0; k < Ttable2.Rows.Count; k++)
            {
                int ksnameid = Convert.ToInt32(Ttable2.Rows[k]["ksnameid"]);
                string ksname = Ttable2.Rows[k]["ksname"].ToString();

                // The department column carries only the label in the header row. Data rows leave
                // it empty.
                retTable.Columns.Add(ksnameid.ToString(), typeof(string));
                newRow[ksnameid.ToString()] = ksname;

                System.Data.DataRow[] tew = Ttable1.Select("ksnameid = " + ksnameid);
                if (tew.Length != 0)
                {
                    for (int l = 0; l < tew.Length; l++)
                    {
                        string com_id = tew[l]["item_id"].ToString();
                        string com_name = tew[l]["item_name"].ToString();

                        retTable.Columns.Add(com_id, typeof(string));
                        newRow[com_id] = com_name;

                    }
                    // The summary column exists only for departments where Ttable1 has at least
                    // one item. The row loop below writes "sum" + ksnameid for every department in
                    // Ttable2.
                    retTable.Columns.Add("sum" + ksnameid, typeof(string));
                    newRow["sum" + ksnameid] = ksname + "小结";
                }

            }



            retTable.Columns.Add("总检", typeof(string));
            newRow["总检"] = "总检与建议";

            retTable.Rows.Add(newRow);

            // One output row for each registration returned by the main query.
            for (int i = 0; i < Ttable.Rows.Count; i++)
            {
                // Records which department ids already have their summary written in this row, so
                // each summary cell is filled once.
                ArrayList aa = new ArrayList();
                System.Data.DataRow newRow1 = retTable.NewRow();
                int reg_id = Convert.ToInt32(Ttable.Rows[i]["reg_id"]);

                newRow1["ccode"] = Ttable.Rows[i]["ccode"].ToString();
                newRow1["barcode"] = "[" + Ttable.Rows[i]["barcode"].ToString() + "]";
                newRow1["groupss"] = Ttable.Rows[i]["group_name_all_ss"].ToString();
                newRow1["grouptj"] = Ttable.Rows[i]["group_name_all_tj"].ToString();
                newRow1["name"] = Ttable.Rows[i]["name"].ToString();
                newRow1["sexName"] = Ttable.Rows[i]["sex_name"].ToString();
                newRow1["regAge"] = Ttable.Rows[i]["reg_age"].ToString();
                newRow1["工号"] = Ttable.Rows[i]["workercode"].ToString();
                newRow1["总工龄"] = Ttable.Rows[i]["workyears"].ToString();
                newRow1["接害工龄"] = Ttable.Rows[i]["harmfulyears"].ToString();
                newRow1["工种"] = Ttable.Rows[i]["workertype"].ToString();
                newRow1["车间"] = Ttable.Rows[i]["workshop"].ToString();
                newRow1["类别"] = Ttable.Rows[i]["industrytype"].ToString();
                newRow1["职业禁忌"] = Ttable.Rows[i]["taboo"].ToString();
                // harmfulfactors holds semicolon-separated dictionary ids. Each id is looked up in
                // Ttable3, and the names are joined with commas. For example, "12;15;" gives
                // "name12,name15": the empty entry after the last semicolon is skipped, and ids
                // with no match are dropped. If no id resolves, the cell stays DBNull.
                string hf = Ttable.Rows[i]["harmfulfactors"].ToString().Trim();
                if (hf != string.Empty)
                {
                    string[] xx = hf.Split(';');
                    string xxx = string.Empty;
                    for (int j = 0; j < xx.Length; j++)
                    {
                        string factorId = xx[j].Trim();
                        if (factorId == string.Empty)
                        {
                            continue;
                        }
                        System.Data.DataRow[] factorRows = Ttable3.Select(" WZ_ZDB_ID=" + xx[j].Trim() + " ");
                        if (factorRows.Length != 0)
                        {
                            xxx += factorRows[0]["NAME"].ToString().Trim();
                            xxx += ",";
                        }
                    }
                    if (xxx != string.Empty)
                    {
                        // Removes the comma that follows the last resolved name.
                        xxx = xxx.Remove(xxx.Length - 1);
                        newRow1["有害因素"] = xxx;
                    }
                }

                newRow1["identity_card"] = "[" + Ttable.Rows[i]["identity_card"].ToString() + "]";
                newRow1["class"] = Ttable.Rows[i]["class_name"].ToString();
                newRow1["checkTime"] = "[" + Ttable.Rows[i]["check_time"].ToString() + "]";
                newRow1["meal"] = Ttable.Rows[i]["meal_name"].ToString();

                for (int k = 0; k < Ttable2.Rows.Count; k++)
                {
                    int ksnameid = Convert.ToInt32(Ttable2.Rows[k]["ksnameid"]);

                    if (!aa.Contains(ksnameid))
                    {
                        // Summaries are matched by comparing the summary table's item_id with the
                        // department id. Every matching sum_content is kept and followed by ";",
                        // so two summaries give "A;B;". No match leaves an empty string.
                        System.Data.DataRow[] er = Ttable4.Select("reg_id = " + reg_id + "and item_id =" + ksnameid);

                        string srt = "";
                        for (int j = 0; j < er.Length; j++)
                        {
                            srt += er[j]["sum_content"].ToString() + ";";
                        }
                        newRow1["sum" + ksnameid] = srt;
                        aa.Add(ksnameid);
                    }

                }

                // For each item column, only the first result row for this registration and item
                // is used.
                for (int k = 0; k < Ttable1.Rows.Count; k++)
                {
                    string item_id = Ttable1.Rows[k]["item_id"].ToString();
                    string condition = "reg_id=" + reg_id + "and item_id=" + Convert.ToInt32(item_id);
                    System.Data.DataRow[] sad = Ttable5.Select(condition);
                    if (sad.Length != 0)
                    {
                        // Items from the department type "临床" with result_type_id 3 always show
                        // the raw result text. For other items, flag 1 is shown as "正常", and any
                        // other flag shows the raw result.
                        if ((sad[0]["kstype"].ToString().Trim() == "临床") && (sad[0]["result_type_id"].ToString().Trim() == "3"))
                        {
                            newRow1[item_id] = sad[0]["check_rusult"].ToString();
                        }
                        else
                        {
                            newRow1[item_id] = (sad[0]["check_result_flag_id"].ToString().Trim() == "1") ? "正常" : sad[0]["check_rusult"].ToString();
                        }
                    }
                }
                // Each main conclusion becomes "result：advice" followed by a newline, in the order
                // Ttable6.Select returns them.
                string zjString = "";
                System.Data.DataRow[] rr = Ttable6.Select("reg_id = " + reg_id);
                for (int t = 0; t < rr.Length; t++)
                {
                    zjString = zjString + rr[t]["check_result"].ToString() + "：" + rr[t]["advice"].ToString() + "\n";
                }
                newRow1["总检"] = zjString;

                retTable.Rows.Add(newRow1);

            }
            return retTable;
        }
        /// <summary>
        /// Builds the report with three header rows and then one row per registration. instr is a
        /// ready SQL fragment appended to every query, and itemStr, when non-empty, narrows the
        /// item, department, result and doctor queries. flagTable receives one (a, b) pair per
        /// department with items. flagTable2 receives the spans that GetCellComTable finds.
        /// checkTable supplies the abnormal-item and advice text for each reg_id.
        /// </summary>
        public System.Data.DataTable GetHengCheckItemGroupBeijing3(string instr, string itemStr, ref System.Data.DataTable flagTable, ref System.Data.DataTable flagTable2, System.Data.DataTable checkTable)
        {
            string sql = instr;
            string dateSql3 = "";
            string dateSql4 = "";
            #region 创建返回表
            DataTable retTable = new System.Data.DataTable();
            retTable.Columns.Add("groupss", typeof(string));//所属单位
            retTable.Columns.Add("grouptj", typeof(string));//体检跟随团体
            retTable.Columns.Add("level", typeof(string));//级别
            retTable.Columns.Add("mealName", typeof(string));//体检套餐
            retTable.Columns.Add("barcode", typeof(string));//体检号
            retTable.Columns.Add("name", typeof(string));//姓名 
            retTable.Columns.Add("sexName", typeof(string));//性别
            retTable.Columns.Add("identity_card", typeof(string));//身份证
            retTable.Columns.Add("regAge", typeof(string));//登记时年龄
            retTable.Columns.Add("marriage", typeof(string));//婚否
            retTable.Columns.Add("mobile", typeof(string));//手机
            retTable.Columns.Add("telephone", typeof(string));//联系电话
            retTable.Columns.Add("address", typeof(string));//地址
            retTable.Columns.Add("ccode", typeof(string));//档案号
            retTable.Columns.Add("checkTime", typeof(string));//体检时间
            retTable.Columns.Add("McTime", typeof(string));//主检时间

            // Collects the department spans: a is one more than the running count before the
            // department's columns, and b is the count after its summary column.
            System.Data.DataTable flagTable1 = new System.Data.DataTable();
            flagTable1.Columns.Add("a", typeof(int));
            flagTable1.Columns.Add("b", typeof(int));

            System.Data.DataRow newRow = retTable.NewRow();
            newRow["groupss"] = "所属单位";
            newRow["grouptj"] = "体检跟随团体";
            newRow["level"] = "级别";
            newRow["mealName"] = "体检套餐";
            newRow["barcode"] = "体检号";
            newRow["name"] = "姓名";
            newRow["sexName"] = "性别";
            newRow["identity_card"] = "身份证";
            newRow["regAge"] = "登记时年龄";
            newRow["marriage"] = "婚否";
            newRow["mobile"] = "手机";
            newRow["telephone"] = "联系电话";
            newRow["address"] = "地址";
            newRow["ccode"] = "档案号";
            newRow["checkTime"] = "体检时间";
            newRow["mcTime"] = "主检时间";

            System.Data.DataRow newRow1 = retTable.NewRow();
            newRow1["groupss"] = "";
            newRow1["grouptj"] = "";
            newRow1["level"] = "";
            newRow1["mealName"] = "";
            newRow1["barcode"] = "";
            newRow1["name"] = "";
            newRow1["sexName"] = "";
            newRow1["identity_card"] = "";
            newRow1["regAge"] = "";
            newRow1["marriage"] = "";
            newRow1["mobile"] = "";
            newRow1["telephone"] = "";
            newRow1["address"] = "";
            newRow1["ccode"] = "";
            newRow1["checkTime"] = "";
            newRow1["mcTime"] = "";

            System.Data.DataRow newRow2 = retTable.NewRow();
            newRow2["groupss"] = "";
            newRow2["grouptj"] = "";
            newRow2["level"] = "";
            newRow2["mealName"] = "";
            newRow2["barcode"] = "";
            newRow2["name"] = "";
            newRow2["sexName"] = "";
            newRow2["identity_card"] = "";
            newRow2["regAge"] = "";
            newRow2["marriage"] = "";
            newRow2["mobile"] = "";
            newRow2["telephone"] = "";
            newRow2["address"] = "";
            newRow2["ccode"] = "";
            newRow2["checkTime"] = "";
            newRow2["mcTime"] = "";
            #endregion

            // The main per-registration query. mc_date is formatted as yyyy-mm-dd text.
            System.Data.DataTable Ttable = query.GetTable("select reg_id,get_group_all_name_by_id(group_id) as group_name_all_tj,get_group_all_name_by_id(group_id_ss) as group_name_all_ss, barcode,name,sex_name,reg_age,identity_card,(select min(time) from tj_reg_time where check_state_id =3 and reg_id =v_fendavio_reg_client_base_hx.reg_id ) as check_time ,to_char(mc_date,'yyyy-mm-dd') as mc_date,CLASS_NAME,meal_name,marriage,mobile,telephone,address,ccode from v_fendavio_reg_client_base_hx where 1=1" + sql + dateSql3);
            System.Data.DataTable Ttable1 = query.GetTable("select distinct com_id,com_name,item_id,item_name,ksplace,ksnameid,ksname from V_TJ_CHECK_ITEMS_hengxiang where 1=1" + sql + dateSql3 + "and is_checked = 1 order by ksplace");
            System.Data.DataTable Ttable2 = query.GetTable("select distinct ksnameid,ksname,ksplace from V_TJ_CHECK_ITEMS_hengxiang where 1=1" + sql + dateSql3 + "and is_checked = 1 order by ksplace");
            System.Data.DataTable Ttable3 = query.GetTable("  select reg_id,item_id,check_rusult from tj_check_item where 1=1 and is_checked = 1 " + sql + dateSql4);
            System.Data.DataTable Ttable4 = query.GetTable("select reg_id, worker_name from V_FENDAVIO_ZJ_MAIN_CHECK where 1=1" + sql + dateSql3);

            // With itemStr set, the item, department, result and doctor queries are run again with
            // the extra filter, and the new results replace the ones just fetched.
            if (itemStr != "")
            {
                Ttable1 = query.GetTable("select distinct com_id,com_name,item_id,item_name,ksplace,ksnameid,ksname from V_TJ_CHECK_ITEMS_hengxiang where 1=1" + sql + dateSql3 + itemStr + "and is_checked = 1  order by ksplace");
                Ttable2 = query.GetTable("select distinct ksnameid,ksname,ksplace from V_TJ_CHECK_ITEMS_hengxiang where 1=1" + sql + dateSql3 + itemStr + "and is_checked = 1 order by ksplace");
                Ttable3 = query.GetTable("  select reg_id,item_id,check_rusult from tj_check_item where 1=1 and is_checked = 1 " + sql + dateSql4 + itemStr);
                Ttable4 = query.GetTable("select reg_id, worker_name from V_FENDAVIO_ZJ_MAIN_CHECK where 1=1" + sql + dateSql3 + itemStr);
            }

            // Department summaries, joined to jb_worker_lst through modify_by to get the doctor's
            // real_name.
            System.Data.DataTable Ttable5 = query.GetTable("select a.reg_id,a.item_id, b.sum_content,c.real_name from tj_ks_summary a ,tj_ks_sumary_detail b,jb_worker_lst c where a.ks_summary_id = b.ks_summary_id and a.modify_by =c.worker_id" + sql + dateSql4);

            // count starts at 17, and every item or summary column adds one. For example, a first
            // department with 3 items records a = 18 and then b = 21. The next department then
            // starts at a = 22.
            int count = 17;
            for (int k = 0; k < Ttable2.Rows.Count; k++)
            {
                System.Data.DataRow newRow4 = flagTable1.NewRow();
                newRow4["a"] = count + 1;
                int ksnameid = Convert.ToInt32(Ttable2.Rows[k]["ksnameid"]);
                string ksname = Ttable2.Rows[k]["ksname"].ToString();

                System.Data.DataRow[] tew = Ttable1.Select("ksnameid = " + ksnameid);
                if (tew.Length != 0)
                {
                    for (int l = 0; l < tew.Length; l++)
                    {
                        string com_id = tew[l]["com_id"].ToString();
                        string com_name = tew[l]["com_name"].ToString();
                        string item_id = tew[l]["item_id"].ToString();
                        string item_name = tew[l]["item_name"].ToString();

                        // The key combines com_id and item_id, so the same item under two
                        // combinations gets two columns. A repeated pair makes Columns.Add throw.
                        string columnName = com_id + "-" + item_id;
                        retTable.Columns.Add(columnName, typeof(string));
                        newRow1[columnName] = item_name;
                        newRow[columnName] = ksname;
                        newRow2[columnName] = com_name;
                        count++;
                    }
                    retTable.Columns.Add("sum" + ksnameid, typeof(string));
                    newRow1["sum" + ksnameid] = ksname + "小结及医生";
                    count++;
                    newRow4["b"] = count;
                    flagTable1.Rows.Add(newRow4);
                }

            }
            // These two columns come after all dynamic columns. Their labels are set only in the
            // first header row.
            retTable.Columns.Add("ycItems", typeof(string));
            retTable.Columns.Add("mcAdvice", typeof(string));

            newRow["ycItems"] = "异常项目和结果";
            newRow["mcAdvice"] = "主检建议和医生";
            retTable.Rows.Add(newRow);
            retTable.Rows.Add(newRow2);
            retTable.Rows.Add(newRow1);




            // Data rows begin at row index 3, after the three header rows.
            for (int i = 0; i < Ttable.Rows.Count; i++)
            {
                ArrayList aa = new ArrayList();
                System.Data.DataRow newRow3 = retTable.NewRow();
                int reg_id = Convert.ToInt32(Ttable.Rows[i]["reg_id"]);

                newRow3["groupss"] = Ttable.Rows[i]["group_name_all_ss"].ToString();
                newRow3["grouptj"] = Ttable.Rows[i]["group_name_all_tj"].ToString();
                newRow3["level"] = Ttable.Rows[i]["CLASS_NAME"].ToString();
                newRow3["mealName"] = Ttable.Rows[i]["meal_name"].ToString();
                newRow3["barcode"] = Ttable.Rows[i]["barcode"].ToString();
                newRow3["name"] = Ttable.Rows[i]["name"].ToString();
                newRow3["sexName"] = Ttable.Rows[i]["sex_name"].ToString();
                newRow3["identity_card"] = Ttable.Rows[i]["identity_card"].ToString();
                newRow3["regAge"] = Ttable.Rows[i]["reg_age"].ToString();
                newRow3["marriage"] = Ttable.Rows[i]["marriage"].ToString();
                newRow3["mobile"] = Ttable.Rows[i]["mobile"].ToString();
                newRow3["telephone"] = Ttable.Rows[i]["telephone"].ToString();
                newRow3["address"] = Ttable.Rows[i]["address"].ToString();
                newRow3["ccode"] = Ttable.Rows[i]["ccode"].ToString();
                newRow3["checkTime"] = Ttable.Rows[i]["check_time"].ToString();
                newRow3["mcTime"] = Ttable.Rows[i]["mc_date"].ToString();
                for (int k = 0; k < Ttable2.Rows.Count; k++)
                {
                    int ksnameid = Convert.ToInt32(Ttable2.Rows[k]["ksnameid"]);

                    if (!aa.Contains(ksnameid))
                    {
                        // Matching summary texts are joined with ";" and stripped of line breaks.
                        // The doctor name comes from the last matching row, and " 医生:" plus that
                        // name is added only when some summary text was found.
                        System.Data.DataRow[] er = Ttable5.Select("reg_id = " + reg_id + "and item_id =" + ksnameid);

                        string srt = "";
                        string srt1 = "";
                        for (int j = 0; j < er.Length; j++)
                        {
                            srt += er[j]["sum_content"].ToString() + ";";
                            srt1 = er[j]["real_name"].ToString();
                        }
                        newRow3["sum" + ksnameid] = srt.Replace("\n", "").Replace("\r", "");
                        if (srt != "")
                        {
                            newRow3["sum" + ksnameid] += " 医生:" + srt1;
                        }
                        aa.Add(ksnameid);
                    }
                }

                // Results are matched on reg_id and item_id only. An item shown under two
                // combinations therefore gets the same first result in both columns.
                for (int k = 0; k < Ttable1.Rows.Count; k++)
                {
                    string com_id = Ttable1.Rows[k]["com_id"].ToString();
                    string item_id = Ttable1.Rows[k]["item_id"].ToString();
                    string columnName = com_id + "-" + item_id;
                    string condition = "reg_id=" + reg_id + "and item_id=" + Convert.ToInt32(item_id);
                    System.Data.DataRow[] aas = Ttable3.Select(condition);
                    if (aas.Length != 0)
                    {
                        newRow3[columnName] = aas[0]["check_rusult"].ToString();
                    }
                }

                // The abnormal items and advice come from checkTable, and the main-check doctor
                // from Ttable4, each looked up by reg_id. Line breaks are removed from the text,
                // and the advice is followed by the doctor label and name.
                string yc = query.GetConditionScalar(checkTable, "异常项目和结果", "reg_id = " + reg_id);
                string Mczj = query.GetConditionScalar(checkTable, "检查结果及主检建议", "reg_id = " + reg_id);
                string Mcys = query.GetConditionScalar(Ttable4, "worker_name", "reg_id = " + reg_id);
                yc = yc.Replace("\n", "").Replace("\r", "");
                newRow3["ycItems"] = yc;
                Mczj = Mczj.Replace("\n", "").Replace("\r", "");
                newRow3["mcAdvice"] = Mczj + "主检医生：" + Mcys;

                retTable.Rows.Add(newRow3);
            }
            // The ref outputs are set only after every row is in place. GetCellComTable reads
            // header row 1, so it must be given the finished table.
            flagTable = flagTable1;
            flagTable2 = GetCellComTable(retTable);
            return retTable;
        }
        /// <summary>
        /// Scans row 1 of the table from column index 16 and records runs of adjacent columns that
        /// share the same non-empty name. Each run is stored as a = first index + 2 and b = last
        /// index + 2. For example, if columns 16 and 17 are both named "X" and column 18 holds
        /// another name, the run gives (18, 19). Empty names are skipped, and so is a name whose
        /// neighbours on both sides are empty.
        /// </summary>
        public System.Data.DataTable GetCellComTable(System.Data.DataTable retTable)
        {
            System.Data.DataTable retTable1 = new System.Data.DataTable();
            retTable1.Columns.Add("a", typeof(int));
            retTable1.Columns.Add("b", typeof(int));
            int start = 16;
            int end = 16;
            int kk = 16;
            while (kk < retTable.Columns.Count)
            {
                string currentname = retTable.Rows[1][kk].ToString();
                string ago1name = retTable.Rows[1][kk - 1].ToString();
                if (currentname == "")
                {
                    kk++;
                    continue;
                }
                string next1name = "";
                if (!(kk == retTable.Columns.Count))
                {
                    next1name = retTable.Rows[1][kk + 1].ToString();
                    if ((next1name == "") && (ago1name == ""))
                    {
                        kk++;
                        continue;
                    }
                }
                // A name that differs from the column to its left starts a new run. A name that
                // matches it extends the current run's end.
                if (currentname != ago1name)
                {
                    start = kk + 2;
                }
                else
                {
                    end = kk + 2;
                }
                // The run is recorded when the next column's name differs.
                if (currentname != next1name)
                {
                    System.Data.DataRow newRow1 = retTable1.NewRow();
                    newRow1["a"] = start;
                    newRow1["b"] = end;
                    retTable1.Rows.Add(newRow1);
                }
                kk++;
            }
            return retTable1;
        }
        /// <summary>
        /// Returns one row per check item result, with the columns aliased to Chinese display
        /// names. group_id, dwid and reg_id keep their own names. inStr is appended after "where
        /// 1=1", so it must start with " and".
        /// </summary>
        public System.Data.DataTable GetCheckResult010309(string inStr)
        {
            string term = "select name 姓名,ccode 客户编号,sex_name as 性别,reg_age as 年龄, marriage_type_name as 婚否,telephone as 联系电话,barcode 预约单号,item_name as 项目名称,check_rusult as 检查结果,memo as 参考范围,result_state as 结果状态,state as 是否正常,  reg_date as 登记日期, meal_name as 套餐名称,modify_time as 项目体检日期,group_id,dwid,reg_id from v_fendavio_check_item_state_tjjgcx a where 1=1 ";
            term += inStr;
            System.Data.DataTable retTable = query.GetTable(term);
            return addAllGroupName(retTable);
        }
        /// <summary>
        /// Same query as GetCheckResult010309, restricted to registrations that are linked in
        /// tt_gr_batchl_reg to a batch id in strPiciList. That list is placed inside IN(...) as
        /// given. reg_id, memo and modify_time are qualified with a.
        /// </summary>
        public System.Data.DataTable GetCheckResult010309_Pici(string inStr, string strPiciList)
        {
            string term = @"select name 姓名,ccode 客户编号,sex_name as 性别,reg_age as 年龄, marriage_type_name as 婚否,telephone as 联系电话,barcode 预约单号,item_name as 项目名称,
                           check_rusult as 检查结果,a.memo as 参考范围,result_state as 结果状态,state as 是否正常,  reg_date as 登记日期, meal_name as 套餐名称,
                           a.modify_time as 项目体检日期,group_id,dwid,a.reg_id from v_fendavio_check_item_state_tjjgcx a 
                            inner join tt_gr_batchl_reg  on  a.Reg_Id = tt_gr_batchl_reg.Reg_Id 
                           where 1=1 
                           and tt_gr_batchl_reg.gr_batch_id in(" + strPiciList + ") ";
            term += inStr;
            System.Data.DataTable retTable = query.GetTable(term);
            return addAllGroupName(retTable);
        }
        /// <summary>
        /// Multiplies by 100 and rounds to 2 decimals with Math.Round's default to-even rule. For
        /// example, 0.123456 gives 12.35, while 0.000125 gives 0.0125, which rounds to 0.01.
        /// </summary>
        private decimal GetBFB(decimal dec)
        {
            dec = dec * 100;
            dec = Math.Round(dec, 2);
            return dec;
        }
    }
}
