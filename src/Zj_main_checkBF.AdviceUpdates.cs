/*
 * Updates and deletes advice records and inserts diagnosis records through stored procedures, and
 * keeps follow-up registration rows in step with a finished check. Each stored-procedure method
 * fills a QueryParameterCollection, runs the procedure on the oda accessor between Open and Close,
 * and then reads the output p_flag. Any flag other than the text 0 triggers a second procedure,
 * which turns the code into a message returned through errString. The three UpDRegYYSJ overloads
 * work on the wz_hy_reg, wz_gyjl and wz_hy_mcjlb tables with SQL built as text, and pass quoted
 * string values through EscapeSqlText first. GetDocMianCheckList returns a table of checks tied to
 * one worker.
 */
using System;
using System.Linq;
using Websharp.Data;
using System.Data;
using CheckUpBE;
using CheckUpBF;

using PageEditor;

using System.Windows.Forms;






using log4net.Config;
using LogHelper;
using CommonHelper;

namespace CheckUpBF
{
    public partial class Zj_main_checkBF
    {

        /// <summary>
        /// 更新主检建议
        /// </summary>
        public void Upd_zj_m_advice(
            int p_m_advice_id,
            int p_advice_type_id,
            int p_item_id,
            string p_familiar_check_result,
            string p_advicename,
            string p_advice,
            string p_memo,
            int p_place,
            string p_key,
            ref string errString, int workID)
        {
            // flagstr starts as 0 and is sent as the initial value of the output parameter. After
            // the call it holds what the procedure returned, and only the exact text 0 counts as
            // success.
            string flagstr = "0";
            QueryParameterCollection proParameters = new QueryParameterCollection();
            proParameters.Add("p_m_advice_id", p_m_advice_id, DbType.Int32);
            proParameters.Add("p_advice_type_id", p_advice_type_id, DbType.Int32);
            // The worker id goes in as p_modify_by. The same workID is also sent to the error
            // lookup if the update reports a failure.
            proParameters.Add("p_modify_by", workID, DbType.Int32);
            proParameters.Add("p_item_id", p_item_id, DbType.Int32);
            proParameters.Add("p_familiar_check_result", p_familiar_check_result, DbType.String);
            proParameters.Add("p_advicename", p_advicename, DbType.String);
            proParameters.Add("p_advice", p_advice, DbType.String);
            proParameters.Add("p_memo", p_memo, DbType.String);
            proParameters.Add("p_place", p_place, DbType.Int32);
            proParameters.Add("p_key", p_key, DbType.String);
            proParameters.Add("p_flag", flagstr, DbType.String);
            // The explicit size gives the returned flag room for up to 100 characters.
            proParameters["p_flag"].Direction = ParameterDirection.Output; proParameters["p_flag"].Size = 100;

            oda.Open();
            int iresult = oda.ExecuteNonQuery(CommandType.StoredProcedure, "upd_ZJ_M_ADVICE200117", proParameters);
            // The output value can only be read after ExecuteNonQuery has run the procedure, and
            // it is read here before the connection is closed.
            flagstr = proParameters["p_flag"].Value.ToString();
            oda.Close();

            // Any flag other than 0 is treated as an error code. The lookup procedure receives the
            // code and the worker and returns a message of up to 300 characters, which replaces
            // errString. When the flag is 0, errString keeps whatever the caller passed in.
            if (flagstr != "0")
            {
                QueryParameterCollection proParameter = new QueryParameterCollection();

                proParameter.Add("p_error_code", flagstr, DbType.String);
                // errString is only the starting value of p_error_String. It is overwritten below
                // by the procedure's output.
                proParameter.Add("p_error_String", errString, DbType.String);
                proParameter.Add("p_worker_id", workID, DbType.Int32);

                proParameter["p_error_String"].Direction = ParameterDirection.Output; proParameter["p_error_String"].Size = 300;

                oda.Open();
                oda.ExecuteNonQuery(CommandType.StoredProcedure, "c_error_get_string_and_ins_log", proParameter);
                oda.Close();

                errString = proParameter["p_error_String"].Value.ToString();


            }

        }


