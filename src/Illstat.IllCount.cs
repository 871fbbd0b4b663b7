/*
 * Builds report tables for a health-check statistics screen from Oracle SQL run through the shared
 * query helper. The two illness-count methods take a caller-supplied table of illnesses and add a
 * count column, a name-list column and one count column per sex and age group. They tally each
 * matching detail record into those columns, drop illnesses with no hits and relabel the columns;
 * the _Pici variant also limits both of its queries to the given batch IDs. GetCheckBasicInfo
 * reshapes an already-queried registration table into the schema from CreateDTStructure1, filling
 * group and department names from the chain that GetGroupNameListById returns. GetCheckItemResult,
 * KsResult and MainResult share one pattern: a registration-ID subquery filtered by date and group
 * feeds a report view, and MainResult then folds each barcode's rows into one summary row.
 */
using System;
using System.Linq;
using System.Data;
using Common;
using LogHelper;

namespace CheckUpBF
{
    public partial class Illstat
    {
        /// <summary>
        /// 疾病个数统计
        /// </summary>
        /// <param name="startDate">起始日期</param>
        /// <param name="endDate">截止日期</param>
        /// <returns></returns>
        public DataTable GetHealthSumBigIllName(string startDate, string endDate, string groupIDString, DataTable ksAndIllTable, ref string timeStr, string inStr, ref int showNum)
        {
            // Start time for timeStr; the span ends just before the column relabelling at the end.
            DateTime timeA = DateTime.Now;

            /*疾病和科室结合*/
            string IllIds = string.Empty;

            string condstr = "";
            string strStartDate = "";
            string strEndDate = "";
            // An empty date means no bound on that side; a given start date gets ' 00:00:00' and
            // an end date ' 23:59:59' appended, so both boundary days are included whole. Dates
            // must be yyyy-MM-dd to fit the to_date mask.
            if (startDate != "")
            {
                strStartDate = startDate + " 00:00:00";
            }
            if (endDate != "")
            {
                strEndDate = endDate + " 23:59:59";
            }
            string condstr1 = "";
            // Both dates give a closed range on reg_date, one date gives a single bound, and
            // neither leaves condstr1 empty, so no date filter applies.
            if (startDate != "" && endDate != "")
            {
                condstr1 = " and (reg_date >= to_date('" + strStartDate + "','yyyy-MM-dd hh24:mi:ss') "
                     + " and reg_date <=  to_date('" + strEndDate + "','yyyy-MM-dd hh24:mi:ss'))";
            }
            else
            {
                if (startDate != "")
                {
                    condstr1 = " and (reg_date >= to_date('" + strStartDate + "','yyyy-MM-dd hh24:mi:ss'))";
                }
                if (endDate != "")
                {
                    condstr1 = " and (reg_date <=  to_date('" + strEndDate + "','yyyy-MM-dd hh24:mi:ss'))";
                }

            }
            condstr += condstr1;

            // groupIDString is a comma-separated group ID list placed as given into an IN list; an
            // empty string skips the group filter.
            if (groupIDString != "")
            {
                condstr += " and a.reg_id in (select reg_id from V_FENDAVIO_BATCH_REG_BASE where group_id in (" + groupIDString + "))";
            }

            // inStr is appended after condstr unchanged, so it must be empty or begin with ' and
            // ...'. This total counts distinct cid in the registration view and is not limited to
            // the illnesses in ksAndIllTable.
            showNum = query.GetInt("select count(distinct cid) from V_FENDAVIO_REGDATE_GROUPID3 a where 1=1  "
                + condstr + inStr); //总人数

            DataTable dt_PersonnelList = new DataTable();

            // ksAndIllTable is changed in place and also returned. Later code writes from column
            // index 4 and renames column 1, so the incoming table is expected to hold exactly two
            // columns, the first being the illness ID that Select matches as Illid; the two added
            // columns then sit at indexes 2 and 3.
            ksAndIllTable.Columns.Add("检出数", typeof(int));
            ksAndIllTable.Columns.Add("人员名单", typeof(string));

            // Each age group row yields its ID and a 'down--up' label built in SQL, used later for
            // column headers.
            DataTable tableK = query.GetTable(
                "select age_group_m_id as ageID,down||'--'||up as updown from kh_age_group_m ");



            // i runs over sex codes 1 and 2, adding one column per age group named sex code
            // followed by age ID; with age IDs 1, 2 and 3 the new columns are 11, 12, 13, 21, 22,
            // 23 in that order from index 4.
            for (int i = 1; i < 3; i++)
            {
                for (int j = 0; j < tableK.Rows.Count; j++)
                {
                    string sex_age_1 = i + tableK.Rows[j]["ageID"].ToString();// 例如10,为 男0~5岁
                    ksAndIllTable.Columns.Add(sex_age_1, typeof(string));
                }
            }

            // Zeroes 检出数 and every sex-age cell of each illness row and collects column 0 into a
            // comma-joined ID list; tableK.Rows.Count * 2 covers exactly the columns just added.
            for (int k = 0; k < ksAndIllTable.Rows.Count; k++)
            {
                ksAndIllTable.Rows[k]["检出数"] = 0;
                IllIds = IllIds + ksAndIllTable.Rows[k][0].ToString() + ",";

                for (int j = 0; j < tableK.Rows.Count * 2; j++)
                {
                    ksAndIllTable.Rows[k][j + 4] = 0;
                }
            }
            IllIds = tools.cutTail(IllIds);

            string condstr2 = "";
            // When ksAndIllTable has no rows IllIds is empty, condstr2 stays empty and the detail
            // query is not restricted by illness.
            if (!IllIds.Equals(""))
            {
                condstr2 = " and report_m_iils_id in(" + IllIds + ")";
            }

            // Each detail row is one person-illness record; the tally loop reads name,
            // report_m_iils_id, age_id and sex_id from it.
            dt_PersonnelList = query.GetTable("select * from v_fendavio_new_jkzkhz2 a where 1=1  "
                   + condstr + inStr + condstr2);

            LogerHelper.DebugLog("疾病人数变化测试,条件查询总人数=" + showNum.ToString() + "\r\n");

            // Rebuilds the same statement as the detail query only so it can be written to the
            // debug log with the row count.
            string sql1 = " select * from v_fendavio_new_jkzkhz2 a where 1 = 1  " + condstr + inStr + condstr2;

            LogerHelper.DebugLog("疾病人数变化测试,sql语句:" + sql1 + " 执行完毕后的记录数=" + dt_PersonnelList.Rows.Count.ToString());



            #region 统计人数
            //按疾病分组

            var groupBy = dt_PersonnelList.AsEnumerable().GroupBy(g => g.Field<decimal>("REPORT_M_IILS_ID")).Select(
                s => new
                {
                    疾病id = s.Key,
                    疾病总数 = s.Count(),

                }
                );

            // The grouping above only feeds this log: it counts detail rows per illness ID and
            // does not affect the result. Field<decimal> needs the column's stored type to be
            // decimal or it throws InvalidCastException; the deferred query runs in the foreach
            // below.
            LogerHelper.DebugLog("疾病人数变化测试,疾病分组情况如下\r\n");
            var info = string.Empty;
            foreach (var v in groupBy)
            {
                info += string.Format("疾病id={0}   疾病总数={1}\r\n", v.疾病id, v.疾病总数);
            }

            LogerHelper.DebugLog(info);

            #endregion

            // For each detail record the matching illness row gains one in the record's sex-age
            // cell and in 检出数, and the name is appended; for example sex_id 2 with age_id 3
            // targets column '23'.
            for (int i = 0; i < dt_PersonnelList.Rows.Count; i++)
            {
                string name = dt_PersonnelList.Rows[i]["name"].ToString();
                int report_m_iils_id = Convert.ToInt32(dt_PersonnelList.Rows[i]["report_m_iils_id"]);
                int age_id = Convert.ToInt32(dt_PersonnelList.Rows[i]["age_id"]);
                int sex_id = Convert.ToInt32(dt_PersonnelList.Rows[i]["sex_id"]);

                string matchStr = " Illid = " + report_m_iils_id;

                // A record whose illness is not in ksAndIllTable yields no match and is skipped;
                // if Illid repeated, only the first matching row would be updated.
                DataRow[] mDr = ksAndIllTable.Select(matchStr);
                if (mDr.Length > 0)
                {
                    // sex_id must be 1 or 2 and age_id an ID from kh_age_group_m; any other pair
                    // names no column and the indexer throws. These cells are string columns
                    // holding numbers, hence Convert.ToInt32 before adding one.
                    string sex_age = sex_id.ToString() + age_id.ToString(); //例如11,为 男0~5岁

                    mDr[0][sex_age] = Convert.ToInt32(mDr[0][sex_age]) + 1;

                    // Names are joined with commas in detail-row order; a person with several
                    // records for the same illness is listed once per record.
                    if (mDr[0]["人员名单"].ToString() == "")
                    {
                        mDr[0]["人员名单"] = name;
                    }
                    else
                    {
                        mDr[0]["人员名单"] = mDr[0]["人员名单"].ToString() + "," + name;
                    }

                    // 检出数 counts records, so it always equals the sum of this row's sex-age cells.
                    mDr[0]["检出数"] = Convert.ToInt32(mDr[0]["检出数"]) + 1;
                }
            }


            // Runs backwards so RemoveAt does not shift rows not yet visited; rows whose 检出数 text
            // is '0' had no records and are dropped.
            for (int i = ksAndIllTable.Rows.Count - 1; i >= 0; i--)
            {
                string aaaa = ksAndIllTable.Rows[i]["检出数"].ToString();
                if (aaaa == "0")
                {
                    ksAndIllTable.Rows.RemoveAt(i);
                }
            }

            DateTime timeB = DateTime.Now;
            TimeSpan ts = timeB - timeA;
            // timeStr gets the TimeSpan's default text (hours:minutes:seconds with fraction)
            // followed by the fixed suffix.
            timeStr = ts.ToString() + "毫秒\n";

            // Headers are relabelled only after every lookup by column name is done; renaming
            // earlier would break the '检出数', '人员名单' and sex-age lookups.
            for (int j = 0; j < ksAndIllTable.Columns.Count; j++)
            {
                if (j == 1)
                {
                    ksAndIllTable.Columns[j].ColumnName = "疾病名称";
                }

                if (j >= 4)
                {
                    string aa = ksAndIllTable.Columns[j].ColumnName.ToString(); //例如 11 ---12

                    // The first character is the sex code and the rest the age ID, so multi-digit
                    // age IDs still work: '112' gives sex 1 and age ID 12, labelled 男 plus that
                    // group's 'down--up' text.
                    string bs = aa.Substring(0, 1);
                    string sex_str = "";
                    if (bs == "1")
                    {
                        sex_str = "男";
                    }
                    if (bs == "2")
                    {
                        sex_str = "女";
                    }

                    string cid = aa.Substring(1, aa.Length - 1);

                    string matchStr = "ageID = " + cid;
                    // Each sex-age column was built from a tableK row, so this lookup finds the
                    // row its label comes from.
                    DataRow[] dr = tableK.Select(matchStr);
                    string str1 = dr[0]["updown"].ToString();

                    ksAndIllTable.Columns[j].ColumnName = sex_str + str1;
                }
            }

            return ksAndIllTable;

        }


