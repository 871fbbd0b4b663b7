/*
 * Builds abnormal-finding statistics and per-person lists for health-check registrations, filtered
 * by batch or group, exam period, sex and age. GetRangeStrNew rebuilds the shared table
 * come_person with the matching reg_id values. It returns a SQL fragment that limits later queries
 * to that table, so it runs at the start of each public query method, and any later call replaces
 * the population. GetAllYiChang counts abnormal clients per finding across two views and derives a
 * rate. The two person-list methods return the registrations for one finding, each with a joined
 * list of its flagged item results. GetRangeStr builds a similar filter as an inline subquery and
 * does not touch come_person.
 */
using System;
using System.Linq;
using System.Data;
using Websharp.Data;

namespace CheckUpBF
{
    public class NewYiChangPaiPing
    {
        /// <summary>
        /// Read side: runs the count and table queries against the views.
        /// </summary>
        private QueryBF query;
        /// <summary>
        /// Write side: used to clear and refill come_person, with the connection opened and closed
        /// around each single statement.
        /// </summary>
        private OracleDataAccess oda;

        public NewYiChangPaiPing()
        {
            query = new QueryBF();
            oda = new OracleDataAccess();
        }

        /// <summary>
        /// Returns a fragment starting with " and", meant to be appended after a condition such as
        /// "where 1=1". A nonzero batchID takes precedence, and groupID is then ignored. A zero
        /// batch, group, sex or age value means that filter is skipped. All values are concatenated
        /// into the SQL text.
        /// </summary>
        private string GetRangeStr(string startDate, string endDate, int groupID, int batchID,
           int sexID, int ageDown, int ageUp)
        {
            string strRange = "";

            string strBat_Group = "";
            if (batchID != 0)
            {
                strBat_Group = " and gr_batch_id = " + batchID;
            }
            else
            {
                if (groupID != 0)
                {
                    GroupPayQueryBF groupPay = new GroupPayQueryBF();
                    // The result follows "in" directly, so the statement is only valid SQL if this
                    // is a parenthesized list.
                    string strGroupAll = groupPay.getItSlefAndChilder(groupID);
                    strBat_Group += " and group_id in " + strGroupAll;
                }
            }

            string strWhereTime = "";
            string strWhereCreateTime = "";
            // An empty startDate drops both time conditions even when endDate is set. Otherwise
            // the start day is widened to 00:00:00 and the end day to 23:59:59, so both end days
            // count in full; the same day for both covers that whole day.
            if (startDate != "")
            {
                ///startDate + " 00:00:00"  与 endDate + " 23:59:59"   将时间拼接成范围
                string strStartTime = startDate + " 00:00:00";
                string strEndTime = endDate + " 23:59:59";
                //体检时间 判断
                strWhereTime = " and (time >= to_date('" + strStartTime + "','yyyy-MM-dd hh24:mi:ss')" +
                    "  and time <=  to_date('" + strEndTime + "','yyyy-MM-dd hh24:mi:ss'))";
                //创建时间条件
                strWhereCreateTime = " and (create_time >= to_date('" + strStartTime + "','yyyy-MM-dd hh24:mi:ss')" +
                    "  and create_time <=  to_date('" + strEndTime + "','yyyy-MM-dd hh24:mi:ss'))";
            }

            //主检后的人员
            //语句
            string strBzhu = "select reg_id from tj_reg_time where check_state_id  in(47)";
            strBzhu += strWhereTime;
            //开单小结
            string strKsXj = "union  select distinct reg_id  from tj_ks_summary where 1=1 " + strWhereCreateTime;

            //并集 得到在体检状态下的人员
            string jiaoji = "select distinct reg_id from (" + strBzhu + strKsXj + ")";
            // The batch or group filter applies to the outer query, while the time window applies
            // only inside the reg_id subquery.
            strRange = strBat_Group + " and reg_id in (" + jiaoji + ")";


            if (sexID != 0)
            {
                strRange = strRange + "and sex_id = " + sexID;
            }
            // Both bounds together give one inclusive range; with only one nonzero, just that
            // bound is added, so 0 always means no bound. For example, ageDown 30 with ageUp 0
            // adds only age >= 30.
            if (ageDown != 0 && ageUp != 0)
            {
                //年龄范围的上下限都传进来
                strRange = strRange + "and (cid in(select cid from kh_client where get_age_by_bir(birthday) >= "
                            + ageDown + " and get_age_by_bir(birthday)<= " + ageUp + "))";
            }
            else
            {
                if (ageDown != 0)
                {
                    //年龄下限传进来
                    strRange = strRange + "and (cid in(select cid from kh_client where get_age_by_bir(birthday) >= "
                            + ageDown + "))";
                }
                if (ageUp != 0)
                {
                    //年龄上限传进来
                    strRange = strRange + "and (cid in(select cid from kh_client where get_age_by_bir(birthday) <= "
                            + ageUp + "))";
                }
            }

            return strRange;
        }


