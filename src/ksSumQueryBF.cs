/*
 * Searches department summary records in v_fendavio_ksSumQuery and returns one row per department
 * and barcode pair, with all of that pair's summaries numbered and joined into the 小结 column. Each
 * public method adds a where condition for every non-empty filter argument, runs the SQL through
 * the QueryBF instance, and then merges the result in memory with the same loop. The later
 * overloads add a phone subquery, a customer-code filter and a raw instr fragment. The Ywy
 * variants limit rows to one worker's registrations, and the Pici variants join registrations to a
 * list of batches.
 */
using System;
using System.Linq;
using System.Data;

namespace CheckUpBF
{
    /// <summary>
    /// 科室小结查询管理类
    /// </summary>
    public class ksSumQueryBF
    {
        /// <summary>
        /// Runs each SQL string built in this class and returns the rows as a DataTable. It is
        /// created once in the constructor and reused by every query method.
        /// </summary>
        QueryBF query;

        Common.Tools tools;

        /// <summary>
        /// Initializes a new instance of the <see cref="ksSumQueryBF"/> class.
        /// </summary>
        public ksSumQueryBF()
        {
            // Both helpers are created per instance, so no query method has to check them for null
            // before use.
            query = new QueryBF();
            tools = new Common.Tools();
        }

        /// <summary>
        /// Doubles each single quote, which is how SQL writes a quote inside a quoted literal, so
        /// a'b becomes a''b. A null value is returned unchanged, and the caller then concatenates
        /// it as an empty string.
        /// </summary>
        private static string Esc(string value)
        {
            return value == null ? value : value.Replace("'", "''");
        }

