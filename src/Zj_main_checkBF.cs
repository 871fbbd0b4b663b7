/*
 * Reads the customer queue and stage counts from database views, and builds the summary-advice
 * table for one registration. Every query method opens the shared data-access object, runs one
 * command and closes it again, so calls never overlap on one connection. GetWebAdviceByReg_id
 * starts from the abnormal item results and adds computed rows for blood pressure, body mass
 * index, hepatitis B markers and blood viscosity. Each added row takes its advice text from
 * zj_m_advice by department id and result text. It then moves any "prefix:" out of a result into
 * ITEM_NAMES and hands the table to AddBloodState.
 */
using log4net;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Websharp.Data;
using System.Data;
using System.Reflection;


namespace CheckUpBF
{
    public partial class Zj_main_checkBF
    {
        #region 属性 变量

        /// <summary>
        /// Data-access object created once per instance and shared by the query methods in this
        /// class, each of which brackets its own query with Open and Close.
        /// </summary>
        private OracleDataAccess oda;
        /// <summary>
        /// Logger named after this class through reflection on the constructor's declaring type.
        /// </summary>
        private log4net.ILog log; 
        #endregion
        #region 初始化
        /// <summary>
        /// Each instance gets its own data-access object, so the new instances created inside
        /// GetWebAdviceByReg_id for advice lookups do not share this one.
        /// </summary>
        public Zj_main_checkBF()
        {
            oda = new OracleDataAccess();
            log = log4net.LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        }
        #endregion

        /// <summary>
        /// 获取未检验客户列表
        /// </summary>
        /// <returns></returns>
        public DataTable GetWillCheckMain()
        {
            // Only rows flagged canmaincheck=1 are returned, oldest first, with columns renamed to
            // the display headers used by callers.
            string strSql = "select  CID 客户编号, BARCODE 体检号, NAME 姓名, SEX_NAME 性别, AGE 年龄, IDENTITY_CARD 身份证号, CLASS_NAME 等级, TIME  体检完毕时间 from v_will_check_main  where canmaincheck=1 order by time";
            // No parameters are added, so the parameterless ExecuteDataset overload below is the
            // one that runs.
            QueryParameterCollection upc = new QueryParameterCollection();
            DataSet custDS = new DataSet();
            oda.Open();
            if (upc.Count > 0)
            {
                custDS = oda.ExecuteDataset(System.Data.CommandType.Text, strSql, upc);
            }
            else
            {
                custDS = oda.ExecuteDataset(System.Data.CommandType.Text, strSql);
            }
            oda.Close();
            // The first table of the result set is returned; an empty queue gives a table with
            // columns and no rows.
            return custDS.Tables[0];
        }

        /// <summary>
        /// 判断客户环节状态
        /// </summary>
        /// <param name="reg_id">注册id</param>
        /// <param name="check_state_id">环节ID</param>
        /// <returns></returns>
        public DataTable GetKhReg_idCheckState(int reg_id,int check_state_id)
        {
            // The result is a one-row, one-column table holding the count of matching stage
            // records; callers read the number from Rows[0][0].
            string strSql = "select  count(*) from v_tj_reg_time where REG_ID = :reg_id and CHECK_STATE_ID = :check_state_id";
            QueryParameterCollection upc = new QueryParameterCollection();
            // Both named parameters are added, so the parameterized overload below is taken.
            upc.Add("reg_id", reg_id, System.Data.DbType.Int32);
            upc.Add("check_state_id", check_state_id, System.Data.DbType.Int32);
            DataSet custDS = new DataSet();
            oda.Open();
            if (upc.Count > 0)
            {
                custDS = oda.ExecuteDataset(System.Data.CommandType.Text, strSql, upc);
            }
            else
            {
                custDS = oda.ExecuteDataset(System.Data.CommandType.Text, strSql);
            }
            oda.Close();
            return custDS.Tables[0];
        }

