/*
 * Integration tests that seed rows straight into the database with raw SQL, then check what the
 * business-facade reads return for doctors, department summaries, result and advice templates, the
 * client code, payment, visits, important positive results, the main check and the report. Keys
 * come from NewId or from small offsets of it, and one id is often reused as the primary key in
 * several tables so the rows join without lookups. Each test builds its own clients, workers and
 * items, asserts on the reads, changes a row, and asserts again to see the reads follow the
 * change.
 */
using System;
using System.Data;
using System.Linq;
using CheckUpBE;
using CheckUpBF;
using Xunit;

public class ResultReadsTests
{
    /// <summary>
    /// Every key comes from Ids.Draw with these two arguments; tests also key extra rows at id + 1
    /// and id + 2, so those neighbours are used as keys too.
    /// </summary>
    static int NewId() { return Ids.Draw(4000000, 900000); }
    /// <summary>
    /// One QueryBF is shared by every test in the class; Sql runs a statement through it and reads
    /// no result.
    /// </summary>
    static readonly QueryBF q = new QueryBF();
    static void Sql(string sql) { q.execSql(sql); }

    // A client (王五, 男) with one registration; returns the registration id, which is also the client id.
    static int Client(string barcode)
    {
        // The one id keys the sex row, the client, its info and the registration, so all four join
        // on it; the client code is "C" + id and the barcode is the prefix + id, e.g. prefix "K"
        // with id 4123456 gives "K4123456".
        int id = NewId();
        Sql("insert into jb_sex_lst(sex_id, sex, sex_name) values (" + id + ", 'M', '男')");
        Sql("insert into kh_client(cid, ccode, name, sex_id, mobile_code) values (" + id + ", 'C" + id + "', '王五', " + id + ", '13800000000')");
        Sql("insert into kh_client_info(cid, identity_card) values (" + id + ", '110101198001010011')");
        // Age 40 and check_times 1 show up later in the client code's base info ("@$40@$") and in
        // the visit list.
        Sql("insert into tj_regist(reg_id, cid, barcode, reg_age, check_times) values (" + id + ", " + id + ", '" + barcode + id + "', 40, 1)");
        return id;
    }

    static int Worker(string name)
    {
        // The login name is "w" + id; reads that show a doctor (检查医生, 检查人) are expected to return
        // the real_name passed in.
        int id = NewId();
        Sql("insert into jb_worker_lst(worker_id, worker_name, real_name) values (" + id + ", 'w" + id + "', '" + name + "')");
        return id;
    }

    static int Item(string name, int father, int windowPlace)
    {
        int id = NewId();
        // The same number goes into window, report and display place; tests pass father 0 for a
        // department and a department id for an item inside it.
        Sql("insert into xm_item(item_id, item_name, father, window_place, report_place, place) values (" + id + ", '" + name + "', " + father + ", " + windowPlace + ", " + windowPlace + ", " + windowPlace + ")");
        return id;
    }

