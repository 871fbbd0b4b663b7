/*
 * Runs the Illstat reports against rows seeded for each test: illness counts by sex and age band,
 * check-state listings, result exports, lists of ill persons, horizontal reports, batch progress
 * counts and the merging of clients. Each test calls Seed for a fresh group whose ids all derive
 * from one drawn number. It then narrows each report with extra SQL conditions passed as strings,
 * or with the group id, so rows of other tests in the shared database are not counted. Expected
 * columns use the reports' Chinese headings, and counts come back as strings or ints depending on
 * the report.
 */
using System;
using System.Data;
using System.Linq;
using CheckUpBF;
using Xunit;

public class IllstatTests
{
    // A group with one batch; two women of 35 registered in it, the first checked (department 内科 item 血压 = 150/95,
    // main check finding 高血压 under 内科), the second cancelled (guide sheet state 3).
    static int Seed(QueryBF q)
    {
        // A draw in 0..449999 doubled gives an even id from 6000000 to 6899998. Ids keeps draws
        // more than 20 apart, so ids are more than 40 apart and a test's id to id+2 never overlaps
        // another's.
        int id = 6000000 + Ids.Draw(0, 450000) * 2;
        // The same id names the group, its batch and the department item. id + 1 is the item 血压
        // under that department.
        q.execSql("insert into tt_groups(group_id, group_name, father) values (" + id + ", '统计单位', 0)");
        q.execSql("insert into tt_gr_batch(gr_batch_id, group_id, grbatch) values (" + id + ", " + id + ", '1')");
        q.execSql("insert into xm_item(item_id, item_name, father, place) values (" + id + ", '内科', 0, 1)");
        q.execSql("insert into xm_item(item_id, item_name, father, place) values (" + (id + 1) + ", '血压', " + id + ", 1)");
        // Makes two clients. r == id is checked, with check state 3 and guide state 1. r == id + 1
        // has check state 23 and guide state 3. The name suffix is r - id, so 0 or 1.
        for (int r = id; r <= id + 1; r++)
        {
            q.execSql("insert into kh_client(cid, ccode, name, sex_id) values (" + r + ", 'C" + r + "', '赵" + (r - id) + "', 2)");
            q.execSql("insert into kh_client_info(cid, group_id, identity_card) values (" + r + ", " + id + ", 'ID" + r + "')");
            q.execSql("insert into tj_regist(reg_id, cid, barcode, reg_age, check_state_id, guide_b_state_id, check_times) values ("
                + r + ", " + r + ", 'B" + r + "', 35, " + (r == id ? 3 : 23) + ", " + (r == id ? 1 : 3) + ", 1)");
            q.execSql("insert into tt_gr_batchl_reg(gr_batch_id, reg_id) values (" + id + ", " + r + ")");
        }
        // Only the first client has a phone contact, which the reports show as the phone number.
        q.execSql("insert into kh_client_contact(client_contact_id, cid, contact_type_id, content) values (" + id + ", " + id + ", 1, '13800000000')");
        q.execSql("insert into tj_reg_time(reg_time_id, reg_id, check_state_id, time) values (" + id + ", " + id + ", 3, sysdate)");
        q.execSql("insert into tj_check_item(check_item_id, reg_id, item_id, check_rusult, is_checked, modify_by) values (" + id + ", " + id + ", " + (id + 1) + ", '150/95', 1, 1)");
        q.execSql("insert into zj_main_check(mc_id, reg_id, mc_date) values (" + id + ", " + id + ", sysdate)");
        // ksnameid is set to the department item id, which links the finding to 内科.
        q.execSql("insert into zj_mc_detail(mc_detail_id, mc_id, ksnameid, check_result) values (" + id + ", " + id + ", " + id + ", '高血压')");
        q.execSql("insert into zj_mc_diagnose(main_check_diagnose_id, mc_id, diagnose_result) values (" + id + ", " + id + ", '原发性高血压')");
        return id;
    }