        /// <summary>
        /// 判断客户环节状态
        /// </summary>
        /// <param name="reg_id">注册id</param>
        /// <returns></returns>
        public DataTable GetKhReg_idCheckState(int reg_id)
        {
            // Counts stage records with id 3 or 4 together, so any record with either id gives a
            // count above zero.
            string strSql = "select  count(*) from v_tj_reg_time where REG_ID = :reg_id and (CHECK_STATE_ID = 3 or CHECK_STATE_ID = 4 )";
            QueryParameterCollection upc = new QueryParameterCollection();
            upc.Add("reg_id", reg_id, System.Data.DbType.Int32);
            DataSet custDS = new DataSet();
            oda.Open();
            if (upc.Count > 0)
            {
                custDS = oda.ExecuteDataset(System.Data.CommandType.Text, strSql, upc);
            }
            else
            {
                custDS = oda.ExecuteDataset(System.Data.CommandType.Text, strSql);
            }
            oda.Close();
            return custDS.Tables[0];
        }

        /// <summary>
        /// 获取web总检建议
        /// </summary>
        /// <param name="reg_id"></param>
        /// <returns></returns>
        public DataTable GetWebAdviceByReg_id(int reg_id)
        {
            QueryParameterCollection upc = new QueryParameterCollection();
            upc.Add("reg_id", reg_id, System.Data.DbType.Int32);

            DataSet custDS = new DataSet();

            // Only items whose check_result_flag_id is not 1 are read, sorted by WINDOW_PLACE then
            // place; ITEM_NAMES, CLASS and warning come back empty and mc_detail_id as its literal
            // column name.
            String sql = "select   KSNAME as ITEM_NAME,'' as ITEM_NAMES,KSNAMEID,SUM_CONTENT as CHECK_RESULT , ADVICE ,WINDOW_PLACE ,PLACE,'mc_detail_id' as mc_detail_id, '' as CLASS ,'' as warning from v_zj_iffycheckitems where REG_ID = " + reg_id + " and check_result_flag_id <>1 order by WINDOW_PLACE,place";
            custDS.Clear();
            // The parameter collection is cleared before the call, so the overload without
            // parameters runs and reg_id is taken from the SQL text itself.
            upc.Clear();
            oda.Open();
            if (upc.Count > 0)
            {
                custDS = oda.ExecuteDataset(System.Data.CommandType.Text, sql, upc);
            }
            else
            {
                custDS = oda.ExecuteDataset(System.Data.CommandType.Text, sql);
            }
            oda.Close();

            DataTable dt = custDS.Tables[0];
            // Clone copies the schema but no rows, so the computed rows added below come first and
            // the view rows are copied in after them.
            DataTable returnValue = custDS.Tables[0].Clone();

            //一般检查 血压和体重指数
            String sqlLX = "select check_rusult,DownAndUp from v_kh_check_items where reg_id=" + reg_id + " and item_id=Get_TJ_SgTzSbpDbp_ID('sbp')";
            DataTable dtLX = new QueryBF().GetTable(sqlLX);
            String GP = "";
            // GP stays empty when no row exists, which also keeps the Rows[0] reads in the range
            // branch from running.
            if (dtLX.Rows.Count > 0)
                GP = dtLX.Rows[0][0].ToString();

            String sqlHX = "select check_rusult,DownAndUp from v_kh_check_items where reg_id=" + reg_id + " and item_id=Get_TJ_SgTzSbpDbp_ID('dbp')";
            DataTable dtHX = new QueryBF().GetTable(sqlHX);
            String DP = "";
            if (dtHX.Rows.Count > 0)
                DP = dtHX.Rows[0][0].ToString();

            String sqlSC = "select check_rusult from v_kh_check_items where reg_id=" + reg_id + " and item_id=Get_TJ_SgTzSbpDbp_ID('身高')";
            string SC = new QueryBF().GetScalar(sqlSC);
            String sqlTZ = "select check_rusult from v_kh_check_items where reg_id=" + reg_id + " and item_id=Get_TJ_SgTzSbpDbp_ID('体重')";
            string TZ = new QueryBF().GetScalar(sqlTZ);
            String XYFalse = "";
            String TZFalse = "";
            // The XueYa/XyBpg setting picks the blood-pressure method: any value other than "0"
            // uses graded classification, while "0" compares each value against its own reference
            // range.
            String XYbpg = GetIllNameByXmlNode("XueYa", "XyBpg");
            if (XYbpg.Trim() != "0")
            {
                if (GP.Trim() != "" && DP.Trim() != "" && new Common.Tools().checkDecimal(GP) && new Common.Tools().checkDecimal(DP))
                {
                    XYFalse = new Common.CheckResult().GetXueYa(Convert.ToDecimal(GP), Convert.ToDecimal(DP));
                }
            }
            if (SC.Trim() != "" && TZ.Trim() != "" && new Common.Tools().checkDecimal(TZ) && new Common.Tools().checkDecimal(SC))
            {
                // Height is divided by 100 before it is passed on, so a stored 170 becomes 1.70.
                TZFalse = new Common.CheckResult().GetBMIGroup(Convert.ToDecimal(TZ), Convert.ToDecimal(SC) / 100);
            }
            if (XYbpg.Trim() != "0")
            {
                // Normal categories and an empty classification add no row.
                if (XYFalse != "正常高值" && XYFalse != "正常血压" && XYFalse != "理想血压" && XYFalse != "")
                {
                    string check_result = "";

                    // The four graded categories each map to display text from the XueYa settings;
                    // any other category leaves check_result empty but still adds a row.
                    if (XYFalse.Trim() == "Ⅰ级高血压")
                    {
                        check_result = GetIllNameByXmlNode("XueYa", "gxy1").Trim();
                    }
                    if (XYFalse.Trim() == "Ⅱ级高血压")
                    {
                        check_result = GetIllNameByXmlNode("XueYa", "gxy2").Trim();
                    }
                    if (XYFalse.Trim() == "Ⅲ级高血压")
                    {
                        check_result = GetIllNameByXmlNode("XueYa", "gxy3").Trim();
                    }
                    if (XYFalse.Trim() == "低血压")
                    {
                        check_result = GetIllNameByXmlNode("XueYa", "dxy").Trim();
                    }
                    DataRow dr_all = returnValue.NewRow();
                    dr_all["ITEM_NAME"] = "一般检查";
                    dr_all["ITEM_NAMES"] = "血压";
                    // Every computed general-examination row gets its department id from the
                    // database function Get_YiBanJianChaKs_ID.
                    string ksnameID = new QueryBF().GetScalar("select Get_YiBanJianChaKs_ID() from dual");
                    dr_all["KSNAMEID"] = ksnameID;

                    dr_all["CHECK_RESULT"] = check_result;
                    // Advice is the zj_m_advice entry for this department whose
                    // familiar_check_result equals the result text and whose key is '1'.
                    dr_all["ADVICE"] = new QueryBF().GetScalar("select zj_m_advice.advice from zj_m_advice where zj_m_advice.item_id= " + ksnameID + " and zj_m_advice.familiar_check_result ='" + check_result + "' and zj_m_advice.key = '1'");
                    dr_all["WARNING"] = "";
                    returnValue.Rows.Add(dr_all);
                }
            }
            else
            {
                // GP and DP are non-empty only when their queries returned a row, so Rows[0]
                // exists on both tables inside this block.
                if (GP.Trim() != "" && DP.Trim() != "" && new Common.Tools().checkDecimal(GP) && new Common.Tools().checkDecimal(DP))
                {
                    // The reference range is split on "-": the first part is the lower limit,
                    // stored in the ...H variable, and the second is the upper limit, stored in
                    // ...L.
                    string[] GPvalue = new Common.Tools().GetSplitString("-", dtLX.Rows[0][1].ToString());
                    string[] DPvalue = new Common.Tools().GetSplitString("-", dtHX.Rows[0][1].ToString());
                    // A range with no second part sets the lower limit to decimal.MinValue and the
                    // upper to decimal.MaxValue, so neither comparison can trigger.
                    decimal GPvalueH = GPvalue.Length > 1 ? CommonAccess.StaticTool.ToDecimal(GPvalue[0]) : decimal.MinValue; decimal GPvalueL = GPvalue.Length > 1 ? CommonAccess.StaticTool.ToDecimal(GPvalue[1]) : decimal.MaxValue;
                    decimal DPvalueH = DPvalue.Length > 1 ? CommonAccess.StaticTool.ToDecimal(DPvalue[0]) : decimal.MinValue; decimal DPvalueL = DPvalue.Length > 1 ? CommonAccess.StaticTool.ToDecimal(DPvalue[1]) : decimal.MaxValue;

                    // Example: range "90-140" with GP "150" skips this test, passes the next one,
                    // and adds "高压:(150)偏高"; the final colon split later turns this into
                    // ITEM_NAMES "高压" and result "(150)偏高".
                    if (Convert.ToDecimal(GP) < GPvalueH)
                    {
                        DataRow dr_all = returnValue.NewRow();
                        dr_all["ITEM_NAME"] = "一般检查";
                        dr_all["ITEM_NAMES"] = "血压";
                        string ksnameID = new QueryBF().GetScalar("select Get_YiBanJianChaKs_ID() from dual");
                        dr_all["KSNAMEID"] = ksnameID;
                        dr_all["CHECK_RESULT"] = "高压:(" + GP + ")偏低";
                        dr_all["ADVICE"] = new QueryBF().GetScalar("select zj_m_advice.advice from zj_m_advice where zj_m_advice.item_id= " + ksnameID + " and zj_m_advice.familiar_check_result ='高压偏低' and zj_m_advice.key = '1'");
                        dr_all["WARNING"] = "";
                        returnValue.Rows.Add(dr_all);
                    }
                    if (Convert.ToDecimal(GP) > GPvalueL)
                    {
                        DataRow dr_all = returnValue.NewRow();
                        dr_all["ITEM_NAME"] = "一般检查";
                        dr_all["ITEM_NAMES"] = "血压";
                        string ksnameID = new QueryBF().GetScalar("select Get_YiBanJianChaKs_ID() from dual");
                        dr_all["KSNAMEID"] = ksnameID;
                        dr_all["CHECK_RESULT"] = "高压:(" + GP + ")偏高";
                        dr_all["ADVICE"] = new QueryBF().GetScalar("select zj_m_advice.advice from zj_m_advice where zj_m_advice.item_id= " + ksnameID + " and zj_m_advice.familiar_check_result ='高压偏高' and zj_m_advice.key = '1'");
                        dr_all["WARNING"] = "";
                        returnValue.Rows.Add(dr_all);
                    }
                    // The diastolic checks follow the same range rules using DP and its own
                    // DownAndUp value.
                    if (Convert.ToDecimal(DP) < DPvalueH)
                    {
                        DataRow dr_all = returnValue.NewRow();
                        dr_all["ITEM_NAME"] = "一般检查";
                        dr_all["ITEM_NAMES"] = "血压";
                        string ksnameID = new QueryBF().GetScalar("select Get_YiBanJianChaKs_ID() from dual");
                        dr_all["KSNAMEID"] = ksnameID;
                        dr_all["CHECK_RESULT"] = "低压:(" + DP + ")偏低";
                        dr_all["ADVICE"] = new QueryBF().GetScalar("select zj_m_advice.advice from zj_m_advice where zj_m_advice.item_id= " + ksnameID + " and zj_m_advice.familiar_check_result ='低压偏低' and zj_m_advice.key = '1'");
                        returnValue.Rows.Add(dr_all);
                    }
                    if (Convert.ToDecimal(DP) > DPvalueL)
                    {
                        DataRow dr_all = returnValue.NewRow();
                        dr_all["ITEM_NAME"] = "一般检查";
                        dr_all["ITEM_NAMES"] = "血压";
                        string ksnameID = new QueryBF().GetScalar("select Get_YiBanJianChaKs_ID() from dual");
                        dr_all["KSNAMEID"] = ksnameID;
                        dr_all["CHECK_RESULT"] = "低压:(" + DP + ")偏高";
                        dr_all["ADVICE"] = new QueryBF().GetScalar("select zj_m_advice.advice from zj_m_advice where zj_m_advice.item_id= " + ksnameID + " and zj_m_advice.familiar_check_result ='低压偏高' and zj_m_advice.key = '1'");
                        returnValue.Rows.Add(dr_all);
                    }
                }
            }
            // An empty category means height or weight was missing or not numeric, so no body-mass
            // row is added.
            if (TZFalse != "正常" && TZFalse != "")
            {
                string TZSDFalse = "";
                string Zbmi = "";
                // When TzZS/isAddtzzsValue is "1", the computed value is rounded to two places and
                // appended in parentheses, for example 26.123 becomes "(26.12)".
                if (GetIllNameByXmlNode("TzZS", "isAddtzzsValue").Trim() == "1")
                {
                    Zbmi = "(" + decimal.Round(new Common.CheckResult().GetBMI(Convert.ToDecimal(TZ), Convert.ToDecimal(SC) / 100), 2).ToString() + ")";
                }
                // Only the three named categories map to settings text; any other category leaves
                // just the bracketed value, or nothing when that setting is off.
                if (TZFalse.Equals("肥胖"))
                {
                    TZSDFalse = GetIllNameByXmlNode("TzZS", "feipang").Trim();
                }
                if (TZFalse.Equals("超重"))
                {
                    TZSDFalse = GetIllNameByXmlNode("TzZS", "chaozhong").Trim();
                }
                if (TZFalse.Equals("较轻"))
                {
                    TZSDFalse = GetIllNameByXmlNode("TzZS", "jiaoqing").Trim();
                }
                TZSDFalse +=Zbmi;
                DataRow dr_all = returnValue.NewRow();
                dr_all["ITEM_NAME"] = "一般检查";
                dr_all["ITEM_NAMES"] = "体重指数";
                string ksnameID = new QueryBF().GetScalar("select Get_YiBanJianChaKs_ID() from dual");
                dr_all["KSNAMEID"] = ksnameID;
                if (TZFalse.Equals("肥胖"))
                {
                    dr_all["CHECK_RESULT"] = TZSDFalse;
                }
                else
                {
                    dr_all["CHECK_RESULT"] = TZSDFalse;
                }
                // The advice key is the full result text, including any appended bracketed value.
                dr_all["ADVICE"] = new QueryBF().GetScalar("select zj_m_advice.advice from zj_m_advice where zj_m_advice.item_id= " + ksnameID + " and zj_m_advice.familiar_check_result ='" + TZSDFalse + "' and zj_m_advice.key = '1'");
                returnValue.Rows.Add(dr_all);
            }
            // View rows are copied after the computed rows; CLASS and WARNING are not copied and
            // stay unset.
            for (int k = 0; k < dt.Rows.Count; k++)
            {
                DataRow dr_all = returnValue.NewRow();
                dr_all["ITEM_NAME"] = dt.Rows[k]["ITEM_NAME"].ToString();
                dr_all["ITEM_NAMES"] = dt.Rows[k]["ITEM_NAMES"].ToString();
                dr_all["KSNAMEID"] = dt.Rows[k]["KSNAMEID"].ToString();
                dr_all["CHECK_RESULT"] = dt.Rows[k]["CHECK_RESULT"].ToString();
                dr_all["ADVICE"] = dt.Rows[k]["ADVICE"].ToString();
                dr_all["mc_detail_id"] = dt.Rows[k]["mc_detail_id"].ToString();
                returnValue.Rows.Add(dr_all);
            }
            // Index lists, stored as strings, record which rows carry each hepatitis B marker;
            // alCHHE collects rows that carry any of the five markers, in ascending order.
            ArrayList alCH = new ArrayList();
            ArrayList alCE = new ArrayList();
            ArrayList alCHE = new ArrayList();
            ArrayList alSCH = new ArrayList();
            ArrayList alSCE = new ArrayList();
            ArrayList alJCH = new ArrayList();
            ArrayList alJCE = new ArrayList();
            ArrayList alCHEK = new ArrayList();
            ArrayList alCHHE = new ArrayList();
            // Both blood-viscosity flags are read once here and checked only after the hepatitis B
            // merge.
            bool IpAvgValue = GetXLBErrIpCountBy(reg_id);
            bool DownAvgValue = GetXLBErrdownCountBy(reg_id);
            // gj stays -1 until the first row with KSNAMEID 99999 is found, so only that row is
            // copied as the template.
            int gj = -1;
            for (int i = 0; i < returnValue.Rows.Count; i++)
            {
                // Marker codes come from which list a row lands in: surface antigen 1, surface
                // antibody 2, e antigen 3, e antibody 4, core antibody 5. Matching needs the exact
                // full result text.
                if (returnValue.Rows[i]["CHECK_RESULT"].ToString() == ("乙肝表面抗原阳性"))
                {
                    alSCE.Add(i.ToString());
                    alCH.Add(i.ToString());
                    alCE.Add(i.ToString());
                    alCHHE.Add(i.ToString());
                }
                if (returnValue.Rows[i]["CHECK_RESULT"].ToString() == ("乙肝表面抗体阳性"))
                {
                    alSCH.Add(i.ToString());
                    alCHHE.Add(i.ToString());
                    alCHE.Add(i.ToString());
                }
                if (returnValue.Rows[i]["CHECK_RESULT"].ToString() == ("乙肝e抗原阳性"))
                {
                    alCHEK.Add(i.ToString());
                    alCHHE.Add(i.ToString());
                    alCH.Add(i.ToString());
                }
                if (returnValue.Rows[i]["CHECK_RESULT"].ToString() == ("乙肝e抗体阳性"))
                {
                    alJCH.Add(i.ToString());
                    alCE.Add(i.ToString());
                    alCHHE.Add(i.ToString());
                    alCHE.Add(i.ToString());
                }
                if (returnValue.Rows[i]["CHECK_RESULT"].ToString() == ("乙肝核心抗体阳性"))
                {
                    alCH.Add(i.ToString());
                    alCE.Add(i.ToString());
                    alCHE.Add(i.ToString());
                    alCHHE.Add(i.ToString());
                    alJCE.Add(i.ToString());
                }
            }
            // With two or more positive markers, their rows are merged into one combined row; a
            // single positive row is left as it is.
            if (alCHHE.Count > 1)
            {
                string YGALLType = "";
                // YGALLType builds the digit code (for example "135"), YGRemove holds the row
                // indices to delete, and Myrylist builds the fallback text, for example "1、3、5阳性".
                ArrayList YGRemove = new ArrayList();
                string Myrylist = "";
                // A marker is merged only when exactly one row has it; if two rows share one
                // marker text, neither is removed or added to the code.
                if (alSCE.Count == 1)
                {
                    YGRemove.Add(alSCE[0].ToString());
                    YGALLType += "1";
                    Myrylist += "1";
                }
                if (alSCH.Count == 1)
                {
                    YGALLType += "2";
                    YGRemove.Add(alSCH[0].ToString());
                    if (Myrylist == "")
                    {
                        Myrylist += "2";
                    }
                    else
                    {
                        Myrylist += "、2";
                    }
                }
                if (alCHEK.Count == 1)
                {
                    YGALLType += "3";
                    YGRemove.Add(alCHEK[0].ToString());
                    if (Myrylist == "")
                    {
                        Myrylist += "3";
                    }
                    else
                    {
                        Myrylist += "、3";
                    }
                }
                if (alJCH.Count == 1)
                {
                    YGALLType += "4";
                    YGRemove.Add(alJCH[0].ToString());
                    if (Myrylist == "")
                    {
                        Myrylist += "4";
                    }
                    else
                    {
                        Myrylist += "、4";
                    }
                }
                if (alJCE.Count == 1)
                {
                    YGALLType += "5";
                    YGRemove.Add(alJCE[0].ToString());
                    if (Myrylist == "")
                    {
                        Myrylist += "5";
                    }
                    else
                    {
                        Myrylist += "、5";
                    }
                }
                Myrylist += "阳性";
                // The combined row copies every column of the first positive row before any
                // removal, so it keeps that row's ITEM_NAME and KSNAMEID.
                DataRow addDrEw = returnValue.NewRow();
                for (int i = 0; i < returnValue.Columns.Count; i++)
                {
                    addDrEw[i] = returnValue.Rows[CommonAccess.StaticTool.ToInt(alCHHE[0])][i];
                }
                // Rows are removed from the highest index down so that earlier removals do not
                // shift the indices still to be removed.
                for (int i = alCHHE.Count - 1; i > -1; i--)
                {
                    if (YGRemove.Contains(alCHHE[i].ToString()))
                    {
                        returnValue.Rows.Remove(returnValue.Rows[CommonAccess.StaticTool.ToInt(alCHHE[i])]);
                    }
                }
                // The code selects a setting such as "yg135"; a non-empty value replaces both the
                // shown result and the advice lookup text, otherwise the digit list is used.
                string YGAdd = GetIllNameByXmlNode("yg" + YGALLType);

                if (YGAdd == "")
                {
                    addDrEw["CHECK_RESULT"] = Myrylist;
                }
                else
                {
                    Myrylist = YGAdd;
                    addDrEw["CHECK_RESULT"] = YGAdd;
                }
                // A separate instance, with its own data-access object, performs the advice
                // lookup; the third argument 1 is also passed in the other hepatitis lookup.
                Zj_main_checkBF zjcheck = new Zj_main_checkBF();
                DataTable m_advice = zjcheck.GetM_AdviceByKsNameId(CommonAccess.StaticTool.ToInt(addDrEw["KSNAMEID"]), Myrylist, 1);
                if (m_advice.Rows.Count > 0)
                {
                    addDrEw["ADVICE"] = m_advice.Rows[0]["ADVICE"].ToString();
                }
                else
                {
                    addDrEw["ADVICE"] = "";
                }

                returnValue.Rows.Add(addDrEw);
            }
            else if (alCHHE.Count == 0)
            {
                // With no positive marker at all, a "all negative" row is added only when
                // GetYGZCCountBy reports true for this registration.
                if (GetYGZCCountBy(reg_id))
                {
                    DataRow YGAdd = returnValue.NewRow();
                    YGAdd["ITEM_NAME"] = "肝炎病毒标志物检测";
                    YGAdd["ITEM_NAMES"] = "";
                    YGAdd["KSNAMEID"] = new QueryBF().GetTable("select GetGanYanJianCeKsNameID() from dual").Rows[0][0].ToString();//实验室检查
                    string YGALLType = GetIllNameByXmlNode("ygqy");
                    // The ygqy setting overrides the default "乙肝两对半全阴" text whenever it is
                    // non-empty, and the same text is used as the advice key.
                    YGAdd["CHECK_RESULT"] = YGALLType == "" ? "乙肝两对半全阴" : YGALLType;//全阴
                    Zj_main_checkBF zjcheck = new Zj_main_checkBF();
                    DataTable m_advice = zjcheck.GetM_AdviceByKsNameId(CommonAccess.StaticTool.ToInt(YGAdd["KSNAMEID"]), YGALLType == "" ? "乙肝两对半全阴" : YGALLType, 1);
                    if (m_advice.Rows.Count > 0)
                    {
                        YGAdd["ADVICE"] = m_advice.Rows[0]["ADVICE"].ToString();
                    }
                    else
                    {
                        YGAdd["ADVICE"] = "";
                    }
                    returnValue.Rows.Add(YGAdd);
                }
            }

            // A combined blood-viscosity row is built only when the first flag is true and the
            // second is false.
            if (IpAvgValue == true && DownAvgValue == false)
            {
                DataRow ADD = returnValue.NewRow();
                // The first row whose KSNAMEID text is 99999 is copied into ADD; later matches are
                // skipped because gj is no longer -1.
                for (int i = 0; i < returnValue.Rows.Count; i++)
                {
                    if (returnValue.Rows[i]["KSNAMEID"].ToString() == "99999" && gj == -1)
                    {
                        gj = i;
                        for (int u = 0; u < returnValue.Columns.Count; u++)
                        {
                            ADD[u] = returnValue.Rows[gj][u];
                        }
                    }
                }
                // All rows with KSNAMEID 99999 are then removed, scanning backwards so indices
                // stay valid, and ADD is added once at the end in their place.
                for (int i = returnValue.Rows.Count - 1; i > -1; i--)
                {
                    if (returnValue.Rows[i]["KSNAMEID"].ToString() == "99999")
                    {
                        returnValue.Rows.Remove(returnValue.Rows[i]);
                    }
                }
                ADD["CHECK_RESULT"] = "血液粘度升高";
                Zj_main_checkBF zjcheck = new Zj_main_checkBF();
                // This lookup uses the two-argument overload, unlike the hepatitis lookups.
                DataTable m_advice = zjcheck.GetM_AdviceByKsNameId(CommonAccess.StaticTool.ToInt(ADD["KSNAMEID"]), "血液粘度升高");
                if (m_advice.Rows.Count > 0)
                {
                    ADD["ADVICE"] = m_advice.Rows[0]["ADVICE"].ToString();
                }
                else
                {
                    ADD["ADVICE"] = "";
                }
                returnValue.Rows.Add(ADD);
            }
            // Any result of the form "prefix:text" is split so that the prefix becomes ITEM_NAMES;
            // results with no ":" keep their current ITEM_NAMES.
            for (int i = 0; i < returnValue.Rows.Count; i++)
            {
                string[] m = new Common.Tools().GetSplitString(":", returnValue.Rows[i]["CHECK_RESULT"].ToString());
                if (m.Length > 1)
                {
                    returnValue.Rows[i]["ITEM_NAMES"] = m[0].ToString();
                    // Replace removes every occurrence of "prefix:" from the result, not just the
                    // leading one.
                    returnValue.Rows[i]["CHECK_RESULT"] = returnValue.Rows[i]["CHECK_RESULT"].ToString().Replace(m[0].ToString() + ":", "");
                }
            }
            // AddBloodState runs after the colon split, so rows it adds are not split by that
            // loop.
            AddBloodState(ref returnValue, reg_id);

            return returnValue;
        }
    }
}
