/*
 * Builds the advice list for a check-up registration by matching each finding to advice text from
 * the advice tables. GetAdviceByReg_id_P returns the stored history rows if there are any.
 * Otherwise it builds a new table in steps: blood pressure and BMI rows, then exam rows, then one
 * merged hepatitis B row, then one row that replaces every row with KSNAMEID "99999", and finally
 * a split of "name:result" text before AddBloodState. Exam findings get advice from
 * GetM_AdviceByKsNameId_P, while the added blood pressure and BMI rows use GetPersonAdviceValue,
 * which also filters by worker id. GetAdviceByCHECK_RESULT fills ADVICE on the caller's rows in
 * place, and the two GetAdvicedByReg_id variants only read stored history through the shared oda
 * object.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using CheckUpBE;
using CommonAccess;
using Websharp.Data;
using Common;

namespace CheckUpBF
{
    //体检管理模块查询操作类
    public partial class Zj_main_checkBF
    {
        /// <summary>
        /// 根据检查结果查询对应的指导意见
        /// </summary>
        /// <param name="rows"></param>
        public void GetAdviceByCHECK_RESULT(List<DataRow> rows)
        {
            // The item id is taken from the first row only, so the list must hold at least one row
            // and every row is matched against that one item's advice.
            object ksNameId = rows[0]["KSNAMEID"];
            List<string> results = new List<string>();
            // Collects the CHECK_RESULT text of every row, duplicates included, in list order;
            // each becomes one bound value of the IN list.
            rows.ForEach(t =>
            {
                results.Add(t["CHECK_RESULT"].ToString());
            });
            QueryParameterCollection param = new QueryParameterCollection();
            List<string> paramNames = new List<string>();
            // One named placeholder per result keeps the values as bind parameters; for three rows
            // the IN list becomes ':r0,:r1,:r2' with parameters r0, r1 and r2.
            for (int i = 0; i < results.Count; i++)
            {
                paramNames.Add(":r" + i);
                param.Add("r" + i, results[i], DbType.String);
            }
            // The item id is bound as a string whatever type the KSNAMEID column holds.
            param.Add("item_id", Convert.ToString(ksNameId), DbType.String);
            string sql = string.Format("select familiar_check_result,advice from zj_m_advice where familiar_check_result in ({0})  and ITEM_ID=:item_id", string.Join(",", paramNames));
            // Each returned row pairs a known result text with its advice for this item; results
            // with no advice entry produce no row.
            DataSet ds = oda.ExecuteDataset(CommandType.Text, sql, param);
            DataTable dt = ds.Tables[0];
            foreach (DataRow dr in dt.Rows)
            {
                // Find returns only the first input row with this result, so when two input rows
                // share a result only the first gets advice; if several advice rows match one
                // result, the last one processed wins.
                DataRow tempDr = rows.Find(r => r["CHECK_RESULT"].ToString() == dr["FAMILIAR_CHECK_RESULT"].ToString());
                if (tempDr != null)
                {
                    // Writes straight into the caller's rows, so the advice reaches the caller
                    // through those rows; they must carry an ADVICE column.
                    tempDr["ADVICE"] = dr["ADVICE"].ToString();
                }
                else
                    tempDr["ADVICE"] = "";
            }
        }

        /// <summary>
        /// 根据登记号查询对应的指导意见
        /// </summary>
        /// <param name="reg_id">登记号</param>
        public DataTable GetAdviceByReg_id_P(int reg_id, int workId)
        {
            //取历史检查结果的意见
            string sql = "select KSNAME as ITEM_NAME,ITEM_NAME as ITEM_NAMES,KSNAMEID, CHECK_RESULT, ADVICE, PLACE,mc_detail_id, CLASS,warning,ill_id,ills_name,advicename,jb_zyyxzb_type_id,MEDICAL_ADVICE,CONTACT_DOCTOR,CONTACT_DATE,rz_flag from v_zj_main_admin_detail where REG_ID = :reg_id order by PLACE";
            // Stored history rows come first: when any exist they are returned unchanged, ordered
            // by PLACE, and none of the building below runs.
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
            if (ds.Tables[0].Rows.Count > 0)
            {
                return ds.Tables[0];
            }
            else//无历史检查结果取新检查结果的意见
            {
                // With no history, the main check record decides whether building may start:
                // states '1', '5' and '6' return the empty history table, so the caller gets zero
                // rows rather than null.
                DataTable mainCheckDetailTable = this.GetMainCheck(reg_id);
                string strMainCheckState_ID = "";
                if (mainCheckDetailTable.Rows.Count > 0)
                {
                    strMainCheckState_ID = mainCheckDetailTable.Rows[0]["MAIN_CHECK_STATE_ID"].ToString().Trim();
                    if (strMainCheckState_ID == "1" || strMainCheckState_ID == "5" || strMainCheckState_ID == "6")
                    {
                        return ds.Tables[0];
                    }
                }

                //查询检体检查结果意见
                sql = "select   KSNAME as ITEM_NAME,'' as ITEM_NAMES,KSNAMEID,SUM_CONTENT as CHECK_RESULT , ADVICE ,WINDOW_PLACE ,PLACE,'mc_detail_id' as mc_detail_id, '' as CLASS ,'' as warning ,null as ill_id,'' ills_name,   adviceName,jb_zyyxzb_type_id, issys,item_id,check_value , '' as MEDICAL_ADVICE,null as CONTACT_DOCTOR ,'' as CONTACT_DATE,0 as rz_flag from v_zj_iffycheckitems where REG_ID = " + reg_id + " and check_result_flag_id <>1 order by WINDOW_PLACE,place";

                // The DataSet and parameter list are reused; clearing the parameters sends the
                // second query down the parameterless branch, with the integer reg_id written into
                // the SQL text.
                ds.Clear();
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

                // The exam query selects literal placeholders for the columns it lacks so its
                // shape matches the history query; this loop then overwrites ADVICE, ADVICENAME
                // and PLACE on every row.
                DataTable dt = ds.Tables[0];
                for (int i = 0; i < dt.Rows.Count; i++)
                {
                    int ksNameId = StaticTool.ToInt(dt.Rows[i]["KSNAMEID"]);
                    string checkResult = dt.Rows[i]["CHECK_RESULT"].ToString().Trim();
                    // When the result text splits on ':' into more than one part, only the second
                    // part is the lookup key. A row with no advice match gets empty strings and
                    // PLACE 0.
                    string[] array = new Common.Tools().GetSplitString(":", checkResult);
                    if (array.Length > 1)
                    {
                        checkResult = array[1];
                    }
                    DataTable mDt = GetM_AdviceByKsNameId_P(ksNameId, checkResult, workId);
                    dt.Rows[i]["ADVICE"] = mDt.Rows.Count == 0 ? string.Empty : mDt.Rows[0]["ADVICE"].ToString().Trim();
                    dt.Rows[i]["ADVICENAME"] = mDt.Rows.Count == 0 ? string.Empty : mDt.Rows[0]["ADVICENAME"].ToString().Trim();
                    dt.Rows[i]["PLACE"] = mDt.Rows.Count == 0 ? 0 : StaticTool.ToInt(mDt.Rows[0]["PLACE"]);
                }
                // Commits the edits so every row is Unchanged before its values are copied into
                // resultDt.
                dt.AcceptChanges();

                // Clone copies the exam table's columns but none of its rows. resultDt is then
                // filled in a fixed order: blood pressure rows, the BMI row, exam rows, the merged
                // hepatitis B row and the viscosity row.
                DataTable resultDt = ds.Tables[0].Clone();
                #region 血压 身高 体重
                // The systolic and diastolic readings are read together with their DownAndUp
                // range, which the range branch below splits on '-'. A missing reading becomes an
                // empty string and blocks every blood pressure row.
                DataTable dtxy = new QueryBF().GetTable("select check_rusult,DownAndUp from v_kh_check_items where reg_id=" + reg_id + " and item_id=Get_TJ_SgTzSbpDbp_ID('sbp')");
                string strGY;
                if (dtxy.Rows.Count > 0)
                {
                    strGY = dtxy.Rows[0][0].ToString();
                }
                else
                {
                    strGY = "";
                }
                DataTable dtxy1 = new QueryBF().GetTable("select check_rusult,DownAndUp from v_kh_check_items where reg_id=" + reg_id + " and item_id=Get_TJ_SgTzSbpDbp_ID('dbp')");
                string strDY;
                if (dtxy1.Rows.Count > 0)
                {
                    strDY = dtxy1.Rows[0][0].ToString();
                }
                else
                {
                    strDY = "";
                }

                // Height and weight come back as single values; an empty string for either one
                // skips the BMI step.
                string strSG = new QueryBF().GetScalar("select check_rusult from v_kh_check_items where reg_id=" + reg_id + " and item_id=Get_TJ_SgTzSbpDbp_ID('身高')");
                string strTZ = new QueryBF().GetScalar("select check_rusult from v_kh_check_items where reg_id=" + reg_id + " and item_id=Get_TJ_SgTzSbpDbp_ID('体重')");
                string strXYZZ = "";
                string strSGZB = "";

                #region 血压 BMI 判断增加信息
                // The configured value under XueYa/XyBpg picks the blood pressure mode: anything
                // but '0' uses the category from CheckResult.GetXueYa, while '0' compares each
                // reading with its own DownAndUp range.
                string xueyagz = GetIllNameByXmlNode("XueYa", "XyBpg");
                if (xueyagz.Trim() != "0")
                {
                    // Both readings must be non-empty and pass checkDecimal before
                    // Convert.ToDecimal runs; otherwise strXYZZ stays empty and no category row is
                    // added.
                    if (strGY.Trim() != "" && strDY.Trim() != "" && new Tools().checkDecimal(strGY) && new Tools().checkDecimal(strDY))
                    {
                        strXYZZ = new CheckResult().GetXueYa(Convert.ToDecimal(strGY), Convert.ToDecimal(strDY));  //取得血压诊断
                    }
                }
                if (strSG.Trim() != "" && strTZ.Trim() != "" && new Tools().checkDecimal(strTZ) && new Tools().checkDecimal(strSG))
                {
                    // Height is divided by 100 before grouping, so 175 is passed as 1.75; strSGZB
                    // stays empty when either value is missing or fails checkDecimal.
                    strSGZB = new CheckResult().GetBMIGroup(Convert.ToDecimal(strTZ), Convert.ToDecimal(strSG) / 100);  //取得BMI
                }
                if (xueyagz.Trim() != "0")
                {
                    // Only a non-empty category outside the three listed ones adds a row. The four
                    // grades below map to configured result texts; any other category leaves XX
                    // empty, but the row is still added with that empty result and advice key.
                    if (strXYZZ != "正常高值" && strXYZZ != "正常血压" && strXYZZ != "理想血压" && strXYZZ != "")   //血压的增加异常值
                    {
                        string XX = "";
                        if (strXYZZ.Trim() == "Ⅰ级高血压")
                        {
                            XX = GetIllNameByXmlNode("XueYa", "gxy1").Trim();
                        }
                        if (strXYZZ.Trim() == "Ⅱ级高血压")
                        {
                            XX = GetIllNameByXmlNode("XueYa", "gxy2").Trim();
                        }
                        if (strXYZZ.Trim() == "Ⅲ级高血压")
                        {
                            XX = GetIllNameByXmlNode("XueYa", "gxy3").Trim();
                        }
                        if (strXYZZ.Trim() == "低血压")
                        {
                            XX = GetIllNameByXmlNode("XueYa", "dxy").Trim();
                        }
                        DataRow newdr = resultDt.NewRow();
                        // Added rows fill only the columns set here; every other column keeps its
                        // column default.
                        newdr["ITEM_NAME"] = "一般检查";
                        newdr["ITEM_NAMES"] = "血压";
                        // The general-exam item id is fetched once per added row and serves both
                        // as KSNAMEID and as the item key for the worker-specific advice lookup.
                        string GetYiBanJianChaKs_ID = new QueryBF().GetScalar("select Get_YiBanJianChaKs_ID() from dual");
                        newdr["KSNAMEID"] = GetYiBanJianChaKs_ID;
                        newdr["CHECK_RESULT"] = XX;
                        // ADVICE and ADVICENAME are read by two separate lookups with the same
                        // item, result text and worker id.
                        newdr["ADVICE"] = GetPersonAdviceValue("advice", GetYiBanJianChaKs_ID, XX, workId);
                        newdr["WARNING"] = "";
                        newdr["ADVICENAME"] = GetPersonAdviceValue("ADVICENAME", GetYiBanJianChaKs_ID, XX, workId);
                        resultDt.Rows.Add(newdr);
                    }
                }
                else
                {
                    if (strGY.Trim() != "" && strDY.Trim() != "" && new Tools().checkDecimal(strGY) && new Tools().checkDecimal(strDY))
                    {
                        // dtxy and dtxy1 hold a row here, since strGY and strDY are non-empty only
                        // when their queries returned one. When a range splits into two parts, for
                        // example 90 and 140, these are the bounds; otherwise the bounds stay at
                        // decimal.MinValue and decimal.MaxValue and no comparison can fire.
                        string[] strxy = new Tools().GetSplitString("-", dtxy.Rows[0][1].ToString());
                        string[] strxy1 = new Tools().GetSplitString("-", dtxy1.Rows[0][1].ToString());
                        decimal srt1_1 = strxy.Length > 1 ? StaticTool.ToDecimal(strxy[0]) : decimal.MinValue;
                        decimal str1_2 = strxy.Length > 1 ? StaticTool.ToDecimal(strxy[1]) : decimal.MaxValue;
                        decimal str2_1 = strxy1.Length > 1 ? StaticTool.ToDecimal(strxy1[0]) : decimal.MinValue;
                        decimal str2_2 = strxy1.Length > 1 ? StaticTool.ToDecimal(strxy1[1]) : decimal.MaxValue;
                        // The four checks are independent, so each reading is tested against both
                        // its bounds. With bounds 90 and 140, a systolic 150 adds the result
                        // '高压:(150)偏高', while its advice is looked up under the fixed key '高压偏高'.
                        if (Convert.ToDecimal(strGY) < srt1_1)  //血压的增加异常值
                        {
                            DataRow newdr = resultDt.NewRow();
                            newdr["ITEM_NAME"] = "一般检查";
                            newdr["ITEM_NAMES"] = "血压";
                            string GetYiBanJianChaKs_ID = new QueryBF().GetScalar("select Get_YiBanJianChaKs_ID() from dual");
                            newdr["KSNAMEID"] = GetYiBanJianChaKs_ID;
                            newdr["CHECK_RESULT"] = "高压:(" + strGY + ")偏低";
                            newdr["ADVICE"] = GetPersonAdviceValue("advice", GetYiBanJianChaKs_ID, "高压偏低", workId);
                            newdr["ADVICENAME"] = GetPersonAdviceValue("ADVICENAME", GetYiBanJianChaKs_ID, "高压偏低", workId);
                            newdr["WARNING"] = "";
                            resultDt.Rows.Add(newdr);

                        }
                        if (Convert.ToDecimal(strGY) > str1_2)  //血压的增加异常值
                        {
                            DataRow newdr = resultDt.NewRow();
                            newdr["ITEM_NAME"] = "一般检查";
                            newdr["ITEM_NAMES"] = "血压";
                            string GetYiBanJianChaKs_ID = new QueryBF().GetScalar("select Get_YiBanJianChaKs_ID() from dual");
                            newdr["KSNAMEID"] = GetYiBanJianChaKs_ID;
                            newdr["CHECK_RESULT"] = "高压:(" + strGY + ")偏高";
                            newdr["ADVICE"] = GetPersonAdviceValue("advice", GetYiBanJianChaKs_ID, "高压偏高", workId);
                            newdr["ADVICENAME"] = GetPersonAdviceValue("ADVICENAME", GetYiBanJianChaKs_ID, "高压偏高", workId);
                            newdr["WARNING"] = "";
                            resultDt.Rows.Add(newdr);
                        }
                        if (Convert.ToDecimal(strDY) < str2_1)  //血压的增加异常值
                        {
                            DataRow newdr = resultDt.NewRow();
                            newdr["ITEM_NAME"] = "一般检查";
                            newdr["ITEM_NAMES"] = "血压";
                            string GetYiBanJianChaKs_ID = new QueryBF().GetScalar("select Get_YiBanJianChaKs_ID() from dual");
                            newdr["KSNAMEID"] = GetYiBanJianChaKs_ID;
                            newdr["CHECK_RESULT"] = "低压:(" + strDY + ")偏低";
                            newdr["ADVICE"] = GetPersonAdviceValue("advice", GetYiBanJianChaKs_ID, "低压偏低", workId);
                            newdr["ADVICENAME"] = GetPersonAdviceValue("ADVICENAME", GetYiBanJianChaKs_ID, "低压偏低", workId);
                            resultDt.Rows.Add(newdr);

                        }
                        if (Convert.ToDecimal(strDY) > str2_2)  //血压的增加异常值
                        {
                            DataRow newdr = resultDt.NewRow();
                            newdr["ITEM_NAME"] = "一般检查";
                            newdr["ITEM_NAMES"] = "血压";
                            string GetYiBanJianChaKs_ID = new QueryBF().GetScalar("select Get_YiBanJianChaKs_ID() from dual");
                            newdr["KSNAMEID"] = GetYiBanJianChaKs_ID;
                            newdr["CHECK_RESULT"] = "低压:(" + strDY + ")偏高";
                            newdr["ADVICE"] = GetPersonAdviceValue("advice", GetYiBanJianChaKs_ID, "低压偏高", workId);
                            newdr["ADVICENAME"] = GetPersonAdviceValue("ADVICENAME", GetYiBanJianChaKs_ID, "低压偏高", workId);
                            resultDt.Rows.Add(newdr);
                        }

                    }
                }



                // Any non-empty group other than '正常' adds one row; the three named groups map to
                // configured labels, and any other group leaves the label empty.
                if (strSGZB != "正常" && strSGZB != "")   //体重指数的增加异常值
                {
                    string geshi = "";
                    string XX = "";
                    if (GetIllNameByXmlNode("TzZS", "isAddtzzsValue").Trim() == "1")
                    {
                        // Rounded to two places, so a BMI of 22.857 is shown as '(22.86)'. Because
                        // it is appended to geshi, the number also becomes part of the advice
                        // lookup key.
                        XX = "(" + Math.Round(new CheckResult().GetBMI(Convert.ToDecimal(strTZ), Convert.ToDecimal(strSG) / 100), 2) + ")";
                    }
                    if (strSGZB.Equals("肥胖"))
                    {
                        geshi = GetIllNameByXmlNode("TzZS", "feipang").Trim();
                    }
                    if (strSGZB.Equals("超重"))
                    {
                        geshi = GetIllNameByXmlNode("TzZS", "chaozhong").Trim();

                    }
                    if (strSGZB.Equals("较轻"))
                    {
                        geshi = GetIllNameByXmlNode("TzZS", "jiaoqing").Trim();
                    }
                    geshi += XX;
                    DataRow newdr = resultDt.NewRow();
                    newdr["ITEM_NAME"] = "一般检查";
                    newdr["ITEM_NAMES"] = "体重指数";
                    string GetYiBanJianChaKs_ID = new QueryBF().GetScalar("select Get_YiBanJianChaKs_ID() from dual");
                    newdr["KSNAMEID"] = GetYiBanJianChaKs_ID;
                    if (strSGZB.Equals("肥胖"))
                    {
                        newdr["CHECK_RESULT"] = geshi;
                    }
                    else
                    {
                        newdr["CHECK_RESULT"] = geshi;
                    }
                    newdr["ADVICE"] = GetPersonAdviceValue("advice", GetYiBanJianChaKs_ID, geshi, workId);
                    newdr["ADVICENAME"] = GetPersonAdviceValue("ADVICENAME", GetYiBanJianChaKs_ID, geshi, workId);
                    resultDt.Rows.Add(newdr);

                }
                #endregion
                #region 检体
                // Exam rows are copied column by column; PLACE, CLASS and any other unlisted
                // columns keep their column defaults in resultDt.
                for (int i = 0; i < dt.Rows.Count; i++)
                {
                    DataRow drr = resultDt.NewRow();
                    drr["ITEM_NAME"] = dt.Rows[i]["ITEM_NAME"].ToString();
                    drr["ITEM_NAMES"] = dt.Rows[i]["ITEM_NAMES"].ToString();
                    drr["KSNAMEID"] = dt.Rows[i]["KSNAMEID"].ToString();
                    drr["CHECK_RESULT"] = dt.Rows[i]["CHECK_RESULT"].ToString();
                    drr["ADVICE"] = dt.Rows[i]["ADVICE"].ToString();
                    drr["ADVICENAME"] = dt.Rows[i]["ADVICENAME"].ToString();
                    drr["mc_detail_id"] = dt.Rows[i]["mc_detail_id"].ToString(); //这一行必须加，不然检体的意见会至无
                    resultDt.Rows.Add(drr);
                }
                #endregion
                #region 乙肝
                // Each list holds resultDt row indexes as strings. arrOne, arrTwoP, arrENeSub,
                // arrENeP and arrCoreFive each track one marker, and arrCount tracks every marker
                // row.
                ArrayList alList = new ArrayList();
                ArrayList arrOne = new ArrayList();
                ArrayList arrTwoSub = new ArrayList();
                ArrayList arrAntibody = new ArrayList();
                ArrayList arrTwoP = new ArrayList();
                ArrayList arrENeSub = new ArrayList();
                ArrayList arrENeP = new ArrayList();
                ArrayList arrCoreFive = new ArrayList();
                ArrayList arrCount = new ArrayList();
                // Both flags are read before the table is changed and later decide the blood
                // viscosity step.
                bool bHbv = this.GetXLBErrIpCountBy(reg_id);
                bool bHbvDown = this.GetXLBErrdownCountBy(reg_id);

                //1 2 3 4 5: 1 乙肝表面抗原阳性 2 乙肝表面抗体阳性 3 乙肝e抗原阳性 4 乙肝e抗体阳性 5 乙肝核心抗体阳性
                for (int i = 0; i < resultDt.Rows.Count; i++)
                {
                    //乙肝一单位
                    if (resultDt.Rows[i]["CHECK_RESULT"].ToString() == "乙肝表面抗原阳性")
                    {
                        // A row matches at most one marker text, so arrCount receives each marker
                        // row index exactly once, in ascending order.
                        arrOne.Add(i.ToString());

                        alList.Add(i.ToString());
                        arrTwoSub.Add(i.ToString());
                        arrCount.Add(i.ToString());
                    }
                    //乙肝二单位
                    if (resultDt.Rows[i]["CHECK_RESULT"].ToString() == "乙肝表面抗体阳性")
                    {
                        arrTwoP.Add(i.ToString());

                        arrCount.Add(i.ToString());
                        arrAntibody.Add(i.ToString());
                    }
                    //乙肝三单位
                    if (resultDt.Rows[i]["CHECK_RESULT"].ToString() == "乙肝e抗原阳性")
                    {
                        arrENeSub.Add(i.ToString());

                        arrCount.Add(i.ToString());
                        alList.Add(i.ToString());
                    }
                    //乙肝四单位
                    if (resultDt.Rows[i]["CHECK_RESULT"].ToString() == "乙肝e抗体阳性")
                    {
                        arrENeP.Add(i.ToString());
                        arrTwoSub.Add(i.ToString());
                        arrCount.Add(i.ToString());
                        arrAntibody.Add(i.ToString());
                    }
                    //乙肝五单位
                    if (resultDt.Rows[i]["CHECK_RESULT"].ToString() == "乙肝核心抗体阳性")
                    {
                        alList.Add(i.ToString());
                        arrTwoSub.Add(i.ToString());
                        arrAntibody.Add(i.ToString());
                        arrCount.Add(i.ToString());
                        arrCoreFive.Add(i.ToString());
                    }
                }
                //两对半异常

                if (arrCount.Count > 1)
                {
                    // Two or more marker rows are merged into one. resultString joins the marker
                    // codes in order 1 to 5, and addYiXingCount joins them with '、'. Positives for
                    // markers 1, 3 and 5 give 'yg135' as the configuration key and '1、3、5阳性' as
                    // the fallback text. A marker found on more than one row is left out of both
                    // strings, and its rows stay in the table.
                    string resultString = "";
                    ArrayList alReTemp = new ArrayList();
                    string addYiXingCount = "";
                    if (arrOne.Count == 1)
                    {
                        alReTemp.Add(arrOne[0].ToString());
                        resultString += "1";
                        addYiXingCount += "1";
                    }
                    if (arrTwoP.Count == 1)
                    {
                        resultString += "2";
                        alReTemp.Add(arrTwoP[0].ToString());
                        if (addYiXingCount == "")
                        {
                            addYiXingCount += "2";
                        }
                        else
                        {
                            addYiXingCount += "、2";
                        }
                    }
                    if (arrENeSub.Count == 1)
                    {
                        resultString += "3";
                        alReTemp.Add(arrENeSub[0].ToString());
                        if (addYiXingCount == "")
                        {
                            addYiXingCount += "3";
                        }
                        else
                        {
                            addYiXingCount += "、3";
                        }
                    }
                    if (arrENeP.Count == 1)
                    {
                        resultString += "4";
                        alReTemp.Add(arrENeP[0].ToString());
                        if (addYiXingCount == "")
                        {
                            addYiXingCount += "4";
                        }
                        else
                        {
                            addYiXingCount += "、4";
                        }
                    }
                    if (arrCoreFive.Count == 1)
                    {
                        resultString += "5";
                        alReTemp.Add(arrCoreFive[0].ToString());
                        if (addYiXingCount == "")
                        {
                            addYiXingCount += "5";
                        }
                        else
                        {
                            addYiXingCount += "、5";
                        }
                    }
                    addYiXingCount += "阳性";

                    // The merged row starts as a copy of the first marker row, taken before any
                    // removal, so it keeps that row's KSNAMEID, item name and other columns.
                    DataRow YGrow = resultDt.NewRow();
                    for (int k = 0; k < resultDt.Columns.Count; k++)
                    {
                        YGrow[k] = resultDt.Rows[StaticTool.ToInt(arrCount[0])][k];
                    }


                    // Removal runs from the highest index down; since arrCount is ascending, each
                    // removal leaves the lower indexes pointing at the right rows. Only rows whose
                    // marker went into alReTemp are removed.
                    for (int i = arrCount.Count - 1; i > -1; i--)
                    {
                        if (alReTemp.Contains(arrCount[i].ToString()) == true)
                        {

                            resultDt.Rows.Remove(resultDt.Rows[StaticTool.ToInt(arrCount[i])]);
                        }
                    }
                    ///取询建议
                    string advice = GetIllNameByXmlNode("yg" + resultString);
                    // A configured text for the marker combination replaces the generic '…阳性'
                    // text, both as the shown result and as the advice lookup key.
                    if (advice == "")
                    {
                        YGrow["CHECK_RESULT"] = addYiXingCount;
                    }
                    else
                    {
                        addYiXingCount = advice;
                        YGrow["CHECK_RESULT"] = advice;
                    }

                    // Looks up advice for the copied KSNAMEID and the final result text. With no
                    // match both advice columns are emptied, since the copy would otherwise keep
                    // the first marker row's advice.
                    DataTable dtAdvice = this.GetM_AdviceByKsNameId_P(StaticTool.ToInt(YGrow["KSNAMEID"]), addYiXingCount, workId);
                    if (dtAdvice.Rows.Count > 0)
                    {
                        YGrow["ADVICE"] = dtAdvice.Rows[0]["ADVICE"].ToString();
                        YGrow["ADVICENAME"] = dtAdvice.Rows[0]["ADVICENAME"].ToString();
                    }
                    else
                    {
                        YGrow["ADVICE"] = "";
                        YGrow["ADVICENAME"] = "";
                    }

                    // The merged row is appended after all exam rows.
                    resultDt.Rows.Add(YGrow);


                }
                else
                {
                    // With no marker rows, a fully negative row is added only when GetYGZCCountBy
                    // returns true; exactly one marker row leaves the table as it is.
                    if (arrCount.Count == 0)
                    {
                        if (this.GetYGZCCountBy(reg_id) == true)
                        {
                            DataRow newdr = resultDt.NewRow();
                            newdr["ITEM_NAME"] = "肝炎病毒标志物检测";
                            newdr["ITEM_NAMES"] = "";
                            // The KSNAMEID comes from a database function. The configured 'ygqy'
                            // text, or '乙肝两对半全阴' when that is empty, serves both as the result and
                            // as the advice key.
                            newdr["KSNAMEID"] = new QueryBF().GetTable("select GetGanYanJianCeKsNameID() from dual").Rows[0][0].ToString();
                            string addYiXingCount_0 = GetIllNameByXmlNode("ygqy");
                            newdr["CHECK_RESULT"] = (addYiXingCount_0 == "" ? "乙肝两对半全阴" : addYiXingCount_0);
                            Zj_main_checkBF zbf = new Zj_main_checkBF();
                            DataTable dtAdvice = zbf.GetM_AdviceByKsNameId_P(StaticTool.ToInt(newdr["KSNAMEID"]), addYiXingCount_0 == "" ? "乙肝两对半全阴" : addYiXingCount_0, workId);
                            if (dtAdvice.Rows.Count > 0)
                            {
                                newdr["ADVICE"] = dtAdvice.Rows[0]["ADVICE"].ToString();
                                newdr["ADVICENAME"] = dtAdvice.Rows[0]["ADVICENAME"].ToString();
                            }
                            else
                            {
                                newdr["ADVICE"] = "";
                                newdr["ADVICENAME"] = "";
                            }
                            resultDt.Rows.Add(newdr);
                        }

                    }

                }
                #endregion

                // When bHbv is true and bHbvDown is false, every row with KSNAMEID '99999' is
                // collapsed into one. The first such row is copied into newdr, all of them are
                // removed from the end backwards, and the copy is re-added at the end with the
                // result '血液粘度升高'.
                if (bHbv == true && bHbvDown == false)
                {
                    DataRow newdr = resultDt.NewRow();
                    int removeIndex = -1;
                    for (int i = 0; i < resultDt.Rows.Count; i++)
                    {
                        // removeIndex stops the copy after the first hit, so later rows with the
                        // same id do not overwrite newdr.
                        if (resultDt.Rows[i]["KSNAMEID"].ToString() == "99999" && removeIndex == -1)
                        {
                            removeIndex = i;
                            for (int j = 0; j < resultDt.Columns.Count; j++)
                            {
                                newdr[j] = resultDt.Rows[removeIndex][j];
                            }
                        }
                    }

                    for (int i = resultDt.Rows.Count - 1; i > -1; i--)
                    {
                        if (resultDt.Rows[i]["KSNAMEID"].ToString() == "99999")
                        {
                            resultDt.Rows.Remove(resultDt.Rows[i]);
                        }
                    }
                    newdr["CHECK_RESULT"] = "血液粘度升高";
                    Zj_main_checkBF zbf = new Zj_main_checkBF();
                    // Looks up advice for the copied KSNAMEID; with no match only ADVICE is
                    // emptied, and ADVICENAME keeps the value copied from the first removed row.
                    DataTable dtAdvice = zbf.GetM_AdviceByKsNameId_P(StaticTool.ToInt(newdr["KSNAMEID"]), "血液粘度升高", workId);
                    if (dtAdvice.Rows.Count > 0)
                    {
                        newdr["ADVICE"] = dtAdvice.Rows[0]["ADVICE"].ToString();
                        newdr["ADVICENAME"] = dtAdvice.Rows[0]["ADVICENAME"].ToString();
                    }
                    else
                    {
                        newdr["ADVICE"] = "";
                    }
                    resultDt.Rows.Add(newdr);
                }
                #region 处理科室名称名称-检查结果

                // Every row whose CHECK_RESULT splits on ':' is cut into a name and a finding. The
                // first part moves into ITEM_NAMES, and the 'name:' prefix is deleted from the
                // result, so '高压:(150)偏高' becomes ITEM_NAMES '高压' and CHECK_RESULT '(150)偏高'.
                // Replace deletes every occurrence of that prefix, not only the first.
                for (int i = 0; i < resultDt.Rows.Count; i++)
                {
                    string[] arry = new Common.Tools().GetSplitString(":",resultDt.Rows[i]["CHECK_RESULT"].ToString());
                    if (arry.Length > 1)
                    {
                        resultDt.Rows[i]["ITEM_NAMES"] = arry[0].ToString();
                        resultDt.Rows[i]["CHECK_RESULT"] = resultDt.Rows[i]["CHECK_RESULT"].ToString().Replace(arry[0].ToString()+":","");
                    }
                }
                #endregion
                //血液酸碱平衡和阴离子差
                AddBloodState(ref resultDt,reg_id);

                // Any change AddBloodState makes to resultDt through ref comes after the ':'
                // split, so it is not split here.
                return resultDt;
                #endregion
            }
        }

        /// <summary>
        /// 根据登记号查询对应的指导意见
        /// </summary>
        /// <param name="reg_id">登记号</param>
        public DataTable GetAdvicedByReg_id(int reg_id, string name)
        {
            //取历史检查结果的意见
            string sql = "select reg_id as regid,:name as name, KSNAME as ITEM_NAME,ITEM_NAME as ITEM_NAMES,KSNAMEID, CHECK_RESULT, ADVICE, PLACE,mc_detail_id, CLASS,warning  from v_zj_main_admin_detail where REG_ID = :reg_id order by PLACE";

            // Reads stored history only, with no building step. It also returns reg_id as REGID
            // and the caller's name as a constant NAME column.
            QueryParameterCollection param = new QueryParameterCollection();
            // A null name is bound as DBNull, so NAME comes back as a database null.
            param.Add("name", (object)name ?? DBNull.Value, DbType.String);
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
            // Returns the history rows when there are any, and also returns the empty table when
            // the main check is in state '1'. Every other case, including no main check record,
            // returns null, so callers must test for null as well as for zero rows.
            if (ds.Tables[0].Rows.Count > 0
                || (this.GetMainCheck(reg_id).Rows.Count > 0
                    && this.GetMainCheck(reg_id).Rows[0]["MAIN_CHECK_STATE_ID"].ToString() == "1"))
            {
                return ds.Tables[0];
            }
            else
                return null;
        }

        /// <summary>
        /// Uses the same query and null rule as GetAdvicedByReg_id, limited to history rows whose
        /// CLASS is '▲'. In state '1' with no such rows, the empty table is returned.
        /// </summary>
        public DataTable GetSinglAdvicedByReg_id(int reg_id, string name)
        {
            //取历史检查结果的意见
            string sql = "select reg_id as regid,:name as name, KSNAME as ITEM_NAME,ITEM_NAME as ITEM_NAMES,KSNAMEID, CHECK_RESULT, ADVICE, PLACE,mc_detail_id, CLASS,warning  from v_zj_main_admin_detail where REG_ID = :reg_id and class =  '▲' order by PLACE";

            QueryParameterCollection param = new QueryParameterCollection();
            param.Add("name", (object)name ?? DBNull.Value, DbType.String);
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
            if (ds.Tables[0].Rows.Count > 0
                || (this.GetMainCheck(reg_id).Rows.Count > 0
                    && this.GetMainCheck(reg_id).Rows[0]["MAIN_CHECK_STATE_ID"].ToString() == "1"))
            {
                return ds.Tables[0];
            }
            else
                return null;
        }

        /// <summary>
        /// Reads one column of the worker-specific advice table for an item and result text,
        /// limited to rows with key '1'. column is placed into the SQL text as given, so it must be
        /// a real column name such as 'advice' or 'ADVICENAME'. The first row wins, and no match
        /// gives an empty string.
        /// </summary>
        private string GetPersonAdviceValue(string column, string itemId, string checkResult, int workId)
        {
            string sql = "select t." + column + " from zj_m_advice_person t where t.item_id= :item_id and t.familiar_check_result = :check_result and t.key = '1' and t.worker_id= :worker_id";
            QueryParameterCollection param = new QueryParameterCollection();
            param.Add("item_id", itemId, DbType.String);
            param.Add("check_result", checkResult, DbType.String);
            param.Add("worker_id", workId, DbType.Int32);
            DataTable dt = oda.ExecuteDataset(CommandType.Text, sql, param).Tables[0];
            return dt.Rows.Count > 0 ? dt.Rows[0][0].ToString() : "";
        }
    }
}
