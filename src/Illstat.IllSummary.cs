/*
 * Builds health-check statistics tables from SQL query results. Four methods count hits per
 * department and check result or per diagnosis, each optionally limited to a list of batches; two
 * more list each client's abnormal items, advice and diagnoses. The counting methods share one
 * pattern. A WHERE fragment is built from the date range, group ids and the caller's inStr, and
 * matching detail rows are fetched through query. The caller's ksAndIllTable is then widened in
 * place with counts per sex and age band, name lists and registration lists. Rows with no hits are
 * dropped and columns are renamed to headings built from kh_age_group_m. The caller's table
 * instance is changed and returned, so passing it a second time would make Columns.Add throw on
 * the already existing column names.
 */
#region

using System;
using System.Data;
using Common;

#endregion

namespace CheckUpBF
{
    /// <summary>
    ///   web版体检统计
    /// </summary>
    public partial class Illstat
    {
        /// <summary>
        ///   初始化汇总统计疾病
        /// </summary>
        /// <param name="startDate"> </param>
        /// <param name="endDate"> </param>
        /// <param name="groupIDString"> </param>
        /// <param name="ksAndIllTable"> </param>
        /// <param name="type"> </param>
        /// <param name="timeStr"> </param>
        /// <param name="inStr"> </param>
        /// <param name="showNum"> </param>
        /// <returns> </returns>
        public DataTable GetHealthStateWang3(string startDate, string endDate, string groupIDString,
                                                  DataTable ksAndIllTable, string type, ref string timeStr,
                                                  string inStr, ref int showNum)
        {
            // Start of the timing reported through timeStr. It covers the queries and counting,
            // but not the column renaming at the end.
            DateTime d1 = DateTime.Now;
            string table = "";
            string startdate = "";
            string enddate = "";
            // Dates arrive as yyyy-MM-dd text. The start gets midnight and the end gets 23:59:59,
            // so the last day is included in full; an empty string means no bound on that side.
            if (startDate != "")
            {
                startdate = startDate + " 00:00:00";
            }
            if (endDate != "")
            {
                enddate = endDate + " 23:59:59";
            }
            var strSQL2 = "";
            // Both bounds give one combined clause, and a single bound gives just that side. With
            // neither, strSQL2 stays empty and no date filter applies.
            if ((startDate != "") && (endDate != ""))
            {
                strSQL2 = " and (reg_date >= to_date('" + startdate +
                          "','yyyy-MM-dd hh24:mi:ss')  and reg_date <=  to_date('" + enddate +
                          "','yyyy-MM-dd hh24:mi:ss'))";
            }
            else
            {
                if (startDate != "")
                {
                    strSQL2 = " and (reg_date >= to_date('" + startdate + "','yyyy-MM-dd hh24:mi:ss'))";
                }
                if (endDate != "")
                {
                    strSQL2 = " and (reg_date <=  to_date('" + enddate + "','yyyy-MM-dd hh24:mi:ss'))";
                }
            }


            // table gathers every filter fragment. Each fragment begins with " and" so it can
            // follow "where 1=1" in the queries below.
            table += strSQL2;

            // Limits results to registrations whose group_id is in groupIDString. The string is
            // inserted as-is, so it must already be a valid comma-separated SQL list.
            if (groupIDString != "")
            {
                table = table + " and reg_id in (select reg_id from V_FENDAVIO_BATCH_REG_BASE where group_id in (" +
                        groupIDString + "))";
            }
            // Built from the caller's table before it is widened. It is used only as the ksnameid
            // IN list below.
            string ksnameidstr = tools.GetTabelToString(ksAndIllTable);


            // Column 2 holds the result text that the Select below compares with illbody.
            // Apostrophes are swapped for ’ here and in each fetched result, so both sides compare
            // in the same form. Because IndexOf must be greater than 0, an apostrophe at the very
            // first position leaves the value unchanged.
            for (int i = 0; i < ksAndIllTable.Rows.Count; i++)
            {
                string s1 = ksAndIllTable.Rows[i][2].ToString().Trim();
                if (s1.IndexOf("'") > 0)
                {
                    ksAndIllTable.Rows[i][2] = s1.Replace("'", "’");
                }
            }


            // showNum is the number of distinct cid values over the whole date, group and inStr
            // filter. It does not depend on which departments or results are in ksAndIllTable.
            showNum = query.GetInt("select count(distinct cid) from V_FENDAVIO_REGDATE_GROUPID3 where 1=1  " +
                                   table + inStr);
            var showTable = new DataTable();
            // With fewer than 1000 entries, the fetch is narrowed to the caller's ksnameid list.
            // With 1000 or more, every row in range is fetched, and rows with no matching entry
            // are dropped by the dr.Length check in the counting loop.
            if (ksAndIllTable.Rows.Count < 1000)
            {
                showTable =
                    query.GetTable("select * from v_fendavio_new_jkzkhz where 1=1  " + table + inStr + "and ksnameid in (" +
                                   ksnameidstr + ")");
            }
            else
            {
                showTable = query.GetTable("select * from v_fendavio_new_jkzkhz where 1=1  " + table + inStr);
            }


            // These three columns land after the caller's three, at indices 3, 4 and 5. The age
            // columns therefore start at index 6, which the zeroing loop and the renaming loop
            // rely on.
            ksAndIllTable.Columns.Add("登记号列表", typeof (string));
            ksAndIllTable.Columns.Add("检出数", typeof (int));
            ksAndIllTable.Columns.Add("人员名单", typeof (string));
            // One row per age band: ageID plus a label formed as down--up. For example, down 20
            // and up 29 give "20--29".
            DataTable ageTable =
                query.GetTable("select age_group_m_id as ageID,down||'--'||up as updown from kh_age_group_m ");
            // i is the sex code, 1 or 2. One column is added per sex and age band, named by the
            // sex digit followed by ageID; sex 2 with ageID 3 gives "23". With n bands this adds
            // 2n columns.
            for (int i = 1; i < 3; i++)
            {
                for (int j = 0; j < ageTable.Rows.Count; j++)
                {
                    string marc = i + ageTable.Rows[j]["ageID"].ToString();
                    // The columns are typed string but hold counts. They are read back with
                    // Convert.ToInt32 each time they are incremented.
                    ksAndIllTable.Columns.Add(marc, typeof (string));
                }
            }
            // Every counter is set to 0 so that Convert.ToInt32 in the counting loop never meets
            // DBNull. j + 6 walks exactly the 2n age columns.
            for (int i = 0; i < ksAndIllTable.Rows.Count; i++)
            {
                ksAndIllTable.Rows[i]["检出数"] = 0;
                for (int j = 0; j < ageTable.Rows.Count*2; j++)
                {
                    ksAndIllTable.Rows[i][j + 6] = 0;
                }
            }
            // Single pass over the fetched rows. Each row adds one hit to the ksAndIllTable entry
            // that has the same result text and department id.
            for (int i = 0; i < showTable.Rows.Count; i++)
            {
                string regid = showTable.Rows[i]["reg_id"].ToString();
                string name = showTable.Rows[i]["name"].ToString();
                int ksid = Convert.ToInt32(showTable.Rows[i]["ksnameid"]);
                string illbody = showTable.Rows[i]["check_result"].ToString();
                int ageid = Convert.ToInt32(showTable.Rows[i]["age_id"]);
                int sex = Convert.ToInt32(showTable.Rows[i]["sex_id"]);
                // A DataTable.Select expression. Apostrophes become ’ so the quoted literal stays
                // closed and matches the rewritten text in column 2.
                var fsa = " illbody='" + illbody.Replace("'", "’") + "' and ksid = " + ksid;
                DataRow[] dr = ksAndIllTable.Select(fsa);
                // Fetched rows with no matching entry are ignored. When several entries match,
                // only dr[0] is updated.
                if (dr.Length > 0)
                {
                    // Column key built from sex and age, e.g. sex_id 1 with age_id 4 gives "14". A
                    // sex or age id that has no such column makes the indexer throw.
                    string ct = sex + ageid.ToString();
                    dr[0][ct] = Convert.ToInt32(dr[0][ct]) + 1;
                    // Names and registration ids are kept as parallel comma-separated lists, so
                    // the nth name belongs to the nth id. The first hit sets them without a
                    // leading comma.
                    if (dr[0]["人员名单"].ToString() == "")
                    {
                        dr[0]["人员名单"] = name;
                        dr[0]["登记号列表"] = regid;
                    }
                    else
                    {
                        dr[0]["人员名单"] = dr[0]["人员名单"].ToString() + "," + name;
                        dr[0]["登记号列表"] = dr[0]["登记号列表"].ToString() + "," + regid;
                    }
                    // 检出数 counts matched fetched rows, not distinct people.
                    dr[0]["检出数"] = Convert.ToInt32(dr[0]["检出数"]) + 1;
                }
            }
            //如果检出数为0的，删除
            for (int i = ksAndIllTable.Rows.Count - 1; i >= 0; i--)
            {
                // The loop runs backwards so that RemoveAt does not shift rows still to be
                // visited. Only entries with no hits are removed.
                string checkNumber = ksAndIllTable.Rows[i]["检出数"].ToString();
                if (checkNumber == "0")
                {
                    ksAndIllTable.Rows.RemoveAt(i);
                }
            }
            DateTime d2 = DateTime.Now;
            TimeSpan ts = d2 - d1;
            // The elapsed TimeSpan in its default text form, followed by the suffix.
            timeStr = ts + "毫秒\n";


            // Renaming must come after counting, because the counting loop looks columns up by
            // their raw sex+ageID names.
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
                // Age column, e.g. "14": the leading "1" gives 男 and "4" is the ageID, so the
                // heading becomes 男 followed by that band's label. A first digit other than 1 or 2
                // leaves the sex part empty.
                if (i >= 6)
                {
                    string columnName = ksAndIllTable.Columns[i].ColumnName.ToString();
                    string strsex = columnName.Substring(0, 1);
                    string sex = "";
                    if (strsex == "1")
                    {
                        sex = "男";
                    }
                    if (strsex == "2")
                    {
                        sex = "女";
                    }
                    string ageid = columnName.Substring(1, columnName.Length - 1);
                    string fes = "ageID = " + ageid;
                    // Every such name was built from this same ageTable, so the lookup finds the
                    // band that created the column.
                    DataRow[] dr = ageTable.Select(fes);
                    string strage = dr[0]["updown"].ToString();

                    ksAndIllTable.Columns[i].ColumnName = sex + strage;
                }
            }

