/*
 * Saves, updates and deletes summary-check headers and their detail rows through stored
 * procedures, and reads department and common-advice lists with parameterised SELECTs. Every write
 * method follows one pattern: build a QueryParameterCollection with an output p_flag, run the
 * procedure between oda.Open and oda.Close, read the outputs, and, when p_flag is not "0", pass
 * that code and the worker id to c_error_get_string_and_ins_log to fill errString. A non-"0" flag
 * is therefore reported through errString rather than thrown. Ins_zj_main_check returns an mc_id
 * and a history id, and the detail methods take these as p_mc_id and p_mc_hist_id.
 * Ins_zj_mc_detail, Ins_zj_mc_detail2 and Ins_zj_mc_detail3 also copy the result into the wz
 * tables through Wz_result_bewriteBF and Wz_result_ycBF.
 */
using System;
using System.Linq;
using System.Data;
using Websharp.Data;
using CheckUpBE;

namespace CheckUpBF
{
    public partial class Zj_main_checkBF
    {
        #region 总检管理

        /// <summary>
        /// 保存总检信息
        /// </summary>
        /// <param name="p_Chushen_By">初审人编号</param>
        /// <param name="mc_id">总检编号</param>
        /// <param name="mc_hst_id">总检版本号</param>
        /// <param name="p_reg_id">登记编号</param>
        /// <param name="p_main_check_state_id">总检状态id</param>
        /// <param name="p_memo">备注</param>
        /// <param name="errString">错误信息描述</param>
        /// <param name="workID">工作人员编号</param>
        public void Ins_zj_main_check(int p_Chushen_By, ref string mc_id, ref string mc_hst_id, 
            int p_reg_id, int p_main_check_state_id, string p_memo, ref string errString, int workID)
        {
            // flag starts at "0" and is also the seed value for the output parameters; after the
            // call it holds the procedure's result code, and "0" means success.
            string flag = "0";
            QueryParameterCollection queryParameter = new QueryParameterCollection();
            queryParameter.Add("p_reg_id", p_reg_id, DbType.Int32);
            queryParameter.Add("p_create_by", workID, DbType.Int32);
            queryParameter.Add("p_main_check_state_id", p_main_check_state_id, DbType.Int32);
            queryParameter.Add("p_memo", p_memo, DbType.String);
            queryParameter.Add("p_Chushen_By", p_Chushen_By, DbType.Int32);
            queryParameter.Add("p_flag", flag, DbType.String);
            // p_mc_id and p_mc_hst_id are switched to output below, so the new header id and
            // history id come back through them rather than going in.
            queryParameter.Add("p_mc_id", flag, DbType.Int32);
            queryParameter.Add("p_mc_hst_id", flag, DbType.Int32);
            queryParameter["p_flag"].Direction = ParameterDirection.Output;
            // An output string parameter needs a buffer size in ADO.NET; 100 caps the length of
            // the result code the procedure can return.
            queryParameter["p_flag"].Size = 100;
            queryParameter["p_mc_id"].Direction = ParameterDirection.Output;
            queryParameter["p_mc_hst_id"].Direction = ParameterDirection.Output;
            oda.Open();
            int count = oda.ExecuteNonQuery(CommandType.StoredProcedure, "ins_zj_main_check", queryParameter);
            // The outputs are read before Close, and mc_id and mc_hst_id are written to the
            // caller's ref variables whatever flag says, so they change even when the procedure
            // reports an error.
            flag = queryParameter["p_flag"].Value.ToString();
            mc_id = queryParameter["p_mc_id"].Value.ToString();
            mc_hst_id = queryParameter["p_mc_hst_id"].Value.ToString();
            oda.Close();
            //执行失败
            if (flag != "0")
            {
                // The caller's incoming errString is sent as the initial value of p_error_String;
                // the procedure turns the code in flag into a message, logs it against workID, and
                // returns up to 300 characters.
                QueryParameterCollection queryParameter2 = new QueryParameterCollection();
                queryParameter2.Add("p_error_code", flag, DbType.String);
                queryParameter2.Add("p_error_String", errString, DbType.String);
                queryParameter2.Add("p_worker_id", workID, DbType.Int32);
                queryParameter2["p_error_String"].Direction = ParameterDirection.Output;
                queryParameter2["p_error_String"].Size = 300;
                oda.Open();
                oda.ExecuteNonQuery(CommandType.StoredProcedure, "c_error_get_string_and_ins_log", queryParameter2);
                oda.Close();
                // The message is read from the parameter object after Close; it replaces
                // errString, and this is how the caller learns of the failure.
                errString = queryParameter2["p_error_String"].Value.ToString();
            }
        }

