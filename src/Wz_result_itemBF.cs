/*
 * Reads, writes and searches per-registration question results in wz_result_item, and for
 * registrations with jglx 72 also copies them into abnormal-record and health-check item tables.
 * Single result rows go through the ins_wz_result_item stored procedure on the shared
 * OracleDataAccess field, while most lookups and plain SQL statements use a fresh QueryBF each
 * time. The display readers load a registration's rows ordered by category name and place, rank
 * each category by its lowest place, blank repeated category names, and expose the final order
 * only through the table's DefaultView. The save paths resolve a registration from a barcode or an
 * id, then append rows (Inster) or delete and reinsert them (Update).
 */
using System;
using System.Collections;
using Websharp.Data;
using System.Data;
using CheckUpBE;


namespace CheckUpBF
{
    public class Wz_result_itemBF
    {

        /// <summary>
        /// Used by both Insert methods, which open and close it around each procedure call, and by
        /// the GetItemResultByRegID overloads that take a question type; the other readers and all
        /// statements built as text go through new QueryBF instances instead.
        /// </summary>
        OracleDataAccess oda;
        /// <summary>
        /// 构造函数
        /// </summary>
        public Wz_result_itemBF()
        {
            // Each instance gets its own access object, so nothing is shared between instances.
            oda = new OracleDataAccess();
        }

        /// <summary>
        /// Prepares a value for placement inside single quotes in concatenated SQL: null becomes an
        /// empty string and each single quote is doubled, so it's becomes it''s.
        /// </summary>
        private static string SqlText(object value)
        {
            return value == null ? "" : value.ToString().Replace("'", "''");
        }


        /// <summary>
        /// insert:新增数据
        /// </summary>
        private void Insert(int p_wz_hy_reg_id, int p_xmlx, string p_XMLXMC, string p_xmmc, string p_xmjg, string p_xmjgzt, int p_sfyc, string p_ckfw, string p_xmms, string p_bz, string p_lrr, string p_xgr, string p_lrrzh, string p_xgrzh, int p_lrrlx, int p_xgrlx, string p_tplj, int place, int p_XMID, string p_XMJGIDS, string p_XMDW)
        {
            // Starts at "0" and is bound as an output parameter; the value the procedure returns
            // replaces it, and anything other than "0" is treated as failure.
            string p_flag = "0";
            QueryParameterCollection pcol = new QueryParameterCollection();
            pcol.Add("p_wz_hy_reg_id", p_wz_hy_reg_id, DbType.Int32);
            pcol.Add("p_xmlx", p_xmlx, DbType.Int32);
            pcol.Add("p_xmmc", p_xmmc, DbType.String);
            pcol.Add("p_xmjg", p_xmjg, DbType.String);
            pcol.Add("p_xmjgzt", p_xmjgzt, DbType.String);
            pcol.Add("p_sfyc", p_sfyc, DbType.Int32);
            pcol.Add("p_ckfw", p_ckfw, DbType.String);
            pcol.Add("p_xmms", p_xmms, DbType.String);
            pcol.Add("p_bz", p_bz, DbType.String);
            pcol.Add("p_lrr", p_lrr, DbType.String);
            pcol.Add("p_xgr", p_xgr, DbType.String);
            pcol.Add("p_lrrzh", p_lrrzh, DbType.String);
            pcol.Add("p_xgrzh", p_xgrzh, DbType.String);
            pcol.Add("p_lrrlx", p_lrrlx, DbType.Int32);
            pcol.Add("p_xgrlx", p_xgrlx, DbType.Int32);
            pcol.Add("p_place", place, DbType.Int32);
            pcol.Add("p_XMID", p_XMID, DbType.Int32);
            pcol.Add("p_tplj", p_tplj, DbType.String);
            pcol.Add("p_XMLXMC", p_XMLXMC, DbType.String);
            pcol.Add("p_XMJGIDS", p_XMJGIDS, DbType.String);
           
            pcol.Add("p_XMDW", p_XMDW, DbType.String);

            // Size 100 gives the output string its buffer, which variable-length output parameters
            // need before execution.
            pcol.Add("p_flag", p_flag, DbType.String); pcol["p_flag"].Direction = ParameterDirection.Output; pcol["p_flag"].Size = 100;

            // The connection is opened only around this one call, so each row is written by its
            // own procedure call; a failure here removes nothing written by earlier calls in the
            // caller's loop.
            oda.Open();
            int ret = oda.ExecuteNonQuery(CommandType.StoredProcedure, "ins_wz_result_item", pcol);
            // DBNull.ToString() yields an empty string, so a null output value would also differ
            // from "0" and count as failure.
            p_flag = pcol["p_flag"].Value.ToString();
            oda.Close();

            // The exception propagates out of Inster or Update, so rows later in their loops are
            // not processed.
            if (p_flag != "0")
            {
                throw new MyException("保存题目答案失败！");
            }
        }


        /// <summary>
        /// 获取体检结果
        /// </summary>
        public DataTable GetItemResultByRegID(int regid,int XMLX)
        {
            string sqlStr;
          
                // Filters on both registration and question type and orders by place, so rows come
                // back in question order with every category name left intact, unlike the
                // single-argument overload.
                sqlStr = "select  WZ_RESULT_ITEM_ID , WZ_HY_REG_ID , XMLX,XMLXMC , XMMC , XMJG , XMJGZT , JCSJ , SFYC , CKFW , XMMS , BZ , LRR , XGR , CJSJ , ZHXGSJ , LRRZH , XGRZH , LRRLX , XGRLX , PLACE , TPLJ,xmid,XMJGIDS,XMDW from wz_result_item " +
                            "where WZ_HY_REG_ID = " + regid + " and XMLX= " + XMLX + " order by place";


            DataSet ds = new DataSet();

            // The DataSet created above is replaced by the one this call returns; its first table
            // holds the result.
            ds = oda.ExecuteDataset(CommandType.Text, sqlStr);

            return ds.Tables[0];
        }