        //获取全部的负结果
        //名称 、 患病人数、患病率
        //基础数据
        public DataTable GetAllYiChang(string startDate, string endDate, int groupID, int batchID,
            int sexID, int ageDown, int ageUp)
        {
            // Rebuilds come_person first; every query below, including the per-row counts in the
            // loop, is restricted through strRange to that table.
            string strRange = GetRangeStrNew(startDate, endDate, groupID, batchID, sexID, ageDown, ageUp);

            // Distinct client count over the filtered registrations in v_new_reg_base.
            string strSqlCidCount = "select count( distinct (cid)) from v_new_reg_base where 1=1 " + strRange;

            int intCidCount = query.GetInt(strSqlCidCount);

            // Two grouped counts of clients whose check_result_flag_id is 2, one per view. The
            // constant yc_type (1 for the _ks_ view, 2 for the _item_ view) records the source so
            // the loop can query the same view again. Each resulting row is one finding and state
            // pair.
            string strSql = @"select distinct yc_id,yc_name as 异常名称 ,count(distinct cid) as 异常人数,1 as yc_type,state
                                from v_fendavio_check_item_yc_ks_mb  where 1=1 " + strRange +
                                " and check_result_flag_id = 2 group by yc_id,yc_name,state union " +
                                 " select distinct yc_id,yc_name as 异常名称 ,count(distinct cid) as 异常人数,2 as yc_type,state" +
                                 " from v_fendavio_check_item_yc_item_mb  where 1=1 " + strRange +
                                 " and check_result_flag_id = 2 group by yc_id,yc_name,state ";
            DataTable tab = query.GetTable(strSql);
            // Filled per row below with the denominator and the rate; 参检数 is typed string but
            // receives an int count.
            tab.Columns.Add("参检数", typeof(string));
            tab.Columns.Add("患病率", typeof(decimal));


            for (int i = 0; i < tab.Rows.Count; i++)
            {
                int yc_id = Convert.ToInt32(tab.Rows[i]["yc_id"]);
                string strState = tab.Rows[i]["state"].ToString();
                int ycRsnum = Convert.ToInt32(tab.Rows[i]["异常人数"]);
                int yc_type = Convert.ToInt32(tab.Rows[i]["yc_type"]);
                string strSqlTj = "";
                string tableName = "v_fendavio_check_item_yc_ks_mb";
                int tj_num = 0;
                decimal decLv = 0;
                // Item findings count the denominator only among rows whose result_state equals
                // this row's trimmed state. Department findings count every client with this yc_id
                // in range, with no state or flag condition. Each row costs one extra query.
                if (yc_type == 2)//是项目异常
                {
                    tableName = "v_fendavio_check_item_yc_item_mb";
                    strSqlTj = "select count(distinct cid) as tj_num from " + tableName +
                               " where 1=1 and yc_id = " + yc_id + " and result_state='" + strState.Trim() + "'" + strRange;
                    tj_num = query.GetInt(strSqlTj);//获取参检数

                    decLv = 0;
                    //计算患病率 
                    if (tj_num != 0)
                    {
                        // The rate is abnormal clients over tested clients, e.g. 12 / 48 = 0.25. A
                        // zero denominator leaves the rate at 0 instead of dividing.
                        decLv = Convert.ToDecimal(ycRsnum) / Convert.ToDecimal(tj_num);
                    }

                    tab.Rows[i]["参检数"] = tj_num;
                    tab.Rows[i]["患病率"] = decLv;
                }
                else  //科室分组异常
                {
                    strSqlTj = "select count(distinct cid) as tj_num from " + tableName +
                            " where 1=1 and yc_id = " + yc_id + strRange;
                    tj_num = query.GetInt(strSqlTj);//获取参检数

                    decLv = 0;
                    //计算患病率 
                    if (tj_num != 0)
                    {
                        decLv = Convert.ToDecimal(ycRsnum) / Convert.ToDecimal(tj_num);
                    }

                    tab.Rows[i]["参检数"] = tj_num;
                    tab.Rows[i]["患病率"] = decLv;
                }
            }
            // 按患病率倒序排序
            DataView d = tab.DefaultView;
            d.Sort = "患病率 desc";
            return d.ToTable();
        }