        /// <summary>
        /// 修改总检信息
        /// </summary>
        /// <param name="p_mc_id">总检编号</param>
        /// <param name="p_reg_id">登记编号</param>
        /// <param name="p_main_check_state_id">总检状态id</param>
        /// <param name="p_use_state_id">状态id</param>
        /// <param name="p_isprint">是否打印</param>
        /// <param name="p_place">位置</param>
        /// <param name="p_memo">备注</param>
        /// <param name="errString">错误信息描述</param>
        /// <param name="workID">工作人员编号</param>
        /// <returns>总检版本号</returns>
        public string Upd_zj_main_check(int p_mc_id, int p_reg_id, int p_main_check_state_id, int p_use_state_id, int p_isprint, int p_place, string p_memo, ref  string errString, int workID)
        {
            // p_mc_hist_id is the method's return value and is filled from the p_mc_hst_id output
            // whether or not the procedure succeeds.
            string flag = "0";
            string p_mc_hist_id = "";
            QueryParameterCollection queryParameter = new QueryParameterCollection();
            queryParameter.Add("p_mc_id", p_mc_id, DbType.Int32);
            queryParameter.Add("p_reg_id", p_reg_id, DbType.Int32);
            queryParameter.Add("p_main_check_state_id", p_main_check_state_id, DbType.Int32);
            queryParameter.Add("p_modify_by", workID, DbType.Int32);
            queryParameter.Add("p_use_state_id", p_use_state_id, DbType.Int32);
            queryParameter.Add("p_isprint", p_isprint, DbType.Int32);
            queryParameter.Add("p_place", p_place, DbType.Int32);
            queryParameter.Add("p_memo", p_memo, DbType.String);
            queryParameter.Add("p_flag", flag, DbType.String);
            // Only p_flag and p_mc_hst_id are output parameters here; p_mc_id goes in as the key
            // of the header being changed.
            queryParameter.Add("p_mc_hst_id", flag, DbType.Int32);
            queryParameter["p_flag"].Direction = ParameterDirection.Output;
            queryParameter["p_mc_hst_id"].Direction = ParameterDirection.Output;
            queryParameter["p_flag"].Size = 100;
            oda.Open();
            int count = oda.ExecuteNonQuery(CommandType.StoredProcedure, "upd_zj_main_check", queryParameter);
            flag = queryParameter["p_flag"].Value.ToString();
            // The new history id comes back as an output; callers pass it as p_mc_hist_id to the
            // detail methods that work against this version.
            p_mc_hist_id = queryParameter["p_mc_hst_id"].Value.ToString();
            oda.Close();
            //执行失败
            if (flag != "0")
            {
                QueryParameterCollection queryParameter2 = new QueryParameterCollection();
                queryParameter2.Add("p_error_code", flag, DbType.String);
                queryParameter2.Add("p_error_String", errString, DbType.String);
                queryParameter2.Add("p_worker_id", workID, DbType.Int32);
                queryParameter2["p_error_String"].Direction = ParameterDirection.Output;
                queryParameter2["p_error_String"].Size = 300;
                oda.Open();
                oda.ExecuteNonQuery(CommandType.StoredProcedure, "c_error_get_string_and_ins_log", queryParameter2);
                oda.Close();
                errString = queryParameter2["p_error_String"].Value.ToString();
            }
            // On failure the id read from the output is still returned, so callers should check
            // errString as well as this value.
            return p_mc_hist_id;
        }
        #endregion


