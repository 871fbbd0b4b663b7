/*
 * Integration tests that drive the business classes against a live database and check their
 * returned values, the rows they write, and the messages they leave in the ref error string. Rows
 * a BF class doesn't create are seeded with raw SQL through QueryBF. Fresh keys come from NewId,
 * and names get a Unique suffix, so that lookups and duplicate checks match only the rows a test
 * makes. Shared helpers build fixtures: SiteItem adds master items, Summary adds department
 * summaries, and PostReport feeds the local web API server that the two report tests start. Most
 * tests depend on call order: a repeated insert, cancel or delete only reaches its duplicate or
 * missing-record branch after the first call has succeeded.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using CheckUpBE;
using CheckUpBF;
using Xunit;

public class ResultsMainCheckTests
{
    /// <summary>
    /// Appends the first six hex digits of a new GUID; the "N" format has no dashes, so "封面"
    /// becomes "封面" plus six hex characters.
    /// </summary>
    static string Unique(string s) { return s + Guid.NewGuid().ToString("N").Substring(0, 6); }
    /// <summary>
    /// Passes the bounds 100000 and 800000 to Ids.Draw; tests negate a drawn value to get a key
    /// that lies outside those bounds.
    /// </summary>
    static int NewId() { return Ids.Draw(100000, 800000); }

    [Fact]
    public void A_department_summary_is_saved_with_its_lines()
    {
        // reg serves only as the key that ties the summary rows together; no registration row is
        // inserted.
        int reg = NewId();
        string err = "";
        // Insert returns 0 and reports through err; the same err is reused by every later step, so
        // an early failure shows up in the checks that follow.
        Assert.Equal(0, new Tj_ks_summaryBF().Insert(new Tj_ks_summaryBE { Item_id = 7, Reg_id = reg, Create_by = 1, Modify_by = 1 }, ref err, 1));
        Assert.Equal(0, new Tj_ks_summary_hstBF().Insert(new Tj_ks_summary_hstBE { Item_id = 7, Reg_id = reg, Create_by = 1 }, ref err, 1));
        var q = new QueryBF();
        // Insert doesn't hand back the summary id, so it is read back by reg, which holds only
        // this one summary.
        int sid = q.GetInt("select ks_summary_id from tj_ks_summary where reg_id = " + reg);

        var lines = new Tj_ks_sumary_detailBF();
        // The flag is looked up by its name; the check below expects it to be stored as 2, which
        // the numeric column yields as a decimal.
        int flag = lines.GetCheck_Result_Flag_IDByName("异常");
        // The content is padded with spaces, and the stored sum_content is expected trimmed.
        lines.Insert(new Tj_ks_sumary_detailBE { Ks_summary_id = sid, Sum_content = " 血压偏高 ", Is_abnormity = flag, Create_by = 1, Modify_by = 1 }, ref err, 1);
        Assert.Equal("", err);
        // Single fails on zero or several lines, so this also proves one Insert writes exactly one
        // detail line.
        DataRow line = lines.GetAll().Select("ks_summary_id = " + sid).Single();
        Assert.Equal("血压偏高", line["sum_content"]);
        Assert.Equal(2m, line["is_abnormity"]);

        var summary = new Tj_ks_summaryBF();
        summary.Delete(new Tj_ks_summaryBE { Ks_summary_id = sid }, ref err, 1);
        Assert.Equal("", err);
        Assert.Equal(0, summary.GetDateByID(sid).Rows.Count);
        // Deleting the same id a second time sets "记录不存在" instead of passing silently.
        summary.Delete(new Tj_ks_summaryBE { Ks_summary_id = sid }, ref err, 1);
        Assert.Equal("记录不存在", err);
    }

    [Fact]
    public void A_summary_line_needs_its_summary()
    {
        string err = "";
        // A negated id matches no summary, so the detail insert is refused with "记录不存在".
        new Tj_ks_sumary_detailBF().Insert(new Tj_ks_sumary_detailBE { Ks_summary_id = -NewId(), Sum_content = "无", Create_by = 1 }, ref err, 1);
        Assert.Equal("记录不存在", err);
    }

    [Fact]
    public void Advice_types_are_kept_with_unique_names()
    {
        var bf = new Zj_advice_typeBF();
        string err = "";
        // The unique name means the duplicate-name branch trips only on the second Insert below.
        var bean = new Zj_advice_typeBE { Advice_type_name = Unique("饮食建议"), Create_by = 1, Use_state_id = 1, Can_del = 1, Is_show = 1 };
        bf.Insert(bean, ref err, 1);
        Assert.Equal("", err);
        DataRow row = bf.GetAll().Select("advice_type_name = '" + bean.Advice_type_name + "'").Single();
        // User id 1 resolves to "系统管理员" here and in every later check on a creator or doctor name.
        Assert.Equal("系统管理员", row["create_by_name"]);
        // The id is copied back so that the repeat Insert, UpDate, UpDatePlace and Delete all
        // target the stored row.
        bean.Advice_type_id = Convert.ToInt32(row["advice_type_id"]);

        bf.Insert(bean, ref err, 1);
        Assert.Equal("名称已存在", err);

        // err is reset because the rejected Insert left it set, and the next check must see only
        // UpDate's outcome.
        err = "";
        bean.Advice_type_name += "改"; bean.Modify_by = 1;
        bf.UpDate(bean, ref err, 1);
        Assert.Equal("", err);
        Assert.Equal(bean.Advice_type_name, bf.GetDateByID(bean.Advice_type_id).Rows[0]["advice_type_name"]);
        // UpDatePlace returns true while the row exists and false once Delete has removed it.
        Assert.True(bf.UpDatePlace(bean.Advice_type_id, 9, 1));
        bf.Delete(bean, ref err, 1);
        Assert.Equal("", err);
        Assert.False(bf.UpDatePlace(bean.Advice_type_id, 9, 1));
    }

    [Fact]
    public void Report_settings_are_read_by_their_type_name()
    {
        string type = Unique("封面");
        string err = "";
        var types = new Report_setting_typeBF();
        types.Insert(new Report_setting_typeBE { Setting_type_name = type, Place = 1 }, ref err, 1);
        Assert.Equal("", err);
        // The type id is recovered from GetAll through the unique name, because Insert doesn't
        // return it.
        int typeId = Convert.ToInt32(types.GetAll().Select("setting_type_name = '" + type + "'").Single()["report_setting_type_id"]);

        var bf = new Report_settingBF();
        bf.Insert(new Report_settingBE { Title = "医院名称", Value = "体检中心", Report_setting_type_id = typeId }, ref err, 1);
        Assert.Equal("", err);
        // The setting is found through its type's name and its title, not through either id.
        Assert.Equal("体检中心", bf.GetDateBysetting_type_nameAndTitle(type, "医院名称").Rows.Cast<DataRow>().Single()["value"]);

        // A different Place doesn't help: the same name is still rejected.
        types.Insert(new Report_setting_typeBE { Setting_type_name = type, Place = 2 }, ref err, 1);
        Assert.Equal("名称已存在", err);
    }

    [Fact]
    public void A_joined_main_check_rule_keeps_its_items()
    {
        var bf = new ZJ_JoinMainCheckBF();
        string err = "";
        string name = Unique("血脂组合");
        // On success InsOrUpdate_Main returns the new rule id, which must be positive.
        int id = bf.InsOrUpdate_Main(1, 1, 1, 30, "血脂偏高", "低脂饮食", "少油少盐", "", "", ref err, 1, 0, name, 1, 31, "总胆固醇", "检验科");
        Assert.Equal("", err);
        Assert.True(id > 0);
        // Ins_Detail reports by its return value, where "" means success.
        Assert.Equal("", bf.Ins_Detail(id, 31, "总胆固醇", 30, "检验科", "↑", "偏高"));
        DataRow row = bf.GetMainAndDetail().Select("joinmaincheck_id = " + id).Single();
        // itemStateCN joins the item name "总胆固醇" with the state text "偏高".
        Assert.Equal("总胆固醇偏高", row["itemStateCN"]);

        // Reusing the name returns 0 rather than an id and sets "名称已存在".
        Assert.Equal(0, bf.InsOrUpdate_Main(1, 1, 1, 30, "", "", "", "", "", ref err, 1, 0, name, 1, 31, "", ""));
        Assert.Equal("名称已存在", err);

        // The first delete returns ""; once no rows remain, the same call returns "E0002".
        Assert.Equal("", bf.Del_MainAndDetail(id));
        Assert.Equal(0, bf.GetJoinMainCheckDetailList(id).Rows.Count);
        Assert.Equal("E0002", bf.Del_MainAndDetail(id));
    }

    [Fact]
    public void A_handed_out_main_check_belongs_to_its_doctor_until_taken_back()
    {
        var bf = new ZJ_SplitBF();
        var q = new QueryBF();
        int reg = NewId();
        // A client and a registration are seeded directly; the barcode "S"+reg comes back later as
        // 预约单号.
        q.execSql("insert into kh_client(cid, name) values (" + reg + ", '初审客户')");
        q.execSql("insert into tj_regist(reg_id, cid, barcode) values (" + reg + ", " + reg + ", 'S" + reg + "')");
        // Hands the registration to worker 1 for first review.
        Assert.Equal("", bf.splited_chuShen(reg, 1, 1, 1));
        Assert.Equal("系统管理员", bf.GetConfrimSplitedInfo(reg).Rows[0]["real_name"]);
        Assert.Equal("系统管理员", Assert.Single(bf.GetChuShen_Splited(" and t.reg_id = " + reg).Rows.Cast<DataRow>())["分配医生"]);
        Assert.Equal("", bf.ExtractSplited(reg, 1));
        // A second worker is refused with the forced-assignment message, so the database in use
        // has forced assignment switched on.
        Assert.Equal("系统开启了强制分配，此预约单号没有分配给你，不能操作！", bf.ExtractSplited(reg, 2));

        // Cancelling moves the registration back to the unassigned list; a second cancel finds
        // nothing assigned and returns the failure text.
        Assert.Equal("", bf.Cacel_Split(reg, 1));
        Assert.Equal("S" + reg, Assert.Single(bf.GetChuShen_NotSplit(" and t.reg_id = " + reg).Rows.Cast<DataRow>())["预约单号"]);
        Assert.Empty(bf.GetChuShen_Splited(" and t.reg_id = " + reg).Rows);
        Assert.Equal("分配操作失败,请联系管理员！", bf.Cacel_Split(reg, 1));

        Assert.Equal("", bf.splited_chuShen(reg, 1, 1, 1));
        // Once the record is marked as extracted, cancelling the assignment is refused.
        Assert.Equal("", bf.upd_splited_Extract(reg, 1));
        Assert.Equal("此记录已经提取，不能再取消分配", bf.Cacel_Split(reg, 1));

        // Each key is fresh; the inserts below chain worker to group, role, function, form and
        // save button, which is what places the doctor among the reviewers.
        int doctor = NewId(), group = NewId(), role = NewId(), fn = NewId(), form = NewId(), button = NewId();
        q.execSql("insert into jb_worker_lst(worker_id, worker_name, real_name, group_id) values (" + doctor + ", 'zj" + doctor + "', '王医生', " + group + ")");
        q.execSql("insert into jb_wk_group_role(group_id, role_id) values (" + group + ", " + role + ")");
        q.execSql("insert into jb_wk_role_lst(role_id, role_name) values (" + role + ", '复审医生')");
        q.execSql("insert into jb_worker_role_function(role_id, function_id) values (" + role + ", " + fn + ")");
        q.execSql("insert into jb_function_lst(function_id, function_name, frm_name) values (" + fn + ", '总检', 'FrmCheckMain')");
        q.execSql("insert into jb_ctrl_model(ctrl_mdl_id, name_on_ctrl, ctrl_name) values (" + form + ", 'FrmCheckMain', 'FrmCheckMain')");
        q.execSql("insert into jb_ctrl_model(ctrl_mdl_id, name_on_ctrl, ctrl_name, father) values (" + button + ", '保存', 'btnSave', " + form + ")");
        q.execSql("insert into jb_fun_ctrl(fun_ctrl_id, function_id, ctrl_mdl_id) values (" + button + ", " + fn + ", " + button + ")");
        // pym comes back as "WYS" for the inserted real_name.
        Assert.Equal("WYS", bf.GetFuShenWorkerList().Select("worker_id = " + doctor).Single()["pym"]);
        // The same role chain doesn't place the doctor in the first-review list.
        Assert.Empty(bf.GetChuShenWorkerList().Select("worker_id = " + doctor));
    }

    [Fact]
    public void Medical_advice_is_added_and_changed()
    {
        var bf = new ZJ_Medical_AdviceBF();
        string err = "";
        // Insert returns the new advice id, which Update and the lookup below use.
        int id = bf.Insert(Unique("多饮水"), ref err, 1);
        Assert.Equal("", err);
        bf.Update(id, "多饮水，少熬夜", ref err, 1);
        Assert.Equal("", err);
        Assert.Equal("多饮水，少熬夜", bf.GetAll().Select("zj_medical_advice_id = " + id).Single()["medical_advice"]);
        // A negated id matches no row, so Update sets "记录不存在".
        bf.Update(-id, "无", ref err, 1);
        Assert.Equal("记录不存在", err);
    }

    [Fact]
    public void An_illness_keeps_unique_name_and_number_and_takes_over_an_alias()
    {
        var bf = new Report_m_iilsBF();
        var q = new QueryBF();
        int type = NewId();
        // The illness type is seeded directly because Insert needs an existing Ills_type_id.
        q.execSql("insert into report_m_iils_type(ills_type_id, ills_type_name) values (" + type + ", '慢性病')");
        string err = "";
        var a = new Report_m_iilsBE { Ills_name = Unique("高血压"), Ills_Number = Unique("I10"), Ills_type_id = type, Group_use = 1, Sicken_rate = 0.25m, Jbjy = "低盐饮食" };
        bf.Insert(a, ref err, 1);
        Assert.Equal("", err);
        // The id is looked up by the unique number, since Insert doesn't return it.
        a.Report_m_iils_id = Convert.ToInt32(bf.GetIllIdAndNameByNumber(a.Ills_Number).Rows[0]["report_m_iils_id"]);
        DataRow saved = bf.GetAll().Select("report_m_iils_id = " + a.Report_m_iils_id).Single();
        // Sicken_rate reads back as the decimal 0.25, and Jbjy reads back under the column name
        // advice.
        Assert.Equal(0.25m, saved["sicken_rate"]);
        Assert.Equal("低盐饮食", saved["advice"]);

        // The same name is rejected even with a new number.
        bf.Insert(new Report_m_iilsBE { Ills_name = a.Ills_name, Ills_Number = Unique("X"), Ills_type_id = type }, ref err, 1);
        Assert.Equal("疾病名称已经存在，请重新输入！", err);
        err = "";
        // err was reset, so this message comes from the duplicate number alone, even under a new
        // name.
        bf.Insert(new Report_m_iilsBE { Ills_name = Unique("糖尿病"), Ills_Number = a.Ills_Number, Ills_type_id = type }, ref err, 1);
        Assert.Equal("疾病编码已经存在，请重新输入！", err);

        err = "";
        var b = new Report_m_iilsBE { Ills_name = Unique("高血压病"), Ills_type_id = type, Jbjy = "按时服药" };
        // InsertForMainCheck returns the new id and accepts an illness without a number.
        b.Report_m_iils_id = bf.InsertForMainCheck(b, ref err, 1);
        Assert.Equal("", err);
        // The model returned for main check is indexed by Chinese field names, for example 疾病名称
        // and 疾病建议.
        Assert.Equal(b.Ills_name, bf.GetIllModleForMainCheckByIll_Id(b.Report_m_iils_id)["疾病名称"]);
        Assert.Equal("按时服药", bf.GetIllModleForMainCheckByIll_Id(b.Report_m_iils_id)["疾病建议"]);

        string alias = Unique("血压高");
        // The alias is attached first to a and then to b; afterwards the alias table yields only
        // b's id, so the second call moves the alias instead of adding a second row.
        bf.InsertDeleteIllOther(alias, a.Report_m_iils_id, a.Ills_name, 1, "admin");
        bf.InsertDeleteIllOther(alias, b.Report_m_iils_id, b.Ills_name, 1, "admin");
        Assert.Equal(b.Report_m_iils_id.ToString(), q.GetScalar("select report_m_iils_id from report_m_iils_detial where detial_name = '" + alias + "'"));
    }

    [Fact]
    public void A_follow_up_registration_is_added_for_a_member()
    {
        int member = NewId();
        new QueryBF().execSql("insert into wz_hyb(wz_hyb_id, name) values (" + member + ", '张三')");
        // Returns the new registration id for an existing member.
        int id = new Wz_gyxmBF().Ins_wz_hy_reg(member, 1);
        Assert.True(id > 0);
        // The stored jglx is expected to be 1243.
        Assert.Equal(1243, new QueryBF().GetInt("select jglx from wz_hy_reg where wz_hy_reg_id = " + id + " and wz_hyb_id = " + member));
        // A negated member id matches no member, and the call returns 0 instead of an id.
        Assert.Equal(0, new Wz_gyxmBF().Ins_wz_hy_reg(-member, 1));
    }

    [Fact]
    public void A_main_check_keeps_its_findings_diagnoses_and_versions()
    {
        var bf = new Zj_main_checkBF();
        int reg = NewId();
        string mc = "", hst = "", err = "";
        // The main-check id and its history id come back through the ref strings; a second call
        // for the same reg is refused.
        bf.Ins_zj_main_check(1, ref mc, ref hst, reg, 1, "初审", ref err, 1);
        Assert.Equal("", err);
        int mcId = int.Parse(mc), hstId = int.Parse(hst);
        bf.Ins_zj_main_check(1, ref mc, ref hst, reg, 1, "初审", ref err, 1);
        Assert.Equal("该登记已有总检记录", err);

        err = "";
        // The "▲" mark selects this finding: GetSinglAdvicedByReg_id returns only it, with its
        // padded result trimmed.
        bf.Ins_zj_mc_detail2("血压", mcId, 1, 11052, " Ⅰ级高血压 ", "低盐饮食", "", hstId, ref err, 1, "▲");
        bf.Ins_zj_mc_detail2("血常规", mcId, 1, 11060, "白细胞偏高", "复查", "", hstId, ref err, 1, "");
        Assert.Equal("", err);
        // The name passed in is echoed back in the NAME column.
        Assert.Equal(2, bf.GetAdvicedByReg_id(reg, "张三").Rows.Count);
        DataRow marked = bf.GetSinglAdvicedByReg_id(reg, "张三").Rows.Cast<DataRow>().Single();
        Assert.Equal("Ⅰ级高血压", marked["CHECK_RESULT"]);
        Assert.Equal("张三", marked["NAME"]);

        // The registration gets cid equal to reg, so GetAdvice_HstByCid(reg) finds it; its barcode
        // "B"+reg comes back as 体检号.
        new QueryBF().execSql("insert into tj_regist(reg_id, cid, barcode) values (" + reg + ", " + reg + ", 'B" + reg + "')");
        DataRow past = bf.GetAdvice_HstByCid(reg).Select("检查结果 = 'Ⅰ级高血压'").Single();
        Assert.Equal("系统管理员", past["初审医生"]);
        Assert.Equal("B" + reg, past["体检号"]);

        bf.Ins_zj_mc_diagnose(mcId, "", "高血压病", 1, 30, "遵医嘱服药", ref err, 1, "一月后复查血压");
        Assert.Equal("", err);
        // A diagnosis saved with recheck text reads back with ISRECHECK true.
        Assert.True((bool)bf.Getzj_mc_diagnoseByReg_id(reg).Rows[0]["ISRECHECK"]);

        // The update writes a new history version, whose id must differ from the first one; the
        // state is saved as 2.
        string hst2 = bf.Upd_zj_main_check(mcId, reg, 2, 1, 0, 1, "终审", ref err, 1);
        Assert.Equal("", err);
        Assert.NotEqual(hstId.ToString(), hst2);
        Assert.Equal(2m, bf.GetMainCheck(reg).Rows[0]["MAIN_CHECK_STATE_ID"]);

        bf.Delete_zj_kh_all(reg, ref err, 1);
        Assert.Equal("", err);
        Assert.Equal(0, bf.GetMainCheck(reg).Rows.Count);
        // Once everything is deleted, GetAdvicedByReg_id returns null rather than an empty table.
        Assert.Null(bf.GetAdvicedByReg_id(reg, "张三"));
        // Deleting again sets "记录不存在".
        bf.Delete_zj_kh_all(reg, ref err, 1);
        Assert.Equal("记录不存在", err);
    }

    [Fact]
    public void A_department_result_has_one_common_advice_which_a_doctor_can_copy()
    {
        var bf = new Zj_main_checkBF();
        int ks = NewId();
        string result = Unique("脂肪肝"), err = "";
        // A common advice is keyed by department and check result; a second insert for the same
        // pair is refused.
        bf.Ins_zj_m_advice(1, 1, 1, ks, result, "脂肪肝", "控制饮食，增加运动", "", "1", ref err, 1);
        Assert.Equal("", err);
        DataRow advice = bf.GetM_AdviceByKsNameId(ks, result).Rows.Cast<DataRow>().Single();
        Assert.Equal("控制饮食，增加运动", advice["ADVICE"]);
        Assert.Equal("控制饮食，增加运动", bf.GetAdviceByKsNameiAndErrCheckResult(ks, result));
        int adviceId = Convert.ToInt32(advice["M_ADVICE_ID"]);

        bf.Ins_zj_m_advice(1, 1, 1, ks, result, "脂肪肝", "另一条", "", "1", ref err, 1);
        Assert.Equal("该检查结果已有建议", err);

        int doctor = NewId();
        bf.InsertMAdvicePersonFromCommon(doctor, adviceId.ToString(), 1, ref err);
        Assert.Equal("", err);
        // Copying the same advice twice still leaves one personal row, and that advice drops out
        // of the not-yet-copied list.
        bf.InsertMAdvicePersonFromCommon(doctor, adviceId.ToString(), 1, ref err);
        Assert.Equal(result, bf.GetAllM_Advice_P(doctor).Rows.Cast<DataRow>().Single()["FAMILIAR_CHECK_RESULT"]);
        Assert.Empty(bf.GetAllM_AdviceNotInPerson(doctor).Select("M_ADVICE_ID = " + adviceId));
        // The named row holds the advice name in column 0 and the advice text in column 1.
        DataRow named = new ZJ_JoinMainCheckBF().GetAdviceNameByKsIdAndCheckResult(ks, result).Rows[0];
        Assert.Equal("脂肪肝", named[0]);
        Assert.Equal("控制饮食，增加运动", named[1]);

        bf.Del_zj_m_advice(adviceId, ref err, 1);
        Assert.Equal("", err);
        bf.Del_zj_m_advice(adviceId, ref err, 1);
        Assert.Equal("记录不存在", err);
    }

    static string PostReport(DataRow set, string userId, string status, string pdf)
    {
        // The anonymous object serializes to the property names userId, status and pdf; pdf may be
        // null.
        string json = Newtonsoft.Json.JsonConvert.SerializeObject(new { userId, status, pdf });
        // The URL and the credentials come from the config row, so editing the row changes what is
        // sent.
        return CommonAccess.WebApiHelper.HttpApiAuth("http://" + set["DATA_PATH"] + "/api/HealthManager/UploadReport", json, "post", set["DATA_USER"].ToString(), set["DATA_PWD"].ToString());
    }

    [Fact]
    public void Merged_liver_gallbladder_reports_are_read_from_their_web_api()
    {
        var bf = new GanZhenBF();
        DataTable set = bf.GetWebApiConfig();
        // The first configured row supplies the address and the credentials that the local API
        // server is started with; the using block stops that server at the end.
        DataRow s = set.Rows[0];
        using (new WebApi.GanZhenApiServer(s["DATA_PATH"].ToString(), s["DATA_USER"].ToString(), s["DATA_PWD"].ToString()))
        {
            string id = Unique("GZ");
            PostReport(s, id, "已合并", "JVBERi0xLjQ=");
            DataTable result = null;
            // Status is asked for one posted id and one unknown id, and only the posted one comes
            // back as a row.
            Assert.Equal("", bf.GetPersonalReportStatus(set, new List<string> { id, Unique("GZ") }, 1, ref result));
            Assert.Equal("已合并", result.Rows.Cast<DataRow>().Single()["status"]);
            // GetMergedPDF returns the stored payload prefixed with "文件流:".
            Assert.Equal("文件流:JVBERi0xLjQ=", bf.GetMergedPDF(set, new GetMergedPDFInput { userId = id }, 1));
        }
    }

    [Fact]
    public void Merged_reports_not_had_from_the_web_api_are_told()
    {
        var bf = new GanZhenBF();
        DataTable set = bf.GetWebApiConfig();
        DataRow s = set.Rows[0];
        using (new WebApi.GanZhenApiServer(s["DATA_PATH"].ToString(), s["DATA_USER"].ToString(), s["DATA_PWD"].ToString()))
        {
            string id = Unique("GZ");
            // The report is posted without a payload, so the merged PDF is reported as not yet
            // generated.
            PostReport(s, id, "合并中", null);
            Assert.Equal("此人报表路径未生成", bf.GetMergedPDF(set, new GetMergedPDFInput { userId = id }, 1));
            Assert.Equal("API错误：无此人报表", bf.GetMergedPDF(set, new GetMergedPDFInput { userId = id + "X" }, 1));
            DataTable result = null;
            // When no id is known, "没有返回记录" is returned and result stays null.
            Assert.Equal("没有返回记录", bf.GetPersonalReportStatus(set, new List<string> { id + "X" }, 1, ref result));
            Assert.Null(result);

            // Only the copy in the table changes; the server still expects the password it started
            // with, so the call fails and writes one log row naming the id.
            s["DATA_PWD"] = "wrong";
            Assert.StartsWith("接口调用前的错误", bf.GetPersonalReportStatus(set, new List<string> { id }, 1, ref result));
            Assert.Equal(1, new QueryBF().GetInt("select count(*) from jb_log where content_before_operate like '%GetPersonalReportStatus)错误日志%" + id + "%'"));
        }
    }

    // A site's master item (general check and its measurements), added once.
    static int SiteItem(string name, int father)
    {
        var q = new QueryBF();
        // nvl turns "no item of that name" into 0, and min picks the lowest id if several exist.
        int id = q.GetInt("select nvl(min(item_id), 0) from xm_item where item_name = '" + name + "'");
        // The assignment inside the SQL text stores the new id in id before the method returns it;
        // father 0 is used for top-level items.
        if (id == 0) q.execSql("insert into xm_item(item_id, item_name, father) values (" + (id = NewId()) + ", '" + name + "', " + father + ")");
        return id;
    }

    static void Summary(int reg, int ks, params string[] abnormal)
    {
        var q = new QueryBF();
        // Each call adds one summary for department ks and client reg under a fresh key.
        int sid = NewId();
        q.execSql("insert into tj_ks_summary(ks_summary_id, item_id, reg_id) values (" + sid + ", " + ks + ", " + reg + ")");
        // A normal line "未见异常" with is_abnormity 1 always sits at place 0.
        q.execSql("insert into tj_ks_sumary_detail(ks_sumary_detail_id, ks_summary_id, sum_content, is_abnormity, place) values (" + NewId() + ", " + sid + ", '未见异常', 1, 0)");
        // Each abnormal text follows with is_abnormity 2 at places 1, 2 and so on, so two texts
        // give three lines at places 0 to 2.
        for (int i = 0; i < abnormal.Length; i++)
            q.execSql("insert into tj_ks_sumary_detail(ks_sumary_detail_id, ks_summary_id, sum_content, is_abnormity, place) values (" + NewId() + ", " + sid + ", '" + abnormal[i] + "', 2, " + (i + 1) + ")");
    }

    [Fact]
    public void A_clients_check_results_are_read_with_department_flag_range_and_doctor()
    {
        var q = new QueryBF();
        int reg = NewId(), ks = NewId(), item = NewId();
        q.execSql("insert into tj_regist(reg_id, cid, barcode) values (" + reg + ", " + reg + ", 'B" + reg + "')");
        q.execSql("insert into xm_item(item_id, item_name, window_place) values (" + ks + ", '内科', 1)");
        q.execSql("insert into xm_item(item_id, item_name, father, window_place, unit) values (" + item + ", '心率', " + ks + ", 2, '次/分')");
        // Result 110 against the range 60 to 100 with flag 3 must read back as "偏高", the range as
        // "60.00-100.00", and modify_by 1 as the doctor's name.
        q.execSql("insert into tj_check_item(check_item_id, reg_id, item_id, item_type_id, check_rusult, check_result_flag_id, result_state, is_checked, down, up, modify_by, is_pay) values ("
            + NewId() + ", " + reg + ", " + item + ", 1, '110', 3, '↑', 1, 60, 100, 1, 0)");
        DataRow row = new Tj_ClientCheckBF().GetKhKsCheckItem(reg).Rows.Cast<DataRow>().Single();
        Assert.Equal("内科", row["ksname"]);
        Assert.Equal("偏高", row["check_result_flag_name"]);
        Assert.Equal("60.00-100.00", row["DownAndUp"]);
        Assert.Equal("系统管理员", row["real_name"]);
        Assert.True((bool)row["CHECKED"]);
    }

    [Fact]
    public void Without_saved_findings_the_main_check_draws_them_from_abnormal_summaries()
    {
        var bf = new Zj_main_checkBF();
        int reg = NewId(), ks = NewId();
        new QueryBF().execSql("insert into xm_item(item_id, item_name, window_place) values (" + ks + ", '彩超室', 3)");
        string result = Unique("脂肪肝"), err = "";
        bf.Ins_zj_m_advice(1, 1, 1, ks, result, "脂肪肝", "控制饮食", "", "1", ref err, 1);
        // No findings are saved, so the single drawn row comes from the abnormal summary line,
        // with the normal line left out, and takes its advice from the common advice for that
        // department and result.
        Summary(reg, ks, result);
        DataRow row = bf.GetAdviceByReg_id(reg).Rows.Cast<DataRow>().Single();
        Assert.Equal("彩超室", row["ITEM_NAME"]);
        Assert.Equal(result, row["CHECK_RESULT"]);
        Assert.Equal("控制饮食", row["ADVICE"]);

        // A raised blood pressure of the general check adds its own finding.
        var q = new QueryBF();
        // The general check item and its pressure items are shared master rows that SiteItem
        // creates only once.
        int general = SiteItem("一般检查", 0);
        q.execSql("insert into tj_regist(reg_id) values (" + reg + ")");
        q.execSql("insert into tj_check_item(check_item_id, reg_id, item_id, check_rusult) values (" + NewId() + ", " + reg + ", " + SiteItem("收缩压", general) + ", '165')");
        q.execSql("insert into tj_check_item(check_item_id, reg_id, item_id, check_rusult) values (" + NewId() + ", " + reg + ", " + SiteItem("舒张压", general) + ", '95')");
        // Pressures of 165 and 95 add a finding named 血压, whose KSNAMEID, read as a decimal, is
        // the general check item.
        DataRow pressure = bf.GetAdviceByReg_id(reg).Select("ITEM_NAMES = '血压'").Single();
        Assert.Equal((decimal)general, pressure["KSNAMEID"]);
    }

    [Fact]
    public void Abnormal_lipids_that_no_finding_names_leave_the_drawn_findings_as_they_are()
    {
        var q = new QueryBF();
        int reg = NewId(), ks = NewId(), lab = SiteItem("化验室", 0);
        q.execSql("insert into xm_item(item_id, item_name, window_place) values (" + ks + ", '彩超室', 3)");
        Summary(reg, ks, Unique("脂肪肝"));
        q.execSql("insert into tj_regist(reg_id) values (" + reg + ")");
        foreach (string lipid in new[] { "总胆固醇", "甘油三酯" })
            q.execSql("insert into tj_check_item(check_item_id, reg_id, item_id, check_rusult, check_result_flag_id) values (" + NewId() + ", " + reg + ", " + SiteItem(lipid, lab) + ", '9.9', 3)");
        Assert.Equal("彩超室", new Zj_main_checkBF().GetAdviceByReg_id(reg).Rows.Cast<DataRow>().Single()["ITEM_NAME"]);
    }

    [Fact]
    public void Department_summaries_are_found_one_row_per_department_and_client()
    {
        var q = new QueryBF();
        int reg = NewId(), ks = NewId(), unit = NewId();
        q.execSql("insert into tt_groups(group_id, group_name) values (" + unit + ", '江南机械厂')");
        q.execSql("insert into kh_client(cid, ccode, name, pym) values (" + reg + ", 'C" + reg + "', '李四', 'LS')");
        q.execSql("insert into kh_client_info(cid, group_id) values (" + reg + ", " + unit + ")");
        q.execSql("insert into tj_regist(reg_id, cid, barcode, reg_age) values (" + reg + ", " + reg + ", 'B" + reg + "', 40)");
        q.execSql("insert into xm_item(item_id, item_name) values (" + ks + ", '外科')");
        Summary(reg, ks, "甲状腺结节", "脂肪瘤");
        // The filters match the client's pym, barcode and unit; the three summary lines fold into
        // one row.
        DataRow row = new ksSumQueryBF().GetSum(ks.ToString(), "L", "B" + reg, unit.ToString(), "", "", "", "", "", "").Rows.Cast<DataRow>().Single();
        Assert.Equal("李四", row["姓名"]);
        Assert.Equal("江南机械厂", row["所属单位"]);
        // Each abnormal line appears in 小结 right after a "]" and followed by "\n".
        Assert.Contains("]甲状腺结节\n", row["小结"].ToString());
        Assert.Contains("]脂肪瘤\n", row["小结"].ToString());
        // Text that no summary line contains gives an empty table.
        Assert.Empty(new ksSumQueryBF().GetSum(ks.ToString(), "", "B" + reg, "", "", "", "", "", "", "瘤瘤").Rows);
    }

    [Fact]
    public void A_departments_items_are_read_for_the_doctor_the_history_and_the_workstation()
    {
        var q = new QueryBF();
        int cid = NewId(), reg1 = NewId(), reg2 = NewId(), ks = NewId(), item = NewId(), doctor = NewId();
        q.execSql("insert into jb_worker_lst(worker_id, worker_name, real_name) values (" + doctor + ", 'd" + doctor + "', '赵医生')");
        // Two registrations share one cid, so the history views see both visits.
        q.execSql("insert into tj_regist(reg_id, cid, barcode, check_times) values (" + reg1 + ", " + cid + ", 'A" + reg1 + "', 1)");
        q.execSql("insert into tj_regist(reg_id, cid, barcode, check_times) values (" + reg2 + ", " + cid + ", 'A" + reg2 + "', 2)");
        q.execSql("insert into tj_reg_time(reg_time_id, reg_id, check_state_id, time) values (" + NewId() + ", " + reg2 + ", 3, to_date('2026-03-02 09:00:00', 'yyyy-mm-dd hh24:mi:ss'))");
        q.execSql("insert into xm_item(item_id, item_name, window_place) values (" + ks + ", '眼科', 1)");
        q.execSql("insert into xm_item(item_id, item_name, father, window_place, is_important_flag) values (" + item + ", '视力', " + ks + ", 2, 1)");
        q.execSql("insert into tj_notcheckitemsamechecked(item_id) values (" + item + ")");
        q.execSql("insert into tj_check_item(check_item_id, reg_id, item_id, item_type_id, check_rusult, is_checked, is_giveup, modify_by) values ("
            + NewId() + ", " + reg1 + ", " + item + ", 1, '4.8', 1, 0, " + doctor + ")");
        q.execSql("insert into tj_check_item(check_item_id, reg_id, item_id, item_type_id, check_rusult, is_checked, is_giveup, is_aftercheck) values ("
            + NewId() + ", " + reg2 + ", " + item + ", 1, '', 0, 0, 1)");
        var bf = new Tj_ClientCheckBF();

        // Only reg2's pending item comes back, with IS_AFTERCHECK true, CHECKED false and the
        // item's importance flag.
        DataRow now = bf.GetKhKsCheckItem(reg2, ks, false).Rows.Cast<DataRow>().Single();
        Assert.True((bool)now["IS_AFTERCHECK"]);
        Assert.False((bool)now["CHECKED"]);
        Assert.Equal(1m, now["is_important_flag"]);

        // Only reg1's item was checked, so its "4.8" is the result shown for that visit.
        Assert.Equal("4.8", bf.GetKhCheckDataByCidAndKsnameId(cid, ks).Select("条码号 = 'A" + reg1 + "'").Single()["检查结果"]);
        DataTable history = bf.GetKHCheckLiShiItemDate(cid, ks);
        Assert.Equal(2, history.Rows.Count);
        Assert.Equal("赵医生", history.Select("体检号 = 'A" + reg1 + "'").Single()["检查人"]);

        DataRow station = bf.GetItemListByRegId(reg2).Rows.Cast<DataRow>().Single();
        // reg2's item appears at the workstation as not checked and special, with the inserted
        // time.
        Assert.Equal("未检", station["检查状态"]);
        Assert.Equal("是", station["特殊项目"]);
        Assert.Equal(new DateTime(2026, 3, 2, 9, 0, 0), station["检查时间"]);
        // The department counts as finished for reg1, whose item is checked, and not for reg2.
        Assert.False(bf.IsFinishedKs(reg2, ks));
        Assert.True(bf.IsFinishedKs(reg1, ks));
    }

    [Fact]
    public void The_result_the_conclusion_and_the_web_lists_draw_findings_until_some_are_saved()
    {
        var bf = new Zj_main_checkBF();
        int reg = NewId(), ks = NewId();
        new QueryBF().execSql("insert into xm_item(item_id, item_name, window_place) values (" + ks + ", '放射科', 4)");
        string result = Unique("肺纹理增粗"), err = "";
        bf.Ins_zj_m_advice(1, 1, 1, ks, result, "肺纹理增粗", "戒烟", "", "1", ref err, 1);
        Summary(reg, ks, result);
        // While nothing is saved, all three readers draw the same finding and advice from the
        // summary.
        foreach (DataTable drawn in new[] { bf.GetResultAndAdviceByReg_id(reg, null), bf.GetAdviceByReg_id_Jzlr(reg), bf.GetWebAdviceByReg_id(reg) })
        {
            DataRow row = drawn.Rows.Cast<DataRow>().Single();
            Assert.Equal("放射科", row["ITEM_NAME"]);
            Assert.Equal(result, row["CHECK_RESULT"]);
            Assert.Equal("戒烟", row["ADVICE"]);
        }

        string mc = "", hst = "";
        bf.Ins_zj_main_check(1, ref mc, ref hst, reg, 2, "初审", ref err, 1);
        bf.Ins_zj_mc_detail2("胸片", int.Parse(mc), 1, ks, "肺结节", "随访", "", int.Parse(hst), ref err, 1, "");
        Assert.Equal("", err);
        // After one finding is saved, the result and conclusion readers return it, while the web
        // list still draws from the summary.
        Assert.Equal("肺结节", bf.GetResultAndAdviceByReg_id(reg, null).Rows.Cast<DataRow>().Single()["CHECK_RESULT"]);
        Assert.Equal("肺结节", bf.GetAdviceByReg_id_Jzlr(reg).Rows.Cast<DataRow>().Single()["CHECK_RESULT"]);
        Assert.Equal(result, bf.GetWebAdviceByReg_id(reg).Rows.Cast<DataRow>().Single()["CHECK_RESULT"]);
    }

    [Fact]
    public void A_doctors_own_advice_goes_with_the_findings_drawn_for_him()
    {
        var bf = new Zj_main_checkBF();
        int reg = NewId(), ks = NewId(), doctor = NewId();
        new QueryBF().execSql("insert into xm_item(item_id, item_name, window_place) values (" + ks + ", '彩超室', 3)");
        string result = Unique("胆囊息肉"), err = "";
        bf.Ins_zj_m_advice(1, 1, 1, ks, result, "胆囊息肉", "定期复查", "", "1", ref err, 1);
        // The doctor's personal advice for the same department and result overrides the common
        // advice.
        bf.Ins_zj_m_advice_P(1, doctor, 1, ks, result, "胆囊息肉", "半年后复查彩超", "", "1", ref err, doctor);
        Assert.Equal("", err);
        Summary(reg, ks, result);
        DataRow row = bf.GetAdviceByReg_id_P(reg, doctor).Rows.Cast<DataRow>().Single();
        Assert.Equal(result, row["CHECK_RESULT"]);
        Assert.Equal("半年后复查彩超", row["ADVICE"]);
        // Any other doctor gets an empty ADVICE rather than the common advice.
        Assert.Equal("", bf.GetAdviceByReg_id_P(reg, doctor + 1).Rows.Cast<DataRow>().Single()["ADVICE"]);
    }

    [Fact]
    public void Result_and_summary_templates_are_copied_between_doctor_and_operator_once()
    {
        var bf = new V_xm_result_discBF();
        var q = new QueryBF();
        int ks = NewId(), item = NewId(), doc = NewId();
        // Both texts end in a single quote, so every copy path handles quote-bearing text.
        string result = Unique("视物模糊'"), content = Unique("屈光不正'");
        Func<string, int> count = sql => q.GetInt("select count(*) from " + sql);

        var mine = new Xm_result_discBE { Item_id = item, Result = result, Describe = "双眼", Use_state_id = 1, Is_show = 1 };
        bf.XM_ResultToWrokerResult(mine, 1, doc);
        // Copying to the doctor twice leaves one personal row.
        bf.XM_ResultToWrokerResult(mine, 1, doc);
        Assert.Equal(1, count("xm_wk_result_disc where worker_id = " + doc + " and item_id = " + item));
        var his = new Xm_wk_result_discBE { Item_id = item, Result = result, Use_state_id = 1, Is_show = 1 };
        bf.WrokerResultToXM_Result(his, 1);
        his.Describe = "左眼";
        // A second copy that differs only in Describe still leaves one master row.
        bf.WrokerResultToXM_Result(his, 1);
        Assert.Equal(1, count("xm_result_disc where item_id = " + item));

        var summary = new Xm_summaryBE { Item_id = ks, Content = content, Use_state_id = 1, Is_show = 1 };
        // An Xm_summaryBE is copied into the doctor's table, and a second copy adds nothing.
        bf.AddWrokerResult(summary, 1, doc);
        bf.AddWrokerResult(summary, 1, doc);
        Assert.Equal(1, count("xm_wk_summary where worker_id = " + doc + " and item_id = " + ks));
        var wkSummary = new Xm_wk_summaryBE { Item_id = ks, Content = content, Use_state_id = 1, Is_show = 1 };
        // An Xm_wk_summaryBE goes the other way, into the master summary table, also only once.
        bf.AddWrokerResult(wkSummary, 1, doc);
        bf.AddWrokerResult(wkSummary, 1, doc);
        Assert.Equal(1, count("xm_summary where item_id = " + ks));
    }
}