    [Fact]
    public void Health_state_counts_each_department_illness_by_sex_and_age_band_in_the_groups()
    {
        var q = new QueryBF();
        int id = Seed(q);
        var bf = new Illstat();
        DataTable ills = bf.GetAllKsAndIll();
        // GetAllKsAndIll yields department/illness pairs. Only Seed's finding carries this
        // ksnameid, so exactly one row matches.
        DataRow ill = Assert.Single(ills.Select("ksnameid = " + id));
        Assert.Equal("内科", ill["ksName"]);
        Assert.Equal("高血压", ill["ill"]);
        Assert.Contains(bf.GetAllIllKs().Rows.Cast<DataRow>(), r => r["ksname"].ToString() == "内科" && Convert.ToInt32(r["ksnameid"]) == id);

        // Clone copies only the schema, and ImportRow then adds the single pair, so the report
        // covers just this illness.
        var one = ills.Clone();
        one.ImportRow(ill);
        string time = "";
        // The group id is passed as text and "like" selects partial matching. A woman aged 35
        // counts in "女30至39".
        DataTable t = bf.GetHealthState("", "", id.ToString(), one, "like", ref time);
        Assert.Equal("1", t.Rows[0]["检出数"]);
        Assert.Equal("1", t.Rows[0]["女30至39"]);
        Assert.Equal("0", t.Rows[0]["男30至39"]);
        Assert.Contains("赵0", t.Rows[0]["人员名单"].ToString());
        // The second row is a total line, written into the 科室名称 column.
        Assert.Equal("实际得病人数：1", t.Rows[1]["科室名称"]);

        var diag = new DataTable();
        diag.Columns.Add("疾病名称");
        diag.Rows.Add("高血压");
        // GetHealthState2 takes diagnosis names from a 疾病名称 column instead of department/illness
        // pairs.
        DataTable t2 = bf.GetHealthState2("", "", id.ToString(), diag, "like");
        Assert.Equal("1", t2.Rows[0]["检出数"]);
        Assert.Equal("1", t2.Rows[0]["女30至39"]);
        Assert.Contains("赵0", t2.Rows[0]["人员名单"].ToString());
    }

    [Fact]
    public void Health_state_by_group_totals_the_clients_of_several_illnesses_matched_by_part_of_their_name()
    {
        int id = Seed(new QueryBF());
        var bf = new Illstat();
        var ks = new DataTable();
        ks.Columns.Add("ksnameid", typeof(int)); ks.Columns.Add("ksName"); ks.Columns.Add("ill");
        ks.Rows.Add(id, "内科", "血压");
        // The overload with an int group id. Under "like", "血压" matches the finding "高血压", so the
        // one client is counted.
        Assert.Equal("实际得病人数：1", bf.GetHealthState("", "", id, ks, "like").Rows[1]["科室名称"]);
        var diag = new DataTable();
        diag.Columns.Add("疾病名称");
        diag.Rows.Add("高血压"); diag.Rows.Add("糖尿病");
        // Two illness rows, and only one matches anyone. The total line then follows at index 2
        // and counts the one client once.
        Assert.Equal("实际得病人数：1", bf.GetHealthState2("", "", id, diag, "like").Rows[2]["疾病名称"]);
    }