        #region 总检小结
        /// <summary>
        /// 保存总检小结信息
        /// </summary>
        /// <param name="p_item_name">体检项目名称</param>
        /// <param name="p_mc_id">总检编号</param>
        /// <param name="p_use_state_id">状态id</param>
        /// <param name="p_ksnameid">科室检查项目id</param>
        /// <param name="p_check_result">检查结果</param>
        /// <param name="p_advice">医生建议</param>
        /// <param name="p_memo">备注</param>
        /// <param name="p_mc_hist_id">总检版本号</param>
        /// <param name="errString">错误信息</param>
        /// <param name="workID">工作人员编号</param>
        public void Ins_zj_mc_detail(string p_item_name, int p_mc_id, int p_use_state_id, int p_ksnameid,
            string p_check_result, string p_advice, string p_memo, int p_mc_hist_id, ref string errString, int workID)
        {
            string flag = "0";
            QueryParameterCollection queryParameter = new QueryParameterCollection();
            queryParameter.Add("p_create_by", workID, DbType.Int32);
            queryParameter.Add("p_mc_id", p_mc_id, DbType.Int32);
            queryParameter.Add("p_use_state_id", p_use_state_id, DbType.Int32);
            queryParameter.Add("p_ksnameid", p_ksnameid, DbType.Int32);
            queryParameter.Add("p_item_name", p_item_name, DbType.String);
            // Trim is called on p_check_result, p_advice and p_memo, so any of them being null
            // throws NullReferenceException before the database is opened.
            queryParameter.Add("p_check_result", p_check_result.Trim(), DbType.String);
            queryParameter.Add("p_advice", p_advice.Trim(), DbType.String);
            queryParameter.Add("p_memo", p_memo.Trim(), DbType.String);
            queryParameter.Add("p_mc_hist_id", p_mc_hist_id, DbType.Int32);
            queryParameter.Add("p_flag", flag, DbType.String);
            queryParameter["p_flag"].Direction = ParameterDirection.Output;
            queryParameter["p_flag"].Size = 100;
            oda.Open();
            // The detail row is written by ins_zj_mc_detail; its result code is kept in flag and
            // only checked after the wz copy below.
            int count = oda.ExecuteNonQuery(CommandType.StoredProcedure, "ins_zj_mc_detail", queryParameter);
            flag = queryParameter["p_flag"].Value.ToString();
            oda.Close();


            // Counts rows in Oracle's user_tables for the name WZ_HY_REG, which is upper case
            // because Oracle stores unquoted names that way. A result of "1" lets the copy run,
            // and "0" skips the whole block.
            string s1 = "select count(*)  from user_tables where table_name='WZ_HY_REG'";
            QueryBF qf = new QueryBF();
            string isvet = qf.GetScalar(s1);
            // This block runs whatever flag came back, so the wz copy is attempted even when
            // ins_zj_mc_detail reported a failure.
            if (Convert.ToInt32(isvet) > 0)
            {
                // Walks from mc_id to zj_main_check.reg_id, then to tj_regist.barcode, then to
                // wz_hy_reg.wz_hy_reg_id. Each "=" subquery must return at most one row, or Oracle
                // raises an error. p_mc_id is an int, so only digits are concatenated.
                string sql1 = "select c.wz_hy_reg_id from wz_hy_reg c where c.barcode=(select barcode from tj_regist b where b.reg_id =(select  a.reg_id from zj_main_check a where a.mc_id=" + p_mc_id + "))";
                DataTable pv = qf.GetTable(sql1);
                // If no wz_hy_reg row carries the barcode, nothing is copied and no error is
                // reported.
                if (pv.Rows.Count > 0)
                {
                    // Only the first row's id is used if several wz_hy_reg rows match.
                    int reg_id1 = Convert.ToInt32(pv.Rows[0][0].ToString());
                    Jb_worker_lstBF jb1 = new Jb_worker_lstBF();
                    // The worker's real_name and worker_name are read from row 0 of the table
                    // returned by Jb_worker_lstBF.GetDateByID; if workID has no row, indexing row
                    // 0 throws.
                    DataTable dt = jb1.GetDateByID(workID);
                    // Finds ills_name by exact detial_name. Single quotes are doubled so the
                    // literal stays valid: a result a'b becomes 'a''b' in the SQL and matches a
                    // stored a'b.
                    DataTable dtt = qf.GetTable("select t.ills_name from v_ill_detail t where t.detial_name='" + p_check_result.Trim().Replace("'", "''") + "'");

                    Wz_result_bewriteBF wl = new Wz_result_bewriteBF();
                    // Wz_result_bewriteBF.Insert receives the trimmed result and advice, with
                    // real_name and worker_name each passed twice, and fixed 1 and "" values for
                    // the remaining arguments.
                    wl.Insert(reg_id1, p_check_result.Trim(), p_advice.Trim(), "", dt.Rows[0]["real_name"].ToString(), dt.Rows[0]["real_name"].ToString(), dt.Rows[0]["worker_name"].ToString(), dt.Rows[0]["worker_name"].ToString(), 1, 1, "", 1, 1);

                    // When the result text matches a v_ill_detail row, the first matching
                    // ills_name is sent to Wz_result_ycBF.Insert; otherwise the trimmed result
                    // itself is sent. For example, result X matching a row named Y writes Y, and
                    // no match writes X. The fixed 283 is passed in both branches.
                    if (dtt.Rows.Count > 0)
                    {
                        Wz_result_ycBF wl2 = new Wz_result_ycBF();
                        wl2.Insert(reg_id1, 283, dtt.Rows[0]["ills_name"].ToString(), dt.Rows[0]["real_name"].ToString(), dt.Rows[0]["worker_name"].ToString(), p_advice.Trim(), "", "1");

                    }
                    else
                    {
                        Wz_result_ycBF wl2 = new Wz_result_ycBF();
                        wl2.Insert(reg_id1, 283, p_check_result.Trim(), dt.Rows[0]["real_name"].ToString(), dt.Rows[0]["worker_name"].ToString(), p_advice.Trim(), "", "1");

                    }
                }


            }


                    //执行失败
                    if (flag != "0")
                    {
                        // The error lookup runs after the wz copy, so errString describes the
                        // ins_zj_mc_detail code and not any later step.
                        QueryParameterCollection queryParameter2 = new QueryParameterCollection();
                        queryParameter2.Add("p_error_code", flag, DbType.String);
                        queryParameter2.Add("p_error_String", errString, DbType.String);
                        queryParameter2.Add("p_worker_id", workID, DbType.Int32);
                        queryParameter2["p_error_String"].Direction = ParameterDirection.Output;
                        queryParameter2["p_error_String"].Size = 300;
                        oda.Open();
                        oda.ExecuteNonQuery(CommandType.StoredProcedure, "c_error_get_string_and_ins_log", queryParameter2);
                        oda.Close();
                        errString = queryParameter2["p_error_String"].Value.ToString();
                    }
                }


