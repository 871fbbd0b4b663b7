/*
 * Backs checkup conclusion entry for the partial class Zj_main_checkBF: pinyin searches of advice
 * and diagnosis dictionaries, stored-procedure deletes and inserts, and building a draft
 * conclusion table for one registration. Most queries run through the shared oda accessor, which
 * each method opens right before its command and closes after it; one-off lookups use a new
 * QueryBF. GetAdviceByReg_id_Jzlr returns saved conclusion rows when they exist. Otherwise it
 * builds rows from blood pressure, body mass index, abnormal item results, hepatitis B marker
 * combinations and blood rheology flags, then splits "name:result" text into two columns.
 */
using System;
using System.Collections.Generic;
using Websharp.Data;
using System.Data;
using System.Data.OracleClient;
using System.Collections;
using CommonAccess;
using Common;
namespace CheckUpBF
{
    public partial class Zj_main_checkBF
    {
        #region M_advice

        /// <summary>
        /// Fuzzy search of v_zj_m_advice. A row matches when its PYM or its FAMILIAR_CHECK_RESULT
        /// contains the upper-cased input, and ITEM_ID is returned under the name KSNAMEID.
        /// </summary>
        public DataTable GetM_AdviceByKSnameIdAndPym(string pym)
        {
            string strsql = "select  FAMILIAR_CHECK_RESULT , M_ADVICE_ID ,ITEM_NAME, ITEM_ID as KSNAMEID,ADVICENAME, ADVICE , ITEM_NAME,MEMO,ADVICE_TYPE_ID,USE_STATE_ID,place,KEY from v_zj_m_advice where " +
               " PYM like:pym or FAMILIAR_CHECK_RESULT like:pym ";// 20120719 修改为and 变为or 因为检索顺序为模糊查拼音或者诊断 如果为and则只取拼音合适的
            QueryParameterCollection qpc = new QueryParameterCollection();
            // The input is upper-cased and wrapped in % wildcards, so "gxy" searches for "%GXY%".
            // An empty string matches every row whose PYM or result is non-null, and a null input
            // throws at ToUpper.
            qpc.Add("pym", "%" + pym.ToUpper() + "%", DbType.String);
            DataSet ds = new DataSet();
            // oda is shared by the methods here. It is opened just before the command and closed
            // after it, and only the first table of the returned DataSet is handed back.
            oda.Open();
            if (qpc.Count > 0)
            {
                ds = oda.ExecuteDataset(CommandType.Text, strsql, qpc);
            }
            else
            {
                ds = oda.ExecuteDataset(CommandType.Text, strsql);
            }
            oda.Close();
            return ds.Tables[0];
        }
        /// <summary>
        /// Same search, same columns and same wildcard input as GetM_AdviceByKSnameIdAndPym, run
        /// against v_zj_m_advice_zyb instead.
        /// </summary>
        public DataTable GetM_AdviceByKSnameIdAndPym_ZYB(string pym)
        {
            string strsql = "select  FAMILIAR_CHECK_RESULT , M_ADVICE_ID ,ITEM_NAME, ITEM_ID as KSNAMEID,ADVICENAME, ADVICE , ITEM_NAME,MEMO,ADVICE_TYPE_ID,USE_STATE_ID,place,KEY from v_zj_m_advice_zyb where " +
               " PYM like:pym or FAMILIAR_CHECK_RESULT like:pym ";// 20120719 修改为and 变为or 因为检索顺序为模糊查拼音或者诊断 如果为and则只取拼音合适的
            QueryParameterCollection qpc = new QueryParameterCollection();
            qpc.Add("pym", "%" + pym.ToUpper() + "%", DbType.String);
            DataSet ds = new DataSet();
            oda.Open();
            if (qpc.Count > 0)
            {
                ds = oda.ExecuteDataset(CommandType.Text, strsql, qpc);
            }
            else
            {
                ds = oda.ExecuteDataset(CommandType.Text, strsql);
            }
            oda.Close();
            return ds.Tables[0];
        }

