/*
 * Builds and runs report queries for a health-examination database. The queries cover client
 * lookups, a per-client grid of item results across visits, illness and diagnosis rosters, and
 * tallies by department and illness or by diagnosis, split by sex and age group. They also cover
 * examination-state listings, with or without findings. Each public method concatenates a SQL
 * string, often appending a caller-supplied condition fragment after "where 1=1", and runs it
 * through the shared QueryBF instance set up in the constructor. Most listings come in pairs, one
 * plain and one that inner-joins tt_gr_batchl_reg to keep only registrations in a comma-separated
 * list of batch ids. String values quoted inline, such as barcodes, dates and diagnosis names, go
 * through EscapeSqlLiteral.
 */
using System;
using System.Linq;
using System.Data;
using System.Windows.Forms;
using System.Data.SqlClient;
using Websharp.Data;

namespace CheckUpBF
{
    public partial class Illstat
    {
        /// <summary>
        /// Shared data-access helper; every query in this class goes through this one instance,
        /// including the many scalar and count lookups issued inside loops.
        /// </summary>
        public QueryBF query;
        Common.Tools tools;
        

        /// <summary>
        /// Creates the helpers up front, so query is ready before any public method runs.
        /// </summary>
        public Illstat()
        {
            query = new QueryBF();
            tools=new Common.Tools();
        }
        //根据查询条件获取人员信息
        public System.Data.DataTable BaseInfo(string inStr,string barcode)
        {
            // inStr is appended right after "where 1=1 ", so it must be empty or start with "and
            // ..."; the Chinese aliases become the column headers the caller receives.
            string sqlSearch = " select cid,  ccode as 客户编号,name as 姓名, sex_name as 性别,"
                             + "birthday as 出生日期,  age as 年龄,marriage_type_name as 婚否, identity_card as 身份证号,"
                             + "group_id,group_name as 团体名称,group_name_all as 所属单位,"
                             + "phone as 电话,address as 地址,phone1 as 联系方式1,phone2 as 联系方式2,create_time as 开户时间 from v_fendavio_client_phone where 1=1  " ;
            sqlSearch += inStr;
            // Only a non-empty barcode adds the subquery, which keeps clients owning at least one
            // tj_regist row with that barcode. A null barcode also passes this test:
            // EscapeSqlLiteral returns null, which concatenates as nothing, so the literal becomes
            // ''.
            if (barcode != "")
            {
                sqlSearch += "and cid in (select cid from tj_regist where barcode = '" + EscapeSqlLiteral(barcode) + "')";   
            }
 
            return query.GetTable(sqlSearch);
        }
        /// <summary>
        /// 按批次查询人员信息
        /// </summary>
        public System.Data.DataTable BaseInfoByPiCi(string inStr, string barcode, string strPiciList)
        {
            // Joins each client to its registrations and their batch links, so a client appears
            // once per registration linked to a listed batch. strPiciList is placed inside in(...)
            // as is and must be a comma-separated id list such as 3,7. cid is qualified because
            // tj_regist also has a cid column.
            string sqlSearch = " select v_fendavio_client_phone.cid,  ccode as 客户编号,name as 姓名, sex_name as 性别,"
                            + @"birthday as 出生日期,  age as 年龄,marriage_type_name as 婚否, identity_card as 身份证号,group_id,
                            group_name as 团体名称,group_name_all as 所属单位,phone as 电话,address as 地址,phone1 as 联系方式1,phone2 as 联系方式2,
                            v_fendavio_client_phone.create_time as 开户时间 from v_fendavio_client_phone 
                            inner join tj_regist on v_fendavio_client_phone.cid = tj_regist.cid
                            inner join tt_gr_batchl_reg on tj_regist.reg_id = tt_gr_batchl_reg.reg_id
                            where 1=1 
                            and tt_gr_batchl_reg.Gr_Batch_Id in (" + strPiciList + @") ";
            // inStr follows the batch in-list and must start with "and" when non-empty.
            sqlSearch += inStr;
            if (barcode != "")
            {
                // Same barcode rule as BaseInfo, with the outer cid qualified by the view name to
                // avoid ambiguity with the joined tables.
                sqlSearch += "and v_fendavio_client_phone.cid in (select cid from tj_regist where barcode = '" + EscapeSqlLiteral(barcode) + "')";
            }
            return query.GetTable(sqlSearch);
        }
        ///根据cid 查询体检科室以及体检项目
        public System.Data.DataTable getCheckItemByCid(int cid)
        {
            //新建dt 存放结果
            System.Data.DataTable dt = new System.Data.DataTable();
            //添加和列 
            dt.Columns.Add("科室名称", typeof(string));
            // The three fixed columns hold department, item id and item name; one more column per
            // dated registration is added further down.
            dt.Columns.Add("项目编号", typeof(string));
            dt.Columns.Add("项目名称", typeof(string));

            //根据cid查询检查项目
            System.Data.DataTable tableItemAndKs = query.GetTable("select distinct(item_id),item_name,ksnameid,ksname,t.ksreport_place,t.kswindow_place,t.ksplace,t.report_place,t.window_place,t.place from v_tj_check_items t where  cid = " + cid + " and is_checked = 1 order by t.ksreport_place,t.report_place");
            //加载科室名称、项目名、项目编号
            for (int i = 0; i < tableItemAndKs.Rows.Count; i++)
            {
                // One row per checked item, in the query's order (department report place, then
                // item report place). The item id stored here as text is read back below to look
                // up each visit's result.
                DataRow row = dt.NewRow();
                row["科室名称"] = tableItemAndKs.Rows[i]["ksname"].ToString();
                row["项目编号"] = tableItemAndKs.Rows[i]["item_id"].ToString();
                row["项目名称"] = tableItemAndKs.Rows[i]["item_name"].ToString();
                dt.Rows.Add(row);
            }
            //查询每次体检结果
            System.Data.DataTable tableCheckTime = query.GetTable("select reg_id,check_times,reg_check_time from v_fendavio_reg_client where cid = " + cid + "and reg_check_time is not null order by reg_check_time");
            //按reg_id的check_time升序排列
            //遍历所有的reg_id 
            for (int i = 0; i < tableCheckTime.Rows.Count; i++)
            {
                //获得reg_id
                int reg_id = Convert.ToInt32(tableCheckTime.Rows[i]["reg_id"]);
                //获得reg_id对应的check_time
                string str = tableCheckTime.Rows[i]["reg_check_time"].ToString() + ", 第" + tableCheckTime.Rows[i]["check_times"].ToString() + "次体检";
                //添加列
                dt.Columns.Add(str, typeof(string));
                //添加行 
                for (int m = 0; m < dt.Rows.Count; m++)
                {
                    // Runs once per item per registration: with 3 items and 2 dated registrations,
                    // 6 scalar queries run and the table ends with 5 columns. Convert.ToInt32
                    // needs the stored item id to be numeric text.
                    int item_id = Convert.ToInt32(dt.Rows[m]["项目编号"]);
                    // Reads the result for this exact registration and item from tj_check_item;
                    // the cell receives whatever GetScalar returns for that pair.
                    string result = query.GetScalar("select check_rusult from tj_check_item where reg_id = " + reg_id + "and item_id =" + item_id);
                    // str names the column just added for this registration, e.g. "<check time>,
                    // 第2次体检" for a second visit. If two registrations produced the same header
                    // text, Columns.Add would throw DuplicateNameException.
                    dt.Rows[m][str] = result;
                }
            }
            // Rows keep item order; the columns after the first three run from the oldest check
            // time to the newest.
            return dt;
        }
        //获得所有疾病
        public System.Data.DataTable GetAllIll()
        {
            // Each distinct check_result in the main-check detail view, returned as a single
            // column under the view's own name.
            String sqlIll = "select distinct(check_result) from v_fendavio_zj_mc_detail ";
            return query.GetTable(sqlIll);
        }
        ///根据查询条件获取人员信息
        public System.Data.DataTable GetIllPersonName(string inStr)
        {
            // Same fragment rule: inStr is appended after "where 1=1 ". 体检日期 is a correlated
            // subquery giving the earliest tj_reg_time entry with check_state_id 3 for the row's
            // reg_id, which is why the view is aliased a. dwID, group_id, reg_id and ccode are
            // returned under their raw names beside the display columns.
            string sqlIllPersonName = " select name 姓名,"
                                        + "sex_name as 性别,"
                                        + "marriage_type_name as 婚否,"
                                        + "telephone  as 联系电话,"
                                        + "barcode as 预约单号,"
                                        + "reg_age as 登记时年龄,"
                                        + "check_result as 检查结果,"
                                        + "advice as 主检建议, "
                                        + "meal_name as 套餐名称,"
                                        + "reg_date as 登记日期,"
                                        + "(select min(time) from tj_reg_time where check_state_id = 3 and reg_id =a.reg_id ) as 体检日期, "
                                        + "mc_date as 主检日期,"
                                        + "dwID,"
                                        + "group_id,reg_id,ccode from V_FENDAVIO_ZJ_MC_DETAIL_jbrymd a where 1=1 ";
            sqlIllPersonName = sqlIllPersonName + inStr;
            //根据条件查询人员信息
            System.Data.DataTable resultTable = query.GetTable(sqlIllPersonName);
            // The result is passed through addAllGroupName before it is returned, as in the other
            // roster queries.
            return addAllGroupName(resultTable);
        }
        public System.Data.DataTable GetIllPersonName_Pici(string inStr,string strPiciList)
        {
            // Batch variant of GetIllPersonName. The inner join keeps only registrations linked to
            // a batch in strPiciList, one row per such link. reg_id is written as a.reg_id because
            // tt_gr_batchl_reg also has a reg_id column.
            string sqlIllPersonName = " select name 姓名,"
                                        + "sex_name as 性别,"
                                        + "marriage_type_name as 婚否,"
                                        + "telephone  as 联系电话,"
                                        + "barcode as 预约单号,"
                                        + "reg_age as 登记时年龄,"
                                        + "check_result as 检查结果,"
                                        + "advice as 主检建议, "
                                        + "meal_name as 套餐名称,"
                                        + "reg_date as 登记日期,"
                                        + "(select min(time) from tj_reg_time where check_state_id = 3 and reg_id =a.reg_id ) as 体检日期, "
                                        + "mc_date as 主检日期,"
                                        + "dwID,"
                                        + "group_id,a.reg_id,ccode from V_FENDAVIO_ZJ_MC_DETAIL_jbrymd a " 
                                        +@"inner join  tt_gr_batchl_reg on a.reg_id = tt_gr_batchl_reg.reg_id
                                        where 1=1 
                                        and  tt_gr_batchl_reg.Gr_Batch_Id in ("+ strPiciList + @") ";
            // inStr comes after the batch in-list and must start with "and".
            sqlIllPersonName = sqlIllPersonName + inStr;
            //根据条件查询人员信息
            System.Data.DataTable resultTable = query.GetTable(sqlIllPersonName);
            return addAllGroupName(resultTable);
        }
        //通过条件获取主检建议信息
        public System.Data.DataTable GetIllPersonName2(string inStr)
        {
            // Reads diagnose_result from the diagnosis view instead of check_result and advice;
            // the earliest-time subquery and the inStr rule match GetIllPersonName.
            string sqlIllPersonName2 = " select name 姓名,sex_name as 性别,marriage_type_name as 婚否,telephone  as 联系电话, barcode as 预约单号, reg_age as 登记时年龄,diagnose_result as 诊断结果, meal_name as 套餐名称,reg_date as 登记日期, (select min(time) from tj_reg_time where check_state_id = 3 and reg_id = a.reg_id ) as 体检日期, mc_date as 主检日期, group_id, dwID,reg_id,ccode from  v_fendavio_zj_mc_diagonse_jbrymd a where 1=1 ";
            sqlIllPersonName2 = sqlIllPersonName2 + inStr;
            //根据条件查询人员信息
            System.Data.DataTable resultTable = query.GetTable(sqlIllPersonName2);
            return addAllGroupName(resultTable);
        }
        //通过条件获取主检建议信息 批次查询
        public System.Data.DataTable GetIllPersonName2_Pici(string inStr, string strPiciList)
        {
            // Batch variant of GetIllPersonName2, joined and qualified the same way as
            // GetIllPersonName_Pici, with strPiciList as a comma-separated batch id list.
            string sqlIllPersonName2 = @" select name 姓名,sex_name as 性别,marriage_type_name as 婚否,telephone  as 联系电话, barcode as 预约单号, reg_age as 登记时年龄,diagnose_result as 诊断结果, 
                                        meal_name as 套餐名称,reg_date as 登记日期, (select min(time) from tj_reg_time where check_state_id = 3 and reg_id = a.reg_id ) as 体检日期,
                                        mc_date as 主检日期, group_id, dwID,a.reg_id,ccode from  v_fendavio_zj_mc_diagonse_jbrymd a 
                                        inner join  tt_gr_batchl_reg on a.reg_id = tt_gr_batchl_reg.reg_id
                                        where 1=1 
                                        and  tt_gr_batchl_reg.Gr_Batch_Id in ("+ strPiciList + @") ";
            sqlIllPersonName2 = sqlIllPersonName2 + inStr;
            //根据条件查询人员信息
            System.Data.DataTable resultTable = query.GetTable(sqlIllPersonName2);
            return addAllGroupName(resultTable);
        }
        //通过条件获取异常结果信息
        public System.Data.DataTable GetCheckResult(string inStr)
        {
            // Item-level results with item names and modify_time as the item date. Unlike the
            // roster queries, it returns the view's own group_name_all as 团体名称 and skips
            // addAllGroupName. inStr follows "where 1=1 ".
            string sqlIllPersonName = @"select name 姓名,
                                        sex_name as 性别,
                                        reg_age as 年龄,
                                        marriage_type_name as 婚否,
                                        telephone as 联系电话,
                                        item_name as 项目名称,
                                        check_rusult as 检查结果,
                                      group_id, group_name_all as 团体名称,reg_date as 登记日期, meal_name as 套餐名称,modify_time as 项目体检日期 from v_fendavio_check_item_state where 1=1 ";
            sqlIllPersonName = sqlIllPersonName + inStr;
            //根据条件查询人员信息
            System.Data.DataTable resultTable = query.GetTable(sqlIllPersonName);
            return resultTable;
        }