    [Fact]
    public void A_doctor_sees_his_departments_of_a_registration_with_their_state_and_waiting_counts()
    {
        // reg keys the time, arrange, check-in and check-item rows below as well, while com keys
        // the package, its detail and the person's meal row.
        int reg = Client("K"), doc = Worker("钱医生"), ks = Item("内科", 0, 1), item = Item("心率", ks, 1), com = NewId();
        string today = DateTime.Today.ToString("yyyy-MM-dd");
        // arrange_id is set to reg so the tj_arrange row inserted next, keyed by reg, joins to
        // this registration.
        Sql("update tj_regist set check_state_id = 1, arrange_id = " + reg + " where reg_id = " + reg);
        // sysdate stamps make the audit, arrangement and check-in fall on today, which the waiting
        // count and today's totals look at.
        Sql("insert into tj_reg_time(reg_time_id, reg_id, check_state_id, time) values (" + reg + ", " + reg + ", 1, sysdate)");
        Sql("insert into tj_arrange(arrange_id, state_time, end_time) values (" + reg + ", sysdate, sysdate)");
        Sql("insert into tj_check_in(tj_check_in_id, reg_id, check_in_date) values (" + reg + ", " + reg + ", sysdate)");
        Sql("insert into tj_check_item(check_item_id, reg_id, item_id, item_type_id) values (" + reg + ", " + reg + ", " + item + ", 1)");
        Sql("insert into tc_com(com_id, com_name) values (" + com + ", '内科检查')");
        Sql("insert into tc_com_detail(com_detail_id, com_id, item_id) values (" + com + ", " + com + ", " + item + ")");
        Sql("insert into tj_person_meal(person_meal_id, reg_id, com_id) values (" + com + ", " + reg + ", " + com + ")");
        // The doctor is tied to the department ks, not to the item; his visible departments come
        // from this link plus the registration's item under ks.
        Sql("insert into xm_worker_item(worker_item_id, worker_id, item_id) values (" + doc + ", " + doc + ", " + ks + ")");
        Sql("insert into xm_item_node_type(xm_item_node_type_id, item_id, note_meaning_type_id) values (" + ks + ", " + ks + ", 1)");
        // The default summary of the department, flag 1 and shown by default, is what the read
        // falls back to before any summary is saved.
        Sql("insert into xm_summary(summary_id, item_id, content, check_result_flag_id, is_defalt_show) values (" + ks + ", " + ks + ", '未见明显异常', 1, 1)");
        var bf = new Tj_ClientCheckBF();

        // Single() makes the test fail if the doctor sees the department twice or not at all;
        // state is 未检 because no tj_ks_summary exists yet.
        DataRow dept = bf.GetDocCanCheckKsTableByReg_idAndWorkid(doc, reg).Rows.Cast<DataRow>().Single();
        Assert.Equal("内科", dept["ksname"]);
        Assert.Equal("未检", dept["state"]);
        Assert.False(bf.GetKhKsIsChecked(reg, ks));
        // No summary yet: the department's default summary stands in.
        DataRow byDefault = bf.GetKhKsSummarys(reg, ks).Rows.Cast<DataRow>().Single();
        Assert.Equal("未见明显异常", byDefault["sum_content"]);
        Assert.Equal("正常", byDefault["abnormity"]);
        Assert.Equal("正常", bf.GetKhKsDefaultSummary(ks).Rows.Cast<DataRow>().Single()["is_abnormity"]);
        // Audited today and arranged for today, both without the department's summary.
        Assert.Equal(2, bf.GetWaitCheckNum(ks, doc));
        // Before a summary exists the registration counts as not checked: 1 in all, 0 checked, 1
        // unchecked.
        DataRow count = bf.GetKsCheckedDetail(ks, today, today).Rows.Cast<DataRow>().Single();
        Assert.Equal("1 0 1", count["AllCount"] + " " + count["YesCount"] + " " + count["NoCount"]);

        // Saving a department summary and marking the meal row checked flips every read: the
        // department counts as checked, nobody waits, and the totals become 1 checked of 1.
        Sql("insert into tj_ks_summary(ks_summary_id, item_id, reg_id, create_time) values (" + reg + ", " + ks + ", " + reg + ", sysdate)");
        Sql("update tj_person_meal set is_checked = 1 where person_meal_id = " + com);
        Assert.True(bf.GetKhKsIsChecked(reg, ks));
        Assert.Equal(0, bf.GetWaitCheckNum(ks, doc));
        count = bf.GetKsCheckedDetail(ks, today, today).Rows.Cast<DataRow>().Single();
        Assert.Equal("1 1 0", count["AllCount"] + " " + count["YesCount"] + " " + count["NoCount"]);
    }