        /// <summary>
        /// 疾病个数统计
        /// </summary>
        /// <param name="startDate">起始日期</param>
        /// <param name="endDate">截止日期</param>
        /// <returns></returns>
        public DataTable GetHealthSumBigIllName_Pici(string startDate, string endDate, string groupIDString, DataTable ksAndIllTable, ref string timeStr, string inStr, ref int showNum, string strPiciList)
        {
            // Same steps as GetHealthSumBigIllName, except that the total and the detail rows are
            // both limited to registrations linked to batches in strPiciList, and nothing is
            // written to the debug log.
            DateTime timeA = DateTime.Now;

            /*疾病和科室结合*/
            string IllIds = string.Empty;

            string condstr = "";
            string strStartDate = "";
            string strEndDate = "";
            if (startDate != "")
            {
                strStartDate = startDate + " 00:00:00";
            }
            if (endDate != "")
            {
                strEndDate = endDate + " 23:59:59";
            }
            string condstr1 = "";
            if (startDate != "" && endDate != "")
            {
                condstr1 = " and (reg_date >= to_date('" + strStartDate + "','yyyy-MM-dd hh24:mi:ss') "
                     + " and reg_date <=  to_date('" + strEndDate + "','yyyy-MM-dd hh24:mi:ss'))";
            }
            else
            {
                if (startDate != "")
                {
                    condstr1 = " and (reg_date >= to_date('" + strStartDate + "','yyyy-MM-dd hh24:mi:ss'))";
                }
                if (endDate != "")
                {
                    condstr1 = " and (reg_date <=  to_date('" + strEndDate + "','yyyy-MM-dd hh24:mi:ss'))";
                }

            }
            condstr += condstr1;

            if (groupIDString != "")
            {
                condstr += " and a.reg_id in (select reg_id from V_FENDAVIO_BATCH_REG_BASE where group_id in (" + groupIDString + "))";
            }

            // The inner join keeps only registrations linked in tt_gr_batchl_reg to a listed
            // batch; strPiciList enters the IN list as given and must be a non-empty
            // comma-separated list. A registration linked to several listed batches matches once
            // per link, which count(distinct cid) absorbs.
            string strSql1 = " select count(distinct cid) from V_FENDAVIO_REGDATE_GROUPID3 a " +
                          " inner join tt_gr_batchl_reg  on  a.Reg_Id = tt_gr_batchl_reg.Reg_Id " +
                          " where 1=1 " +
                          " and tt_gr_batchl_reg.gr_batch_id in(" + strPiciList + ") ";

            showNum = query.GetInt(strSql1 + condstr + inStr); //总人数

            DataTable dt_PersonnelList = new DataTable();

            // Column setup, zeroing and the ID list follow the same layout rules as in
            // GetHealthSumBigIllName: two incoming columns, counts from index 4.
            ksAndIllTable.Columns.Add("检出数", typeof(int));
            ksAndIllTable.Columns.Add("人员名单", typeof(string));

            DataTable tableK = query.GetTable(
                "select age_group_m_id as ageID,down||'--'||up as updown from kh_age_group_m ");



            for (int i = 1; i < 3; i++)
            {
                for (int j = 0; j < tableK.Rows.Count; j++)
                {
                    string sex_age_1 = i + tableK.Rows[j]["ageID"].ToString();// 例如10,为 男0~5岁
                    ksAndIllTable.Columns.Add(sex_age_1, typeof(string));
                }
            }

            for (int k = 0; k < ksAndIllTable.Rows.Count; k++)
            {
                ksAndIllTable.Rows[k]["检出数"] = 0;
                IllIds = IllIds + ksAndIllTable.Rows[k][0].ToString() + ",";

                for (int j = 0; j < tableK.Rows.Count * 2; j++)
                {
                    ksAndIllTable.Rows[k][j + 4] = 0;
                }
            }
            IllIds = tools.cutTail(IllIds);

            string condstr2 = "";
            if (!IllIds.Equals(""))
            {
                condstr2 = " and report_m_iils_id in(" + IllIds + ")";
            }

            // The same join applies to the detail rows; here a registration linked to several
            // listed batches returns one row per link, and each is tallied.
            string SQLPL = " select * from v_fendavio_new_jkzkhz2 a " +
                          " inner join tt_gr_batchl_reg  on  a.Reg_Id = tt_gr_batchl_reg.Reg_Id " +
                          " where 1=1 " +
                          " and tt_gr_batchl_reg.gr_batch_id in(" + strPiciList + ") ";
            dt_PersonnelList = query.GetTable(SQLPL + condstr + inStr + condstr2);

            for (int i = 0; i < dt_PersonnelList.Rows.Count; i++)
            {
                string name = dt_PersonnelList.Rows[i]["name"].ToString();
                int report_m_iils_id = Convert.ToInt32(dt_PersonnelList.Rows[i]["report_m_iils_id"]);
                int age_id = Convert.ToInt32(dt_PersonnelList.Rows[i]["age_id"]);
                int sex_id = Convert.ToInt32(dt_PersonnelList.Rows[i]["sex_id"]);

                string matchStr = " Illid = " + report_m_iils_id;

                DataRow[] mDr = ksAndIllTable.Select(matchStr);
                if (mDr.Length > 0)
                {
                    string sex_age = sex_id.ToString() + age_id.ToString(); //例如11,为 男0~5岁

                    mDr[0][sex_age] = Convert.ToInt32(mDr[0][sex_age]) + 1;

                    if (mDr[0]["人员名单"].ToString() == "")
                    {
                        mDr[0]["人员名单"] = name;
                    }
                    else
                    {
                        mDr[0]["人员名单"] = mDr[0]["人员名单"].ToString() + "," + name;
                    }

                    mDr[0]["检出数"] = Convert.ToInt32(mDr[0]["检出数"]) + 1;
                }
            }


            // Backward removal of illnesses with zero records, then the same header relabelling as
            // the non-batch method.
            for (int i = ksAndIllTable.Rows.Count - 1; i >= 0; i--)
            {
                string aaaa = ksAndIllTable.Rows[i]["检出数"].ToString();
                if (aaaa == "0")
                {
                    ksAndIllTable.Rows.RemoveAt(i);
                }
            }

            DateTime timeB = DateTime.Now;
            TimeSpan ts = timeB - timeA;
            timeStr = ts.ToString() + "毫秒\n";

            for (int j = 0; j < ksAndIllTable.Columns.Count; j++)
            {
                if (j == 1)
                {
                    ksAndIllTable.Columns[j].ColumnName = "疾病名称";
                }

                if (j >= 4)
                {
                    string aa = ksAndIllTable.Columns[j].ColumnName.ToString(); //例如 11 ---12

                    string bs = aa.Substring(0, 1);
                    string sex_str = "";
                    if (bs == "1")
                    {
                        sex_str = "男";
                    }
                    if (bs == "2")
                    {
                        sex_str = "女";
                    }

                    string cid = aa.Substring(1, aa.Length - 1);

                    string matchStr = "ageID = " + cid;
                    DataRow[] dr = tableK.Select(matchStr);
                    string str1 = dr[0]["updown"].ToString();

                    ksAndIllTable.Columns[j].ColumnName = sex_str + str1;
                }
            }

            return ksAndIllTable;
        }