        //获取所有得过病的科室
        public System.Data.DataTable GetAllIllKs()
        {
            // Distinct department id and name pairs found in the main-check detail view.
            String sqlIll = @"select distinct(ksnameid),ksname from v_fendavio_zj_mc_detail ";
            return query.GetTable(sqlIll);
        }
        //获取所有科室不同病症
        public System.Data.DataTable GetAllKsAndIll()
        {
            // Builds a flat list of (department id, department name, illness) rows. This is the
            // shape GetHealthState reads by position 0, 1 and 2.
            System.Data.DataTable resultTable = new System.Data.DataTable();
            resultTable.Columns.Add("ksnameid", typeof(int));
            resultTable.Columns.Add("ksName", typeof(string));
            resultTable.Columns.Add("ill", typeof(string));
            
            // One query lists departments from the health-summary view, and the loop runs one more
            // query per department. For example, 2 departments with 3 and 1 distinct results cost
            // 3 queries and yield 4 rows.
            string sqlIll = @"select distinct(ksnameid),ksname from v_fendavio_jkzkhz ";
            System.Data.DataTable tableAllKs = query.GetTable(sqlIll);
            for (int i = 0; i < tableAllKs.Rows.Count; i++)
            {
                int ksnameid = Convert.ToInt32(tableAllKs.Rows[i]["ksnameid"]);
                String ksname = tableAllKs.Rows[i]["ksname"].ToString();
                //查询每个科室生病user情况
                String sqlKsIllUser = "select distinct(check_result) from v_fendavio_jkzkhz where ksnameid = " + ksnameid;
                System.Data.DataTable tableIllUser = query.GetTable(sqlKsIllUser);
                for (int j = 0; j < tableIllUser.Rows.Count; j++)
                {
                    DataRow row = resultTable.NewRow();
                    row["ksnameid"] = ksnameid;
                    // row["ksname"] reaches the ksName column because DataTable column lookup
                    // falls back to a case-insensitive match when no exact name exists.
                    row["ksname"] = ksname;
                    row["ill"] = tableIllUser.Rows[j]["check_result"].ToString();
                    resultTable.Rows.Add(row);
                }
            }
            return resultTable;
        }
        //将不同科室按病分类
        public System.Data.DataTable GetIllByKsNameID(int ksNameID)
        {
            // Distinct check results for one department id; the id is an int, so it enters the SQL
            // as digits.
            String sqlKsIllUser = "select distinct(check_result) from v_fendavio_zj_mc_detail where ksnameid = " + ksNameID;
            return query.GetTable(sqlKsIllUser);
        }
        //获取健康状态报表
        public System.Data.DataTable GetHealthState(string startDate, string endDate, int groupID, System.Data.DataTable ksAndIllTable, string type)
        {
            // The date range applies only when startDate is non-empty, and endDate is then used
            // too. Both are expected as yyyy-MM-dd text and widened to whole days, 00:00:00 on the
            // start and 23:59:59 on the end, before Oracle's to_date parses them.
            string strWhere = "";
            if (startDate != "")
            {
                string fromTime = EscapeSqlLiteral(startDate) + " 00:00:00";
                string toTime = EscapeSqlLiteral(endDate) + " 23:59:59";
                string strDateWhere = " and (reg_date >= to_date('" + fromTime + "','yyyy-MM-dd hh24:mi:ss')  and reg_date <=  to_date('" + toTime + "','yyyy-MM-dd hh24:mi:ss'))";
                strWhere += strDateWhere;
            }

            // groupID 0 means no group filter. Otherwise the text from getItSlefAndChilder is
            // placed directly after "in ", so it has to carry its own parentheses.
            if (groupID != 0)
            {
                GroupPayQueryBF groupQuery = new GroupPayQueryBF();
                string allChilder = groupQuery.getItSlefAndChilder(groupID);
                strWhere = strWhere + "and group_id in " + allChilder;
            }
            //新建返回结果table
            System.Data.DataTable resultTable = new System.Data.DataTable();
            // Fixed columns 0 to 2; the age-group columns are appended later, while the first row
            // is being filled.
            resultTable.Columns.Add("科室名称", typeof(string));
            resultTable.Columns.Add("疾病名称", typeof(string));
            resultTable.Columns.Add("检出数", typeof(string));
            //根据年龄组添加添加表头的列
            System.Data.DataTable tableAgeGroup = query.GetTable("select down,up from kh_age_group_m");
            //查询总的检查人数


            string sqlCheckUser = "select count(distinct reg_id) from V_FENDAVIO_JKZKHZ where 1=1 " + strWhere;
            string sqlCheckAttandUser = "";
            int iTotalCheckUser = query.GetInt("select count(distinct reg_id) from V_FENDAVIO_REGDATE_GROUPID where 1=1" + strWhere);


            // sqlUser collects one condition per department/illness pair, OR-joined inside one
            // outer parenthesis. For example, two pairs give "... and (( ksnameid = 5 and
            // check_result = : paraname0)or( ksnameid = 8 and check_result = : paraname1))".
            string sqlUser = sqlCheckUser + " and (";
            //遍历所有科室病态对
            QueryParameterCollection paraString = new QueryParameterCollection();
            // ksAndIllTable is read by position: column 0 is the department id (must convert to
            // int), 1 the department name, 2 the illness text, as produced by GetAllKsAndIll.
            for (int i = 0; i < ksAndIllTable.Rows.Count; i++)
            {
                if (i != 0)
                {
                    sqlUser += "or";
                }



                DataRow row = resultTable.NewRow();
                int ksNameID = Convert.ToInt32(ksAndIllTable.Rows[i][0]);
                row["科室名称"] = ksAndIllTable.Rows[i][1].ToString();
                string ill = ksAndIllTable.Rows[i][2].ToString();

                row["疾病名称"] = ill;


                // Fresh collections for each row: paraHelper1 holds the exact value, tempHelper
                // the %value% form, and paraHelper ends up pointing at whichever one type selects.
                QueryParameterCollection paraHelper = new QueryParameterCollection();
                QueryParameterCollection paraHelper1 = new QueryParameterCollection();
                QueryParameterCollection tempHelper = new QueryParameterCollection();

                // The parameter name carries the row index (paraname0, paraname1, ...). This lets
                // paraString gather one parameter per row for the combined query without two
                // sharing a name.
                string paraName = "paraname" + i;


                paraHelper1.Add(paraName, ill, System.Data.DbType.String);
                tempHelper.Add(paraName, "%" + ill + "%", System.Data.DbType.String);

                // paraString gets the same exact or %value% choice as the per-row query, so the
                // total query matches the rows the same way.
                paraString.Add(paraName, type == "=" ? ill : "%" + ill + "%", System.Data.DbType.String);


                sqlCheckAttandUser = "";
                
                // type "=" selects exact matching. Any other value selects LIKE with the illness
                // wrapped in %, so an illness text X matches every result containing X.
                if (type == "=")
                {
                   sqlCheckAttandUser  = sqlCheckUser + " and ksnameid = " + ksNameID+" and check_result = : "+paraName;
                   sqlUser += "( ksnameid = " + ksNameID+" and check_result = : "+paraName+")";
                   paraHelper = paraHelper1;
                }
                else
                {

                    sqlCheckAttandUser = sqlCheckUser + " and ksnameid = " + ksNameID + " and check_result like : " + paraName ?? "";
                    sqlUser += "(  ksnameid = " + ksNameID + " and check_result  like : "+paraName+")";
                    paraHelper = tempHelper;
                }
                
                // This row's detected count: distinct registrations matching this department and
                // illness within the date and group filters.
                int iCheckAttanUser = query.GetInt(sqlCheckAttandUser, paraHelper);
                row["检出数"] = iCheckAttanUser;
                // Age columns sit in female/male pairs after the three fixed columns: group j
                // lands at index 2j+3 (female) and 2j+4 (male). With age groups 0-29 and 30-39,
                // columns 3 to 6 are 女0至29, 男0至29, 女30至39 and 男30至39. Both bounds are inclusive.
                for (int j = 0; j < tableAgeGroup.Rows.Count; j++)
                {
                    int down = Convert.ToInt32(tableAgeGroup.Rows[j]["down"]);
                    int up = Convert.ToInt32(tableAgeGroup.Rows[j]["up"]);
                    String femaleColumnName = "女" + down.ToString() + "至" + up.ToString();
                    String maleColumnName = "男" + down.ToString() + "至" + up.ToString();
                    // Columns are added only on the first row, so every later row finds them. An
                    // empty ksAndIllTable therefore yields only the three fixed columns.
                    if (i == 0)
                    {
                        resultTable.Columns.Add(femaleColumnName, typeof(string));
                        resultTable.Columns.Add(maleColumnName, typeof(string));
                    }
                    string sqlAge = " and (reg_age <= " + up + " and reg_age>= " + down + ")";
                    String totalAgeString = sqlCheckAttandUser + sqlAge;
                    // Each cell costs one count query, so each row runs 1 + 2 × (number of age
                    // groups) queries, besides the setup and total queries.
                    row[j * 2 + 3] = query.GetInt(totalAgeString + " and sex_name = '女'", paraHelper);
                    row[(j * 2 + 3) + 1] = query.GetInt(totalAgeString + " and sex_name = '男'", paraHelper);
                }
                resultTable.Rows.Add(row);
            }
            // Closes the outer parenthesis opened when sqlUser was started, so the OR chain forms
            // one condition.
            sqlUser += ")";
            //有重复病态， 人员累计下来会计算生病总人数会计算重复，所有单独查询
            if (ksAndIllTable.Rows.Count > 0)
            {
                // Runs the OR query with every row's parameter at once. A registration matching
                // two pairs adds 1 to each of those rows' 检出数 but only 1 here. Only 科室名称 is
                // filled, holding the label and the count.
                String totalCount = query.GetScalar(sqlUser,paraString);
                DataRow row = resultTable.NewRow();
                row["科室名称"] = "实际得病人数：" + totalCount;
                resultTable.Rows.Add(row);
            }
            return resultTable;
        }
        //获得所有主检诊断疾病
        public System.Data.DataTable GetAllZdIll()
        {
            // Distinct diagnose_result values in a single column, the shape GetHealthState2 reads
            // at position 0.
            return query.GetTable("select distinct diagnose_result as 疾病名称 from zj_mc_diagnose");
        }
        //按每个疾病分类的健康状态报表
        public System.Data.DataTable GetHealthState2(string startDate, string endDate, int groupID, System.Data.DataTable illTable, string type)
        {
            // Same whole-day date range and group-tree filter as GetHealthState.
            string strWhere = "";
            if (startDate != "")
            {
                string fromTime = EscapeSqlLiteral(startDate) + " 00:00:00";
                string toTime = EscapeSqlLiteral(endDate) + " 23:59:59";
                string strDateWhere = " and (reg_date >= to_date('" + fromTime + "','yyyy-MM-dd hh24:mi:ss')  and reg_date <=  to_date('" + toTime + "','yyyy-MM-dd hh24:mi:ss'))";
                strWhere += strDateWhere;
            }

            if (groupID != 0)
            {
                GroupPayQueryBF groupQuery = new GroupPayQueryBF();
                string allChilder = groupQuery.getItSlefAndChilder(groupID);
                strWhere = strWhere + "and group_id in " + allChilder;
            }
            //新建返回结果table
            System.Data.DataTable resultTable = new System.Data.DataTable();
            //添加表头

            resultTable.Columns.Add("疾病名称", typeof(string));
            // Only two fixed columns here, so the age pairs start at index 2.
            resultTable.Columns.Add("检出数", typeof(string));
            //根据年龄组添加添加表头的列
            System.Data.DataTable tableAgeGroup = query.GetTable("select down,up from kh_age_group_m");
            //查询总的检查人数
            int iTotalCheckUser = query.GetInt("select count(distinct reg_id) from v_fendavio_regdate_groupid where 1=1" + strWhere);

            // Counts come from the diagnosis view. Illness names are written into the SQL as
            // quoted literals after EscapeSqlLiteral rather than as parameters, so neither the
            // per-row queries nor the total query take a parameter list.
            string sqlCheckUser = "select count(distinct reg_id )from v_fendavio_zj_mc_diagonse where 1=1" + strWhere;
            string sqlUser = sqlCheckUser + " and (";
            string sqlCheckAttandUser = "";

            for (int i = 0; i < illTable.Rows.Count; i++)
            {
                if (i != 0)
                {
                    sqlUser += " or ";
                }
                DataRow row = resultTable.NewRow();
                string illName = illTable.Rows[i][0].ToString();
                row["疾病名称"] = illName;
                sqlCheckAttandUser = "";
                // "=" gives an exact diagnose_result match; any other type gives a contains match
                // with %name%.
                if (type == "=")
                {
                    sqlCheckAttandUser = sqlCheckUser + "and  diagnose_result = '" + EscapeSqlLiteral(illName) + "'";
                    sqlUser = sqlUser + "diagnose_result = '" + EscapeSqlLiteral(illName) + "'";
                }
                else
                {
                    sqlCheckAttandUser = sqlCheckUser + "and diagnose_result like '%" + EscapeSqlLiteral(illName) + "%'";
                    sqlUser = sqlUser + "diagnose_result like '%" + EscapeSqlLiteral(illName) + "%'";
                }
                int iCheckAttandUser = query.GetInt(sqlCheckAttandUser);
                row["检出数"] = iCheckAttandUser;
                // Group j lands at 2j+2 (female) and 2j+3 (male); with two age groups the table
                // has columns 0 to 5.
                for (int j = 0; j < tableAgeGroup.Rows.Count; j++)
                {
                    int down = Convert.ToInt32(tableAgeGroup.Rows[j]["down"]);
                    int up = Convert.ToInt32(tableAgeGroup.Rows[j]["up"]);
                    String femaleColumnName = "女" + down.ToString() + "至" + up.ToString();
                    String maleColumnName = "男" + down.ToString() + "至" + up.ToString();
                    if (i == 0)
                    {
                        resultTable.Columns.Add(femaleColumnName, typeof(string));
                        resultTable.Columns.Add(maleColumnName, typeof(string));
                    }
                    string sqlAge = "and (reg_age <= " + up + " and reg_age>= " + down + ")";
                    String totalAgeString = sqlCheckAttandUser + sqlAge;
                    row[j * 2 + 2] = query.GetInt(totalAgeString + "and sex_name = '女'");
                    row[(j * 2 + 2) + 1] = query.GetInt(totalAgeString + "and sex_name = '男'");
                }
                resultTable.Rows.Add(row);
            }
            sqlUser += ")";
            //有重复病态， 人员累计下来会计算生病总人数会计算重复，所有单独查询
            if (illTable.Rows.Count > 0)
            {
                // The total row holds distinct registrations matching any listed diagnosis, so
                // someone with two diagnoses counts once.
                String totalCount = query.GetScalar(sqlUser);
                DataRow row = resultTable.NewRow();
                row["疾病名称"] = "实际得病人数：" + totalCount;
                resultTable.Rows.Add(row);
            }
            return resultTable;
        }
        //查询所有检查项目方法
        public System.Data.DataTable getPersonByCheckItemState(int regID, string statIDString)
        {
            // A non-empty statIDString is placed inside in(...) as is, so it must be a
            // comma-separated list of is_checked codes; an empty one returns every combination of
            // the registration.
            string sqlSearch = "select com_name as 组合名称, pay_price as 组合收费价格,is_checked_china as 组合体检状态 from v_tj_person_meal where reg_id = " + regID;
            if (statIDString != "")
            {
                sqlSearch = sqlSearch + "and is_checked in (" + statIDString + ")";
            }
            System.Data.DataTable resutlt = query.GetTable(sqlSearch);
            return resutlt;
        }
        //查询所有 已检或正检状态下的收费价格
        public double GetComPriceByRegIDAndMode(int regID, string mode)
        {
            // Sums pay_price over the registration's combinations in the selected state; the
            // result is read through GetDouble2.
            string sqlSearch = "select sum(pay_price) as 组合收费价格 from v_tj_person_meal where reg_id = " + regID;
            string sqlState = "and is_checked in ";
            // Only the exact text "已做" selects is_checked 1 or 2; any other mode, including empty,
            // selects 0.
            if (mode == "已做")
            {
                sqlState = sqlState + "(1,2)";
            }
            else
            {
                sqlState = sqlState + "(0)";
            }
            return query.GetDouble2(sqlSearch + sqlState);
        }
        //获取体检状态报表
        public System.Data.DataTable GetCheckState(string startDate, string endDate, int groupID, string inStr)
        {
            // Whole-day date range as in GetHealthState, applied only when startDate is non-empty.
            string strWhere = "";
            if (startDate != "")
            {
                string fromTime = EscapeSqlLiteral(startDate) + " 00:00:00";
                string toTime = EscapeSqlLiteral(endDate) + " 23:59:59";
                string strDateWhere = " and (reg_date >= to_date('" + fromTime + "','yyyy-MM-dd hh24:mi:ss')  and reg_date <=  to_date('" + toTime + "','yyyy-MM-dd hh24:mi:ss'))";
                strWhere += strDateWhere;
            }

            // Group filter by group tree; groupID 0 skips it.
            if (groupID != 0)
            {
                GroupPayQueryBF groupQuery = new GroupPayQueryBF();
                string allChilder = groupQuery.getItSlefAndChilder(groupID);
                strWhere = strWhere + "and group_id in " + allChilder;
            }
            // Unit and group names come from the database function get_group_all_name_by_id, so
            // this overload returns the table without addAllGroupName.
            string sqlSearch = "select reg_id,  barcode as 体检号,name as 姓名, sex_name as 性别, marriage_type_name as 婚否,reg_age as 登记时年龄" +
                            ",group_id,get_group_all_name_by_id(dwID) as 所属单位,get_group_all_name_by_id(group_id) as 体检跟随团体,meal_name as 套餐,check_state_name as 当前状态" +
                            ",ccode as 档案号  from V_FENDAVIO_REG_CLIENT_check_state where 1=1";
            sqlSearch += (strWhere + inStr);
            System.Data.DataTable resutlt = query.GetTable(sqlSearch);
            return resutlt;
        }