    [Fact]
    public void Findings_diagnoses_and_big_illnesses_are_counted_by_sex_and_age_band()
    {
        var q = new QueryBF();
        int id = Seed(q);
        // A big-illness entry whose detail name matches the finding, for GetHealthSumBigIllName
        // below.
        q.execSql("insert into report_m_iils(report_m_iils_id, ills_name) values (" + id + ", '高血压病')");
        q.execSql("insert into report_m_iils_detial(report_m_iils_detial_id, detial_name, report_m_iils_id) values (" + id + ", '高血压', " + id + ")");
        var bf = new Illstat();
        // one restricts every query to this registration. shown is a ref counter that the calls
        // below move on.
        string one = " and reg_id = " + id, time = "";
        int shown = 0;
        var ks = new DataTable();
        ks.Columns.Add("ksid", typeof(int)); ks.Columns.Add("ksname"); ks.Columns.Add("illbody");
        ks.Rows.Add(id, "内科", "高血压");
        // Wang3 reads the columns ksid, ksname and illbody. Its age bands are headed "女30--39",
        // and it also lists the matched registration ids in 登记号列表.
        DataRow r = Assert.Single(bf.GetHealthStateWang3("", "", "", ks, "", ref time, one, ref shown).Rows.Cast<DataRow>());
        Assert.Equal(new object[] { 1, "1", "赵0", id.ToString() }, new[] { r["检出数"], r["女30--39"], r["人员名单"], r["登记号列表"] });
        // One call with one matching row left shown at 1.
        Assert.Equal(1, shown);
        var zd = new DataTable();
        zd.Columns.Add("diagnose_result");
        zd.Rows.Add("原发性高血压");
        DataTable t = bf.GetHealthStateWang4("", "", "", zd, "", one);
        Assert.Equal(new object[] { "原发性高血压", 1, "1", "赵0" }, new[] { t.Rows[0]["检查结果"], t.Rows[0]["检出数"], t.Rows[0]["女30--39"], t.Rows[0]["人员名单"] });
        Assert.Equal("实际得病人数：1", t.Rows[1]["人员名单"]);
        // A start date alone counts from that day on; a diagnosis no one has leaves no one counted.
        Func<string, DataTable> diag = d => { var x = new DataTable(); x.Columns.Add("diagnose_result"); x.Rows.Add(d); return x; };
        // With only the start date given, today's main check is still counted.
        Assert.Equal("实际得病人数：1", bf.GetHealthStateWang4(DateTime.Today.ToString("yyyy-MM-dd"), "", "", diag("原发性高血压"), "", one).Rows[1]["人员名单"]);
        // With a diagnosis nobody has, only the total line remains, showing 0.
        Assert.Equal("实际得病人数：0", Assert.Single(bf.GetHealthStateWang4("", "", "", diag("无此诊断"), "", one).Rows.Cast<DataRow>())["人员名单"]);
        var ills = new DataTable();
        ills.Columns.Add("Illid", typeof(int)); ills.Columns.Add("name");
        ills.Rows.Add(id, "高血压病");
        r = Assert.Single(bf.GetHealthSumBigIllName("", "", id.ToString(), ills, ref time, "", ref shown).Rows.Cast<DataRow>());
        Assert.Equal(new object[] { "高血压病", 1, "1", "赵0" }, new[] { r["疾病名称"], r["检出数"], r["女30--39"], r["人员名单"] });
        // The second call added one to the shown it was given, so it now reads 2.
        Assert.Equal(2, shown);
    }

    [Fact]
    public void Check_state_report_lists_each_client_with_group_contacts_and_check_progress()
    {
        var q = new QueryBF();
        int id = Seed(q);
        // Gives the first registration an arrange time and a clerk, which the arrange-time report
        // filters on and all three reports show.
        q.execSql("update tj_regist set arrange_start_time = sysdate, clerk_name = '孙业务' where reg_id = " + id);
        var bf = new Illstat();
        string day = DateTime.Today.ToString("yyyy-MM-dd"), one = " and V_FENDAVIO_REG_CLIENT_check_state.reg_id = " + id;
        // The same client must come back from the check-date, arrange-time and batch ("Pici")
        // variants. In all three the unit and the sub-group are the seeded group.
        foreach (DataTable t in new[] { bf.GetCheckState(day, day, id.ToString(), one), bf.GetCheckStateArrange_time(day, day, id.ToString(), one),
            bf.GetCheckStatePici("", "", "", one, id.ToString()) })
        {
            DataRow r = Assert.Single(t.Rows.Cast<DataRow>());
            Assert.Equal(new object[] { "赵0", "女", "ID" + id, "13800000000", "未签到", "孙业务", "统计单位", "统计单位" },
                new[] { r["姓名"], r["性别"], r["身份证号"], r["手机"], r["是否签到"], r["业务员"], r["单位名称"], r["子团体"] });
            Assert.Equal(DateTime.Today, ((DateTime)r["体检时间"]).Date);
        }
        // Two dictionary entries. kh_client_zyb stores their ids as text, and the ZYB report shows
        // the names instead.
        q.execSql("insert into wz_zdb(wz_zdb_id, wz_zdflb_id, name) values (" + id + ", 10003, '制造业')");
        q.execSql("insert into wz_zdb(wz_zdb_id, wz_zdflb_id, name) values (" + (id + 1) + ", 10004, '噪声')");
        q.execSql("insert into kh_client_zyb(id, regid, industrytype, harmfulfactors, result) values (" + id + ", " + id + ", '" + id + "', '" + (id + 1) + "', '未见异常')");
        DataRow zyb = Assert.Single(bf.GetCheckState_ZYB(day, day, id.ToString(), " and V_REG_CLIENT_CHECK_STATE_ZYB.reg_id = " + id).Rows.Cast<DataRow>());
        Assert.Equal(new object[] { "赵0", "制造业", "噪声", "未见异常" }, new[] { zyb["姓名"], zyb["职业病类别"], zyb["有害因素"], zyb["结论"] });
        // The int-group overload with no dates; its condition is on the plain reg_id column.
        DataRow byGroup = Assert.Single(bf.GetCheckState("", "", id, " and reg_id = " + id).Rows.Cast<DataRow>());
        Assert.Equal("B" + id, byGroup["体检号"]);
        Assert.Contains("高血压", Assert.Single(bf.MainResult(false, day, day, id.ToString(), " and reg_id = " + id).Rows.Cast<DataRow>())["结论"].ToString());
    }