        //个人明细
        public DataTable GetYcPersonList(string startDate, string endDate, int groupID, int batchID, int ycID, int ycType,
         int sexID, int ageDown, int ageUp)
        {
            // Returns one row per registration in the filtered population that has
            // check_result_flag_id 2 for ycID. The view is the item view when ycType is 2 and the
            // department view for any other value.
            string strRange = GetRangeStrNew(startDate, endDate, groupID, batchID, sexID, ageDown, ageUp);
            string tableName = "v_fendavio_check_item_yc_ks_mb";
            DataTable tab = null;
            if (ycType == 2)
            {
                tableName = "v_fendavio_check_item_yc_item_mb";
            }

            string strSql = "select reg_id, barcode as 体检号, name as 姓名, sex_name as 性别, get_age_by_bir(birthday) as 年龄, marriage_type_name as 婚否," +
                            "telephone as 联系电话, meal_name as 套餐, get_group_all_name_by_id(GROUP_ID) as 团体名称, " +
                            " reg_date as 登记日期,reg_check_time as 体检时间, mc_date as 主检日期,cid as 档案号 " +
                            " from v_new_reg_base where reg_id in (select distinct(reg_id ) from " + tableName +
                            " where yc_id = " + ycID + strRange + " and check_result_flag_id = 2)";

            //生成语句
            tab = query.GetTable(strSql);

            tab.Columns.Add("体检结果", typeof(string));//新添列

            //通过循环向”体检结果“列赋值
            for (int n = 0; n < tab.Rows.Count; n++)
            {
                string strResult = "";//链接的字符串
                int Regid = Convert.ToInt32(tab.Rows[n]["reg_id"]);
                string strSqls = "select item_name,check_rusult from " + tableName + " where yc_id = " + ycID + " and reg_id = " +
                    Regid + "and check_result_flag_id = 2";
                DataTable tabs = query.GetTable(strSqls);
                for (int i = 0; i < tabs.Rows.Count; i++)
                {
                    strResult += ("(" + (i + 1) + ")");
                    strResult += tabs.Rows[i]["item_name"] + (":");
                    strResult += tabs.Rows[i]["check_rusult"] + "\n";

                }

                //向"体检结果"列赋值
                tab.Rows[n]["体检结果"] = strResult;
            }

            return tab;
        }

