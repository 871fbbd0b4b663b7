/*
 * Builds physical-exam export tables with one row per registrant and one column per checked item,
 * per department summary and, in three of the four exports, per main-check conclusion. Each export
 * runs several queries that share one reg_id filter fragment (instr) and optional date fragments,
 * then pivots the results in memory. It first creates a title row of Chinese headings, then adds
 * dynamic columns per department and item, then fills each registrant row with DataTable.Select
 * lookups. ToIdList normalizes comma-separated ids before they are spliced into SQL text.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using LogHelper;
using System.Data.OracleClient;
using System.Data;
using Common;
using System.Collections;

namespace CheckUpBF
{
    public partial class Illstat
    {
        /// <summary>
        /// Normalizes a comma-separated id list. Each part is trimmed, parsed as a long under the
        /// invariant culture and written back, so " 12, +007" becomes "12,7". Order and duplicates
        /// are kept. An empty part, as in "1,,2" or a trailing comma, or any non-integer text makes
        /// long.Parse throw FormatException. A value outside the long range throws
        /// OverflowException. The output therefore holds only digits, an optional minus sign and
        /// commas. A null list throws on Split.
        /// </summary>
        private static string ToIdList(string ids)
        {
            string[] parts = ids.Split(',');
            for (int i = 0; i < parts.Length; i++)
            {
                parts[i] = long.Parse(parts[i].Trim(), System.Globalization.NumberStyles.Integer, System.Globalization.CultureInfo.InvariantCulture)
                    .ToString(System.Globalization.CultureInfo.InvariantCulture);
            }
            return string.Join(",", parts);
        }
        /// <summary>
        /// 获取团体导出数据 横向调查
        /// </summary>
        public DataTable GetHengCheckItemGroupBeijing(string groupIDStr, string startDate, string endDate)
        {
            //时间限制
            string sqlTimeInclude = "";
            // Restricts a query to registrations that belong to a batch of one of the given
            // groups. It starts with " and" because it is appended after "where 1=1" or after an
            // existing join condition. The same fragment goes into the item, result and summary
            // queries, so reg_id must resolve in each of them.
            string instr = " and reg_id in (select distinct reg_id from tt_gr_batchl_reg where gr_batch_id in "
                 + "(select gr_batch_id from tt_gr_batch where group_id in (" + ToIdList(groupIDStr) + ")))";
            string sqlTimeInclude2 = "";
            // Date fragments are built only when startDate is not the empty string; otherwise both
            // stay empty and no date limit applies. A null startDate still enters this branch and
            // is treated as empty text by the ?? below.
            if (startDate != "")
            {
                // Single quotes are doubled so the text stays inside the SQL literal. The appended
                // times widen the range to whole days: a yyyy-MM-dd start becomes 00:00:00 of that
                // day and the end becomes 23:59:59, so registrations on the end day are included.
                // The hh24 mask matches these 24-hour times.
                string startDate2 = (startDate ?? "").Replace("'", "''") + " 00:00:00";
                string endDate2 = (endDate ?? "").Replace("'", "''") + " 23:59:59";
                // sqlTimeInclude compares reg_date and goes with the client and item queries.
                // sqlTimeInclude2 filters through a reg_id subquery on tj_regist.create_time and
                // goes with the summary and result queries.
                sqlTimeInclude = " and (reg_date >= to_date('" + startDate2
                           + "','yyyy-MM-dd hh24:mi:ss')  and reg_date <=  to_date('" + endDate2
                           + "','yyyy-MM-dd hh24:mi:ss'))";
                sqlTimeInclude2 = " and reg_id in( select reg_id from tj_regist where (create_time >= to_date('" + startDate2
                          + "','yyyy-MM-dd hh24:mi:ss')  and create_time <=  to_date('" + endDate2
                          + "','yyyy-MM-dd hh24:mi:ss')))";
            }
            // Fixed columns come first, and the department, item and summary columns are appended
            // later in ksplace order, so the fixed block always leads the export.
            DataTable dt = new DataTable();
            dt.Columns.Add("groupss", typeof(string));
            dt.Columns.Add("grouptj", typeof(string));
            dt.Columns.Add("name", typeof(string));
            dt.Columns.Add("sexName", typeof(string));
            dt.Columns.Add("identity_card", typeof(string));
            dt.Columns.Add("checkTime", typeof(string));
            // drTitle is the heading row. It receives titles for the dynamic columns added below
            // even though it was created before them, and it is added to the table only after all
            // columns exist.
            DataRow drTitle = dt.NewRow();
            drTitle["groupss"] = "所属单位";
            drTitle["grouptj"] = "体检跟随团体";
            drTitle["name"] = "姓名";
            drTitle["sexName"] = "性别";
            drTitle["identity_card"] = "身份证";
            drTitle["checkTime"] = "体检时间";


            //受检者 group_id 对应编号和 group_name 名称
            DataTable dtClient = query.GetTable("select reg_id,get_group_all_name_by_id(group_id) as group_name_all_tj,get_group_all_name_by_id(group_id_ss) as group_name_all_ss, barcode,name,sex_name,reg_age,identity_card,(select min(time) from tj_reg_time where check_state_id =3 and reg_id =v_fendavio_reg_client_base_hx.reg_id ) as check_time from v_fendavio_reg_client_base_hx where 1=1" + instr + sqlTimeInclude);
            //项目名称 ksid 和 ks_name 名称
            DataTable dtItem = query.GetTable("select distinct(item_id),item_name,ksplace,ksnameid,ksname from V_TJ_CHECK_ITEMS_hengxiang where 1=1" + instr + sqlTimeInclude + "and is_checked = 1 order by ksplace");
            // Departments in ksplace order drive the column order. This query and dtItem read the
            // same view with the same filters, so every department listed here has its items in
            // dtItem.
            DataTable dtKs = query.GetTable("select distinct ksnameid,ksname,ksplace from V_TJ_CHECK_ITEMS_hengxiang where 1=1" + instr + sqlTimeInclude + "and is_checked = 1 order by ksplace");
            //科室小结
            DataTable dtSummart = query.GetTable("select a.reg_id,a.item_id, b.sum_content from tj_ks_summary a ,tj_ks_sumary_detail b where a.ks_summary_id = b.ks_summary_id" + instr + sqlTimeInclude2);
            //检查项目结果
            DataTable dtKsDetail = query.GetTable("  select reg_id,item_id,check_rusult from tj_check_item where 1=1 and is_checked = 1 " + instr + sqlTimeInclude2);
            // For each department, adds a column named by its id that holds the department name in
            // the heading row. Then it adds one column per item id in that department, then "sum"
            // plus the department id. A department 5 with items 101 and 102 yields columns "5",
            // "101", "102", "sum5". Column names must be unique, so a department id equal to an
            // item id, or an item id returned twice, makes Columns.Add throw
            // DuplicateNameException. The department-id column gets only its heading; registrant
            // rows leave it empty.
            for (int i = 0; i < dtKs.Rows.Count; i++)
            {
                int itemKsId = Convert.ToInt32(dtKs.Rows[i]["ksnameid"]);
                string itemKsName = dtKs.Rows[i]["ksname"].ToString();
                dt.Columns.Add(itemKsId.ToString(), typeof(string));
                drTitle[itemKsId.ToString()] = itemKsName;
                //获取每个科室包含的项目名称
                DataRow[] dr = dtItem.Select("ksnameid = " + itemKsId);

                // The summary column is created only for departments that have items. The
                // registrant loop writes "sum" plus the id for every department in dtKs and relies
                // on this column existing.
                if (dr.Length != 0)
                {
                    for (int k = 0; k < dr.Length; k++)
                    {
                        string itemId = dr[k]["item_id"].ToString();
                        string itemName = dr[k]["item_name"].ToString();
                        dt.Columns.Add(itemId, typeof(string));
                        drTitle[itemId] = itemName;
                    }
                    dt.Columns.Add("sum" + itemKsId, typeof(string));
                    drTitle["sum" + itemKsId] = itemKsName + "小结";
                }
            }

            // The heading row is added before any registrant, so it is always row 0 of the
            // returned table.
            dt.Rows.Add(drTitle);

            // Each registrant row copies the fixed fields as text; a null database value becomes
            // an empty string because DBNull.ToString returns "".
            for (int i = 0; i < dtClient.Rows.Count; i++)
            {
                // Holds the department ids already summarized for this registrant, so each "sum"
                // column is written once. A new list is created for every registrant.
                ArrayList id = new ArrayList();

                DataRow drWrite = dt.NewRow();
                // Convert.ToInt32 throws if reg_id is DBNull or does not fit in an int.
                int regid = Convert.ToInt32(dtClient.Rows[i]["reg_id"]);
                drWrite["groupss"] = dtClient.Rows[i]["group_name_all_ss"].ToString();
                drWrite["grouptj"] = dtClient.Rows[i]["group_name_all_tj"].ToString();
                drWrite["name"] = dtClient.Rows[i]["name"].ToString();
                drWrite["sexName"] = dtClient.Rows[i]["sex_name"].ToString();
                drWrite["identity_card"] = dtClient.Rows[i]["identity_card"].ToString();
                drWrite["checkTime"] = dtClient.Rows[i]["check_time"].ToString();
                //科室小结
                for (int j = 0; j < dtKs.Rows.Count; j++)
                {
                    int k = Convert.ToInt32(dtKs.Rows[j]["ksnameid"]);
                    if (!id.Contains(k))
                    {
                        // Summary rows are matched by comparing their item_id with the department
                        // id. Each matching sum_content is joined with a trailing ";", so
                        // summaries "A" and "B" give "A;B;". A registrant without summaries gets
                        // an empty string rather than a null cell.
                        DataRow[] dr2 = dtSummart.Select("reg_id = " + regid + "and item_id =" + k);

                        string ssContent = "";
                        for (int l = 0; l < dr2.Length; l++)
                        {
                            ssContent += dr2[l]["sum_content"].ToString() + ";";
                        }
                        drWrite["sum" + k] = ssContent;
                        id.Add(k);
                    }
                }
                // For every item column, takes the first result row for this registrant and item
                // and ignores any further rows for the same pair. An item without a result leaves
                // its cell null. The item id is converted to int so only a number goes into the
                // filter expression.
                for (int j = 0; j < dtItem.Rows.Count; j++)
                {
                    string k = dtItem.Rows[j]["item_id"].ToString();
                    string strFileter = "reg_id=" + regid + "and item_id=" + Convert.ToInt32(k);
                    DataRow[] dr1 = dtKsDetail.Select(strFileter);
                    if (dr1.Length != 0)
                    {
                        drWrite[k] = dr1[0]["check_rusult"].ToString();
                    }
                }
                // Rows are added in dtClient order, and the client query has no ORDER BY, so the
                // order is whatever the database returns.
                dt.Rows.Add(drWrite);
            }
            return dt;
        }


        /// <summary>
        /// 获取团体导出数据 横向调查
        /// </summary>
        public DataTable GetHengCheckItemGroupBeijing(string instr, string itemStr)
        {
            //时间限制

            string sqlTimeInclude = "";
            // This overload builds no date filter, so both time fragments stay empty. The caller's
            // instr and itemStr are spliced verbatim into the SQL. instr is appended to the
            // client, item, result and summary queries and inside the zj_main_check subquery, so
            // its conditions must be valid in every one of them.
            string sqlTimeInclude2 = "";
            // Same pivot as the group export, with extra fixed columns for level, package, exam
            // number, age, marriage, phones, address, file number and main-check date, plus a
            // final conclusion column.
            DataTable dt = new DataTable();
            dt.Columns.Add("groupss", typeof(string));
            dt.Columns.Add("grouptj", typeof(string));
            dt.Columns.Add("level", typeof(string));
            dt.Columns.Add("mealName", typeof(string));
            dt.Columns.Add("barcode", typeof(string));
            dt.Columns.Add("name", typeof(string));
            dt.Columns.Add("sexName", typeof(string));
            dt.Columns.Add("identity_card", typeof(string));
            dt.Columns.Add("regAge", typeof(string));
            dt.Columns.Add("marriage", typeof(string));
            dt.Columns.Add("mobile", typeof(string));
            dt.Columns.Add("telephone", typeof(string));
            dt.Columns.Add("address", typeof(string));
            dt.Columns.Add("ccode", typeof(string));
            dt.Columns.Add("checkTime", typeof(string));
            dt.Columns.Add("McTime", typeof(string));
            DataRow drTitle = dt.NewRow();
            drTitle["groupss"] = "所属单位";
            drTitle["grouptj"] = "体检跟随团体";
            drTitle["level"] = "级别";
            drTitle["mealName"] = "体检套餐";
            drTitle["barcode"] = "体检号";
            drTitle["name"] = "姓名";
            drTitle["sexName"] = "性别";
            drTitle["identity_card"] = "身份证";
            drTitle["regAge"] = "登记时年龄";
            drTitle["marriage"] = "婚否";
            drTitle["mobile"] = "手机";
            drTitle["telephone"] = "联系电话";
            drTitle["address"] = "地址";
            drTitle["ccode"] = "档案号";
            drTitle["checkTime"] = "体检时间";
            // The column was added as "McTime". DataTable column lookup falls back to a
            // case-insensitive match, so "mcTime" reaches it both here and when registrant rows
            // are filled.
            drTitle["mcTime"] = "主检时间";

            //受检者 group_id 对应编号和 group_name 名称
            DataTable dtClient = query.GetTable("select reg_id,get_group_all_name_by_id(group_id) as group_name_all_tj,get_group_all_name_by_id(group_id_ss) as group_name_all_ss, barcode,name,sex_name,reg_age,identity_card,(select min(time) from tj_reg_time where check_state_id =3 and reg_id =v_fendavio_reg_client_base_hx.reg_id ) as check_time ,to_char(mc_date,'yyyy-mm-dd') as mc_date,CLASS_NAME,meal_name,marriage,mobile,telephone,address,ccode from v_fendavio_reg_client_base_hx where 1=1" + instr + sqlTimeInclude);

            //项目名称 ksid 和 ks_name 名称
            DataTable dtItem = query.GetTable("select distinct(item_id),item_name,ksplace,ksnameid,ksname from V_TJ_CHECK_ITEMS_hengxiang where 1=1" + instr + sqlTimeInclude + "and is_checked = 1 order by ksplace");
            DataTable dtKs = query.GetTable("select distinct ksnameid,ksname,ksplace from V_TJ_CHECK_ITEMS_hengxiang where 1=1" + instr + sqlTimeInclude + "and is_checked = 1 order by ksplace");
            //检查项目结果
            DataTable dtKsDetail = query.GetTable("  select reg_id,item_id,check_rusult from tj_check_item where 1=1 and is_checked = 1 " + instr + sqlTimeInclude2);
            // Reads main-check details for the selected registrations and tags each with its
            // reg_id through a scalar subquery on mc_id. The list of mc_id values is limited by
            // instr applied to zj_main_check.
            DataTable dtKsZj = query.GetTable("select (select reg_id from zj_main_check where mc_id=t.mc_id) reg_id, mc_id,check_result,advice from zj_mc_detail t where mc_id in(select mc_id from zj_main_check where 1=1 " + instr + ")");

            // A non-empty itemStr narrows the items, departments and results by re-running those
            // three queries with itemStr appended and replacing the tables read above. Summaries
            // and main-check details are not narrowed, but only departments left in dtKs get
            // summary columns.
            if (itemStr != "")
            {
                dtItem = query.GetTable("select distinct(item_id),item_name,ksplace,ksnameid,ksname from V_TJ_CHECK_ITEMS_hengxiang where 1=1" + instr + sqlTimeInclude + itemStr + "and is_checked = 1  order by ksplace");
                dtKs = query.GetTable("select distinct ksnameid,ksname,ksplace from V_TJ_CHECK_ITEMS_hengxiang where 1=1" + instr + sqlTimeInclude + itemStr + "and is_checked = 1 order by ksplace");
                dtKsDetail = query.GetTable("  select reg_id,item_id,check_rusult from tj_check_item where 1=1 and is_checked = 1 " + instr + sqlTimeInclude2 + itemStr);
            }
            //科室小结
            DataTable dtSummart = query.GetTable("select a.reg_id,a.item_id, b.sum_content from tj_ks_summary a ,tj_ks_sumary_detail b where a.ks_summary_id = b.ks_summary_id" + instr + sqlTimeInclude2);

            // Builds the same department, item and summary columns as the group export, from the
            // possibly narrowed dtKs and dtItem.
            for (int i = 0; i < dtKs.Rows.Count; i++)
            {
                int itemKsId = Convert.ToInt32(dtKs.Rows[i]["ksnameid"]);
                string itemKsName = dtKs.Rows[i]["ksname"].ToString();
                dt.Columns.Add(itemKsId.ToString(), typeof(string));
                drTitle[itemKsId.ToString()] = itemKsName;
                //获取每个科室包含的项目名称
                DataRow[] dr = dtItem.Select("ksnameid = " + itemKsId);

                if (dr.Length != 0)
                {
                    for (int k = 0; k < dr.Length; k++)
                    {
                        string itemId = dr[k]["item_id"].ToString();
                        string itemName = dr[k]["item_name"].ToString();
                        dt.Columns.Add(itemId, typeof(string));
                        drTitle[itemId] = itemName;
                    }
                    dt.Columns.Add("sum" + itemKsId, typeof(string));
                    drTitle["sum" + itemKsId] = itemKsName + "小结";
                }
            }

            //总检
            dt.Columns.Add("总检", typeof(string));
            // The conclusion column is added after every department group, so it is always the
            // last column.
            drTitle["总检"] = "总检与建议";

            dt.Rows.Add(drTitle);

            // One row per registrant; dynamic cells that no lookup writes stay null.
            for (int i = 0; i < dtClient.Rows.Count; i++)
            {
                ArrayList id = new ArrayList();

                DataRow drWrite = dt.NewRow();
                int regid = Convert.ToInt32(dtClient.Rows[i]["reg_id"]);
                drWrite["groupss"] = dtClient.Rows[i]["group_name_all_ss"].ToString();
                drWrite["grouptj"] = dtClient.Rows[i]["group_name_all_tj"].ToString();
                drWrite["level"] = dtClient.Rows[i]["CLASS_NAME"].ToString();
                drWrite["mealName"] = dtClient.Rows[i]["meal_name"].ToString();
                drWrite["barcode"] = dtClient.Rows[i]["barcode"].ToString();
                drWrite["name"] = dtClient.Rows[i]["name"].ToString();
                drWrite["sexName"] = dtClient.Rows[i]["sex_name"].ToString();
                drWrite["identity_card"] = dtClient.Rows[i]["identity_card"].ToString();
                drWrite["regAge"] = dtClient.Rows[i]["reg_age"].ToString();
                drWrite["marriage"] = dtClient.Rows[i]["marriage"].ToString();
                drWrite["mobile"] = dtClient.Rows[i]["mobile"].ToString();
                drWrite["telephone"] = dtClient.Rows[i]["telephone"].ToString();
                drWrite["address"] = dtClient.Rows[i]["address"].ToString();
                drWrite["ccode"] = dtClient.Rows[i]["ccode"].ToString();
                drWrite["checkTime"] = dtClient.Rows[i]["check_time"].ToString();
                drWrite["mcTime"] = dtClient.Rows[i]["mc_date"].ToString();
                //科室小结
                for (int j = 0; j < dtKs.Rows.Count; j++)
                {
                    int k = Convert.ToInt32(dtKs.Rows[j]["ksnameid"]);
                    if (!id.Contains(k))
                    {
                        DataRow[] dr2 = dtSummart.Select("reg_id = " + regid + "and item_id =" + k);

                        string ssContent = "";
                        for (int l = 0; l < dr2.Length; l++)
                        {
                            ssContent += dr2[l]["sum_content"].ToString() + ";";
                        }
                        drWrite["sum" + k] = ssContent;
                        id.Add(k);
                    }
                }
                for (int j = 0; j < dtItem.Rows.Count; j++)
                {
                    string k = dtItem.Rows[j]["item_id"].ToString();
                    string strFileter = "reg_id=" + regid + "and item_id=" + Convert.ToInt32(k);
                    DataRow[] dr1 = dtKsDetail.Select(strFileter);
                    if (dr1.Length != 0)
                    {
                        drWrite[k] = dr1[0]["check_rusult"].ToString();
                    }
                }
                // Each main-check detail becomes one line "result：advice" ending in a newline, so
                // two details give two lines. A registrant with no details gets an empty string.
                string keyWord = "";
                DataRow[] dr3 = dtKsZj.Select("reg_id = " + regid);
                for (int l = 0; l < dr3.Length; l++)
                {
                    keyWord += dr3[l]["check_result"].ToString() + "：" + dr3[l]["advice"].ToString() + "\n";
                }
                drWrite["总检"] = keyWord;
                dt.Rows.Add(drWrite);
            }
            return dt;

        }

        /// <summary>
        /// 通过条码获取导出数据
        /// </summary>
        /// <param name="regids">体检编号集合  体检编号之间用","分隔 </param>
        /// <param name="startDate">开始时间</param>
        /// <param name="endDate">结束时间</param>
        public DataTable GetHengCheckItemGroupDorleRio(string regids, string startDate, string endDate)
        {
            // Builds the reg_id filter from the given id list. With a blank list it stays empty,
            // so every query runs without a reg_id limit and is bounded only by the date range if
            // one is given. A null list throws on Trim.
            string instr = "";

            if (regids.Trim() != "")
            {
                // Normalizes the ids first, so every chunk below holds plain integers.
                regids = ToIdList(regids);
                string[] arr = regids.Split(',');
                string condition = string.Empty;
                // Oracle accepts at most 1000 expressions in one IN list, so longer lists are
                // split into chunks of 1000. count is the number of chunks: 2500 ids give
                // Ceiling(2.5) = 3.
                double count = System.Math.Ceiling(Convert.ToDouble(arr.Length)/1000);
                if(arr.Length > 1000)
                {
                    for(int i = 0;i < count;i++)
                    {
                        string reid_str = string.Empty;
                        // Chunk i covers indexes 1000*i to 1000*(i+1)-1. The trailing comma is
                        // removed either when the chunk is full, which also ends the loop, or at
                        // the last id. For 2500 ids the chunks hold indexes 0-999, 1000-1999 and
                        // 2000-2499.
                        for (int j = (1000 * i); j < arr.Length;j++)
                        {
                            reid_str += arr[j];
                            reid_str += ",";
                            if (j == ((1000 * (i + 1)) - 1))
                            {
                                reid_str = reid_str.Remove(reid_str.Length - 1);
                                break;
                            }
                            else if (j == (arr.Length - 1))
                            {
                                reid_str = reid_str.Remove(reid_str.Length - 1);
                            }
                        }
                        if (i == 0)
                        {
                            // The first chunk opens a parenthesis and later chunks join with or,
                            // so the closing ")" below yields " and (reg_id in (a) or reg_id in
                            // (b))". This keeps the or conditions grouped under the single and.
                            condition += string.Format(" and (reg_id in ({0})", reid_str);
                        }
                        else
                        {
                            condition += string.Format(" or reg_id in ({0})", reid_str);
                        }
                    }
                    instr = condition + ")";
                }
                else
                {
                    // Up to 1000 ids fit in one IN list, so the normalized list is used as is.
                    instr = string.Format(" and reg_id in ({0}) ", regids);
                }

            }

            string sqlTimeInclude = "";
            string sqlTimeInclude2 = "";
            // Builds the same whole-day date fragments as the group export.
            if (startDate != "")
            {
                string date1 = (startDate ?? "").Replace("'", "''") + " 00:00:00";
                string date2 = (endDate ?? "").Replace("'", "''") + " 23:59:59";
                sqlTimeInclude = " and (reg_date >= to_date('" + date1 
                    + "','yyyy-MM-dd hh24:mi:ss')  and reg_date <=  to_date('" + date2
                    + "','yyyy-MM-dd hh24:mi:ss'))";
                sqlTimeInclude2 = " and reg_id in( select reg_id from tj_regist where (create_time >= to_date('" + date1
                       + "','yyyy-MM-dd hh24:mi:ss')  and create_time <=  to_date('" + date2
                       + "','yyyy-MM-dd hh24:mi:ss')))";
            }
            // Fixed columns differ from the other exports: file number and exam number come first,
            // and level and package are included. The conclusion column is added after the
            // department groups.
            DataTable dt = new DataTable();
            dt.Columns.Add("ccode", typeof(string));
            dt.Columns.Add("barcode", typeof(string));
            dt.Columns.Add("groupss", typeof(string));
            dt.Columns.Add("grouptj", typeof(string));
            dt.Columns.Add("name", typeof(string));
            dt.Columns.Add("sexName", typeof(string));
            dt.Columns.Add("regAge", typeof(string));
            dt.Columns.Add("identity_card", typeof(string));
            dt.Columns.Add("class", typeof(string));
            dt.Columns.Add("checkTime", typeof(string));
            dt.Columns.Add("meal", typeof(string));
            DataRow drTitle = dt.NewRow();
            drTitle["ccode"] = "档案号";
            drTitle["barcode"] = "体检号";
            drTitle["groupss"] = "所属单位";
            drTitle["grouptj"] = "体检跟随团体";
            drTitle["name"] = "姓名";
            drTitle["sexName"] = "性别";
            drTitle["regAge"] = "年龄";
            drTitle["identity_card"] = "身份证";
            drTitle["class"] = "级别";
            drTitle["checkTime"] = "体检时间";
            drTitle["meal"] = "体检套餐";

            //受检者 group_id 对应编号和 group_name 名称
            DataTable dtClient = query.GetTable("select ccode,reg_age,class_name,meal_name, reg_id,get_group_all_name_by_id(group_id) as group_name_all_tj,get_group_all_name_by_id(group_id_ss) as group_name_all_ss, barcode,name,sex_name,reg_age,identity_card,(select min(time) from tj_reg_time where check_state_id =3 and reg_id =v_fendavio_reg_client_base_hx.reg_id ) as check_time from v_fendavio_reg_client_base_hx where 1=1" + instr + sqlTimeInclude);


            //项目名称 ksid 和 ks_name 名称
            DataTable dtItem = query.GetTable("select distinct(item_id),item_name,ksplace,ksnameid,ksname from V_TJ_CHECK_ITEMS_hengxiang where 1=1" + instr + sqlTimeInclude + "and is_checked = 1 order by ksplace");
            DataTable dtKs = query.GetTable("select distinct ksnameid,ksname,ksplace from V_TJ_CHECK_ITEMS_hengxiang where 1=1" + instr + sqlTimeInclude + "and is_checked = 1 order by ksplace");
            //科室小结
            DataTable dtSummart = query.GetTable("select a.reg_id,a.item_id, b.sum_content from tj_ks_summary a ,tj_ks_sumary_detail b where a.ks_summary_id = b.ks_summary_id" + instr + sqlTimeInclude2);
            //检查项目结果
            DataTable dtKsDetail = query.GetTable("  select reg_id,item_id,check_rusult,check_result_flag_id from tj_check_item where 1=1 and is_checked = 1 " + instr + sqlTimeInclude2);
            //总检建议
            DataTable dtKsZj = query.GetTable("select (select reg_id from zj_main_check where mc_id=t.mc_id) reg_id, mc_id,check_result,advice from zj_mc_detail t where mc_id in(select mc_id from zj_main_check where 1=1 " + instr + ")");
            for (int i = 0; i < dtKs.Rows.Count; i++)
            {
                int itemKsId = Convert.ToInt32(dtKs.Rows[i]["ksnameid"]);
                string itemKsName = dtKs.Rows[i]["ksname"].ToString();
                dt.Columns.Add(itemKsId.ToString(), typeof(string));
                drTitle[itemKsId.ToString()] = itemKsName;
                //获取每个科室包含的项目名称
                DataRow[] dr = dtItem.Select("ksnameid = " + itemKsId);

                if (dr.Length != 0)
                {
                    for (int k = 0; k < dr.Length; k++)
                    {
                        string itemId = dr[k]["item_id"].ToString();
                        string itemName = dr[k]["item_name"].ToString();
                        dt.Columns.Add(itemId, typeof(string));
                        drTitle[itemId] = itemName;
                    }
                    dt.Columns.Add("sum" + itemKsId, typeof(string));
                    drTitle["sum" + itemKsId] = itemKsName + "小结";
                }
            }

            //总检
            dt.Columns.Add("总检", typeof(string));
            drTitle["总检"] = "总检与建议";

            dt.Rows.Add(drTitle);

            for (int i = 0; i < dtClient.Rows.Count; i++)
            {
                ArrayList id = new ArrayList();

                DataRow drWrite = dt.NewRow();
                int regid = Convert.ToInt32(dtClient.Rows[i]["reg_id"]);
                drWrite["ccode"] = dtClient.Rows[i]["ccode"].ToString();
                // Exam number, ID card and exam time are written inside square brackets, so
                // barcode 0012 becomes "[0012]" and an empty value gives "[]". The other fixed
                // columns are written as plain text.
                drWrite["barcode"] = "[" + dtClient.Rows[i]["barcode"].ToString() + "]";//受检者体检编号
                drWrite["groupss"] = dtClient.Rows[i]["group_name_all_ss"].ToString();
                drWrite["grouptj"] = dtClient.Rows[i]["group_name_all_tj"].ToString();
                drWrite["name"] = dtClient.Rows[i]["name"].ToString();
                drWrite["sexName"] = dtClient.Rows[i]["sex_name"].ToString();
                drWrite["regAge"] = dtClient.Rows[i]["reg_age"].ToString();
                drWrite["identity_card"] = "[" + dtClient.Rows[i]["identity_card"].ToString() + "]";
                drWrite["class"] = dtClient.Rows[i]["class_name"].ToString();
                drWrite["checkTime"] = "[" + dtClient.Rows[i]["check_time"].ToString() + "]";
                drWrite["meal"] = dtClient.Rows[i]["meal_name"].ToString();
                //科室小结
                for (int j = 0; j < dtKs.Rows.Count; j++)
                {
                    int k = Convert.ToInt32(dtKs.Rows[j]["ksnameid"]);
                    if (!id.Contains(k))
                    {
                        DataRow[] dr2 = dtSummart.Select("reg_id = " + regid + "and item_id =" + k);

                        string ssContent = "";
                        for (int l = 0; l < dr2.Length; l++)
                        {
                            ssContent += dr2[l]["sum_content"].ToString() + ";";
                        }
                        drWrite["sum" + k] = ssContent;
                        id.Add(k);
                    }
                }
                for (int j = 0; j < dtItem.Rows.Count; j++)
                {
                    string k = dtItem.Rows[j]["item_id"].ToString();
                    string strFileter = "reg_id=" + regid + "and item_id=" + Convert.ToInt32(k);
                    DataRow[] dr1 = dtKsDetail.Select(strFileter);
                    if (dr1.Length != 0)
                    {
                        drWrite[k] = dr1[0]["check_rusult"].ToString();
                    }
                }
                string keyWord = "";
                DataRow[] dr3 = dtKsZj.Select("reg_id = " + regid);
                for (int l = 0; l < dr3.Length; l++)
                {
                    keyWord += dr3[l]["check_result"].ToString() + "：" + dr3[l]["advice"].ToString() + "\n";
                }
                drWrite["总检"] = keyWord;
                dt.Rows.Add(drWrite);
            }
            return dt;
        }

        /// <summary>
        /// Produces the same export as the one above and differs only in how item cells are filled.
        /// Results are read together with the department type and the item's result type, so
        /// results flagged 1 can be written as "正常".
        /// </summary>
        public DataTable GetHengCheckItemGroupObroRio(string regids, string startDate, string endDate)
        {
            string instr = "";

            // Builds the same chunked reg_id filter as the export above: blank means no reg_id
            // limit, and lists over 1000 ids are split into ORed IN lists.
            if (regids.Trim() != "")
            {
                regids = ToIdList(regids);
                string[] arr = regids.Split(',');
                string condition = string.Empty;
                double count = System.Math.Ceiling(Convert.ToDouble(arr.Length) / 1000);
                if (arr.Length > 1000)
                {
                    for (int i = 0; i < count; i++)
                    {
                        string reid_str = string.Empty;
                        for (int j = (1000 * i); j < arr.Length; j++)
                        {
                            reid_str += arr[j];
                            reid_str += ",";
                            if (j == ((1000 * (i + 1)) - 1))
                            {
                                reid_str = reid_str.Remove(reid_str.Length - 1);
                                break;
                            }
                            else if (j == (arr.Length - 1))
                            {
                                reid_str = reid_str.Remove(reid_str.Length - 1);
                            }
                        }
                        if (i == 0)
                        {
                            condition += string.Format(" and (reg_id in ({0})", reid_str);
                        }
                        else
                        {
                            condition += string.Format(" or reg_id in ({0})", reid_str);
                        }
                    }
                    instr = condition + ")";
                }
                else
                {
                    instr = string.Format(" and reg_id in ({0}) ", regids);
                }

            }

            string sqlTimeInclude = "";
            string sqlTimeInclude2 = "";
            if (startDate != "")
            {
                string date1 = (startDate ?? "").Replace("'", "''") + " 00:00:00";
                string date2 = (endDate ?? "").Replace("'", "''") + " 23:59:59";
                sqlTimeInclude = " and (reg_date >= to_date('" + date1
                    + "','yyyy-MM-dd hh24:mi:ss')  and reg_date <=  to_date('" + date2
                    + "','yyyy-MM-dd hh24:mi:ss'))";
                sqlTimeInclude2 = " and reg_id in( select reg_id from tj_regist where (create_time >= to_date('" + date1
                       + "','yyyy-MM-dd hh24:mi:ss')  and create_time <=  to_date('" + date2
                       + "','yyyy-MM-dd hh24:mi:ss')))";
            }
            DataTable dt = new DataTable();
            dt.Columns.Add("ccode", typeof(string));
            dt.Columns.Add("barcode", typeof(string));
            dt.Columns.Add("groupss", typeof(string));
            dt.Columns.Add("grouptj", typeof(string));
            dt.Columns.Add("name", typeof(string));
            dt.Columns.Add("sexName", typeof(string));
            dt.Columns.Add("regAge", typeof(string));
            dt.Columns.Add("identity_card", typeof(string));
            dt.Columns.Add("class", typeof(string));
            dt.Columns.Add("checkTime", typeof(string));
            dt.Columns.Add("meal", typeof(string));
            DataRow drTitle = dt.NewRow();
            drTitle["ccode"] = "档案号";
            drTitle["barcode"] = "体检号";
            drTitle["groupss"] = "所属单位";
            drTitle["grouptj"] = "体检跟随团体";
            drTitle["name"] = "姓名";
            drTitle["sexName"] = "性别";
            drTitle["regAge"] = "年龄";
            drTitle["identity_card"] = "身份证";
            drTitle["class"] = "级别";
            drTitle["checkTime"] = "体检时间";
            drTitle["meal"] = "体检套餐";

            //受检者 group_id 对应编号和 group_name 名称
            DataTable dtClient = query.GetTable("select ccode,reg_age,class_name,meal_name, reg_id,get_group_all_name_by_id(group_id) as group_name_all_tj,get_group_all_name_by_id(group_id_ss) as group_name_all_ss, barcode,name,sex_name,reg_age,identity_card,(select min(time) from tj_reg_time where check_state_id =3 and reg_id =v_fendavio_reg_client_base_hx.reg_id ) as check_time from v_fendavio_reg_client_base_hx where 1=1" + instr + sqlTimeInclude);


            //项目名称 ksid 和 ks_name 名称
            DataTable dtItem = query.GetTable("select distinct(item_id),item_name,ksplace,ksnameid,ksname from V_TJ_CHECK_ITEMS_hengxiang where 1=1" + instr + sqlTimeInclude + "and is_checked = 1 order by ksplace");
            DataTable dtKs = query.GetTable("select distinct ksnameid,ksname,ksplace from V_TJ_CHECK_ITEMS_hengxiang where 1=1" + instr + sqlTimeInclude + "and is_checked = 1 order by ksplace");
            //科室小结
            DataTable dtSummart = query.GetTable("select a.reg_id,a.item_id, b.sum_content from tj_ks_summary a ,tj_ks_sumary_detail b where a.ks_summary_id = b.ks_summary_id" + instr + sqlTimeInclude2);
            //检查项目结果
            DataTable dtKsDetail = query.GetTable(" select t.reg_id,t.item_id,t.check_rusult,t.check_result_flag_id,get_kstypename_by_item_id(t.item_id) as kstype,xm.result_type_id from tj_check_item t inner join xm_item xm on t.item_id = xm.item_id where t.is_checked = 1 " + instr + sqlTimeInclude2);
            //总检建议
            DataTable dtKsZj = query.GetTable("select (select reg_id from zj_main_check where mc_id=t.mc_id) reg_id, mc_id,check_result,advice from zj_mc_detail t where mc_id in(select mc_id from zj_main_check where 1=1 " + instr + ")");
            for (int i = 0; i < dtKs.Rows.Count; i++)
            {
                int itemKsId = Convert.ToInt32(dtKs.Rows[i]["ksnameid"]);
                string itemKsName = dtKs.Rows[i]["ksname"].ToString();
                dt.Columns.Add(itemKsId.ToString(), typeof(string));
                drTitle[itemKsId.ToString()] = itemKsName;
                //获取每个科室包含的项目名称
                DataRow[] dr = dtItem.Select("ksnameid = " + itemKsId);

                if (dr.Length != 0)
                {
                    for (int k = 0; k < dr.Length; k++)
                    {
                        string itemId = dr[k]["item_id"].ToString();
                        string itemName = dr[k]["item_name"].ToString();
                        dt.Columns.Add(itemId, typeof(string));
                        drTitle[itemId] = itemName;
                    }
                    dt.Columns.Add("sum" + itemKsId, typeof(string));
                    drTitle["sum" + itemKsId] = itemKsName + "小结";
                }
            }

            //总检
            dt.Columns.Add("总检", typeof(string));
            drTitle["总检"] = "总检与建议";

            dt.Rows.Add(drTitle);

            for (int i = 0; i < dtClient.Rows.Count; i++)
            {
                ArrayList id = new ArrayList();

                DataRow drWrite = dt.NewRow();
                int regid = Convert.ToInt32(dtClient.Rows[i]["reg_id"]);
                drWrite["ccode"] = dtClient.Rows[i]["ccode"].ToString();
                drWrite["barcode"] = "[" + dtClient.Rows[i]["barcode"].ToString() + "]";//受检者体检编号
                drWrite["groupss"] = dtClient.Rows[i]["group_name_all_ss"].ToString();
                drWrite["grouptj"] = dtClient.Rows[i]["group_name_all_tj"].ToString();
                drWrite["name"] = dtClient.Rows[i]["name"].ToString();
                drWrite["sexName"] = dtClient.Rows[i]["sex_name"].ToString();
                drWrite["regAge"] = dtClient.Rows[i]["reg_age"].ToString();
                drWrite["identity_card"] = "[" + dtClient.Rows[i]["identity_card"].ToString() + "]";
                drWrite["class"] = dtClient.Rows[i]["class_name"].ToString();
                drWrite["checkTime"] = "[" + dtClient.Rows[i]["check_time"].ToString() + "]";
                drWrite["meal"] = dtClient.Rows[i]["meal_name"].ToString();
                //科室小结
                for (int j = 0; j < dtKs.Rows.Count; j++)
                {
                    int k = Convert.ToInt32(dtKs.Rows[j]["ksnameid"]);
                    if (!id.Contains(k))
                    {
                        DataRow[] dr2 = dtSummart.Select("reg_id = " + regid + "and item_id =" + k);

                        string ssContent = "";
                        for (int l = 0; l < dr2.Length; l++)
                        {
                            ssContent += dr2[l]["sum_content"].ToString() + ";";
                        }
                        drWrite["sum" + k] = ssContent;
                        id.Add(k);
                    }
                }
                for (int j = 0; j < dtItem.Rows.Count; j++)
                {
                    string k = dtItem.Rows[j]["item_id"].ToString();
                    string strFileter = "reg_id=" + regid + "and item_id=" + Convert.ToInt32(k);
                    DataRow[] dr1 = dtKsDetail.Select(strFileter);
                    // As in the other exports, only the first result row for this registrant and
                    // item is used.
                    if (dr1.Length != 0)
                    {
                        //临床小结的判断逻辑
                        if (dr1[0]["kstype"].ToString().Trim() == "临床" && dr1[0]["result_type_id"].ToString().Trim() == "3")
                        {
                            // For an item whose department type is "临床" and whose result type id
                            // is "3", the raw result text is always written. Both values are
                            // compared after ToString and Trim, so a null reads as "" and does not
                            // match.
                            drWrite[k] = dr1[0]["check_rusult"].ToString();
                        }
                        else
                        {
                            // Outside that case, a flag id of "1" writes "正常" and any other flag,
                            // including a null one, writes the raw result. A non-临床 item flagged 1
                            // therefore shows "正常" even when check_rusult holds text.
                            drWrite[k] = dr1[0]["check_result_flag_id"].ToString().Trim() == "1" ? "正常" : dr1[0]["check_rusult"].ToString();
                        }
                    }
                }
                string keyWord = "";
                DataRow[] dr3 = dtKsZj.Select("reg_id = " + regid);
                for (int l = 0; l < dr3.Length; l++)
                {
                    keyWord += dr3[l]["check_result"].ToString() + "：" + dr3[l]["advice"].ToString() + "\n";
                }
                drWrite["总检"] = keyWord;
                dt.Rows.Add(drWrite);
            }
            return dt;
        }
    }
}