    [Fact]
    public void Result_export_lists_each_clients_item_results_and_department_summaries()
    {
        var q = new QueryBF();
        int id = Seed(q);
        // The check time is stored as a fixed text date, and the export shows it unchanged.
        q.execSql("update tj_check_item set check_time = '2026-01-02' where check_item_id = " + id);
        // A department summary on the department item, with one detail line, which KsResult shows
        // as 科室小结 with modify_time as its audit time.
        q.execSql("insert into tj_ks_summary(ks_summary_id, item_id, reg_id, modify_time) values (" + id + ", " + id + ", " + id + ", sysdate)");
        q.execSql("insert into tj_ks_sumary_detail(ks_sumary_detail_id, ks_summary_id, sum_content) values (" + id + ", " + id + ", '血压偏高')");
        var bf = new Illstat();
        DataRow item = Assert.Single(bf.GetCheckItemResult(false, "", "", id.ToString(), " and reg_id = " + id).Rows.Cast<DataRow>());
        Assert.Equal(new object[] { "B" + id, "血压", "2026-01-02", "150/95", "内科" }, new[] { item["体检号"], item["检查项目名称"], item["检查时间"], item["检查结果"], item["所属科室"] });
        DataRow ks = Assert.Single(bf.KsResult(false, "", "", id.ToString(), " and reg_id = " + id).Rows.Cast<DataRow>());
        Assert.Equal(new object[] { "B" + id, "内科", "血压偏高" }, new[] { ks["体检号"], ks["科室名称"], ks["科室小结"] });
        Assert.Equal(DateTime.Today, ((DateTime)ks["科室审核时间"]).Date);
    }

    [Fact]
    public void Client_and_item_result_queries_list_each_client_with_group_and_phone()
    {
        var q = new QueryBF();
        int id = Seed(q);
        // Flag 3 on the blood-pressure result, which GetCheckResult010309 shows as "偏高".
        q.execSql("update tj_check_item set check_result_flag_id = 3 where check_item_id = " + id);
        var bf = new Illstat();
        DataRow c = Assert.Single(bf.BaseInfo(" and cid = " + id, "").Rows.Cast<DataRow>());
        Assert.Equal(new object[] { "C" + id, "赵0", "女", "ID" + id, "统计单位", "13800000000" }, new[] { c["客户编号"], c["姓名"], c["性别"], c["身份证号"], c["所属单位"], c["联系方式1"] });
        DataRow r = Assert.Single(bf.GetCheckResult(" and reg_id = " + id).Rows.Cast<DataRow>());
        Assert.Equal(new object[] { "赵0", "血压", "150/95", "统计单位", "13800000000" }, new[] { r["姓名"], r["项目名称"], r["检查结果"], r["团体名称"], r["联系电话"] });
        DataRow r2 = Assert.Single(bf.GetCheckResult010309(" and a.reg_id = " + id).Rows.Cast<DataRow>());
        Assert.Equal(new object[] { "C" + id, "B" + id, "150/95", "偏高", "统计单位" }, new[] { r2["客户编号"], r2["预约单号"], r2["检查结果"], r2["是否正常"], r2["单位名称"] });
    }