        /// <summary>
        /// Overload chosen by a string third argument. groupIDString is a comma-separated group id
        /// list matched through V_FENDAVIO_BATCH_REG_BASE, so a registration is kept when any of
        /// its batch rows carries one of those groups.
        /// </summary>
        public System.Data.DataTable GetCheckState(string startDate, string endDate, string groupIDString, string inStr)
        {
            string strWhere = "";
            if (startDate != "")
            {
                string fromTime = EscapeSqlLiteral(startDate) + " 00:00:00";
                string toTime = EscapeSqlLiteral(endDate) + " 23:59:59";
                string strDateWhere = " and (reg_date >= to_date('" + fromTime + "','yyyy-MM-dd hh24:mi:ss')  and reg_date <=  to_date('" + toTime + "','yyyy-MM-dd hh24:mi:ss'))";
                strWhere += strDateWhere;
            }

            if (groupIDString != "")
            {
                strWhere = strWhere + "and reg_id in (select reg_id from V_FENDAVIO_BATCH_REG_BASE where group_id in (" + groupIDString + "))";
            }
            // reg_id is qualified with the view name. Conditions are appended in order (date,
            // group, then inStr), and inStr must start with "and".
            string sqlSearch = "select V_FENDAVIO_REG_CLIENT_check_state.reg_id,ccode as 客户编号,IDENTITY_CARD as 身份证号, reg_date as 登记日期,fatherlst, barcode as 预约单号,name as 姓名, sex_name as 性别, marriage_type_name as 婚否,reg_age as 登记时年龄,phone1 as 手机,phone2 as 电话,doctor_name as 保健医生姓名,doctor_phone as 保健医生电话,baoxiao_type as 报销类型,meal_name as 套餐,price as 套餐原价,book_meal_price as 套餐价格,book_discont_price as 应收金额,check_state_name as 当前状态,arrange_time as 预约日期,guide_back_state_name as 指引单状态,check_state as 是否签到,supply_state as 补检状态,group_id,dwID,check_time 体检时间,print_state_name 报告打印状态,report_print_time 报告打印时间,ywy 业务员,regin_groupName as 子团体  from V_FENDAVIO_REG_CLIENT_check_state where 1=1";
            sqlSearch += (strWhere + inStr);
            System.Data.DataTable resutlt = query.GetTable(sqlSearch);
            return addAllGroupName(resutlt);
        }