        #region 全面保存总检小结信息
        /// <summary>
        /// Does the same as Ins_zj_mc_detail, but also sends p_class to ins_zj_mc_detail2 and gates
        /// the wz copy on WZ_RESULT_BEWRITE existing instead of WZ_HY_REG.
        /// </summary>
        public void Ins_zj_mc_detail2(string p_item_name, int p_mc_id, int p_use_state_id, int p_ksnameid,
            string p_check_result, string p_advice, string p_memo, int p_mc_hist_id, ref string errString, int workID, string p_class)
        {
            string flag = "0";
            QueryParameterCollection queryParameter = new QueryParameterCollection();
            queryParameter.Add("p_create_by", workID, DbType.Int32);
            queryParameter.Add("p_mc_id", p_mc_id, DbType.Int32);
            queryParameter.Add("p_use_state_id", p_use_state_id, DbType.Int32);
            queryParameter.Add("p_ksnameid", p_ksnameid, DbType.Int32);
            queryParameter.Add("p_item_name", p_item_name, DbType.String);
            queryParameter.Add("p_check_result", p_check_result.Trim(), DbType.String);
            queryParameter.Add("p_advice", p_advice.Trim(), DbType.String);
            queryParameter.Add("p_memo", p_memo.Trim(), DbType.String);
            queryParameter.Add("p_mc_hist_id", p_mc_hist_id, DbType.Int32);
            queryParameter.Add("p_class", p_class, DbType.String);
            queryParameter.Add("p_flag", flag, DbType.String);
            queryParameter["p_flag"].Direction = ParameterDirection.Output;
            queryParameter["p_flag"].Size = 100;
            oda.Open();
            // p_class is the only extra input compared with ins_zj_mc_detail; the p_flag handling
            // is the same.
            int count = oda.ExecuteNonQuery(CommandType.StoredProcedure, "ins_zj_mc_detail2", queryParameter);
            flag = queryParameter["p_flag"].Value.ToString();
            oda.Close();


            // Only the existence of WZ_RESULT_BEWRITE is tested here; a count of 0 skips the whole
            // copy.
            string s1 = "select count(*)  from user_tables where table_name='WZ_RESULT_BEWRITE'";
            QueryBF qf = new QueryBF();
            string isvet = qf.GetScalar(s1);
            if (Convert.ToInt32(isvet) > 0)
            {
                // The same barcode chain as in Ins_zj_mc_detail finds the wz_hy_reg id; no row
                // means no copy.
                string sql1 = "select c.wz_hy_reg_id from wz_hy_reg c where c.barcode=(select barcode from tj_regist b where b.reg_id =(select  a.reg_id from zj_main_check a where a.mc_id=" + p_mc_id + "))";
                DataTable pv = qf.GetTable(sql1);

                if (pv.Rows.Count > 0)
                {
                    int reg_id1 = Convert.ToInt32(pv.Rows[0][0].ToString());
                    Jb_worker_lstBF jb1 = new Jb_worker_lstBF();
                    DataTable dt = jb1.GetDateByID(workID);
                    // Quotes are doubled for the literal, so the match is against the text as
                    // typed, apostrophes included.
                    DataTable dtt = qf.GetTable("select t.ills_name from v_ill_detail t where t.detial_name='" + p_check_result.Trim().Replace("'", "''") + "'");

                    Wz_result_bewriteBF wl = new Wz_result_bewriteBF();
                    wl.Insert(reg_id1, p_check_result.Trim(), p_advice.Trim(), "", dt.Rows[0]["real_name"].ToString(), dt.Rows[0]["real_name"].ToString(), dt.Rows[0]["worker_name"].ToString(), dt.Rows[0]["worker_name"].ToString(), 1, 1, "", 1, 1);

                    // Chooses the same way as Ins_zj_mc_detail: a matched ills_name if one exists,
                    // otherwise the trimmed result text.
                    if (dtt.Rows.Count > 0)
                    {
                        Wz_result_ycBF wl2 = new Wz_result_ycBF();
                        wl2.Insert(reg_id1, 283, dtt.Rows[0]["ills_name"].ToString(), dt.Rows[0]["real_name"].ToString(), dt.Rows[0]["worker_name"].ToString(), p_advice.Trim(), "", "1");

                    }
                    else
                    {
                        Wz_result_ycBF wl2 = new Wz_result_ycBF();
                        wl2.Insert(reg_id1, 283, p_check_result.Trim(), dt.Rows[0]["real_name"].ToString(), dt.Rows[0]["worker_name"].ToString(), p_advice.Trim(), "", "1");

                    }
                }
            }


                    //执行失败
                    if (flag != "0")
                    {
                        QueryParameterCollection queryParameter2 = new QueryParameterCollection();
                        queryParameter2.Add("p_error_code", flag, DbType.String);
                        queryParameter2.Add("p_error_String", errString, DbType.String);
                        queryParameter2.Add("p_worker_id", workID, DbType.Int32);
                        queryParameter2["p_error_String"].Direction = ParameterDirection.Output;
                        queryParameter2["p_error_String"].Size = 300;
                        oda.Open();
                        oda.ExecuteNonQuery(CommandType.StoredProcedure, "c_error_get_string_and_ins_log", queryParameter2);
                        oda.Close();
                        errString = queryParameter2["p_error_String"].Value.ToString();
               }

        }