            // The caller's own table instance, now widened, filtered and renamed.
            return ksAndIllTable;
        }

        //按批次和阳性筛选
        public DataTable GetHealthStateWang3_Pici(string startDate, string endDate, string groupIDString,
                                                       DataTable ksAndIllTable, string type, ref string timeStr,
                                                       string inStr, ref int showNum, string strPiciList)
        {
            // Same flow as GetHealthStateWang3, except the count and fetch queries are joined to
            // tt_gr_batchl_reg and limited to the batch ids in strPiciList. That list is inserted
            // as-is as a SQL list.
            DateTime d1 = DateTime.Now;
            string table = "";
            string startdate = "";
            string enddate = "";
            if (startDate != "")
            {
                startdate = startDate + " 00:00:00";
            }
            if (endDate != "")
            {
                enddate = endDate + " 23:59:59";
            }
            var strSQL2 = "";
            if ((startDate != "") && (endDate != ""))
            {
                strSQL2 = " and (reg_date >= to_date('" + startdate +
                          "','yyyy-MM-dd hh24:mi:ss')  and reg_date <=  to_date('" + enddate +
                          "','yyyy-MM-dd hh24:mi:ss'))";
            }
            else
            {
                if (startDate != "")
                {
                    strSQL2 = " and (reg_date >= to_date('" + startdate + "','yyyy-MM-dd hh24:mi:ss'))";
                }
                if (endDate != "")
                {
                    strSQL2 = " and (reg_date <=  to_date('" + enddate + "','yyyy-MM-dd hh24:mi:ss'))";
                }
            }


            table += strSQL2;

            if (groupIDString != "")
            {
                // reg_id is qualified with the alias a because the joined batch table also has a
                // reg_id column.
                table = table + " and a.reg_id in (select reg_id from V_FENDAVIO_BATCH_REG_BASE where group_id in (" +
                        groupIDString + "))";
            }
            string ksnameidstr = tools.GetTabelToString(ksAndIllTable);


            for (int i = 0; i < ksAndIllTable.Rows.Count; i++)
            {
                string s1 = ksAndIllTable.Rows[i][2].ToString().Trim();
                if (s1.IndexOf("'") > 0)
                {
                    ksAndIllTable.Rows[i][2] = s1.Replace("'", "’");
                }
            }

            // The batch condition comes first. table and inStr are appended after it, so both must
            // begin with " and".
            var sqlcount = " select count(distinct cid) from V_FENDAVIO_REGDATE_GROUPID3 a \r\n                             inner join tt_gr_batchl_reg on a.reg_id = tt_gr_batchl_reg.reg_id\r\n                             where 1=1 \r\n                             and tt_gr_batchl_reg.Gr_Batch_Id in (" +
                           strPiciList + ") ";
            // showNum counts distinct cid only among registrations in the listed batches.
            showNum = query.GetInt(sqlcount + table + inStr);
            var showTable = new DataTable();
            var strshowTable =
                " select * from v_fendavio_new_jkzkhz a  \r\n                            inner join tt_gr_batchl_reg on a.reg_id = tt_gr_batchl_reg.reg_id\r\n                             where 1=1 \r\n                             and tt_gr_batchl_reg.Gr_Batch_Id in (" +
                strPiciList + ") ";
            // Same 1000-entry threshold as the method above. The ksnameid IN list is appended
            // after the batch, date, group and inStr conditions.
            if (ksAndIllTable.Rows.Count < 1000)
            {
                showTable = query.GetTable(strshowTable + table + inStr + "and ksnameid in (" +
                                           ksnameidstr + ")");
            }
            else
            {
                showTable = query.GetTable(strshowTable + table + inStr);
            }


            // The layout matches the method above: original columns at 0 to 2, added columns at 3
            // to 5, age columns from 6.
            ksAndIllTable.Columns.Add("登记号列表", typeof (string));
            ksAndIllTable.Columns.Add("检出数", typeof (int));
            ksAndIllTable.Columns.Add("人员名单", typeof (string));
            DataTable ageTable = query.GetTable(
                "select age_group_m_id as ageID,down||'--'||up as updown from kh_age_group_m ");
            for (int i = 1; i < 3; i++)
            {
                for (int j = 0; j < ageTable.Rows.Count; j++)
                {
                    string marc = i + ageTable.Rows[j]["ageID"].ToString();
                    ksAndIllTable.Columns.Add(marc, typeof (string));
                }
            }
            for (int i = 0; i < ksAndIllTable.Rows.Count; i++)
            {
                ksAndIllTable.Rows[i]["检出数"] = 0;
                for (int j = 0; j < ageTable.Rows.Count*2; j++)
                {
                    ksAndIllTable.Rows[i][j + 6] = 0;
                }
            }
            // The counting loop is identical to the non-batch version. Each fetched row increments
            // its sex and age column, extends the name and id lists, and raises 检出数.
            for (int i = 0; i < showTable.Rows.Count; i++)
            {
                string regid = showTable.Rows[i]["reg_id"].ToString();
                string name = showTable.Rows[i]["name"].ToString();
                int ksid = Convert.ToInt32(showTable.Rows[i]["ksnameid"]);
                string illbody = showTable.Rows[i]["check_result"].ToString();
                int ageid = Convert.ToInt32(showTable.Rows[i]["age_id"]);
                int sex = Convert.ToInt32(showTable.Rows[i]["sex_id"]);
                var fsa = " illbody='" + illbody.Replace("'", "’") + "' and ksid = " + ksid;
                DataRow[] dr = ksAndIllTable.Select(fsa);
                if (dr.Length > 0)
                {
                    string ct = sex + ageid.ToString();
                    dr[0][ct] = Convert.ToInt32(dr[0][ct]) + 1;
                    if (dr[0]["人员名单"].ToString() == "")
                    {
                        dr[0]["人员名单"] = name;
                        dr[0]["登记号列表"] = regid;
                    }
                    else
                    {
                        dr[0]["人员名单"] = dr[0]["人员名单"].ToString() + "," + name;
                        dr[0]["登记号列表"] = dr[0]["登记号列表"].ToString() + "," + regid;
                    }
                    dr[0]["检出数"] = Convert.ToInt32(dr[0]["检出数"]) + 1;
                }
            }
            //如果检出数为0的，删除
            for (int i = ksAndIllTable.Rows.Count - 1; i >= 0; i--)
            {
                // Entries that received no hits from the batch-limited rows are removed, walking
                // backwards.
                string checkNumber = ksAndIllTable.Rows[i]["检出数"].ToString();
                if (checkNumber == "0")
                {
                    ksAndIllTable.Rows.RemoveAt(i);
                }
            }
            DateTime d2 = DateTime.Now;
            TimeSpan ts = d2 - d1;
            // Timing covers the batch-limited queries and counting.
            timeStr = ts + "毫秒\n";


            // Headings are renamed as above: 科室名称 and 检查结果 at indices 1 and 2, and sex plus band
            // label from index 6.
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
                if (i >= 6)
                {
                    string columnName = ksAndIllTable.Columns[i].ColumnName.ToString();
                    string strsex = columnName.Substring(0, 1);
                    string sex = "";
                    if (strsex == "1")
                    {
                        sex = "男";
                    }
                    if (strsex == "2")
                    {
                        sex = "女";
                    }
                    string ageid = columnName.Substring(1, columnName.Length - 1);
                    string fes = "ageID = " + ageid;
                    DataRow[] dr = ageTable.Select(fes);
                    string strage = dr[0]["updown"].ToString();

                    ksAndIllTable.Columns[i].ColumnName = sex + strage;
                }
            }