        //获取职业病数据
        public System.Data.DataTable GetCheckState_ZYB(string startDate, string endDate, string groupIDString, string inStr)
        {
            // Same flow as the string GetCheckState overload, but reads the occupational view and
            // adds category, hazard and conclusion columns.
            string strWhere = "";
            if (startDate != "")
            {
                string fromTime = EscapeSqlLiteral(startDate) + " 00:00:00";
                string toTime = EscapeSqlLiteral(endDate) + " 23:59:59";
                string strDateWhere = " and (reg_date >= to_date('" + fromTime + "','yyyy-MM-dd hh24:mi:ss')  and reg_date <=  to_date('" + toTime + "','yyyy-MM-dd hh24:mi:ss'))";
                strWhere += strDateWhere;
            }

            if (groupIDString != "")
            {
                // reg_id is qualified with the occupational view's name, both here and in the
                // select list.
                strWhere = strWhere + "and V_REG_CLIENT_CHECK_STATE_ZYB.reg_id in (select reg_id from V_FENDAVIO_BATCH_REG_BASE where group_id in (" + groupIDString + "))";
            }
            string sqlSearch = "select V_REG_CLIENT_CHECK_STATE_ZYB.reg_id,ccode as 客户编号,IDENTITY_CARD as 身份证号, reg_date as 登记日期,fatherlst, barcode as 预约单号,name as 姓名, sex_name as 性别, marriage_type_name as 婚否,reg_age as 登记时年龄,phone1 as 手机,phone2 as 电话,doctor_name as 保健医生姓名,doctor_phone as 保健医生电话,baoxiao_type as 报销类型,meal_name as 套餐,price as 套餐原价,book_meal_price as 套餐价格,book_discont_price as 应收金额,check_state_name as 当前状态,arrange_time as 预约日期,guide_back_state_name as 指引单状态,check_state as 是否签到,supply_state as 补检状态,group_id,dwID,check_time 体检时间,print_state_name 报告打印状态,report_print_time 报告打印时间,ywy 业务员,regin_groupName as 子团体,industrytypeName as 职业病类别,harmfulfactorsName as 有害因素,result as 结论 from V_REG_CLIENT_CHECK_STATE_ZYB where 1=1";
            sqlSearch += (strWhere + inStr);
            System.Data.DataTable resutlt = query.GetTable(sqlSearch);
            return addAllGroupName(resutlt);
        }