        /// <summary>
        /// 更新主检建议ZYB
        /// </summary>
        public void Upd_zj_m_advice_ZYB(
            int p_m_advice_id,
            int p_advice_type_id,
            int p_item_id,
            string p_familiar_check_result,
            string p_advicename,
            string p_advice,
            string p_memo,
            int p_place,
            string p_key,
            ref string errString, int workID)
        {
            // This uses the same parameter set and error path as Upd_zj_m_advice; only the stored
            // procedure differs. A change to the parameter list has to be made in both methods.
            string flagstr = "0";
            QueryParameterCollection proParameters = new QueryParameterCollection();
            proParameters.Add("p_m_advice_id", p_m_advice_id, DbType.Int32);
            proParameters.Add("p_advice_type_id", p_advice_type_id, DbType.Int32);
            proParameters.Add("p_modify_by", workID, DbType.Int32);
            proParameters.Add("p_item_id", p_item_id, DbType.Int32);
            proParameters.Add("p_familiar_check_result", p_familiar_check_result, DbType.String);
            proParameters.Add("p_advicename", p_advicename, DbType.String);
            proParameters.Add("p_advice", p_advice, DbType.String);
            proParameters.Add("p_memo", p_memo, DbType.String);
            proParameters.Add("p_place", p_place, DbType.Int32);
            proParameters.Add("p_key", p_key, DbType.String);
            proParameters.Add("p_flag", flagstr, DbType.String);
            proParameters["p_flag"].Direction = ParameterDirection.Output; proParameters["p_flag"].Size = 100;

            oda.Open();
            int iresult = oda.ExecuteNonQuery(CommandType.StoredProcedure, "upd_ZJ_M_ADVICE_zyb", proParameters);
            flagstr = proParameters["p_flag"].Value.ToString();
            oda.Close();

            if (flagstr != "0")
            {
                QueryParameterCollection proParameter = new QueryParameterCollection();

                proParameter.Add("p_error_code", flagstr, DbType.String);
                proParameter.Add("p_error_String", errString, DbType.String);
                proParameter.Add("p_worker_id", workID, DbType.Int32);

                proParameter["p_error_String"].Direction = ParameterDirection.Output; proParameter["p_error_String"].Size = 300;

                oda.Open();
                oda.ExecuteNonQuery(CommandType.StoredProcedure, "c_error_get_string_and_ins_log", proParameter);
                oda.Close();

                errString = proParameter["p_error_String"].Value.ToString();


            }

        }


        /// <summary>
        /// 更新个人建议
        /// </summary>
        public void Upd_zj_m_advice_P(
            int p_m_advice_id,
            int p_advice_type_id,
            int p_item_id,
            string p_familiar_check_result,
            string p_advicename,
            string p_advice,
            string p_memo,
            int p_place,
            string p_key,
            ref string errString, int workID)
        {
            // This follows the same flow as Upd_zj_m_advice, but calls the procedure for personal
            // advice. p_advice is added before p_advicename here; the names still match the other
            // update methods.
            string flagstr = "0";
            QueryParameterCollection proParameters = new QueryParameterCollection();
            proParameters.Add("p_m_advice_id", p_m_advice_id, DbType.Int32);
            proParameters.Add("p_advice_type_id", p_advice_type_id, DbType.Int32);
            proParameters.Add("p_modify_by", workID, DbType.Int32);
            proParameters.Add("p_item_id", p_item_id, DbType.Int32);
            proParameters.Add("p_familiar_check_result", p_familiar_check_result, DbType.String);
            proParameters.Add("p_advice", p_advice, DbType.String);
            proParameters.Add("p_advicename", p_advicename, DbType.String);
            proParameters.Add("p_memo", p_memo, DbType.String);
            proParameters.Add("p_place", p_place, DbType.Int32);
            proParameters.Add("p_key", p_key, DbType.String);
            proParameters.Add("p_flag", flagstr, DbType.String);
            proParameters["p_flag"].Direction = ParameterDirection.Output; proParameters["p_flag"].Size = 100;

            oda.Open();
            int iresult = oda.ExecuteNonQuery(CommandType.StoredProcedure, "upd_ZJ_M_ADVICE_person200117", proParameters);
            flagstr = proParameters["p_flag"].Value.ToString();
            oda.Close();

            if (flagstr != "0")
            {
                QueryParameterCollection proParameter = new QueryParameterCollection();

                proParameter.Add("p_error_code", flagstr, DbType.String);
                proParameter.Add("p_error_String", errString, DbType.String);
                proParameter.Add("p_worker_id", workID, DbType.Int32);

                proParameter["p_error_String"].Direction = ParameterDirection.Output; proParameter["p_error_String"].Size = 300;

                oda.Open();
                oda.ExecuteNonQuery(CommandType.StoredProcedure, "c_error_get_string_and_ins_log", proParameter);
                oda.Close();

                errString = proParameter["p_error_String"].Value.ToString();


            }

        }