        /// <summary>
        /// 获取医院名称
        /// </summary>
        public string GetHospitalName()
        {
            string strhospitalName = string.Empty;


            // Takes the name from the kh_hospital row with hospital_id 1; with no such row an
            // empty string is returned, and with several only the first is used.
            string sSQL = "  select hospital_name from kh_hospital where hospital_id=1 ";
            DataTable dt = query.GetTable(sSQL);

            if (dt.Rows.Count != 0)
            {
                strhospitalName = dt.Rows[0][0].ToString();
            }
            return strhospitalName;
        }

        /// <summary>
        /// Returns a single group_name column for the listed IDs, sorted by father; groupIdList
        /// enters the IN list as given, so it must be a non-empty comma-separated ID list.
        /// </summary>
        public System.Data.DataTable GetGroupNameListByIds(string groupIdList)
        {
            string sqlSel = string.Format(" select group_name from tt_groups where  group_id in ({0}) order by  father  ", groupIdList);
            System.Data.DataTable dt = query.GetTable(sqlSel);
            return dt;
        }

        /// <summary>
        /// Oracle hierarchical query: it starts at groupId and each step moves to the row whose
        /// group_id is the previous row's father, so the result is the group plus its ancestors.
        /// The final sort is by father value rather than by depth, and GetCheckBasicInfo assigns
        /// names by this row position.
        /// </summary>
        public System.Data.DataTable GetGroupNameListById(int groupId)
        {
            string sqlSel = string.Format(" select t.group_id,t.group_name,t.father from tt_groups t start with t.group_id = {0} connect by  prior t.father = t.group_id order by t.father ", groupId);
            System.Data.DataTable dt = query.GetTable(sqlSel);
            return dt;
        }