        /// <summary>
        /// Works like GetYcPersonList, but also requires the view's state column to equal the
        /// trimmed state, passed as the bound parameter :p_state. Both branches run the same steps
        /// and differ only in the view name. The per-registration result lookup does not filter by
        /// state.
        /// </summary>
        public DataTable GetYcPersonListAndState(string startDate, string endDate, int groupID, int batchID, int ycID, int ycType,
         int sexID, int ageDown, int ageUp, string state)
        {
            string strRange = GetRangeStrNew(startDate, endDate, groupID, batchID, sexID, ageDown, ageUp);
            string tableName = "v_fendavio_check_item_yc_ks_mb";
            DataTable tab = null;
            string strSql = "";
            QueryParameterCollection qpc = new QueryParameterCollection();
            qpc.Add("p_state", state.Trim(), DbType.String);

            if (ycType == 2)
            {
                tableName = "v_fendavio_check_item_yc_item_mb";
                strSql = "select reg_id, barcode as 体检号, name as 姓名, sex_name as 性别, get_age_by_bir(birthday) as 年龄, marriage_type_name as 婚否," +
                            "telephone as 联系电话, meal_name as 套餐, get_group_all_name_by_id(GROUP_ID) as 团体名称, " +
                            " reg_date as 登记日期,reg_check_time as 体检时间, mc_date as 主检日期,cid as 档案号 " +
                            " from v_new_reg_base where reg_id in (select distinct(reg_id ) from " + tableName +
                              " where yc_id = " + ycID + strRange + " and state = :p_state and check_result_flag_id = 2)";

                // qpc must be passed because the statement text contains the :p_state placeholder.
                tab = query.GetTable(strSql, qpc);

                tab.Columns.Add("体检结果", typeof(string));//新添列

                //通过循环向”体检结果“列赋值
                for (int n = 0; n < tab.Rows.Count; n++)
                {
                    string strResult = "";//链接的字符串
                    int Regid = Convert.ToInt32(tab.Rows[n]["reg_id"]);
                    string strSqls = "select item_name,check_rusult from " + tableName + " where yc_id = " + ycID + " and reg_id = " +
                        Regid + "and check_result_flag_id = 2";
                    DataTable tabs = query.GetTable(strSqls);
                    for (int i = 0; i < tabs.Rows.Count; i++)
                    {
                        strResult += ("(" + (i + 1) + ")");
                        strResult += tabs.Rows[i]["item_name"] + (":");
                        strResult += tabs.Rows[i]["check_rusult"] + "\n";

                    }

                    //向"体检结果"列赋值
                    tab.Rows[n]["体检结果"] = strResult;
                }

                return tab;
            }
            else
            {
                strSql = "select reg_id, barcode as 体检号, name as 姓名, sex_name as 性别, get_age_by_bir(birthday) as 年龄, marriage_type_name as 婚否," +
                            "telephone as 联系电话, meal_name as 套餐, get_group_all_name_by_id(GROUP_ID) as 团体名称, " +
                            " reg_date as 登记日期,reg_check_time as 体检时间, mc_date as 主检日期,cid as 档案号 " +
                            " from v_new_reg_base where reg_id in (select distinct(reg_id ) from " + tableName +
                              " where yc_id = " + ycID + strRange + " and state = :p_state and check_result_flag_id = 2)";

                tab = query.GetTable(strSql, qpc);

                tab.Columns.Add("体检结果", typeof(string));//新添列

                //通过循环向”体检结果“列赋值
                for (int n = 0; n < tab.Rows.Count; n++)
                {
                    string strResult = "";//链接的字符串
                    int Regid = Convert.ToInt32(tab.Rows[n]["reg_id"]);
                    string strSqls = "select item_name,check_rusult from " + tableName + " where yc_id = " + ycID + " and reg_id = " +
                        Regid + "and check_result_flag_id = 2";
                    DataTable tabs = query.GetTable(strSqls);
                    for (int i = 0; i < tabs.Rows.Count; i++)
                    {
                        strResult += ("(" + (i + 1) + ")");
                        strResult += tabs.Rows[i]["item_name"] + (":");
                        strResult += tabs.Rows[i]["check_rusult"] + "\n";

                    }

                    //向"体检结果"列赋值
                    tab.Rows[n]["体检结果"] = strResult;
                }
                return tab;
            }



        }