        /// <summary>
        /// 删除主检建议
        /// </summary>
        public void Del_zj_m_advice(int p_m_advice_id, ref string errString, int workID)
        {

            // Only the id and the output flag go to the delete procedure. workID is used only when
            // the flag reports an error, to pass the worker to the message lookup.
            string flagstr = "0";
            QueryParameterCollection proParameters = new QueryParameterCollection();
            proParameters.Add("p_m_advice_id", p_m_advice_id, DbType.Int32);
            proParameters.Add("p_flag", flagstr, DbType.String);
            proParameters["p_flag"].Direction = ParameterDirection.Output; proParameters["p_flag"].Size = 100;

            oda.Open();
            int iresult = oda.ExecuteNonQuery(CommandType.StoredProcedure, "del_zj_m_advice", proParameters);
            flagstr = proParameters["p_flag"].Value.ToString();
            oda.Close();

            if (flagstr != "0")
            {
                QueryParameterCollection proParameter = new QueryParameterCollection();

                proParameter.Add("p_error_code", flagstr, DbType.String);
                proParameter.Add("p_error_String", errString, DbType.String);
                proParameter.Add("p_worker_id", workID, DbType.Int32);

                proParameter["p_error_String"].Direction = ParameterDirection.Output; proParameter["p_error_String"].Size = 300;

                oda.Open();
                oda.ExecuteNonQuery(CommandType.StoredProcedure, "c_error_get_string_and_ins_log", proParameter);
                oda.Close();

                errString = proParameter["p_error_String"].Value.ToString();


            }
        }

        /// <summary>
        /// 删除主检建议ZYB
        /// </summary>
        public void Del_zj_m_advice_ZYB(int p_m_advice_id, ref string errString, int workID)
        {

            // This is identical to Del_zj_m_advice apart from the procedure it calls, including
            // the error lookup on any flag other than 0.
            string flagstr = "0";
            QueryParameterCollection proParameters = new QueryParameterCollection();
            proParameters.Add("p_m_advice_id", p_m_advice_id, DbType.Int32);
            proParameters.Add("p_flag", flagstr, DbType.String);
            proParameters["p_flag"].Direction = ParameterDirection.Output; proParameters["p_flag"].Size = 100;

            oda.Open();
            int iresult = oda.ExecuteNonQuery(CommandType.StoredProcedure, "del_zj_m_advice_zyb", proParameters);
            flagstr = proParameters["p_flag"].Value.ToString();
            oda.Close();

            if (flagstr != "0")
            {
                QueryParameterCollection proParameter = new QueryParameterCollection();

                proParameter.Add("p_error_code", flagstr, DbType.String);
                proParameter.Add("p_error_String", errString, DbType.String);
                proParameter.Add("p_worker_id", workID, DbType.Int32);

                proParameter["p_error_String"].Direction = ParameterDirection.Output; proParameter["p_error_String"].Size = 300;

                oda.Open();
                oda.ExecuteNonQuery(CommandType.StoredProcedure, "c_error_get_string_and_ins_log", proParameter);
                oda.Close();

                errString = proParameter["p_error_String"].Value.ToString();


            }
        }



        /// <summary>
        /// 删除个人建议
        /// </summary>
        public void Del_zj_m_advice_P(int p_m_advice_id, ref string errString, int workID)
        {

            // This is identical to Del_zj_m_advice apart from the delete procedure for personal
            // advice.
            string flagstr = "0";
            QueryParameterCollection proParameters = new QueryParameterCollection();
            proParameters.Add("p_m_advice_id", p_m_advice_id, DbType.Int32);
            proParameters.Add("p_flag", flagstr, DbType.String);
            proParameters["p_flag"].Direction = ParameterDirection.Output; proParameters["p_flag"].Size = 100;

            oda.Open();
            int iresult = oda.ExecuteNonQuery(CommandType.StoredProcedure, "del_zj_m_advice_person", proParameters);
            flagstr = proParameters["p_flag"].Value.ToString();
            oda.Close();

            if (flagstr != "0")
            {
                QueryParameterCollection proParameter = new QueryParameterCollection();

                proParameter.Add("p_error_code", flagstr, DbType.String);
                proParameter.Add("p_error_String", errString, DbType.String);
                proParameter.Add("p_worker_id", workID, DbType.Int32);

                proParameter["p_error_String"].Direction = ParameterDirection.Output; proParameter["p_error_String"].Size = 300;

                oda.Open();
                oda.ExecuteNonQuery(CommandType.StoredProcedure, "c_error_get_string_and_ins_log", proParameter);
                oda.Close();

                errString = proParameter["p_error_String"].Value.ToString();


            }
        }