        /// <summary>
        /// Takes the widest set of inputs and writes through ins_ZJ_MC_DETAIL200807 only; unlike
        /// Ins_zj_mc_detail, Ins_zj_mc_detail2 and Ins_zj_mc_detail3, it copies nothing into the wz
        /// tables.
        /// </summary>
        public void Ins_zj_mc_detail4(string p_item_name, int p_mc_id, int p_use_state_id, int p_ksnameid,
            string p_check_result, string p_advice, string p_memo, int p_mc_hist_id, ref string errString, int workID, string p_class, string p_warning, string p_IllInfo, string p_advicename, string ksname, int p_JB_ZYYXZB_TYPE_ID, string p_Medical_Adive, string p_Contact_Doctor_Id, string p_Contact_Date, int p_rz_flag)
        {
            // Straight single quotes become ’ before anything is stored, so a result a'b is saved
            // as a’b.
            p_check_result = p_check_result.Replace("'", "’");
            string flag = "0";
            QueryParameterCollection queryParameter = new QueryParameterCollection();
            queryParameter.Add("p_create_by", workID, DbType.Int32);
            queryParameter.Add("p_mc_id", p_mc_id, DbType.Int32);
            queryParameter.Add("p_use_state_id", p_use_state_id, DbType.Int32);
            queryParameter.Add("p_ksnameid", p_ksnameid, DbType.Int32);
            queryParameter.Add("p_item_name", p_item_name, DbType.String);
            queryParameter.Add("p_check_result", p_check_result.Trim(), DbType.String);
            queryParameter.Add("p_advice", p_advice.Trim(), DbType.String);
            queryParameter.Add("p_memo", p_memo.Trim(), DbType.String);
            queryParameter.Add("p_mc_hist_id", p_mc_hist_id, DbType.Int32);
            queryParameter.Add("p_class", p_class, DbType.String);
            queryParameter.Add("p_WARNING", p_warning, DbType.String);
            // Only null or "" becomes DBNull; any other text, including whitespace, must parse as
            // an int, or Convert.ToInt32 throws FormatException before the procedure runs. For
            // example, "12" is sent as 12.
            if (string.IsNullOrEmpty(p_IllInfo))
            {
                queryParameter.Add("p_IllInfo", System.DBNull.Value, DbType.Int32);
            }
            else
            {
                queryParameter.Add("p_IllInfo", Convert.ToInt32(p_IllInfo), DbType.Int32);
            }
            queryParameter.Add("p_ksname", ksname, DbType.String);
            queryParameter.Add("p_JB_ZYYXZB_TYPE_ID", p_JB_ZYYXZB_TYPE_ID, DbType.Int32);

            queryParameter.Add("p_Medical_Adive", p_Medical_Adive, DbType.String);
            // IsNullOrWhiteSpace is used here, so "  " is sent as DBNull, while "7" is sent as 7
            // and non-numeric text throws FormatException.
            if (string.IsNullOrWhiteSpace(p_Contact_Doctor_Id))
            {
                queryParameter.Add("p_Contact_Doctor_Id", System.DBNull.Value, DbType.Int32);
            }
            else
            {
                queryParameter.Add("p_Contact_Doctor_Id", Convert.ToInt32(p_Contact_Doctor_Id), DbType.Int32);
            }
            // A blank date is sent as DBNull; any other text goes in as the string itself, typed
            // DateTime, and its conversion is left to the data provider.
            if (string.IsNullOrWhiteSpace(p_Contact_Date))
            {
                queryParameter.Add("p_Contact_Date", System.DBNull.Value, DbType.DateTime);
            }
            else
            {
                queryParameter.Add("p_Contact_Date", p_Contact_Date, DbType.DateTime);
            }
            queryParameter.Add("p_rz_flag", Convert.ToInt32(p_rz_flag), DbType.Int32);
            queryParameter.Add("p_flag", flag, DbType.String);
            queryParameter["p_flag"].Direction = ParameterDirection.Output;
            queryParameter["p_flag"].Size = 100;

            // p_ADVICENAME is added after the output p_flag; it is a plain input like the rest.
            queryParameter.Add("p_ADVICENAME", p_advicename, DbType.String);

            oda.Open();
            // Only the result code is read back; no ids are returned from this procedure.
            int count = oda.ExecuteNonQuery(CommandType.StoredProcedure, "ins_ZJ_MC_DETAIL200807", queryParameter);
            flag = queryParameter["p_flag"].Value.ToString();
            oda.Close();

            //执行失败
            if (flag != "0")
            {
                QueryParameterCollection queryParameter2 = new QueryParameterCollection();
                queryParameter2.Add("p_error_code", flag, DbType.String);
                queryParameter2.Add("p_error_String", errString, DbType.String);
                queryParameter2.Add("p_worker_id", workID, DbType.Int32);
                queryParameter2["p_error_String"].Direction = ParameterDirection.Output;
                queryParameter2["p_error_String"].Size = 300;
                oda.Open();
                oda.ExecuteNonQuery(CommandType.StoredProcedure, "c_error_get_string_and_ins_log", queryParameter2);
                oda.Close();
                errString = queryParameter2["p_error_String"].Value.ToString();
            }
        }