        /// <summary>
        /// Searches v_zj_m_advice_person with the same wildcard input and keeps only the rows for
        /// one worker_id.
        /// </summary>
        public DataTable GetM_AdviceByKSnameIdAndPym_P(string pym, int worker_Id)
        {
            // The pinyin and FAMILIAR_CHECK_RESULT matches are grouped, so the worker_id filter
            // applies to both.
            string strsql = "select  FAMILIAR_CHECK_RESULT , M_ADVICE_ID ,ITEM_NAME, ITEM_ID as KSNAMEID, ADVICENAME,ADVICE , ITEM_NAME,MEMO,ADVICE_TYPE_ID,USE_STATE_ID,place,KEY from v_zj_m_advice_person t where " +
               " (PYM like:pym or FAMILIAR_CHECK_RESULT like:pym) and t.worker_id=:worker_id";// 20120719 修改为and 变为or 因为检索顺序为模糊查拼音或者诊断 如果为and则只取拼音合适的
            QueryParameterCollection qpc = new QueryParameterCollection();
            qpc.Add("pym", "%" + pym.ToUpper() + "%", DbType.String);
            // Parameter names must match the :pym and :worker_id placeholders. :pym is bound once
            // but used in both LIKE tests.
            qpc.Add("worker_id", worker_Id, DbType.Int32);
            DataSet ds = new DataSet();
            oda.Open();
            if (qpc.Count > 0)
            {
                ds = oda.ExecuteDataset(CommandType.Text, strsql, qpc);
            }
            else
            {
                ds = oda.ExecuteDataset(CommandType.Text, strsql);
            }
            oda.Close();
            return ds.Tables[0];
        }
        /// <summary>
        /// 获得医生个人诊断表
        /// </summary>
        /// <param name="ksId"></param>
        /// <param name="pym"></param>
        /// <param name="worker_Id"></param>
        /// <returns></returns>
        public DataTable GetM_AdviceByKSnameIdAndPym_P(int ksId, string pym, int worker_Id)
        {
            // The pinyin and result matches are grouped, so the ITEM_ID and worker filters
            // apply to every returned row.
            string strsql = @" select  FAMILIAR_CHECK_RESULT , M_ADVICE_ID ,ITEM_NAME, ITEM_ID as KSNAMEID, ADVICENAME,ADVICE , ITEM_NAME,MEMO,ADVICE_TYPE_ID,USE_STATE_ID,place,KEY from v_zj_m_advice_person t where ITEM_ID=:ksId  and (PYM like:pym or FAMILIAR_CHECK_RESULT like:pym) and t.worker_id=:worker_id";// 20120719 修改为and 变为or 因为检索顺序为模糊查拼音或者诊断 如果为and则只取拼音合适的
            // Adds an ITEM_ID filter to the per-worker search. ksId, pym and worker_Id bind to
            // :ksId, :pym and :worker_id respectively.
            QueryParameterCollection qpc = new QueryParameterCollection();
            qpc.Add("ksId", ksId, DbType.Int32);
            qpc.Add("pym", "%" + pym.ToUpper() + "%", DbType.String);
            qpc.Add("worker_id", worker_Id, DbType.Int32);
            DataSet ds = new DataSet();
            oda.Open();
            if (qpc.Count > 0)
            {
                ds = oda.ExecuteDataset(CommandType.Text, strsql, qpc);
            }
            else
            {
                ds = oda.ExecuteDataset(CommandType.Text, strsql);
            }
            oda.Close();
            return ds.Tables[0];
        }