        /// <summary>
        /// 获取科室小结信息(对小结进行了整理)
        /// </summary>
        /// <param name="ksIDString">检查科室编码，用","分隔</param>
        /// <param name="pym">拼音码</param>
        /// <param name="barcode">条码号</param>
        /// <param name="danWeiIDString">所属单位编码，用","分隔</param>
        /// <param name="groupIDString">体检团队编码，用","分隔</param>
        /// <param name="regDateDown">登记时间起</param>
        /// <param name="regDateUp">登记时间终止</param>
        /// <param name="sumDateDown">小结时间起</param>
        /// <param name="sumDateUp">小结时间终止</param>
        /// <param name="sum">小结内容（模糊匹配）</param>
        /// <returns>科室小结信息</returns>
        public DataTable GetSum(string ksIDString, string pym, string barcode, string danWeiIDString, string groupIDString,
                                string regDateDown, string regDateUp, string sumDateDown, string sumDateUp, string sum)
        {
            // The merge loop below reads and writes columns by these Chinese aliases, so renaming
            // an alias means changing the loop too. The "where 1=1" lets every filter start with
            // "and", whichever filters are present.
            string sql = "select barcode as 预约单号,name as 姓名,sex_name as 性别,reg_age as 登记时年龄,ksName as 科室,sum_content as 小结, get_group_all_name_by_id(danWeiID) as 所属单位, get_group_all_name_by_id(group_id) as 体检跟随团体,ccode as 客户编号,ksid,reg_id from v_fendavio_ksSumQuery where 1=1";


            // A filter is skipped only when its argument equals "". A null argument is not
            // skipped, and a null pym throws in ToUpper. Date arguments must be in yyyy-MM-dd form
            // to match the to_date mask.
            if (regDateDown != "")
            {
                // The lower bound gets 00:00:00 and the upper bound gets 23:59:59, so a day-only
                // range includes both end days in full. Passing the same day as both bounds
                // selects that single day.
                string down = Esc(regDateDown) + " 00:00:00";
                sql += " and (reg_date >= to_date('" + down + "','yyyy-MM-dd hh24:mi:ss'))";
            }
            if (regDateUp != "")
            {
                string up = Esc(regDateUp) + " 23:59:59";
                sql += " and (reg_date <=  to_date('" + up + "','yyyy-MM-dd hh24:mi:ss'))";
            }
            if (sumDateDown != "")
            {
                string down = Esc(sumDateDown) + " 00:00:00";
                sql += " and (sum_date >= to_date('" + down + "','yyyy-MM-dd hh24:mi:ss'))";
            }
            if (sumDateUp != "")
            {
                string up = Esc(sumDateUp) + " 23:59:59";
                sql += " and (sum_date <=  to_date('" + up + "','yyyy-MM-dd hh24:mi:ss'))";
            }
            if (pym != "")
            {
                // The input is upper-cased before matching, and the % on both sides finds the text
                // anywhere in PYM.
                sql += " and PYM like '%" + Esc(pym.ToUpper()) + "%' ";
            }
            if (barcode != "")
            {
                // Barcode is an exact match, unlike the other text filters, which use like.
                sql += " and barcode='" + Esc(barcode) + "' ";
            }
            if (danWeiIDString != "")
            {
                // The ID list goes into in(...) as given, so it must already be a SQL value list
                // such as 1,2,3. An empty string skips the filter; it does not match nothing.
                sql += "and danWeiID in (" + danWeiIDString + ")";
            }
            if (groupIDString != "")
            {
                sql += " and group_id in (" + groupIDString + ") ";
            }
            if (ksIDString != "")
            {
                sql += " and ksID in (" + ksIDString + ")";
            }
            if (sum != "")
            {
                sql += " and sum_content like '%" + Esc(sum) + "%' ";
            }
            // Rows are sorted by ksID and then barcode. Because each pair is emitted at its first
            // row, this sort sets the order of pairs in the result.
            sql += "order by ksID,barcode";

            // Holds one row per summary record, so a pair with several summaries appears several
            // times here.
            DataTable Table = query.GetTable(sql);

            // Clone copies the column layout without any rows, giving an empty table of the same
            // shape to receive the merged rows.
            DataTable TableTemp = Table.Clone();
            // Holds the "ksid#barcode" keys of pairs already emitted. For example, ksid 3 and
            // barcode B7 give "3#B7", and any later row with that key is skipped.
            System.Collections.ArrayList IDList = new System.Collections.ArrayList();

            for (int i = 0; i < Table.Rows.Count; i++)
            {
                DataRow TR = TableTemp.NewRow();
                // Convert.ToInt32 throws if ksID is DBNull.
                int ksid = System.Convert.ToInt32(Table.Rows[i]["ksID"]);
                string barocode = Table.Rows[i]["预约单号"].ToString();
                if (IDList.Contains(ksid + "#" + barocode))
                {
                    continue;
                }
                // Only these columns are copied from the first row of the pair. ksid is not set,
                // so the merged row keeps that column's default. 小结 is filled below from every row
                // of the pair.
                TR["客户编号"] = Table.Rows[i]["客户编号"].ToString();
                TR["预约单号"] = Table.Rows[i]["预约单号"].ToString();
                TR["姓名"] = Table.Rows[i]["姓名"].ToString();
                TR["性别"] = Table.Rows[i]["性别"].ToString();
                TR["登记时年龄"] = Table.Rows[i]["登记时年龄"].ToString();
                TR["所属单位"] = Table.Rows[i]["所属单位"].ToString();
                TR["体检跟随团体"] = Table.Rows[i]["体检跟随团体"].ToString();
                TR["科室"] = Table.Rows[i]["科室"].ToString();
                TR["reg_id"] = Table.Rows[i]["reg_id"].ToString();

                // Select gathers every row of the pair, including the current one, so the array
                // holds at least one row.
                DataRow[] sumArr = Table.Select("ksID = " + ksid + " and 预约单号 = '" + barocode + "'");
                if (sumArr.Length != 0)
                {
                    string tsum = "";
                    for (int j = 0; j < sumArr.Length; j++)
                    {
                        // Each summary is prefixed with its 1-based position and followed by a
                        // newline. Two rows with summaries x and y give "[1]x\n[2]y\n".
                        tsum = tsum + "[" + (j + 1) + "]" + sumArr[j]["小结"].ToString() + "\n";
                    }
                    TR["小结"] = tsum;
                }
                // The key is recorded only after the row is added, so the first row of each pair
                // is the one that gets merged.
                TableTemp.Rows.Add(TR);
                IDList.Add(ksid + "#" + barocode);
            }

            return TableTemp;

        }