    [Fact]
    public void A_doctor_lists_the_clients_he_checked_in_a_department_and_his_main_checks()
    {
        int reg = Client("D"), doc = Worker("周医生"), ks = Item("外科", 0, 2), item = Item("皮肤", ks, 1);
        // A checked item modified by this doctor today is what puts the client on his list.
        Sql("insert into tj_check_item(check_item_id, reg_id, item_id, is_checked, modify_by, modify_time) values (" + reg + ", " + reg + ", " + item + ", 1, " + doc + ", sysdate)");
        Sql("insert into tj_ks_summary(ks_summary_id, item_id, reg_id) values (" + reg + ", " + ks + ", " + reg + ")");
        // The summary detail at place 0 supplies the 科室小结 column.
        Sql("insert into tj_ks_sumary_detail(ks_sumary_detail_id, ks_summary_id, sum_content, place) values (" + reg + ", " + reg + ", '皮肤未见异常', 0)");
        DataRow r = new Tj_ClientCheckBF().GetDocCheckUserList(doc, ks, "").Rows.Cast<DataRow>().Single();
        Assert.Equal(new object[] { "C" + reg, "王五", "男", "D" + reg, "皮肤未见异常" }, new[] { r["客户编号"], r["姓名"], r["性别"], r["预约单号"], r["科室小结"] });
        // The save time is compared by date only, since sysdate carries a time of day.
        Assert.Equal(DateTime.Today, ((DateTime)r["保存时间"]).Date);

        // The doctor is both modify_by and chushen_by, and the test expects the main check in list
        // kind 1 and in kind 2.
        Sql("insert into zj_main_check(mc_id, reg_id, modify_by, chushen_by) values (" + reg + ", " + reg + ", " + doc + ", " + doc + ")");
        Sql("insert into zj_mc_diagnose(main_check_diagnose_id, mc_id, diagnose_result) values (" + reg + ", " + reg + ", '高血压')");
        Sql("insert into zj_mc_diagnose(main_check_diagnose_id, mc_id, diagnose_result) values (" + (reg + 1) + ", " + reg + ", '脂肪肝')");
        DataRow mc = new Zj_main_checkBF().GetDocMianCheckList(doc, "", 1).Rows.Cast<DataRow>().Single();
        // The two diagnoses of one main check are expected joined with ';' into one 主检诊断 value.
        Assert.Equal(new object[] { "王五", "男", "110101198001010011", "D" + reg, "高血压;脂肪肝" }, new[] { mc["姓名"], mc["性别"], mc["证件号"], mc["预约单号"], mc["主检诊断"] });
        Assert.Single(new Zj_main_checkBF().GetDocMianCheckList(doc, "", 2).Rows);
    }

    [Fact]
    public void Department_summaries_are_read_for_the_visit_the_client_history_and_the_main_check()
    {
        int reg = Client("S"), doc = Worker("孙医生"), ks = Item("彩超室", 0, 3);
        // Appending reg makes the result unique, so the advice template inserted next is matched
        // only by this test's summary text.
        string result = "脂肪肝" + reg, err = "";
        new Zj_main_checkBF().Ins_zj_m_advice(1, 1, 1, ks, result, "脂肪肝", "低脂饮食", "", "1", ref err, 1);
        Sql("insert into tj_ks_summary(ks_summary_id, item_id, reg_id, modify_by, modify_time) values (" + reg + ", " + ks + ", " + reg + ", " + doc + ", sysdate)");
        Sql("insert into tj_ks_sumary_detail(ks_sumary_detail_id, ks_summary_id, sum_content, is_abnormity, place) values (" + reg + ", " + reg + ", '肝胆未见异常', 1, 0)");
        // The second detail has is_abnormity 2 and a memo; only this one is expected in the
        // history read, with the memo as 建议.
        Sql("insert into tj_ks_sumary_detail(ks_sumary_detail_id, ks_summary_id, sum_content, is_abnormity, memo, place) values (" + (reg + 1) + ", " + reg + ", '" + result + "', 2, '半年复查', 1)");
        var bf = new Tj_ClientCheckBF();

        DataTable visit = bf.GetKhKsSummarys(reg, ks);
        // Details come back ordered by place, 0 then 1.
        Assert.Equal(new object[] { "肝胆未见异常", result }, visit.Rows.Cast<DataRow>().Select(r => r["content"]).ToArray());
        // The abnormal detail picks up its familiar check result from the advice template whose
        // text equals its content.
        Assert.Equal(result, visit.Rows[1]["familiar_check_result"]);
        // Numbers come back as decimal, hence 2m.
        Assert.Equal(2m, visit.Rows[1]["abnormity"]);
        DataRow abnormal = bf.GetKhKsLiShiSummarys(reg, ks).Rows.Cast<DataRow>().Single();
        Assert.Equal("半年复查", abnormal["建议"]);
        Assert.Equal("孙医生", abnormal["检查医生"]);
        // Both detail rows of the visit are expected in the all-summaries read.
        Assert.Equal(2, bf.GetKhKSAllSummarys(reg).Rows.Count);
        Assert.Equal("S" + reg, bf.GetKhSummaryDataByCid(reg).Rows[0]["barcode"]);
        // The main-check read returns just the abnormal summary, paired with the advice of the
        // template that matches its text.
        DataRow forMain = new Zj_main_checkBF().GetErrSummaryAndAdviceByReg_id(reg).Rows.Cast<DataRow>().Single();
        Assert.Equal(result, forMain["SUM_CONTENT"]);
        Assert.Equal("低脂饮食", forMain["ADVICE"]);

        // A history summary links its detail through ks_summary_hst_id instead of ks_summary_id,
        // and the doctor comes from the detail's modify_by.
        Sql("insert into tj_ks_summary_hst(ks_summary_hst_id, item_id, reg_id) values (" + reg + ", " + ks + ", " + reg + ")");
        Sql("insert into tj_ks_sumary_detail(ks_sumary_detail_id, ks_summary_hst_id, sum_content, is_abnormity, modify_by) values (" + (reg + 2) + ", " + reg + ", '胆囊息肉', 2, " + doc + ")");
        DataRow hst = bf.GetKhSummaryDataByCidAndKsnameId(reg, ks).Rows.Cast<DataRow>().Single();
        Assert.Equal("胆囊息肉", hst["小结内容"]);
        Assert.Equal("孙医生", hst["检查人"]);
    }