        /// <summary>
        /// Matches on PYM alone, not on FAMILIAR_CHECK_RESULT. It returns a shorter column set that
        /// has no ADVICENAME or KEY.
        /// </summary>
        public DataTable GetM_AdviceByPym(string pym)
        {
            string strsql = "select  FAMILIAR_CHECK_RESULT, ADVICE, MEMO , ITEM_NAME,ITEM_ID as KSNAMEID, M_ADVICE_ID,ADVICE_TYPE_ID,USE_STATE_ID,place from v_zj_m_advice where PYM like:pym";
            QueryParameterCollection qpc = new QueryParameterCollection();
            qpc.Add("pym", "%" + pym.ToUpper() + "%", DbType.String);
            DataSet ds = new DataSet();
            oda.Open();
            if (qpc.Count > 0)
            {
                ds = oda.ExecuteDataset(CommandType.Text, strsql, qpc);
            }
            else
            {
                ds = oda.ExecuteDataset(CommandType.Text, strsql);
            }
            oda.Close();
            return ds.Tables[0];
        }
        /// <summary>
        /// Runs del_zj_mc_detailbyreg_id for one registration. An output p_flag of "0" means
        /// success and leaves errString untouched. Any other code is passed, together with workID,
        /// to c_error_get_string_and_ins_log, and the message that procedure returns replaces
        /// errString.
        /// </summary>
        public void Del_zj_mc_detailbyreg_id(int p_reg_id, ref string errString,int workID)
        {
            string flag = "0";
            QueryParameterCollection qpc = new QueryParameterCollection();
            qpc.Add("p_reg_id", p_reg_id, DbType.Int32);
            qpc.Add("p_flag", flag, DbType.String);
            // p_flag is an output parameter. Its Size gives the provider a buffer for the returned
            // string, and its value is read only after the command has run.
            qpc["p_flag"].Direction = ParameterDirection.Output;
            qpc["p_flag"].Size = 100;
            oda.Open();
            int i = oda.ExecuteNonQuery(CommandType.StoredProcedure, "del_zj_mc_detailbyreg_id", qpc);
            flag = (qpc["p_flag"].Value).ToString();

            oda.Close();
            if (flag != "0")
            {
                QueryParameterCollection qpc1 = new QueryParameterCollection();
                qpc1.Add("p_error_code", flag, DbType.String);
                qpc1.Add("p_error_String", errString, DbType.String);
                qpc1.Add("p_worker_id", workID, DbType.Int32);
                qpc1["p_error_String"].Direction = ParameterDirection.Output;
                qpc1["p_error_String"].Size = 300;
                oda.Open();
                // The current errString is bound, but the parameter is output-only, so only the
                // procedure's message comes back through it.
                int j = oda.ExecuteNonQuery(CommandType.StoredProcedure, "c_error_get_string_and_ins_log", qpc1);
                oda.Close();
                errString = (qpc1["p_error_String"].Value).ToString();

            }
        }
        #endregion
        #region zj_m_diagnose
        /// <summary>
        /// Pinyin search of zj_m_diagnose with the same %UPPER% pattern. Unlike the advice
        /// searches, it reads the table directly and matches on PYM alone.
        /// </summary>
        public DataTable Getzj_m_diagnoseByPym(string pym)
        {
            // COUNTERCHECK_DAYS and DIRECTION_MEDICINE are returned as separate columns.
            string strsql = @"select  M_DIAGNOSE_ID , DIAGNOSE_RESULT, IS_COUNTERCHECK , COUNTERCHECK_DAYS, " +
               @" DIRECTION_MEDICINE,COUNTERCHECK_CONTENT,m_diagnose_id,can_del,is_defalt_show,is_show,KEY,use_state_id,place from zj_m_diagnose where PYM like :pym";
            QueryParameterCollection qpc = new QueryParameterCollection();
            qpc.Add("pym", "%" + pym.ToUpper() + "%", DbType.String);
            DataSet ds = new DataSet();
            oda.Open();
            if (qpc.Count > 0)
            {
                ds = oda.ExecuteDataset(CommandType.Text, strsql, qpc);
            }
            else
            {
                ds = oda.ExecuteDataset(CommandType.Text, strsql);
            }
            oda.Close();
            return ds.Tables[0];
        }
        #endregion
        #region 客户端照片
        /// <summary>
        /// 取当前人过的客户端照片信息
        /// </summary>
        /// <param name="regid"></param>
        /// <returns></returns>
        public DataTable GetClientCheckPhoto(int regid)
        {
            // Returns one registration's photos that have photo data and no imagesavetype, ordered
            // by memo. memo is exposed under a Chinese caption, alongside the file name and the
            // FTP user columns.
            return new QueryBF().GetTable("select memo 图片信息,photo,file_name,FTPUSERID,FTPPASSWORD from tj_clientphoto where reg_id=" + regid
                + " and photo is not null and imagesavetype is null order by memo");
        }
        #endregion
        #region 体检结论录入数据
        /// <summary>
        /// Builds the conclusion table for reg_id. Stored rows are returned when present; otherwise
        /// a draft is generated in memory and returned without being saved.
        /// </summary>
        public DataTable GetAdviceByReg_id_Jzlr(int reg_id)
        {
          
            // Stored conclusions show the department name as ITEM_NAME and the item name as
            // ITEM_NAMES, ordered by PLACE.
            string strsql = "select KSNAME as ITEM_NAME,ITEM_NAME as ITEM_NAMES,KSNAMEID, CHECK_RESULT, ADVICE, PLACE,mc_detail_id from v_zj_main_admin_detail where REG_ID = :reg_id order by PLACE";
            QueryParameterCollection qpc = new QueryParameterCollection();
            qpc.Add("reg_id", reg_id, DbType.Int32);
            DataSet ds = new DataSet();
            oda.Open();
            if (qpc.Count > 0)
            {
                ds = oda.ExecuteDataset(CommandType.Text, strsql, qpc);
            }
            else
            {
                ds = oda.ExecuteDataset(CommandType.Text, strsql);
            }
            oda.Close();
            // Stored rows are returned when there are any. The stored result is also returned,
            // even when empty, if the first GetMainCheck row has MAIN_CHECK_STATE_ID "1", so a
            // record in that state never gets a draft. A draft is built only when both tests fail.
            if (ds.Tables[0].Rows.Count > 0 || (GetMainCheck(reg_id).Rows.Count > 0 && GetMainCheck(reg_id).Rows[0]["MAIN_CHECK_STATE_ID"].ToString() == "1"))
            {
                return ds.Tables[0];
            }
            else
            {
                // The draft starts from every item whose check_result_flag_id is not 1, ordered by
                // WINDOW_PLACE and then place. The empty ITEM_NAMES and the literal mc_detail_id
                // keep the column names in line with the stored-row query.
                strsql = "select   KSNAME as ITEM_NAME,'' as ITEM_NAMES,KSNAMEID,SUM_CONTENT as CHECK_RESULT , ADVICE ,WINDOW_PLACE ,PLACE,'mc_detail_id' as mc_detail_id  from v_zj_iffycheckitems where REG_ID = " + reg_id + " and check_result_flag_id <>1 order by WINDOW_PLACE,place";
                QueryParameterCollection qpcCheckItems = new QueryParameterCollection();

                ds.Clear();
                qpc.Clear();
                oda.Open();
                if (qpcCheckItems.Count > 0)
                {
                    ds = oda.ExecuteDataset(CommandType.Text, strsql, qpc);
                }
                else
                {
                    ds = oda.ExecuteDataset(CommandType.Text, strsql);
                }
                oda.Close();
                DataTable dtTemp = ds.Tables[0];
                // dtNew takes the schema of the fallback result but none of its rows. Generated
                // rows are added first and the copied item rows after them, so the blood pressure
                // and BMI conclusions lead the list.
                DataTable dtNew = ds.Tables[0].Clone();
                // Column 0 is the reading and column 1 is the DownAndUp reference range used by
                // the range branch below. The item id comes from the database function
                // Get_TJ_SgTzSbpDbp_ID.
                DataTable dtTemp2 = new QueryBF().GetTable("select check_rusult,DownAndUp from v_kh_check_items where reg_id=" + reg_id + " and item_id=Get_TJ_SgTzSbpDbp_ID('sbp')");//收缩压
                string strSft = "";
                if (dtTemp2.Rows.Count > 0)
                {
                    strSft = dtTemp2.Rows[0][0].ToString();
                }
                else
                {
                    strSft = "";
                }

                DataTable dtTemp3 = new QueryBF().GetTable("select check_rusult,DownAndUp from v_kh_check_items where reg_id=" + reg_id + " and item_id=Get_TJ_SgTzSbpDbp_ID('dbp')");//舒张压
                string strSzy = "";
                if (dtTemp3.Rows.Count > 0)
                {
                    strSzy = dtTemp3.Rows[0][0].ToString();
                }
                else
                {
                    strSzy = "";
                }
                // Height and weight come back as text. Both must be non-blank and pass
                // checkDecimal before a BMI group is computed.
                string SGstr = new QueryBF().GetScalar("select check_rusult from v_kh_check_items where reg_id=" + reg_id + " and item_id=Get_TJ_SgTzSbpDbp_ID('身高')");//身高
                string TzStr = new QueryBF().GetScalar("select check_rusult from v_kh_check_items where reg_id=" + reg_id + " and item_id=Get_TJ_SgTzSbpDbp_ID('体重')");//体重
                string XueYastr = "";//血压情况
                string TZstr = "";//体重指数情况
                // Switch read through GetIllNameByXmlNode. Any value other than "0" classifies
                // blood pressure with CheckResult.GetXueYa; "0" instead compares each reading with
                // its own DownAndUp range.
                string XueYaigoreString = GetIllNameByXmlNode("XueYa", "XyBpg");
                if (XueYaigoreString.Trim() != "0")
                {
                    // Both readings must be non-blank decimals. Otherwise XueYastr stays empty and
                    // no blood pressure row is produced.
                    if (strSft.Trim() != "" && strSzy.Trim() != "" && new Tools().checkDecimal(strSft) && new Tools().checkDecimal(strSzy))
                    {
                        XueYastr = new CheckResult().GetXueYa(Convert.ToDecimal(strSft), Convert.ToDecimal(strSzy));
                    }

                }
                if (SGstr.Trim() != "" && TzStr.Trim() != "" && new Tools().checkDecimal(TzStr) && new Tools().checkDecimal(SGstr))
                {
                    // The height is divided by 100 before grouping, so a height of 170 and a
                    // weight of 65 are passed as 65 and 1.7.
                    TZstr = new CheckResult().GetBMIGroup(Convert.ToDecimal(TzStr), Convert.ToDecimal(SGstr) / 100);
                }


                if (XueYaigoreString.Trim() != "0")
                {
                    // The three listed categories and an empty classification add nothing. Every
                    // other category adds one row.
                    if (XueYastr != "正常高值" && XueYastr != "正常血压" && XueYastr != "理想血压" && XueYastr != "")
                    {
                        // Only the four grades tested below map to an illness name from the XueYa
                        // node. Any other category leaves the result text empty, but the row is
                        // still added.
                        string XueYaIlIlname = "";
                        if (XueYastr.Trim() == "Ⅰ级高血压")
                        {
                            XueYaIlIlname = GetIllNameByXmlNode("XueYa", "gxy1").Trim();
                        }
                        if (XueYastr.Trim() == "Ⅱ级高血压")
                        {
                            XueYaIlIlname = GetIllNameByXmlNode("XueYa", "gxy2").Trim();
                        }
                        if (XueYastr.Trim() == "Ⅲ级高血压")
                        {
                            XueYaIlIlname = GetIllNameByXmlNode("XueYa", "gxy3").Trim();
                        }
                        if (XueYastr.Trim() == "低血压")
                        {
                            XueYaIlIlname = GetIllNameByXmlNode("XueYa", "dxy").Trim();
                        }
                        DataRow drow = dtNew.NewRow();
                        drow["ITEM_NAME"] = "一般检查";
                        drow["ITEM_NAMES"] = "血压";
                        // KSNAMEID comes from the database function Get_YiBanJianChaKs_ID. The
                        // advice is the zj_m_advice entry for that item whose
                        // familiar_check_result equals the illness name and whose key is '1'.
                        string KSNAME = new QueryBF().GetScalar("select Get_YiBanJianChaKs_ID() from dual");
                        drow["KSNAMEID"] = KSNAME;
                        drow["CHECK_RESULT"] = XueYaIlIlname;                        
                        // Single quotes in the illness name are doubled so the name stays one SQL
                        // string literal; for example, a'b becomes a''b.
                        drow["ADVICE"] = new QueryBF().GetScalar("select zj_m_advice.advice from zj_m_advice where zj_m_advice.item_id= " + KSNAME + " and zj_m_advice.familiar_check_result ='" + XueYaIlIlname.Replace("'", "''") + "' and zj_m_advice.key = '1'");
                        dtNew.Rows.Add(drow);
                    }
                }
                else
                {
                    // In the range branch, reading dtTemp2 and dtTemp3 rows relies on strSft and
                    // strSzy being non-blank. That only happens when those tables returned a row.
                    if (strSft.Trim() != "" && strSzy.Trim() != "" && new Tools().checkDecimal(strSft) && new Tools().checkDecimal(strSzy))
                    {
                        // DownAndUp is split on "-" into a lower and an upper bound. A range
                        // without a second part leaves decimal.MinValue and decimal.MaxValue,
                        // which no reading can cross, so that reading adds no row.
                        string[] sftstrs = new Tools().GetSplitString("-", dtTemp2.Rows[0][1].ToString());
                        string[] szystrs = new Tools().GetSplitString("-", dtTemp3.Rows[0][1].ToString());
                        decimal sftstrqs = sftstrs.Length > 1 ? StaticTool.ToDecimal(sftstrs[0]) : decimal.MinValue;
                        decimal sftstrqz = sftstrs.Length > 1 ? StaticTool.ToDecimal(sftstrs[1]) : decimal.MaxValue;
                        decimal szystrqs = szystrs.Length > 1 ? StaticTool.ToDecimal(szystrs[0]) : decimal.MinValue;
                        decimal szystrqz = szystrs.Length > 1 ? StaticTool.ToDecimal(szystrs[1]) : decimal.MaxValue;
                        // Each of the four bounds is tested on its own, so a systolic deviation
                        // and a diastolic deviation add two rows. With range "90-139" and systolic
                        // 150, the test 150 > 139 yields "高压:(150)偏高". The final loop later splits
                        // this into ITEM_NAMES "高压" and the result "(150)偏高".
                        if (Convert.ToDecimal(strSft) < sftstrqs)
                        {
                            DataRow drow = dtNew.NewRow();
                            drow["ITEM_NAME"] = "一般检查";
                            drow["ITEM_NAMES"] = "血压";
                            string KSNAME = new QueryBF().GetScalar("select Get_YiBanJianChaKs_ID() from dual");
                            drow["KSNAMEID"] = KSNAME;
                            drow["CHECK_RESULT"] = "高压:(" + strSft + ")偏低";
                            drow["ADVICE"] = new QueryBF().GetScalar("select zj_m_advice.advice from zj_m_advice where zj_m_advice.item_id= " + KSNAME + " and zj_m_advice.familiar_check_result ='高压偏低' and zj_m_advice.key = '1'");
                            dtNew.Rows.Add(drow);
                        }
                        if (Convert.ToDecimal(strSft) > sftstrqz)
                        {
                            DataRow drow = dtNew.NewRow();
                            drow["ITEM_NAME"] = "一般检查";
                            drow["ITEM_NAMES"] = "血压";
                            string KSNAME = new QueryBF().GetScalar("select Get_YiBanJianChaKs_ID() from dual");
                            drow["KSNAMEID"] = KSNAME;
                            drow["CHECK_RESULT"] = "高压:(" + strSft + ")偏高";
                            drow["ADVICE"] = new QueryBF().GetScalar("select zj_m_advice.advice from zj_m_advice where zj_m_advice.item_id= " + KSNAME + " and zj_m_advice.familiar_check_result ='高压偏高' and zj_m_advice.key = '1'");
                            dtNew.Rows.Add(drow);
                        }
                        if (Convert.ToDecimal(strSzy) < szystrqs)
                        {
                            DataRow drow = dtNew.NewRow();
                            drow["ITEM_NAME"] = "一般检查";
                            drow["ITEM_NAMES"] = "血压";
                            string KSNAME = new QueryBF().GetScalar("select Get_YiBanJianChaKs_ID() from dual");
                            drow["KSNAMEID"] = KSNAME;
                            drow["CHECK_RESULT"] = "低压:(" + strSzy + ")偏低";
                            drow["ADVICE"] = new QueryBF().GetScalar("select zj_m_advice.advice from zj_m_advice where zj_m_advice.item_id= " + KSNAME + " and zj_m_advice.familiar_check_result ='低压偏低' and zj_m_advice.key = '1'");
                            dtNew.Rows.Add(drow);
                        }
                        if (Convert.ToDecimal(strSzy) > szystrqz)
                        {
                            DataRow drow = dtNew.NewRow();
                            drow["ITEM_NAME"] = "一般检查";
                            drow["ITEM_NAMES"] = "血压";
                            string KSNAME = new QueryBF().GetScalar("select Get_YiBanJianChaKs_ID() from dual");
                            drow["KSNAMEID"] = KSNAME;
                            drow["CHECK_RESULT"] = "低压:(" + strSzy + ")偏高";
                            drow["ADVICE"] = new QueryBF().GetScalar("select zj_m_advice.advice from zj_m_advice where zj_m_advice.item_id= " + KSNAME + " and zj_m_advice.familiar_check_result ='低压偏高' and zj_m_advice.key = '1'");
                            dtNew.Rows.Add(drow);
                        }
                    }
                }


                // A BMI row is added for any group other than "正常" and empty. Only "肥胖", "超重" and
                // "较轻" map to a configured name under TzZS; any other group adds a row with empty
                // result text.
                if (TZstr != "正常" && TZstr != "")
                {
                    string TzzsIllName = "";
                    string TzzsBMIIll = "";
                    if (GetIllNameByXmlNode("TzZS", "isAddtzzsValue").Trim() == "1")
                    {
                        TzzsBMIIll = "(" + Decimal.Round(new CheckResult().GetBMI(Convert.ToDecimal(TzStr), Convert.ToDecimal(SGstr) / 100), 2) + ")";
                    }
                    if (TZstr.Equals("肥胖"))
                    {
                        TzzsIllName = GetIllNameByXmlNode("TzZS", "feipang").Trim();
                    }

                    if (TZstr.Equals("超重"))
                    {
                        TzzsIllName = GetIllNameByXmlNode("TzZS", "chaozhong").Trim();
                    }

                    if (TZstr.Equals("较轻"))
                    {
                        TzzsIllName = GetIllNameByXmlNode("TzZS", "jiaoqing").Trim();
                    }
                    DataRow newrow1 = dtNew.NewRow();
                    newrow1["ITEM_NAME"] = "一般检查";
                    newrow1["ITEM_NAMES"] = "体重指数";
                    string KSNAME1 = new QueryBF().GetScalar("select Get_YiBanJianChaKs_ID() from dual");
                    newrow1["KSNAMEID"] = KSNAME1;
                    if (TZstr.Equals("肥胖"))
                    {
                        newrow1["CHECK_RESULT"] = TzzsIllName;
                    }
                    else
                    {
                        newrow1["CHECK_RESULT"] = TzzsIllName;
                    }
                    // The advice lookup mirrors the blood pressure rows: it uses the general-check
                    // item id, the illness name with its quotes doubled, and key '1'.
                    newrow1["ADVICE"] = new QueryBF().GetScalar("select zj_m_advice.advice from zj_m_advice where zj_m_advice.item_id= " + KSNAME1 + " and zj_m_advice.familiar_check_result ='" + TzzsIllName.Replace("'", "''") + "' and zj_m_advice.key = '1'");
                    dtNew.Rows.Add(newrow1);
                }
                // Abnormal item rows are copied after the generated rows. Only six columns are
                // filled, so WINDOW_PLACE and PLACE stay empty in dtNew.
                for (int i = 0; i < dtTemp.Rows.Count; i++)
                {                  
                    DataRow drow = dtNew.NewRow();
                    drow["ITEM_NAME"] = dtTemp.Rows[i]["ITEM_NAME"].ToString();
                    drow["ITEM_NAMES"] = dtTemp.Rows[i]["ITEM_NAMES"].ToString();
                    drow["KSNAMEID"] = dtTemp.Rows[i]["KSNAMEID"].ToString();
                    drow["CHECK_RESULT"] = dtTemp.Rows[i]["CHECK_RESULT"].ToString();
                    drow["ADVICE"] = dtTemp.Rows[i]["ADVICE"].ToString();
                    drow["mc_detail_id"] = dtTemp.Rows[i]["mc_detail_id"].ToString();
                    dtNew.Rows.Add(drow);
                }

                // These lists hold dtNew row positions as strings: one list per hepatitis B
                // marker, plus zzxk for all of them. The positions stay valid only until rows are
                // removed below.
                ArrayList sl = new ArrayList();
                ArrayList cxk = new ArrayList();
                ArrayList clxk = new ArrayList();//乙肝核心抗体阳性所在行
                ArrayList ysxk = new ArrayList();//乙肝表面抗体阳性所在行
                ArrayList yyxk = new ArrayList();//乙肝e抗原阳性所在行
                ArrayList ylxk = new ArrayList();//乙肝表面抗原阳性所在行
                ArrayList yzxk = new ArrayList();//乙肝e抗体阳性所在行
                ArrayList lcxk = new ArrayList();
                ArrayList zzxk = new ArrayList();//所有乙肝标志物阳性所在行
                ArrayList arr10 = new ArrayList();
                // Both blood rheology flags are read before any rows are removed. The rheology
                // block below runs only when the first flag is true and the second is false.
                bool isIpErr = GetXLBErrIpCountBy(reg_id);
                bool isDownErr = GetXLBErrdownCountBy(reg_id);
                int indexTemp = -1;
                // Matching is on the exact CHECK_RESULT text, so a result with extra words or a
                // "name:" prefix is not counted as a marker.
                for (int i = 0; i < dtNew.Rows.Count; i++)
                {
                    if (dtNew.Rows[i]["CHECK_RESULT"].ToString() == "乙肝表面抗原阳性")
                    {
                        ylxk.Add(i.ToString());
                        sl.Add(i.ToString());
                        cxk.Add(i.ToString());
                        zzxk.Add(i.ToString());
                    }
                    if (dtNew.Rows[i]["CHECK_RESULT"].ToString() == "乙肝表面抗体阳性")
                    {
                        ysxk.Add(i.ToString());
                        zzxk.Add(i.ToString());
                        lcxk.Add(i.ToString());
                    }
                    if (dtNew.Rows[i]["CHECK_RESULT"].ToString() == "乙肝e抗原阳性")
                    {
                        yyxk.Add(i.ToString());
                        zzxk.Add(i.ToString());
                        sl.Add(i.ToString());
                    }
                    if (dtNew.Rows[i]["CHECK_RESULT"].ToString() == "乙肝e抗体阳性")
                    {
                        yzxk.Add(i.ToString());
                        cxk.Add(i.ToString());
                        zzxk.Add(i.ToString());
                        lcxk.Add(i.ToString());
                    }
                    if (dtNew.Rows[i]["CHECK_RESULT"].ToString() == "乙肝核心抗体阳性")
                    {
                        sl.Add(i.ToString());
                        cxk.Add(i.ToString());
                        lcxk.Add(i.ToString());
                        zzxk.Add(i.ToString());
                        clxk.Add(i.ToString());
                    }
                }
                // Two or more marker rows are merged into one conclusion. A single marker row is
                // left as it is.
                if (zzxk.Count > 1)//如果不同的科室录入的结果中有标志物阳性的结果报告
                {
                    string inPutStr = "";
                    ArrayList RemoveArr = new ArrayList();
                    string GanYanJianKanshiName = "";
                    // Each marker seen exactly once adds a fixed digit in this order: 1 surface
                    // antigen, 2 surface antibody, 3 e antigen, 4 e antibody, 5 core antibody. A
                    // marker seen more than once adds no digit, and its rows are not removed.
                    if (ylxk.Count == 1)
                    {
                        RemoveArr.Add(ylxk[0].ToString());
                        inPutStr += "1";
                        GanYanJianKanshiName += "1";
                    }
                    if (ysxk.Count == 1)
                    {
                        inPutStr += "2";
                        RemoveArr.Add(ysxk[0].ToString());
                        if (GanYanJianKanshiName == "")
                        {
                            GanYanJianKanshiName += "2";
                        }
                        else
                        {
                            GanYanJianKanshiName += "、2";
                        }
                    }
                    if (yyxk.Count == 1)
                    {
                        inPutStr += "3";
                        RemoveArr.Add(yyxk[0].ToString());
                        if (GanYanJianKanshiName == "")
                        {
                            GanYanJianKanshiName += "3";
                        }
                        else
                        {
                            GanYanJianKanshiName += "、3";
                        }
                    }
                    if (yzxk.Count == 1)
                    {
                        inPutStr += "4";
                        RemoveArr.Add(yzxk[0].ToString());
                        if (GanYanJianKanshiName == "")
                        {
                            GanYanJianKanshiName += "4";
                        }
                        else
                        {
                            GanYanJianKanshiName += "、4";
                        }
                    }
                    if (clxk.Count == 1)
                    {
                        inPutStr += "5";
                        RemoveArr.Add(clxk[0].ToString());
                        if (GanYanJianKanshiName == "")
                        {
                            GanYanJianKanshiName += "5";
                        }
                        else
                        {
                            GanYanJianKanshiName += "、5";
                        }
                    }
                    // Example: a surface antigen row and a core antibody row give inPutStr "15"
                    // and the fallback text "1、5阳性".
                    GanYanJianKanshiName += "阳性";

                    //增加一行新的转阳数据，在把包含该行的数据删除
                    DataRow newrow = dtNew.NewRow();
                    // The merged row is copied from the first marker row before anything is
                    // removed, because removal shifts the positions stored in zzxk.
                    for (int i = 0; i < dtNew.Columns.Count; i++)
                    {
                        newrow[i] = dtNew.Rows[StaticTool.ToInt(zzxk[0])][i];
                    }
                    // zzxk was filled in ascending row order. Removing from its end therefore
                    // keeps the remaining stored positions pointing at the right rows.
                    for (int i = zzxk.Count - 1; i >-1; i--)
                    {
                        if (RemoveArr.Contains(zzxk[i].ToString()))
                        {
                            dtNew.Rows.Remove(dtNew.Rows[StaticTool.ToInt(zzxk[i])]);
                        }
                    }
                    // The alias configured for the code, such as node "yg15", becomes both the
                    // result and the advice lookup text. An empty alias keeps the digit text.
                    string IllAlias = GetIllNameByXmlNode("yg" + inPutStr);
                    if (IllAlias == "")
                    {
                        newrow["CHECK_RESULT"] = GanYanJianKanshiName;
                    }
                    else
                    {
                        GanYanJianKanshiName = IllAlias;
                        newrow["CHECK_RESULT"] = IllAlias;
                    }
                    Zj_main_checkBF BFM_advice = new Zj_main_checkBF();
                    // Advice is looked up through a new Zj_main_checkBF using the copied row's
                    // KSNAMEID and the final result text. The first match's ADVICE is used, or an
                    // empty string when nothing matches.
                    DataTable dtTempM_advice = BFM_advice.GetM_AdviceByKsNameId(StaticTool.ToInt(newrow["KSNAMEID"]), GanYanJianKanshiName, 1);
                    if (dtTempM_advice.Rows.Count > 0)
                    {
                        newrow["ADVICE"] = dtTempM_advice.Rows[0]["ADVICE"].ToString();
                    }
                    else
                    {
                        newrow["ADVICE"] = "";
                    }
                    dtNew.Rows.Add(newrow);
                }
                else
                {
                    // With zero marker rows, an all-negative row is added only when GetYGZCCountBy
                    // returns true. Its text, either the configured "ygqy" value or the default
                    // "乙肝两对半全阴", serves as both the result and the advice key.
                    if (zzxk.Count == 0)
                    {
                        if (GetYGZCCountBy(reg_id) == true)
                        {
                            DataRow newrow = dtNew.NewRow();
                            newrow["ITEM_NAME"] = "肝炎病毒标志物检测";
                            newrow["ITEM_NAMES"] = "";
                            // KSNAMEID comes from the database function GetGanYanJianCeKsNameID.
                            newrow["KSNAMEID"] = new QueryBF().GetTable("select GetGanYanJianCeKsNameID() from dual").Rows[0][0].ToString();
                            string GanYanG = GetIllNameByXmlNode("ygqy");
                            newrow["CHECK_RESULT"] = (GanYanG == "" ? "乙肝两对半全阴" : GanYanG);
                            Zj_main_checkBF BFM_advice = new Zj_main_checkBF();
                            DataTable dtTempM_advice = BFM_advice.GetM_AdviceByKsNameId(StaticTool.ToInt(newrow["KSNAMEID"]), (GanYanG == "" ? "乙肝两对半全阴" : GanYanG), 1);
                            if (dtTempM_advice.Rows.Count > 0)
                            {
                                newrow["ADVICE"] = dtTempM_advice.Rows[0]["ADVICE"].ToString();
                            }
                            else
                            {
                                newrow["ADVICE"] = "";
                            }
                            dtNew.Rows.Add(newrow);
                        }
                        
                    }
                }
                //如果读取血液流变仪异常则进行显示
                if (isIpErr==true&&isDownErr==false)
                {
                    DataRow newrow = dtNew.NewRow();//用于插入结论，补检诊断也就拷贝这行数据
                    // Only the first row with KSNAMEID "99999" is copied. Once indexTemp is set,
                    // later matches can no longer overwrite the copy.
                    for(int i=0;i<dtNew.Rows.Count;i++)
                    {
                        if (dtNew.Rows[i]["KSNAMEID"].ToString() == "99999" && indexTemp == -1)
                        {
                            indexTemp = i; //用于将补检的数据拷贝一份之后再删掉补检

                            for (int j = 0; j < dtNew.Columns.Count; j++)
                            {//将原始补检数据拷贝一份
                                newrow[j] = dtNew.Rows[indexTemp][j];
                            }
                        }
                    }
                    // Every row with that KSNAMEID is then removed. The loop walks backwards so
                    // removals do not skip rows, and the copy is re-added once with its result
                    // replaced.
                    for (int i = dtNew.Rows.Count - 1; i > -1; i--)
                    {
                        if (dtNew.Rows[i]["KSNAMEID"].ToString() == "99999")
                        {
                            dtNew.Rows.Remove(dtNew.Rows[i]);//将补检数据删掉
                        }
                    }

                    newrow["CHECK_RESULT"] = "血液粘度升高";//修改拷贝的新的一行显示的诊断

                    Zj_main_checkBF BFM_advice = new Zj_main_checkBF();//查找相关科室下相关明码值的意见
                    // This lookup uses the two-argument GetM_AdviceByKsNameId overload, unlike the
                    // hepatitis B lookups.
                    DataTable dtTempM_advice = BFM_advice.GetM_AdviceByKsNameId(StaticTool.ToInt(newrow["KSNAMEID"]), "血液粘度升高");
                    if (dtTempM_advice.Rows.Count > 0)
                    {
                        newrow["ADVICE"] = dtTempM_advice.Rows[0]["ADVICE"].ToString();
                    }
                    else
                    {
                        newrow["ADVICE"] = "";
                    }

                    dtNew.Rows.Add(newrow);
                
                }
                for (int i = 0; i < dtNew.Rows.Count; i++)//赋值项目名称
                {
                    // A result containing ":" is split. The text before the first colon becomes
                    // ITEM_NAMES, and "prefix:" is removed from the result. A result without a
                    // colon keeps its current ITEM_NAMES.
                    string[] strkesuoName = new Tools().GetSplitString(":", dtNew.Rows[i]["CHECK_RESULT"].ToString());
                    if (strkesuoName.Length > 1)
                    {
                        dtNew.Rows[i]["ITEM_NAMES"] = strkesuoName[0].ToString();
                        dtNew.Rows[i]["CHECK_RESULT"] = dtNew.Rows[i]["CHECK_RESULT"].ToString().Replace(strkesuoName[0].ToString() + ":", "");
                    }
                }

                return dtNew;
            }
        }
        #endregion

