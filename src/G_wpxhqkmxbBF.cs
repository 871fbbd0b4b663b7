/*
 * Records item consumption and keeps stock counts in an Oracle database, working on a detail table
 * (g_wpxhqkmxb), a per-item, per-batch summary table (g_wpxhqkb) and the batch rows of g_rkmx.
 * Writes to the two consumption tables go through stored procedures that report success in an
 * output flag, and a flag other than "0" becomes a MyException. Reads and count adjustments use
 * SQL text run through `oda` or new QueryBF instances. The batch-level updates first make sure a
 * summary row exists for the item and batch, then change it in place. GetWpxhDT builds today's
 * consumption totals and per-rule detail rows from check records and consumption rules.
 */
using System;
using CheckUpBE;
using Websharp.Data;
using System.Data;

namespace CheckUpBF
{
    public class G_wpxhqkmxbBF
    {

        /// <summary>
        /// One OracleDataAccess instance, created in the constructor and shared by every method;
        /// the stored-procedure methods open it before their call and close it afterwards.
        /// </summary>
        Websharp.Data.OracleDataAccess oda = null;
        public G_wpxhqkmxbBF()
        {
            oda = new OracleDataAccess();
        }

        /// <summary>
        /// Adds a detail row through ins_g_wpxhqkmxb; the procedure writes its result into p_flag,
        /// and any value other than "0" raises MyException.
        /// </summary>
        public void WPXHMXB_Insert(int p_g_wp_id, decimal p_xhsl, string p_xhgz, string memo)
        {
            string flag = "0";
            QueryParameterCollection qpc = new QueryParameterCollection();
            qpc.Add("p_g_wp_id", p_g_wp_id, DbType.Int32);
            qpc.Add("p_xhsl", p_xhsl, DbType.Decimal);
            qpc.Add("p_xhgz", p_xhgz, DbType.String);
            qpc.Add("p_memo", memo, DbType.String);
            qpc.Add("p_flag", flag, DbType.String);
            // An output parameter needs its direction and a buffer size set, here 100, before
            // execution so the provider can return the procedure's status string.
            qpc["p_flag"].Direction = ParameterDirection.Output;
            qpc["p_flag"].Size = 100;
            oda.Open();
            int i = oda.ExecuteNonQuery(CommandType.StoredProcedure, "ins_g_wpxhqkmxb", qpc);
            flag = qpc["p_flag"].Value.ToString();
            oda.Close();
            if (flag != "0")
            {
                throw new MyException("保存失败，物品消耗情况明细表");
            }
        }

        /// <summary>
        /// Updates the detail row named by p_g_wpxhqkmxb_id through upd_g_wpxhqkmxb; here the
        /// quantity is sent as Int32 rather than Decimal.
        /// </summary>
        public void WPXHMXB_UpDate(int p_g_wpxhqkmxb_id, int p_g_wp_id, int p_xhsl, string p_xhgz,string memo)
        {
            string flag = "0";
            QueryParameterCollection qpc = new QueryParameterCollection();
            qpc.Add("p_g_wpxhqkmxb_id", p_g_wpxhqkmxb_id, DbType.Int32);
            qpc.Add("p_g_wp_id", p_g_wp_id, DbType.Int32);
            qpc.Add("p_xhsl", p_xhsl, DbType.Int32);
            qpc.Add("p_xhgz", p_xhgz, DbType.String);
            qpc.Add("p_memo", memo, DbType.String);
            qpc.Add("p_flag", flag, DbType.String);
            qpc["p_flag"].Direction = ParameterDirection.Output;
            qpc["p_flag"].Size = 100;
            oda.Open();
            int i = oda.ExecuteNonQuery(CommandType.StoredProcedure, "upd_g_wpxhqkmxb", qpc);
            flag = qpc["p_flag"].Value.ToString();
            oda.Close();
            if (flag != "0")
            {
                throw new MyException("修改失败，物品消耗情况明细表");
            }
        }
        /// <summary>
        /// Deletes one detail row by id through del_g_wpxhqkmxb, using the same p_flag status
        /// handling as the insert.
        /// </summary>
        public void Delete_WPXHMX(int p_g_wpxhqkmxb_id)
        {

            string flag = "0";
            QueryParameterCollection qpc = new QueryParameterCollection();

            qpc.Add("p_g_wpxhqkmxb_id", p_g_wpxhqkmxb_id, DbType.Int32);

            qpc.Add("p_flag", flag, DbType.String);
            qpc["p_flag"].Direction = ParameterDirection.Output;
            qpc["p_flag"].Size = 100;
            oda.Open();
            int i = oda.ExecuteNonQuery(CommandType.StoredProcedure, "del_g_wpxhqkmxb", qpc);
            flag = qpc["p_flag"].Value.ToString();
            oda.Close();
            if (flag != "0")
            {
                throw new MyException("删除失败，物品消耗情况明细表");
            }


        }

