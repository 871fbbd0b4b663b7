/*
 * Imports laboratory results for one lab barcode from a LIS view into the check-up item table,
 * then adds missing department-summary rows and moves the registration's check state on. Insert
 * reads the result rows through QueryLisBF and maps each LIS test id to check items through
 * xm_item_lis. It classifies each result as normal (1) or abnormal (2) and writes it with an
 * update keyed by reg_id and the mapped item ids. GetCheckUser and GetCheckUserByBarcode list
 * registrations whose lab barcodes appear in the LIS view, selected either by receive day or by
 * one check-up barcode. All SQL is built as text, with Esc and Num wrapping the inserted values.
 */
using System;
using System.Collections;
using System.Data;
using Common;


namespace CheckUpBF
{
    public class InPutLisDataFendaVio
    {
        private Websharp.Data.OracleDataAccess oda;
        private bool isHasTubeBar;
        private Query_sys_para_lstBF paraBF;
        private QueryLisBF lisBF;
        /// <summary>
        /// Every LIS query in this class reads from this view; it is set once in the constructor.
        /// </summary>
        private string lisTableName;
        public InPutLisDataFendaVio()
        {
            paraBF = new Query_sys_para_lstBF();
            lisBF = new QueryLisBF();
            oda = new Websharp.Data.OracleDataAccess();
            lisTableName = "zhlis.vi_testresult_tj";//lis数据存储视图
            isHasTubeBar = paraBF.ChouX_IsMealZheKAndPopleZheK();
        }

        /// <summary>
        /// Doubles each single quote so the value can sit inside a quoted SQL literal, so O'Neil
        /// becomes O''Neil. A null value becomes an empty string.
        /// </summary>
        private static string Esc(string value)
        {
            return value == null ? "" : value.Replace("'", "''");
        }

        /// <summary>
        /// Wraps the escaped value in an Oracle to_number call, so "123" yields to_number('123'). A
        /// non-numeric value makes the database reject the statement.
        /// </summary>
        private static string Num(string value)
        {
            return "to_number('" + Esc(value) + "')";
        }