        /// <summary>
        /// Replaces the contents of come_person and returns a fixed fragment that reads from it, so
        /// the returned string reflects only the latest call's population. The dates are bound as
        /// parameters, while the batch, group, sex and age values are concatenated.
        /// </summary>
        public string GetRangeStrNew(string startDate, string endDate, int groupID, int batchID,
           int sexID, int ageDown, int ageUp)
        {

            // Clearing before the insert makes each call start from an empty table, so the
            // previous population is discarded.
            oda.Open();
            oda.ExecuteNonQuery("delete come_person");
            oda.Close();

            string strBat_Group = "";
            if (batchID != 0)
            {
                strBat_Group = " and gr_batch_id = " + batchID;
            }
            else
            {
                if (groupID != 0)
                {
                    GroupPayQueryBF groupPay = new GroupPayQueryBF();
                    string strGroupAll = groupPay.getItSlefAndChilder(groupID);
                    strBat_Group += " and group_id in " + strGroupAll;
                }
            }

            string strWhereTime = "";
            string strWhereCreateTime = "";
            // Parameters are added only when startDate is non-empty; with it empty, the SQL has no
            // placeholders and the collection stays empty.
            QueryParameterCollection qpc = new QueryParameterCollection();
            if (startDate != "")
            {
                ///startDate + " 00:00:00"  与 endDate + " 23:59:59"   将时间拼接成范围
                string strStartTime = startDate + " 00:00:00";
                string strEndTime = endDate + " 23:59:59";
                qpc.Add("p_start_time", strStartTime, DbType.String);
                qpc.Add("p_end_time", strEndTime, DbType.String);
                //体检时间 判断
                strWhereTime = " and (time >= to_date(:p_start_time,'yyyy-MM-dd hh24:mi:ss')" +
                    "  and time <=  to_date(:p_end_time,'yyyy-MM-dd hh24:mi:ss'))";
                //创建时间条件
                strWhereCreateTime = " and (create_time >= to_date(:p_start_time,'yyyy-MM-dd hh24:mi:ss')" +
                    "  and create_time <=  to_date(:p_end_time,'yyyy-MM-dd hh24:mi:ss'))";
            }

            //主检后的人员
            //语句
            string strBzhu = "select reg_id from v_fendavio_come_person  where 1=1 " + strBat_Group;

            // The batch or group, sex and age filters apply to v_fendavio_come_person, which
            // supplies the candidate reg_id set. The bound rules are the same as in GetRangeStr:
            // zero disables a filter.
            if (sexID != 0)
            {
                strBzhu = strBzhu + "and sex_id = " + sexID;
            }

            if (ageDown != 0 && ageUp != 0)
            {
                //年龄范围的上下限都传进来
                strBzhu = strBzhu + "and (cid in(select cid from kh_client where get_age_by_bir(birthday) >= "
                            + ageDown + " and get_age_by_bir(birthday)<= " + ageUp + "))";
            }
            else
            {
                if (ageDown != 0)
                {
                    //年龄下限传进来
                    strBzhu = strBzhu + "and (cid in(select cid from kh_client where get_age_by_bir(birthday) >= "
                            + ageDown + "))";
                }
                if (ageUp != 0)
                {
                    //年龄上限传进来
                    strBzhu = strBzhu + "and (cid in(select cid from kh_client where get_age_by_bir(birthday) <= "
                            + ageUp + "))";
                }
            }

            //登记
            string strRegist = "select reg_id from tj_regist where 1= 1" + strWhereCreateTime;
            //体检时间
            string strRegTime = "select reg_id   from tj_reg_time where 1=1 " + strWhereTime;
            //开单小结
            string strKsXj = "select reg_id   from tj_ks_summary where 1=1 " + strWhereCreateTime;

            //并集 得到在体检状态下的人员
            string jiaoji = " select distinct reg_id from(" + strRegist + " union " + strRegTime + " union " + strKsXj + ")";

            // A registration qualifies if it has a tj_regist or tj_ks_summary row created in the
            // period, or a tj_reg_time row timed in it, and it also passes the candidate filters.
            // Without startDate, every row of the three tables counts.
            jiaoji = jiaoji + "where  reg_id in (" + strBzhu + ")";

            // jiaoji begins with a space, so this forms "insert into come_person select distinct
            // reg_id ..."; the same qpc supplies both time parameters to all three union branches.
            string insertSql = "insert into come_person" + jiaoji;
            oda.Open();
            oda.ExecuteNonQuery(CommandType.Text, insertSql, qpc);
            oda.Close();


            // Callers append this after "where 1=1" or another condition; it reads come_person
            // when the caller's query runs, not when this returns.
            return " and reg_id in (select reg_id from come_person)";
        }
    }
}