        /// <summary>
        /// Returns the first table of the result, holding every detail row with these six columns;
        /// XHSJ is read here but never supplied by the insert above.
        /// </summary>
        public DataTable GetAll_MX()
        {
            String SQL = "select  G_WPXHQKMXB_ID , G_WP_ID , XHSJ , XHSL , XHGZ,memo from g_wpxhqkmxb";
            DataSet ds = new DataSet();
            ds = oda.ExecuteDataset(CommandType.Text, SQL);
            return ds.Tables[0];
        }



        /// <summary>
        /// The integer id is appended straight into the WHERE clause, so the result holds the
        /// matching rows only.
        /// </summary>
        public DataTable MX_GetDateByID(int g_wpxhqkmxb_id)
        {
            String SQL = "select  G_WPXHQKMXB_ID , G_WP_ID , XHSJ , XHSL , XHGZ,memo from g_wpxhqkmxb where G_WPXHQKMXB_ID = " + g_wpxhqkmxb_id;
            DataSet ds = new DataSet();
            ds = oda.ExecuteDataset(CommandType.Text, SQL);
            return ds.Tables[0];
        }

        /// <summary>
        /// Returns every detail row recorded for one item id.
        /// </summary>
        public DataTable MX_GetDateByG_WP_ID(int G_WP_ID)
        {
            String SQL = "select  G_WPXHQKMXB_ID , G_WP_ID , XHSJ , XHSL , XHGZ,memo from g_wpxhqkmxb where G_WP_ID = " + G_WP_ID;
            DataSet ds = new DataSet();
            ds = oda.ExecuteDataset(CommandType.Text, SQL);
            return ds.Tables[0];
        }

        /// <summary>
        /// Adds sl to ckl on every g_wpxhqkb row for the item, across all batches, because there is
        /// no batch condition; for example, sl=5 raises ckl by 5 on each of those rows.
        /// </summary>
        public void Upd_Wpxhqkb_CKL(int wp_id,int sl)
        {
            QueryBF qu = new QueryBF();
            qu.execSql("update g_wpxhqkb t set t.ckl =t.ckl+" + sl.ToString() + " where t.g_wp_id=" + wp_id);
        }
        /// <summary>
        /// Records stock leaving storage for one batch: ckl goes down by cksl, while wpsyckl and
        /// ckzsl go up by it, and the same amount is taken from syl in the matching g_rkmx batch
        /// rows.
        /// </summary>
        public void Upd_Wpxhqkb_WPSYCQL_ChuKu(int wp_id, decimal cksl, string scph, string yxq)
        {
            QueryBF qu = new QueryBF();
            // The existence check comes first because an UPDATE on a missing item and batch row
            // changes nothing; a row of zeros is inserted so the arithmetic below has something to
            // act on.
            if (qu.GetInt("select count(g_wp_id)  from g_wpxhqkb where g_wp_id=" + wp_id + " and " + ScphFilter(scph)) == 0)
            {
                WPXHQKB_Insert(wp_id, 0, 0, 0, 0, scph, yxq);
            }
            // Example: with ckl=10, wpsyckl=2, ckzsl=30 and cksl=3, the row becomes ckl=7,
            // wpsyckl=5, ckzsl=33.
            qu.execSql("update g_wpxhqkb t set t.ckl=ckl-" + cksl + ",t.wpsyckl =t.wpsyckl+" + cksl.ToString() +
                ",t.ckzsl=ckzsl+" + cksl.ToString() + " where t.g_wp_id=" + wp_id + " and " + ScphFilter(scph));
            // g_rkmx is matched by item code, looked up from g_wp by id, together with the same
            // batch condition, so only that batch's remaining quantity is reduced.
            qu.execSql(" update g_rkmx t set t.syl=t.syl-" + cksl + " where wpbh=(select wpbh from g_wp where G_WP_ID=" + wp_id + ") and " + ScphFilter(scph));
        }

