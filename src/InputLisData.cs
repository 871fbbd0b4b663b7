/*
 * Imports confirmed lab results into the checkup tables and lists the lab barcodes confirmed on a
 * given day. Insert reads one barcode's rows through QueryDA, maps each lab item code to active
 * local item ids, grades the result, resolves the tester and reviewer accounts to worker ids,
 * updates tj_check_item and adds missing tj_ks_summary rows, then has Tj_check_itemBF recompute
 * the registration's check state. GetCheckUser turns the day's barcodes into a quoted IN list and
 * returns the matching registration and tube details. Writes go through the shared oda, opened and
 * closed around each statement.
 */
using System;
using System.Data;

using CheckUpBE;

using System.Data.SqlClient;
using Websharp.Data;
using System.Collections;
using System.Data.OracleClient;

using Common;


namespace CheckUpBF
{
    public class InPutLisData
    {
        private OracleDataAccess oda = null;

        /// <summary>
        /// Name handed to QueryDA for the reads of view_for_tj; the writes below go through oda
        /// instead.
        /// </summary>
        string lisconnstring = "lis";
        bool isHasTubeBar;//有无申请管
        private Query_sys_para_lstBF paraBF;//系统参数

        public InPutLisData()
        {
            paraBF = new Query_sys_para_lstBF();
            oda = new OracleDataAccess();
            isHasTubeBar = paraBF.ChouX_IsMealZheKAndPopleZheK();
        }