        /// <param name="barid">lis条码号</param>
        /// <param name="reg_id">体检号</param>
        public bool Insert(string barid,ref string err,string reg_id)
        {
            // Returns true only when the LIS has at least one row for barid and every row updated
            // at least one check item. Rows with no active mapping, or whose update touched
            // nothing, are collected in al and reported through err; otherwise err is left
            // unchanged.
            string itemID, result, resultFlag, inforid,check_by, resultState;
            int check_by_int=0;
            string tubeBar = "";
            int isCheck = 0;
            string itemSql = "";
            string date;
            ArrayList al = new ArrayList();
            itemSql = "select * from " + lisTableName + " where per_doctadviseno='" + Esc(barid) + "'";

            DataTable itemTb = lisBF.GetTable(itemSql);
            Common.Tools tool = new Tools();
            for (int i = 0; i < itemTb.Rows.Count; i++)
            {//根据lis提供项目编号查询对应检查项目编号
                // One LIS test id can map to several check items, and only mappings with
                // use_state_id 1 count. A test id with no such mapping goes straight to the
                // unmatched list in the else branch.
                DataTable dtItem = new QueryBF().GetTable("select item_id from xm_item_lis t where lis_id=" + Num(itemTb.Rows[i]["testid"].ToString()) + " and use_state_id=1");
                if (dtItem.Rows.Count>0)
                {
                    // The mapped item ids become one text list that is placed inside the in(...)
                    // clauses of the count and update statements below.
                    itemID = new Tools().GetTabelToString(dtItem, 0, "'", "','", "'");
                    result = itemTb.Rows[i]["testresult"].ToString().Trim();
                    string refhi = itemTb.Rows[i]["refhi"].ToString().Trim();//结果上限
                    string reflo = itemTb.Rows[i]["reflo"].ToString().Trim();//结果下限
                    string refDown;
                    // The reference text stored in memo is "low-high" when both bounds exist,
                    // otherwise whichever bound is present, otherwise empty. For example, reflo
                    // 3.5 and refhi 5.5 give "3.5-5.5".
                    if (reflo != "" && refhi != "")
                    {
                        refDown = reflo + "-" + refhi;
                    }
                    else if (reflo != "")
                    {

                        refDown = reflo;
                    }
                    else if (refhi != "")
                    {
                        refDown = refhi;
                    }
                    else
                    {
                        refDown = "";
                    }
                    resultState = itemTb.Rows[i]["hint"].ToString().Trim();
                    //判断结果数值，并对结果lis表中上下限，如果小于下限或大于上限为2

                    if (tool.checkDecimal(result))
                    {
                        // A numeric result is flagged 2 below reflo or above refhi, and 1
                        // otherwise. The bounds are inclusive: with range 3.5–5.5, a result of 6.1
                        // gives 2 and 5.5 gives 1. If either bound is not numeric, no range check
                        // runs and the flag is 1.
                        if (tool.checkDecimal(reflo) && tool.checkDecimal(refhi))
                        {
                            if (Convert.ToDecimal(result) < Convert.ToDecimal(reflo))
                            {
                                resultFlag = "2";
                            }
                            else if (Convert.ToDecimal(result) > Convert.ToDecimal(refhi))
                            {
                                resultFlag = "2";
                            }
                            else
                            {
                                resultFlag = "1";
                            }
                        }
                        else
                        {
                            resultFlag = "1";
                        }
                    }
                    else
                    {
                        // A non-numeric result is normal (1) only when its text exactly matches a
                        // result description flagged 1 for any of the mapped items; otherwise it
                        // is 2. For text results the LIS hint is cleared.
                        int num = new QueryBF().GetInt("select count(*) from xm_result_disc t where t.item_id in (" + itemID + ") and t.check_result_flag_id=1 and t.result='" + Esc(result) + "'");
                        if (num == 0)
                        {
                            resultFlag = "2";
                        }
                        else
                        {
                            resultFlag = "1";
                        }
                        resultState = "";
                    }
                    // The LIS receiver and check-operator names must match worker accounts. A
                    // missing account throws MyException, which stops the import partway, with
                    // rows handled earlier already written.
                    DataTable dt = new WorksBF().GetWorkByWorker_Name(itemTb.Rows[i]["receiver"].ToString());
                    if (dt.Rows.Count == 0)
                    {
                        throw new MyException("lis操作员账号：" + itemTb.Rows[i]["receiver"].ToString() + " 未在体检软件中创建账号，请在体检软件中创建后，重新导入！");
                    }
                    inforid = dt.Rows[0]["worker_id"].ToString();

                    //复审人
                    dt = new WorksBF().GetWorkByWorker_Name(itemTb.Rows[i]["checkoperator"].ToString());
                    if (dt.Rows.Count == 0)
                    {
                        throw new MyException("lis操作员账号：" + itemTb.Rows[i]["checkoperator"].ToString() + " 未在体检软件中创建账号，请在体检软件中创建后，重新导入！");
                    }
                    check_by = dt.Rows[0]["worker_id"].ToString();
                    // check_by_int keeps the reviewer of the last matched row. It is passed later
                    // to the registration state update.
                    check_by_int = Convert.ToInt32(check_by);
                    // The receive time is cut to a short date string and parsed with the
                    // 'yyyy-mm-dd' mask, so the update needs the current culture's short date
                    // format to fit that mask.
                    date = Convert.ToDateTime(itemTb.Rows[i]["receivetime"].ToString()).ToShortDateString();
                    // Marks the mapped items of this registration as checked, storing result,
                    // flag, hint, reference text, the receiver as creator and the reviewer as
                    // modifier. r receives the number of updated rows.
                    itemSql = "update tj_check_item t set t.check_rusult='" + Esc(result) + "',t.check_result_flag_id=" + resultFlag + ",t.origin_id=1, t.result_state='" + Esc(resultState) + "',t.memo='" + Esc(refDown) + "',t.create_by=" + inforid + ",t.modify_by=" + check_by + ",t.modify_time=to_date('" + Esc(date) + "','yyyy-mm-dd')  ,t.is_checked=1 where t.reg_id=" + Num(reg_id) + " and t.item_id in( " + itemID + ")";
                    oda.Open();
                    int r = oda.ExecuteNonQuery(itemSql);
                    oda.Close();

                    // Each mapped item's department id comes from a database function. A
                    // TJ_KS_SUMMARY row is inserted only when this registration has none for that
                    // department, so importing the same barcode again adds no duplicates.
                    for (int j = 0; j < dtItem.Rows.Count; j++)
                    {
                        string ks_id = new QueryBF().GetScalar("select get_smallname_id_by_item_id(" + dtItem.Rows[j]["item_id"].ToString() + ") from dual");
                        DataTable ksSum=new QueryBF().GetTable("select * from tj_ks_summary t where t.reg_id ="+Num(reg_id)+" and t.item_id="+ks_id);
                        if (ksSum.Rows.Count == 0)
                        {
                            itemSql = "insert into TJ_KS_SUMMARY ( KS_SUMMARY_ID , ITEM_ID , REG_ID , CREATE_BY , MODIFY_BY , USE_STATE_ID , CREATE_TIME , MODIFY_TIME ) values( SEQ_TJ_KS_SUMMARY.nextval , " + ks_id + " , " + Num(reg_id) + " , " + inforid + " , " + check_by + " , 1 , sysdate , sysdate )";
                            oda.Open();
                            oda.ExecuteNonQuery(itemSql);
                            oda.Close();
                        }
                    }

                    // A LIS row counts as imported only when its update touched at least one check
                    // item; otherwise its test id is reported as unmatched.
                    if (r > 0)
                    {
                        isCheck++;
                    }
                    else
                    {
                        al.Add(itemTb.Rows[i]["testid"].ToString());
                    }
                }
                else
                {
                    al.Add(itemTb.Rows[i]["testid"].ToString());
                }
            }

            if (al.Count > 0)
            {
                // Builds the message from the lab barcode plus the unmatched LIS test ids, joined
                // with "、".
                err = "实验室号码：" +barid+" Lis项目编号：" + new Tools().GetArrayToString(al,"、");
            }

            // Whenever the LIS returned rows, the registration state is set, even if some rows did
            // not match. The state is 3 when GetKHWJKs returns rows for this registration and 4
            // otherwise. reg_id must be an integer string here.
            if (itemTb.Rows.Count > 0)
            {
                Tj_check_itemBF itemBf = new Tj_check_itemBF();
                Tj_ClientCheckBF khBf = new Tj_ClientCheckBF();
                string error = "";
                if (khBf.GetKHWJKs(Convert.ToInt32(reg_id)).Rows.Count > 0)
                {
                    itemBf.Dpd_tj_regist_check_state(3, Convert.ToInt32(reg_id), ref error, check_by_int);
                }
                else
                {
                    itemBf.Dpd_tj_regist_check_state(4, Convert.ToInt32(reg_id), ref error, check_by_int);
                }
            }
            if (isCheck == itemTb.Rows.Count && itemTb.Rows.Count>0)
            {
                return true;
            }
            else return false;
        }