        /// <summary>
        /// Runs the same search and merge as the first GetSum, and adds a 电话 column, a partial
        /// ccode filter and a caller-supplied instr fragment appended to the where clause.
        /// </summary>
        public DataTable GetSum(string instr, string ksIDString, string pym, string barcode, string danWeiIDString, string groupIDString,
                                string regDateDown, string regDateUp, string sumDateDown, string sumDateUp, string sum, string ccode)
        {
            // The 电话 subquery looks at the person's contact rows of type 1 or 2 that have content.
            // rownum = 1 keeps at most one of them, with no ordering, so when there are several,
            // which phone appears is not fixed. When there are none, the value is empty.
            string sql = "select barcode as 预约单号,name as 姓名,sex_name as 性别,reg_age as 登记时年龄,(select content from kh_client_contact where (contact_type_id=2 or contact_type_id = 1) and content is not null and cid= v_fendavio_ksSumQuery.cid and rownum = 1) as 电话,  ksName as 科室,sum_content as 小结, get_group_all_name_by_id(danWeiID) as 所属单位, get_group_all_name_by_id(group_id) as 体检跟随团体,ccode as 客户编号,ksid,reg_id from v_fendavio_ksSumQuery where 1=1";

            if (regDateDown != "")
            {
                string down = Esc(regDateDown) + " 00:00:00";
                sql += " and (reg_date >= to_date('" + down + "','yyyy-MM-dd hh24:mi:ss'))";
            }
            if (regDateUp != "")
            {
                string up = Esc(regDateUp) + " 23:59:59";
                sql += " and (reg_date <=  to_date('" + up + "','yyyy-MM-dd hh24:mi:ss'))";
            }
            if (sumDateDown != "")
            {
                string down = Esc(sumDateDown) + " 00:00:00";
                sql += " and (sum_date >= to_date('" + down + "','yyyy-MM-dd hh24:mi:ss'))";
            }
            if (sumDateUp != "")
            {
                string up = Esc(sumDateUp) + " 23:59:59";
                sql += " and (sum_date <=  to_date('" + up + "','yyyy-MM-dd hh24:mi:ss'))";
            }
            if (pym != "")
            {
                // Same rule as in the first overload: the text is upper-cased and matched anywhere
                // in PYM.
                sql += " and PYM like '%" + Esc(pym.ToUpper()) + "%' ";
            }
            if (barcode != "")
            {
                sql += " and barcode='" + Esc(barcode) + "' ";
            }
            if (danWeiIDString != "")
            {
                sql += "and danWeiID in (" + danWeiIDString + ")";
            }
            if (groupIDString != "")
            {
                sql += " and group_id in (" + groupIDString + ") ";
            }
            if (ksIDString != "")
            {
                sql += " and ksID in (" + ksIDString + ")";
            }
            if (sum != "")
            {
                sql += " and sum_content like '%" + Esc(sum) + "%' ";
            }
            if (ccode != "")
            {
                // ccode is a partial match, so 12 also finds 0123.
                sql += " and ccode like '%" + Esc(ccode) + "%'";
            }
            // instr is appended verbatim after the other conditions and just before order by. It
            // must therefore be empty or text that continues the where clause, for example
            // starting with " and".
            sql += instr;
            sql += "order by ksID,barcode";

            DataTable Table = query.GetTable(sql);

            // The merge from here on matches the first overload, with one extra copied column.
            DataTable TableTemp = Table.Clone();
            System.Collections.ArrayList IDList = new System.Collections.ArrayList();

            for (int i = 0; i < Table.Rows.Count; i++)
            {
                DataRow TR = TableTemp.NewRow();
                int ksid = System.Convert.ToInt32(Table.Rows[i]["ksID"]);
                string barocode = Table.Rows[i]["预约单号"].ToString();
                if (IDList.Contains(ksid + "#" + barocode))
                {
                    continue;
                }
                TR["客户编号"] = Table.Rows[i]["客户编号"].ToString();
                TR["预约单号"] = Table.Rows[i]["预约单号"].ToString();
                TR["姓名"] = Table.Rows[i]["姓名"].ToString();
                TR["性别"] = Table.Rows[i]["性别"].ToString();
                TR["登记时年龄"] = Table.Rows[i]["登记时年龄"].ToString();
                // This copy works because this overload's SQL selects 电话; the first overload's
                // query has no such column.
                TR["电话"] = Table.Rows[i]["电话"].ToString();
                TR["所属单位"] = Table.Rows[i]["所属单位"].ToString();
                TR["体检跟随团体"] = Table.Rows[i]["体检跟随团体"].ToString();
                TR["科室"] = Table.Rows[i]["科室"].ToString();
                TR["reg_id"] = Table.Rows[i]["reg_id"].ToString();

                DataRow[] sumArr = Table.Select("ksID = " + ksid + " and 预约单号 = '" + barocode + "'");
                if (sumArr.Length != 0)
                {
                    string tsum = "";
                    for (int j = 0; j < sumArr.Length; j++)
                    {
                        // Produces the same numbered format as the first overload, in the order
                        // Select returns the pair's rows.
                        tsum = tsum + "[" + (j + 1) + "]" + sumArr[j]["小结"].ToString() + "\n";
                    }
                    TR["小结"] = tsum;
                }
                TableTemp.Rows.Add(TR);
                IDList.Add(ksid + "#" + barocode);
            }

            return TableTemp;

        }