    [Fact]
    public void Illness_person_list_names_the_clients_with_a_main_check_finding()
    {
        var q = new QueryBF();
        int id = Seed(q);
        q.execSql("update zj_mc_detail set advice = '低盐饮食' where mc_detail_id = " + id);
        var bf = new Illstat();
        // The batch variant gets the group id and a condition true for every registration. Only
        // the first client has a finding, so one row remains.
        foreach (DataTable t in new[] { bf.GetIllPersonName(" and check_result like '%高血压%' and a.reg_id = " + id), bf.GetIllPersonName_Pici(" and a.reg_id > 0", id.ToString()) })
        {
            DataRow r = Assert.Single(t.Rows.Cast<DataRow>());
            Assert.Equal(new object[] { "赵0", "女", "13800000000", "高血压", "低盐饮食", "统计单位" }, new[] { r["姓名"], r["性别"], r["联系电话"], r["检查结果"], r["主检建议"], r["单位名称"] });
        }
        // GetIllPersonName2 lists diagnoses rather than findings.
        DataRow diag = Assert.Single(bf.GetIllPersonName2(" and a.reg_id = " + id).Rows.Cast<DataRow>());
        Assert.Equal(new object[] { "赵0", "B" + id, "原发性高血压", "统计单位" }, new[] { diag["姓名"], diag["预约单号"], diag["诊断结果"], diag["单位名称"] });
    }

    [Fact]
    public void Findings_and_advice_table_lists_a_clients_abnormal_items_findings_and_diagnoses_under_his_unit_and_group()
    {
        var q = new QueryBF();
        int id = Seed(q);
        // Moves the client into a unit of his own, so the report shows that unit apart from the
        // group he was checked with.
        q.execSql("insert into tt_groups(group_id, group_name, father) values (" + (id + 1) + ", '所在单位', 0)");
        q.execSql("update kh_client_info set group_id = " + (id + 1) + " where cid = " + id);
        // With flag 2 the item is listed as abnormal, numbered and laid out as "[项目]name
        // [结果]value" with a newline. Advice that was never set leaves "[主检建议]" empty.
        q.execSql("update tj_check_item set check_result_flag_id = 2 where check_item_id = " + id);
        DataRow r = Assert.Single(new Illstat().GetIllResultAndAdvice(" and reg_id = " + id).Rows.Cast<DataRow>());
        Assert.Equal(new object[] { "所在单位", "统计单位" }, new[] { r["单位名称"], r["体检跟随团体"] });
        Assert.Equal("1.[项目]血压   [结果]150/95\n", r["异常项目和结果"]);
        Assert.Equal("1.[检查结果]高血压   [主检建议]\n", r["检查结果及主检建议"]);
        Assert.StartsWith("1.[诊断结果]原发性高血压", r["诊断结果"].ToString());
    }

    [Fact]
    public void Horizontal_report_sets_each_client_items_and_findings_side_by_side()
    {
        var q = new QueryBF();
        int id = Seed(q);
        var bf = new Illstat();
        // Item columns in the horizontal reports are named by the item id as text.
        string item = (id + 1).ToString();

        // For one registration, the item's column holds three rows: department, item name, then
        // result. The third row also carries the barcode.
        DataTable one = bf.GetHengCheckItemByRegId(id);
        Assert.Equal(new object[] { "内科", "血压", "150/95" }, one.Rows.Cast<DataRow>().Select(r => r[item]).ToArray());
        Assert.Equal("B" + id, one.Rows[2]["barcode"]);

        DataTable items = bf.GetHengCheckItemGroup(id, "", "", false);
        DataRow checkedRow = Assert.Single(items.Select("barcode = 'B" + id + "'"));
        Assert.Equal("150/95", checkedRow[item]);
        Assert.Equal("ID" + id, checkedRow["identity_card"]);
        // The second registration is in the group but was never checked, so its cell is empty.
        Assert.Equal("", items.Select("barcode = 'B" + (id + 1) + "'")[0][item].ToString());

        DataTable findings = bf.GetHengMcResultGroup(id, "", "", false);
        // Findings columns are keyed by department id, and the first row holds the department
        // name.
        Assert.Equal("内科", findings.Rows[0][id.ToString()]);
        Assert.Contains("高血压", findings.Select("barcode = 'B" + id + "'")[0][id.ToString()].ToString());

        DataRow full = Assert.Single(bf.GetHengCheckItemGroupBeijing(" and reg_id = " + id, "").Select("barcode = 'B" + id + "'"));
        Assert.Equal("统计单位", full["groupss"]);
        Assert.Equal("13800000000", full["telephone"]);
        Assert.Equal("150/95", full[item]);
        Assert.StartsWith("高血压", full["总检"].ToString());

        // Per-client history: the result sits in the fourth column, whose name ends with the
        // check's ordinal, "第1次体检" for check_times 1.
        DataTable history = bf.getCheckItemByCid(id);
        DataRow bp = Assert.Single(history.Rows.Cast<DataRow>());
        Assert.Equal("血压", bp["项目名称"]);
        Assert.EndsWith("第1次体检", history.Columns[3].ColumnName);
        Assert.Equal("150/95", bp[3]);
    }