    [Fact]
    public void Summary_and_result_templates_carry_their_flag_name_and_whether_an_advice_exists()
    {
        int ks = Item("眼科", 0, 2), item = Item("视力", ks, 1), doc = Worker("周医生");
        // Suffixing ks keeps the familiar result unique to this test's advice template.
        string familiar = "近视" + ks, err = "";
        new Zj_main_checkBF().Ins_zj_m_advice(1, 1, 1, ks, familiar, "近视", "配镜", "", "1", ref err, 1);
        // The summary template is keyed ks + 1 with pym 'QGBZ', and the lower-case prefix "qg" is
        // expected to find it.
        Sql("insert into xm_summary(summary_id, item_id, content, check_result_flag_id, pym, place) values (" + (ks + 1) + ", " + ks + ", '屈光不正', 2, 'QGBZ', 1)");
        // Insert returns the new result id, used next to tie this result to the advice template
        // through familiar_check_result.
        int blur = new Xm_result_discBF().Insert(new Xm_result_discBE { Item_id = item, Result = "视物模糊", Check_result_flag_id = 2, Place = 1 }, ref err, 1);
        Sql("update xm_result_disc set familiar_check_result = '" + familiar + "' where result_disc_id = " + blur);
        new Xm_result_discBF().Insert(new Xm_result_discBE { Item_id = item, Result = "正常", Check_result_flag_id = 1, Place = 2 }, ref err, 1);
        new Xm_wk_result_discBF().Insert(new Xm_wk_result_discBE { Worker_id = doc, Item_id = item, Result = familiar, Check_result_flag_id = 2 }, ref err, 1);
        var bf = new Tj_ClientCheckBF();

        DataRow summary = bf.GetCheckSummaryByKsNameidAndPYM(ks, "qg", doc).Rows.Cast<DataRow>().Single();
        Assert.Equal("异常", summary["check_result_flag_name"]);
        Assert.Equal("屈光不正", bf.GetCheckSummarydisc(ks, doc).Rows.Cast<DataRow>().Single()["content"]);

        DataTable results = bf.GetRdiscByItemId(item);
        // Results come back in place order, and IsExitsMainCheckAdvice is 1 only for the result
        // whose familiar text has an advice template.
        Assert.Equal(new[] { "视物模糊 1", "正常 0" }, results.Rows.Cast<DataRow>().Select(r => r["result"] + " " + r["IsExitsMainCheckAdvice"]).ToArray());
        // The test never writes a pym for this result, yet "sw" is expected to find it.
        Assert.Equal("视物模糊", bf.GetRdiscByKsNameidAndPYM("sw", ks).Rows.Cast<DataRow>().Single()["result"]);
        Assert.Equal("0", bf.GetCheckItemResultByItemidAndPYM(item, doc, "zc").Rows.Cast<DataRow>().Single()["IsExitsMainCheckAdvice"].ToString());
        // The doctor's view of the item's results is expected to hold two rows.
        Assert.Equal(2, bf.GetChecktemResultDisc(item, doc).Rows.Count);
        // With a doctor given, only his own template is returned, and it has an advice because its
        // result is the familiar text.
        Assert.Equal("1", bf.GetRdiscByItemId(item, doc).Rows.Cast<DataRow>().Single()["IsExitsMainCheckAdvice"].ToString());
    }