        /// <summary>
        /// 检验员
        /// </summary>
        public DataTable GetSum_Ywy(string instr, string ksIDString, string pym, string barcode, string danWeiIDString, string groupIDString,
                        string regDateDown, string regDateUp, string sumDateDown, string sumDateUp, string sum, string ccode, int workId)
        {
            // Selects the same columns as the second GetSum, so the merge loop below is identical
            // to that overload's.
            string sql = "select barcode as 预约单号,name as 姓名,sex_name as 性别,reg_age as 登记时年龄,(select content from kh_client_contact where (contact_type_id=2 or contact_type_id = 1) and content is not null and cid= v_fendavio_ksSumQuery.cid and rownum = 1) as 电话,  ksName as 科室,sum_content as 小结, get_group_all_name_by_id(danWeiID) as 所属单位, get_group_all_name_by_id(group_id) as 体检跟随团体,ccode as 客户编号,ksid,reg_id from v_fendavio_ksSumQuery where 1=1";
            // Keeps only registrations whose clerk_code in tj_reg_clerk equals the worker_name of
            // the jb_worker_lst row with worker_id = workId. workId is an int, so it is written as
            // a plain number. If no worker has that id, the comparison is against null and no row
            // qualifies. Oracle raises an error if more than one worker row matches, because =
            // expects a single-row subquery.
            sql += string.Format(@" and reg_id in (select reg_id from tj_reg_clerk u where u.clerk_code=(select t.worker_name from jb_worker_lst t where t.worker_id={0}))  ",workId);
            if (regDateDown != "")
            {
                string down = Esc(regDateDown) + " 00:00:00";
                sql += " and (reg_date >= to_date('" + down + "','yyyy-MM-dd hh24:mi:ss'))";
            }
            if (regDateUp != "")
            {
                string up = Esc(regDateUp) + " 23:59:59";
                sql += " and (reg_date <=  to_date('" + up + "','yyyy-MM-dd hh24:mi:ss'))";
            }
            if (sumDateDown != "")
            {
                string down = Esc(sumDateDown) + " 00:00:00";
                sql += " and (sum_date >= to_date('" + down + "','yyyy-MM-dd hh24:mi:ss'))";
            }
            if (sumDateUp != "")
            {
                string up = Esc(sumDateUp) + " 23:59:59";
                sql += " and (sum_date <=  to_date('" + up + "','yyyy-MM-dd hh24:mi:ss'))";
            }
            // The remaining filters follow the worker condition and behave exactly as in the
            // second overload.
            if (pym != "")
            {
                sql += " and PYM like '%" + Esc(pym.ToUpper()) + "%' ";
            }
            if (barcode != "")
            {
                sql += " and barcode='" + Esc(barcode) + "' ";
            }
            if (danWeiIDString != "")
            {
                sql += "and danWeiID in (" + danWeiIDString + ")";
            }
            if (groupIDString != "")
            {
                sql += " and group_id in (" + groupIDString + ") ";
            }
            if (ksIDString != "")
            {
                sql += " and ksID in (" + ksIDString + ")";
            }
            if (sum != "")
            {
                sql += " and sum_content like '%" + Esc(sum) + "%' ";
            }
            if (ccode != "")
            {
                sql += " and ccode like '%" + Esc(ccode) + "%'";
            }
            // As in the second overload, instr must be empty or continue the where clause.
            sql += instr;
            sql += "order by ksID,barcode";

            // The result holds only the given worker's registrations, with one row per summary,
            // before merging.
            DataTable Table = query.GetTable(sql);

            DataTable TableTemp = Table.Clone();
            System.Collections.ArrayList IDList = new System.Collections.ArrayList();

            for (int i = 0; i < Table.Rows.Count; i++)
            {
                DataRow TR = TableTemp.NewRow();
                int ksid = System.Convert.ToInt32(Table.Rows[i]["ksID"]);
                string barocode = Table.Rows[i]["预约单号"].ToString();
                // A pair is skipped once emitted, so each department and barcode appears once in
                // the result.
                if (IDList.Contains(ksid + "#" + barocode))
                {
                    continue;
                }
                TR["客户编号"] = Table.Rows[i]["客户编号"].ToString();
                TR["预约单号"] = Table.Rows[i]["预约单号"].ToString();
                TR["姓名"] = Table.Rows[i]["姓名"].ToString();
                TR["性别"] = Table.Rows[i]["性别"].ToString();
                TR["登记时年龄"] = Table.Rows[i]["登记时年龄"].ToString();
                // The phone copied here is whichever contact row the subquery picked for this
                // person.
                TR["电话"] = Table.Rows[i]["电话"].ToString();
                TR["所属单位"] = Table.Rows[i]["所属单位"].ToString();
                TR["体检跟随团体"] = Table.Rows[i]["体检跟随团体"].ToString();
                TR["科室"] = Table.Rows[i]["科室"].ToString();
                TR["reg_id"] = Table.Rows[i]["reg_id"].ToString();

                DataRow[] sumArr = Table.Select("ksID = " + ksid + " and 预约单号 = '" + barocode + "'");
                if (sumArr.Length != 0)
                {
                    string tsum = "";
                    for (int j = 0; j < sumArr.Length; j++)
                    {
                        // Numbering restarts at [1] for every pair.
                        tsum = tsum + "[" + (j + 1) + "]" + sumArr[j]["小结"].ToString() + "\n";
                    }
                    TR["小结"] = tsum;
                }
                TableTemp.Rows.Add(TR);
                IDList.Add(ksid + "#" + barocode);
            }

            return TableTemp;

        }