        /// <summary>
        /// 保存总检小结信息（含预警项）
        /// </summary>
        /// <param name="p_warning">预警项</param>
        public void Ins_zj_mc_detail3(string p_item_name, int p_mc_id, int p_use_state_id, int p_ksnameid,
            string p_check_result, string p_advice, string p_memo, int p_mc_hist_id, ref string errString, int workID, string p_class,string p_warning)
        {
            // The ’ replacement is applied before the procedure call and before the v_ill_detail
            // lookup, so both see the converted text.
            p_check_result = p_check_result.Replace("'", "’");
            string flag = "0";
            QueryParameterCollection queryParameter = new QueryParameterCollection();
            queryParameter.Add("p_create_by", workID, DbType.Int32);
            queryParameter.Add("p_mc_id", p_mc_id, DbType.Int32);
            queryParameter.Add("p_use_state_id", p_use_state_id, DbType.Int32);
            queryParameter.Add("p_ksnameid", p_ksnameid, DbType.Int32);
            queryParameter.Add("p_item_name", p_item_name, DbType.String);
            queryParameter.Add("p_check_result", p_check_result.Trim(), DbType.String);
            queryParameter.Add("p_advice", p_advice.Trim(), DbType.String);
            queryParameter.Add("p_memo", p_memo.Trim(), DbType.String);
            queryParameter.Add("p_mc_hist_id", p_mc_hist_id, DbType.Int32);
            queryParameter.Add("p_class", p_class, DbType.String);
            queryParameter.Add("p_WARNING", p_warning, DbType.String);
            queryParameter.Add("p_flag", flag, DbType.String);
            queryParameter["p_flag"].Direction = ParameterDirection.Output;
            queryParameter["p_flag"].Size = 100;
            oda.Open();
            // ins_ZJ_MC_DETAIL3 gets p_class and p_WARNING on top of the base detail inputs.
            int count = oda.ExecuteNonQuery(CommandType.StoredProcedure, "ins_ZJ_MC_DETAIL3", queryParameter);
            flag = queryParameter["p_flag"].Value.ToString();
            oda.Close();

            // There is no user_tables check here, so wz_hy_reg is queried on every call, and the
            // copy runs whenever the barcode chain finds a row.
            string sql1 = "select c.wz_hy_reg_id from wz_hy_reg c where c.barcode=(select barcode from tj_regist b where b.reg_id =(select  a.reg_id from zj_main_check a where a.mc_id=" + p_mc_id + "))";
            QueryBF qf = new QueryBF();
            DataTable pv = qf.GetTable(sql1);
            if (pv.Rows.Count > 0)
            {
                int reg_id1 = Convert.ToInt32(pv.Rows[0][0].ToString());
                Jb_worker_lstBF jb1 = new Jb_worker_lstBF();
                DataTable dt = jb1.GetDateByID(workID);
                // The lookup uses a bind parameter instead of quote doubling. Because quotes were
                // already turned into ’, a result a'b is compared as a’b and only matches a
                // detial_name stored that way.
                QueryParameterCollection illParameter = new QueryParameterCollection();
                illParameter.Add("detial_name", p_check_result.Trim(), DbType.String);
                oda.Open();
                // ExecuteDataset is run on oda between its own Open and Close; Tables[0] holds the
                // ills_name rows.
                DataTable dtt = oda.ExecuteDataset(CommandType.Text, "select t.ills_name from v_ill_detail t where t.detial_name = :detial_name", illParameter).Tables[0];
                oda.Close();

                Wz_result_bewriteBF wl = new Wz_result_bewriteBF();
                // Wz_result_bewriteBF.Insert receives the ’-converted, trimmed result, so the wz
                // copy matches what ins_ZJ_MC_DETAIL3 stored.
                wl.Insert(reg_id1, p_check_result.Trim(), p_advice.Trim(), "", dt.Rows[0]["real_name"].ToString(), dt.Rows[0]["real_name"].ToString(), dt.Rows[0]["worker_name"].ToString(), dt.Rows[0]["worker_name"].ToString(), 1, 1, "", 1, 1);

                // The same choice as the other detail inserts: the first matching ills_name,
                // otherwise the converted result text.
                if (dtt.Rows.Count > 0)
                {
                    Wz_result_ycBF wl2 = new Wz_result_ycBF();
                    wl2.Insert(reg_id1, 283, dtt.Rows[0]["ills_name"].ToString(), dt.Rows[0]["real_name"].ToString(), dt.Rows[0]["worker_name"].ToString(), p_advice.Trim(), "", "1");

                }
                else
                {
                    Wz_result_ycBF wl2 = new Wz_result_ycBF();
                    wl2.Insert(reg_id1, 283, p_check_result.Trim(), dt.Rows[0]["real_name"].ToString(), dt.Rows[0]["worker_name"].ToString(), p_advice.Trim(), "", "1");

                }
            }


            //执行失败
            if (flag != "0")
            {
                QueryParameterCollection queryParameter2 = new QueryParameterCollection();
                queryParameter2.Add("p_error_code", flag, DbType.String);
                queryParameter2.Add("p_error_String", errString, DbType.String);
                queryParameter2.Add("p_worker_id", workID, DbType.Int32);
                queryParameter2["p_error_String"].Direction = ParameterDirection.Output;
                queryParameter2["p_error_String"].Size = 300;
                oda.Open();
                oda.ExecuteNonQuery(CommandType.StoredProcedure, "c_error_get_string_and_ins_log", queryParameter2);
                oda.Close();
                errString = queryParameter2["p_error_String"].Value.ToString();
            }
        }
        #endregion