    [Fact]
    public void The_advice_templates_come_with_their_departments_places()
    {
        int ks = Item("口腔科", 0, 7);
        string familiar = "龋齿" + ks, err = "";
        new Zj_main_checkBF().Ins_zj_m_advice(1, 1, 1, ks, familiar, "龋齿", "补牙", "", "1", ref err, 1);
        var bf = new V_xm_result_discBF();
        DataRow advice = bf.GetZj_m_AdviceByKsNameId(ks).Rows.Cast<DataRow>().Single();
        Assert.Equal("口腔科", advice["item_name"]);
        // All three places come from the department row created with 7, read back as decimal.
        Assert.Equal(new object[] { 7m, 7m, 7m }, new[] { advice["window_place"], advice["report_place"], advice["xm_item_place"] });
        Assert.Equal("补牙", bf.GetZj_m_AdviceByKsNameIdAndPym(ks, "qc").Rows.Cast<DataRow>().Single()["advice"]);
        // A pym prefix that matches nothing gives an empty table rather than an error.
        Assert.Empty(bf.GetZj_m_AdviceByKsNameIdAndPym(ks, "xx").Rows);
        // The full template list is filtered in memory with DataTable.Select to this test's
        // department.
        Assert.Single(bf.GetZj_m_AdviceAll().Select("item_id = " + ks));
    }

    [Fact]
    public void The_code_for_a_client_holds_his_data_abnormal_results_and_main_check_findings()
    {
        // Three items under one department at places 1, 2 and 3 give the abnormal list its order.
        int reg = Client("Q"), ks = Item("内科", 0, 1), bp = Item("血压", ks, 1), pulse = Item("心率", ks, 2), height = Item("身高", ks, 3);
        Sql("update xm_item set unit = 'mmHg' where item_id = " + bp);
        // Blood pressure has an abnormal text, a state arrow and a unit but no range; pulse has a
        // range of 60 to 100 but no abnormal text; height is normal.
        Sql("insert into tj_check_item(check_item_id, reg_id, item_id, item_type_id, check_rusult, errreslut, check_result_flag_id, result_state, is_checked) values (" + bp + ", " + reg + ", " + bp + ", 1, '150/95', '血压偏高', 2, '↑', 1)");
        Sql("insert into tj_check_item(check_item_id, reg_id, item_id, item_type_id, check_rusult, check_result_flag_id, result_state, is_checked, down, up) values (" + pulse + ", " + reg + ", " + pulse + ", 1, '110', 3, '↑', 1, 60, 100)");
        Sql("insert into tj_check_item(check_item_id, reg_id, item_id, item_type_id, check_rusult, check_result_flag_id, is_checked) values (" + height + ", " + reg + ", " + height + ", 1, '170', 1, 1)");
        Sql("insert into zj_main_check(mc_id, reg_id) values (" + reg + ", " + reg + ")");
        Sql("insert into zj_mc_detail(mc_detail_id, mc_id, ksnameid, check_result, advice, place) values (" + reg + ", " + reg + ", " + ks + ", '高血压', '低盐饮食', 1)");
        var bf = new Tj_ClientCheckBF();

        // Only flagged items appear: the abnormal text is used when present, else the raw result,
        // so blood pressure shows 血压偏高 and pulse shows 110.
        Assert.Equal(new object[] { "血压偏高", "110" }, bf.GetKHCheckAllerrItemDate(reg).Rows.Cast<DataRow>().Select(r => r["检查结果"]).ToArray());
        DataRow dr = bf.GetClientCheckInfoDR(reg);
        Assert.Equal("Q" + reg, dr["预约单号"]);
        // 内容 holds the client code as JSON of QRCodeBE.
        var code = Newtonsoft.Json.JsonConvert.DeserializeObject<QRCodeBE>(dr["内容"].ToString());
        // Base info joins code, name, sex, age, barcode, ID card and mobile with "@$".
        Assert.Equal("C" + reg + "@$王五@$男@$40@$Q" + reg + "@$110101198001010011@$13800000000", code.BaseInfo);
        // Records are joined with "#&"; a missing range prints as "(-)", a missing unit as "-",
        // and the range is printed with two decimals.
        Assert.Equal("内科@$血压@$血压偏高@$↑@$(-)@$mmHg#&内科@$心率@$110@$↑@$(60.00-100.00)@$-", code.Abnormal);
        Assert.Equal("高血压", code.MainZS);
        code = Newtonsoft.Json.JsonConvert.DeserializeObject<QRCodeBE>(bf.GetClientCheckInfo(reg));
        // The other format uses ':' between fields, '@' between records and "()" for a missing
        // range, and has no department or unit.
        Assert.Equal("血压:血压偏高:↑:()@心率:110:↑:(60.00-100.00)", code.Abnormal);
    }