    [Fact]
    public void A_parent_groups_horizontal_reports_take_its_child_groups_and_a_group_lists_its_parents()
    {
        var q = new QueryBF();
        int id = Seed(q);
        // Makes a new group the parent of the seeded one. Passing true to the horizontal reports
        // takes in child groups.
        q.execSql("insert into tt_groups(group_id, group_name, father) values (" + (id + 1) + ", '上级单位', 0)");
        q.execSql("update tt_groups set father = " + (id + 1) + " where group_id = " + id);
        var bf = new Illstat();
        Assert.Equal("150/95", bf.GetHengCheckItemGroup(id + 1, "", "", true).Select("barcode = 'B" + id + "'")[0][(id + 1).ToString()]);
        Assert.Contains("高血压", bf.GetHengMcResultGroup(id + 1, "", "", true).Select("barcode = 'B" + id + "'")[0][id.ToString()].ToString());
        // The list runs from the parent down to the group itself.
        Assert.Equal(new object[] { "上级单位", "统计单位" }, bf.GetGroupNameListById(id).Rows.Cast<DataRow>().Select(r => r["group_name"]).ToArray());
    }

    [Fact]
    public void Check_state_by_batch_counts_due_cancelled_unchecked_and_in_progress()
    {
        var q = new QueryBF();
        int id = Seed(q);
        // A third registration for the first client, in check state 23 and guide state 1, added to
        // the same batch.
        q.execSql("insert into tj_regist(reg_id, cid, check_state_id, guide_b_state_id) values (" + (id + 2) + ", " + id + ", 23, 1)");
        q.execSql("insert into tt_gr_batchl_reg(gr_batch_id, reg_id) values (" + id + ", " + (id + 2) + ")");
        DataRow row = Assert.Single(new Illstat().GetCheckStateJiLin(id.ToString(), "").Rows.Cast<DataRow>());
        Assert.Equal("统计单位", row["团体名称"]);
        // From the three registrations: 3 due, and 1 each cancelled, unchecked, checked and in
        // progress.
        Assert.Equal("3", row["应检人次"]);
        Assert.Equal("1", row["注销人次"]);
        Assert.Equal("1", row["未检人次"]);
        Assert.Equal("1", row["已检人次"]);
        Assert.Equal("1", row["检中人次"]);
        Assert.Equal("0", row["检完人次"]);
    }

    [Fact]
    public void Merging_clients_moves_the_registrations_to_the_main_client_and_refuses_an_unknown_one()
    {
        var q = new QueryBF();
        int id = Seed(q);
        var bf = new Illstat();
        // Merges the client given in the comma-list string into id. The registration of id + 1
        // moves, so id holds 2 and id + 1 holds none.
        bf.HeBingCid(id, (id + 1).ToString());
        Assert.Equal(2, q.GetInt("select count(*) from tj_regist where cid = " + id));
        Assert.Equal(0, q.GetInt("select count(*) from tj_regist where cid = " + (id + 1)));

        // The main cid -id does not exist. The merge throws MyException "合并失败" and leaves the
        // registrations where they were.
        var e = Assert.Throws<MyException>(() => bf.HeBingCid(-id, id.ToString()));
        Assert.Equal("合并失败", e.s);
        Assert.Equal(2, q.GetInt("select count(*) from tj_regist where cid = " + id));
    }
}