        /// <summary>
        /// 修改总检小结信息
        /// </summary>
        /// <param name="p_mc_detail_id">总检小结id</param>
        /// <param name="p_use_state_id">状态id</param>
        /// <param name="p_ksnameid">科室检查项目id</param>
        /// <param name="p_check_result">检查结果</param>
        /// <param name="p_advice">医生建议</param>
        /// <param name="p_place">位置</param>
        /// <param name="p_memo">备注</param>
        /// <param name="p_mc_hist_id">总检版本号</param>
        /// <param name="errString">错误信息</param>
        /// <param name="workID">工作人员编号</param>
        public void Upd_zj_mc_detail(int p_mc_detail_id, int p_use_state_id, int p_ksnameid,
            string p_check_result, string p_advice, int p_place, string p_memo, int p_mc_hist_id, ref string errString, int workID)
        {
            // Rows are addressed by p_mc_detail_id; p_mc_hist_id ties the change to a header
            // version.
            string flag = "0";
            QueryParameterCollection queryParameter = new QueryParameterCollection();
            queryParameter.Add("p_mc_detail_id", p_mc_detail_id, DbType.Int32);
            queryParameter.Add("p_modify_by", workID, DbType.Int32);
            queryParameter.Add("p_use_state_id", p_use_state_id, DbType.Int32);
            queryParameter.Add("p_ksnameid", p_ksnameid, DbType.Int32);
            // As with inserts, a null p_check_result, p_advice or p_memo throws on Trim before any
            // database work.
            queryParameter.Add("p_check_result", p_check_result.Trim(), DbType.String);
            queryParameter.Add("p_advice", p_advice.Trim(), DbType.String);
            queryParameter.Add("p_place", p_place, DbType.Int32);
            queryParameter.Add("p_memo", p_memo.Trim(), DbType.String);
            queryParameter.Add("p_mc_hist_id", p_mc_hist_id, DbType.Int32);
            queryParameter.Add("p_flag", flag, DbType.String);
            queryParameter["p_flag"].Direction = ParameterDirection.Output;
            queryParameter["p_flag"].Size = 100;
            oda.Open();
            // Only p_flag comes back; there is no wz copy on update.
            int count = oda.ExecuteNonQuery(CommandType.StoredProcedure, "upd_zj_mc_detail", queryParameter);
            flag = queryParameter["p_flag"].Value.ToString();
            oda.Close();
            //执行失败
            if (flag != "0")
            {
                QueryParameterCollection queryParameter2 = new QueryParameterCollection();
                queryParameter2.Add("p_error_code", flag, DbType.String);
                queryParameter2.Add("p_error_String", errString, DbType.String);
                queryParameter2.Add("p_worker_id", workID, DbType.Int32);
                queryParameter2["p_error_String"].Direction = ParameterDirection.Output;
                queryParameter2["p_error_String"].Size = 300;
                oda.Open();
                oda.ExecuteNonQuery(CommandType.StoredProcedure, "c_error_get_string_and_ins_log", queryParameter2);
                oda.Close();
                errString = queryParameter2["p_error_String"].Value.ToString();
            }
        }

        /// <summary>
        /// 删除总检小结信息
        /// </summary>
        /// <param name="p_mc_detail_id">总检小结id</param>
        /// <param name="errString">错误信息</param>
        /// <param name="workID">工作人员编号</param>
        public void Del_zj_mc_detail(int p_mc_detail_id, ref string errString, int workID)
        {
            // Deletion needs only the detail id; workID is used only if the error lookup runs.
            string flag = "0";
            QueryParameterCollection queryParameter = new QueryParameterCollection();
            queryParameter.Add("p_mc_detail_id", p_mc_detail_id, DbType.Int32);
            queryParameter.Add("p_flag", flag, DbType.String);
            queryParameter["p_flag"].Direction = ParameterDirection.Output;
            queryParameter["p_flag"].Size = 100;
            oda.Open();
            // A non-"0" flag from del_zj_mc_detail leads to the same message lookup as the other
            // writes.
            int count = oda.ExecuteNonQuery(CommandType.StoredProcedure, "del_zj_mc_detail", queryParameter);
            flag = queryParameter["p_flag"].Value.ToString();
            oda.Close();
            //执行失败
            if (flag != "0")
            {
                QueryParameterCollection queryParameter2 = new QueryParameterCollection();
                queryParameter2.Add("p_error_code", flag, DbType.String);
                queryParameter2.Add("p_error_String", errString, DbType.String);
                queryParameter2.Add("p_worker_id", workID, DbType.Int32);
                queryParameter2["p_error_String"].Direction = ParameterDirection.Output;
                queryParameter2["p_error_String"].Size = 300;
                oda.Open();
                oda.ExecuteNonQuery(CommandType.StoredProcedure, "c_error_get_string_and_ins_log", queryParameter2);
                oda.Close();
                errString = queryParameter2["p_error_String"].Value.ToString();
            }
        }
        #endregion

        #region 获取科室及科室名称