        /// <summary>
        /// 插入诊断
        /// </summary>
        public void Ins_zj_mc_diagnose(
            int p_mc_id,
            string p_memo,
            string p_diagnose_result,
            int p_is_countercheck,
            int p_countercheck_days,
            string p_direction_medicine,
            ref string errString, int workID, string COUNTERCHECK_CONTENT)
        {
            // Every string argument, including COUNTERCHECK_CONTENT, is trimmed before binding, so
            // none of them may be null. A null makes Trim throw before any database call is made.
            string flagstr = "0";
            QueryParameterCollection proParameters = new QueryParameterCollection();

            proParameters.Add("p_create_by", workID, DbType.Int32);
            proParameters.Add("p_mc_id", p_mc_id, DbType.Int32);
            proParameters.Add("p_memo", p_memo.Trim(), DbType.String);
            proParameters.Add("p_diagnose_result", p_diagnose_result.Trim(), DbType.String);
            // The countercheck flag and the day count are passed exactly as given. Nothing here
            // checks that the day count agrees with the flag.
            proParameters.Add("p_is_countercheck", p_is_countercheck, DbType.Int32);
            proParameters.Add("p_countercheck_days", p_countercheck_days, DbType.Int32);
            proParameters.Add("p_direction_medicine", p_direction_medicine.Trim(), DbType.String);
            proParameters.Add("p_COUNTERCHECK_CONTENT", COUNTERCHECK_CONTENT.Trim(), DbType.String);
            proParameters.Add("p_flag", flagstr, DbType.String);
            proParameters["p_flag"].Direction = ParameterDirection.Output; proParameters["p_flag"].Size = 100;

            oda.Open();
            int iresult = oda.ExecuteNonQuery(CommandType.StoredProcedure, "ins_zj_mc_diagnose", proParameters);
            flagstr = proParameters["p_flag"].Value.ToString();
            oda.Close();

            if (flagstr != "0")
            {
                QueryParameterCollection proParameter = new QueryParameterCollection();

                proParameter.Add("p_error_code", flagstr, DbType.String);
                proParameter.Add("p_error_String", errString, DbType.String);
                proParameter.Add("p_worker_id", workID, DbType.Int32);

                proParameter["p_error_String"].Direction = ParameterDirection.Output; proParameter["p_error_String"].Size = 300;

                oda.Open();
                oda.ExecuteNonQuery(CommandType.StoredProcedure, "c_error_get_string_and_ins_log", proParameter);
                oda.Close();

                errString = proParameter["p_error_String"].Value.ToString();


            }
        }

        /// <summary>
        /// 插入诊断
        /// </summary>
        public void Ins_zj_mc_diagnose(
            int p_ill_id,
            int p_mc_id,
            string p_memo,
            string p_diagnose_result,
            int p_is_countercheck,
            int p_countercheck_days,
            string p_direction_medicine,
            ref string errString, int workID, string COUNTERCHECK_CONTENT)
        {
            // This overload adds p_ill_id and calls a different insert procedure. Otherwise the
            // trimming, the parameter order and the error path match the other overload.
            string flagstr = "0";
            QueryParameterCollection proParameters = new QueryParameterCollection();

            proParameters.Add("p_create_by", workID, DbType.Int32);
            proParameters.Add("p_ill_id", p_ill_id, DbType.Int32);
            proParameters.Add("p_mc_id", p_mc_id, DbType.Int32);
            proParameters.Add("p_memo", p_memo.Trim(), DbType.String);
            proParameters.Add("p_diagnose_result", p_diagnose_result.Trim(), DbType.String);
            proParameters.Add("p_is_countercheck", p_is_countercheck, DbType.Int32);
            proParameters.Add("p_countercheck_days", p_countercheck_days, DbType.Int32);
            proParameters.Add("p_direction_medicine", p_direction_medicine.Trim(), DbType.String);
            proParameters.Add("p_COUNTERCHECK_CONTENT", COUNTERCHECK_CONTENT.Trim(), DbType.String);
            proParameters.Add("p_flag", flagstr, DbType.String);
            proParameters["p_flag"].Direction = ParameterDirection.Output; proParameters["p_flag"].Size = 100;

            oda.Open();
            int iresult = oda.ExecuteNonQuery(CommandType.StoredProcedure, "ins_ZJ_MC_DIAGNOSE191105", proParameters);
            flagstr = proParameters["p_flag"].Value.ToString();
            oda.Close();

            if (flagstr != "0")
            {
                QueryParameterCollection proParameter = new QueryParameterCollection();

                proParameter.Add("p_error_code", flagstr, DbType.String);
                proParameter.Add("p_error_String", errString, DbType.String);
                proParameter.Add("p_worker_id", workID, DbType.Int32);

                proParameter["p_error_String"].Direction = ParameterDirection.Output; proParameter["p_error_String"].Size = 300;

                oda.Open();
                oda.ExecuteNonQuery(CommandType.StoredProcedure, "c_error_get_string_and_ins_log", proParameter);
                oda.Close();

                errString = proParameter["p_error_String"].Value.ToString();


            }
        }

