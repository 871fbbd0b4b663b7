/*
 * Builds a consumable-usage report as a DataTable from rows of the Oracle view
 * v_goods_tj_check_items2 that are checked and not given up within a date range. GetMRHCSYL
 * produces one row per 耗材ID per day and GetHCSYL produces one row per 耗材ID over the whole range.
 * Both run GetData, walk its ordered rows while summing usage into return_dt, add KSL amounts for
 * collected (item_id, wpbh) pairs, then call BuildTable to fill prices, units and subtotals.
 * GetMRHCSYL also merges a second, grouped 'arcfp' query through AddTableRow and BuildOtherTable.
 * return_dt and table are instance state that no method clears, so a second report call on the
 * same instance adds to the rows of the first.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using System.Data.OracleClient;
using CheckUpBE;
using Websharp.Data;

namespace CheckUpBF
{
    public class  CM_YW
    {
        /// <summary>
        /// Runs the text SQL built in GetData and GetARCData, and its first result table is used.
        /// </summary>
        private OracleDataAccess oda;
        /// <summary>
        /// Detail rows from the last GetData call, ordered by check_time2, cid, com_id and item_id;
        /// the report loops read them in that order.
        /// </summary>
        private DataTable distinct_dt;
        /// <summary>
        /// Report table that both report methods return; its columns are fixed in the constructor
        /// and its rows are added to by each call.
        /// </summary>
        private DataTable return_dt;
        /// <summary>
        /// Distinct (item_id, wpbh) pairs gathered for the current check_time2 and added to
        /// return_dt by AddBZK or AddHZBZK before the table is cleared.
        /// </summary>
        private DataTable table;
        /// <summary>
        /// 使用量 is a string column, so the create methods store int sums in it and later steps parse
        /// it back before adding.
        /// </summary>
        public CM_YW()
        {
            oda = new OracleDataAccess();
            return_dt = new DataTable();
           
            return_dt.Columns.Add("时间", typeof(string));
            return_dt.Columns.Add("耗材ID", typeof(string));
            return_dt.Columns.Add("耗材名称", typeof(string));
            return_dt.Columns.Add("成本价", typeof(string));
            return_dt.Columns.Add("销售价", typeof(string));
            return_dt.Columns.Add("使用量", typeof(string));
            return_dt.Columns.Add("总用量", typeof(string));
            return_dt.Columns.Add("大单位", typeof(string));
            return_dt.Columns.Add("小单位", typeof(string));
            return_dt.Columns.Add("单位兑换", typeof(string));
            return_dt.Columns.Add("成本价小计", typeof(string));
            return_dt.Columns.Add("销售价小计", typeof(string));
            return_dt.Columns.Add("利润", typeof(string));
            return_dt.Columns.Add("排序",typeof(int));
            table = new DataTable();
            table.Columns.Add("item_id");
            table.Columns.Add("wpbh");
        }
        
        /// <summary>
        /// Fills distinct_dt and returns nothing, so a report method must call it before it walks
        /// distinct_dt.
        /// </summary>
        private void GetData(string strGroup, DateTime StateDateTime, DateTime EndDateTime, string strArticle, string strInstrument)
        {
            // The range takes only the date part of each argument: from the start date at 00:00:00
            // through the end date at 23:59:59.
            string sb = @"select wpbh,wpmc,sygzlxbs,ksl,cid,com_id,item_id,check_time2,syjl,ycwpbh,YCSYJL,check_result_flag_id from v_goods_tj_check_items2 where is_checked=1 and (is_giveup is null or is_giveup=0)  and check_time >= to_date('"
                + StateDateTime.ToString("yyyy-MM-dd") + @" 00:00:00 ','yyyy-mm-dd hh24:mi:ss') and check_time <=to_date('" + EndDateTime.ToString("yyyy-MM-dd")
                + @" 23:59:59','yyyy-mm-dd hh24:mi:ss') ";

            // strGroup must not be null because Length is read. An empty string skips the group
            // filter, the exact value "7303" keeps rows whose group_id is null, and any other
            // value is placed as is inside IN (...).
            if (strGroup.Length > 0)
            {
                if (strGroup == "7303")
                {
                    sb = sb + @" and group_id is null";
                }
                else
                {
                    sb = sb + @" and group_id in (" + strGroup + ")";
                }
            }
            // An empty strArticle or strInstrument skips its filter; otherwise the text is used as
            // is as an IN list, so it must already be a comma-separated list in SQL syntax.
            if (strArticle != "")
            {
                sb = sb + @" and wpbh in (" + strArticle + ")";
            }
            if (strInstrument != "")
            {
                sb = sb + @" and syyq in (" + strInstrument + ")";
            }
            // The sort order matters: all rows of one check_time2 are adjacent, so the report
            // loops can add the pending pairs for a date once, when the date changes.
            distinct_dt = oda.ExecuteDataset(CommandType.Text, sb + " order by check_time2,cid,com_id,item_id").Tables[0];

        }
        /// <summary>
        /// Daily report. Each (date, 耗材ID) row sums syjl from detail groups, ycsyjl from flagged
        /// rows, KSL from 'ygldb'/'tsl' pairs and rounded 'arcfp' ratios, and then gets prices and
        /// subtotals.
        /// </summary>
        public DataTable GetMRHCSYL(string strGroup, DateTime StateDateTime, DateTime EndDateTime, string strArticle, string strInstrument)
        {
            // The loop below relies on distinct_dt being freshly filled and ordered.
            GetData(strGroup,StateDateTime,EndDateTime,strArticle,strInstrument);
            string time = "";
            if (distinct_dt.Rows.Count > 0)
            {
                time = distinct_dt.Rows[0]["check_time2"].ToString();
            }
            string cid="";
            string com_id="";
            string wpbh="";
            
            for (int i = 0; i < distinct_dt.Rows.Count; i++)
            {
                // A new group starts whenever cid, com_id or wpbh differs from the previous row.
                // Rows that repeat the same three values add their syjl only once.
                if (cid != distinct_dt.Rows[i]["cid"].ToString() || com_id != distinct_dt.Rows[i]["com_id"].ToString() || wpbh != distinct_dt.Rows[i]["wpbh"].ToString())
                {
                        // AddBZK runs with the previous date before time is updated, so the
                        // pending pairs are credited to the day they came from, and table is
                        // emptied after that.
                        if (time != distinct_dt.Rows[i]["check_time2"].ToString())
                        {
                            AddBZK(time);
                            time = distinct_dt.Rows[i]["check_time2"].ToString();
                            table.Rows.Clear();
                        }
                        CreateTable(distinct_dt.Rows[i]);
                        cid = distinct_dt.Rows[i]["cid"].ToString();
                        com_id = distinct_dt.Rows[i]["com_id"].ToString();
                        wpbh = distinct_dt.Rows[i]["wpbh"].ToString();

                        // Only the 'ygldb' and 'tsl' kinds record a pair for the later KSL
                        // addition. AddTable keeps one entry per (item_id, wpbh) per date.
                        if (distinct_dt.Rows[i]["sygzlxbs"].ToString() == "ygldb" || distinct_dt.Rows[i]["sygzlxbs"].ToString() == "tsl")
                            AddTable(distinct_dt.Rows[i]["item_id"].ToString(), distinct_dt.Rows[i]["wpbh"].ToString());
                }
                // Runs for every row, not just at a group change. A row with a non-empty YCWPBH
                // and check_result_flag_id above 1 adds its ycsyjl to the row for YCWPBH on that
                // date.
                if (distinct_dt.Rows[i]["YCWPBH"] != null && distinct_dt.Rows[i]["YCWPBH"].ToString() != "" && BLLCommon.ChangeNumber(distinct_dt.Rows[i]["check_result_flag_id"].ToString()) > 1)
                {
                    CreateYC(distinct_dt.Rows[i]);
                }
            }
            // Adds the pending pairs of the last date, since the loop only adds them when the date
            // changes.
            if (table.Rows.Count > 0)
                AddBZK(time);

            // BuildTable runs before the 'arcfp' rows are merged, so the whole-unit split and
            // subtotals cover only the rows summed from distinct_dt.
            BuildTable();

            // 'arcfp' rows go into a clone with the same schema, so their fractional amounts get
            // the small-unit-only formatting from BuildOtherTable and are not recomputed by
            // BuildTable.
            DataTable ARCDATA = GetARCData(strGroup, StateDateTime, EndDateTime, strArticle, strInstrument);
            DataTable RC_clone = return_dt.Clone();
            for (int i = 0; i < ARCDATA.Rows.Count; i++)
            {
                AddTableRow(ARCDATA.Rows[i], ref RC_clone);
            }
            // Filled rows are imported afterwards. A date and 耗材ID that occur in both parts appear
            // as two separate rows.
            BuildOtherTable(ref RC_clone);
            foreach (DataRow item in RC_clone.Rows)
            {
                return_dt.ImportRow(item);
            }
            // Only the DefaultView is sorted. The row order of the returned table is the order of
            // insertion.
            return_dt.DefaultView.Sort = "时间,排序";
            return return_dt;
          
        }
        /// <summary>
        /// Fills price and unit columns for each row from G_wpBF.GetDateByWPBH. 使用量 is kept as a
        /// decimal in small units, e.g. 1.5 with DWsl 10 and JHJ 20 gives cost 20/10*1.5 = 3.
        /// </summary>
        public void BuildOtherTable(ref DataTable RCdt)
        {
            G_wpBF g_wpbf = new G_wpBF();
            // Iterates from the end, so removing a row does not shift the indexes of rows still to
            // be visited.
            for (int i = RCdt.Rows.Count - 1; i >= 0; i--)
            {
                if (RCdt.Rows[i]["耗材ID"] != null && RCdt.Rows[i]["耗材ID"].ToString() != "")
                {
                    DataTable dt = g_wpbf.GetDateByWPBH(RCdt.Rows[i]["耗材ID"].ToString());
                    if (dt.Rows.Count > 0)
                    {
                        RCdt.Rows[i]["耗材名称"] = dt.Rows[0]["wpmc"].ToString();
                        RCdt.Rows[i]["成本价"] = dt.Rows[0]["JHJ"].ToString();
                        RCdt.Rows[i]["销售价"] = dt.Rows[0]["cHJ"].ToString();
                        RCdt.Rows[i]["大单位"] = dt.Rows[0]["WPDW"].ToString();
                        RCdt.Rows[i]["小单位"] = dt.Rows[0]["WPxDW"].ToString();
                        RCdt.Rows[i]["单位兑换"] = dt.Rows[0]["DWsl"].ToString();
                        RCdt.Rows[i]["排序"] = dt.Rows[0]["place"].ToString();
                        int DWsl = BLLCommon.ChangeNumber(dt.Rows[0]["DWSL"].ToString());
                        // A DWsl of zero or below is treated as 1 so that the per-unit price
                        // division has a positive divisor.
                        if (DWsl <= 0) DWsl = 1;
                        double pricejhj = double.Parse(dt.Rows[0]["JHJ"].ToString());
                        double pricechj = double.Parse(dt.Rows[0]["cHJ"].ToString());
                        
                        // 总用量 keeps the raw number before 使用量 is rewritten as text with a unit.
                        RCdt.Rows[i]["总用量"] = RCdt.Rows[i]["使用量"].ToString();
                        double count = double.Parse(RCdt.Rows[i]["使用量"].ToString());

                        string strwpdw = dt.Rows[0]["wpdw"].ToString();
                        string strwpxdw = dt.Rows[0]["wpxdw"].ToString();
                        // A total of zero drops the row. Rows with no 耗材ID or no match in G_wpBF
                        // stay without prices.
                        if (count == 0)
                        {
                            RCdt.Rows.Remove(RCdt.Rows[i]);
                        }
                        else
                        {
                            // Unlike BuildTable, the amount is not split into large units; it is
                            // shown as the number followed by the small unit.
                            RCdt.Rows[i]["使用量"] = count + strwpxdw;
                            double costjhj = pricejhj / (DWsl * 1.0);
                            RCdt.Rows[i]["成本价小计"] = (costjhj * count).ToString();
                            double fc = pricechj / (DWsl * 1.0);
                            RCdt.Rows[i]["销售价小计"] = (fc * count).ToString();
                            RCdt.Rows[i]["利润"] = (double.Parse(RCdt.Rows[i]["销售价小计"].ToString()) - double.Parse(RCdt.Rows[i]["成本价小计"].ToString())).ToString();
                        }

                    }
                }


            }

        }
        /// <summary>
        /// Adds one 'arcfp' group to the row for its wpbh and date in RCdt, creating that row with
        /// 使用量 "0" if none exists. The amount is rs divided by the item's rc.
        /// </summary>
        public void AddTableRow(DataRow dr,ref DataTable RCdt)
        {
            DataRow newdr;
            // The lookup key is the wpbh plus check_time2 formatted as yyyy-MM-dd, so all groups
            // of one day for the same wpbh add to one row.
            DataRow[] xmdr = RCdt.Select(" 耗材ID='" + dr["wpbh"].ToString() + "' and 时间='" + DateTime.Parse(dr["check_time2"].ToString()).ToString("yyyy-MM-dd") + "'");
            if (xmdr.Length > 0)
            {
                newdr = xmdr[0];
            }
            else
            {
                newdr = RCdt.NewRow();
                newdr["时间"] = DateTime.Parse(dr["check_time2"].ToString()).ToString("yyyy-MM-dd");
                newdr["耗材ID"] = dr["wpbh"].ToString();
                newdr["使用量"] = "0";
                RCdt.Rows.Add(newdr);
            }

            //查询项目对于耗材使用的人次比例再相加
            DataTable dtxmdyhc = new G_xmdyhcBF().GetDataByXMBHAndWPBH(int.Parse(dr["item_id"].ToString()), dr["wpbh"].ToString());
            // Nothing is added when the item/wpbh lookup returns no row or its rc is not positive,
            // which also avoids division by zero.
            if (dtxmdyhc.Rows.Count > 0)
            {
                double rc = double.Parse(dtxmdyhc.Rows[0]["rc"].ToString());
                if (rc > 0)
                {
                    // The ratio is rounded to 2 decimals with midpoint away from zero, e.g. rs 1,
                    // rc 3 gives 0.33 and rs 3, rc 2 gives 1.5.
                    newdr["使用量"] = double.Parse(newdr["使用量"].ToString()) + Math.Round(double.Parse(dr["rs"].ToString()) / rc, 2, MidpointRounding.AwayFromZero);
                }
            }
        }
        /// <summary>
        /// Same filters as GetData but limited to sygzlxbs 'arcfp' with a non-null check_time. It
        /// returns one row per check_time2, item_id and wpbh, with rs as the row count.
        /// </summary>
        private DataTable GetARCData(string strGroup, DateTime StateDateTime, DateTime EndDateTime, string strArticle, string strInstrument)
        {
               // There is no ORDER BY here; AddTableRow finds rows by key, so the order of the
               // results does not matter.
               string sb = @"select item_id,wpbh,check_time2,count(wpbh) rs from v_goods_tj_check_items2 where sygzlxbs='arcfp' and check_time is not null and is_checked=1 and (is_giveup is null or is_giveup=0)  and check_time >= to_date('"
                + StateDateTime.ToString("yyyy-MM-dd") + @" 00:00:00 ','yyyy-mm-dd hh24:mi:ss') and check_time <=to_date('" + EndDateTime.ToString("yyyy-MM-dd")
                + @" 23:59:59','yyyy-mm-dd hh24:mi:ss') ";

               if (strGroup.Length > 0)
               {
                   if (strGroup == "7303")
                   {
                       sb = sb + @" and group_id is null";
                   }
                   else
                   {
                       sb = sb + @" and group_id in (" + strGroup + ")";
                   }
               }
               if (strArticle != "")
               {
                   sb = sb + @" and wpbh in (" + strArticle + ")";
               }
               if (strInstrument != "")
               {
                   sb = sb + @" and syyq in (" + strInstrument + ")";
               }

               // Grouping by check_time2 keeps separate counts per day, which AddTableRow needs
               // for its per-date rows.
               sb = sb + @" group by check_time2,item_id,wpbh ";
               return oda.ExecuteDataset(CommandType.Text, sb).Tables[0];

        }
        /// <summary>
        /// Adds each pending pair's KSL to the return_dt row for that wpbh on the given date. The
        /// date comes from the caller because the loop passes the date before it changes.
        /// </summary>
        private void AddBZK(string time)
        {
            for (int i = 0; i < table.Rows.Count; i++)
            {
                // The wpbh is wrapped in single quotes and the third argument is empty. Pairs with
                // no matching row add nothing.
                DataTable dtxmdyhc = new G_xmdyhcBF().GetDateByXMBHAndWPBHAndYQ(int.Parse(table.Rows[i]["item_id"].ToString()), "'" + table.Rows[i]["wpbh"].ToString() + "'", "");
                if (dtxmdyhc.Rows.Count > 0)
                {
                    // If no row for that wpbh and date exists yet, the KSL amount is dropped.
                    DataRow[] xmdr = return_dt.Select(" 耗材ID='"
                        + table.Rows[i]["wpbh"].ToString()
                        + "' and 时间='"+ DateTime.Parse(time).ToString("yyyy-MM-dd") +"'");
                    if (xmdr.Length > 0)
                    {
                        // 使用量 must still hold an integer string here. That holds because
                        // BuildTable, which adds unit text, runs only after all additions.
                        xmdr[0]["使用量"] = int.Parse(xmdr[0]["使用量"].ToString())
                            + BLLCommon.ChangeNumber(dtxmdyhc.Rows[0]["KSL"].ToString());
                    }
                }
            }
        }

        /// <summary>
        /// Same as AddBZK but matches by wpbh alone, for GetHCSYL's rows with no date.
        /// </summary>
        private void AddHZBZK()
        {
            for (int i = 0; i < table.Rows.Count; i++)
            {
                DataTable dtxmdyhc = new G_xmdyhcBF().GetDateByXMBHAndWPBHAndYQ(int.Parse(table.Rows[i]["item_id"].ToString()), "'" + table.Rows[i]["wpbh"].ToString() + "'", "");
                if (dtxmdyhc.Rows.Count > 0)
                {
                    // Table is still emptied at each date change, so a pair seen on several dates
                    // adds its KSL once per date.
                    DataRow[] xmdr = return_dt.Select(" 耗材ID='"
                        + table.Rows[i]["wpbh"].ToString()+"'");
                    if (xmdr.Length > 0)
                    {
                        xmdr[0]["使用量"] = int.Parse(xmdr[0]["使用量"].ToString())
                            + BLLCommon.ChangeNumber(dtxmdyhc.Rows[0]["KSL"].ToString());
                    }
                }
            }
        }
        /// <summary>
        /// Keeps table free of duplicates with a linear scan; a pair that is already present is
        /// ignored.
        /// </summary>
        private void AddTable(string item_id,string wpbh)
        {
            bool b_cz = false;
            for (int i = 0; i < table.Rows.Count; i++)
            {
                if (table.Rows[i]["item_id"].ToString()==item_id && table.Rows[i]["wpbh"].ToString() == wpbh)
                {
                    b_cz = true;
                    break;
                }
            }
            if (!b_cz)
            {
                DataRow dr = table.NewRow();
                dr["item_id"] = item_id;
                dr["wpbh"] = wpbh;
                table.Rows.Add(dr);
            }
        }

        /// <summary>
        /// Fills each return_dt row from G_wpBF and turns the integer 使用量 into unit text. Iterates
        /// backwards because zero-total rows are removed.
        /// </summary>
        private void BuildTable()
        {
            G_wpBF g_wpbf = new G_wpBF();
            for (int i = return_dt.Rows.Count-1; i >= 0; i--)
            {
                if (return_dt.Rows[i]["耗材ID"] != null && return_dt.Rows[i]["耗材ID"].ToString() != "")
                {
                    DataTable dt = g_wpbf.GetDateByWPBH(return_dt.Rows[i]["耗材ID"].ToString());
                    if (dt.Rows.Count > 0)
                    {
                        return_dt.Rows[i]["耗材名称"] = dt.Rows[0]["wpmc"].ToString();
                        return_dt.Rows[i]["成本价"] = dt.Rows[0]["JHJ"].ToString();
                        return_dt.Rows[i]["销售价"] = dt.Rows[0]["cHJ"].ToString();
                        return_dt.Rows[i]["大单位"] = dt.Rows[0]["WPDW"].ToString();
                        return_dt.Rows[i]["小单位"] = dt.Rows[0]["WPxDW"].ToString();
                        return_dt.Rows[i]["单位兑换"] = dt.Rows[0]["DWsl"].ToString();
                        return_dt.Rows[i]["排序"] = dt.Rows[0]["place"].ToString();
                        // A DWsl of zero or below becomes 1, so the division, modulo and
                        // price-per-small-unit steps below have a positive divisor.
                        int DWsl = BLLCommon.ChangeNumber(dt.Rows[0]["DWSL"].ToString());
                        if (DWsl <= 0) DWsl = 1;
                        double pricejhj = double.Parse(dt.Rows[0]["JHJ"].ToString());
                        double pricechj = double.Parse(dt.Rows[0]["cHJ"].ToString());
                        return_dt.Rows[i]["总用量"] = return_dt.Rows[i]["使用量"].ToString();
                        // The integer total in small units, read from the sums written by the
                        // create and add methods.
                        int count = BLLCommon.ChangeNumber(return_dt.Rows[i]["使用量"].ToString());
                        string strwpdw=dt.Rows[0]["wpdw"].ToString();
                        string strwpxdw = dt.Rows[0]["wpxdw"].ToString();
                        if (count == 0)
                        {
                            return_dt.Rows.Remove(return_dt.Rows[i]);
                        }
                        else
                        {
                            // Below one large unit, only small units are shown; e.g. DWsl 10 and
                            // count 7 gives "7" + wpxdw.
                            if (count < DWsl)
                            {
                                return_dt.Rows[i]["使用量"] = count + strwpxdw;
                            }
                            else
                            {
                                // Splits into whole large units and a remainder, e.g. count 23 and
                                // DWsl 10 gives a 2, b 3, shown as "2"+wpdw+"3"+wpxdw; count 20
                                // gives "2"+wpdw.
                                int a = count / DWsl;
                                int b = count % DWsl;
                                if (a > 0)
                                {
                                    if (b > 0)
                                    {
                                        return_dt.Rows[i]["使用量"] = a.ToString() + strwpdw + b.ToString() + strwpxdw;
                                    }
                                    else
                                    {
                                        return_dt.Rows[i]["使用量"] = a.ToString() + strwpdw;
                                    }
                                }
                                else
                                {
                                    return_dt.Rows[i]["使用量"] = b.ToString() + strwpxdw;
                                }
                            }
                            // Prices are per large unit, so each is divided by DWsl and multiplied
                            // by the small-unit count; e.g. JHJ 50, DWsl 10, count 23 gives a cost
                            // subtotal of 115.
                            double costjhj = pricejhj / (DWsl * 1.0);
                            return_dt.Rows[i]["成本价小计"] = (costjhj * count).ToString();
                            double fc = pricechj / (DWsl * 1.0);
                            return_dt.Rows[i]["销售价小计"] = (fc * count).ToString();
                            return_dt.Rows[i]["利润"] = 
                                (double.Parse(return_dt.Rows[i]["销售价小计"].ToString()) - double.Parse(return_dt.Rows[i]["成本价小计"].ToString())).ToString();
                        }
                        
                    }
                }


            }

        }
        /// <summary>
        /// Finds or creates the return_dt row for this wpbh and date, with 使用量 starting at "0",
        /// then adds syjl for the sygzlxbs kinds listed.
        /// </summary>
        private void CreateTable(DataRow dr)
        {

            DataRow newdr;
            DataRow[] xmdr = return_dt.Select(" 耗材ID='" + dr["wpbh"].ToString() + "' and 时间='" 
                + DateTime.Parse(dr["check_time2"].ToString()).ToString("yyyy-MM-dd") + "'");
            if (xmdr.Length > 0)
            {
                newdr = xmdr[0];
            }
            else
            {
                newdr = return_dt.NewRow();
                newdr["时间"] = DateTime.Parse(dr["check_time2"].ToString()).ToString("yyyy-MM-dd");
                newdr["耗材ID"] = dr["wpbh"].ToString();
                newdr["使用量"] = "0";
                return_dt.Rows.Add(newdr);
            }

            // The four listed kinds all add syjl. Any other kind still leaves a row with "0",
            // which BuildTable removes if G_wpBF knows the 耗材ID.
            switch (dr["sygzlxbs"].ToString())
            {
                case "shl":
                        newdr["使用量"] = BLLCommon.ChangeNumber(newdr["使用量"].ToString()) + BLLCommon.ChangeNumber(dr["syjl"].ToString());
                    break;
                case "ygldb":
                    newdr["使用量"] = BLLCommon.ChangeNumber(newdr["使用量"].ToString()) + BLLCommon.ChangeNumber(dr["syjl"].ToString());
                    break;
                case "nymlxgjl":
                    newdr["使用量"] = BLLCommon.ChangeNumber(newdr["使用量"].ToString()) + BLLCommon.ChangeNumber(dr["syjl"].ToString());
                    break;
                case "tsl":
                    newdr["使用量"] = BLLCommon.ChangeNumber(newdr["使用量"].ToString()) + BLLCommon.ChangeNumber(dr["syjl"].ToString());
                    break;
                default :
                    break;
            }
        }
        /// <summary>
        /// Adds ycsyjl to the row for ycwpbh on the row's date, creating that row with "0" if it is
        /// missing.
        /// </summary>
        private void CreateYC(DataRow dr)
        {
            int cs = 1;

            DataRow newdr;
            DataRow[] xmdr = return_dt.Select(" 耗材ID='" + dr["ycwpbh"].ToString() + "' and 时间='"
                + DateTime.Parse(dr["check_time2"].ToString()).ToString("yyyy-MM-dd") + "' ");
            if (xmdr.Length > 0)
            {
                newdr = xmdr[0];
            }
            else
            {
                newdr = return_dt.NewRow();
                newdr["时间"] = DateTime.Parse(dr["check_time2"].ToString()).ToString("yyyy-MM-dd");
                newdr["耗材ID"] = dr["ycwpbh"].ToString();
                newdr["使用量"] = "0";
                return_dt.Rows.Add(newdr);
            }

            // cs is fixed at 1, so ycsl is simply ycsyjl.
            int ycsl = BLLCommon.ChangeNumber(dr["ycsyjl"].ToString())*cs;
            newdr["使用量"] = BLLCommon.ChangeNumber(newdr["使用量"].ToString()) + ycsl;
        }

        /// <summary>
        /// Same flow as GetMRHCSYL but totals each 耗材ID over the whole range, leaves 时间 empty and
        /// has no 'arcfp' part.
        /// </summary>
        public DataTable GetHCSYL(string strGroup, DateTime StateDateTime, DateTime EndDateTime, string strArticle, string strInstrument)
        {
            GetData(strGroup, StateDateTime, EndDateTime, strArticle, strInstrument);
            string time = "";
            if (distinct_dt.Rows.Count > 0)
            {
                time = distinct_dt.Rows[0]["check_time2"].ToString();
            }
            string cid = "";
            string com_id = "";
            string wpbh = "";

            for (int i = 0; i < distinct_dt.Rows.Count; i++)
            {
                if (cid != distinct_dt.Rows[i]["cid"].ToString() || com_id != distinct_dt.Rows[i]["com_id"].ToString() || wpbh != distinct_dt.Rows[i]["wpbh"].ToString())
                {
                    if (time != distinct_dt.Rows[i]["check_time2"].ToString())
                    {
                        // The pairs are still added per date so that the pair deduplication in
                        // table restarts each day, even though the rows are not split by date.
                        AddHZBZK();
                        time = distinct_dt.Rows[i]["check_time2"].ToString();
                        table.Rows.Clear();
                    }
                    CreateHZTable(distinct_dt.Rows[i]);
                    cid = distinct_dt.Rows[i]["cid"].ToString();
                    com_id = distinct_dt.Rows[i]["com_id"].ToString();
                    wpbh = distinct_dt.Rows[i]["wpbh"].ToString();

                    if (distinct_dt.Rows[i]["sygzlxbs"].ToString() == "ygldb" || distinct_dt.Rows[i]["sygzlxbs"].ToString() == "tsl")
                        AddTable(distinct_dt.Rows[i]["item_id"].ToString(), distinct_dt.Rows[i]["wpbh"].ToString());
                }
                if (distinct_dt.Rows[i]["YCWPBH"] != null && distinct_dt.Rows[i]["YCWPBH"].ToString() != "" && BLLCommon.ChangeNumber(distinct_dt.Rows[i]["check_result_flag_id"].ToString()) > 1)
                {
                    CreateHZYC(distinct_dt.Rows[i]);
                }
            }
            if (table.Rows.Count > 0)
                AddHZBZK();

            BuildTable();
            // Only the DefaultView is sorted, by 排序 alone since no row has a 时间.
            return_dt.DefaultView.Sort = "排序";
            return return_dt;
            
        }
        /// <summary>
        /// Like CreateTable but looks up and creates the row by wpbh alone, so every date sums into
        /// one row.
        /// </summary>
        private void CreateHZTable(DataRow dr)
        {

            DataRow newdr;
            DataRow[] xmdr = return_dt.Select(" 耗材ID='" + dr["wpbh"].ToString() + "'");
            if (xmdr.Length > 0)
            {
                newdr = xmdr[0];
            }
            else
            {
                newdr = return_dt.NewRow();

                newdr["耗材ID"] = dr["wpbh"].ToString();
                newdr["使用量"] = "0";
                return_dt.Rows.Add(newdr);
            }

            switch (dr["sygzlxbs"].ToString())
            {
                case "shl":
                    
                        newdr["使用量"] = BLLCommon.ChangeNumber(newdr["使用量"].ToString()) + BLLCommon.ChangeNumber(dr["syjl"].ToString());
                 
                    break;
                case "ygldb":
                    newdr["使用量"] = BLLCommon.ChangeNumber(newdr["使用量"].ToString()) + BLLCommon.ChangeNumber(dr["syjl"].ToString());
                    break;
                case "nymlxgjl":
                    newdr["使用量"] = BLLCommon.ChangeNumber(newdr["使用量"].ToString()) + BLLCommon.ChangeNumber(dr["syjl"].ToString());
                    break;
                case "tsl":
                    newdr["使用量"] = BLLCommon.ChangeNumber(newdr["使用量"].ToString()) + BLLCommon.ChangeNumber(dr["syjl"].ToString());
                    break;

                default:
                    break;
            }
        }
        /// <summary>
        /// Like CreateYC but keyed by ycwpbh alone, with no date.
        /// </summary>
        private void CreateHZYC(DataRow dr)
        {
            int cs = 1;

            DataRow newdr;
            // A row that CreateHZTable created for the same code is reused, so both sources add to
            // one total.
            DataRow[] xmdr = return_dt.Select(" 耗材ID='" + dr["ycwpbh"].ToString() + "'");
            if (xmdr.Length > 0)
            {
                newdr = xmdr[0];
            }
            else
            {
                newdr = return_dt.NewRow();

                newdr["耗材ID"] = dr["ycwpbh"].ToString();
                newdr["使用量"] = "0";
                return_dt.Rows.Add(newdr);
            }

            int ycsl = BLLCommon.ChangeNumber(dr["ycsyjl"].ToString()) * cs;
            newdr["使用量"] = BLLCommon.ChangeNumber(newdr["使用量"].ToString()) + ycsl;
        }
    }
}