    [Fact]
    public void A_registration_is_found_by_barcode_and_may_be_checked_once_paid()
    {
        int reg = Client("P"), item = Item("血常规", 0, 1);
        var bf = new Tj_ClientCheckBF();
        // Single() fails if the barcode matches more than one registration.
        DataRow row = bf.GetTj_registByBarCode("P" + reg).Rows.Cast<DataRow>().Single();
        Assert.Equal("王五", row["姓名"]);
        // iscancheck is "0" before check-in and payment.
        Assert.Equal("0", row["iscancheck"].ToString());
        Assert.False(bf.TiJLR_IsPayCanCheck("P" + reg));
        // An unknown barcode gives false, not an exception.
        Assert.False(bf.TiJLR_IsPayCanCheck("no such barcode"));

        Sql("insert into tj_check_in(tj_check_in_id, reg_id, check_in_date) values (" + reg + ", " + reg + ", sysdate)");
        // A check-in plus a paid item turns iscancheck to "1" and lets the check go ahead.
        Sql("insert into tj_check_item(check_item_id, reg_id, item_id, is_pay) values (" + reg + ", " + reg + ", " + item + ", 1)");
        Assert.Equal("1", bf.GetTj_registByBarCode("P" + reg).Rows[0]["iscancheck"].ToString());
        Assert.True(bf.TiJLR_IsPayCanCheck("P" + reg));
    }

    [Fact]
    public void A_clients_finished_visits_and_photos_and_a_doctors_list_of_the_day_are_read()
    {
        // old is a second registration of the same client (cid reg), with check_times 2.
        int reg = Client("V"), doc = Worker("吴医生"), ks = Item("放射科", 0, 4), old = reg + 1;
        Sql("insert into tj_regist(reg_id, cid, barcode, check_times) values (" + old + ", " + reg + ", 'V" + old + "', 2)");
        string err = "";
        new Tj_check_itemBF().Dpd_tj_regist_check_state(4, old, ref err, 1);  // each visit finished (检完) logs its time
        // The one-second wait gives the two finishing times distinct values, so the visit order
        // below is fixed: old first.
        System.Threading.Thread.Sleep(1000);
        new Tj_check_itemBF().Dpd_tj_regist_check_state(4, reg, ref err, 1);
        Assert.Equal("", err);
        // The photo title is expected as barcode, the date of createtime and the creator's real
        // name, separated by two spaces.
        Sql("insert into tj_clientphoto(photo_id, reg_id, create_by, createtime, file_name) values (" + reg + ", " + reg + ", " + doc + ", to_date('2026-05-02 10:00:00', 'yyyy-mm-dd hh24:mi:ss'), 'chest.jpg')");
        Sql("insert into tj_ks_summary(ks_summary_id, item_id, reg_id, create_by, create_time) values (" + reg + ", " + ks + ", " + reg + ", " + doc + ", sysdate)");
        // The older summary is dated yesterday, so only the current registration shows in the
        // doctor's list of the day.
        Sql("insert into tj_ks_summary(ks_summary_id, item_id, reg_id, create_by, create_time) values (" + old + ", " + ks + ", " + old + ", " + doc + ", to_date('" + DateTime.Today.AddDays(-1).ToString("yyyy-MM-dd") + "', 'yyyy-mm-dd'))");
        var bf = new Tj_ClientCheckBF();

        DataTable visits = bf.GetTJ_Regist_CheckLst(reg);
        Assert.Equal(new object[] { "V" + old, "V" + reg }, visits.Rows.Cast<DataRow>().Select(r => r["条形码"]).ToArray());
        Assert.Equal(2m, visits.Rows[0]["检查次数"]);
        DataRow photo = bf.GetClientHistoryPhoto(reg).Rows.Cast<DataRow>().Single();
        Assert.Equal("V" + reg + "  2026-05-02  吴医生", photo["Title"]);
        Assert.Equal("chest.jpg", photo["FILE_NAME"]);
        DataRow today = bf.GetTj_DayCheckLst(doc, ks).Rows.Cast<DataRow>().Single();
        Assert.Equal("V" + reg, today["体检号"]);
        Assert.Equal("王五", today["姓名"]);
    }