        /// <summary>
        /// 按批次查询科室小结
        /// </summary>
        public DataTable GetSum_Pici(string instr, string ksIDString, string pym, string barcode, string danWeiIDString, string groupIDString,
                                string regDateDown, string regDateUp, string sumDateDown, string sumDateUp, string sum, string ccode, string strPiciList)
        {
            // The inner join keeps only summaries whose reg_id is linked in tt_gr_batchl_reg to a
            // batch listed in strPiciList, which goes into in(...) verbatim. An empty strPiciList
            // produces in(), which the database rejects. reg_id is qualified because both sources
            // have that column.
            string sql = @"select barcode as 预约单号,name as 姓名,sex_name as 性别,reg_age as 登记时年龄,
                         (select content from kh_client_contact where (contact_type_id=2 or contact_type_id = 1) and content is not null and cid= v_fendavio_ksSumQuery.cid and rownum = 1) as 电话,  
                         ksName as 科室,sum_content as 小结, get_group_all_name_by_id(danWeiID) as 所属单位, get_group_all_name_by_id(group_id) as 体检跟随团体,ccode as 客户编号,
                         ksid,v_fendavio_ksSumQuery.reg_id from v_fendavio_ksSumQuery 
                           inner join tt_gr_batchl_reg  on  v_fendavio_ksSumQuery.Reg_Id = tt_gr_batchl_reg.Reg_Id 
                           where 1=1 
                           and tt_gr_batchl_reg.gr_batch_id in("+ strPiciList + ") ";

            // Date, text and ID filters follow the batch condition and behave as in the second
            // overload.
            if (regDateDown != "")
            {
                string down = Esc(regDateDown) + " 00:00:00";
                sql += " and (reg_date >= to_date('" + down + "','yyyy-MM-dd hh24:mi:ss'))";
            }
            if (regDateUp != "")
            {
                string up = Esc(regDateUp) + " 23:59:59";
                sql += " and (reg_date <=  to_date('" + up + "','yyyy-MM-dd hh24:mi:ss'))";
            }
            if (sumDateDown != "")
            {
                string down = Esc(sumDateDown) + " 00:00:00";
                sql += " and (sum_date >= to_date('" + down + "','yyyy-MM-dd hh24:mi:ss'))";
            }
            if (sumDateUp != "")
            {
                string up = Esc(sumDateUp) + " 23:59:59";
                sql += " and (sum_date <=  to_date('" + up + "','yyyy-MM-dd hh24:mi:ss'))";
            }
            if (pym != "")
            {
                sql += " and PYM like '%" + Esc(pym.ToUpper()) + "%' ";
            }
            if (barcode != "")
            {
                sql += " and barcode='" + Esc(barcode) + "' ";
            }
            if (danWeiIDString != "")
            {
                sql += "and danWeiID in (" + danWeiIDString + ")";
            }
            if (groupIDString != "")
            {
                sql += " and group_id in (" + groupIDString + ") ";
            }
            if (ksIDString != "")
            {
                sql += " and ksID in (" + ksIDString + ")";
            }
            if (sum != "")
            {
                sql += " and sum_content like '%" + Esc(sum) + "%' ";
            }
            if (ccode != "")
            {
                sql += " and ccode like '%" + Esc(ccode) + "%'";
            }
            // instr comes after the batch and other filters, and only its own text decides how it
            // combines with them.
            sql += instr;
            sql += "order by ksID,barcode";

            // If a reg_id belongs to several listed batches, the join repeats its rows. Select
            // then gathers every copy, so the same summary is numbered more than once.
            DataTable Table = query.GetTable(sql);

            DataTable TableTemp = Table.Clone();
            System.Collections.ArrayList IDList = new System.Collections.ArrayList();

            for (int i = 0; i < Table.Rows.Count; i++)
            {
                DataRow TR = TableTemp.NewRow();
                int ksid = System.Convert.ToInt32(Table.Rows[i]["ksID"]);
                string barocode = Table.Rows[i]["预约单号"].ToString();
                // Deduplication is by department and barcode only, so rows repeated by the join
                // still collapse into one output row per pair.
                if (IDList.Contains(ksid + "#" + barocode))
                {
                    continue;
                }
                TR["客户编号"] = Table.Rows[i]["客户编号"].ToString();
                TR["预约单号"] = Table.Rows[i]["预约单号"].ToString();
                TR["姓名"] = Table.Rows[i]["姓名"].ToString();
                TR["性别"] = Table.Rows[i]["性别"].ToString();
                TR["登记时年龄"] = Table.Rows[i]["登记时年龄"].ToString();
                TR["电话"] = Table.Rows[i]["电话"].ToString();
                TR["所属单位"] = Table.Rows[i]["所属单位"].ToString();
                TR["体检跟随团体"] = Table.Rows[i]["体检跟随团体"].ToString();
                TR["科室"] = Table.Rows[i]["科室"].ToString();
                TR["reg_id"] = Table.Rows[i]["reg_id"].ToString();

                // Collects all rows for the pair, including any copies produced by the join, which
                // then appear as separate numbered entries.
                DataRow[] sumArr = Table.Select("ksID = " + ksid + " and 预约单号 = '" + barocode + "'");
                if (sumArr.Length != 0)
                {
                    string tsum = "";
                    for (int j = 0; j < sumArr.Length; j++)
                    {
                        tsum = tsum + "[" + (j + 1) + "]" + sumArr[j]["小结"].ToString() + "\n";
                    }
                    TR["小结"] = tsum;
                }
                TableTemp.Rows.Add(TR);
                IDList.Add(ksid + "#" + barocode);
            }

            return TableTemp;

        }

