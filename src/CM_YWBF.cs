/*
 * Builds consumable usage reports from Oracle check records. GetMRHCSYL produces one row per
 * consumable per day, and GetHCSYL produces one row per consumable for the whole range. Both
 * follow the same steps. GetData loads check-item rows into distinct_dt, and each row adds its
 * rule-based usage (plus any remote consumable) to the shared return_dt. Next, arcfp counts from
 * GetARCData and department-based usage from GetATSData are each summed into an empty clone and
 * folded into return_dt by MergeTable. Finally, BuildTable fills names, units, prices, subtotals
 * and profit from goods lookups. return_dt and ycKeys are instance state that none of these
 * methods reset.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Websharp.Data;
using System.Text.RegularExpressions;
using LogHelper;


namespace CheckUpBF
{
    public class CM_YWBF
    {
        /// <summary>
        /// Runs the raw SQL text built by the query methods and returns DataSets; every query here
        /// reads Tables[0].
        /// </summary>
        OracleDataAccess oda;
        /// <summary>
        /// Accumulator shared by every step of a report. Only 排序 has a type (int); all other
        /// columns are untyped, so they hold strings and numeric values must be parsed back with
        /// double.Parse or BLLCommon before any arithmetic.
        /// </summary>
        DataTable return_dt;
        /// <summary>
        /// Set by GetData and read only by the loops that follow it. It holds every matching check
        /// row without de-duplication, despite its name.
        /// </summary>
        DataTable distinct_dt;
        /// <summary>
        /// Keys of the form item_id|day|wpbh|ycwpbh that stop CreateYC and CreateHZYC from adding a
        /// remote consumable twice. The set lives as long as the instance and is never cleared.
        /// </summary>
        HashSet<string> ycKeys = new HashSet<string>();

        /// <summary>
        /// Creates the database access object and the report schema. The per-day and total reports
        /// share this schema, and Clone in the public methods copies it for the intermediate
        /// tables.
        /// </summary>
        public CM_YWBF()
        {
            oda = new OracleDataAccess();
            return_dt = new DataTable();
            return_dt.Columns.Add("时间");
            return_dt.Columns.Add("耗材ID");
            return_dt.Columns.Add("耗材名称");
            return_dt.Columns.Add("成本价");
            return_dt.Columns.Add("销售价");
            return_dt.Columns.Add("使用量");
            return_dt.Columns.Add("总用量");
            return_dt.Columns.Add("大单位");
            return_dt.Columns.Add("小单位");
            return_dt.Columns.Add("单位兑换");
            return_dt.Columns.Add("成本价小计");
            return_dt.Columns.Add("销售价小计");
            return_dt.Columns.Add("利润");
            // Typed as int so a DefaultView sort on 排序 is numeric. Any value assigned later, such
            // as the goods row's place, must therefore convert to an integer.
            return_dt.Columns.Add("排序", typeof(int));
        }

        /// <summary>
        /// 用量统计
        /// </summary>
        /// <returns></returns>
        public DataTable GetMRHCSYL(string strGroup, DateTime StateDateTime, DateTime EndDateTime, string strArticle, string strInstrument)
        {
            // Must run before the loop below, because it is what fills distinct_dt.
            GetData(strGroup, StateDateTime, EndDateTime, strArticle, strInstrument);
            //构建统计数据集
            for (int i = 0; i < distinct_dt.Rows.Count; i++)
            {
                // Adds each record's usage under its consumable and day key (耗材ID plus yyyy-MM-dd
                // date) through CreateTable. CreateYC may add remote consumable rows here as well.
                CreateTable(distinct_dt.Rows[i]);
            }
            //数据集添加每日耗材使用量
            DataTable temp_dt = GetARCData(strGroup, StateDateTime, EndDateTime, strArticle, strInstrument);
            // An empty table with the same columns. arcfp usage is summed here on its own before
            // MergeTable adds it to matching rows of return_dt.
            DataTable RCdt = return_dt.Clone();
            for (int i = 0; i < temp_dt.Rows.Count; i++)
            {
                AddTableRow(temp_dt.Rows[i], ref RCdt);
            }
            // Each RCdt row either increases the 使用量 of the return_dt row with the same consumable
            // and day, or is imported as a new row.
            MergeTable(ref return_dt, RCdt);
            //数据集添加体验耗材
            temp_dt = GetATSData(strGroup, StateDateTime, EndDateTime, strArticle, strInstrument);
            // A fresh clone, so the department-based amounts are summed separately from the arcfp
            // amounts merged just above.
            DataTable TSdt = return_dt.Clone();
            for (int i = 0; i < temp_dt.Rows.Count; i++)
            {
                AddATSTableRow(temp_dt.Rows[i], ref TSdt);
            }
            MergeTable(ref return_dt, TSdt);
            //完善数据集
            BuildTable(StateDateTime.ToString("yyyy-MM-dd"), EndDateTime.ToString("yyyy-MM-dd"));
            // The sort applies only to DefaultView, ordering by date and then by 排序. The Rows
            // collection of the returned table keeps its insertion order.
            return_dt.DefaultView.Sort = "时间,排序";
            return return_dt;
        }


        /// <summary>
        /// Rows of dt2 are matched to dt by 耗材ID and 时间; a dt row with no 时间 matches any day. A
        /// match adds dt2's 使用量 to the first
        /// matching row. A row with no match is copied into dt with its own 时间. Both 使用量 values
        /// must parse as doubles.
        /// </summary>
        private void MergeTable(ref DataTable dt, DataTable dt2)
        {
            for (int i = 0; i < dt2.Rows.Count; i++)
            {
                DataRow row;
                // Row values are inserted directly into the filter text. In GetHCSYL the target
                // rows come from CreateHZTable and have no 时间, so the "is null" branch lets them
                // match on 耗材ID alone. In GetMRHCSYL the target rows carry a date and must match
                // it exactly.
                DataRow[] rows = dt.Select(" 耗材ID='" + dt2.Rows[i]["耗材ID"].ToString() + "' and (时间 is null or 时间='" + dt2.Rows[i]["时间"].ToString() + "')");
                if (rows.Length != 0)
                {
                    row = rows[0];
                    // Only the first match is updated. For example, 3 already in return_dt plus
                    // 1.5 from dt2 gives 4.5, which the string column stores as text.
                    row["使用量"] = double.Parse(row["使用量"].ToString()) + double.Parse(dt2.Rows[i]["使用量"].ToString());
                }
                else
                {
                    row = dt2.Rows[i];
                    // ImportRow copies the whole row, including its 时间 and 使用量, into dt. The row
                    // in dt2 stays where it is.
                    dt.ImportRow(row);
                }
            }
        }

        /// <summary>
        /// 添加体验耗材
        /// </summary>
        /// <param name="dr"></param>
        /// <param name="TSdt"></param>
        public void AddATSTableRow(DataRow dr, ref DataTable TSdt)
        {
            // Looks up the consumables linked to the record's department (ksid). Each linked
            // consumable adds xhl/ts to that day's row, once per distinct record from GetATSData.
            DataTable temp_dt = new G_wpksgxBF().GetDataByKSID(int.Parse(dr["ksid"].ToString()));
            for (int i = 0; i < temp_dt.Rows.Count; i++)
            {
                //行
                DataRow row;
                // The key is consumable plus calendar day of check_time2, matching the keys that
                // CreateTable builds in return_dt.
                DataRow[] rows = TSdt.Select(" 耗材ID='" + temp_dt.Rows[i]["wpbh"] + "' and 时间='" + DateTime.Parse(dr["check_time2"].ToString()).ToString("yyyy-MM-dd") + "'");
                if (rows.Length != 0)
                {
                    row = rows[0];
                }
                else
                {
                    row = TSdt.NewRow();
                    row["时间"] = DateTime.Parse(dr["check_time2"].ToString()).ToString("yyyy-MM-dd");
                    row["耗材ID"] = temp_dt.Rows[i]["wpbh"].ToString();
                    // Starts at "0" so the addition below always has a number to parse.
                    row["使用量"] = "0";
                    TSdt.Rows.Add(row);
                }
                double xhl = double.Parse(temp_dt.Rows[i]["xhl"].ToString());//每次消耗量

                double ts = double.Parse(temp_dt.Rows[i]["ts"].ToString());//每个耗材可使用天数
                // For example, xhl 1 and ts 4 add 0.25 per record, so four records on the same day
                // give 1. A ts of 0 produces Infinity or NaN through double division rather than
                // an exception.
                row["使用量"] = (double.Parse(row["使用量"].ToString()) + xhl / ts).ToString();
            }
        }

        /// <summary>
        /// 获取体验检查记录
        /// </summary>
        public DataTable GetATSData(string strGroup, DateTime StateDateTime, DateTime EndDateTime, string strArticle, string strInstrument)
        {
            // Dates cover whole days, from the start date at 00:00:00 to the end date at 23:59:59.
            // Any time part of the DateTime arguments is ignored.
            string sql = "select reg_id,check_time2,ksid from v_tj_check_items_wpgl"
                            + " where check_time >= to_date('" + StateDateTime.ToString("yyyy-MM-dd") + " 00:00:00 ','yyyy-mm-dd hh24:mi:ss')"
                            + " and check_time <=to_date('" + EndDateTime.ToString("yyyy-MM-dd") + " 23:59:59','yyyy-mm-dd hh24:mi:ss') ";
            // strGroup must not be null. An empty string means no group filter.
            if (strGroup.Length > 0)
            {
                // The literal 7303 switches the condition to group_id is null instead of an IN
                // list. The same rule appears in GetARCData and GetData.
                if (strGroup == "7303")
                { sql += " and group_id is null"; }
                else
                {
                    sql += " and group_id in (" + SafeInList(strGroup) + ")";
                }
            }
            // strArticle and strInstrument are not applied in this query.
            string[] groupBy = { "reg_id", "check_time2", "ksid" };
            // ToTable(true, …) keeps one row per distinct reg_id, check_time2 and ksid, so
            // repeated item rows of one check record count once per department.
            DataTable arcData = oda.ExecuteDataset(CommandType.Text, sql).Tables[0].DefaultView.ToTable(true, groupBy);
            return arcData;
        }

        /// <summary>
        /// 完善每日统计表以外信息
        /// </summary>
        /// <param name="RCdt"></param>
        public void BuildOtherTable(ref DataTable RCdt)
        {
            // Works like the private BuildTable, but on the table passed in, and it shows 使用量 in
            // small units only, without splitting it into large units.
            G_wpBF goodBF = new G_wpBF();
            // Walks the rows backwards so that removing a row does not shift the rows still to be
            // visited.
            for (int i = RCdt.Rows.Count - 1; i >= 0; i--)
            {
                if (RCdt.Rows[i]["耗材ID"] != null && RCdt.Rows[i]["耗材ID"].ToString() != "")
                {
                    DataTable temp_dt = goodBF.GetDateByWPBH(RCdt.Rows[i]["耗材ID"].ToString());
                    if (temp_dt.Rows.Count > 0)
                    {
                        RCdt.Rows[i]["耗材名称"] = temp_dt.Rows[0]["wpmc"].ToString();
                        RCdt.Rows[i]["成本价"] = temp_dt.Rows[0]["JHJ"].ToString();
                        RCdt.Rows[i]["销售价"] = temp_dt.Rows[0]["cHJ"].ToString();
                        RCdt.Rows[i]["大单位"] = temp_dt.Rows[0]["WPDW"].ToString();
                        RCdt.Rows[i]["小单位"] = temp_dt.Rows[0]["WPxDW"].ToString();
                        RCdt.Rows[i]["单位兑换"] = temp_dt.Rows[0]["DWsl"].ToString();
                        RCdt.Rows[i]["排序"] = temp_dt.Rows[0]["place"].ToString();

                        int DWSL = BLLCommon.ChangeNumber(temp_dt.Rows[0]["DWSL"].ToString());
                        // A unit count at or below zero is treated as 1, so the price divisions
                        // below cannot divide by zero.
                        if (DWSL <= 0) DWSL = 1;
                        double JHJ = double.Parse(temp_dt.Rows[0]["JHJ"].ToString());
                        double CHJ = double.Parse(temp_dt.Rows[0]["cHJ"].ToString());

                        //获取明细使用总量
                        RCdt.Rows[i]["总用量"] = RCdt.Rows[i]["使用量"].ToString();
                        double calcNum = double.Parse(RCdt.Rows[i]["使用量"].ToString());
                        string wpdw = temp_dt.Rows[0]["wpdw"].ToString();
                        string wpxdw = temp_dt.Rows[0]["wpxdw"].ToString();
                        // Rows with no usage are dropped, and the rest of the calculation is
                        // skipped for them.
                        if (calcNum == 0)
                        { RCdt.Rows.Remove(RCdt.Rows[i]); continue; }
                        // From here on 使用量 holds text such as "6" followed by the small unit, so
                        // it can no longer be parsed as a number.
                        RCdt.Rows[i]["使用量"] = calcNum.ToString() + wpxdw;

                        // The price per small unit is the large-unit price divided by the
                        // conversion count. For example, JHJ 10 with DWSL 20 gives 0.5 per unit,
                        // and a usage of 6 gives a cost subtotal of 3.
                        double CBPRICE = JHJ / (DWSL * 1.0);
                        RCdt.Rows[i]["成本价小计"] = (CBPRICE * calcNum).ToString();

                        double SALEPRICE = CHJ / (DWSL * 1.0);
                        RCdt.Rows[i]["销售价小计"] = (SALEPRICE * calcNum).ToString();

                        // Profit is the sales subtotal minus the cost subtotal, parsed back from
                        // the strings written just above.
                        RCdt.Rows[i]["利润"] = (double.Parse(RCdt.Rows[i]["销售价小计"].ToString()) - double.Parse(RCdt.Rows[i]["成本价小计"].ToString())).ToString();

                    }
                }
            }
        }
        /// <summary>
        /// 添加每日耗材耗用量
        /// </summary>
        /// <param name="dr"></param>
        /// <param name="RCdt"></param>
        public void AddTableRow(DataRow dr, ref DataTable RCdt)
        {
            //行
            DataRow row;
            // The filter key is the consumable plus the calendar day of check_time2. The row is
            // created with "0" even if no rule below adds anything to it.
            DataRow[] rows = RCdt.Select(" 耗材ID='" + dr["wpbh"] + "' and 时间='" + DateTime.Parse(dr["check_time2"].ToString()).ToString("yyyy-MM-dd") + "'");
            if (rows.Length != 0)
            {
                row = rows[0];
            }
            else
            {
                row = RCdt.NewRow();
                row["时间"] = DateTime.Parse(dr["check_time2"].ToString()).ToString("yyyy-MM-dd");
                row["耗材ID"] = dr["wpbh"].ToString();
                row["使用量"] = "0";
                RCdt.Rows.Add(row);
            }
            // Loads the rule linking this check item to this consumable. Only the first returned
            // row's rc is used.
            DataTable temp_dt = new G_xmdyhcBF().GetDataByXMBHAndWPBH(int.Parse(dr["item_id"].ToString()), dr["wpbh"].ToString());
            if (temp_dt.Rows.Count > 0)
            {
                double rc = double.Parse(temp_dt.Rows[0]["rc"].ToString());//容差
                if (rc > 0)
                    row["使用量"] = double.Parse(row["使用量"].ToString()) + Math.Round((double.Parse(dr["rs"].ToString()) / rc), 2, MidpointRounding.AwayFromZero);
            }
        }

        /// <summary>
        /// 获取耗材数据
        /// </summary>
        private DataTable GetARCData(string strGroup, DateTime StateDateTime, DateTime EndDateTime, string strArticle, string strInstrument)
        {
            // Only arcfp rows are counted, grouped by check_time2, item and consumable. rs is the
            // number of matching rows in each group.
            string sql = "select item_id,wpbh,check_time2,count(wpbh) rs from v_goods_tj_check_items2"
                            + " where sygzlxbs='arcfp' and check_time is not null and is_checked=1 and is_giveup=0 "
                            + " and check_time >= to_date('" + StateDateTime.ToString("yyyy-MM-dd") + " 00:00:00 ','yyyy-mm-dd hh24:mi:ss')"
                            + " and check_time <=to_date('" + EndDateTime.ToString("yyyy-MM-dd") + " 23:59:59','yyyy-mm-dd hh24:mi:ss') ";
            if (strGroup.Length > 0)
            {
                if (strGroup == "7303")
                { sql += " and group_id is null"; }
                else
                {
                    sql += " and group_id in (" + SafeInList(strGroup) + ")";
                }
            }
            // An empty string skips this filter. Otherwise the value is passed through SafeInList
            // and placed into an IN list.
            if (strArticle != "")
            {
                sql += " and wpbh in (" + SafeInList(strArticle) + ")";
            }
            if (strInstrument != "")
            {
                sql += " and syyq in (" + SafeInList(strInstrument) + ")";
            }
            sql += " group by check_time2,item_id,wpbh ";
            DataTable arcData = oda.ExecuteDataset(CommandType.Text, sql).Tables[0];
            return arcData;
        }

        /// <summary>
        /// 检查项目数据
        /// </summary>
        private void GetData(string strGroup, DateTime StateDateTime, DateTime EndDateTime, string strArticle, string strInstrument)
        {
            // Unlike GetARCData, this query has no sygzlxbs condition, so rows of every rule type
            // reach CreateTable and CreateHZTable.
            string sql = "select wpbh,wpmc,sygzlxbs,ksl,item_id,check_time2,syjl,ycwpbh,YCSYJL from v_goods_tj_check_items2"
                            + " where is_checked=1 and is_giveup=0 "
                            + " and check_time >= to_date('" + StateDateTime.ToString("yyyy-MM-dd") + " 00:00:00 ','yyyy-mm-dd hh24:mi:ss')"
                            + " and check_time <=to_date('" + EndDateTime.ToString("yyyy-MM-dd") + " 23:59:59','yyyy-mm-dd hh24:mi:ss') ";
            if (strGroup.Length > 0)
            {
                if (strGroup == "7303")
                { sql += " and group_id is null"; }
                else
                {
                    sql += " and group_id in (" + SafeInList(strGroup) + ")";
                }
            }
            if (strArticle != "")
            {
                sql += " and wpbh in (" + SafeInList(strArticle) + ")";
            }
            if (strInstrument != "")
            {
                sql += " and syyq in (" + SafeInList(strInstrument) + ")";
            }
            DataSet ds = oda.ExecuteDataset(CommandType.Text, sql);
            // Both public report methods read this field right after this call.
            distinct_dt = ds.Tables[0];
        }

        /// <summary>
        /// 去除列表条件中的括号和分号，并校验每一项为数字/编号或单引号字符串
        /// </summary>
        private static string SafeInList(string value)
        {
            // A null or empty value is returned unchanged.
            if (string.IsNullOrEmpty(value))
                return value;
            // Parentheses and semicolons are removed before the format check, so "(1,2)" is
            // checked and returned as "1,2".
            string list = Regex.Replace(value, "[();]", "");
            // An item is either a single-quoted string, with '' allowed inside it, or an optional
            // minus sign followed by letters, digits, underscores or dots.
            const string item = @"(?:'(?:[^']|'')*'|-?[\w.]+)";
            // The whole value must be a comma-separated list of such items. For example, "'A1',
            // 'B2'" and "3,-4" pass, while "a b" fails because an item cannot contain a space.
            if (!Regex.IsMatch(list, @"^\s*" + item + @"\s*(?:,\s*" + item + @"\s*)*$"))
                throw new ArgumentException("列表条件格式不正确", "value");
            return list;
        }

        /// <summary>
        /// 获取耗材使用量
        /// </summary>
        /// <returns></returns>
        public DataTable GetHCSYL(string strGroup, DateTime StateDateTime, DateTime EndDateTime, string strArticle, string strInstrument)
        {
            // Same order as GetMRHCSYL. Here the rows are keyed by consumable alone, so every day
            // in the range adds to one total per consumable.
            GetData(strGroup, StateDateTime, EndDateTime, strArticle, strInstrument);
            //构建统计数据集
            for (int i = 0; i < distinct_dt.Rows.Count; i++)
            {
                //每日耗材的使用量(不带时间分类)
                CreateHZTable(distinct_dt.Rows[i]);
            }

            //数据集添加每日耗材使用量,获取耗材数据
            DataTable temp_dt = GetARCData(strGroup, StateDateTime, EndDateTime, strArticle, strInstrument);
            DataTable RCdt = return_dt.Clone();
            for (int i = 0; i < temp_dt.Rows.Count; i++)
            {
                //每日耗材的使用量(没有时间字段)
                AddHCTableRow(temp_dt.Rows[i], ref RCdt);
            }
            // The RCdt rows carry the date of the first record seen, but they still match the
            // undated return_dt rows through the null branch.
            MergeTable(ref return_dt, RCdt);


            //数据集添加体验耗材
            temp_dt = GetATSData(strGroup, StateDateTime, EndDateTime, strArticle, strInstrument);
            DataTable TSdt = return_dt.Clone();
            for (int i = 0; i < temp_dt.Rows.Count; i++)
            {
                AddHCATSTableRow(temp_dt.Rows[i], ref TSdt);
            }
            MergeTable(ref return_dt, TSdt);

            //完善数据集
            BuildTable(StateDateTime.ToString("yyyy-MM-dd"), EndDateTime.ToString("yyyy-MM-dd"));

            // Orders the DefaultView by 排序 only, since rows here are not split by day.
            return_dt.DefaultView.Sort = "排序";
            return return_dt;
        }

        /// <summary>
        /// 添加体验耗材
        /// </summary>
        /// <param name="dr"></param>
        /// <param name="TSdt"></param>
        public void AddHCATSTableRow(DataRow dr, ref DataTable TSdt)
        {
            DataTable temp_dt = new G_wpksgxBF().GetDataByKSID(int.Parse(dr["ksid"].ToString()));
            for (int i = 0; i < temp_dt.Rows.Count; i++)
            {
                //行
                DataRow row;
                // Matches by consumable alone, so the amounts for every day of the range are
                // summed into one row.
                DataRow[] rows = TSdt.Select(" 耗材ID='" + temp_dt.Rows[i]["wpbh"] + "' ");
                if (rows.Length != 0)
                {
                    row = rows[0];
                }
                else
                {
                    row = TSdt.NewRow();
                    // The date is taken from the first record that creates the row. Later records
                    // add to the row without changing it.
                    row["时间"] = DateTime.Parse(dr["check_time2"].ToString()).ToString("yyyy-MM-dd");
                    row["耗材ID"] = temp_dt.Rows[i]["wpbh"].ToString();
                    row["使用量"] = "0";
                    TSdt.Rows.Add(row);
                }
                double xhl = double.Parse(temp_dt.Rows[i]["xhl"].ToString());//每次消耗量

                double ts = double.Parse(temp_dt.Rows[i]["ts"].ToString());//每个耗材可使用天数
                // Adds xhl/ts per distinct record, as in AddATSTableRow, but into the consumable's
                // single total row.
                row["使用量"] = (double.Parse(row["使用量"].ToString()) + xhl / ts).ToString();
            }
        }


        /// <summary>
        /// 添加每日耗材耗用量
        /// </summary>
        /// <param name="dr"></param>
        /// <param name="RCdt"></param>
        public void AddHCTableRow(DataRow dr, ref DataTable RCdt)
        {
            //行
            DataRow row;
            // Matches by consumable alone, unlike AddTableRow, so arcfp amounts from all days are
            // summed together.
            DataRow[] rows = RCdt.Select(" 耗材ID='" + dr["wpbh"] + "' ");
            if (rows.Length != 0)
            {
                row = rows[0];
            }
            else
            {
                row = RCdt.NewRow();
                row["时间"] = DateTime.Parse(dr["check_time2"].ToString()).ToString("yyyy-MM-dd");
                row["耗材ID"] = dr["wpbh"].ToString();
                row["使用量"] = "0";
                RCdt.Rows.Add(row);
            }
            DataTable temp_dt = new G_xmdyhcBF().GetDataByXMBHAndWPBH(int.Parse(dr["item_id"].ToString()), dr["wpbh"].ToString());
            if (temp_dt.Rows.Count > 0)
            {
                double rc = double.Parse(temp_dt.Rows[0]["rc"].ToString());//容差
                if (rc > 0)
                    row["使用量"] = double.Parse(row["使用量"].ToString()) + Math.Round((double.Parse(dr["rs"].ToString()) / rc), 2, MidpointRounding.AwayFromZero);
            }
        }

        /// <summary>
        /// 完善统计表
        /// </summary>
        /// <param name="start"></param>
        /// <param name="end"></param>
        public void BuildTable(string start, string end)
        {
            // Fills catalog fields for each row. It then replaces 使用量 with a stock quantity
            // computed from the batches GetKCInfoByWPBH returns for the date range, after copying
            // the summed usage into 总用量.
            G_wpBF goodBF = new G_wpBF();
            int KCNum = 0;
            double BCPrice = 0;
            double SalePrice = 0;
            // Iterates backwards like the other table builders, although this version removes no
            // rows.
            for (int i = return_dt.Rows.Count - 1; i >= 0; i--)
            {
                if (return_dt.Rows[i]["耗材ID"] != null && return_dt.Rows[i]["耗材ID"].ToString() != "")
                {
                    DataTable temp_dt = goodBF.GetDateByWPBH(return_dt.Rows[i]["耗材ID"].ToString());
                    if (temp_dt.Rows.Count > 0)
                    {
                        return_dt.Rows[i]["耗材名称"] = temp_dt.Rows[0]["wpmc"].ToString();
                        return_dt.Rows[i]["成本价"] = temp_dt.Rows[0]["JHJ"].ToString();
                        return_dt.Rows[i]["销售价"] = temp_dt.Rows[0]["cHJ"].ToString();
                        return_dt.Rows[i]["大单位"] = temp_dt.Rows[0]["WPDW"].ToString();
                        return_dt.Rows[i]["小单位"] = temp_dt.Rows[0]["WPxDW"].ToString();
                        return_dt.Rows[i]["单位兑换"] = temp_dt.Rows[0]["DWsl"].ToString();
                        return_dt.Rows[i]["排序"] = temp_dt.Rows[0]["place"].ToString();
                        
                        //获取明细使用总量、使用量
                        DataTable temp_dt1 = goodBF.GetKCInfoByWPBH(return_dt.Rows[i]["耗材ID"].ToString(), start, end);
                        int DWSL = BLLCommon.ChangeNumber(temp_dt.Rows[0]["DWSL"].ToString());
                        if (DWSL <= 0) DWSL = 1;
                        // These totals are declared outside the loop, so they must be reset for
                        // every consumable. Otherwise each row would include the previous rows'
                        // stock.
                        KCNum = 0;BCPrice = 0;SalePrice = 0;
                        for (int j = 0; j < temp_dt1.Rows.Count; j++)
                        {
                            // The stock left in a batch, in small units, is the received large
                            // units times the batch's conversion minus what was used. For example,
                            // rksl 2, dwsl 10 and syl 5 give 15. All three values must be integer
                            // strings.
                            int KCSL = int.Parse(temp_dt1.Rows[j]["rksl"].ToString()) * int.Parse(temp_dt1.Rows[j]["dwsl"].ToString()) - int.Parse(temp_dt1.Rows[j]["syl"].ToString());                            
                            double JHJ = double.Parse(temp_dt1.Rows[j]["JHJ"].ToString());
                            double CHJ = double.Parse(temp_dt1.Rows[j]["cHJ"].ToString());                            
                            // Prices use the catalog's DWSL rather than the batch's dwsl. For
                            // example, JHJ 20 and DWSL 10 give 2 per unit, so 15 units add 30 to
                            // the cost subtotal.
                            double CBPRICE = JHJ / (DWSL * 1.0);
                            BCPrice += CBPRICE * KCSL;                            
                            double SALEPRICE = CHJ / (DWSL * 1.0);
                            SalePrice += SALEPRICE * KCSL;
                            KCNum += KCSL;
                        }
                        // Copies the merged usage before 使用量 is overwritten with the stock text
                        // below.
                        return_dt.Rows[i]["总用量"] = return_dt.Rows[i]["使用量"].ToString();
                        string wpdw = temp_dt.Rows[0]["wpdw"].ToString();
                        string wpxdw = temp_dt.Rows[0]["wpxdw"].ToString();
                        // Stock below one large unit, including a negative remainder, is shown in
                        // small units only.
                        if (KCNum < DWSL)
                        {
                            return_dt.Rows[i]["使用量"] = KCNum.ToString() + wpxdw;
                        }
                        else
                        {
                            // KCNum and DWSL are both ints, so this is integer division. For
                            // example, 25 with DWSL 10 gives DI 2 and YU 5, which displays as 2,
                            // the large unit, 5 and the small unit.
                            double DI = KCNum / DWSL;
                            double YU = KCNum % DWSL;
                            if (DI > 0)
                            {
                                if (YU > 0)
                                    return_dt.Rows[i]["使用量"] = DI.ToString() + wpdw + YU.ToString() + wpxdw;
                                else
                                    return_dt.Rows[i]["使用量"] = DI.ToString() + wpdw;
                            }
                            else
                            {
                                return_dt.Rows[i]["使用量"] = YU.ToString() + wpxdw;
                            }
                        }                        
                        return_dt.Rows[i]["成本价小计"] = BCPrice.ToString();
                        return_dt.Rows[i]["销售价小计"] = SalePrice.ToString();
                        // Profit here is the difference between the stock sales value and the
                        // stock cost value, not a figure based on usage.
                        return_dt.Rows[i]["利润"] = (SalePrice - BCPrice).ToString();
                    }
                }
            }
        }
        /// <summary>
        /// 完善统计表
        /// </summary>
        private void BuildTable()
        {
            G_wpBF goodBF = new G_wpBF();
            for (int i = return_dt.Rows.Count - 1; i >= 0; i--)
            {
                if (return_dt.Rows[i]["耗材ID"] != null && return_dt.Rows[i]["耗材ID"].ToString() != "")
                {
                    DataTable temp_dt = goodBF.GetDateByWPBH(return_dt.Rows[i]["耗材ID"].ToString());
                    if (temp_dt.Rows.Count > 0)
                    {
                        return_dt.Rows[i]["耗材名称"] = temp_dt.Rows[0]["wpmc"].ToString();
                        return_dt.Rows[i]["成本价"] = temp_dt.Rows[0]["JHJ"].ToString();
                        return_dt.Rows[i]["销售价"] = temp_dt.Rows[0]["cHJ"].ToString();
                        return_dt.Rows[i]["大单位"] = temp_dt.Rows[0]["WPDW"].ToString();
                        return_dt.Rows[i]["小单位"] = temp_dt.Rows[0]["WPxDW"].ToString();
                        return_dt.Rows[i]["单位兑换"] = temp_dt.Rows[0]["DWsl"].ToString();
                        return_dt.Rows[i]["排序"] = temp_dt.Rows[0]["place"].ToString();

                        int DWSL = BLLCommon.ChangeNumber(temp_dt.Rows[0]["DWSL"].ToString());
                        if (DWSL <= 0) DWSL = 1;
                        double JHJ = double.Parse(temp_dt.Rows[0]["JHJ"].ToString());
                        double CHJ = double.Parse(temp_dt.Rows[0]["cHJ"].ToString());

                        //获取明细使用总量
                        return_dt.Rows[i]["总用量"] = return_dt.Rows[i]["使用量"].ToString();
                        // Values written as numbers by the earlier steps are converted back
                        // through BLLCommon.ChangeDouble before the zero check and the unit split.
                        double calcNum = BLLCommon.ChangeDouble(return_dt.Rows[i]["使用量"].ToString());
                        string wpdw = temp_dt.Rows[0]["wpdw"].ToString();
                        string wpxdw = temp_dt.Rows[0]["wpxdw"].ToString();
                        // Zero-usage rows are removed. Iterating backwards keeps the remaining
                        // indexes valid.
                        if (calcNum == 0)
                        { return_dt.Rows.Remove(return_dt.Rows[i]); continue; }

                        if (calcNum < DWSL)
                        {
                            return_dt.Rows[i]["使用量"] = calcNum.ToString() + wpxdw;
                        }
                        else
                        {
                            // calcNum is a double, so this division is floating-point. For
                            // example, 20 with DWSL 10 gives DI 2 and YU 0, which displays as 2
                            // and the large unit.
                            double DI = calcNum / DWSL;
                            double YU = calcNum % DWSL;
                            if (DI > 0)
                            {
                                if (YU > 0)
                                    return_dt.Rows[i]["使用量"] = DI.ToString() + wpdw + YU.ToString() + wpxdw;
                                else
                                    return_dt.Rows[i]["使用量"] = DI.ToString() + wpdw;
                            }
                            else
                            {
                                return_dt.Rows[i]["使用量"] = YU.ToString() + wpxdw;
                            }
                        }

                        double CBPRICE = JHJ / (DWSL * 1.0);
                        // The subtotals use the usage in small units times the per-unit price, as
                        // in BuildOtherTable.
                        return_dt.Rows[i]["成本价小计"] = (CBPRICE * calcNum).ToString();

                        double SALEPRICE = CHJ / (DWSL * 1.0);
                        return_dt.Rows[i]["销售价小计"] = (SALEPRICE * calcNum).ToString();

                        return_dt.Rows[i]["利润"] = (double.Parse(return_dt.Rows[i]["销售价小计"].ToString()) - double.Parse(return_dt.Rows[i]["成本价小计"].ToString())).ToString();
                    }
                }
            }
        }

        private void CreateHZTable(DataRow dr)
        {
            //行
            DataRow row;
            // One row per consumable with no 时间. The first record creates it, and later records
            // add to it.
            DataRow[] rows = return_dt.Select(" 耗材ID='" + dr["wpbh"] + "'");
            if (rows.Length != 0)
            {
                row = rows[0];
            }
            else
            {
                row = return_dt.NewRow();
                row["耗材ID"] = dr["wpbh"].ToString();
                row["使用量"] = "0";
                return_dt.Rows.Add(row);
            }
            // shl, nymlxgjl and tsl add syjl, and ygldb also adds the integer KSL. Any other
            // value, including arcfp, adds nothing here, because arcfp usage comes from
            // GetARCData.
            switch (dr["sygzlxbs"].ToString())
            {
                case "shl":
                    row["使用量"] = BLLCommon.ChangeDouble(row["使用量"].ToString()) + BLLCommon.ChangeDouble(dr["syjl"].ToString());
                    break;
                case "ygldb":
                    row["使用量"] = BLLCommon.ChangeDouble(row["使用量"].ToString()) + BLLCommon.ChangeDouble(dr["syjl"].ToString()) + int.Parse(dr["KSL"].ToString());
                    break;
                case "nymlxgjl":
                    row["使用量"] = BLLCommon.ChangeDouble(row["使用量"].ToString()) + BLLCommon.ChangeDouble(dr["syjl"].ToString());
                    break;
                case "tsl":
                    row["使用量"] = BLLCommon.ChangeDouble(row["使用量"].ToString()) + BLLCommon.ChangeDouble(dr["syjl"].ToString());
                    break;
            }
            //远程耗材
            if (dr["YCWPBH"] != null && dr["YCWPBH"].ToString() != "")
            {
                // Adds the remote consumable to its undated total row.
                CreateHZYC(dr);
            }
        }
        /// <summary>
        /// 添加体模态统计行
        /// </summary>
        /// <param name="dr"></param>
        private void CreateTable(DataRow dr)
        {
            //行
            DataRow row;
            // The key is consumable plus calendar day, so records of the same consumable on one
            // day accumulate in one row.
            DataRow[] rows = return_dt.Select(" 耗材ID='" + dr["wpbh"] + "' and 时间='" + DateTime.Parse(dr["check_time2"].ToString()).ToString("yyyy-MM-dd") + "'");
            if (rows.Length != 0)
            {
                row = rows[0];
            }
            else
            {
                row = return_dt.NewRow();
                row["时间"] = DateTime.Parse(dr["check_time2"].ToString()).ToString("yyyy-MM-dd");
                row["耗材ID"] = dr["wpbh"].ToString();
                row["使用量"] = "0";
                return_dt.Rows.Add(row);
            }
            switch (dr["sygzlxbs"].ToString())
            {
                case "shl":
                    row["使用量"] = BLLCommon.ChangeDouble(row["使用量"].ToString()) + BLLCommon.ChangeDouble(dr["syjl"].ToString());
                    break;
                case "ygldb":
                    // int.Parse needs KSL to be an integer string, so a null or decimal value
                    // throws here.
                    row["使用量"] = BLLCommon.ChangeDouble(row["使用量"].ToString()) + BLLCommon.ChangeDouble(dr["syjl"].ToString()) + int.Parse(dr["KSL"].ToString());
                    break;
                case "nymlxgjl":
                    row["使用量"] = BLLCommon.ChangeDouble(row["使用量"].ToString()) + BLLCommon.ChangeDouble(dr["syjl"].ToString());
                    break;
                case "tsl":
                    row["使用量"] = BLLCommon.ChangeDouble(row["使用量"].ToString()) + BLLCommon.ChangeDouble(dr["syjl"].ToString());
                    break;
            }
            //远程耗材
            if (dr["YCWPBH"] != null && dr["YCWPBH"].ToString() != "")
            {
                // Adds the remote consumable to the row for the same day.
                CreateYC(dr);
            }
        }
        /// <summary>
        /// 添加远程耗材行
        /// </summary>
        /// <param name="dr"></param>
        private void CreateHZYC(DataRow dr)
        {
            // Counts checked, not-given-up records of this item with check_result_flag_id above 1
            // on the calendar day of check_time2, once for each item, day and consumable rule.
            string day = DateTime.Parse(dr["check_time2"].ToString()).ToString("yyyy-MM-dd");
            // HashSet.Add returns false for a key already present. CreateYC builds keys in the
            // same format, so a combination is only ever counted once per instance.
            if (!ycKeys.Add(dr["item_id"] + "|" + day + "|" + dr["wpbh"] + "|" + dr["ycwpbh"]))
                return;
            // The date bounds come from the record's own day, not from the report range, and only
            // item_id narrows the count.
            int num = new QueryBF().GetInt("select count(*) from V_GOODS_TJ_CHECK_ITEMS where is_checked=1 and is_giveup=0"
                + " and check_time >= to_date('" + day + " 00:00:00 ','yyyy-mm-dd hh24:mi:ss')"
                + " and check_time <=to_date('" + day + " 23:59:59','yyyy-mm-dd hh24:mi:ss')"
                + " and item_id=" + dr["item_id"].ToString() + " and check_result_flag_id>1");

            //行
            DataRow row;
            // Matches the remote consumable by ID alone, so all days add into one undated row.
            DataRow[] rows = return_dt.Select(" 耗材ID='" + dr["ycwpbh"] + "'");
            if (rows.Length != 0)
            {
                row = rows[0];
            }
            else
            {
                row = return_dt.NewRow();
                row["耗材ID"] = dr["ycwpbh"].ToString();
                row["使用量"] = "0";
                return_dt.Rows.Add(row);
            }
            // Remote usage is ycsyjl per counted record. For example, 0.5 × 4 records adds 2. This
            // runs once for each item and day that name the remote consumable.
            double ycNum = BLLCommon.ChangeDouble(dr["ycsyjl"].ToString()) * num;
            // Adds the product to the running total, which is stored back as text.
            row["使用量"] = BLLCommon.ChangeDouble(row["使用量"].ToString()) + ycNum;
        }
        /// <summary>
        /// 添加远程耗材行
        /// </summary>
        /// <param name="dr"></param>
        private void CreateYC(DataRow dr)
        {
            // Same count as in CreateHZYC, limited to the calendar day of check_time2. It is added
            // once for each item, day and consumable rule.
            if (!ycKeys.Add(dr["item_id"] + "|" + DateTime.Parse(dr["check_time2"].ToString()).ToString("yyyy-MM-dd") + "|" + dr["wpbh"] + "|" + dr["ycwpbh"]))
                return;
            // The count covers only the record's own day. item_id is the only other filter besides
            // the check-status flags.
            int num = new QueryBF().GetInt("select count(*) from V_GOODS_TJ_CHECK_ITEMS where is_checked=1 and is_giveup=0"
                + " and check_time >= to_date('" + DateTime.Parse(dr["check_time2"].ToString()).ToString("yyyy-MM-dd") + " 00:00:00 ','yyyy-mm-dd hh24:mi:ss')"
                + " and check_time <=to_date('" + DateTime.Parse(dr["check_time2"].ToString()).ToString("yyyy-MM-dd") + " 23:59:59','yyyy-mm-dd hh24:mi:ss')"
                + " and item_id=" + dr["item_id"].ToString() + " and check_result_flag_id>1");
            //行
            DataRow row;
            // Unlike CreateHZYC, this keys the remote consumable by both ID and day, matching the
            // per-day rows that CreateTable creates.
            DataRow[] rows = return_dt.Select(" 耗材ID='" + dr["ycwpbh"] + "' and 时间='" + DateTime.Parse(dr["check_time2"].ToString()).ToString("yyyy-MM-dd") + "' ");
            if (rows.Length != 0)
            {
                row = rows[0];
            }
            else
            {
                row = return_dt.NewRow();
                row["时间"] = DateTime.Parse(dr["check_time2"].ToString()).ToString("yyyy-MM-dd");
                row["耗材ID"] = dr["ycwpbh"].ToString();
                row["使用量"] = "0";
                return_dt.Rows.Add(row);
            }
            double ycNum = BLLCommon.ChangeDouble(dr["ycsyjl"].ToString()) * num;
            // For example, ycsyjl 0.5 times a count of 4 adds 2 to that day's row for the remote
            // consumable.
            row["使用量"] = BLLCommon.ChangeDouble(row["使用量"].ToString()) + ycNum;
        }

    }
}