        /// <summary>
        /// 异常结果录入
        /// </summary>
        public void UpDRegYYSJ(string reg_id)
        {
            // wkid is fixed at 1. It becomes the creator of the follow-up registration and of both
            // follow-up records inserted below.
            int wkid = 1;//预约1
            System.DateTime sj1 = System.DateTime.Now;
            // HZDJB is today's date as short date text. The SQL parses it with the yyyy-mm-dd
            // mask, so the local short date layout has to fit that mask.
            string HZDJB = sj1.ToShortDateString();
            if (HZDJB != "")
            {
                QueryBF p = new QueryBF();
                // This stamps the date on every wz_hy_reg row with this barcode, not only the row
                // fetched next. reg_id is escaped because it sits inside quotes.
                p.execSql("update  wz_hy_reg t set t.hzdjb=to_date('" + HZDJB + "','yyyy-mm-dd') where t.barcode='" + EscapeSqlText(reg_id) + "'");
            }
            // Only a row with jglx 72 is looked up. When none exists, nothing else happens, and
            // that includes the meal record at the end.
            DataTable dt = new QueryBF().GetTable("select t.wz_hyb_id,wz_hy_reg_id,t.HZDJB from wz_hy_reg t where t.barcode='" + EscapeSqlText(reg_id) + "'  and  jglx = 72");//检验单号）
            if (dt.Rows.Count > 0)
            {
                int wz_hyb_id = Convert.ToInt32(dt.Rows[0]["wz_hyb_id"].ToString());
                // dzf holds any row with jglx 1243 whose state_9 equals this row's wz_hy_reg_id.
                // Whether that linked row exists decides between creating a new one and refreshing
                // the existing one below.
                DataTable dzf = new QueryBF().GetTable(" select t.wz_hy_reg_id from wz_hy_reg t where t.jglx=1243 and t.state_9=" + dt.Rows[0]["wz_hy_reg_id"].ToString());
                string hfrq = "";
                if (HZDJB != "")
                {
                    // The date is read back from the HZDJB column just stamped, so it is today at
                    // day precision. It is then moved forward by the days held in system parameter
                    // 109: a value of 7 gives an hfrq seven days later, as yyyy-MM-dd. A
                    // non-numeric parameter makes Convert.ToInt32 throw.
                    sj1 = Convert.ToDateTime(dt.Rows[0]["HZDJB"].ToString());

                    sj1 = sj1.AddDays(Convert.ToInt32(new Wz_System_paraBF().GetParaByCode("109")));
                    hfrq = sj1.ToString("yyyy-MM-dd");
                }

                if (dzf.Rows.Count == 0)
                {
                    if (HZDJB != "")
                    {

                        // When no row is linked, a new registration is created for the same
                        // wz_hyb_id, stamped with the date, and linked back through state_9. A
                        // later call then finds it in dzf and takes the refresh branch instead of
                        // creating another.
                        int wz_hy_reg_id = new Wz_gyxmBF().Ins_wz_hy_reg(wz_hyb_id, wkid);
                        new QueryBF().execSql("update  wz_hy_reg t set t.hzdjb=to_date('" + HZDJB + "','yyyy-mm-dd') where t.wz_hy_reg_id=" + wz_hy_reg_id);
                        new QueryBF().execSql("update wz_hy_reg t set t.state_9=" + dt.Rows[0]["wz_hy_reg_id"].ToString() + " where t.wz_hy_reg_id=" + wz_hy_reg_id);
                        // Two records are added to the new registration. The one labelled 电话回访
                        // carries the due date hfrq; the one labelled 固定题目 has no date. Their last
                        // argument is 1 and 0 respectively.
                        new Wz_gyjlBF().Insert(wz_hy_reg_id, 1, "电话回访", wkid, hfrq, "", 0, 1, "", 0, 1);
                        new Wz_gyjlBF().Insert(wz_hy_reg_id, 1, "固定题目", wkid, "", "", 0, 1, "", 0, 0);
                    }
                }

                else
                {
                    // When a linked registration already exists, its jllx 1 records are refreshed
                    // only if none of them has detail rows in wz_gyjlmx. Once detail rows exist,
                    // the records are left as they are.
                    if (new QueryBF().GetTable("select * from wz_gyjl t ,wz_gyjlmx a where t.wz_gyjl_id=a.wz_gyjl_id and t.jllx=1  and t.wz_hy_reg_id=" + dzf.Rows[0]["wz_hy_reg_id"].ToString()).Rows.Count == 0)
                    {
                        if (HZDJB == "")
                        {
                            new QueryBF().execSql("delete wz_gyjl t where t.wz_hy_reg_id=" + dzf.Rows[0]["wz_hy_reg_id"].ToString());
                            new QueryBF().execSql("delete wz_hy_reg where wz_hy_reg_id = " + dzf.Rows[0]["wz_hy_reg_id"].ToString());
                        }
                        else
                        {
                            // This resets sfwc to 0 and moves jlsj to the new due date on the jllx
                            // 1, jlcs 1 record. Each later call therefore pushes the due date
                            // forward from the latest stamp.
                            new QueryBF().execSql("update wz_gyjl t set t.sfwc=0, t.jlsj=to_date('" + hfrq + "','yyyy-mm-dd') where   t.wz_hy_reg_id = " + dzf.Rows[0]["wz_hy_reg_id"].ToString() + " and t.jllx=1 and t.jlcs=1  ");

                        }
                    }
                }

                WZ_HY_MCJLBBF jlb = new WZ_HY_MCJLBBF();
                // The meal name comes from tj_regist by the same barcode and stays empty when no
                // row matches. InsertZJ runs on every call that found the jglx 72 row, whichever
                // branch ran above.
                DataTable mdt = new QueryBF().GetTable("select t.meal_name from tj_regist t where barcode='" + EscapeSqlText(reg_id) + "'");
                string meal_name = "";
                if (mdt.Rows.Count > 0) { meal_name = mdt.Rows[0][0].ToString(); }
                jlb.InsertZJ(wz_hyb_id, 0, System.DateTime.Now, meal_name);
            }
        }