        /// <summary>
        /// 插入检验数据
        /// </summary>
        /// <param name="barid">实验室条码</param>
        /// <param name="err">未匹配的项目信息</param>
        /// <param name="reg_id">登记编号</param>
        /// <returns></returns>
        public bool Insert(string barid, ref string err,string reg_id)
        {
            string result;
            string upward;
            string resultState;
            string memo;
            string oper_code;
            string rep_oper;
            string rep_time;

            int createby = 0;

            string strSql = "";

            // exeNum counts sample rows whose update touched at least one row; it is compared with
            // the sample count at the end to decide the return value.
            int exeNum = 0;
            string itemids = "";

            // Lab item codes with no active mapping, or whose update changed nothing; they are
            // joined into err after the loop.
            ArrayList unUseItem = new ArrayList();


            //获取记录数据
            strSql = "select * from view_for_tj where reg_no='" + (barid ?? "").Replace("'", "''") + "' and conf='T'";

            //数据集
            DataTable t_sample = new DataTable();
            t_sample = new QueryDA(lisconnstring).GetDataTableBySqlStr(strSql);

            string itemid = "";
            Tools tool = new Tools();
            for (int i = 0, j = 0; i < t_sample.Rows.Count; i++)
            {
                j = 0;
                // A lab code can map to several active local items, so dt may hold more than one
                // item_id; an empty dt sends the code straight to unUseItem.
                DataTable dt = new QueryBF().GetTable("select item_id from xm_item_lis t where lis_id='" + t_sample.Rows[i]["item_code"].ToString().Replace("'", "''") + "' and use_state_id=1");
                if (dt.Rows.Count > 0)
                {
                    // Joins column 0 of dt with quote delimiters into the list that is spliced
                    // into the IN (...) clauses below.
                    itemid = new Tools().GetTabelToString(dt, 0, "'", "','", "'");
                    result = t_sample.Rows[i]["result"].ToString().Trim();
                    string unit = t_sample.Rows[i]["upbound"].ToString().Trim();
                    string downwords = t_sample.Rows[i]["downbound"].ToString().Trim();

                    // The upbound column is kept in unit. Example: downbound 3.5 and upbound 5.5
                    // give memo "3.5-5.5"; with only one bound memo is that bound alone, and with
                    // neither it is empty.
                    if (downwords != "" && unit != "")
                    {
                        memo = downwords + "-" + unit;
                    }
                    else if (downwords != "")
                    {
                        memo = downwords;
                    }
                    else if (unit != "")
                    {
                        memo = unit;
                    }
                    else
                    {
                        memo = "";
                    }
                    int rowNum;
                    // Numeric results are graded only when both bounds are numeric, otherwise they
                    // count as normal. Example with range 3.5-5.5: 6.0 gives "↑" and state 2, 3.0
                    // gives "↓" and state 2, and 4.0 or exactly 5.5 gives "" and state 1.
                    if (tool.checkDecimal(result))
                    {
                        if (tool.checkDecimal(downwords) && tool.checkDecimal(unit))
                        {
                            if (Convert.ToDecimal(result) < Convert.ToDecimal(downwords))
                            {
                                upward = "↓";
                                resultState = "2";
                            }
                            else if (Convert.ToDecimal(result) > Convert.ToDecimal(unit))
                            {
                                upward = "↑";
                                resultState = "2";
                            }
                            else
                            {
                                upward = "";
                                resultState = "1";
                            }
                        }
                        else
                        {
                            upward = "";
                            resultState = "1";
                        }
                        //结果状态1,2 正常阳性
                    }
                    else
                    {
                        // Text results get state 1 only when xm_result_disc holds the same text
                        // with flag 1 for one of the mapped items; any other text gets state 2.
                        int count = new QueryBF().GetInt("select count(*) from xm_result_disc t where t.item_id in(" + itemid + ") and t.check_result_flag_id=1 and t.result = '" + result.Trim().Replace("'", "''") + "'");
                        if (count == 0)
                        {
                            resultState = "2";
                        }
                        else
                        {
                            resultState = "1";
                        }
                        upward = "";
                    }
                    //检验人检验时间
                    DataTable workDt = new WorksBF().GetWorkByWorker_Name(t_sample.Rows[i]["oper_code"].ToString().ToLower());
                    if (workDt.Rows.Count == 0)
                    {
                        throw new MyException("lis检验操作员账号：" + t_sample.Rows[i]["oper_code"].ToString().ToLower() + " 未在体检软件中创建，导致实验室条码：" + barid + "的检验项目导入失败，请在体检软件中创建后，重新导入！");
                    }
                    oper_code = workDt.Rows[0]["worker_id"].ToString();
                    workDt = new WorksBF().GetWorkByWorker_Name(t_sample.Rows[i]["rep_oper"].ToString().ToLower());
                    if (workDt.Rows.Count == 0)
                    {
                        throw new MyException("lis审核操作员账号：" + t_sample.Rows[i]["rep_oper"].ToString().ToLower() + " 未在体检软件中创建，导致实验室条码：" + barid + "的检验项目导入失败，请在体检软件中创建后，重新导入！");
                    }
                    rep_oper = workDt.Rows[0]["worker_id"].ToString();

                    // createby keeps the reviewer id of the last matched row and is later passed
                    // to the state recomputation; Convert.ToInt32 throws if worker_id is not an
                    // integer.
                    createby = Convert.ToInt32(rep_oper);
                    // rep_time becomes the current culture's short date string and is then parsed
                    // by to_date with 'yyyy-mm-dd', so that short date pattern must match this
                    // format.
                    rep_time = Convert.ToDateTime(t_sample.Rows[i]["rep_time"].ToString()).ToShortDateString();
                    //写入体检项目
                    strSql = "update tj_check_item t set " +
                    "t.check_rusult='" + result.Replace("'", "''") +
                    "',t.check_result_flag_id=" + resultState +
                    ",t.origin_id=1" +
                    ", t.result_state='" + upward +
                    "',t.memo='" + memo.Replace("'", "''") +
                    "',t.create_by=" + oper_code +
                    ",t.modify_by=" + rep_oper +
                    ",t.modify_time=to_date('" + rep_time + "','yyyy-mm-dd') " +
                    " ,t.is_checked=1"
                    + " where t.reg_id='" + (reg_id ?? "").Replace("'", "''") + "'"
                    + " and t.item_id in( " + itemid + ")";

                    oda.Open();
                    // A rowNum of zero means the registration has none of the mapped items, and
                    // the lab code is then reported through unUseItem.
                    rowNum = oda.ExecuteNonQuery(strSql);
                    oda.Close();


                    //汇总表
                    for (int n = 0; n < dt.Rows.Count; n++)
                    {
                        // The database function get_smallname_id_by_item_id gives the summary item
                        // id; a tj_ks_summary row is inserted only when none exists yet for this
                        // registration and id, so repeated imports add no duplicates.
                        string smallitemid = new QueryBF().GetScalar("select get_smallname_id_by_item_id(" + dt.Rows[n]["item_id"].ToString() + ") from dual");
                        DataTable tj_ks_summaryDt = new QueryBF().GetTable("select * from tj_ks_summary t where t.reg_id ='" + (reg_id ?? "").Replace("'", "''") + "' and t.item_id=" + smallitemid);
                        if (tj_ks_summaryDt.Rows.Count == 0)
                        {
                            strSql = "insert into TJ_KS_SUMMARY ( KS_SUMMARY_ID , ITEM_ID , REG_ID , CREATE_BY , MODIFY_BY , USE_STATE_ID , CREATE_TIME , MODIFY_TIME ) " +
                              "values( " + "SEQ_TJ_KS_SUMMARY.nextval" + " , " + smallitemid + " , '" + (reg_id ?? "").Replace("'", "''") + "' , " + oper_code + " , " + rep_oper + " , 1 , sysdate , sysdate )";

                            oda.Open();
                            oda.ExecuteNonQuery(strSql);
                            oda.Close();

                        }
                    }

                    if (rowNum > 0)
                    {
                        exeNum++;

                    }
                    else
                    {

                        unUseItem.Add(t_sample.Rows[i]["item_code"].ToString());
                    }

                }
                else
                {
                    unUseItem.Add(t_sample.Rows[i]["item_code"].ToString());
                }
            }

            if (unUseItem.Count > 0)
            {
                // err is written only when something was unmatched, so the caller's prior value
                // survives a fully matched import; codes are joined with "、".
                err = "实验室号码：" + barid + " Lis项目编号：" + new Tools().GetArrayToString(unUseItem, "、");
            }

            //判定汇总表状态
            if (t_sample.Rows.Count > 0)
            {
                Tj_check_itemBF itemBF = new Tj_check_itemBF();
                Tj_ClientCheckBF ckBF = new Tj_ClientCheckBF();
                string statebz = "";
                if (ckBF.GetKHWJKs(Convert.ToInt32(reg_id)).Rows.Count > 0)
                {
                    itemBF.Dpd_tj_regist_check_state(3, Convert.ToInt32(reg_id), ref statebz, createby);
                }
                else
                {
                    itemBF.Dpd_tj_regist_check_state(4, Convert.ToInt32(reg_id), ref statebz, createby);
                }

            }

            unUseItem.Clear();


            // An empty view result also returns false, although nothing failed.
            if (exeNum == t_sample.Rows.Count && t_sample.Rows.Count > 0)
            {
                return true;
            }
            return false;

        }