    [Fact]
    public void Important_positive_results_are_kept_read_with_related_items_and_removed_by_department()
    {
        // type also keys the related-item link below.
        int reg = Client("Z"), ks = Item("心电图室", 0, 5), item = Item("心电图", ks, 1), related = Item("心肌酶", ks, 2), type = NewId();
        Sql("insert into jb_zyyxzb_type(jb_zyyxzb_type_id, type_name, place) values (" + type + ", '危急值', 1)");
        Sql("insert into xm_item_relevant_item(item_relevant_item_id, item_id, relevant_item_id) values (" + type + ", " + item + ", " + related + ")");
        // The related item's checked result is what the child rows of the important positive
        // result show.
        Sql("insert into tj_check_item(check_item_id, reg_id, item_id, check_rusult, is_checked) values (" + reg + ", " + reg + ", " + related + ", '升高', 1)");
        var bf = new Tj_ClientCheckBF();
        bf.Ins_tj_person_zyyx(reg, item, "ST段抬高", "急性心梗", type, 1, ks, "心电图室", "心电图");

        // The DataSet holds MainDT with a child relation named 相关项目检查结果 to the related items'
        // results.
        DataSet ds = bf.GetCheckZYYX(reg);
        DataRow main = ds.Tables["MainDT"].Rows.Cast<DataRow>().Single();
        Assert.Equal("危急值", main["TYPE_NAME"]);
        Assert.Equal("急性心梗", main["ERROR_RESULT"]);
        DataRow detail = main.GetChildRows("相关项目检查结果").Single();
        Assert.Equal("心肌酶", detail["项目名称"]);
        Assert.Equal("升高", detail["检查结果"]);
        Assert.Equal("心电图室", new Zj_main_checkBF().GertInImportSun(reg).Rows.Cast<DataRow>().Single()["ks_name"]);

        // Deleting with another department id (ks + 1) leaves the row; only ks removes it.
        bf.Del_tj_person_zyyx(reg, ks + 1);
        Assert.Single(new Zj_main_checkBF().GertInImportSun(reg).Rows);
        bf.Del_tj_person_zyyx(reg, ks);
        Assert.Empty(new Zj_main_checkBF().GertInImportSun(reg).Rows);
    }

