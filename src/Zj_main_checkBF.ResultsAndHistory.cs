/*
 * Builds the chief-examiner results-and-advice table for one registration, and reads history,
 * diagnosis and advice-template tables from the database. GetResultAndAdviceByReg_id returns the
 * saved review rows when a first review exists. Otherwise it assembles a proposed list: derived
 * blood-pressure and BMI rows, then the abnormal items, then merged hepatitis B and
 * blood-viscosity rows, then a pass that splits "name:value" results. The smaller query methods
 * feed that assembly, and GetIllNameByXmlNode supplies display texts from WindowConfig.xml. Every
 * query opens the shared oda accessor, runs one statement and closes it again, so calls do not
 * overlap.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.Data;
using Websharp.Data;
using CheckUpBE;
using System.Collections;
using CheckUpBF;
using Common;
using CommonAccess;
using System.Windows.Forms;
using System.Xml;

namespace CheckUpBF
{
    /// <summary>
    /// 职检-主检业务逻辑
    /// </summary>
    public partial class Zj_main_checkBF
    {
        /// <summary>
        /// 根据reg_id 找检查结果和建议
        /// </summary>
        /// <param name="reg_id"></param>
        /// <returns></returns>
        public DataTable GetResultAndAdviceByReg_id(int reg_id, DataTable ycjgdb)
        {
            // Saved first-review rows come back ordered by PLACE. KSNAME is aliased to ITEM_NAME
            // and ITEM_NAME to ITEM_NAMES, so the columns match the generated table built further
            // down.
            string sql = "select KSNAME as ITEM_NAME,ITEM_NAME as ITEM_NAMES,KSNAMEID, CHECK_RESULT, ADVICE, PLACE,mc_detail_id, CLASS from v_zj_main_admin_detail where REG_ID = :reg_id order by PLACE";

            QueryParameterCollection param = new QueryParameterCollection();
            param.Add("reg_id", reg_id, DbType.Int32);

           

            DataSet ds = new DataSet();

            // Only one branch runs, because the parameter collection always holds reg_id here. The
            // else branch is reached only after a Clear.
            oda.Open();
            if (param.Count > 0)
            {
                ds = oda.ExecuteDataset(CommandType.Text, sql, param);
            }
            else
            {
                ds = oda.ExecuteDataset(CommandType.Text, sql);
            }
            oda.Close();

            // The saved rows win if any exist, or if the zj_main_check row has state "1", even
            // when it has no detail rows. GetMainCheck is queried twice in this test.
            if (ds.Tables[0].Rows.Count > 0 || //若已经做过初次审核
                (GetMainCheck(reg_id).Rows.Count > 0 && GetMainCheck(reg_id)
                .Rows[0]["MAIN_CHECK_STATE_ID"].ToString() == "1"))//或主检将此人体检完成
            {
                return ds.Tables[0];
            }
            else//若未做过初次审核
            {
                #region 查询该病人的需要检查但未查的项目
                // Lists items whose check_result_flag_id is not 1. mc_detail_id is filled with the
                // literal text 'mc_detail_id' and CLASS is empty, because these rows are not yet
                // saved. WINDOW_PLACE is the first sort key.
                sql = "select   KSNAME as ITEM_NAME,'' as ITEM_NAMES,KSNAMEID,SUM_CONTENT as CHECK_RESULT , ADVICE ,WINDOW_PLACE ,PLACE,'mc_detail_id' as mc_detail_id, '' as CLASS  " +
                      " from v_zj_iffycheckitems where REG_ID = " + reg_id + " and check_result_flag_id <>1 order by WINDOW_PLACE,place";

                ds.Clear();

                // The parameters are cleared so the plain ExecuteDataset overload runs, since
                // reg_id is concatenated into this SQL.
                param.Clear();

                oda.Open();
                if (param.Count > 0)
                {
                    ds = oda.ExecuteDataset(CommandType.Text, sql, param);
                }
                else
                {
                    ds = oda.ExecuteDataset(CommandType.Text, sql);
                }
                oda.Close();

                #endregion

                DataTable db_result = ds.Tables[0];
                // result is an empty copy of the second query's schema, including WINDOW_PLACE.
                // Derived rows are added to it first and the abnormal items are copied in after
                // them, so the general-exam rows lead the list.
                DataTable result = ds.Tables[0].Clone();


                //血压
                DataTable sgtz = new QueryBF().GetTable("select check_rusult,DownAndUp from v_kh_check_items where reg_id=" +
                    reg_id + " and item_id=Get_TJ_SgTzSbpDbp_ID('sbp')");
                // gy holds the first cell (check_rusult) of the 'sbp' item. sgtz keeps the
                // DownAndUp range text for the range path below. gy is empty when the item is
                // missing.
                string gy = "";
                if (sgtz.Rows.Count > 0)
                {
                    gy = sgtz.Rows[0][0].ToString();
                }
                else
                {
                    gy = ""; //高压
                }
                DataTable sgtz2 = new QueryBF().GetTable("select check_rusult,DownAndUp from v_kh_check_items where reg_id=" +
                 reg_id + " and item_id=Get_TJ_SgTzSbpDbp_ID('dbp')");
                // dy is the 'dbp' counterpart of gy, read the same way. sgtz2 keeps its DownAndUp
                // range.
                string dy = "";
                if (sgtz2.Rows.Count > 0)
                {
                    dy = sgtz2.Rows[0][0].ToString();
                }
                else
                {
                    dy = ""; //低压
                }
                //基本体重
                string sg = new QueryBF().GetScalar("select check_rusult from v_kh_check_items where reg_id=" + reg_id + " and item_id=Get_TJ_SgTzSbpDbp_ID('身高')");
                string tz = new QueryBF().GetScalar("select check_rusult from v_kh_check_items where reg_id=" + reg_id + " and item_id=Get_TJ_SgTzSbpDbp_ID('体重')");

                string xueya = ""; string tzzs = "";

                // This switch chooses how blood pressure is judged. "0" compares against each
                // item's own reference range. Any other text uses the CheckResult grading,
                // including "" when the file or node is missing.
                string illName = GetIllNameByXmlNode("XueYa", "XyBpg");

                if (illName.Trim() != "0")

                {
                    if (gy.Trim() != "" && dy.Trim() != "" && new Tools().checkDecimal(gy) && new Tools().checkDecimal(dy))
                    {
                        // The grade is computed only when both readings are present and numeric.
                        // Otherwise xueya stays "", and no blood-pressure row is added.
                        xueya = new CheckResult().GetXueYa(Convert.ToDecimal(gy), Convert.ToDecimal(dy));
                    }
                }

                if (sg.Trim() != "" && tz.Trim() != ""
                && new Tools().checkDecimal(tz) && new Tools().checkDecimal(sg))
                {
                    // Height is divided by 100 before grouping, so 170 is passed as 1.70.
                    tzzs = new CheckResult().GetBMIGroup(Convert.ToDecimal(tz), Convert.ToDecimal(sg) / 100);


                }

                if (illName.Trim() != "0")
                {
                    // The three normal grades and the empty result add nothing. Each other grade
                    // adds one row.
                    if (xueya != "正常高值" && xueya != "正常血压" && xueya != "理想血压" && xueya != "")
                    {
                        string illname = "";
                        // The four known grades map to config texts gxy1, gxy2, gxy3 and dxy. Any
                        // other grade text leaves illname empty, but the row is still added.
                        if (xueya.Trim() == "Ⅰ级高血压")
                        {
                            illname = GetIllNameByXmlNode("XueYa", "gxy1").Trim();
                        }
                        if (xueya.Trim() == "Ⅱ级高血压")
                        {
                            illname = GetIllNameByXmlNode("XueYa", "gxy2").Trim();
                        }
                        if (xueya.Trim() == "Ⅲ级高血压")
                        {
                            illname = GetIllNameByXmlNode("XueYa", "gxy3").Trim();

                        }
                        if (xueya.Trim() == "低血压")
                        {
                            illname = GetIllNameByXmlNode("XueYa", "dxy").Trim();

                        }

                        DataRow row = result.NewRow();
                        row["ITEM_NAME"] = "一般检查";
                        row["ITEM_NAMES"] = "血压";
                        // Every general-exam row takes its KSNAMEID from a database function. The
                        // advice lookup then matches on that id, the exact result text and key
                        // '1'.
                        string ksnameid = new QueryBF().GetScalar("select Get_YiBanJianChaKs_ID() from dual");
                        row["KSNAMEID"] = ksnameid;
                        row["CHECK_RESULT"] = illname;
                        // Single quotes in illname are doubled so the text can sit inside the SQL
                        // literal.
                        row["ADVICE"] = new QueryBF().GetScalar("select zj_m_advice.advice from zj_m_advice where zj_m_advice.item_id= " + ksnameid
                            + " and zj_m_advice.familiar_check_result ='" + illname.Replace("'", "''") + "' and zj_m_advice.key = '1'");

                        result.Rows.Add(row);
                    }
                }
                else
                {
                    if (gy.Trim() != "" && dy.Trim() != "" && new Tools().checkDecimal(gy) && new Tools().checkDecimal(dy))
                    {
                        // DownAndUp is split on "-" into lower and upper bounds. Without two
                        // pieces the bounds become decimal.MinValue and MaxValue, so no comparison
                        // below can fire.
                        string[] high = new Tools().GetSplitString("-", sgtz.Rows[0][1].ToString());
                        string[] low = new Tools().GetSplitString("-", sgtz2.Rows[0][1].ToString());
                        decimal highs = high.Length > 1 ? StaticTool.ToDecimal(high[0]) : decimal.MinValue;
                        decimal highx = high.Length > 1 ? StaticTool.ToDecimal(high[1]) : decimal.MaxValue;
                        decimal lows = low.Length > 1 ? StaticTool.ToDecimal(low[0]) : decimal.MinValue;
                        decimal lowx = low.Length > 1 ? StaticTool.ToDecimal(low[1]) : decimal.MaxValue;
                        // The four checks are independent, so up to two rows can appear, one for
                        // each reading. For example, range "90-140" with gy 150 gives
                        // "高压:(150)偏高". The closing colon pass later moves "高压" into ITEM_NAMES.
                        if (Convert.ToDecimal(gy) < highs)
                        {
                            DataRow row = result.NewRow();
                            row["ITEM_NAME"] = "一般检查";
                            row["ITEM_NAMES"] = "血压";
                            string ksnameid = new QueryBF().GetScalar("select Get_YiBanJianChaKs_ID() from dual");
                            row["KSNAMEID"] = ksnameid;
                            row["CHECK_RESULT"] = "高压:(" + gy + ")偏低";
                            row["ADVICE"] = new QueryBF().GetScalar("select zj_m_advice.advice from zj_m_advice where zj_m_advice.item_id= " + ksnameid + " and zj_m_advice.familiar_check_result ='高压偏低' and zj_m_advice.key = '1'");

                            result.Rows.Add(row);
                        }
                        if (Convert.ToDecimal(gy) > highx)
                        {
                            DataRow row = result.NewRow();
                            row["ITEM_NAME"] = "一般检查";
                            row["ITEM_NAMES"] = "血压";
                            string ksnameid = new QueryBF().GetScalar("select Get_YiBanJianChaKs_ID() from dual");
                            row["KSNAMEID"] = ksnameid;
                            row["CHECK_RESULT"] = "高压:(" + gy + ")偏高";
                            row["ADVICE"] = new QueryBF().GetScalar("select zj_m_advice.advice from zj_m_advice where zj_m_advice.item_id= " + ksnameid + " and zj_m_advice.familiar_check_result ='高压偏高' and zj_m_advice.key = '1'");
                            result.Rows.Add(row);
                        }
                        if (Convert.ToDecimal(dy) < lows)
                        {
                            DataRow row = result.NewRow();
                            row["ITEM_NAME"] = "一般检查";
                            row["ITEM_NAMES"] = "血压";
                            string ksnameid = new QueryBF().GetScalar("select Get_YiBanJianChaKs_ID() from dual");
                            row["KSNAMEID"] = ksnameid;
                            row["CHECK_RESULT"] = "低压:(" + dy + ")偏低";
                            row["ADVICE"] = new QueryBF().GetScalar("select zj_m_advice.advice from zj_m_advice where zj_m_advice.item_id= " + ksnameid + " and zj_m_advice.familiar_check_result ='低压偏低' and zj_m_advice.key = '1'");
                            result.Rows.Add(row);
                        }
                        if (Convert.ToDecimal(dy) > lowx)
                        {
                            DataRow row = result.NewRow();
                            row["ITEM_NAME"] = "一般检查";
                            row["ITEM_NAMES"] = "血压";
                            string ksnameid = new QueryBF().GetScalar("select Get_YiBanJianChaKs_ID() from dual");
                            row["KSNAMEID"] = ksnameid;
                            row["CHECK_RESULT"] = "低压:(" + dy + ")偏高";
                            row["ADVICE"] = new QueryBF().GetScalar("select zj_m_advice.advice from zj_m_advice where zj_m_advice.item_id= " + ksnameid + " and zj_m_advice.familiar_check_result ='低压偏高' and zj_m_advice.key = '1'");
                            result.Rows.Add(row);
                        }
                    }
                }

                // Runs only when the BMI step produced a group other than 正常, so tz and sg are
                // known to be numeric here.
                if (tzzs != "正常" && tzzs != "")
                {
                    string illname = "";
                    string nowzs = "";
                    // When the config flag is "1", the BMI value is appended rounded to two
                    // places. For example, 27.456 becomes "(27.46)".
                    if (GetIllNameByXmlNode("TzZS", "isAddtzzsValue").Trim() == "1")
                    {
                        nowzs = "(" + Math.Round(new CheckResult().GetBMI(Convert.ToDecimal(tz), Convert.ToDecimal(sg) / 100), 2) + ")";
                    }
                    // Only 肥胖, 超重 and 较轻 have config texts. Any other group leaves only the
                    // optional value text in illname.
                    if (tzzs.Equals("肥胖"))
                    {
                        illname = GetIllNameByXmlNode("TzZS", "feipang").Trim();
                    }
                    if (tzzs.Equals("超重"))
                    {
                        illname = GetIllNameByXmlNode("TzZS", "chaozhong").Trim();
                    }
                    if (tzzs.Equals("较轻"))
                    {
                        illname = GetIllNameByXmlNode("TzZS", "jiaoqing").Trim();
                    }

                    illname = illname + nowzs;

                    DataRow row = result.NewRow();
                    row["ITEM_NAME"] = "一般检查";
                    row["ITEM_NAMES"] = "体重指数";
                    string ksnameid = new QueryBF().GetScalar("select Get_YiBanJianChaKs_ID() from dual");
                    row["KSNAMEID"] = ksnameid;
                    // Both branches write the same text.
                    if (tzzs.Equals("肥胖"))
                    {
                        row["CHECK_RESULT"] = illname;
                    }
                    else
                    {
                        row["CHECK_RESULT"] = illname;
                    }
                    // The advice lookup here uses the group text tzzs, not the displayed illname.
                    row["ADVICE"] = new QueryBF().GetScalar("select zj_m_advice.advice from zj_m_advice where zj_m_advice.item_id= " + ksnameid + " and zj_m_advice.familiar_check_result ='" + tzzs + "' and zj_m_advice.key = '1'");

                    result.Rows.Add(row);
                }
                // Only six columns are copied from the view rows. PLACE, WINDOW_PLACE and CLASS
                // stay empty in result.
                for (int i = 0; i < db_result.Rows.Count; i++)
                {
                    DataRow row = result.NewRow();
                    row["ITEM_NAME"] = db_result.Rows[i]["ITEM_NAME"].ToString();
                    row["ITEM_NAMES"] = db_result.Rows[i]["ITEM_NAMES"].ToString();
                    row["KSNAMEID"] = db_result.Rows[i]["KSNAMEID"].ToString();
                    row["CHECK_RESULT"] = db_result.Rows[i]["CHECK_RESULT"].ToString();
                    row["ADVICE"] = db_result.Rows[i]["ADVICE"].ToString();
                    row["mc_detail_id"] = db_result.Rows[i]["mc_detail_id"].ToString();

                    result.Rows.Add(row);
                }

                //根据肝炎病毒标志物两对半检查结果增加相应的汉字
                ArrayList allgy = new ArrayList();
                ArrayList abo = new ArrayList();
                ArrayList bbs = new ArrayList();
                ArrayList bc = new ArrayList();
                ArrayList bce = new ArrayList();

                ArrayList zy = new ArrayList();

                // Both viscosity flags are read before the merging starts. delMC is used only in
                // the viscosity step.
                bool isxlb = GetXLBErrIpCountBy(reg_id);
                bool isxlbdown = GetXLBErrdownCountBy(reg_id);
                int delMC = -1;
                for (int i = 0; i < result.Rows.Count; i++)
                {
                    if (result.Rows[i]["CHECK_RESULT"].ToString() == "乙肝表面抗原阳性")
                    {
                        abo.Add(i.ToString());
                        allgy.Add(i.ToString());

                    }
                    if (result.Rows[i]["CHECK_RESULT"].ToString() == "乙肝表面抗体阳性")
                    {
                        bbs.Add(i.ToString());
                        allgy.Add(i.ToString());
                    }
                    if (result.Rows[i]["CHECK_RESULT"].ToString() == "乙肝e抗原阳性")
                    {
                        bc.Add(i.ToString());
                        allgy.Add(i.ToString());
                    }
                    if (result.Rows[i]["CHECK_RESULT"].ToString() == "乙肝e抗体阳性")
                    {
                        bce.Add(i.ToString());
                        allgy.Add(i.ToString());
                    }
                    if (result.Rows[i]["CHECK_RESULT"].ToString() == "乙肝核心抗体阳性")
                    {
                        allgy.Add(i.ToString());
                        zy.Add(i.ToString());
                    }
                }
                // Two or more positive markers are merged into one row. A single positive row is
                // left as it is. Zero positives may add an all-negative row.
                if (allgy.Count > 1)
                {
                    string yg = "";
                    ArrayList hasy = new ArrayList();
                    string s = "";

                    // Only markers found exactly once are merged. Their digit, 1 to 5, is added to
                    // yg and to the display list s. A marker that appears twice keeps its own
                    // rows.
                    if (abo.Count == 1)
                    {
                        hasy.Add(abo[0].ToString());

                        yg += "1";
                        s += "1";
                    }
                    if (bbs.Count == 1)
                    {
                        yg += "2";
                        hasy.Add(bbs[0].ToString());
                        if (s == "")
                        {
                            s += "2";
                        }
                        else
                        {
                            s += "、2";
                        }
                    }
                    if (bc.Count == 1)
                    {
                        yg += "3";
                        hasy.Add(bc[0].ToString());

                        if (s == "")
                        {
                            s += "3";
                        }
                        else
                        {
                            s += "、3";
                        }
                    }
                    if (bce.Count == 1)
                    {
                        yg += "4";

                        hasy.Add(bce[0].ToString());

                        if (s == "")
                        {
                            s += "4";
                        }
                        else
                        {
                            s += "、4";
                        }
                    }
                    if (zy.Count == 1)
                    {
                        yg += "5";

                        hasy.Add(zy[0].ToString());

                        if (s == "")
                        {
                            s += "5";
                        }
                        else
                        {
                            s += "、5";
                        }
                    }
                    // For example, surface antigen, e antigen and core antibody each once give yg
                    // "135" and s "1、3、5阳性".
                    s += "阳性";
                    DataRow row = result.NewRow();
                    // The merged row copies every column from the first flagged row, so it
                    // inherits that row's KSNAMEID and item name.
                    for (int i = 0; i < result.Columns.Count; i++)
                    {
                        row[i] = result.Rows[StaticTool.ToInt(allgy[0])][i];
                    }
                    // Removal runs from the last recorded index down to the first. Deleting higher
                    // rows first keeps the lower stored indexes valid.
                    for (int i = allgy.Count - 1; i > -1; i--)
                    {
                        if (hasy.Contains(allgy[i].ToString()))
                        {
                            result.Rows.Remove(result.Rows[StaticTool.ToInt(allgy[i])]);
                        }
                    }
                    // If the Ygwx node "yg" plus the code, such as yg135, has text, that text
                    // replaces the numbered list. It is then used for both display and the advice
                    // lookup.
                    string yy = GetIllNameByXmlNode("yg" + yg);
                    if (yy == "")
                    {
                        row["CHECK_RESULT"] = s;
                    }
                    else
                    {
                        s = yy;
                        row["CHECK_RESULT"] = yy;
                    }
                    Zj_main_checkBF zbf = new Zj_main_checkBF();
                    // The advice comes from the first row returned for the row's KSNAMEID, the
                    // result text and 1. If nothing is found, the advice is empty.
                    DataTable dt1 = zbf.GetM_AdviceByKsNameId(StaticTool.ToInt(row["KSNAMEID"]), s, 1);
                    if (dt1.Rows.Count > 0)
                    {
                        row["ADVICE"] = dt1.Rows[0]["ADVICE"].ToString();
                    }
                    else
                    {
                        row["ADVICE"] = "";
                    }
                    result.Rows.Add(row);

                }
                else
                {
                    if (allgy.Count == 0)
                    {
                        // The all-negative row is added only when GetYGZCCountBy counts exactly
                        // five qualifying items. Its text comes from the Ygwx/ygqy node, or
                        // 乙肝两对半全阴 when that node is empty.
                        bool isygzc = GetYGZCCountBy(reg_id);
                        if (isygzc)
                        {
                            DataRow row = result.NewRow();
                            row["ITEM_NAME"] = "肝炎病毒标志物检测";
                            row["ITEM_NAMES"] = "";
                            row["KSNAMEID"] = new QueryBF().GetTable("select GetGanYanJianCeKsNameID() from dual").Rows[0][0].ToString();
                            string qy = GetIllNameByXmlNode("ygqy");
                            row["CHECK_RESULT"] = qy == "" ? "乙肝两对半全阴" : qy;
                            Zj_main_checkBF zbf = new Zj_main_checkBF();
                            DataTable dt1 = zbf.GetM_AdviceByKsNameId(StaticTool.ToInt(row["KSNAMEID"]), qy == "" ? "乙肝两对半全阴" : qy, 1);
                            if (dt1.Rows.Count > 0)
                            {
                                row["ADVICE"] = dt1.Rows[0]["ADVICE"].ToString();
                            }
                            else
                            {
                                row["ADVICE"] = "";
                            }
                            result.Rows.Add(row);
                        }
                    }
                }
                // The viscosity row applies when some item under KSNAMEID 99999 is marked ↑ and
                // none is marked ↓.
                if (isxlb && !isxlbdown)//提醒血粘
                {
                    DataRow row = result.NewRow();
                    for (int i = 0; i < result.Rows.Count; i++)
                    {
                        // The delMC guard makes only the first 99999 row the template for the new
                        // row.
                        if (result.Rows[i]["KSNAMEID"].ToString() == "99999" && delMC == -1)
                        {
                            delMC = i;
                            for (int j = 0; j < result.Columns.Count; j++)
                            {
                                row[j] = result.Rows[delMC][j];
                            }
                        }
                    }
                    // Every 99999 row is then removed, scanning backward so the indexes stay
                    // valid, and replaced by the single 血液粘度升高 row.
                    for (int i = result.Rows.Count - 1; i > -1; i--)
                    {
                        if (result.Rows[i]["KSNAMEID"].ToString() == "99999")
                        {
                            result.Rows.Remove(result.Rows[i]);
                        }
                    }

                    row["CHECK_RESULT"] = "血液粘度升高";
                    Zj_main_checkBF zbf = new Zj_main_checkBF();
                    // This lookup uses the two-argument overload, unlike the hepatitis lookups,
                    // which pass 1.
                    DataTable dt1 = zbf.GetM_AdviceByKsNameId(StaticTool.ToInt(row["KSNAMEID"]), "血液粘度升高");
                    if (dt1.Rows.Count > 0)
                    {
                        row["ADVICE"] = dt1.Rows[0]["ADVICE"].ToString();
                    }
                    else
                    {
                        row["ADVICE"] = "";
                    }
                    result.Rows.Add(row);
                }
                #region 处理结果中带结果名称的内容
                // Runs over every row, the copied view rows included. When the result splits into
                // more than one piece, the first piece becomes ITEM_NAMES, and every "piece:"
                // occurrence is removed from CHECK_RESULT.
                for (int i = 0; i < result.Rows.Count; i++)
                {
                    string[] s = new Tools().GetSplitString(":", result.Rows[i]["CHECK_RESULT"].ToString());

                    if (s.Length > 1)
                    {
                        result.Rows[i]["ITEM_NAMES"] = s[0].ToString();
                        result.Rows[i]["CHECK_RESULT"] = result.Rows[i]["CHECK_RESULT"].ToString().Replace(s[0].ToString() + ":", "");
                    }
                }
                #endregion
                // AddBloodState receives the finished table by reference as the last step, after
                // all merging and renaming.
                AddBloodState(ref result, reg_id);
                return result;

            }
        }

        //获取xml配置文件中的内容，第一个参数为大节点下的对应节点的名称
        private string GetIllNameByXmlNode(string nodename)
        {
            // Overload for nodes under Ygwx, which holds the hepatitis B texts.
            return GetIllNameByXmlNode("Ygwx", nodename);
        }
        //获取xml配置文件中的内容，第一个参数为大节点下的对应节点的名称，第二个参数为小节点的名称
        private string GetIllNameByXmlNode(string fatherNodeName,string nodename)
        {
            // The config file is read from the application start folder on every call, so edits
            // take effect without a restart. The main method reads it many times per call.
            string xmlDocPath = Application.StartupPath + "\\WindowConfig.xml";
            string value = "";
            try
            {
                XmlDocument xmlDoc = new XmlDocument();
                xmlDoc.Load(xmlDocPath);
                // The XPath is //Config//parent//node with both names trimmed. The first match
                // anywhere below each level is taken.
                XmlNode node = xmlDoc.SelectSingleNode("//Config//" + fatherNodeName.Trim() + "//" + nodename.Trim());
                value = node.InnerText;
            }
            catch (Exception)
            {
                // Any failure returns "": a missing file, bad XML, or a missing node whose null
                // InnerText access throws. Callers therefore treat "" as not configured.
                return value;
            }
            return value;
        }

        /// <summary>
        /// 判断肝炎病毒标志物检测是否已经检查
        /// </summary>
        /// <param name="regid"></param>
        /// <returns></returns>
        public bool GetYGZCCountBy(Int32 regid)
        {
            // The database function returns the id list that is placed inside the IN clause.
            // Rows[0][0] assumes the function returns one row.
            string ksid =  new QueryBF().GetTable("select GetGanYanJianCeWuXiangID() from dual").Rows[0][0].ToString();
            string sql = "select count(*) from v_kh_check_items where reg_id=:regid and item_id in(" + ksid + ")  and is_checked=1 and (check_result_flag_id = 1) ";

            QueryParameterCollection param = new QueryParameterCollection();
            param.Add("regid", regid, DbType.Int32);

            DataSet ds = new DataSet();

            oda.Open();
            if (param.Count > 0)
            {
                ds = oda.ExecuteDataset(CommandType.Text, sql, param);
            }
            else
            {
                ds = oda.ExecuteDataset(CommandType.Text, sql);
            }
            oda.Close();

            // The result is true only when exactly five items are checked with flag 1. Four or six
            // both give false.
            if (StaticTool.ToInt(ds.Tables[0].Rows[0][0]) == 5)
            {
                return true;
            }
            else
                return false;
        }

        /// <summary>
        /// 是否血液粘度增高判断
        /// </summary>
        /// <param name="regid"></param>
        /// <returns></returns>
        public bool GetXLBErrIpCountBy(Int32 regid)
        {
            // Counts items under KSNAMEID 99999 whose result_state is ↑. Any count above zero
            // returns true.
            string sql = "select count(*) from v_kh_check_items where v_kh_check_items.ksnameid =99999 and reg_id=:regid and result_state='↑'";

            QueryParameterCollection param = new QueryParameterCollection();
            param.Add("regid", regid, DbType.Int32);

            DataSet ds = new DataSet();

            oda.Open();
            if (param.Count > 0)
            {
                ds = oda.ExecuteDataset(CommandType.Text, sql, param);
            }
            else
            {
                ds = oda.ExecuteDataset(CommandType.Text, sql);
            }
            oda.Close();

            if (StaticTool.ToInt(ds.Tables[0].Rows[0][0]) == 0)
            {
                return false;
            }
            else
                return true;
        }

        /// <summary>
        /// 是否血液粘度降低判断
        /// </summary>
        /// <param name="regid"></param>
        /// <returns></returns>
        public bool GetXLBErrdownCountBy(Int32 regid)
        {
            // Same count for ↓. The main method adds the viscosity row only when the ↑ count is
            // non-zero and this one is zero.
            string sql = "select count(*) from v_kh_check_items where v_kh_check_items.ksnameid =99999 and reg_id=:regid and result_state='↓'";

            QueryParameterCollection param = new QueryParameterCollection();
            param.Add("regid", regid, DbType.Int32);

            DataSet ds = new DataSet();

            oda.Open();
            if (param.Count > 0)
            {
                ds = oda.ExecuteDataset(CommandType.Text, sql, param);
            }
            else
            {
                ds = oda.ExecuteDataset(CommandType.Text, sql);
            }
            oda.Close();

            if (StaticTool.ToInt(ds.Tables[0].Rows[0][0]) == 0)
            {
                return false;
            }
            else
                return true;
        }

        /// <summary>
        /// 获取有备注的血样情况
        /// </summary>
        /// <param name="regid"></param>
        /// <returns></returns>
        public DataTable GetErorCX_reg(int regid)
        {
            // Returns only blood samples whose bz note is set, with Chinese column aliases used as
            // display headers.
            return new QueryBF().GetTable("select com_names 血样名称,bz 血样情况 from cx_reg_bar_group  where reg_id=" + regid + " and bz is not null");
        }

        /// <summary>
        /// 根据CID 取得该人的历史检查结果
        /// </summary>
        /// <param name="cid"></param>
        /// <returns></returns>
        public DataTable GetAdvice_HstByCid(int cid)
        {
            // History for one person across visits, newest first, with Chinese aliases as display
            // headers.
            string sql = "select create_time 检查时间,barcode 体检号,chushenName as 初审医生,KSNAME as 科室名称, CHECK_RESULT 检查结果, ADVICE 主检建议 from v_zj_main_admin_detail where cid=:cid "+
                                    " order by create_time  desc";

            QueryParameterCollection param = new QueryParameterCollection();
            param.Add("cid", cid, DbType.Int32);

            DataSet ds = new DataSet();

            oda.Open();
            if (param.Count > 0)
            {
                ds = oda.ExecuteDataset(CommandType.Text, sql, param);
            }
            else
            {
                ds = oda.ExecuteDataset(CommandType.Text, sql);
            }
            oda.Close();
            return ds.Tables[0];
        }

        /// <summary>
        /// 得到该人的主检初审表
        /// </summary>
        /// <param name="reg_id"></param>
        /// <returns></returns>
        public DataTable GetMainCheck(int reg_id)
        {
            // The main method reads MAIN_CHECK_STATE_ID from the first row. Its value "1" makes
            // the saved results final.
            string sql = "select  MC_ID , REG_ID , MAIN_CHECK_STATE_ID , CREATE_BY , MODIFY_BY , USE_STATE_ID , MC_DATE , ISPRINT , PRINT_TIME , PLACE , MEMO , CREATE_TIME , MODIFY_TIME " +
                            "from zj_main_check where REG_ID = :reg_id";

            QueryParameterCollection param = new QueryParameterCollection();
            param.Add("reg_id", reg_id, DbType.Int32);

            DataSet ds = new DataSet();

            oda.Open();
            if (param.Count > 0)
            {
                ds = oda.ExecuteDataset(CommandType.Text, sql, param);
            }
            else
            {
                ds = oda.ExecuteDataset(CommandType.Text, sql);
            }
            oda.Close();
            return ds.Tables[0];
        }

        /// <summary>
        /// 根据CID 取得该人的历史诊断结果
        /// </summary>
        /// <param name="cid"></param>
        /// <returns></returns>
        public DataTable Getzj_mc_diagnose_hstByCid(int cid)
        {
            // IS_COUNTERCHECK 1 is shown as 是 and every other value as 否. Unlike the advice
            // history, these rows are ordered oldest first.
            string sql = "select create_time 检查时间,barcode 体检号,DIAGNOSE_RESULT 诊断结果, decode(IS_COUNTERCHECK,1,'是','否') 是否复查, COUNTERCHECK_DAYS 复查时间," +
                "COUNTERCHECK_CONTENT 复查内容, DIRECTION_MEDICINE 用药指导   from v_zj_mc_diagnose_hst where cid=:cid order by create_time ";

            QueryParameterCollection param = new QueryParameterCollection();
            param.Add("cid", cid, DbType.Int32);

            DataSet ds = new DataSet();

            oda.Open();
            if (param.Count > 0)
            {
                ds = oda.ExecuteDataset(CommandType.Text, sql, param);
            }
            else
            {
                ds = oda.ExecuteDataset(CommandType.Text, sql);
            }
            oda.Close();
            return ds.Tables[0];
        }

        /// <summary>
        /// 获取诊断
        /// </summary>
        /// <param name="reg_id"></param>
        /// <returns></returns>
        public DataTable Getzj_mc_diagnoseByReg_id(int reg_id)
        {
            // The left join keeps diagnoses that have no matching report_m_iils row, with ill_id
            // and ills_name left empty.
            string sql = " select report_m_iils.report_m_iils_id as ill_id,report_m_iils.ills_name, MAIN_CHECK_DIAGNOSE_ID , DIAGNOSE_RESULT, IS_COUNTERCHECK , " +
                      "COUNTERCHECK_DAYS , DIRECTION_MEDICINE,COUNTERCHECK_CONTENT  " +
             " from v_zj_mc_diagnose " +
             " left join report_m_iils on v_zj_mc_diagnose.ill_id = report_m_iils.report_m_iils_id" +
             " where REG_ID = :reg_id";

            QueryParameterCollection param = new QueryParameterCollection();
            param.Add("reg_id", reg_id, DbType.Int32);

            DataSet ds = new DataSet();

            oda.Open();
            if (param.Count > 0)
            {
                ds = oda.ExecuteDataset(CommandType.Text, sql, param);
            }
            else
            {
                ds = oda.ExecuteDataset(CommandType.Text, sql);
            }
            oda.Close();

            DataTable dt = ds.Tables[0];
            // ISRECHECK is a bool copy of IS_COUNTERCHECK for binding. For example, 1 gives true
            // and 0 gives false.
            dt.Columns.Add(new DataColumn("ISRECHECK",typeof(bool)));

            foreach (DataRow row in dt.Rows)
            {
                bool value = StaticTool.ToInt(row["IS_COUNTERCHECK"]) > 0 ? true : false;
                row["ISRECHECK"] = value;
            }
            return dt;
        }

        /// <summary>
        /// 获取建议模块
        /// </summary>
        /// <returns></returns>
        public DataTable GetAllM_Advice()
        {
            // ITEM_ID is aliased to KSNAMEID to match the key used in the results table. No
            // parameters are added, so the plain ExecuteDataset branch runs.
            string sql = "select  FAMILIAR_CHECK_RESULT, ADVICENAME,ADVICE, MEMO , ITEM_NAME,ITEM_ID as KSNAMEID, M_ADVICE_ID,ADVICE_TYPE_ID,USE_STATE_ID,PLACE" +
                          "  from v_zj_m_advice";

            QueryParameterCollection param = new QueryParameterCollection();
            DataSet ds = new DataSet();

            oda.Open();
            if (param.Count > 0)
            {
                ds = oda.ExecuteDataset(CommandType.Text, sql, param);
            }
            else
            {
                ds = oda.ExecuteDataset(CommandType.Text, sql);
            }
            oda.Close();
            return ds.Tables[0];
        }

        /// <summary>
        /// 获取中医馆建议模块
        /// </summary>
        /// <returns></returns>
        public DataTable GetAllM_Advice_ZYB()
        {
            // Same column list as GetAllM_Advice, read from the v_zj_m_advice_zyb view.
            string sql = "select  FAMILIAR_CHECK_RESULT, ADVICENAME,ADVICE, MEMO , ITEM_NAME,ITEM_ID as KSNAMEID, M_ADVICE_ID,ADVICE_TYPE_ID,USE_STATE_ID,PLACE" +
                          "  from v_zj_m_advice_zyb";

            QueryParameterCollection param = new QueryParameterCollection();
            DataSet ds = new DataSet();

            oda.Open();
            if (param.Count > 0)
            {
                ds = oda.ExecuteDataset(CommandType.Text, sql, param);
            }
            else
            {
                ds = oda.ExecuteDataset(CommandType.Text, sql);
            }
            oda.Close();
            return ds.Tables[0];
        }

        /// <summary>
        /// 获取普通得建议模块
        /// </summary>
        /// <returns></returns>
        public DataTable GetAllM_Advice_P()
        {
            // Same column list again, read from v_zj_m_advice_person. Callers can treat all three
            // template tables alike.
            string sql = "select  FAMILIAR_CHECK_RESULT,ADVICENAME, ADVICE, MEMO , ITEM_NAME,ITEM_ID as KSNAMEID, M_ADVICE_ID,ADVICE_TYPE_ID,USE_STATE_ID,PLACE" +
                          "  from v_zj_m_advice_person ";

            QueryParameterCollection param = new QueryParameterCollection();
            DataSet ds = new DataSet();

            oda.Open();
            if (param.Count > 0)
            {
                ds = oda.ExecuteDataset(CommandType.Text, sql, param);
            }
            else
            {
                ds = oda.ExecuteDataset(CommandType.Text, sql);
            }
            oda.Close();
            return ds.Tables[0];
        }
    }
}