        public DataTable GetCheckUser(string startime)
        {
            string barcode;

            // startime is treated as a day string; hssj is compared against that day's 00:00:00
            // and 23:59:59 text bounds.
            string day = (startime ?? "").Replace("'", "''");
            string strSql = @" 
select  distinct reg_no from view_for_tj";
            strSql = strSql + " where conf='T'" +
                "and hssj<='" + day + " 23:59:59' and hssj>='" + day + " 00:00:00'";

            DataTable t_sample = new DataTable();
            t_sample = new QueryDA(lisconnstring).GetDataTableBySqlStr(strSql);

            for (int i = 0; i < t_sample.Rows.Count; i++)
            {
                if (t_sample.Rows[i][0] != DBNull.Value)
                {
                    // Each reg_no has its quotes doubled in place before the column is joined into
                    // the quoted IN list.
                    t_sample.Rows[i][0] = t_sample.Rows[i][0].ToString().Replace("'", "''");
                }
            }
            barcode = new Tools().GetTabelToString(t_sample, 0, "'", "','", "'");
            // With no barcodes, the where 1=2 query still returns the same aliased columns but no
            // rows, so callers get an empty table of the expected shape.
            if (barcode.Trim() != "")
            {
                strSql = "select ccode 客户号,barcode 体检号 ,name 姓名,sex_name 性别,reg_age 年龄, bube_code 实验室条码 ,bar_gr_name 实验室条码名称,"
               + "tube_clour_type_name 试管颜色,com_names 组合明细,items 项目明细,reg_id 登记编号 from V_CX_REG_BAR_GROUP_SHOW_lis where bube_code in (" + barcode + ")";
            }
            else
            {
                strSql = "select ccode 客户号,barcode 体检号 ,name 姓名,sex_name 性别,reg_age 年龄, bube_code 实验室条码 ,bar_gr_name 实验室条码名称,"
                     + "tube_clour_type_name 试管颜色,com_names 组合明细,items 项目明细,reg_id 登记编号 from V_CX_REG_BAR_GROUP_SHOW_lis where 1=2";
            }

            return new QueryBF().GetTable(strSql);
        }
    }
}