        /// <summary>
        /// 异常结果录入
        /// </summary>
        public void UpDRegYYSJ(string reg_id, bool is_class, string zj_class, string zj_class_value, string class_content)
        {
            // This overload does the same date stamping and follow-up refresh as the one-argument
            // overload. It adds the classification arguments, which are applied after the refresh.
            System.DateTime sj1 = System.DateTime.Now;
            string HZDJB = sj1.ToShortDateString();
            if (HZDJB != "")
            {
                QueryBF p = new QueryBF();
                p.execSql("update  wz_hy_reg t set t.hzdjb=to_date('" + HZDJB + "','yyyy-mm-dd') where t.barcode='" + EscapeSqlText(reg_id) + "'");
            }
            DataTable dt = new QueryBF().GetTable("select t.wz_hyb_id,wz_hy_reg_id,t.HZDJB from wz_hy_reg t where t.barcode='" + EscapeSqlText(reg_id) + "' and  jglx = 72");//检验单号）
            if (dt.Rows.Count > 0)
            {
                int wz_hyb_id = Convert.ToInt32(dt.Rows[0]["wz_hyb_id"].ToString());
                DataTable dzf = new QueryBF().GetTable(" select t.wz_hy_reg_id from wz_hy_reg t where t.jglx=1243 and t.state_9=" + dt.Rows[0]["wz_hy_reg_id"].ToString());
                string hfrq = "";
                if (HZDJB != "")
                {
                    sj1 = Convert.ToDateTime(dt.Rows[0]["HZDJB"].ToString());

                    sj1 = sj1.AddDays(Convert.ToInt32(new Wz_System_paraBF().GetParaByCode("109")));
                    hfrq = sj1.ToString("yyyy-MM-dd");
                }

                if (dzf.Rows.Count == 0)
                {

                }

                else
                {
                    if (new QueryBF().GetTable("select * from wz_gyjl t ,wz_gyjlmx a where t.wz_gyjl_id=a.wz_gyjl_id and t.jllx=1  and t.wz_hy_reg_id=" + dzf.Rows[0]["wz_hy_reg_id"].ToString()).Rows.Count == 0)
                    {
                        if (HZDJB == "")
                        {
                            new QueryBF().execSql("delete wz_gyjl t where t.wz_hy_reg_id=" + dzf.Rows[0]["wz_hy_reg_id"].ToString());
                            new QueryBF().execSql("delete wz_hy_reg where wz_hy_reg_id = " + dzf.Rows[0]["wz_hy_reg_id"].ToString());
                        }
                        else
                        {
                            new QueryBF().execSql("update wz_gyjl t set t.sfwc=0, t.jlsj=to_date('" + hfrq + "','yyyy-mm-dd') where   t.wz_hy_reg_id = " + dzf.Rows[0]["wz_hy_reg_id"].ToString() + " and t.jllx=1 and t.jlcs=1  ");

                        }
                    }
                }

                // The flag, and the class value when the flag is set, are logged before use, so
                // the log shows which branch ran.
                log.Info("is_class:" + is_class);
                if (is_class)
                {
                    log.Info("zj_class_value:" + zj_class_value);
                    // A value containing ▲ clears the classification: sfjg goes to 0 with an empty
                    // memo, and zjwxdj is emptied. Any other value sets sfjg to 1, stores
                    // class_content as the memo, and stores the value itself in zjwxdj.
                    // zj_class_value must not be null here, or Contains throws.
                    if (zj_class_value.Contains("▲"))
                    {
                        // The wz_gyjl record is changed only when a linked registration exists.
                        // The wz_hy_mcjlb update runs in either case, keyed by wz_hyb_id.
                        if (dzf.Rows.Count > 0) new QueryBF().execSql("update wz_gyjl t set t.sfjg =0 ,t.memo = '' where   t.wz_hy_reg_id = " + dzf.Rows[0]["wz_hy_reg_id"].ToString() + " and t.jllx=1 and t.jlcs=1  ");
                        new QueryBF().execSql(@" update wz_hy_mcjlb t set zjwxdj ='' where t.wz_hyb_id = " + wz_hyb_id);

                    }
                    else
                    {
                        // Both text values are escaped because they are quoted inside the
                        // statement. wz_hyb_id is an int and is concatenated directly.
                        if (dzf.Rows.Count > 0) new QueryBF().execSql("update wz_gyjl t set t.sfjg =1,t.memo ='" + EscapeSqlText(class_content) + "' where   t.wz_hy_reg_id = " + dzf.Rows[0]["wz_hy_reg_id"].ToString() + " and t.jllx=1 and t.jlcs=1  ");
                        new QueryBF().execSql(@" update wz_hy_mcjlb t set zjwxdj = '" + EscapeSqlText(zj_class_value) + "' where t.wz_hyb_id = " + wz_hyb_id);

                    }

                }
                // The meal record is written whether or not is_class was set, and after any
                // classification update.
                WZ_HY_MCJLBBF jlb = new WZ_HY_MCJLBBF();
                DataTable mdt = new QueryBF().GetTable("select t.meal_name from tj_regist t where barcode='" + EscapeSqlText(reg_id) + "'");
                string meal_name = "";
                if (mdt.Rows.Count > 0) { meal_name = mdt.Rows[0][0].ToString(); }
                jlb.InsertZJ(wz_hyb_id, 0, System.DateTime.Now, meal_name);
            }

        }