        /// <summary>
        /// Records use of an item: wpsyckl goes down and xhzl goes up by xhzl, and zhxhsj is set to
        /// the database time; there is no batch condition, so every batch row of the item changes.
        /// </summary>
        public void Upd_Wpxhqkb_WPSYCQL_Xiaohao(int wp_id, decimal xhzl)
        {
            QueryBF qu = new QueryBF();
            qu.execSql("update g_wpxhqkb t set t.wpsyckl =t.wpsyckl-"+ xhzl.ToString() +",t.xhzl=xhzl+" + xhzl + ",zhxhsj=sysdate where t.g_wp_id=" + wp_id);
        }
        /// <summary>
        /// Records stock entering storage for one batch, making sure the summary row exists first,
        /// then adding sl to its ckl.
        /// </summary>
        public void Upd_Wpxhqkb_WPSYCQL_KuChunliang(int wp_id, decimal sl, string scph, string yxq)
        {
            QueryBF qu = new QueryBF();
            if (qu.GetInt("select count(g_wp_id)  from g_wpxhqkb where g_wp_id=" + wp_id + " and " + ScphFilter(scph)) == 0)
            {
                WPXHQKB_Insert(wp_id, 0, 0, 0, 0, scph, yxq);
            }
            qu.execSql("update g_wpxhqkb t set t.ckl=ckl+" + sl + " where t.g_wp_id=" + wp_id + " and " + ScphFilter(scph));
        }

        /// <summary>
        /// Builds the batch condition; an empty or null batch is stored as null in the database.
        /// </summary>
        private static string ScphFilter(string scph)
        {
            // Example: "B01" gives scph='B01', a null batch gives scph is null, and an embedded
            // quote is doubled by SqlText.
            return string.IsNullOrEmpty(scph) ? "scph is null" : "scph='" + SqlText(scph) + "'";
        }

        /// <summary>
        /// Doubles each single quote so the value can sit inside a quoted SQL literal; a null value
        /// comes back as null.
        /// </summary>
        private static string SqlText(string value)
        {
            return value == null ? null : value.Replace("'", "''");
        }

        /// <summary>
        /// Inserts a summary row through ins_g_wpxhqkb_new; the batch-level updates call it with
        /// zero quantities to create a row before adjusting it.
        /// </summary>
        public void WPXHQKB_Insert(int p_g_wp_id, decimal p_wpsyckl, decimal p_ckl
            , decimal p_xhzl, decimal p_ckzsl, string p_scph, string p_yxq)
        {
            string flag = "0";
            QueryParameterCollection qpc = new QueryParameterCollection();
            qpc.Add("p_g_wp_id", p_g_wp_id, DbType.Int32);
            qpc.Add("p_wpsyckl", p_wpsyckl, DbType.Decimal);
            qpc.Add("p_ckl", p_ckl, DbType.Decimal);
            qpc.Add("p_xhzl", p_xhzl, DbType.Decimal);
            qpc.Add("p_ckzsl", p_ckzsl, DbType.Decimal);
            qpc.Add("p_SCPH", p_scph, DbType.String);
            qpc.Add("p_YXQ", p_yxq, DbType.String);
            qpc.Add("p_flag", flag, DbType.String);
            qpc["p_flag"].Direction = ParameterDirection.Output;
            qpc["p_flag"].Size = 100;
            oda.Open();
            int i = oda.ExecuteNonQuery(CommandType.StoredProcedure, "ins_g_wpxhqkb_new", qpc);
            flag = qpc["p_flag"].Value.ToString();
            oda.Close();
            if (flag != "0")
            {
                throw new MyException("插入失败，物品消耗情况表");
            }
        }

