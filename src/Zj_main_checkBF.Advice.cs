/*
 * Builds the table of findings and advice for one registration id. When v_zj_main_admin_detail
 * already holds rows for it, they are returned as they are. Otherwise, unless the main check state
 * is 1, 5 or 6, the abnormal items from v_zj_iffycheckitems are turned into a new table. Blood
 * pressure and BMI rows are derived first and the item rows are copied in after them. Later passes
 * merge hepatitis B markers, lipid findings, viscosity rows and configured item groups into single
 * rows, each with advice from zj_m_advice or GetM_AdviceByKsNameId. All passes share the working
 * table dt1, and several remove rows by indices collected just before, so their order matters.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using CheckUpBE;
using Websharp.Data;
using System.Data;
using Common;
using CheckUpInterFace;
using CommonAccess;
using Newtonsoft.Json.Linq;

namespace CheckUpBF
{
    public partial class Zj_main_checkBF
    {
        /// <summary>
        /// 生成备注与建议
        /// </summary>
        public DataTable GetAdviceByReg_id(int reg_id)
        {
            // The stored summary query binds reg_id as a parameter and orders by PLACE. Its column
            // list sets the column names that the derived path below copies, so callers see the
            // same shape whichever path runs.
            string sql = "select KSNAME as ITEM_NAME,ITEM_NAME as ITEM_NAMES,KSNAMEID, CHECK_RESULT, ADVICE, PLACE,mc_detail_id, CLASS,warning,ill_id,ills_name,advicename,jb_zyyxzb_type_id,MEDICAL_ADVICE,CONTACT_DOCTOR,CONTACT_DATE,rz_flag from v_zj_main_admin_detail where REG_ID = :reg_id order by PLACE";

            QueryParameterCollection parameters = new QueryParameterCollection();
            parameters.Add("reg_id", reg_id, DbType.Int32);
            DataSet Result = new DataSet();
            // oda is opened just around this query and closed again before any other lookup runs.
            oda.Open();
            if (parameters.Count>0)
            {
                Result= oda.ExecuteDataset(CommandType.Text, sql, parameters);
            }
            else
            {
                Result = oda.ExecuteDataset(CommandType.Text, sql);
            }
            oda.Close();

           

            // A non-empty stored summary is returned directly, with none of the derivation below.
            if (Result.Tables[0].Rows.Count > 0)
            {
                return Result.Tables[0];
            }
            else
            {
                // With no stored rows, the main check record decides what happens. States 1, 5 and
                // 6, compared after trimming, get the empty stored table back. A missing record or
                // any other state falls through to the derivation.
                DataTable dtmc = GetMainCheck(reg_id);
                string flag = string.Empty;
                if (dtmc.Rows.Count > 0)
                {
                    flag = dtmc.Rows[0]["MAIN_CHECK_STATE_ID"].ToString().Trim();
                    if (flag == "1" || flag == "5" || flag == "6")
                    {
                        return Result.Tables[0];
                    }
                }

                // Only items whose check_result_flag_id is not 1 are read, and items marked
                // is_result_uncon=1 in xm_item are left out. Constant columns such as the
                // 'mc_detail_id' text, an empty CLASS and rz_flag 0 match the stored view's names.
                // WINDOW_PLACE, issys, item_id and check_value are extra columns that later passes
                // read.
                sql =string.Format( @"select   KSNAME as ITEM_NAME,'' as ITEM_NAMES,KSNAMEID,SUM_CONTENT as CHECK_RESULT , ADVICE ,WINDOW_PLACE ,PLACE,'mc_detail_id' as mc_detail_id, 
                      '' as CLASS ,'' as warning ,null as ill_id,'' ills_name,   adviceName,jb_zyyxzb_type_id, issys,item_id,check_value , '' as MEDICAL_ADVICE,null as CONTACT_DOCTOR ,
                      '' as CONTACT_DATE,0 as rz_flag from v_zj_iffycheckitems where REG_ID ={0} and check_result_flag_id <>1 
                         and item_id not in (select item_id from xm_item where is_result_uncon=1)                   
                      order by WINDOW_PLACE,place", reg_id);
                Result.Clear();
                // With the parameters cleared, this query runs through the overload without
                // parameters, and reg_id, an int, is formatted straight into the SQL text.
                parameters.Clear();
                oda.Open();

                if (parameters.Count > 0)
                {
                    Result = oda.ExecuteDataset(CommandType.Text, sql, parameters);
                }
                else
                {
                    Result = oda.ExecuteDataset(CommandType.Text, sql);
                }
                oda.Close();


                DataTable dt = Result.Tables[0];
                // dt1 takes only the schema of dt. Every row in it is added by this method: the
                // derived rows first, then the copied item rows.
                DataTable dt1 = Result.Tables[0].Clone();
                // Column 0 (check_rusult) is the reading and column 1 (DownAndUp) the reference
                // range used by the range mode below. The item id comes from the database function
                // called with the 'sbp' key.
                DataTable dtShubp = new QueryBF().GetTable("select check_rusult,DownAndUp,item_name from v_kh_check_items where reg_id=" + reg_id + " and item_id=Get_TJ_SgTzSbpDbp_ID('sbp')");
                string shubpmingcheng = string.Empty;
                string shubp = "";
                if (dtShubp.Rows.Count > 0)
                {
                    shubpmingcheng = dtShubp.Rows[0]["item_name"].ToString();
                    shubp = dtShubp.Rows[0][0].ToString();
                }
                else
                {
                    // With no row the reading stays empty, and an empty reading turns off every
                    // blood pressure branch below.
                    shubp = "";
                }
                DataTable dtShudbp = new QueryBF().GetTable("select check_rusult,DownAndUp,item_name from v_kh_check_items where reg_id=" + reg_id + " and item_id=Get_TJ_SgTzSbpDbp_ID('dbp')");
                string shudbpmingcheng = string.Empty;
                string shudbp = "";
                if (dtShudbp.Rows.Count > 0)
                {
                    shudbpmingcheng = dtShudbp.Rows[0]["item_name"].ToString();
                    shudbp = dtShudbp.Rows[0][0].ToString();
                }
                else
                {
                    shudbp = "";
                }
                // Height and weight come back as scalar text. If either is empty or not decimal,
                // no BMI group is worked out.
                string sg = new QueryBF().GetScalar("select check_rusult from v_kh_check_items where reg_id=" + reg_id + " and item_id=Get_TJ_SgTzSbpDbp_ID('身高')");
                string tz = new QueryBF().GetScalar("select check_rusult from v_kh_check_items where reg_id=" + reg_id + " and item_id=Get_TJ_SgTzSbpDbp_ID('体重')");
                string strxynle = "";
                string csbmi;
                // This setting picks the blood pressure mode. Any value other than "0" uses the
                // graded labels. "0" uses the reference range comparison in the else branch
                // further down.
                string illName = GetIllNameByXmlNode("XueYa", "XyBpg");

                if (illName.Trim() != "0")
                {
                    if (shubp.Trim() != "" && shudbp.Trim() != "" && new Tools().checkDecimal(shubp) && new Tools().checkDecimal(shudbp))
                    {
                        // The grade label is only worked out when both readings pass checkDecimal.
                        // Otherwise strxynle stays empty and the graded mode adds no row.
                        strxynle = new CheckResult().GetXueYa_200616(Convert.ToDecimal(shubp), Convert.ToDecimal(shudbp));
                    }
                }
                if (sg.Trim() != "" && tz.Trim() != "" && new Tools().checkDecimal(tz) && new Tools().checkDecimal(sg))

                {
                    // Height is divided by 100 before grouping. For example, sg "170" and tz "65"
                    // are passed as 65 and 1.70.
                    csbmi = new CheckResult().GetBMIGroup(Convert.ToDecimal(tz), Convert.ToDecimal(sg) / 100);
                }
                else
                {
                    csbmi = "";
                }

                if (illName.Trim() != "0")
                {
                    // 增加血压分级
                   
                    if (strxynle != "正常高值" && strxynle != "正常血压" && strxynle != "理想血压" && strxynle != "")
                    {
                        // The three normal labels and the empty label add nothing. Each of the
                        // five abnormal labels maps to a configured display text. A label outside
                        // these five leaves the text empty, but the row is still added.
                        string str_checkRenSult = "";
                        if (strxynle.Trim() == "Ⅰ级高血压")
                        {
                            str_checkRenSult = GetIllNameByXmlNode("XueYa", "gxy1").Trim();
                        }
                        if (strxynle.Trim() == "Ⅱ级高血压")
                        {
                            str_checkRenSult = GetIllNameByXmlNode("XueYa", "gxy2").Trim();
                        }
                        if (strxynle.Trim() == "Ⅲ级高血压")
                        {
                            str_checkRenSult = GetIllNameByXmlNode("XueYa", "gxy3").Trim();
                        }
                        if (strxynle.Trim() == "低血压")
                        {
                            str_checkRenSult = GetIllNameByXmlNode("XueYa", "dxy").Trim();
                        }
                        if (strxynle.Trim() == "单纯收缩期高血压")
                        {
                            str_checkRenSult = GetIllNameByXmlNode("XueYa", "dcxy").Trim();
                        }

                        // Derived rows fill only the columns set here. WINDOW_PLACE, PLACE and
                        // ITEM_ID are left unset.
                        DataRow ddr = dt1.NewRow();
                        ddr["ITEM_NAME"] = "一般检查";
                        ddr["ITEM_NAMES"] = "血压";
                        // KSNAMEID for every general examination row comes from
                        // Get_YiBanJianChaKs_ID(). The same value is the item_id key for the
                        // advice lookup.
                        string ksnameid = new QueryBF().GetScalar("select Get_YiBanJianChaKs_ID() from dual");
                        ddr["KSNAMEID"] = ksnameid;
                        ddr["CHECK_RESULT"] = str_checkRenSult;
                        string strItemId = ksnameid;
                        string strFamiliarCheckResult = str_checkRenSult;
                        // The first lookup matches item_id, familiar_check_result and key '1'.
                        // Advice and advice name each fall back on their own to a match on the
                        // result text alone when their first query gives blank text.
                        string strAdvice = new QueryBF().GetScalar("select zj_m_advice.advice from zj_m_advice where zj_m_advice.item_id= " + strItemId + " and zj_m_advice.familiar_check_result ='" + strFamiliarCheckResult + "' and zj_m_advice.key = '1'");
                        string M_strAdviceName = new QueryBF().GetScalar("select zj_m_advice.advicename from zj_m_advice where zj_m_advice.item_id= " + strItemId + " and zj_m_advice.familiar_check_result ='" + strFamiliarCheckResult + "' and zj_m_advice.key = '1'");
                        if (strAdvice.Trim() == "")
                        {
                            strAdvice = new QueryBF().GetScalar("select zj_m_advice.advice from zj_m_advice where zj_m_advice.familiar_check_result ='" + strFamiliarCheckResult + "' and zj_m_advice.key = '1'");
                        }
                        if (M_strAdviceName.Trim() == "")
                        {
                            M_strAdviceName = new QueryBF().GetScalar("select zj_m_advice.advicename from zj_m_advice where  zj_m_advice.familiar_check_result ='" + strFamiliarCheckResult + "' and zj_m_advice.key = '1'");
                        }

                        ddr["ADVICE"] = strAdvice;
                        ddr["ADVICENAME"] = M_strAdviceName;
                        ddr["WARNING"] = "";
                        dt1.Rows.Add(ddr);
                    }
                }
                else
                {
                    // Range mode applies only when both readings are decimal text. A non-empty
                    // reading also means its range table returned a row, so Rows[0] exists for
                    // both.
                    if (shubp.Trim() != "" && shudbp.Trim() != "" && new Tools().checkDecimal(shubp) && new Tools().checkDecimal(shudbp))
                    {
                        // DownAndUp is split on "-" into a lower and an upper limit.
                        string[] str_sbp_Value = new Tools().GetSplitString("-", dtShubp.Rows[0][1].ToString());
                        string[] str_dbp_Value = new Tools().GetSplitString("-", dtShudbp.Rows[0][1].ToString());

                        // With fewer than two parts, the limits become decimal.MinValue and
                        // MaxValue, so no comparison below can fire. For example, "90-139" gives
                        // sbpLow 90 and sbpUp 139, and a reading of 145 adds one 偏高 row and no 偏低
                        // row.
                        decimal sbpLow = str_sbp_Value.Length > 1 ? StaticTool.ToDecimal(str_sbp_Value[0]) : decimal.MinValue;
                        decimal sbpUp = str_sbp_Value.Length > 1 ? StaticTool.ToDecimal(str_sbp_Value[1]) : decimal.MaxValue;
                        decimal sbpUpDown = str_dbp_Value.Length > 1 ? StaticTool.ToDecimal(str_dbp_Value[0]) : decimal.MinValue;
                        decimal sbpDownUp = str_dbp_Value.Length > 1 ? StaticTool.ToDecimal(str_dbp_Value[1]) : decimal.MaxValue;


                        // The four checks are independent, so one row is added for each limit
                        // crossed. Systolic and diastolic findings each get their own row.
                        if (Convert.ToDecimal(shubp) < sbpLow)
                        {
                            DataRow ddr = dt1.NewRow();
                            ddr["ITEM_NAME"] = "一般检查";
                            ddr["ITEM_NAMES"] = "血压";
                            string ksnameid = new QueryBF().GetScalar("select Get_YiBanJianChaKs_ID() from dual");
                            ddr["KSNAMEID"] = ksnameid;
                            // The shown result is the item's own name plus the suffix, while the
                            // advice lookup uses the fixed text 高压偏低.
                            ddr["CHECK_RESULT"] = shubpmingcheng + "偏低";
                            string strItemId = ksnameid;
                            string strFamiliarCheckResult = "高压偏低";
                            string strAdvice = new QueryBF().GetScalar("select zj_m_advice.advice from zj_m_advice where zj_m_advice.item_id= " + strItemId + " and zj_m_advice.familiar_check_result ='" + strFamiliarCheckResult + "' and zj_m_advice.key = '1'");
                            string M_strAdviceName = new QueryBF().GetScalar("select zj_m_advice.advicename from zj_m_advice where zj_m_advice.item_id= " + strItemId + " and zj_m_advice.familiar_check_result ='" + strFamiliarCheckResult + "' and zj_m_advice.key = '1'");
                            if (strAdvice.Trim() == "")
                            {
                                strAdvice = new QueryBF().GetScalar("select zj_m_advice.advice from zj_m_advice where zj_m_advice.familiar_check_result ='" + strFamiliarCheckResult + "' and zj_m_advice.key = '1'");
                            }
                            if (M_strAdviceName.Trim() == "")
                            {
                                M_strAdviceName = new QueryBF().GetScalar("select zj_m_advice.advicename from zj_m_advice where zj_m_advice.familiar_check_result ='" + strFamiliarCheckResult + "' and zj_m_advice.key = '1'");
                            }

                            ddr["ADVICE"] = strAdvice;
                            ddr["ADVICENAME"] = M_strAdviceName;
                            ddr["WARNING"] = "";
                            dt1.Rows.Add(ddr);
                        }
                        if (Convert.ToDecimal(shubp) > sbpUp)
                        {
                            DataRow ddr = dt1.NewRow();
                            ddr["ITEM_NAME"] = "一般检查";
                            ddr["ITEM_NAMES"] = "血压";
                            string ksnameid = new QueryBF().GetScalar("select Get_YiBanJianChaKs_ID() from dual");
                            ddr["KSNAMEID"] = ksnameid;
                            ddr["CHECK_RESULT"] = shubpmingcheng + "偏高";

                            string strItemId = ksnameid;
                            string strFamiliarCheckResult = "高压偏高";
                            string strAdvice = new QueryBF().GetScalar("select zj_m_advice.advice from zj_m_advice where zj_m_advice.item_id= " + strItemId + " and zj_m_advice.familiar_check_result ='" + strFamiliarCheckResult + "' and zj_m_advice.key = '1'");
                            string M_strAdviceName = new QueryBF().GetScalar("select zj_m_advice.advicename from zj_m_advice where zj_m_advice.item_id= " + strItemId + " and zj_m_advice.familiar_check_result ='" + strFamiliarCheckResult + "' and zj_m_advice.key = '1'");
                            if (strAdvice.Trim() == "")
                            {
                                strAdvice = new QueryBF().GetScalar("select zj_m_advice.advice from zj_m_advice where zj_m_advice.familiar_check_result ='" + strFamiliarCheckResult + "' and zj_m_advice.key = '1'");
                            }
                            if (M_strAdviceName.Trim() == "")
                            {
                                M_strAdviceName = new QueryBF().GetScalar("select zj_m_advice.advicename from zj_m_advice where zj_m_advice.familiar_check_result ='" + strFamiliarCheckResult + "' and zj_m_advice.key = '1'");
                            }

                            ddr["ADVICE"] = strAdvice;
                            ddr["ADVICENAME"] = M_strAdviceName;
                            ddr["WARNING"] = "";
                            dt1.Rows.Add(ddr);
                        }
                        // This branch looks up advice by item_id only, with no fallback query, and
                        // sets no WARNING value.
                        if (Convert.ToDecimal(shudbp) < sbpUpDown)
                        {
                            DataRow ddr = dt1.NewRow();
                            ddr["ITEM_NAME"] = "一般检查";
                            ddr["ITEM_NAMES"] = "血压";
                            string ksnameid = new QueryBF().GetScalar("select Get_YiBanJianChaKs_ID() from dual");
                            ddr["KSNAMEID"] = ksnameid;
                            ddr["CHECK_RESULT"] = shudbpmingcheng + "偏低";

                            ddr["ADVICE"] = new QueryBF().GetScalar("select zj_m_advice.advice from zj_m_advice where zj_m_advice.item_id= " + ksnameid + " and zj_m_advice.familiar_check_result ='低压偏低" + "' and zj_m_advice.key = '1'");
                            ddr["ADVICENAME"] = new QueryBF().GetScalar("select zj_m_advice.advicename from zj_m_advice where zj_m_advice.item_id= " + ksnameid + " and zj_m_advice.familiar_check_result ='低压偏低" + "' and zj_m_advice.key = '1'");
                            dt1.Rows.Add(ddr);
                        }
                        // Same pattern as the systolic high check, keyed on 低压偏高, with the
                        // fallback lookups.
                        if (Convert.ToDecimal(shudbp) > sbpDownUp)
                        {
                            DataRow ddr = dt1.NewRow();
                            ddr["ITEM_NAME"] = "一般检查";
                            ddr["ITEM_NAMES"] = "血压";
                            string ksnameid = new QueryBF().GetScalar("select Get_YiBanJianChaKs_ID() from dual");
                            ddr["KSNAMEID"] = ksnameid;
                            ddr["CHECK_RESULT"] = shudbpmingcheng + "偏高";

                            string strItemId = ksnameid;
                            string strFamiliarCheckResult = "低压偏高";
                            string strAdvice = new QueryBF().GetScalar("select zj_m_advice.advice from zj_m_advice where zj_m_advice.item_id= " + strItemId + " and zj_m_advice.familiar_check_result ='" + strFamiliarCheckResult + "' and zj_m_advice.key = '1'");
                            string M_strAdviceName = new QueryBF().GetScalar("select zj_m_advice.advicename from zj_m_advice where zj_m_advice.item_id= " + strItemId + " and zj_m_advice.familiar_check_result ='" + strFamiliarCheckResult + "' and zj_m_advice.key = '1'");
                            if (strAdvice.Trim() == "")
                            {
                                strAdvice = new QueryBF().GetScalar("select zj_m_advice.advice from zj_m_advice where zj_m_advice.familiar_check_result ='" + strFamiliarCheckResult + "' and zj_m_advice.key = '1'");
                            }
                            if (M_strAdviceName.Trim() == "")
                            {
                                M_strAdviceName = new QueryBF().GetScalar("select zj_m_advice.advicename from zj_m_advice where zj_m_advice.familiar_check_result ='" + strFamiliarCheckResult + "' and zj_m_advice.key = '1'");
                            }
                            ddr["ADVICE"] = strAdvice;
                            ddr["ADVICENAME"] = M_strAdviceName;
                            dt1.Rows.Add(ddr);
                        }
                    }
                }

                // A BMI row is added for any group other than 正常. An empty group, from missing or
                // non-decimal height or weight, adds nothing.
                if (csbmi != "正常" && csbmi != "")
                {
                    string str_checkRenSult = "";
                    string jiaoqingjia = "";
                    // BMI判断是否加入BMI数值
                    if (GetIllNameByXmlNode("TzZS", "isAddtzzsValue").Trim() == "1")
                    {
                        // When isAddtzzsValue is "1", the BMI rounded to two places is kept in
                        // parentheses, so 28.374 becomes "(28.37)". It is appended only after the
                        // advice lookup, so the lookup matches on the plain text.
                        jiaoqingjia = "(" + Math.Round(new CheckResult().GetBMI(Convert.ToDecimal(tz), Convert.ToDecimal(sg) / 100), 2) + ")";
                    }
                    // Groups 肥胖, 超重 and 较轻 map to configured texts. Any other group leaves the
                    // text empty, but the row is still added.
                    if (csbmi.Equals("肥胖"))
                    {
                        str_checkRenSult = GetIllNameByXmlNode("TzZS", "feipang").Trim();
                    }
                    if (csbmi.Equals("超重"))
                    {
                        str_checkRenSult = GetIllNameByXmlNode("TzZS", "chaozhong").Trim();
                    }
                    if (csbmi.Equals("较轻"))
                    {
                        str_checkRenSult = GetIllNameByXmlNode("TzZS", "jiaoqing").Trim();
                    }

                    DataRow ddr = dt1.NewRow();
                    ddr["ITEM_NAME"] = "一般检查";
                    ddr["ITEM_NAMES"] = "体重指数";
                    string ksnameid = new QueryBF().GetScalar("select Get_YiBanJianChaKs_ID() from dual");
                    ddr["KSNAMEID"] = ksnameid;

                    string strItemId = ksnameid;
                    string strFamiliarCheckResult = str_checkRenSult;
                    string strAdvice = new QueryBF().GetScalar("select zj_m_advice.advice from zj_m_advice where zj_m_advice.item_id= " + strItemId + " and zj_m_advice.familiar_check_result ='" + strFamiliarCheckResult + "' and zj_m_advice.key = '1'");
                    string M_strAdviceName = new QueryBF().GetScalar("select zj_m_advice.advicename from zj_m_advice where zj_m_advice.item_id= " + strItemId + " and zj_m_advice.familiar_check_result ='" + strFamiliarCheckResult + "' and zj_m_advice.key = '1'");
                    if (strAdvice.Trim() == "")
                    {
                        strAdvice = new QueryBF().GetScalar("select zj_m_advice.advice from zj_m_advice where  zj_m_advice.familiar_check_result ='" + strFamiliarCheckResult + "' and zj_m_advice.key = '1'");
                    }
                    if (M_strAdviceName.Trim() == "")
                    {
                        M_strAdviceName = new QueryBF().GetScalar("select zj_m_advice.advicename from zj_m_advice where  zj_m_advice.familiar_check_result ='" + strFamiliarCheckResult + "' and zj_m_advice.key = '1'");
                    }

                    ddr["ADVICE"] = strAdvice;
                    ddr["ADVICENAME"] = M_strAdviceName;
                    // CHECK_RESULT gets the configured text followed by the optional bracketed
                    // value.
                    str_checkRenSult += jiaoqingjia;
                    if (csbmi.Equals("肥胖"))
                    {
                        ddr["CHECK_RESULT"] = str_checkRenSult;
                    }
                    else
                    {
                        ddr["CHECK_RESULT"] = str_checkRenSult;
                    }
                    dt1.Rows.Add(ddr);
                }
                // Item rows are copied after the derived blood pressure and BMI rows, so those
                // derived rows come first in dt1 until the final sort.
                int iIsSys = 0;
                KsAndItemBF KsAndItemBF = new KsAndItemBF();
                for (int i = 0; i < dt.Rows.Count; i++)
                {
                    DataRow ddr = dt1.NewRow();
                    ddr["ITEM_NAME"] = dt.Rows[i]["ITEM_NAME"].ToString();
                    ddr["ITEM_NAMES"] = dt.Rows[i]["ITEM_NAMES"].ToString();

                    ddr["KSNAMEID"] = dt.Rows[i]["KSNAMEID"].ToString();


                    ddr["CHECK_RESULT"] = dt.Rows[i]["CHECK_RESULT"].ToString();

                    ddr["ADVICE"] = dt.Rows[i]["ADVICE"].ToString();
                    ddr["ADVICENAME"] = dt.Rows[i]["ADVICENAME"].ToString();
                    ddr["mc_detail_id"] = dt.Rows[i]["mc_detail_id"].ToString();

                    // When issys is 1, the type id is worked out again by KsAndItemBF from item_id
                    // and the raw check_value. Otherwise the value from the view is kept.
                    iIsSys = StaticTool.ToInt(dt.Rows[i]["issys"].ToString());
                    if (iIsSys == 1)
                    {
                        ddr["jb_zyyxzb_type_id"] = KsAndItemBF.GetJbZyyxzbTypeIdByCheckResult(StaticTool.ToInt(dt.Rows[i]["item_id"]), dt.Rows[i]["check_value"].ToString());
                    }
                    else
                    {
                        ddr["jb_zyyxzb_type_id"] = dt.Rows[i]["jb_zyyxzb_type_id"].ToString();
                    }
                    // ITEM_ID and CHECK_VALUE are kept on the copied rows because the item group
                    // pass selects rows by item_id.
                    ddr["ITEM_ID"] = dt.Rows[i]["ITEM_ID"].ToString().Trim();
                    ddr["CHECK_VALUE"] = dt.Rows[i]["CHECK_VALUE"].ToString().Trim();

                    // WINDOW_PLACE and PLACE are stored as ints. WINDOW_PLACE is the key of the
                    // final sort.
                    ddr["WINDOW_PLACE"] = StaticTool.ToInt(dt.Rows[i]["WINDOW_PLACE"]);
                    ddr["PLACE"] = StaticTool.ToInt(dt.Rows[i]["PLACE"]);
                    dt1.Rows.Add(ddr);
                }
                #region 乙肝两对半阳性结果合并
                // Each list holds dt1 row indices as strings, added in ascending order. arrTemp
                // holds every index that matched any of the five markers.
                System.Collections.ArrayList arr3 = new System.Collections.ArrayList(); //乙肝核心抗体阳性
                System.Collections.ArrayList arrtemp1 = new System.Collections.ArrayList();  //乙肝表面抗原阳性
                System.Collections.ArrayList arrtemp2 = new System.Collections.ArrayList(); //乙肝表面抗体阳性
                System.Collections.ArrayList arrtemp3 = new System.Collections.ArrayList();  //乙肝e抗原阳性
                System.Collections.ArrayList arrtemp4 = new System.Collections.ArrayList(); // 乙肝e抗体阳性
                System.Collections.ArrayList arrTemp = new System.Collections.ArrayList();

                // These two flags are read before any rows are merged or removed, and the
                // viscosity pass below uses them.
                bool IsXLBErrip = GetXLBErrIpCountBy(reg_id);
                bool IsXLBErrdown = GetXLBErrdownCountBy(reg_id);

           
                // iXLBrow records the first viscosity row found. -1 means none has been found yet.
                int iXLBrow = -1;
                // Each match compares the whole CHECK_RESULT text exactly, so a result carrying
                // any extra text is not picked up for merging.
                for (int m = 0; m < dt1.Rows.Count; m++)
                {
                    if (dt1.Rows[m]["CHECK_RESULT"].ToString() == "乙肝表面抗原阳性")
                    {
                        arrtemp1.Add(m.ToString());
                        arrTemp.Add(m.ToString());
                    }
                    if (dt1.Rows[m]["CHECK_RESULT"].ToString() == "乙肝表面抗体阳性")
                    {
                        arrtemp2.Add(m.ToString());
                        arrTemp.Add(m.ToString());
                    }
                    if (dt1.Rows[m]["CHECK_RESULT"].ToString() == "乙肝e抗原阳性")
                    {
                        arrtemp3.Add(m.ToString());
                        arrTemp.Add(m.ToString());
                    }
                    if (dt1.Rows[m]["CHECK_RESULT"].ToString() == "乙肝e抗体阳性")
                    {
                        arrtemp4.Add(m.ToString());
                        arrTemp.Add(m.ToString());

                    }
                    if (dt1.Rows[m]["CHECK_RESULT"].ToString() == "乙肝核心抗体阳性")
                    {
                        arrTemp.Add(m.ToString());
                        arr3.Add(m.ToString());
                    }
                }

                // Merging needs at least two marker rows. A single one is left as it is. With
                // none, the all-negative row may be added instead.
                if (arrTemp.Count > 1)
                {
                    string str_bgid = "";
                    ArrayList arr_num = new ArrayList();
                    string str_zddwc = "";
                    // Only markers with exactly one row join the merge, and each adds its digit to
                    // str_bgid and to the display text. For example, one surface antigen row and
                    // one core antibody row give str_bgid "15" and str_zddwc "1、5阳性".
                    if (arrtemp1.Count == 1)
                    {
                        arr_num.Add(arrtemp1[0].ToString());
                        str_bgid += "1";
                        str_zddwc += "1";
                    }
                    if (arrtemp2.Count == 1)
                    {
                        str_bgid += "2";
                        arr_num.Add(arrtemp2[0].ToString());

                        if (str_zddwc == "")
                        {
                            str_zddwc += "2";
                        }
                        else
                        {
                            str_zddwc += "、2";
                        }
                    }
                    if (arrtemp3.Count == 1)
                    {
                        str_bgid += "3";
                        arr_num.Add(arrtemp3[0].ToString());
                        if (str_zddwc == "")
                        {
                            str_zddwc += "3";
                        }
                        else
                        {
                            str_zddwc += "、3";
                        }
                    }
                    if (arrtemp4.Count == 1)
                    {
                        str_bgid += "4";
                        arr_num.Add(arrtemp4[0].ToString());
                        if (str_zddwc == "")
                        {
                            str_zddwc += "4";
                        }
                        else
                        {
                            str_zddwc += "、4";
                        }
                    }
                    if (arr3.Count == 1)
                    {
                        str_bgid += "5";
                        arr_num.Add(arr3[0].ToString());
                        if (str_zddwc == "")
                        {
                            str_zddwc += "5";
                        }
                        else
                        {
                            str_zddwc += "、5";
                        }
                    }

                    str_zddwc += "阳性";

                    // The merged row starts as a copy of every column of the first matched row,
                    // arrTemp[0], so it keeps that row's KSNAMEID and positions.
                    DataRow dr1 = dt1.NewRow();
                    for (int i = 0; i < dt1.Columns.Count; i++)
                    {
                        dr1[i] = dt1.Rows[StaticTool.ToInt(arrTemp[0])][i];
                    }
                    // Rows are removed from the highest index down, so the lower stored indices
                    // still point at the right rows. A marker with two or more rows is not in
                    // arr_num, so its rows stay.
                    for (int i = arrTemp.Count - 1; -1 < i; i--)
                    {
                        if (arr_num.Contains(arrTemp[i].ToString()))
                        {
                            dt1.Rows.Remove(dt1.Rows[StaticTool.ToInt(arrTemp[i])]);
                        }
                    }

                    // The setting "yg" plus the digit code, such as "yg15", gives the display
                    // text. When it is empty, the digit text built above is kept. The chosen text
                    // is also the key for the advice lookup.
                    string advice = GetIllNameByXmlNode("yg" + str_bgid);

                    if (advice == "")
                    {
                        dr1["CHECK_RESULT"] = str_zddwc;
                    }
                    else
                    {

                        str_zddwc = advice;
                        dr1["CHECK_RESULT"] = advice;
                    }

                    Zj_main_checkBF back = new Zj_main_checkBF();
                    // The merged row's KSNAMEID and text select advice through
                    // GetM_AdviceByKsNameId, with 1 as the third argument.
                    DataTable dtadvice = back.GetM_AdviceByKsNameId(StaticTool.ToInt(dr1["KSNAMEID"]), str_zddwc, 1);
                    if (dtadvice.Rows.Count > 0)
                    {
                        dr1["ADVICE"] = dtadvice.Rows[0]["ADVICE"].ToString();
                        dr1["ADVICENAME"] = dtadvice.Rows[0]["ADVICENAME"].ToString();
                    }
                    else
                    {
                        // When no advice is found, ADVICE is cleared while ADVICENAME keeps the
                        // value copied from the first marker row.
                        dr1["ADVICE"] = "";
                    }
                    dt1.Rows.Add(dr1);
                }
                else if (arrTemp.Count == 0)
                {


                    // With no positive marker row at all, GetYGZCCountBy decides whether an
                    // all-negative row is added.
                    if (GetYGZCCountBy(reg_id))
                    {
                        DataRow dr1 = dt1.NewRow();
                        dr1["ITEM_NAME"] = "肝炎病毒标志物检测";
                        dr1["ITEM_NAMES"] = "";
                        // KSNAMEID comes from GetGanYanJianCeKsNameID(). The setting "ygqy"
                        // replaces the default text 乙肝两对半全阴, and the text used is also the advice
                        // key.
                        dr1["KSNAMEID"] = new QueryBF().GetTable("select GetGanYanJianCeKsNameID() from dual").Rows[0][0].ToString();
                        string str_ygqy = GetIllNameByXmlNode("ygqy");
                        dr1["CHECK_RESULT"] = (str_ygqy == "" ? "乙肝两对半全阴" : str_ygqy);
                        Zj_main_checkBF back = new Zj_main_checkBF();
                        DataTable dtadvice = back.GetM_AdviceByKsNameId(StaticTool.ToInt(dr1["KSNAMEID"]), (str_ygqy == "" ? "乙肝两对半全阴" : str_ygqy), 1);
                        if (dtadvice.Rows.Count > 0)
                        {
                            dr1["ADVICE"] = dtadvice.Rows[0]["ADVICE"].ToString();
                            dr1["ADVICENAME"] = dtadvice.Rows[0]["ADVICENAME"].ToString();
                        }
                        else
                        {
                            dr1["ADVICE"] = "";
                        }
                        dt1.Rows.Add(dr1);
                    }
                }

                #endregion

                #region 血脂异常处理
                // 获取血脂异常ItemId
                string XuezyiChang = new QueryBF().GetScalar("select Get_TJ_XZYC_ID() from dual");
                if (!string.IsNullOrEmpty(XuezyiChang))
                {
                    // The text returned by Get_TJ_XZYC_ID() is placed inside the IN list. Only
                    // items with check_result_flag_id other than 1 are read.
                    System.Data.DataTable dt_zj_xzyc = new QueryBF().GetTable("select t.ksnameid,t.ksname,t.item_name,t.check_result_flag_id,t.check_result_flag_name from v_tj_check_items t where t.reg_id=" + reg_id + " and t.item_id in (" + XuezyiChang + ") and t.check_result_flag_id<>1");
                    // Merging happens only when at least two lipid items are abnormal.
                    if (dt_zj_xzyc.Rows.Count > 1)
                    {
                        ArrayList arrGdFlag = new ArrayList();
                        for (int zj_i = 0; zj_i < dt1.Rows.Count; zj_i++)
                        {
                            for (int i = 0; i < dt_zj_xzyc.Rows.Count; i++)
                            {
                                // A dt1 row is flagged when its ITEM_NAME equals the department
                                // name and its CHECK_RESULT contains the item name. The break
                                // flags each dt1 row once, and indices are collected in ascending
                                // order.
                                if (dt1.Rows[zj_i]["ITEM_NAME"].ToString().Trim() == dt_zj_xzyc.Rows[i]["ksname"].ToString().Trim() && dt1.Rows[zj_i]["CHECK_RESULT"].ToString().Contains(dt_zj_xzyc.Rows[i]["item_name"].ToString().Trim()))
                                {
                                    arrGdFlag.Add(zj_i);
                                    break;
                                }
                            }
                        }

                        if (arrGdFlag.Count == 1)
                        {
                        }
                        else
                        {
                            // When more than one row is flagged, every flagged row except the
                            // first is removed, from the last index down, so arrGdFlag[0] still
                            // points at the kept row. For example, flags 3, 7 and 9 remove rows 9
                            // and 7 and keep row 3.
                            for (int zj_i = arrGdFlag.Count - 1; 0 < zj_i; zj_i--)
                            {
                                dt1.Rows.Remove(dt1.Rows[StaticTool.ToInt(arrGdFlag[zj_i])]);
                            }
                        }

                        // The kept row is relabelled 血脂异常, and its advice and advice name are
                        // looked up by its KSNAMEID. When nothing is found, both are cleared. With
                        // no flagged row, nothing changes.
                        if (arrGdFlag.Count > 0)
                        {
                            Zj_main_checkBF back = new Zj_main_checkBF();
                            DataTable dtadvice = back.GetM_AdviceByKsNameId(StaticTool.ToInt(dt1.Rows[StaticTool.ToInt(arrGdFlag[0])]["KSNAMEID"]), "血脂异常", 1);
                            dt1.Rows[StaticTool.ToInt(arrGdFlag[0])]["CHECK_RESULT"] = "血脂异常";
                            if (dtadvice.Rows.Count > 0)
                            {
                                dt1.Rows[StaticTool.ToInt(arrGdFlag[0])]["ADVICE"] = dtadvice.Rows[0]["ADVICE"].ToString();
                                dt1.Rows[StaticTool.ToInt(arrGdFlag[0])]["ADVICENAME"] = dtadvice.Rows[0]["ADVICENAME"].ToString();
                            }
                            else
                            {
                                dt1.Rows[StaticTool.ToInt(arrGdFlag[0])]["ADVICENAME"] = "";
                                dt1.Rows[StaticTool.ToInt(arrGdFlag[0])]["ADVICE"] = "";
                            }
                        }
                    }
                }
                #endregion

                #region 全血高切粘度升高
                // Runs only when GetXLBErrIpCountBy gave true and GetXLBErrdownCountBy gave false.
                if (IsXLBErrip && (!IsXLBErrdown))
                {
                    DataRow dr1 = dt1.NewRow();
                    // Rows with KSNAMEID "99999" are the viscosity rows. The first one found is
                    // copied into dr1, and setting iXLBrow stops any later copy. If no row has
                    // that id, dr1 holds only the fields set below.
                    for (int i = 0; i < dt1.Rows.Count; i++)
                    {
                        if (dt1.Rows[i]["KSNAMEID"].ToString() == "99999" && iXLBrow == -1)
                        {
                            iXLBrow = i;
                            for (int j = 0; j < dt1.Columns.Count; j++)
                            {
                                dr1[j] = dt1.Rows[iXLBrow][j];
                            }
                        }
                    }
                    // Every row with that id is then removed from the end backwards, including the
                    // one that was copied.
                    for (int i = dt1.Rows.Count - 1; i > -1; i--)
                    {
                        if (dt1.Rows[i]["KSNAMEID"].ToString() == "99999")
                        {
                            dt1.Rows.Remove(dt1.Rows[i]);
                        }
                    }
                    dr1["CHECK_RESULT"] = "血液粘度升高";
                    Zj_main_checkBF back = new Zj_main_checkBF();
                    // This lookup passes only two arguments, while the other merged rows also pass
                    // 1.
                    DataTable dtadvice = back.GetM_AdviceByKsNameId(StaticTool.ToInt(dr1["KSNAMEID"]), "血液粘度升高");
                    if (dtadvice.Rows.Count > 0)
                    {
                        dr1["ADVICE"] = dtadvice.Rows[0]["ADVICE"].ToString();
                        dr1["ADVICENAME"] = dtadvice.Rows[0]["ADVICENAME"].ToString();
                    }
                    else
                    {
                        dr1["ADVICE"] = "";
                    }
                    dt1.Rows.Add(dr1);
                }
                #endregion

                // When splitting on ":" gives more than one part, the first part becomes
                // ITEM_NAMES, and that part plus ":" is removed from CHECK_RESULT wherever it
                // occurs. For example, a result "尿蛋白:阳性" that splits into "尿蛋白" and "阳性" ends with
                // ITEM_NAMES 尿蛋白 and CHECK_RESULT 阳性.
                for (int i = 0; i < dt1.Rows.Count; i++)
                {
                    string[] str = new Tools().GetSplitString(":", dt1.Rows[i]["CHECK_RESULT"].ToString());
                    if (str.Length > 1)
                    {
                        dt1.Rows[i]["ITEM_NAMES"] = str[0].ToString();
                        dt1.Rows[i]["CHECK_RESULT"] = dt1.Rows[i]["CHECK_RESULT"].ToString().Replace(str[0].ToString() + ":", "");
                    }
                }

                #region 血红蛋白
                // dt1 is passed by ref, so AddBloodState can add rows to the table or replace it.
                // It runs after the colon split.
                AddBloodState(ref dt1, reg_id);
                #endregion

                // Item group joining runs only when the Get_ZhuJian_MulitItemJoin system parameter
                // returns true.
                if (new CheckUpBF.Query_sys_para_lstBF().Get_ZhuJian_MulitItemJoin())
                {
                    ZJ_JoinMainCheckBF JoinMainBF = new ZJ_JoinMainCheckBF();

                    // Groups are keyed by JOINMAINCHECK_ID. Department, mode, single item name and
                    // result come from each group's first row, while the ITEM_ID and ITEMSTATECN
                    // values are joined with commas. Field<decimal> throws InvalidCastException on
                    // a null in those decimal columns.
                    DataTable dtJoin = JoinMainBF.GetMainAndDetail();
                    //撮要类
                    var joinGroup = (from g in dtJoin.AsEnumerable()
                                     group g by g.Field<decimal>("JOINMAINCHECK_ID") into s
                                     select new
                                     {

                                         JoinItemId = s.Key,
                                         JoinItemName=s.First().Field<string>("JOINMAINCHECK_NAME"),
                                         KsId = s.First().Field<decimal>("KSID"),
                                         KsName = s.First().Field<string>("KSNAME"),
                                         JoinMode = s.First().Field<decimal>("JOIN_MODE"),
                                         SingleItemId = s.First().Field<decimal>("SINGLEITEMID"),
                                         SingleItemName = s.First().Field<string>("SINGLEITEMNAME"),
                                         Check_Result = s.First().Field<string>("CHECK_RESULT"),
                                         itemList = string.Join(",", s.Select(p => p.Field<decimal>("ITEM_ID"))),
                                         itemStateList = string.Join(",", s.Select(p => p.Field<string>("ITEMSTATECN"))),
                                         Table = s.CopyToDataTable()
                                     });

                    // joinGroup is a deferred query that is evaluated as this loop runs. Each
                    // group works on dt1 as the previous group left it.
                    foreach (var group in joinGroup)
                    {
                        int ksid = StaticTool.ToInt(group.KsId);//科室ID
                        string ksname = group.KsName.ToString().Trim();//科室名称
                        int joinmode = StaticTool.ToInt(group.JoinMode);
                        string itemname = group.SingleItemName?.Trim();//单项目名称
                        string result = group.Check_Result;//结果

                        if (group.itemList.ToString().Trim() != string.Empty)
                        {
                            // itemList goes straight into the Select filter as a comma list of
                            // ids, such as "101,102". A group with no listed item in dt1 does
                            // nothing.
                            DataRow[] drArr = dt1.Select(@" item_id in(" + group.itemList + ")  ");//复核项目
                            if (drArr.Length != 0)
                            {

                                // The state list is turned into quoted literals for the filter.
                                // For example, "偏高,偏低" becomes "'偏高','偏低'".
                                string whereState = "'" + group.itemStateList + "'";
                                whereState = whereState.Replace(",", "','");

                                // The state filter runs on dt1 together with the item filter, so
                                // the rows found are the rows of dt1 themselves.
                                DataRow[] drArrState = dt1.Select(@" item_id in(" + group.itemList + ") and check_result in (" + whereState + ")");//分状态复核
                                // A group acts only when at least one listed item also has one of
                                // the listed result texts.
                                if (drArrState.Length != 0)
                                {
                                    int window_place = 0;
                                    int place = 0;
                                    foreach (DataRow dr in drArrState) //先循环删除由复核项目生成的结果，使科室下字段连续
                                    {
                                        window_place = StaticTool.ToInt(dr["WINDOW_PLACE"]);
                                        place = StaticTool.ToInt(dr["PLACE"]);
                                        // Each merged row is removed from dt1 by reference. The
                                        // last row's WINDOW_PLACE and PLACE are kept for the
                                        // joined row.
                                        dt1.Rows.Remove(dr);
                                    }
                                    //生成或者存储指标
                                    DataRow dr1 = dt1.NewRow();
                                    // The joined row stands in for the removed rows and carries
                                    // the group's department, single item name and configured
                                    // result.
                                    Zj_main_checkBF back = new Zj_main_checkBF();
                                    DataTable dtadvice = null;
                                    // Modes 0 and 1 build the joined row. Any other mode adds no
                                    // row, and continue moves on to the next group.
                                    switch (joinmode)
                                    {
                                        case 0:
                                        case 1://指标复核结果(取整体规则的数据)
                                            {
                                                dr1["ITEM_NAME"] = ksname;
                                                dr1["ITEM_NAMES"] = itemname;
                                                dr1["KSNAMEID"] = ksid;
                                                dr1["CHECK_RESULT"] = result;
                                                // Advice is looked up by department id and the
                                                // configured result. When nothing matches, ADVICE is
                                                // cleared and ADVICENAME is left unset.
                                                dtadvice = back.GetM_AdviceByKsNameId(ksid, result, 1);
                                                if (dtadvice.Rows.Count > 0)
                                                {
                                                    dr1["ADVICE"] = dtadvice.Rows[0]["ADVICE"].ToString();
                                                    dr1["ADVICENAME"] = dtadvice.Rows[0]["ADVICENAME"].ToString();
                                                }
                                                else
                                                {
                                                    dr1["ADVICE"] = "";
                                                }
                                                // The saved positions place the joined row where the
                                                // removed rows sat in the final sort.
                                                // JB_ZYYXZB_TYPE_ID and ITEM_ID are fixed at 0, and
                                                // MC_DETAIL_ID gets the same marker text as the item
                                                // query.
                                                dr1["WINDOW_PLACE"] = window_place;
                                                dr1["PLACE"] = place;
                                                dr1["JB_ZYYXZB_TYPE_ID"] = 0;
                                                dr1["ITEM_ID"] = 0;
                                                dr1["MC_DETAIL_ID"] = "mc_detail_id";
                                                dt1.Rows.Add(dr1);
                                                break;
                                            }

                                        default:
                                            continue;
                                                
                                    }

                                }
                            }
                        }
                    }
                }
                // Only the derived path is re-sorted. The default view is sorted by WINDOW_PLACE
                // ascending, with PLACE not part of the key, and ToTable copies the rows in that
                // order into the returned table.
                DataView dv = dt1.DefaultView;
                dv.Sort = "WINDOW_PLACE Asc";
                DataTable dtnew = dv.ToTable();
                return dtnew;
            }
        }
    }
}