        /// <summary>
        /// Runs the follow-up logic for every registration that has a main check and returns the
        /// collected error text. The text is empty when every row succeeds.
        /// </summary>
        public string UpDRegYYSJ()
        {
            string erro = "";
            DataTable adt = new DataTable();
            // The join yields one row per main check. A registration with several checks is
            // therefore processed once for each of them.
            adt = new QueryBF().GetTable("select t.barcode,t.meal_name,m.reg_id,m.mc_id,m.mc_date from tj_regist t ,ZJ_MAIN_CHECK m where t.reg_id = m.reg_id");
            for (int i = 0; i < adt.Rows.Count; i++)
            {
                try
                {
                    string reg_id = adt.Rows[i]["barcode"].ToString();
                    string meal_name = "";
                    meal_name = adt.Rows[i]["meal_name"].ToString();
                    // Records created by this batch use this creator id rather than the 1 used by
                    // the single-barcode overload.
                    int wkid = 36;//体检：36
                    // The date comes from the check's mc_date instead of the current time, so the
                    // stamped date and the due date follow the original check.
                    System.DateTime sj1 = CommonAccess.StaticTool.ToDataTime(adt.Rows[i]["mc_date"]);
                    string HZDJB = sj1.ToShortDateString();
                    if (HZDJB != "")
                    {
                        QueryBF p = new QueryBF();
                        p.execSql("update  wz_hy_reg t set t.hzdjb=to_date('" + HZDJB + "','yyyy-mm-dd') where t.barcode='" + EscapeSqlText(reg_id) + "'");
                    }
                    DataTable dt = new QueryBF().GetTable("select t.wz_hyb_id,wz_hy_reg_id,t.HZDJB from wz_hy_reg t where t.barcode='" + EscapeSqlText(reg_id) + "' and  jglx = 72");//检验单号）
                    // When a barcode has no jglx 72 row, reading Rows[0] throws. The catch records
                    // the message and the loop moves on, so one failing row does not stop the
                    // rest.
                    int wz_hyb_id = Convert.ToInt32(dt.Rows[0]["wz_hyb_id"].ToString());
                    DataTable dzf = new QueryBF().GetTable(" select t.wz_hy_reg_id from wz_hy_reg t where t.jglx=1243 and t.state_9=" + dt.Rows[0]["wz_hy_reg_id"].ToString());
                    string hfrq = "";
                    if (HZDJB != "")
                    {
                        sj1 = Convert.ToDateTime(dt.Rows[0]["HZDJB"].ToString());

                        sj1 = sj1.AddDays(Convert.ToInt32(new Wz_System_paraBF().GetParaByCode("109")));
                        hfrq = sj1.ToString("yyyy-MM-dd");
                    }
                    if (dzf.Rows.Count == 0)
                    {
                        if (HZDJB != "")
                        {
                            int wz_hy_reg_id = new Wz_gyxmBF().Ins_wz_hy_reg(wz_hyb_id, wkid);
                            new QueryBF().execSql("update  wz_hy_reg t set t.hzdjb=to_date('" + HZDJB + "','yyyy-mm-dd') where t.wz_hy_reg_id=" + wz_hy_reg_id);
                            new QueryBF().execSql("update wz_hy_reg t set t.state_9=" + dt.Rows[0]["wz_hy_reg_id"].ToString() + " where t.wz_hy_reg_id=" + wz_hy_reg_id);
                            new Wz_gyjlBF().Insert(wz_hy_reg_id, 1, "电话回访", wkid, hfrq, "", 0, 1, "", 0, 1);
                            new Wz_gyjlBF().Insert(wz_hy_reg_id, 1, "固定题目", wkid, "", "", 0, 1, "", 0, 0);

                        }
                    }
                    else
                    {
                        if (new QueryBF().GetTable("select * from wz_gyjl t ,wz_gyjlmx a where t.wz_gyjl_id=a.wz_gyjl_id and t.jllx=1  and t.wz_hy_reg_id=" + dzf.Rows[0]["wz_hy_reg_id"].ToString()).Rows.Count == 0)
                        {
                            if (HZDJB == "")
                            {
                                new QueryBF().execSql("delete wz_gyjl t where t.wz_hy_reg_id=" + dzf.Rows[0]["wz_hy_reg_id"].ToString());
                                new QueryBF().execSql("delete wz_hy_reg where wz_hy_reg_id = " + dzf.Rows[0]["wz_hy_reg_id"].ToString());
                            }
                            else
                            {
                                new QueryBF().execSql("update wz_gyjl t set t.sfwc=0, t.jlsj=to_date('" + hfrq + "','yyyy-mm-dd') where   t.wz_hy_reg_id = " + dzf.Rows[0]["wz_hy_reg_id"].ToString() + " and t.jllx=1 and t.jlcs=1  ");

                            }
                        }
                    }
                    WZ_HY_MCJLBBF jlb = new WZ_HY_MCJLBBF();
                    // Unlike the single-barcode overloads, the meal name comes from the joined
                    // query, so no second tj_regist lookup is needed.
                    jlb.InsertZJ(wz_hyb_id, 0, System.DateTime.Now, meal_name);
                }
                catch (Exception ex)
                {
                    // Each failure adds the exception source and message as one line. A caller can
                    // test the returned string for emptiness to detect any failure.
                    erro += ex.Source + ex.Message + "\n";
                }
            }
            return erro;
        }