        /// <summary>
        /// 按批次查询科室小结，检验员
        /// </summary>
        public DataTable GetSum_Pici_Ywy(string instr, string ksIDString, string pym, string barcode, string danWeiIDString, string groupIDString,
                                string regDateDown, string regDateUp, string sumDateDown, string sumDateUp, string sum, string ccode, string strPiciList, int workId)
        {
            // Combines the batch join of GetSum_Pici with the worker restriction of GetSum_Ywy,
            // with the same columns and the same merge.
            string sql = @"select barcode as 预约单号,name as 姓名,sex_name as 性别,reg_age as 登记时年龄,
                         (select content from kh_client_contact where (contact_type_id=2 or contact_type_id = 1) and content is not null and cid= v_fendavio_ksSumQuery.cid and rownum = 1) as 电话,  
                         ksName as 科室,sum_content as 小结, get_group_all_name_by_id(danWeiID) as 所属单位, get_group_all_name_by_id(group_id) as 体检跟随团体,ccode as 客户编号,
                         ksid,v_fendavio_ksSumQuery.reg_id from v_fendavio_ksSumQuery 
                           inner join tt_gr_batchl_reg  on  v_fendavio_ksSumQuery.Reg_Id = tt_gr_batchl_reg.Reg_Id 
                           where 1=1 
                           and tt_gr_batchl_reg.gr_batch_id in(" + strPiciList + ") ";
            // reg_id is qualified here because the join brings in a second reg_id column;
            // GetSum_Ywy has no join and needs no qualifier. The condition is the same: only
            // registrations whose clerk_code matches the worker_name of worker workId.
            sql += string.Format(@" and v_fendavio_ksSumQuery.reg_id in (select reg_id from tj_reg_clerk u where u.clerk_code=(select t.worker_name from jb_worker_lst t where t.worker_id={0}))  ", workId);
            // A row must satisfy the batch list, the worker condition and every non-empty filter
            // below.
            if (regDateDown != "")
            {
                string down = Esc(regDateDown) + " 00:00:00";
                sql += " and (reg_date >= to_date('" + down + "','yyyy-MM-dd hh24:mi:ss'))";
            }
            if (regDateUp != "")
            {
                string up = Esc(regDateUp) + " 23:59:59";
                sql += " and (reg_date <=  to_date('" + up + "','yyyy-MM-dd hh24:mi:ss'))";
            }
            if (sumDateDown != "")
            {
                string down = Esc(sumDateDown) + " 00:00:00";
                sql += " and (sum_date >= to_date('" + down + "','yyyy-MM-dd hh24:mi:ss'))";
            }
            if (sumDateUp != "")
            {
                string up = Esc(sumDateUp) + " 23:59:59";
                sql += " and (sum_date <=  to_date('" + up + "','yyyy-MM-dd hh24:mi:ss'))";
            }
            if (pym != "")
            {
                sql += " and PYM like '%" + Esc(pym.ToUpper()) + "%' ";
            }
            if (barcode != "")
            {
                sql += " and barcode='" + Esc(barcode) + "' ";
            }
            if (danWeiIDString != "")
            {
                sql += "and danWeiID in (" + danWeiIDString + ")";
            }
            if (groupIDString != "")
            {
                sql += " and group_id in (" + groupIDString + ") ";
            }
            if (ksIDString != "")
            {
                sql += " and ksID in (" + ksIDString + ")";
            }
            if (sum != "")
            {
                sql += " and sum_content like '%" + Esc(sum) + "%' ";
            }
            if (ccode != "")
            {
                sql += " and ccode like '%" + Esc(ccode) + "%'";
            }
            // instr is added last among the conditions, under the same rule as in the other
            // overloads.
            sql += instr;
            sql += "order by ksID,barcode";

            // Holds one row per summary for the chosen batches and worker, possibly repeated when
            // a registration sits in several of the batches.
            DataTable Table = query.GetTable(sql);

            DataTable TableTemp = Table.Clone();
            System.Collections.ArrayList IDList = new System.Collections.ArrayList();

            for (int i = 0; i < Table.Rows.Count; i++)
            {
                DataRow TR = TableTemp.NewRow();
                int ksid = System.Convert.ToInt32(Table.Rows[i]["ksID"]);
                string barocode = Table.Rows[i]["预约单号"].ToString();
                // Skips rows whose department and barcode pair has already been emitted.
                if (IDList.Contains(ksid + "#" + barocode))
                {
                    continue;
                }
                TR["客户编号"] = Table.Rows[i]["客户编号"].ToString();
                TR["预约单号"] = Table.Rows[i]["预约单号"].ToString();
                TR["姓名"] = Table.Rows[i]["姓名"].ToString();
                TR["性别"] = Table.Rows[i]["性别"].ToString();
                TR["登记时年龄"] = Table.Rows[i]["登记时年龄"].ToString();
                TR["电话"] = Table.Rows[i]["电话"].ToString();
                TR["所属单位"] = Table.Rows[i]["所属单位"].ToString();
                TR["体检跟随团体"] = Table.Rows[i]["体检跟随团体"].ToString();
                TR["科室"] = Table.Rows[i]["科室"].ToString();
                TR["reg_id"] = Table.Rows[i]["reg_id"].ToString();

                // Gathers every row of the current pair so their summaries can be numbered
                // together.
                DataRow[] sumArr = Table.Select("ksID = " + ksid + " and 预约单号 = '" + barocode + "'");
                if (sumArr.Length != 0)
                {
                    string tsum = "";
                    for (int j = 0; j < sumArr.Length; j++)
                    {
                        // Numbered entries are joined with newlines, so a pair with three
                        // summaries yields three lines in 小结.
                        tsum = tsum + "[" + (j + 1) + "]" + sumArr[j]["小结"].ToString() + "\n";
                    }
                    TR["小结"] = tsum;
                }
                TableTemp.Rows.Add(TR);
                IDList.Add(ksid + "#" + barocode);
            }

            // Returns the merged table with the query's column layout, one row per department and
            // barcode pair.
            return TableTemp;

        }


    }
}