    [Fact]
    public void The_main_check_lists_waiting_clients_diagnosis_templates_and_a_clients_diagnoses()
    {
        int reg = Client("M"), open = Client("N"), ks = Item("外科", 0, 6), item = Item("甲状腺", ks, 1);
        Sql("insert into tj_check_item(check_item_id, reg_id, item_id, is_checked) values (" + reg + ", " + reg + ", " + item + ", 1)");
        // The department row is given up and unchecked, yet reg is expected to wait for the main
        // check.
        Sql("insert into tj_check_item(check_item_id, reg_id, item_id, is_checked, is_giveup) values (" + (reg + 1) + ", " + reg + ", " + ks + ", 0, 1)");
        // open has an unchecked item and its state is never changed, so it is expected never to
        // wait.
        Sql("insert into tj_check_item(check_item_id, reg_id, item_id, is_checked) values (" + open + ", " + open + ", " + item + ", 0)");
        string err = "";
        new Tj_check_itemBF().Dpd_tj_regist_check_state(4, reg, ref err, 1);
        var bf = new Zj_main_checkBF();

        // GetWillCheckMain returns every waiting client, so the row is picked out in memory by
        // barcode.
        DataRow waiting = bf.GetWillCheckMain().Select("体检号 = 'M" + reg + "'").Single();
        // The finish time is compared by date only, as it carries the time of the state change.
        Assert.Equal(DateTime.Today, ((DateTime)waiting["体检完毕时间"]).Date);
        Assert.Empty(bf.GetWillCheckMain().Select("体检号 = 'N" + open + "'"));

        Sql("insert into zj_main_check(mc_id, reg_id) values (" + reg + ", " + reg + ")");
        Sql("insert into zj_mc_diagnose(main_check_diagnose_id, mc_id, diagnose_result, is_countercheck, countercheck_days, create_time) values (" + reg + ", " + reg + ", '甲状腺结节', 1, 90, sysdate)");
        // Once a main check row exists the client drops out of the waiting list.
        Assert.Empty(bf.GetWillCheckMain().Select("体检号 = 'M" + reg + "'"));
        DataRow diagnosis = bf.Getzj_mc_diagnose_hstByCid(reg).Rows.Cast<DataRow>().Single();
        Assert.Equal("M" + reg, diagnosis["体检号"]);
        // is_countercheck 1 is shown as 是.
        Assert.Equal("是", diagnosis["是否复查"]);

        string name = "高尿酸血症" + reg;
        Sql("insert into zj_m_diagnose(m_diagnose_id, diagnose_result, pym, is_countercheck) values (" + reg + ", '" + name + "', 'GNSXZ', 0)");
        DataRow template = bf.GetAllzj_mc_diagnose_type().Select("m_diagnose_id = " + reg).Single();
        // is_countercheck 0 is shown as 否.
        Assert.Equal("否", template["is_countercheckName"]);
        Assert.True((bool)template["ISRECHECK"]);
        // The lower-case prefix "gnsx" matches pym 'GNSXZ'; "xxxx" matches nothing.
        Assert.Single(bf.GetAllzj_mc_diagnose_type("gnsx").Select("m_diagnose_id = " + reg));
        Assert.Empty(bf.GetAllzj_mc_diagnose_type("xxxx").Select("m_diagnose_id = " + reg));
    }

    [Fact]
    public void The_report_leaves_out_summaries_of_listed_department_types_and_draws_single_advice()
    {
        // Seed returns one id used below as cid, regid and department type list entry.
        int id = PersonalReportTests.Seed(q);
        var para = new DataTable();
        para.Columns.Add("cid"); para.Columns.Add("regid"); para.Columns.Add("reportType");
        para.Rows.Add(id, id, 1);
        var qs = new Query_sys_para_lstBF();
        try
        {
            // The list is comma-wrapped; the finally block resets it to "" so later tests get the
            // full report even if an assert fails.
            qs.Set_NotShowKsSummaryKsType("," + id + ",", 1);
            DataSet ds = new Tj_Report_TJ_ZJ(para, id, 1).CreateTjZjTable();
            // The listed department type's summary is left out, so KsNodule is empty for 内科.
            Assert.Equal("", ds.Tables["KsType"].Select("KsName = '内科'")[0]["KsNodule"]);
        }
        finally { qs.Set_NotShowKsSummaryKsType("", 1); }

        var zj = new DataTable();
        zj.Columns.Add("regid", typeof(int));
        // regid is typed int while the other columns default to string.
        foreach (string c in new[] { "ITEM_NAME", "ITEM_NAMES", "CHECK_RESULT", "CLASS", "ADVICE" }) zj.Columns.Add(c);
        zj.Rows.Add(id, "内科", "血压", "血压偏高", "", "低盐饮食");
        DataSet single = new Tj_Report_TJ_ZJ(para, id, 1).CreateZjSingleTable(id.ToString(), zj);
        // The main-check advice becomes its own KsType row; its doctor comes from the seeded data.
        DataRow advice = single.Tables["KsType"].Select("KsClassName = '主检建议'").Single();
        Assert.Equal("李医生", advice["KsCheckDoc"]);
        // The advice text lands in ItemCol3 of the item row under that KsType.
        Assert.Equal("低盐饮食", single.Tables["Item"].Select("KsTypeID = " + advice["KsTypeID"]).Single()["ItemCol3"]);
    }
}