        //按批次获取数据
        public System.Data.DataTable GetCheckStatePici(string startDate, string endDate, string groupIDString, string inStr, string strPiciList, string zyyxStr)
        {
            // Joins the batch link table and v_tj_person_zyyx (alias s), so each row is one
            // finding of a registration in a listed batch. Registrations without findings are
            // dropped by the inner join.
            string strWhere = "";
            if (startDate != "")
            {
                string fromTime = EscapeSqlLiteral(startDate) + " 00:00:00";
                string toTime = EscapeSqlLiteral(endDate) + " 23:59:59";
                string strDateWhere = " and (reg_date >= to_date('" + fromTime + "','yyyy-MM-dd hh24:mi:ss')  and reg_date <=  to_date('" + toTime + "','yyyy-MM-dd hh24:mi:ss'))";
                strWhere += strDateWhere;
            }

            if (groupIDString != "")
            {
                strWhere = strWhere + "and V_FENDAVIO_REG_CLIENT_check_state.reg_id in (select reg_id from V_FENDAVIO_BATCH_REG_BASE where group_id in (" + groupIDString + "))";
            }
            string zyyxWhere = "";
            if (zyyxStr != "")
            {
                // zyyxStr is a comma-separated list of finding type ids that narrows the findings
                // to those types; empty keeps all types.
                zyyxWhere = " and s.jb_zyyxzb_type_id in(" + zyyxStr + ")";
            }
            string sqlSearch = "select V_FENDAVIO_REG_CLIENT_check_state.reg_id,ccode as 客户编号,IDENTITY_CARD as 身份证号, reg_date as 登记日期,fatherlst, barcode as 预约单号,name as 姓名, sex_name as 性别, marriage_type_name as 婚否,reg_age as 登记时年龄,phone1 as 手机,phone2 as 电话,meal_name as 套餐,price as 套餐原价,book_meal_price as 套餐价格,book_discont_price as 应收金额,check_state_name as 当前状态,arrange_time as 预约日期,guide_back_state_name as 指引单状态,check_state as 是否签到,supply_state as 补检状态,V_FENDAVIO_REG_CLIENT_check_state.group_id,dwID,check_time 体检时间,s.ks_name 检查科室,s.item_name 项目名称, s.error_result 异常结果,s.check_result 异常描述,s.type_name 重要阳性类型,ywy 业务员  \r\nfrom V_FENDAVIO_REG_CLIENT_check_state \r\ninner join tt_gr_batchl_reg  on  V_FENDAVIO_REG_CLIENT_check_state.Reg_Id = tt_gr_batchl_reg.Reg_Id \r\ninner join v_tj_person_zyyx s on V_FENDAVIO_REG_CLIENT_check_state.reg_id = s.reg_id\r\nwhere 1=1 \r\nand tt_gr_batchl_reg.gr_batch_id in(" + strPiciList + @") ";
            // Appended order: date, group, finding type, then the caller's fragment.
            sqlSearch += (strWhere + zyyxWhere + inStr);
            System.Data.DataTable resutlt = query.GetTable(sqlSearch);
            return addAllGroupName(resutlt);
        }