        /// <summary>
        /// Fixed 15-column schema for GetCheckBasicInfo; 登记年份 is the only int column, the rest are
        /// strings.
        /// </summary>
        private DataTable CreateDTStructure1()
        {
            DataTable dt = new DataTable();
            dt.Columns.Add("体检机构", typeof(String));

            dt.Columns.Add("登记年份", typeof(int));
            dt.Columns.Add("登记时间", typeof(string));

            dt.Columns.Add("体检号", typeof(string));
            dt.Columns.Add("姓名", typeof(string));
            dt.Columns.Add("性别", typeof(string));
            dt.Columns.Add("年龄", typeof(string));
            dt.Columns.Add("电话", typeof(string));
            dt.Columns.Add("身份证号", typeof(string));
            dt.Columns.Add("工号", typeof(string));
            dt.Columns.Add("团体名称", typeof(string));
            dt.Columns.Add("部门", typeof(string));
            dt.Columns.Add("一级部门", typeof(string));
            dt.Columns.Add("二级部门", typeof(string));
            dt.Columns.Add("三级部门", typeof(string));
            return dt;
        }

        /// <summary>
        /// QueryedDT must carry 登记日期, 预约单号, 姓名, 性别, 登记时年龄, 手机, 身份证号, 客户编号 and DWID; each row is
        /// copied into the CreateDTStructure1 schema with tjjg as the institution.
        /// GetCheckBasicInfo runs one group query per row.
        /// </summary>
        public DataTable GetCheckBasicInfo(string tjjg, DataTable QueryedDT)
        {
            DataTable recordDT = this.CreateDTStructure1();
            DataRow dr = null;
            for (int i = 0; i < QueryedDT.Rows.Count; i++)
            {
                dr = recordDT.NewRow();
                dr["体检机构"] = tjjg;

                // An empty registration date leaves 登记年份 and 登记时间 DBNull; a non-empty one must
                // parse with Convert.ToDateTime under the current culture, and a failure here is
                // outside the try and propagates.
                var regTime = QueryedDT.Rows[i]["登记日期"].ToString().Trim();
                if (regTime != string.Empty)
                {
                    dr["登记年份"] = Convert.ToDateTime(regTime).Year;
                    dr["登记时间"] = regTime;
                }

                dr["体检号"] = QueryedDT.Rows[i]["预约单号"].ToString().Trim();
                dr["姓名"] = QueryedDT.Rows[i]["姓名"].ToString().Trim();
                dr["性别"] = QueryedDT.Rows[i]["性别"].ToString().Trim();
                dr["年龄"] = QueryedDT.Rows[i]["登记时年龄"].ToString().Trim();
                dr["电话"] = QueryedDT.Rows[i]["手机"].ToString().Trim();
                dr["身份证号"] = QueryedDT.Rows[i]["身份证号"].ToString().Trim();
                dr["工号"] = QueryedDT.Rows[i]["客户编号"].ToString().Trim();
                // Row j of the group chain fills the j-th of five fields, e.g. three rows fill
                // 团体名称, 部门 and 一级部门 and leave the other two DBNull; rows after the fifth are
                // ignored.
                try
                {
                    int dwID = Convert.ToInt32(QueryedDT.Rows[i]["DWID"]);
                    DataTable dtTemp = GetGroupNameListById(dwID);
                    for (int j = 0; j < dtTemp.Rows.Count; j++)
                    {
                        string jjg = dtTemp.Rows[j]["group_name"].ToString().Trim();
                        switch (j)
                        {
                            case 0:
                                {
                                    dr["团体名称"] = jjg;
                                    break;
                                }
                            case 1:
                                {
                                    dr["部门"] = jjg;
                                    break;
                                }
                            case 2:
                                {
                                    dr["一级部门"] = jjg;
                                    break;
                                }
                            case 3:
                                {
                                    dr["二级部门"] = jjg;
                                    break;
                                }
                            case 4:
                                {
                                    dr["三级部门"] = jjg;
                                    break;
                                }
                            default:
                                break;
                        }
                    }
                }
                catch
                {
                    // Any failure in the try, such as a DBNull DWID that Convert.ToInt32 rejects
                    // or a failed query, blanks all five fields, including any already filled for
                    // this row.
                    dr["团体名称"] = string.Empty;
                    dr["部门"] = string.Empty;
                    dr["一级部门"] = string.Empty;
                    dr["二级部门"] = string.Empty;
                    dr["三级部门"] = string.Empty;
                }
                recordDT.Rows.Add(dr);
            }
            return recordDT;
        }
        /// <summary>
        /// 获取医技检查报告
        /// </summary>
        /// <param name="BYY">true为按预约日期统计，false为按登记日期统计</param>
        /// <param name="startDate"></param>
        /// <param name="endDate"></param>
        /// <param name="groupIDString"></param>
        /// <param name="inStr"></param>
        /// <returns></returns>
        public DataTable GetCheckItemResult(bool BYY, string startDate, string endDate, string groupIDString, string inStr)
        {
            string queryStr = string.Empty;
            string dateCondition = "";
            // With an empty startDate no date condition is added whatever endDate holds; with a
            // startDate both bounds are applied, so endDate is expected to be set as well.
            string strbYuYueDate = startDate + " 00:00:00";
            string strbLastDate = endDate + " 23:59:59";

            // BYY selects the filtered column: arrange_time when true, reg_date when false.
            if (BYY)
            {
                if (startDate != "")
                {
                    string condstr = " and (arrange_time >= to_date('" + strbYuYueDate + "','yyyy-MM-dd hh24:mi:ss') " +
                      " and arrange_time <=  to_date('" + strbLastDate + "','yyyy-MM-dd hh24:mi:ss'))";
                    dateCondition += condstr;
                }
            }
            else
            {
                if (startDate != "")
                {
                    string condstr1 = " and (reg_date >= to_date('" + strbYuYueDate + "','yyyy-MM-dd hh24:mi:ss') " +
                " and reg_date <=  to_date('" + strbLastDate + "','yyyy-MM-dd hh24:mi:ss'))";
                    dateCondition += condstr1;
                }
            }

            if (groupIDString != "")
            {
                dateCondition += "and reg_id in (select reg_id from V_FENDAVIO_BATCH_REG_BASE where group_id in (" + groupIDString + "))";
            }
            // queryStr becomes a registration-ID subquery, carrying the date, group and inStr
            // filters, that is embedded in the IN clause below, so everything runs as one
            // statement.
            queryStr = "select reg_id from V_FENDAVIO_REG_CLIENT_check_state where 1=1";
            queryStr = queryStr + dateCondition + inStr;

            // One row per check item, ordered by barcode; the institution name comes from a scalar
            // subquery repeated on every row.
            var queryCondition = string.Format(" select （select hospital_name from kh_hospital where hospital_id=1 ） as 体检机构, barcode as 体检号,item_name as 检查项目名称,check_time as 检查时间,check_rusult as 检查结果,unit as 指标单位,ckfv as 参考值,result_state as 结论,ksname as 所属科室 from V_YL_CHECK_ITEMS_FOR_BAOBIAO where reg_id in ({0}) order by barcode ", queryStr);

            var resultData = query.GetTable(queryCondition);

            return resultData;
        }
        /// <summary>
        /// 科室小结
        /// </summary>
        /// <param name="BYY"></param>
        /// <param name="startDate"></param>
        /// <param name="endDate"></param>
        /// <param name="groupIDString"></param>
        /// <param name="inStr"></param>
        /// <returns></returns>
        public DataTable KsResult(bool BYY, string startDate, string endDate, string groupIDString, string inStr)
        {
            // Builds the same registration-ID subquery as GetCheckItemResult and applies it to the
            // department summary view.
            string queryStr = string.Empty;
            string dateCondition = "";
            string strbYuYueDate = startDate + " 00:00:00";
            string strbLastDate = endDate + " 23:59:59";

            if (BYY)
            {
                if (startDate != "")
                {
                    string condstr = " and (arrange_time >= to_date('" + strbYuYueDate + "','yyyy-MM-dd hh24:mi:ss') " +
                      " and arrange_time <=  to_date('" + strbLastDate + "','yyyy-MM-dd hh24:mi:ss'))";
                    dateCondition += condstr;
                }
            }
            else
            {
                if (startDate != "")
                {
                    string condstr1 = " and (reg_date >= to_date('" + strbYuYueDate + "','yyyy-MM-dd hh24:mi:ss') " +
                " and reg_date <=  to_date('" + strbLastDate + "','yyyy-MM-dd hh24:mi:ss'))";
                    dateCondition += condstr1;
                }
            }

            if (groupIDString != "")
            {
                dateCondition += "and reg_id in (select reg_id from V_FENDAVIO_BATCH_REG_BASE where group_id in (" + groupIDString + "))";
            }
            queryStr = "select reg_id from V_FENDAVIO_REG_CLIENT_check_state where 1=1";
            queryStr = queryStr + dateCondition + inStr;

            // One row per department summary, ordered by barcode.
            var queryCondition = string.Format(" select （select hospital_name from kh_hospital where hospital_id=1 ） as 体检机构,barcode as 体检号,create_time1 as 检查时间,ksname as 科室名称,sum_content as 科室小结,Modify_By_Name as 审核医生,Modify_Time1 as 科室审核时间 from v_tj_ks_summary_baobiao where reg_id in({0})  order by barcode  ", queryStr);

            var resultData = query.GetTable(queryCondition);

            return resultData;
        }