        /// <summary>
        /// 体检结论增加流变仪显示
        /// </summary>
        /// <param name="table"></param>
        /// <param name="regid"></param>
        private void AddBloodState(ref DataTable table, int regid)
        {
            // Appends one laboratory row per GetErorCX_reg entry, and only when
            // Get_ShiFouZiDongZhuiJiaBiaoBenZhuanTai returns true. The caller's table is modified
            // in place.
            Query_sys_para_lstBF queryCommon = new Query_sys_para_lstBF();
            if (queryCommon.Get_ShiFouZiDongZhuiJiaBiaoBenZhuanTai())
            {
                DataTable dt = this.GetErorCX_reg(regid);
                for (int i = 0; i < dt.Rows.Count; i++)
                {
                    string strRusult = dt.Rows[i]["血样情况"].ToString();
                    string sblName = dt.Rows[i]["血样名称"].ToString();
                    // The last character of the sample name is dropped, so every name needs at
                    // least one character or Substring throws.
                    sblName = sblName.Substring(0, sblName.Length - 1);
                    DataRow drow = table.NewRow();
                    // Every added row shares this ksnameid and ITEM_NAME. ITEM_NAMES holds the
                    // shortened sample name plus a fixed suffix, and CHECK_RESULT holds the sample
                    // state.
                    drow["ksnameid"] = 11401;
                    drow["ITEM_NAME"] = "实验室";
                    drow["ITEM_NAMES"] = sblName + " 血液标本状态";
                    drow["CHECK_RESULT"] = strRusult;
                    table.Rows.Add(drow);
                }
            }
        }
       #region 其他
        /// <summary>
        /// Returns the TJ_PERSON_ZYYX department, item and error result columns for one
        /// registration, with reg_Id formatted into the SQL text.
        /// </summary>
        public DataTable GertInImportSun(int reg_Id)
        {
            string strsql = string.Format(" select t.ks_name,t.item_name,t.error_result from TJ_PERSON_ZYYX t where t.reg_id={0} ", reg_Id);

            DataTable dt = oda.ExecuteDataset(strsql).Tables[0];
            return dt;
        }
        /// <summary>
        /// Runs the given SQL on oda and returns true only when at least one row was affected. A
        /// statement that touches zero rows returns false.
        /// </summary>
        public bool ExecuteNonQuery(string sql)
        {
            oda.Open();
            int temp = oda.ExecuteNonQuery(sql);
            oda.Close();
            return temp > 0 ? true : false;
        }
        /// <summary>
        /// Calls ins_m_advice_CtoP with the worker id, a string of advice ids and their count, then
        /// turns the output flag into errString. "0" clears errString; any other value sets a
        /// generic retry message.
        /// </summary>
        public void InsertMAdvicePersonFromCommon(int workId, string strmadivceIds, int adviceCount, ref string errString)
        {
            string flag = "0";
            QueryParameterCollection qpc = new QueryParameterCollection();
            qpc.Add("p_work_id", workId, DbType.Int32);
            qpc.Add("p_advice_id_string", strmadivceIds, DbType.String);
            qpc.Add("p_count", adviceCount, DbType.Int32);
            qpc.Add("p_flag", flag, DbType.String);
            // p_flag is output-only and needs a Size, so the provider can return the procedure's
            // string code.
            qpc["p_flag"].Direction = ParameterDirection.Output;
            qpc["p_flag"].Size = 100;
            oda.Open();
            int i = oda.ExecuteNonQuery(CommandType.StoredProcedure, "ins_m_advice_CtoP", qpc);
            flag = (qpc["p_flag"].Value).ToString();

            oda.Close();
            if (flag != "0")
            {
               errString="操作失败，请重试！";

            }
            else
            {

                errString = "";
            }
        }
        #endregion
    }
}