        /// <summary>
        /// 获取体检结果
        /// </summary>
        public DataTable GetItemResultByRegID(int regid, int XMLX,int xmid)
        {
            string sqlStr;

            // Narrowed to one question id; with no ORDER BY, the order of several matching rows is
            // whatever the database returns.
            sqlStr = "select  WZ_RESULT_ITEM_ID , WZ_HY_REG_ID , XMLX,XMLXMC , XMMC , XMJG , XMJGZT , JCSJ , SFYC , CKFW , XMMS , BZ , LRR , XGR , CJSJ , ZHXGSJ , LRRZH , XGRZH , LRRLX , XGRLX , PLACE , TPLJ,xmid,XMJGIDS,XMDW from wz_result_item " +
                        "where WZ_HY_REG_ID = " + regid + " and XMLX= " + XMLX + " and xmid =" + xmid;


            DataSet ds = new DataSet();

            ds = oda.ExecuteDataset(CommandType.Text, sqlStr);

            return ds.Tables[0];
        }

        /// <summary>
        /// 获取某个回执的检查结果
        /// </summary>
        public DataTable GetItemResultByRegID(int regid)
        {
            string sqlStr;
            // wjlxplace is selected as a constant 0 only to create a writable column that the loop
            // fills with each category's lowest place. Ordering by XMLXMC then place puts each
            // category's rows together, lowest place first, which the blanking loop relies on.
            sqlStr = "select  WZ_RESULT_ITEM_ID , WZ_HY_REG_ID , XMLX,XMLXMC , XMMC , XMJG , XMJGZT , JCSJ , SFYC , CKFW , XMMS , BZ , LRR , XGR , CJSJ , ZHXGSJ , LRRZH , XGRZH , LRRLX , XGRLX , PLACE , TPLJ,xmid,XMJGIDS,XMDW,0 as wjlxplace " +
                            " from wz_result_item where WZ_HY_REG_ID = " + regid + " order by XMLXMC,place";

            DataTable dt = new QueryBF().GetTable(sqlStr);
            // quqian holds the category name of the group being walked and benqian that of the
            // current row; an empty quqian means no group has started yet.
            string quqian = "";
            string benqian = "";
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                // Computed before this row's name may be blanked. Earlier rows of the same group
                // are already blank, but the group's first row keeps its name and, because of the
                // ORDER BY, holds the lowest place, so the minimum still comes out right. Example:
                // category A with places 3, 7, 9 gives 3 on all three rows.
                dt.Rows[i]["wjlxplace"] = GetRowSMinPlace(dt,dt.Rows[i]["XMLXMC"].ToString());

                // Taken for the first row, and again after a row whose category name was itself
                // empty.
                if (quqian == "")
                {
                    quqian = dt.Rows[i]["XMLXMC"].ToString();
                    benqian = dt.Rows[i]["XMLXMC"].ToString();
                }
                else
                {
                    benqian = dt.Rows[i]["XMLXMC"].ToString();
                    if (quqian == benqian)
                    {
                        // Repeated names are blanked so only the first row of each category shows
                        // its label: A, A, B becomes A, "", B.
                        dt.Rows[i]["XMLXMC"] = "";
                    }
                    else
                    {
                        quqian = benqian;
                    }
                }
            }

            // Only the DefaultView is sorted; dt.Rows keeps the SQL order, so callers must read
            // the view to get categories ranked by first place and questions by place inside each.
            // Example: B at places 1–2 and A at places 5–6 shows B first although A sorts first by
            // name. Two categories with the same lowest place would interleave by place.
            dt.DefaultView.Sort = "wjlxplace asc,place asc";

            return dt;
        }

        /// <summary>
        /// 获取某个回执的检查结果(去掉自定义题目的)
        /// </summary>
        public DataTable GetYuanshiItemResultByRegID(int regid)
        {
            string sqlStr;
            // Keeps only rows with a non-zero xmid; rows whose xmid is null are also left out,
            // because a comparison with null is never true in SQL. GetAddItemResultByRegID returns
            // the xmid = 0 rows.
            sqlStr = "select  WZ_RESULT_ITEM_ID , WZ_HY_REG_ID , XMLX,XMLXMC , XMMC , XMJG , XMJGZT , JCSJ , SFYC , CKFW , XMMS , BZ , LRR , XGR , CJSJ , ZHXGSJ , LRRZH , XGRZH , LRRLX , XGRLX , PLACE , TPLJ,xmid,XMJGIDS,XMDW,0 as wjlxplace " +
                            " from wz_result_item where WZ_HY_REG_ID = " + regid + " and xmid<>0 order by XMLXMC,place";

            DataTable dt = new QueryBF().GetTable(sqlStr);

            // Same grouping and labelling as GetItemResultByRegID(int), applied to the filtered
            // set, so each category's lowest place is taken only among rows that passed the
            // filter.
            string quqian = "";
            string benqian = "";
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                dt.Rows[i]["wjlxplace"] = GetRowSMinPlace(dt, dt.Rows[i]["XMLXMC"].ToString());

                if (quqian == "")
                {
                    quqian = dt.Rows[i]["XMLXMC"].ToString();
                    benqian = dt.Rows[i]["XMLXMC"].ToString();
                }
                else
                {
                    benqian = dt.Rows[i]["XMLXMC"].ToString();
                    if (quqian == benqian)
                    {
                        dt.Rows[i]["XMLXMC"] = "";
                    }
                    else
                    {
                        quqian = benqian;
                    }
                }
            }

            dt.DefaultView.Sort = "wjlxplace asc,place asc";