        /// <summary>
        /// 体检总结
        /// </summary>
        /// <param name="BYY"></param>
        /// <param name="startDate"></param>
        /// <param name="endDate"></param>
        /// <param name="groupIDString"></param>
        /// <param name="inStr"></param>
        /// <returns></returns>
        public DataTable MainResult(bool BYY, string startDate, string endDate, string groupIDString, string inStr)
        {
            // Builds the same registration-ID subquery as GetCheckItemResult, then folds the
            // per-item rows of V_ZJ_CHECK_MAIN_LW into one row per barcode.
            string queryStr = string.Empty;
            string dateCondition = "";
            string strbYuYueDate = startDate + " 00:00:00";
            string strbLastDate = endDate + " 23:59:59";

            if (BYY)
            {
                if (startDate != "")
                {
                    string condstr = " and (arrange_time >= to_date('" + strbYuYueDate + "','yyyy-MM-dd hh24:mi:ss') " +
                      " and arrange_time <=  to_date('" + strbLastDate + "','yyyy-MM-dd hh24:mi:ss'))";
                    dateCondition += condstr;
                }
            }
            else
            {
                if (startDate != "")
                {
                    string condstr1 = " and (reg_date >= to_date('" + strbYuYueDate + "','yyyy-MM-dd hh24:mi:ss') " +
                " and reg_date <=  to_date('" + strbLastDate + "','yyyy-MM-dd hh24:mi:ss'))";
                    dateCondition += condstr1;
                }
            }

            if (groupIDString != "")
            {
                dateCondition += "and reg_id in (select reg_id from V_FENDAVIO_BATCH_REG_BASE where group_id in (" + groupIDString + "))";
            }
            queryStr = "select reg_id from V_FENDAVIO_REG_CLIENT_check_state where 1=1";
            queryStr = queryStr + dateCondition + inStr;

            // ksnameLen is the database length of ksname, used later to size the padding after a
            // department name.
            var queryCondition = string.Format(" select length(ksname) as ksnameLen,（select hospital_name from kh_hospital where hospital_id=1 ） as 体检机构,barcode, ksname, item_name, check_result, advice, reportdate, chushen, zhongshen from V_ZJ_CHECK_MAIN_LW where reg_id in({0}) order by barcode  ", queryStr);

            var resultData = query.GetTable(queryCondition);

            // Report time, institution and both doctor fields are taken from the first row of each
            // barcode group, and later rows' values are not read; Field<DateTime> throws if that
            // reportdate is DBNull. Each group's rows are copied to their own table when the
            // foreach enumerates groupData.
            var groupData = resultData.AsEnumerable().GroupBy(
            g => g.Field<string>("barcode")).Select(
            splitGroup => new
            {
                tjjg = splitGroup.First().Field<string>("体检机构"),
                barcode = splitGroup.Key,
                reportdate = splitGroup.First().Field<DateTime>("reportdate"),
                chushen = splitGroup.First().Field<string>("chushen"),
                zhongshen = splitGroup.First().Field<string>("zhongshen"),
                ToDataTable = splitGroup.CopyToDataTable(),

            }
            );


            // Output schema with one row per barcode; 报告时间 is a string column, so the report
            // DateTime is stored as text.
            var dataTable = new DataTable();
            {
                dataTable.Columns.Add("体检机构", typeof(string));
                dataTable.Columns.Add("体检号", typeof(string));
                dataTable.Columns.Add("综述", typeof(string));

                dataTable.Columns.Add("结论", typeof(string));
                dataTable.Columns.Add("建议", typeof(string));
                dataTable.Columns.Add("报告时间", typeof(string));
                dataTable.Columns.Add("主检医生", typeof(string));
                dataTable.Columns.Add("审核医生", typeof(string));

            }

            DataRow dr = null;

            foreach (var item in groupData)
            {
                dr = dataTable.NewRow();
                dr["体检机构"] = item.tjjg;
                dr["体检号"] = item.barcode;
                dr["报告时间"] = item.reportdate;
                dr["主检医生"] = item.chushen;
                dr["审核医生"] = item.zhongshen;

                DataTable dt = (item.ToDataTable);
                // Sorting by department makes rows of one department adjacent; OrderBy is stable,
                // so items keep their query order within a department.
                DataTable dtSortByKsname = dt.AsEnumerable().OrderBy(o => o["ksname"]).CopyToDataTable();

                string zs = string.Empty;
                string jl = string.Empty;
                string jy = string.Empty;
                // pre_ksname holds the previous row's department to decide whether a heading is
                // needed; because it starts empty, a first row with an empty department name is
                // treated as a continuation.
                string pre_ksname = string.Empty;

                for (int i = 0; i < dtSortByKsname.Rows.Count; i++)
                {
                    var ksname = dtSortByKsname.Rows[i]["ksname"].ToString().Trim();
                    var item_name = dtSortByKsname.Rows[i]["item_name"].ToString().Trim();
                    var check_result = dtSortByKsname.Rows[i]["check_result"].ToString().Trim();
                    var advice = dtSortByKsname.Rows[i]["advice"].ToString().Trim();
                    var ksnameLen = Convert.ToInt32(dtSortByKsname.Rows[i]["ksnameLen"]);
                    var tempZs = string.Empty;
                    // A continuation line gets GetEmptySpace(20) before the item; a new department
                    // opens with a blank line, the name and GetEmptySpace(20 - 2 * ksnameLen),
                    // e.g. a two-character name gets 16, so name width plus padding matches the 20
                    // used for continuations.
                    if (pre_ksname == ksname)
                    {
                        tempZs = string.Format("{0}{1}:{2}\r\n", GetEmptySpace(20), item_name, check_result);
                    }
                    else
                    {
                        pre_ksname = ksname;
                        tempZs = string.Format("\r\n{0}{1}{2}:{3}\r\n", ksname, GetEmptySpace(20 - ksnameLen * 2), item_name, check_result);

                    }
                    zs += tempZs;

                    // 结论 and 建议 take one line per item in the same order, with no department
                    // headings; empty results or advice still add a blank line.
                    jl += check_result + "\r\n";
                    jy += advice + "\r\n";
                }
                dr["综述"] = zs;
                dr["结论"] = jl;
                dr["建议"] = jy;

                dataTable.Rows.Add(dr);
            }
            // An empty query result produces no groups, so the table is returned with its columns
            // and no rows.
            return dataTable;
        }
    }
}