        public DataTable GetDocMianCheckList(int wkid, string sqlstr, int type)
        {
            string sql = "";
            // type 1 selects checks whose modify_by is the worker; any other value selects by
            // chushen_by. The column aliases become the column names of the returned table.
            if (type == 1)
            {
                // sqlstr is inserted as raw SQL between the worker filter and the order by. It
                // must be empty, or a full condition such as one starting with and, and it must
                // end with whitespace so it does not run into order by.
                sql = "select name 姓名,v_zj_main_check.sex_name 性别,v_zj_main_check.age 年龄,v_zj_main_check.identity_card 证件号,"
                    + "v_zj_main_check.barcode 预约单号,getdiagnoseSByReg_id(v_zj_main_check.mc_id) as 主检诊断 "
                    + "from v_zj_main_check where v_zj_main_check.modify_by=" + wkid + " " + sqlstr
                    + "order by name";
            }
            else
            {
                sql = "select name 姓名,v_zj_main_check.sex_name 性别,v_zj_main_check.age 年龄,v_zj_main_check.identity_card 证件号,"
                  + "v_zj_main_check.barcode 预约单号,getdiagnoseSByReg_id(v_zj_main_check.mc_id) as 主检诊断 "
                  + "from v_zj_main_check where v_zj_main_check.chushen_by=" + wkid + " " + sqlstr
                  + "order by name";
            }

            QueryParameterCollection proParameters = new QueryParameterCollection();
            DataSet dsTable = new DataSet();

            this.oda.Open();
            if (proParameters.Count > 0)
            {
                dsTable = this.oda.ExecuteDataset(CommandType.Text, sql, proParameters);
            }
            else
            {
                dsTable = this.oda.ExecuteDataset(CommandType.Text, sql);
            }
            this.oda.Close();

            // The statement is a single select, so its rows are in the first table of the data
            // set.
            return dsTable.Tables[0];
        }

        /// <summary>
        /// 转义SQL字符串中的单引号
        /// </summary>
        private static string EscapeSqlText(string value)
        {
            // Doubling each single quote keeps the value inside its quoted literal, so a'b becomes
            // a''b. Null is returned as null, which string concatenation then treats as empty
            // text.
            return value == null ? null : value.Replace("'", "''");
        }

    }
}