            return dt;
        }

        /// <summary>
        /// 获取某个回执的检查结果
        /// </summary>
        public DataTable GetAddItemResultByRegID(int regid)
        {
            string sqlStr;
            // Returns only xmid = 0 rows, the ones the previous method excludes; rows with a null
            // xmid appear in neither.
            sqlStr = "select  WZ_RESULT_ITEM_ID , WZ_HY_REG_ID , XMLX,XMLXMC , XMMC , XMJG , XMJGZT , JCSJ , SFYC , CKFW , XMMS , BZ , LRR , XGR , CJSJ , ZHXGSJ , LRRZH , XGRZH , LRRLX , XGRLX , PLACE , TPLJ,xmid,XMJGIDS,XMDW,0 as wjlxplace " +
                            " from wz_result_item where WZ_HY_REG_ID = " + regid + " and xmid=0 order by XMLXMC,place";

            DataTable dt = new QueryBF().GetTable(sqlStr);

            string quqian = "";
            string benqian = "";
            // Grouping, ranking and view sort work as in the other readers, so a category split
            // across the two sets is ranked separately in each.
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                dt.Rows[i]["wjlxplace"] = GetRowSMinPlace(dt, dt.Rows[i]["XMLXMC"].ToString());

                if (quqian == "")
                {
                    quqian = dt.Rows[i]["XMLXMC"].ToString();
                    benqian = dt.Rows[i]["XMLXMC"].ToString();
                }
                else
                {
                    benqian = dt.Rows[i]["XMLXMC"].ToString();
                    if (quqian == benqian)
                    {
                        dt.Rows[i]["XMLXMC"] = "";
                    }
                    else
                    {
                        quqian = benqian;
                    }
                }
            }

            dt.DefaultView.Sort = "wjlxplace asc,place asc";

            return dt;
        }


        /// <summary>
        /// 获取某个回执的检查结果
        /// </summary>
        public DataTable GetBaoBiaoItemResultByRegID(int regid)
        {
            string sqlStr;
            // Only rows with a result, a category name and a question name are loaded; rows
            // missing any of the three are left out, so every loaded row starts with a non-null
            // category for the grouping below.
            sqlStr = "select  WZ_RESULT_ITEM_ID , WZ_HY_REG_ID , XMLX,XMLXMC , XMMC , XMJG , XMJGZT , JCSJ , SFYC , CKFW , XMMS , BZ , LRR , XGR , CJSJ , ZHXGSJ , LRRZH , XGRZH , LRRLX , XGRLX , PLACE , TPLJ,xmid,XMJGIDS,XMDW,0 as wjlxplace " +
                            " from wz_result_item where WZ_HY_REG_ID = " + regid + " and XMJG is not null and XMLXMC is not null and XMMC is not null " +
                            " order by XMLXMC,place";
           

            DataTable dt = new QueryBF().GetTable(sqlStr);
            string quqian = "";
            string benqian = "";
            // Same labelling as the other readers; since no loaded category is null, quqian
            // becomes non-empty after the first row and the restart branch is taken only once.
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                dt.Rows[i]["wjlxplace"] = GetRowSMinPlace(dt, dt.Rows[i]["XMLXMC"].ToString());

                if (quqian == "")
                {
                    quqian = dt.Rows[i]["XMLXMC"].ToString();
                    benqian = dt.Rows[i]["XMLXMC"].ToString();
                }
                else
                {
                    benqian = dt.Rows[i]["XMLXMC"].ToString();
                    if (quqian == benqian)
                    {
                        dt.Rows[i]["XMLXMC"] = "";
                    }
                    else
                    {
                        quqian = benqian;
                    }
                }
            }

            dt.DefaultView.Sort = "wjlxplace asc,place asc";
            
            return dt;
        }

        /// <summary>
        /// Scans every row of dt and returns the smallest place among rows whose trimmed category
        /// name equals the trimmed wjlxname, or 0 when none match. 0 also marks "nothing found
        /// yet", so the first match's place becomes the starting value. Example: matches at places
        /// 4, 2, 6 give 4, then 2, then stay 2. Each call is a full scan, so the readers' per-row
        /// calls cost rows × rows comparisons.
        /// </summary>
        private int GetRowSMinPlace(DataTable dt,string wjlxname)
        {
            int lastplace = 0;
            int currplace = 0;
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                if (dt.Rows[i]["XMLXMC"].ToString().Trim() == wjlxname.Trim())
                {
                    if (lastplace == 0)
                    {
                        // Convert.ToInt32 throws on a DBNull place, so every matching row needs a
                        // place value.
                        lastplace = Convert.ToInt32(dt.Rows[i]["place"]);
                        currplace = lastplace;
                    }
                    else
                    {
                        currplace = Convert.ToInt32(dt.Rows[i]["place"]);
                        if (lastplace > currplace)
                        { lastplace = currplace; }
                    }
                }
            }

            return lastplace;
        }

        public DataTable GetWjlxByReg_id(int regid)
        {
            // Returns each distinct category name and type pair for a registration, ordered by the
            // lowest place among its rows, so categories come in the order their first question
            // appears; a name used with two types yields two rows.
            return new QueryBF().GetTable("select t.xmlxmc,t.XMLX from wz_result_item t where t.wz_hy_reg_id=" + regid + " group by t.xmlxmc,t.XMLX order by min(t.place)");
        }


        /// <summary>
        /// 工作站信息插入
        /// 按条码barcode查找问诊登记，用于标识重检信息
        /// </summary>
        public void Inster(int hyid, int jglx, string workname, string workcode, int llrlx, DataTable resultItemDT, int wktype, string barcode)
        {

            // The registration is looked up by barcode among jglx 72 registrations only, whatever
            // jglx the caller works with.
            int regid = new QueryBF().GetInt("select wz_hy_reg_id from Wz_hy_reg where jglx=72  and  barcode='" + SqlText(barcode) + "'");

            #region 公共数据获取
            string fendavio;
            string llrzh;
            // Both branches take name and account from workname and workcode, so every row's entry
            // and modifier fields get the same worker whatever llrlx is.
            if (llrlx == 0)
            {
                fendavio = workname;
                llrzh = workcode;
            }
            else
            {
                fendavio = workname;
                llrzh = workcode;
            }
            #endregion

            #region 问诊结果插入
            // Each row needs the columns XMLX, p_XMLXMC, xmmc, xmjg, xmjgzt, sfyc, ckfw, xmms, bz,
            // tplj, place, p_XMID, XMJGIDS and XMDW; the integer ones are converted from text, so
            // an empty or null value throws FormatException before Insert runs. Rows are only
            // appended; nothing existing is removed first.
            for (int i = 0; i < resultItemDT.Rows.Count; i++)
            {
                Insert(regid, Convert.ToInt32(resultItemDT.Rows[i]["XMLX"].ToString()), resultItemDT.Rows[i]["p_XMLXMC"].ToString(), resultItemDT.Rows[i]["xmmc"].ToString(), resultItemDT.Rows[i]["xmjg"].ToString(), resultItemDT.Rows[i]["xmjgzt"].ToString(), Convert.ToInt32(resultItemDT.Rows[i]["sfyc"].ToString()), resultItemDT.Rows[i]["ckfw"].ToString(), resultItemDT.Rows[i]["xmms"].ToString(), resultItemDT.Rows[i]["bz"].ToString(), fendavio, fendavio, llrzh, llrzh, llrlx,
llrlx, resultItemDT.Rows[i]["tplj"].ToString(), Convert.ToInt32(resultItemDT.Rows[i]["place"].ToString()), Convert.ToInt32(resultItemDT.Rows[i]["p_XMID"].ToString()), resultItemDT.Rows[i]["XMJGIDS"].ToString(), resultItemDT.Rows[i]["XMDW"].ToString());
            }
            #endregion
        }


        /// <summary>
        /// 工作站信息插入
        /// 按条码barcode查找问诊登记，用于标识重检信息
        /// </summary>
        public void Inster(int hyid, int jglx, string workname, string workcode, int llrlx, DataTable resultItemDT, DataTable resultBewriteDT, string barcode)
        {
            int regid = new QueryBF().GetInt("select wz_hy_reg_id from Wz_hy_reg where jglx=72 and  barcode='" + SqlText(barcode) + "'");

            #region 公共数据获取
            string fendavio;
            string llrzh;
            if (llrlx == 0)
            {
                fendavio = workname;
                llrzh = workcode;
            }
            else
            {
                fendavio = workname;
                llrzh = workcode;
            }
            #endregion


            // The tj_regist registration with the same barcode; the tj_check_item sync below runs
            // only when this id is greater than 0.
            int pe_reg_id= new QueryBF().GetInt("select reg_id from  tj_regist where barcode='"+SqlText(barcode)+"'");
            string sql = "";
            #region 问诊结果插入
            for (int i = 0; i < resultItemDT.Rows.Count; i++)
            {
                Insert(regid, Convert.ToInt32(resultItemDT.Rows[i]["XMLX"].ToString()), resultItemDT.Rows[i]["p_XMLXMC"].ToString(), resultItemDT.Rows[i]["xmmc"].ToString(), resultItemDT.Rows[i]["xmjg"].ToString(), resultItemDT.Rows[i]["xmjgzt"].ToString(), Convert.ToInt32(resultItemDT.Rows[i]["sfyc"].ToString()), resultItemDT.Rows[i]["ckfw"].ToString(), resultItemDT.Rows[i]["xmms"].ToString(), resultItemDT.Rows[i]["bz"].ToString(), fendavio, fendavio, llrzh, llrzh, llrlx,
    llrlx, resultItemDT.Rows[i]["tplj"].ToString(), Convert.ToInt32(resultItemDT.Rows[i]["place"].ToString()), Convert.ToInt32(resultItemDT.Rows[i]["p_XMID"].ToString()), resultItemDT.Rows[i]["XMJGIDS"].ToString(), resultItemDT.Rows[i]["XMDW"].ToString());

               
                // The sync is keyed on the jglx argument, not on the registration found above.
                if (jglx == 72)
                { 
                    // A row flagged sfyc = 1 is also recorded through Wz_result_ycBF with code 286
                    // and the row's result text.
                    if (Convert.ToInt32(resultItemDT.Rows[i]["sfyc"].ToString()) == 1)
                    {
                        new Wz_result_ycBF().Insert(regid, 286, resultItemDT.Rows[i]["xmjg"].ToString(), workname, workcode, "", "", "1");
                    }

                    // Maps the row's p_XMID, matched to wz_tk_id, through that question's wbbh3
                    // value to an xm_item; to_number needs wbbh3 to hold digits on the rows Oracle
                    // evaluates. Only the first item_id found is used below.
                    DataTable itemtable = new QueryBF().GetTable("select i.item_id from wz_wj_tk t,xm_item i where t.wz_tk_id=" + resultItemDT.Rows[i]["p_XMID"].ToString() + " and t.wbbh3 is not null and to_number(t.wbbh3)=i.item_id ");
                    if (itemtable.Rows.Count > 0)
                    {
                        if (pe_reg_id > 0)
                        {
                            // A count of 0 means the health-check registration has no row for this
                            // item yet, so one is inserted; otherwise every existing row for that
                            // registration and item is updated.
                            if (new QueryBF().GetInt("select count(check_item_id) from tj_check_item where reg_id=" + pe_reg_id + " and item_id=" + itemtable.Rows[0]["item_id"].ToString()) == 0)
                            {
                                // The new row takes its id from seq_tj_check_item, uses sfyc as
                                // the result flag, xmjg as the result, xmjgzt as the state, ckfw
                                // as MEMO and xmms as ERRRESLUT, stamps sysdate on check, create
                                // and modify times, and fills the remaining columns with fixed
                                // constants.
                                sql = "insert into tj_check_item (CHECK_ITEM_ID, REG_ID, ITEM_TYPE_ID, ORIGIN_ID, ITEM_ID, CREATE_BY, MODIFY_BY, USE_STATE_ID, CHECK_RESULT_FLAG_ID, CHECK_RUSULT, RESULT_STATE, IS_CHECKED, CHECK_TIME, UP, DOWN, PLACE, MEMO, CREATE_TIME, MODIFY_TIME, IS_GIVEUP, IS_PAY, ERRRESLUT, MEMO2)" +
                                                "values (seq_tj_check_item.nextval, "+pe_reg_id+", 1, 3, "+itemtable.Rows[0]["item_id"].ToString() +", 6, 6, 1, "+resultItemDT.Rows[i]["sfyc"].ToString()+", '"+SqlText(resultItemDT.Rows[i]["xmjg"])+"', '"+SqlText(resultItemDT.Rows[i]["xmjgzt"]) +"', 1, sysdate, 0.00, 0.00, 1234, '"+SqlText(resultItemDT.Rows[i]["ckfw"])+"',sysdate,  sysdate, null, 0, '"+SqlText(resultItemDT.Rows[i]["xmms"])+"', '')";
                            }
                            else
                            {
                                 // Updates the same row-derived fields the insert would set, plus
                                 // check and modify times, leaving fixed columns such as PLACE and
                                 // CREATE_TIME as they were.
                                 sql= " update tj_check_item set check_result_flag_id = '"+resultItemDT.Rows[i]["sfyc"].ToString()+"' , check_rusult = '"+SqlText(resultItemDT.Rows[i]["xmjg"])+"' , "+
                                 " result_state = '"+SqlText(resultItemDT.Rows[i]["xmjgzt"])+"' , check_time = sysdate , errreslut='"+SqlText(resultItemDT.Rows[i]["xmms"])+"', memo = '"+SqlText(resultItemDT.Rows[i]["ckfw"])+"' , "+
                                 " modify_time = sysdate where reg_id="+pe_reg_id+" and item_id="+itemtable.Rows[0]["item_id"].ToString()+"";
                            }
                            new QueryBF().execSql(sql);
                        }
                    }                   
                  
                }
            }
            #endregion
            Zj_main_checkBF zb_bf = new Zj_main_checkBF(); 
            string mc_id = "";
            string check_id = "";
            // Fetched from a database function whether or not any description rows exist; it is
            // used only as an integer inside the description loop.
            string z_main_check_id = new QueryBF().GetScalar("select Get_YiBanJianChaKs_ID() from dual");
            string flag = "";
            // Creating the header must come before the loop: Ins_zj_main_check fills mc_id and
            // check_id by reference, and the loop converts both to integers. With no description
            // rows neither this block nor the loop runs, so the empty strings are never converted.
            if(resultBewriteDT.Rows.Count>0)
            {
                zb_bf.Del_zj_mc_detailbyreg_id(pe_reg_id, ref flag,6);
                zb_bf.Ins_zj_main_check(-1, ref mc_id, ref check_id, pe_reg_id, 1, "", ref flag,6);
            }
            #region 同时插入异常项目
            
            
            // Each description row, made of ZTLXMC and NR, is written three ways: as a description
            // of the registration, as a detail line under the header created above with the fixed
            // heading text, and as an abnormal record with code 283.
            for (int i = 0; i < resultBewriteDT.Rows.Count; i++)
            {
                new Wz_result_bewriteBF().Insert(regid, resultBewriteDT.Rows[i]["ZTLXMC"].ToString(), resultBewriteDT.Rows[i]["NR"].ToString(), "", workname, "", workcode, workcode, llrlx, llrlx, "", 1, 1);
                zb_bf.Ins_zj_mc_detail("一般检查",Convert.ToInt32(mc_id),1, Convert.ToInt32(z_main_check_id),resultBewriteDT.Rows[i]["ZTLXMC"].ToString(), resultBewriteDT.Rows[i]["NR"].ToString(), "", Convert.ToInt32(check_id), ref flag, 6);
                new Wz_result_ycBF().Insert(regid, 283, resultBewriteDT.Rows[i]["NR"].ToString(), workname, workcode, resultBewriteDT.Rows[i]["ZTLXMC"].ToString(), "", "1");
            }
            #endregion
        }

        /// <summary>
        /// 修改
        /// </summary>
        public void Update(int reg_id, string workname, string workcode, int llrlx, DataTable resultItemDT, DataTable resultBewriteDT)
        {
            // Clears this registration's results, abnormal records and descriptions before
            // reinserting, so the passed tables must hold the complete new set, not only the
            // changes.
            new QueryBF().execSql("delete wz_result_item where WZ_HY_REG_ID=" + reg_id);
            new QueryBF().execSql("delete Wz_result_yc where WZ_HY_REG_ID=" + reg_id);
            new QueryBF().execSql("delete Wz_result_bewrite where WZ_HY_REG_ID=" + reg_id);
            // Walks from the registration to its barcode, to the tj_regist row with that barcode,
            // to that row's zj_main_check; each = comparison needs its subquery to return at most
            // one row, or Oracle rejects the statement.
            new QueryBF().execSql("delete zj_mc_detail where zj_mc_detail.mc_id =( select zj_main_check.mc_id from zj_main_check  where zj_main_check.reg_id=(select tj_regist.reg_id from tj_regist where tj_regist.barcode=" +
                "(select wz_hy_reg.barcode from wz_hy_reg where wz_hy_reg.wz_hy_reg_id="+reg_id+"   ) ))");

            #region 公共数据获取
            string fendavio;
            string llrzh;
            string barcode = "";
            int jglx = 0;
            
            // Requires the registration to exist: with no row, Rows[0] throws
            // IndexOutOfRangeException.
            DataTable barcodedt = new QueryBF().GetTable("select barcode,jglx from wz_hy_reg where WZ_HY_REG_ID="+reg_id);
            barcode = barcodedt.Rows[0]["barcode"].ToString();
            // Unlike Inster, the jglx 72 check below uses the value stored on the registration,
            // not a caller argument.
            jglx = Convert.ToInt32(barcodedt.Rows[0]["jglx"].ToString());
            if (llrlx == 0)
            {
                fendavio = workname;
                llrzh = workcode;
            }
            else
            {
                fendavio = workname;
                llrzh = workcode;
            }
            #endregion

            int pe_reg_id = new QueryBF().GetInt("select reg_id from tj_regist where barcode='" + SqlText(barcode) + "'");
            string sql = ""; 
            #region 问诊结果插入
            for (int i = 0; i < resultItemDT.Rows.Count; i++)
            {
                // A blank lrr marks a row added in this edit, so the current worker becomes both
                // entry and modifier person; otherwise the row's own lrr, LRRZH and lrrlx fill the
                // entry fields and the current worker only the modifier fields. Since all rows
                // were deleted above, this is what carries the original entry person across edits;
                // such rows need a numeric lrrlx.
                if (resultItemDT.Rows[i]["lrr"].ToString().Trim() == "")
                {
                    Insert(reg_id, Convert.ToInt32(resultItemDT.Rows[i]["XMLX"].ToString()), resultItemDT.Rows[i]["p_XMLXMC"].ToString(), resultItemDT.Rows[i]["xmmc"].ToString(), resultItemDT.Rows[i]["xmjg"].ToString(), resultItemDT.Rows[i]["xmjgzt"].ToString(), Convert.ToInt32(resultItemDT.Rows[i]["sfyc"].ToString()), resultItemDT.Rows[i]["ckfw"].ToString(), resultItemDT.Rows[i]["xmms"].ToString(), resultItemDT.Rows[i]["bz"].ToString(), fendavio, fendavio, llrzh, llrzh, llrlx,
    llrlx, resultItemDT.Rows[i]["tplj"].ToString(), Convert.ToInt32(resultItemDT.Rows[i]["place"].ToString()), Convert.ToInt32(resultItemDT.Rows[i]["p_XMID"].ToString()), resultItemDT.Rows[i]["XMJGIDS"].ToString(), resultItemDT.Rows[i]["XMDW"].ToString());
                }
                else
                {
                    Insert(reg_id, Convert.ToInt32(resultItemDT.Rows[i]["XMLX"].ToString()), resultItemDT.Rows[i]["p_XMLXMC"].ToString(), resultItemDT.Rows[i]["xmmc"].ToString(), resultItemDT.Rows[i]["xmjg"].ToString(), resultItemDT.Rows[i]["xmjgzt"].ToString(), Convert.ToInt32(resultItemDT.Rows[i]["sfyc"].ToString()), resultItemDT.Rows[i]["ckfw"].ToString(), resultItemDT.Rows[i]["xmms"].ToString(), resultItemDT.Rows[i]["bz"].ToString(), resultItemDT.Rows[i]["lrr"].ToString(), fendavio, resultItemDT.Rows[i]["LRRZH"].ToString(), 
                        llrzh, Convert.ToInt32(resultItemDT.Rows[i]["lrrlx"].ToString()), llrlx, resultItemDT.Rows[i]["tplj"].ToString(), Convert.ToInt32(resultItemDT.Rows[i]["place"].ToString()), Convert.ToInt32(resultItemDT.Rows[i]["p_XMID"].ToString()), resultItemDT.Rows[i]["XMJGIDS"].ToString(), resultItemDT.Rows[i]["XMDW"].ToString());
                }
                // Same abnormal recording and tj_check_item insert-or-update as in Inster, keyed
                // on the stored jglx.
                if (jglx == 72)
                {
                    if (Convert.ToInt32(resultItemDT.Rows[i]["sfyc"].ToString()) == 1)
                    {
                        new Wz_result_ycBF().Insert(reg_id, 286, resultItemDT.Rows[i]["xmjg"].ToString(), workname, workcode, "", "", "1");
                    }

                    DataTable itemtable = new QueryBF().GetTable("select i.item_id from wz_wj_tk t,xm_item i where t.wz_tk_id=" + resultItemDT.Rows[i]["p_XMID"].ToString() + " and t.wbbh3 is not null and to_number(t.wbbh3)=i.item_id ");
                    if (itemtable.Rows.Count > 0)
                    {
                        if (pe_reg_id > 0)
                        {
                            if (new QueryBF().GetInt("select count(check_item_id) from tj_check_item where reg_id=" + pe_reg_id + " and item_id=" + itemtable.Rows[0]["item_id"].ToString()) == 0)
                            {
                                sql = "insert into tj_check_item (CHECK_ITEM_ID, REG_ID, ITEM_TYPE_ID, ORIGIN_ID, ITEM_ID, CREATE_BY, MODIFY_BY, USE_STATE_ID, CHECK_RESULT_FLAG_ID, CHECK_RUSULT, RESULT_STATE, IS_CHECKED, CHECK_TIME, UP, DOWN, PLACE, MEMO, CREATE_TIME, MODIFY_TIME, IS_GIVEUP, IS_PAY, ERRRESLUT, MEMO2)" +
                                                "values (seq_tj_check_item.nextval, " + pe_reg_id + ", 1, 3, " + itemtable.Rows[0]["item_id"].ToString() + ", 6, 6, 1, " + resultItemDT.Rows[i]["sfyc"].ToString() + ", '" + SqlText(resultItemDT.Rows[i]["xmjg"]) + "', '" + SqlText(resultItemDT.Rows[i]["xmjgzt"]) + "', 1, sysdate, 0.00, 0.00, 1234, '" + SqlText(resultItemDT.Rows[i]["ckfw"]) + "',sysdate,  sysdate, null, 0, '" + SqlText(resultItemDT.Rows[i]["xmms"]) + "', '')";
                            }
                            else
                            {
                                sql = " update tj_check_item set check_result_flag_id = '" + resultItemDT.Rows[i]["sfyc"].ToString() + "' , check_rusult = '" + SqlText(resultItemDT.Rows[i]["xmjg"]) + "' , " +
                                " result_state = '" + SqlText(resultItemDT.Rows[i]["xmjgzt"]) + "' , check_time = sysdate , errreslut='" + SqlText(resultItemDT.Rows[i]["xmms"]) + "', memo = '" + SqlText(resultItemDT.Rows[i]["ckfw"]) + "' , " +
                                " modify_time = sysdate where reg_id=" + pe_reg_id + " and item_id=" + itemtable.Rows[0]["item_id"].ToString() + "";
                            }
                            new QueryBF().execSql(sql);
                        }
                    }                    
                }
            }
            #endregion

            #region 同时插入异常项目
          


            // Descriptions follow the same lrr rule as result rows, reading LRRZH and LRRLX from
            // the description table; each row also gets a 283 abnormal record under the current
            // worker in both branches.
            for (int i = 0; i < resultBewriteDT.Rows.Count; i++)
            {
                if (resultBewriteDT.Rows[i]["lrr"].ToString().Trim() == "")
                {
                    new Wz_result_bewriteBF().Insert(reg_id, resultBewriteDT.Rows[i]["ZTLXMC"].ToString(), resultBewriteDT.Rows[i]["NR"].ToString(), "", fendavio, fendavio, llrzh, llrzh, llrlx, llrlx, "", 1, 1);
                    new Wz_result_ycBF().Insert(reg_id, 283, resultBewriteDT.Rows[i]["NR"].ToString(), workname, workcode, resultBewriteDT.Rows[i]["ZTLXMC"].ToString(), "", "1");
                }
                else
                {
                    new Wz_result_bewriteBF().Insert(reg_id, resultBewriteDT.Rows[i]["ZTLXMC"].ToString(), resultBewriteDT.Rows[i]["NR"].ToString(), "", resultBewriteDT.Rows[i]["lrr"].ToString(), fendavio, resultBewriteDT.Rows[i]["LRRZH"].ToString(), llrzh, Convert.ToInt32(resultBewriteDT.Rows[i]["LRRLX"].ToString()), llrlx, "", 1, 1);
                    new Wz_result_ycBF().Insert(reg_id, 283, resultBewriteDT.Rows[i]["NR"].ToString(), workname, workcode, resultBewriteDT.Rows[i]["ZTLXMC"].ToString(), "", "1");
                }
            }

            #endregion


        }

        /// <summary>
        /// 修改问诊结果
        /// </summary>
        public void Update(int reg_id, string workname, string workcode, int llrlx, DataTable resultItemDT, int hyid)
        {
            // Replaces only wz_result_item rows; abnormal records, descriptions and tj_check_item
            // are left as they are, and no registration lookup is made.
            new QueryBF().execSql("delete wz_result_item where WZ_HY_REG_ID=" + reg_id);
            #region 公共数据获取
            string fendavio;
            string llrzh;
            if (llrlx == 0)
            {
                fendavio = workname;
                llrzh = workcode;
            }
            else
            {
                fendavio = workname;
                llrzh = workcode;
            }
            #endregion

            #region 问诊结果插入
            for (int i = 0; i < resultItemDT.Rows.Count; i++)
            {
                // Same entry-person rule as in the other Update: a blank lrr puts the current
                // worker in both roles, otherwise the row's original entry fields are kept.
                if (resultItemDT.Rows[i]["lrr"].ToString().Trim() == "")
                {
                    Insert(reg_id, Convert.ToInt32(resultItemDT.Rows[i]["XMLX"].ToString()), resultItemDT.Rows[i]["p_XMLXMC"].ToString(), resultItemDT.Rows[i]["xmmc"].ToString(), resultItemDT.Rows[i]["xmjg"].ToString(), resultItemDT.Rows[i]["xmjgzt"].ToString(), Convert.ToInt32(resultItemDT.Rows[i]["sfyc"].ToString()), resultItemDT.Rows[i]["ckfw"].ToString(), resultItemDT.Rows[i]["xmms"].ToString(), resultItemDT.Rows[i]["bz"].ToString(), fendavio, fendavio, llrzh, llrzh, llrlx,
    llrlx, resultItemDT.Rows[i]["tplj"].ToString(), Convert.ToInt32(resultItemDT.Rows[i]["place"].ToString()), Convert.ToInt32(resultItemDT.Rows[i]["p_XMID"].ToString()), resultItemDT.Rows[i]["XMJGIDS"].ToString(), resultItemDT.Rows[i]["XMDW"].ToString());
                }
                else
                {
                    Insert(reg_id, Convert.ToInt32(resultItemDT.Rows[i]["XMLX"].ToString()), resultItemDT.Rows[i]["p_XMLXMC"].ToString(), resultItemDT.Rows[i]["xmmc"].ToString(), resultItemDT.Rows[i]["xmjg"].ToString(), resultItemDT.Rows[i]["xmjgzt"].ToString(), Convert.ToInt32(resultItemDT.Rows[i]["sfyc"].ToString()), resultItemDT.Rows[i]["ckfw"].ToString(), resultItemDT.Rows[i]["xmms"].ToString(), resultItemDT.Rows[i]["bz"].ToString(), resultItemDT.Rows[i]["lrr"].ToString(), fendavio, resultItemDT.Rows[i]["LRRZH"].ToString(),
                        llrzh, Convert.ToInt32(resultItemDT.Rows[i]["lrrlx"].ToString()), llrlx, resultItemDT.Rows[i]["tplj"].ToString(), Convert.ToInt32(resultItemDT.Rows[i]["place"].ToString()), Convert.ToInt32(resultItemDT.Rows[i]["p_XMID"].ToString()), resultItemDT.Rows[i]["XMJGIDS"].ToString(), resultItemDT.Rows[i]["XMDW"].ToString());
                }
            }
            #endregion
        }

        /// <summary>
        /// Finds people whose jglx 99 registrations match every question and result pair in tm and
        /// jg, plus any extra filter in clintWherestr, and returns their contact columns from
        /// v_wz_hyb.
        /// </summary>
        public DataTable GetDate(int wjjglx, ArrayList tm, ArrayList jg, int jgtype, string clintWherestr)
        {
            #region 相关性检索
            string jglx = "99";
            string where = " ";
            // tm and jg are paired by index, so jg needs at least as many entries as tm; each pair
            // adds one AND condition that a matching result row exists, so an empty tm keeps every
            // jglx 99 registration.
            for (int i = 0; i < tm.Count; i++)
            {
                // With jgtype 0 the result text must equal jg[i] exactly. Otherwise jg[i] is
                // appended as raw SQL after to_number(y.xmjg), so it must be a comparison
                // fragment: tm[i] "weight" with jg[i] "> 60" yields ... to_number(y.xmjg) > 60)>0.
                // Non-numeric results can make to_number raise an Oracle error.
                if (jgtype == 0)
                {
                    where = where + " and (select count(y.wz_result_item_id) from wz_result_item y where r.wz_hy_reg_id=y.wz_hy_reg_id   and  y.xmmc='" + SqlText(tm[i]) + "' and y.xmjg='" + SqlText(jg[i]) + "')>0";
                }
                else
                {
                    where = where + "  and (select count(y.wz_result_item_id) from wz_result_item y where r.wz_hy_reg_id=y.wz_hy_reg_id and  y.xmmc='" + SqlText(tm[i]) + "' and to_number(y.xmjg)  " + jg[i].ToString() + ")>0";
                }
            }
            // clintWherestr is placed as raw SQL right after "1=1 " and directly before "and", so
            // a non-empty value must begin with its own AND and end with a space. WZ_HYB_ID is
            // compared with registration ids from wz_hy_reg.
            string sqlstr = "select t.NAME,t.sex,  age,t.qy,t.YDDH,t.JTDH,t.GZDZ,t.EMAIL,t.ZZH from v_wz_hyb t where 1=1 " + clintWherestr + "and t.WZ_HYB_ID in(select r.wz_hy_reg_id from wz_hy_reg r where      r.jglx=" + jglx + where + "   )";
            DataTable dt = new QueryBF().GetTable(sqlstr);
            return dt;
            #endregion
        }

      


        /// <summary>
        /// insert:一体机问诊：
        /// </summary>
        public void Insert(string barcode,int p_xmlx, string p_XMLXMC, string p_xmmc, string p_xmjg, string p_xmjgzt, int p_sfyc, string p_ckfw, string p_xmms, string p_bz, string p_lrr, string p_xgr, string p_lrrzh, string p_xgrzh, int p_lrrlx, int p_xgrlx, string p_tplj, int place, int p_XMID, string p_XMJGIDS, string p_XMDW)
        {
            string p_flag = "0";
            // Resolves the registration from the barcode among jglx 72 registrations, then writes
            // one row through the same procedure and flag check as the private Insert.
            int wz_hy_reg_id = new QueryBF().GetInt("select t.wz_hy_reg_id from wz_hy_reg t where jglx=72 and  t.barcode='" + SqlText(barcode) + "'");

            QueryParameterCollection pcol = new QueryParameterCollection();
            pcol.Add("p_wz_hy_reg_id", wz_hy_reg_id, DbType.Int32);
            pcol.Add("p_xmlx", p_xmlx, DbType.Int32);
            pcol.Add("p_xmmc", p_xmmc, DbType.String);
            pcol.Add("p_xmjg", p_xmjg, DbType.String);
            pcol.Add("p_xmjgzt", p_xmjgzt, DbType.String);
            pcol.Add("p_sfyc", p_sfyc, DbType.Int32);
            pcol.Add("p_ckfw", p_ckfw, DbType.String);
            pcol.Add("p_xmms", p_xmms, DbType.String);
            pcol.Add("p_bz", p_bz, DbType.String);
            pcol.Add("p_lrr", p_lrr, DbType.String);
            pcol.Add("p_xgr", p_xgr, DbType.String);
            pcol.Add("p_lrrzh", p_lrrzh, DbType.String);
            pcol.Add("p_xgrzh", p_xgrzh, DbType.String);
            pcol.Add("p_lrrlx", p_lrrlx, DbType.Int32);
            pcol.Add("p_xgrlx", p_xgrlx, DbType.Int32);
            pcol.Add("p_place", place, DbType.Int32);
            pcol.Add("p_XMID", p_XMID, DbType.Int32);
            pcol.Add("p_tplj", p_tplj, DbType.String);
            pcol.Add("p_XMLXMC", p_XMLXMC, DbType.String);
            pcol.Add("p_XMJGIDS", p_XMJGIDS, DbType.String);

            pcol.Add("p_XMDW", p_XMDW, DbType.String);

            pcol.Add("p_flag", p_flag, DbType.String); pcol["p_flag"].Direction = ParameterDirection.Output; pcol["p_flag"].Size = 100;

            oda.Open();
            int ret = oda.ExecuteNonQuery(CommandType.StoredProcedure, "ins_wz_result_item", pcol);
            p_flag = pcol["p_flag"].Value.ToString();
            oda.Close();

            if (p_flag != "0")
            {
                // The message carries every bound value joined by "||", starting with the resolved
                // registration id, so a failed save can be matched to its input.
                throw new MyException("保存题目答案失败！" + wz_hy_reg_id + "||" + p_xmlx + "||" + p_xmmc + "||" + p_xmjg + "||" + p_xmjgzt + "||" + p_sfyc + "||" + p_ckfw + "||" + p_xmms + "||" + p_bz + "||" + p_lrr + "||" + p_xgr + "||" + p_lrrzh + "||" + p_xgrzh + "||" + p_lrrlx + "||" + p_xgrlx
+ "||" + place + "||" + p_XMID + "||" + p_tplj + "||" + p_XMLXMC + "||" + p_XMJGIDS + "||" + p_XMDW);
            }
        }
    }
}