        /// <summary>
        /// Returns departments as rows with ksnameid, ksname and pym columns, filtered on
        /// note_type_id 8 and use_state_id 1 and ordered by window_place.
        /// </summary>
        public DataTable GetAllKsNameAndKsnameid()
        {
            // The aliases ksnameid and ksname rename item_id and item_name so that callers read
            // department columns from the table.
            string selectSql = "select xm_item.item_id ksnameid, xm_item.item_name ksname,pym from xm_item where xm_item.note_type_id=8 and xm_item.use_state_id=1 order by window_place";
            QueryParameterCollection externalParameter = new QueryParameterCollection();
            DataSet 临时ds = new DataSet();
            oda.Open();
            // No parameters are added above, so Count is 0 and the parameterless ExecuteDataset
            // overload runs.
            if (externalParameter.Count > 0)
            {
                临时ds = oda.ExecuteDataset(CommandType.Text, selectSql, externalParameter);
            }
            else
            {
                临时ds = oda.ExecuteDataset(CommandType.Text, selectSql);
            }
            oda.Close();
            // Only the first table of the dataset is returned; an empty result still yields a
            // table with no rows.
            return 临时ds.Tables[0];

        }

        #endregion

        #region 获取常见建议

        //使用在连续添加和修改时使用
        public DataTable GetAdviceByKsnameidAndCheckResult(int item_id, string familiar_check_result)
        {
            // Both conditions are exact matches, so the advice is found only when the check result
            // text equals FAMILIAR_CHECK_RESULT character for character.
            string selectSql = "select  ADVICE , DIRECTION_MEDICINE from zj_m_advice where ITEM_ID = :item_id and FAMILIAR_CHECK_RESULT = :familiar_check_result";
            QueryParameterCollection externalParameter = new QueryParameterCollection();
            externalParameter.Add("item_id", item_id, DbType.Int32);
            externalParameter.Add("familiar_check_result", familiar_check_result, DbType.String);
            DataSet 临时ds = new DataSet();
            oda.Open();
            // Two parameters are added, so Count is 2 and the parameter overload runs with the
            // bind values.
            if (externalParameter.Count > 0)
            {
                临时ds = oda.ExecuteDataset(CommandType.Text, selectSql, externalParameter);
            }
            else
            {
                临时ds = oda.ExecuteDataset(CommandType.Text, selectSql);
            }
            oda.Close();
            return 临时ds.Tables[0];
        }

        //使用在下拉框时按照不同的匹配码筛选时
        public DataTable GetM_AdviceByKSnameIdAndPym(int item_id, string pym)
        {
            // The PYM filter uses LIKE with the pattern built below; ITEM_ID is returned as
            // KSNAMEID to match the department columns of GetAllKsNameAndKsnameid.
            string selectSql = "select  FAMILIAR_CHECK_RESULT , M_ADVICE_ID ,ITEM_NAME, ITEM_ID as KSNAMEID, ADVICENAME,ADVICE , ITEM_NAME,MEMO,ADVICE_TYPE_ID,USE_STATE_ID,place,KEY from v_zj_m_advice where ITEM_ID = :item_id and PYM like:pym";
            QueryParameterCollection externalParameter = new QueryParameterCollection();
            externalParameter.Add("item_id", item_id, DbType.Int32);
            // The code is upper-cased and wrapped in %, so "ab" becomes "%AB%" and matches any PYM
            // containing AB; an empty pym gives "%%", which matches every non-null PYM. A null pym
            // throws on ToUpper.
            externalParameter.Add("pym", "%" + pym.ToUpper() + "%", DbType.String);
            DataSet 临时ds = new DataSet();
            oda.Open();
            if (externalParameter.Count > 0)
            {
                临时ds = oda.ExecuteDataset(CommandType.Text, selectSql, externalParameter);
            }
            else
            {
                临时ds = oda.ExecuteDataset(CommandType.Text, selectSql);
            }
            oda.Close();
            return 临时ds.Tables[0];
        }


        //使用在下拉框时按照不同的匹配码筛选时
        public DataTable GetM_AdviceByKSnameIdAndPym_ZYB(int item_id, string pym)
        {
            // Identical to GetM_AdviceByKSnameIdAndPym except that it reads from
            // v_zj_m_advice_zyb; the same "%CODE%" pattern and column list apply.
            string selectSql = "select  FAMILIAR_CHECK_RESULT , M_ADVICE_ID ,ITEM_NAME, ITEM_ID as KSNAMEID, ADVICENAME,ADVICE , ITEM_NAME,MEMO,ADVICE_TYPE_ID,USE_STATE_ID,place,KEY from v_zj_m_advice_zyb where ITEM_ID = :item_id and PYM like:pym";
            QueryParameterCollection externalParameter = new QueryParameterCollection();
            externalParameter.Add("item_id", item_id, DbType.Int32);
            externalParameter.Add("pym", "%" + pym.ToUpper() + "%", DbType.String);
            DataSet 临时ds = new DataSet();
            oda.Open();
            if (externalParameter.Count > 0)
            {
                临时ds = oda.ExecuteDataset(CommandType.Text, selectSql, externalParameter);
            }
            else
            {
                临时ds = oda.ExecuteDataset(CommandType.Text, selectSql);
            }
            oda.Close();
            return 临时ds.Tables[0];
        }
        #endregion
    }
}