        /// <summary>
        /// 根据起始时间查询lis中体检条码
        /// </summary>
        public DataTable GetCheckUser(string startDate)
        {
            string bar;
            // startDate is expected as yyyy-MM-dd. The two bounds cover that whole day, from
            // 00:00:00 to 23:59:59 inclusive.
            string sDate = startDate + " 00:00:00";
            string eDate = startDate + " 23:59:59";


            string barSql = "select distinct per_doctadviseno from " + lisTableName + " where 1=1 ";
            barSql += " and (receivetime >= to_date('" + Esc(sDate) + "','yyyy-MM-dd hh24:mi:ss')  and receivetime <=  to_date('" + Esc(eDate) + "','yyyy-MM-dd hh24:mi:ss'))";

            DataTable barTable = lisBF.GetTable(barSql);
            // bar holds the distinct LIS barcodes as text and is placed directly into the in(...)
            // clause below.
            bar = new Tools().GetTabelToStringNoSpace(barTable);
            string sql;
            // With no barcodes, the where 1=2 query returns an empty table with the same columns,
            // so callers get the same column layout in both cases.
            if (bar.Trim() != "")
            {
                // Only rows with a non-null bube_code are listed. The column aliases are the
                // display headers seen by callers.
                sql = "select ccode 客户号,barcode 体检号 ,name 姓名,sex_name 性别,reg_age 年龄, reg_bar_gr_id 实验室条码 ,bar_gr_name 实验室条码名称,tube_clour_type_name 试管颜色,com_names 组合明细,items 项目明细,reg_id 登记编号 from V_CX_REG_BAR_GROUP_SHOW_lis where bube_code is not null and reg_bar_gr_id in (" + bar + ")";
            }
            else
            {
                sql = "select ccode 客户号,barcode 体检号 ,name 姓名,sex_name 性别,reg_age 年龄, reg_bar_gr_id 实验室条码 ,bar_gr_name 实验室条码名称,tube_clour_type_name 试管颜色,com_names 组合明细,items 项目明细,reg_id 登记编号 from V_CX_REG_BAR_GROUP_SHOW_lis where 1=2";
            }
            return new QueryBF().GetTable(sql);
        }

        /// <summary>
        /// Works like GetCheckUser, but selects the LIS barcodes by check-up barcode (barcode_tj)
        /// instead of by receive day.
        /// </summary>
        public DataTable GetCheckUserByBarcode(string barcode)
        {
            string bar;


            string barSql = "select distinct per_doctadviseno from " + lisTableName + " where 1=1 ";
            // The barcode is compared as a quoted, escaped text literal, so only an exact match
            // selects rows.
            barSql += "and barcode_tj = '"+Esc(barcode)+"'";

            DataTable barTable = lisBF.GetTable(barSql);
            bar = new Tools().GetTabelToStringNoSpace(barTable);
            string sql;
            if (bar.Trim() != "")
            {
                sql = "select ccode 客户号,barcode 体检号 ,name 姓名,sex_name 性别,reg_age 年龄, reg_bar_gr_id 实验室条码 ,bar_gr_name 实验室条码名称,tube_clour_type_name 试管颜色,com_names 组合明细,items 项目明细,reg_id 登记编号 from V_CX_REG_BAR_GROUP_SHOW_lis where bube_code is not null and reg_bar_gr_id in (" + bar + ")";
            }
            else
            {
                sql = "select ccode 客户号,barcode 体检号 ,name 姓名,sex_name 性别,reg_age 年龄, reg_bar_gr_id 实验室条码 ,bar_gr_name 实验室条码名称,tube_clour_type_name 试管颜色,com_names 组合明细,items 项目明细,reg_id 登记编号 from V_CX_REG_BAR_GROUP_SHOW_lis where 1=2";
            }
            // The query runs against the main database through QueryBF, not against the LIS.
            return new QueryBF().GetTable(sql);
        }
    }
}