            // The caller's table instance is returned.
            return ksAndIllTable;
        }
        /// <summary>
        ///   初始化病种统计
        /// </summary>
        /// <param name="startDate"> </param>
        /// <param name="endDate"> </param>
        /// <param name="groupIDString"> </param>
        /// <param name="ksAndIllTable"> </param>
        /// <param name="type"> </param>
        /// <param name="inStr"> </param>
        /// <returns> </returns>
        public DataTable GetHealthStateWang4(string startDate, string endDate, string groupIDString,
                                                  DataTable ksAndIllTable,
                                                  string type, string inStr)
        {
            // Diagnosis statistics. The caller's table is expected to hold one column, which is
            // matched against diagnose_result and later renamed 检查结果. There is no department key.
            string table = "";
            //1.常规条件赛选
            if (startDate != "")
            {
                // Each bound is appended on its own, so either, both or neither may apply.
                string startdate = startDate + " 00:00:00";
                string strSQL2 = " and (reg_date >= to_date('" + startdate +
                                 "','yyyy-MM-dd hh24:mi:ss'))";
                table += strSQL2;
            }
            if (endDate != "")
            {
                string enddate = endDate + " 23:59:59";
                table += " and (reg_date <=  to_date('" + enddate + "','yyyy-MM-dd hh24:mi:ss'))";
            }

            // group_id is filtered directly on the view, without the batch subquery used by the
            // department methods.
            if (groupIDString != "")
            {
                table = table + "and group_id in (" + groupIDString + ")";
            }
            // inStr is folded into table here, so the distinct-person count at the end uses the
            // same filter as the fetch.
            table += inStr;
            // Every matching row is fetched; there is no IN-list narrowing by the caller's
            // entries.
            DataTable showTable = query.GetTable("select * from v_fendavio_new_jkzkhz_zd where 1=1  " + table);

            // With one original column, the added columns sit at 1 to 3 and the age columns start
            // at index 4.
            ksAndIllTable.Columns.Add("登记号列表", typeof (string));
            ksAndIllTable.Columns.Add("检出数", typeof (int));
            ksAndIllTable.Columns.Add("人员名单", typeof (string));
            DataTable ageTable =
                query.GetTable("select age_group_m_id as ageID,down||'--'||up as updown from kh_age_group_m ");
            for (int i = 1; i < 3; i++)
            {
                for (int j = 0; j < ageTable.Rows.Count; j++)
                {
                    string marc = i + ageTable.Rows[j]["ageID"].ToString();
                    ksAndIllTable.Columns.Add(marc, typeof (string));
                }
            }
            // j + 4 walks exactly the 2n age columns, setting them to 0 so the increments never
            // meet DBNull.
            for (int i = 0; i < ksAndIllTable.Rows.Count; i++)
            {
                ksAndIllTable.Rows[i]["检出数"] = 0;
                for (int j = 0; j < ageTable.Rows.Count*2; j++)
                {
                    ksAndIllTable.Rows[i][j + 4] = 0;
                }
            }
            for (int i = 0; i < showTable.Rows.Count; i++)
            {
                string regid = showTable.Rows[i]["reg_id"].ToString();
                string name = showTable.Rows[i]["name"].ToString();
                string illbody = showTable.Rows[i]["diagnose_result"].ToString();
                int ageid = Convert.ToInt32(showTable.Rows[i]["age_id"]);
                int sex = Convert.ToInt32(showTable.Rows[i]["sex_id"]);
                // Apostrophes are doubled, which is how a DataTable expression escapes them, so
                // the literal compares with the stored diagnosis text unchanged.
                var fsa = " diagnose_result='" + illbody.Replace("'", "''") + "'"; // 不能添加科室,这是一个病种的统计
                DataRow[] dr = ksAndIllTable.Select(fsa);
                if (dr.Length > 0)
                {
                    // Column key from sex and age band, e.g. sex 2 with age_id 1 gives "21".
                    string ct = sex + ageid.ToString();
                    dr[0][ct] = Convert.ToInt32(dr[0][ct]) + 1;
                    if (dr[0]["人员名单"].ToString() == "")
                    {
                        dr[0]["人员名单"] = name;
                        dr[0]["登记号列表"] = regid;
                    }
                    else
                    {
                        dr[0]["人员名单"] = dr[0]["人员名单"].ToString() + "," + name;
                        dr[0]["登记号列表"] = dr[0]["登记号列表"].ToString() + "," + regid;
                    }
                    // Counts matched rows, so the same person can add to several diagnosis rows.
                    dr[0]["检出数"] = Convert.ToInt32(dr[0]["检出数"]) + 1;
                }
            }
            //如果检出数为0的，删除
            for (int i = ksAndIllTable.Rows.Count - 1; i >= 0; i--)
            {
                // Entries with no hits are removed, walking backwards so RemoveAt leaves unvisited
                // rows in place.
                string checkNumber = ksAndIllTable.Rows[i]["检出数"].ToString();
                if (checkNumber == "0")
                {
                    ksAndIllTable.Rows.RemoveAt(i);
                }
            }
            // Only column 0 is renamed here. Age columns, from index 4, get the sex and band
            // headings.
            for (int i = 0; i < ksAndIllTable.Columns.Count; i++)
            {
                if (i == 0)
                {
                    ksAndIllTable.Columns[i].ColumnName = "检查结果";
                }
                if (i >= 4)
                {
                    string columnName = ksAndIllTable.Columns[i].ColumnName.ToString();
                    string strsex = columnName.Substring(0, 1);
                    string sex = "";
                    if (strsex == "1")
                    {
                        sex = "男";
                    }
                    if (strsex == "2")
                    {
                        sex = "女";
                    }
                    string ageid = columnName.Substring(1, columnName.Length - 1);
                    string fes = "ageID = " + ageid;
                    DataRow[] dr = ageTable.Select(fes);
                    string strage = dr[0]["updown"].ToString();
                    ksAndIllTable.Columns[i].ColumnName = sex + strage;
                }
            }

            // Builds a quoted list of the diagnoses still present, with apostrophes doubled for
            // SQL. Rows A and B give 'A','B', with a trailing comma before tools.cutTail is
            // applied.
            string illstrdistinct = "";
            for (int i = 0; i < ksAndIllTable.Rows.Count; i++)
            {
                illstrdistinct = illstrdistinct + "'" + ksAndIllTable.Rows[i]["检查结果"].ToString().Replace("'", "''") + "',";
            }
            // shijicount counts distinct cid holding any listed diagnosis. A person with both A
            // and B counts once here, but once in each of the two rows' 检出数.
            int shijicount = 0;
            // When no diagnosis row remains, no query runs and the count stays 0.
            if (illstrdistinct != "")
            {
                illstrdistinct = tools.cutTail(illstrdistinct);
                string strshiji = "select count( distinct(cid)) from V_FENDAVIO_new_jkzkhz_zd where 1=1" + table;
                strshiji = strshiji + "and diagnose_result in (" + illstrdistinct + ")";
                shijicount = query.GetInt(strshiji);
            }
            // A summary row is always appended, even when there are no diagnosis rows. Only 人员名单
            // gets text and the count columns stay DBNull, so readers of the result must allow a
            // last row without counts.
            DataRow drr = ksAndIllTable.NewRow();
            drr["人员名单"] = "实际得病人数：" + shijicount;
            ksAndIllTable.Rows.Add(drr);
            return ksAndIllTable;
        }

        //按批次按照病种统计
        public DataTable GetHealthStateWang4_Pici(string startDate, string endDate, string groupIDString,
                                                       DataTable ksAndIllTable, string type, string inStr,
                                                       string strPiciList)
        {
            // Same as GetHealthStateWang4, restricted to registrations in the batch ids listed in
            // strPiciList.
            string table = "";
            //1.常规条件赛选
            if (startDate != "")
            {
                string startdate = startDate + " 00:00:00";
                string strSQL2 = " and (reg_date >= to_date('" + startdate +
                                 "','yyyy-MM-dd hh24:mi:ss'))";
                table += strSQL2;
            }
            if (endDate != "")
            {
                string enddate = endDate + " 23:59:59";
                table += " and (reg_date <=  to_date('" + enddate + "','yyyy-MM-dd hh24:mi:ss'))";
            }

            if (groupIDString != "")
            {
                table = table + "and group_id in (" + groupIDString + ")";
            }
            table += inStr;
            // Join on reg_id. The batch condition precedes table, whose fragments all begin with
            // "and".
            string strshowTable =
                "select * from v_fendavio_new_jkzkhz_zd inner join tt_gr_batchl_reg on v_fendavio_new_jkzkhz_zd.reg_id = tt_gr_batchl_reg.reg_id\r\n                                where 1=1 \r\n                                and tt_gr_batchl_reg.Gr_Batch_Id in (" +
                strPiciList + ") ";
            // table already includes inStr, appended after the batch condition.
            DataTable showTable = query.GetTable(strshowTable + table);

            ksAndIllTable.Columns.Add("登记号列表", typeof (string));
            ksAndIllTable.Columns.Add("检出数", typeof (int));
            ksAndIllTable.Columns.Add("人员名单", typeof (string));
            DataTable ageTable =
                query.GetTable("select age_group_m_id as ageID,down||'--'||up as updown from kh_age_group_m ");
            for (int i = 1; i < 3; i++)
            {
                for (int j = 0; j < ageTable.Rows.Count; j++)
                {
                    string marc = i + ageTable.Rows[j]["ageID"].ToString();
                    ksAndIllTable.Columns.Add(marc, typeof (string));
                }
            }
            // Counters from index 4 are set to 0, matching the one-column layout.
            for (int i = 0; i < ksAndIllTable.Rows.Count; i++)
            {
                ksAndIllTable.Rows[i]["检出数"] = 0;
                for (int j = 0; j < ageTable.Rows.Count*2; j++)
                {
                    ksAndIllTable.Rows[i][j + 4] = 0;
                }
            }
            for (int i = 0; i < showTable.Rows.Count; i++)
            {
                string regid = showTable.Rows[i]["reg_id"].ToString();
                string name = showTable.Rows[i]["name"].ToString();
                string illbody = showTable.Rows[i]["diagnose_result"].ToString();
                int ageid = Convert.ToInt32(showTable.Rows[i]["age_id"]);
                int sex = Convert.ToInt32(showTable.Rows[i]["sex_id"]);
                // The match is on diagnosis text alone, with apostrophes doubled for the
                // expression.
                var fsa = " diagnose_result='" + illbody.Replace("'", "''") + "'"; // 不能添加科室,这是一个病种的统计
                DataRow[] dr = ksAndIllTable.Select(fsa);
                if (dr.Length > 0)
                {
                    string ct = sex + ageid.ToString();
                    dr[0][ct] = Convert.ToInt32(dr[0][ct]) + 1;
                    if (dr[0]["人员名单"].ToString() == "")
                    {
                        dr[0]["人员名单"] = name;
                        dr[0]["登记号列表"] = regid;
                    }
                    else
                    {
                        dr[0]["人员名单"] = dr[0]["人员名单"].ToString() + "," + name;
                        dr[0]["登记号列表"] = dr[0]["登记号列表"].ToString() + "," + regid;
                    }
                    dr[0]["检出数"] = Convert.ToInt32(dr[0]["检出数"]) + 1;
                }
            }
            //如果检出数为0的，删除
            for (int i = ksAndIllTable.Rows.Count - 1; i >= 0; i--)
            {
                // Entries without hits among the batch rows are dropped.
                string checkNumber = ksAndIllTable.Rows[i]["检出数"].ToString();
                if (checkNumber == "0")
                {
                    ksAndIllTable.Rows.RemoveAt(i);
                }
            }
            // Headings are renamed as in GetHealthStateWang4.
            for (int i = 0; i < ksAndIllTable.Columns.Count; i++)
            {
                if (i == 0)
                {
                    ksAndIllTable.Columns[i].ColumnName = "检查结果";
                }
                if (i >= 4)
                {
                    string columnName = ksAndIllTable.Columns[i].ColumnName.ToString();
                    string strsex = columnName.Substring(0, 1);
                    string sex = "";
                    if (strsex == "1")
                    {
                        sex = "男";
                    }
                    if (strsex == "2")
                    {
                        sex = "女";
                    }
                    string ageid = columnName.Substring(1, columnName.Length - 1);
                    string fes = "ageID = " + ageid;
                    DataRow[] dr = ageTable.Select(fes);
                    string strage = dr[0]["updown"].ToString();
                    ksAndIllTable.Columns[i].ColumnName = sex + strage;
                }
            }

            string illstrdistinct = "";
            for (int i = 0; i < ksAndIllTable.Rows.Count; i++)
            {
                illstrdistinct = illstrdistinct + "'" + ksAndIllTable.Rows[i]["检查结果"].ToString().Replace("'", "''") + "',";
            }
            int shijicount = 0;
            if (illstrdistinct != "")
            {
                illstrdistinct = tools.cutTail(illstrdistinct);
                // Batches are restricted through a reg_id subquery instead of a join, so the
                // unqualified columns in table refer only to the view.
                string strshiji = "select count( distinct(cid)) from V_FENDAVIO_new_jkzkhz_zd where 1=1 and reg_id in (select reg_id from tt_gr_batchl_reg where Gr_Batch_Id in (" +
                                  strPiciList + "))" + table;
                strshiji = strshiji + "and diagnose_result in (" + illstrdistinct + ")";
                shijicount = query.GetInt(strshiji);
            }
            // Summary row carrying the distinct-person count, added whether or not any diagnosis
            // rows remain.
            DataRow drr = ksAndIllTable.NewRow();
            drr["人员名单"] = "实际得病人数：" + shijicount;
            ksAndIllTable.Rows.Add(drr);
            return ksAndIllTable;
        }

        //得到主检建议和检查结果 统计表
        public DataTable GetIllResultAndAdvice(string inStr)
        {
            string timeStr = "";
            DateTime d1 = DateTime.Now;
            // One row per client matching inStr. The aliases become column headings, and reg_id
            // drives the per-client lookups below.
            DataTable dt =
                query.GetTable(
                    "select reg_id, mc_date as 主检日期, barcode as 预约单号,meal_name as 套餐,name as 姓名, sex_name as 性别, marriage_type_name as 婚否,reg_age as 登记时年龄,phone1 as 手机,phone2 as 电话,address as 地址,group_id,dwID, ccode as 客户编号 from V_FENDAVIO_CLIENT_FOR_GRJBTJ where 1=1 " +
                    inStr);
            // Three text columns, filled for each client in the loop below.
            dt.Columns.Add("异常项目和结果", typeof (string));
            dt.Columns.Add("检查结果及主检建议", typeof (string));
            dt.Columns.Add("诊断结果", typeof (string));

            string regidstr = tools.GetTabelToString(dt);

            // All detail rows for the same client set are fetched once, so each client needs a
            // local Select rather than a query. Only items with check_result_flag_id = 2 are
            // taken.
            DataTable dt1 =
                query.GetTable(
                    "select reg_id,xm_item.item_name,tj_check_item.check_rusult from tj_check_item,xm_item where  tj_check_item.item_id = xm_item.item_id and check_result_flag_id = 2 and reg_id in (select reg_id from V_FENDAVIO_CLIENT_FOR_GRJBTJ where 1=1  " +
                    inStr + ")");
            // Check result and advice rows for the same clients.
            DataTable dt2 =
                query.GetTable("select reg_id,check_result,advice from V_FENDAVIO_ZJ_MC_DETAIL_grjbhz where reg_id in (select reg_id from V_FENDAVIO_CLIENT_FOR_GRJBTJ where 1=1 " +
                    inStr + ")");
            // Diagnosis rows with review and medication fields for the same clients.
            DataTable dt3 =
                query.GetTable(
                    "select reg_id,diagnose_result,is_countercheck,countercheck_days,countercheck_content,direction_medicine from  V_FENDAVIO_ZJ_MC_DIAGONSE_grjbhz where reg_id in (select reg_id from V_FENDAVIO_CLIENT_FOR_GRJBTJ where 1=1 " +
                    inStr + ")");

            // For each client, three numbered multi-line texts are built from the detail tables.
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                /*异常项目和结果*/
                string a1 = "";
                string a2 = "";
                string a3 = "";
                // reg_id is converted to int for the Select expressions, e.g. "reg_id = 1024". A
                // non-numeric value would throw.
                var regid = Convert.ToInt32(dt.Rows[i]["reg_id"]);
                DataRow[] dr1 = dt1.Select("reg_id = " + regid);
                if (dr1.Length > 0)
                {
                    for (int j = 0; j < dr1.Length; j++)
                    {
                        string xm = dr1[j]["item_name"].ToString();
                        string ys = dr1[j]["check_rusult"].ToString();
                        // Each line reads like "1.[项目]name   [结果]result" plus a newline, numbered
                        // from 1 for each client. A client with no rows gets an empty string.
                        a1 += (j + 1).ToString() + ".[" + "项目" + "]" + xm + "   " + "[" + "结果" + "]" + ys + "\n";
                    }
                }
                dt.Rows[i]["异常项目和结果"] = a1;
                /*检查结果和建议*/
                DataRow[] dr2 = dt2.Select("reg_id = " + regid);
                if (dr2.Length > 0)
                {
                    for (int k = 0; k < dr2.Length; k++)
                    {
                        string xm = dr2[k]["check_result"].ToString();
                        string jl = dr2[k]["advice"].ToString();
                        // Same numbered format, pairing each check result with its advice.
                        a2 += (k + 1).ToString() + ".[" + "检查结果" + "]" + xm + "   " + "[" + "主检建议" + "]" + jl + "\n";
                    }
                }
                dt.Rows[i]["检查结果及主检建议"] = a2;
                /*诊断结果*/
                DataRow[] dr3 = dt3.Select("reg_id = " + regid);
                if (dr3.Length > 0)
                {
                    for (int l = 0; l < dr3.Length; l++)
                    {
                        string xm = dr3[l]["diagnose_result"].ToString();
                        // Diagnosis line. The medication part is added only when it is non-empty.
                        a3 += (l + 1).ToString() + ".[" + "诊断结果" + "]" + xm;
                        string zd = dr3[l]["direction_medicine"].ToString();
                        if (zd != "")
                        {
                            a3 += "  " + "[" + "指导用药" + "]" + zd;
                        }

                        string fc = dr3[l]["is_countercheck"].ToString();
                        // Only the text "0" ends the line at once. Any other value, including an
                        // empty one, first adds the review days and, if present, the review
                        // content.
                        if (fc == "0")
                        {
                            a3 += "\n";
                        }
                        else
                        {
                            string fctime = dr3[l]["countercheck_days"].ToString();
                            a3 += "[" + "复查天数" + "]" + fctime;
                            string fccontent = dr3[l]["countercheck_content"].ToString();
                            if (fccontent != "")
                            {
                                a3 += "[" + "复查内容" + "]" + fccontent;
                            }
                            a3 += "\n";
                        }
                    }
                }
                dt.Rows[i]["诊断结果"] = a3;
            }
            // Moves 客户编号 from the last index, 13, to 11, right after 地址. This pushes group_id and
            // dwID to 12 and 13.
            dt.Columns["客户编号"].SetOrdinal(11);
            DateTime d2 = DateTime.Now;

            TimeSpan ts = d2 - d1;
            timeStr = ts + "毫秒\n";
            // The widened table is passed through addAllGroupName and that method's result is
            // returned.
            DataTable resultTable = addAllGroupName(dt);
            return resultTable;
        }

        //按批次得到主检建议和检查结果 统计表
        public DataTable GetIllResultAndAdvice_Pici(string inStr, string strPiciList)
        {
            string timeStr = "";
            DateTime d1 = DateTime.Now;
            // Same column list as GetIllResultAndAdvice, joined to tt_gr_batchl_reg and limited to
            // the batch ids in strPiciList. reg_id is qualified because both sources have one.
            string strdt =
                "select V_FENDAVIO_CLIENT_FOR_GRJBTJ.reg_id, mc_date as 主检日期, barcode as 预约单号,meal_name as 套餐,name as 姓名, sex_name as 性别, marriage_type_name as 婚否,reg_age as 登记时年龄,phone1 as 手机,\r\n                           phone2 as 电话,address as 地址,group_id,dwID, ccode as 客户编号 from V_FENDAVIO_CLIENT_FOR_GRJBTJ \r\n                           inner join tt_gr_batchl_reg on V_FENDAVIO_CLIENT_FOR_GRJBTJ.reg_id = tt_gr_batchl_reg.reg_id\r\n                           where 1=1 \r\n                           and tt_gr_batchl_reg.Gr_Batch_Id in (" +
                strPiciList + ") ";
            // inStr is appended after the batch condition.
            DataTable dt = query.GetTable(strdt +
                    inStr);
            dt.Columns.Add("异常项目和结果", typeof (string));
            dt.Columns.Add("检查结果及主检建议", typeof (string));
            dt.Columns.Add("诊断结果", typeof (string));

            string regidstr = tools.GetTabelToString(dt);

            // The detail queries are filtered by inStr only, not by batch. Rows are matched to
            // clients by reg_id, so detail rows for clients outside the batches are fetched but
            // never placed.
            DataTable dt1 =
                query.GetTable(
                    "select reg_id,xm_item.item_name,tj_check_item.check_rusult from tj_check_item,xm_item where  tj_check_item.item_id = xm_item.item_id and check_result_flag_id = 2 and reg_id in (select reg_id from V_FENDAVIO_CLIENT_FOR_GRJBTJ where 1=1  " +
                    inStr + ")");
            DataTable dt2 =
                query.GetTable("select reg_id,check_result,advice from V_FENDAVIO_ZJ_MC_DETAIL_grjbhz where reg_id in (select reg_id from V_FENDAVIO_CLIENT_FOR_GRJBTJ where 1=1 " +
                    inStr + ")");
            DataTable dt3 =
                query.GetTable(
                    "select reg_id,diagnose_result,is_countercheck,countercheck_days,countercheck_content,direction_medicine from  V_FENDAVIO_ZJ_MC_DIAGONSE_grjbhz where reg_id in (select reg_id from V_FENDAVIO_CLIENT_FOR_GRJBTJ where 1=1 " +
                    inStr + ")");

            // Per-client text assembly, identical to the non-batch version.
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                /*异常项目和结果*/
                string a1 = "";
                string a2 = "";
                string a3 = "";
                var regid = Convert.ToInt32(dt.Rows[i]["reg_id"]);
                DataRow[] dr1 = dt1.Select("reg_id = " + regid);
                if (dr1.Length > 0)
                {
                    for (int j = 0; j < dr1.Length; j++)
                    {
                        string xm = dr1[j]["item_name"].ToString();
                        string ys = dr1[j]["check_rusult"].ToString();
                        a1 += (j + 1).ToString() + ".[" + "项目" + "]" + xm + "   " + "[" + "结果" + "]" + ys + "\n";
                    }
                }
                dt.Rows[i]["异常项目和结果"] = a1;
                /*检查结果和建议*/
                DataRow[] dr2 = dt2.Select("reg_id = " + regid);
                if (dr2.Length > 0)
                {
                    for (int k = 0; k < dr2.Length; k++)
                    {
                        string xm = dr2[k]["check_result"].ToString();
                        string jl = dr2[k]["advice"].ToString();
                        a2 += (k + 1).ToString() + ".[" + "检查结果" + "]" + xm + "   " + "[" + "主检建议" + "]" + jl + "\n";
                    }
                }
                dt.Rows[i]["检查结果及主检建议"] = a2;
                /*诊断结果*/
                DataRow[] dr3 = dt3.Select("reg_id = " + regid);
                if (dr3.Length > 0)
                {
                    for (int l = 0; l < dr3.Length; l++)
                    {
                        string xm = dr3[l]["diagnose_result"].ToString();
                        a3 += (l + 1).ToString() + ".[" + "诊断结果" + "]" + xm;
                        string zd = dr3[l]["direction_medicine"].ToString();
                        if (zd != "")
                        {
                            a3 += "  " + "[" + "指导用药" + "]" + zd;
                        }

                        // Only the text "0" ends the diagnosis line directly. Any other value adds
                        // the review days and any review content.
                        string fc = dr3[l]["is_countercheck"].ToString();
                        if (fc == "0")
                        {
                            a3 += "\n";
                        }
                        else
                        {
                            string fctime = dr3[l]["countercheck_days"].ToString();
                            a3 += "[" + "复查天数" + "]" + fctime;
                            string fccontent = dr3[l]["countercheck_content"].ToString();
                            if (fccontent != "")
                            {
                                a3 += "[" + "复查内容" + "]" + fccontent;
                            }
                            a3 += "\n";
                        }
                    }
                }
                dt.Rows[i]["诊断结果"] = a3;
            }
            // Puts 客户编号 at index 11, right after 地址, as in the non-batch version.
            dt.Columns["客户编号"].SetOrdinal(11);
            DateTime d2 = DateTime.Now;

            TimeSpan ts = d2 - d1;
            timeStr = ts + "毫秒\n";
            // The result comes from addAllGroupName, applied to the filled table.
            DataTable resultTable = addAllGroupName(dt);
            return resultTable;
        }
    }
}