        /// <summary>
        /// Findings listing without the batch join: one row per finding in v_tj_person_zyyx for
        /// each registration passing the date and group filters.
        /// </summary>
        public System.Data.DataTable GetCheckState(string startDate, string endDate, string groupIDString, string inStr, string zyyxStr)
        {
            string strWhere = "";
            if (startDate != "")
            {
                string fromTime = EscapeSqlLiteral(startDate) + " 00:00:00";
                string toTime = EscapeSqlLiteral(endDate) + " 23:59:59";
                string strDateWhere = " and (reg_date >= to_date('" + fromTime + "','yyyy-MM-dd hh24:mi:ss')  and reg_date <=  to_date('" + toTime + "','yyyy-MM-dd hh24:mi:ss'))";
                strWhere += strDateWhere;
            }

            if (groupIDString != "")
            {
                strWhere = strWhere + "and V_FENDAVIO_REG_CLIENT_check_state.reg_id in (select reg_id from V_FENDAVIO_BATCH_REG_BASE where group_id in (" + groupIDString + "))";
            }
            string sqlSearch = "";
            string zyyxWhere = "";
            if (zyyxStr != "")
            {
                zyyxWhere = " and s.jb_zyyxzb_type_id in(" + zyyxStr + ")";
            }
            // reg_id and barcode are qualified with the state view's name, since v_tj_person_zyyx
            // is joined in as s.
            sqlSearch = @" select V_FENDAVIO_REG_CLIENT_check_state.reg_id,ccode as 客户编号,IDENTITY_CARD as 身份证号, reg_date as 登记日期,fatherlst, V_FENDAVIO_REG_CLIENT_check_state.barcode as 预约单号,name as 姓名, sex_name as 性别, marriage_type_name as 婚否,reg_age as 登记时年龄,phone1 as 手机,meal_name as 套餐,price as 套餐原价,book_meal_price as 套餐价格,book_discont_price as 应收金额,check_state_name as 当前状态,guide_back_state_name as 指引单状态,check_state as 是否签到,supply_state as 补检状态,group_id,dwID,check_time 体检时间,s.ks_name 检查科室,s.item_name 项目名称, s.error_result 异常结果,s.check_result 异常描述,s.type_name 重要阳性类型,ywy 业务员  from V_FENDAVIO_REG_CLIENT_check_state inner join v_tj_person_zyyx s on V_FENDAVIO_REG_CLIENT_check_state.reg_id = s.reg_id where  1=1";
            sqlSearch += (strWhere + zyyxWhere + inStr);
            System.Data.DataTable resutlt = query.GetTable(sqlSearch);
            return addAllGroupName(resutlt);
        }
        //批次查询
        public System.Data.DataTable GetCheckStatePici(string startDate, string endDate, string groupIDString, string inStr, string strPiciList)
        {
            // Batch variant of the string GetCheckState overload. strPiciList goes inside in(...)
            // as a comma-separated id list, with one row per link to a listed batch.
            string strWhere = "";
            if (startDate != "")
            {
                string fromTime = EscapeSqlLiteral(startDate) + " 00:00:00";
                string toTime = EscapeSqlLiteral(endDate) + " 23:59:59";
                string strDateWhere = " and (reg_date >= to_date('" + fromTime + "','yyyy-MM-dd hh24:mi:ss')  and reg_date <=  to_date('" + toTime + "','yyyy-MM-dd hh24:mi:ss'))";
                strWhere += strDateWhere;
            }

            if (groupIDString != "")
            {
                strWhere = strWhere + "and V_FENDAVIO_REG_CLIENT_check_state.reg_id in (select reg_id from V_FENDAVIO_BATCH_REG_BASE where group_id in (" + groupIDString + "))";
            }
            // Same columns as the string GetCheckState overload, with group_id qualified because
            // of the join.
            string sqlSearch = "select V_FENDAVIO_REG_CLIENT_check_state.reg_id,ccode as 客户编号,IDENTITY_CARD as 身份证号, reg_date as 登记日期,fatherlst, barcode as 预约单号,name as 姓名, sex_name as 性别, marriage_type_name as 婚否,reg_age as 登记时年龄,phone1 as 手机,phone2 as 电话,doctor_name as 保健医生姓名,doctor_phone as 保健医生电话,baoxiao_type as 报销类型,meal_name as 套餐,price as 套餐原价,book_meal_price as 套餐价格,book_discont_price as 应收金额,check_state_name as 当前状态,arrange_time as 预约日期,guide_back_state_name as 指引单状态,check_state as 是否签到,supply_state as 补检状态,V_FENDAVIO_REG_CLIENT_check_state.group_id,dwID,check_time 体检时间,print_state_name 报告打印状态,report_print_time 报告打印时间, ywy 业务员,regin_groupName as 子团体  \r\nfrom V_FENDAVIO_REG_CLIENT_check_state \r\ninner join tt_gr_batchl_reg  on  V_FENDAVIO_REG_CLIENT_check_state.Reg_Id = tt_gr_batchl_reg.Reg_Id \r\nwhere 1=1 \r\nand tt_gr_batchl_reg.gr_batch_id in(" + strPiciList + @") ";
            sqlSearch += (strWhere + inStr);
            System.Data.DataTable resutlt = query.GetTable(sqlSearch);
            return addAllGroupName(resutlt);
        }
        //批次职业病
        public System.Data.DataTable GetCheckStatePici_ZYB(string startDate, string endDate, string groupIDString, string inStr, string strPiciList)
        {
            // Batch variant of GetCheckState_ZYB, filtered and joined the same way as
            // GetCheckStatePici.
            string strWhere = "";
            if (startDate != "")
            {
                string fromTime = EscapeSqlLiteral(startDate) + " 00:00:00";
                string toTime = EscapeSqlLiteral(endDate) + " 23:59:59";
                string strDateWhere = " and (reg_date >= to_date('" + fromTime + "','yyyy-MM-dd hh24:mi:ss')  and reg_date <=  to_date('" + toTime + "','yyyy-MM-dd hh24:mi:ss'))";
                strWhere += strDateWhere;
            }

            if (groupIDString != "")
            {
                strWhere = strWhere + "and V_REG_CLIENT_CHECK_STATE_ZYB.reg_id in (select reg_id from V_FENDAVIO_BATCH_REG_BASE where group_id in (" + groupIDString + "))";
            }
            // Adds the occupational category, hazard and conclusion columns to the batch column
            // list.
            string sqlSearch = "select V_REG_CLIENT_CHECK_STATE_ZYB.reg_id,ccode as 客户编号,IDENTITY_CARD as 身份证号, reg_date as 登记日期,fatherlst, barcode as 预约单号,name as 姓名, sex_name as 性别, marriage_type_name as 婚否,reg_age as 登记时年龄,phone1 as 手机,phone2 as 电话,doctor_name as 保健医生姓名,doctor_phone as 保健医生电话,baoxiao_type as 报销类型,meal_name as 套餐,price as 套餐原价,book_meal_price as 套餐价格,book_discont_price as 应收金额,check_state_name as 当前状态,arrange_time as 预约日期,guide_back_state_name as 指引单状态,check_state as 是否签到,supply_state as 补检状态,V_REG_CLIENT_CHECK_STATE_ZYB.group_id,dwID,check_time 体检时间,print_state_name 报告打印状态,report_print_time 报告打印时间, ywy 业务员,regin_groupName as 子团体  \r\n                           ,industrytypeName as 职业病类别,harmfulfactorsName as 有害因素,result as 结论\r\n                           from V_REG_CLIENT_CHECK_STATE_ZYB\r\n                    inner join tt_gr_batchl_reg  on  V_REG_CLIENT_CHECK_STATE_ZYB.Reg_Id = tt_gr_batchl_reg.Reg_Id \r\n                    where 1=1 \r\n                    and tt_gr_batchl_reg.gr_batch_id in(" + strPiciList + @") ";
            sqlSearch += (strWhere + inStr);
            System.Data.DataTable resutlt = query.GetTable(sqlSearch);
            return addAllGroupName(resutlt);
        }

        //转义SQL字符串中的单引号
        private static string EscapeSqlLiteral(string value)
        {
            // Doubles each single quote so the value stays inside one SQL string literal, e.g. a'b
            // becomes a''b; null comes back as null.
            return value == null ? null : value.Replace("'", "''");
        }
    }
}