        /// <summary>
        /// Updates a summary row through upd_g_wpxhqk_new with all quantities, the batch and the
        /// expiry value, checking p_flag as the other procedure calls do.
        /// </summary>
        public void WPXHQKB_UpDate(int p_g_wp_id, decimal p_wpsyckl, decimal p_ckl
            , decimal p_xhzl, decimal p_ckzsl, string p_scph, string p_yxq)
        {
            string flag = "0";
            QueryParameterCollection qpc = new QueryParameterCollection();

            qpc.Add("p_g_wp_id", p_g_wp_id, DbType.Int32);
            qpc.Add("p_wpsyckl", p_wpsyckl, DbType.Decimal);
            qpc.Add("p_ckl", p_ckl, DbType.Decimal);
            qpc.Add("p_xhzl", p_xhzl, DbType.Decimal);
            qpc.Add("p_ckzsl", p_ckzsl, DbType.Decimal);
            qpc.Add("p_SCPH", p_scph, DbType.String);
            qpc.Add("p_YXQ", p_yxq, DbType.String);
            qpc.Add("p_flag", flag, DbType.String);
            qpc["p_flag"].Direction = ParameterDirection.Output;
            qpc["p_flag"].Size = 100;
            oda.Open();
            int i = oda.ExecuteNonQuery(CommandType.StoredProcedure, "upd_g_wpxhqk_new", qpc);
            flag = qpc["p_flag"].Value.ToString();
            oda.Close();
            if (flag != "0")
            {
                throw new MyException("修改失败，物品消耗情况明细表");
            }
        }
        public void GetWpxhDT(ref DataTable wpxhdt, ref DataTable wpxhmx)
        {
            // The day's range runs from 00:00:00 to 23:59:59 of the local date, built as Oracle
            // to_date literals that are inlined into each query below.
            string begtime = "to_date('" + DateTime.Today.ToString("yyyy-MM-dd") + " 00:00:00','yyyy-mm-dd hh24:mi:ss')";
            string endtime = "to_date('" + DateTime.Today.ToString("yyyy-MM-dd") + " 23:59:59','yyyy-mm-dd hh24:mi:ss')";
            DataTable yjtj = new QueryBF().GetTable("select count(t.check_item_id) from tj_check_item t where is_checked=1 and " +
                " t.check_time >=" + begtime + " and t.check_time<=" + endtime);

            if (yjtj.Rows.Count > 0)
            {
                // Rule-type codes matched against sygzlx in g_xmdyhc; the first set of rules is
                // summed as is, and the second is multiplied by today's head count.
                int everymanday = 2009;
                int everymanCWday = 2010;
                string sql = "select sum(t.syjl) sl,g.g_wp_id wpid,wpmc from g_xmdyhc t,g_wp g where g.wpbh=t.wpbh " +
                     " and  t.sygzlx=" + everymanday + " group by g_wp_id,g.wpbh,wpmc";
                // Both ref tables are replaced rather than appended to: wpxhdt holds one summed
                // row per item, and wpxhmx holds one row per rule line with a fixed rule label and
                // an empty xhxm.
                wpxhdt = new QueryBF().GetTable(sql);
                wpxhmx = new QueryBF().GetTable("select t.syjl sl,g.g_wp_id wpid ,'每天消耗规则' xhgz,'' xhxm,wpmc from g_xmdyhc t,g_wp g where g.wpbh=t.wpbh  and" +
                                             "  t.sygzlx=" + everymanday);


                sql = "select sum(t.syjl) sl,g.g_wp_id wpid,wpmc from g_xmdyhc t,g_wp g where g.wpbh=t.wpbh " +
                         " and  t.sygzlx=" + everymanCWday + " group by g_wp_id,g.wpbh,wpmc";
                DataTable dt = new QueryBF().GetTable(sql);
                // x is the number of distinct reg_id values with a checked item today; for
                // example, a rule amount of 2 with x=15 adds 30 to the item's total.
                int x = new QueryBF().GetInt("select  count(distinct reg_id) from tj_check_item t where is_checked =1 and" +
              " t.check_time >=" + begtime + " and t.check_time<=" + endtime);
                for (int i = 0; i < dt.Rows.Count; i++)
                {
                    hzwpsl(wpxhdt, dt.Rows[i]["wpid"].ToString(), (Convert.ToDecimal(dt.Rows[i]["sl"].ToString()) * x).ToString(), dt.Rows[i]["wpmc"].ToString());
                    hzwpsl(wpxhmx, dt.Rows[i]["wpid"].ToString(), (Convert.ToDecimal(dt.Rows[i]["sl"].ToString()) * x).ToString(), "每天每人消耗规则", "", dt.Rows[i]["wpmc"].ToString());
                }

                // Sums syjl+ksl per item and check item for today's checked items that are not
                // given up, keeping sygzlxbs so the switch below can choose which rows count.
                sql = "select g_wp_id wpid,wpmc,sygzlxbs,item_id,item_name,sum(syjl+ksl) sl from v_goods_tj_check_items2 where is_checked=1 and (is_giveup is null or " +
                        "is_giveup=0) and  check_time >= " + begtime + "and check_time <=" + endtime + " group by g_wp_id ,wpmc,item_id,item_name,sygzlxbs";
                dt = new QueryBF().GetTable(sql);
                for (int i = 0; i < dt.Rows.Count; i++)
                {
                    // Only these four sygzlxbs values contribute, all handled the same way; rows
                    // with any other value are skipped.
                    switch (dt.Rows[i]["sygzlxbs"].ToString())
                    {
                        case "shl":

                            hzwpsl(wpxhdt, dt.Rows[i]["wpid"].ToString(), Convert.ToDecimal(dt.Rows[i]["sl"].ToString()).ToString(), dt.Rows[i]["wpmc"].ToString());
                            hzwpsl(wpxhmx, dt.Rows[i]["wpid"].ToString(), Convert.ToDecimal(dt.Rows[i]["sl"].ToString()).ToString(), "每天每人检查项目消耗规则", dt.Rows[i]["item_name"].ToString(), dt.Rows[i]["wpmc"].ToString());
                            break;
                        case "ygldb":
                            hzwpsl(wpxhdt, dt.Rows[i]["wpid"].ToString(), Convert.ToDecimal(dt.Rows[i]["sl"].ToString()).ToString(), dt.Rows[i]["wpmc"].ToString());
                            hzwpsl(wpxhmx, dt.Rows[i]["wpid"].ToString(), Convert.ToDecimal(dt.Rows[i]["sl"].ToString()).ToString(), "每天每人检查项目消耗规则", dt.Rows[i]["item_name"].ToString(), dt.Rows[i]["wpmc"].ToString());
                            break;
                        case "nymlxgjl":
                            hzwpsl(wpxhdt, dt.Rows[i]["wpid"].ToString(), Convert.ToDecimal(dt.Rows[i]["sl"].ToString()).ToString(), dt.Rows[i]["wpmc"].ToString());
                            hzwpsl(wpxhmx, dt.Rows[i]["wpid"].ToString(), Convert.ToDecimal(dt.Rows[i]["sl"].ToString()).ToString(), "每天每人检查项目消耗规则", dt.Rows[i]["item_name"].ToString(), dt.Rows[i]["wpmc"].ToString());
                            break;
                        case "tsl":
                            hzwpsl(wpxhdt, dt.Rows[i]["wpid"].ToString(), Convert.ToDecimal(dt.Rows[i]["sl"].ToString()).ToString(), dt.Rows[i]["wpmc"].ToString());
                            hzwpsl(wpxhmx, dt.Rows[i]["wpid"].ToString(), Convert.ToDecimal(dt.Rows[i]["sl"].ToString()).ToString(), "每天每人检查项目消耗规则", dt.Rows[i]["item_name"].ToString(), dt.Rows[i]["wpmc"].ToString());
                            break;
                    }
                }
                // Adds the extra amounts for abnormal results (check_result_flag_id>1 with a
                // YCWPBH present), charged to ycg_wp_id rather than the usual item.
                sql = "select ycg_wp_id wpid,ycwpmc wpmc,item_id,item_name,sum(v_goods_tj_check_items2.YCSYJL) sl from v_goods_tj_check_items2 where is_checked=1 and (is_giveup is null or " +
                         "is_giveup=0)   and v_goods_tj_check_items2.check_result_flag_id>1 and YCWPBH is not null and check_time >= " + begtime + "and check_time <=" + endtime +
                  "   group by ycg_wp_id ,ycwpmc,item_id,item_name";
                dt = new QueryBF().GetTable(sql);
                for (int i = 0; i < dt.Rows.Count; i++)
                {
                    hzwpsl(wpxhdt, dt.Rows[i]["wpid"].ToString(), Convert.ToDecimal(dt.Rows[i]["sl"].ToString()).ToString(), dt.Rows[i]["wpmc"].ToString());
                    hzwpsl(wpxhmx, dt.Rows[i]["wpid"].ToString(), Convert.ToDecimal(dt.Rows[i]["sl"].ToString()).ToString(), "每天每人检查异常项目消耗规则", dt.Rows[i]["item_name"].ToString(), dt.Rows[i]["wpmc"].ToString());
                }

            }
        }
        /// <summary>
        /// Merges an amount into the summary table: every row whose wpid equals the given id gets
        /// sl added, and a new row is added only when none matches; for example, an existing row
        /// "7" with sl 4 plus sl "30" becomes 34.
        /// </summary>
        private DataTable hzwpsl(DataTable dt, string wpid, string sl, string wpmc)
        {
            int flag = 0;
            for (int j = 0; j < dt.Rows.Count; j++)
            {
                if (dt.Rows[j]["wpid"].ToString() == wpid)
                {
                    // Both the stored and the incoming sl strings must convert to decimal, or
                    // Convert.ToDecimal throws a FormatException.
                    dt.Rows[j]["sl"] = Convert.ToDecimal(dt.Rows[j]["sl"].ToString()) + Convert.ToDecimal(sl);
                    flag++;

                }
            }
            if (flag == 0)
            {
                DataRow dr = dt.NewRow();
                dr["wpmc"] = wpmc;
                dr["wpid"] = wpid;
                dr["sl"] = sl;
                dt.Rows.Add(dr);
            }
            return dt;
        }
        /// <summary>
        /// Detail overload: it never merges and appends a new row on every call, so the detail
        /// table keeps one row per source rule or check item; the table needs wpid, sl, xhgz, xhxm
        /// and wpmc columns.
        /// </summary>
        private DataTable hzwpsl(DataTable dt, string wpid, string sl, string xhgz, string xhxm, string wpmc)
        {
            DataRow dr = dt.NewRow();
            dr["wpid"] = wpid;
            dr["sl"] = sl;
            dr["xhgz"] = xhgz;
            dr["xhgz"] = xhgz;
            dr["xhxm"] = xhxm;
            dr["wpmc"] = wpmc;
            dt.Rows.Add(dr);
            return dt;
        }
        /// <summary>
        /// Applies the outbound stock update for the batch first, then writes a detail row for the
        /// same quantity; the detail row carries no batch or expiry value.
        /// </summary>
        public void houtaijianshaowupin(decimal wpsyl, int wpid, string xhgz, string memo, string scph, string yxq)
        {
            Upd_Wpxhqkb_WPSYCQL_ChuKu(wpid, wpsyl, scph, yxq);

            WPXHMXB_Insert(wpid, wpsyl, xhgz, memo);
        }
        /// <summary>
        /// 存储过程
        /// </summary>

        public void G_WPXH()
        {


            // Runs the G_WPXH procedure with an empty parameter collection; no status flag is read
            // here, and the affected-row count is discarded.
            QueryParameterCollection qpc = new QueryParameterCollection();

            oda.Open();
            int i = oda.ExecuteNonQuery(CommandType.StoredProcedure, "G_WPXH", qpc);

            oda.Close();


        }
    }





}
