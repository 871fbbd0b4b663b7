/*
 * Runs the result-dictionary and report business classes against the database behind QueryBF and
 * checks what they store and return. Each test seeds rows with raw SQL through the shared static
 * Q, using ids from NewId and names from Unique, then calls one business class and inspects the
 * DataTables it returns, usually narrowed with DataTable.Select on the seeded id or name. Most
 * tests walk one record through insert, read, duplicate or failing write, update and delete,
 * reading success from an err string passed by ref that stays empty and failure from the message
 * left in it. The tests share no objects except Q and the database, so their rows are kept apart
 * only by the fresh ids and suffixed names.
 */
using System;
using System.Collections;
using System.Data;
using System.Linq;
using CheckUpBE;
using CheckUpBF;
using Xunit;

public class ResultDictionariesTests
{
    /// <summary>
    /// The "N" format gives the GUID as 32 hex digits with no hyphens, and the first six are
    /// appended. For example, Unique("血常规") gives the prefix followed by six hex characters. The
    /// prefix stays first, which the StartsWith checks below rely on. The suffix makes a clash with
    /// a name stored by an earlier run unlikely, which matters where a second insert of the same
    /// name must fail.
    /// </summary>
    static string Unique(string s) { return s + Guid.NewGuid().ToString("N").Substring(0, 6); }
    /// <summary>
    /// Ids come from Ids.Draw with the bounds 100000 and 800000. Several tests take neighbours of a
    /// drawn id, such as ks + 1 or cid + 2, and those neighbours are not drawn themselves.
    /// </summary>
    static int NewId() { return Ids.Draw(100000, 800000); }
    /// <summary>
    /// One QueryBF serves every test. It seeds tables with execSql and reads them back with
    /// GetTable, GetScalar and GetInt.
    /// </summary>
    static readonly QueryBF Q = new QueryBF();

    // A department with one combo (note type 9) under it; returns the department's id, the combo's is id + 1.
    static int DeptWithCombo(string dept, string combo)
    {
        // The department takes ks and the combo takes ks + 1, so callers need only the returned
        // value to reach both.
        int ks = NewId();
        // The department row has no father and takes note type 1, which separates it from the
        // combo row below.
        Q.execSql("insert into xm_item(item_id, item_name, note_type_id, place) values (" + ks + ", '" + dept + "', 1, 1)");
        // The father column ties the combo to the department. The pym 'XCG' is the key the
        // abnormity test finds the combo by when it passes the lowercase "xcg".
        Q.execSql("insert into xm_item(item_id, item_name, father, note_type_id, place, pym) values (" + (ks + 1) + ", '" + combo + "', " + ks + ", 9, 1, 'XCG')");
        return ks;
    }

    /// <summary>
    /// One abnormity goes through insert, lookup by name, duplicate insert, rename, delete and a
    /// second delete, and err is checked after each write.
    /// </summary>
    [Fact]
    public void An_abnormity_is_kept_with_a_unique_name()
    {
        var bf = new Report_m_abnormitysBF();
        string err = "";
        var bean = new Report_m_abnormitysBE { Abnormitys_name = Unique("血糖偏高"), Place = 1, Sicken_rate = 0.5m, Memo = "控制饮食", State = "在用" };
        bf.Insert(bean, ref err, 1);
        Assert.Equal("", err);
        // GetAll_State exposes the name under a Chinese display column, which the filter wraps in
        // brackets. Single fails if the suffixed name matches no row or more than one row.
        DataRow row = bf.GetAll_State().Select("[异常结果查询名称] = '" + bean.Abnormitys_name + "'").Single();
        Assert.Equal("控制饮食", row["异常结果防治建议"]);
        Assert.Equal("在用", row["异常状态"]);
        // This Insert returns no id, so the stored id is read back from the row and used by the
        // id-based read, update and delete below.
        bean.Report_m_abnormitys_id = Convert.ToInt32(row["report_m_abnormitys_id"]);

        // The same bean, now carrying its stored id and name, is rejected with the add-failed
        // message.
        bf.Insert(bean, ref err, 1);
        Assert.Equal("添加失败！", err);

        // The failed insert left its message in err, and the next check reads success as an empty
        // string, so err is cleared first.
        err = "";
        bean.Abnormitys_name += "改";
        bf.UpDate(bean, ref err, 1);
        Assert.Equal("", err);
        // GetIdAndName exposes the id as yc_id and the name as yc_name, so this read shows the
        // rename reached the stored row.
        Assert.Equal(bean.Abnormitys_name, bf.GetIdAndName().Select("yc_id = " + bean.Report_m_abnormitys_id).Single()["yc_name"]);
        bf.Delete(bean, ref err, 1);
        Assert.Equal("", err);
        // err is not cleared after the first delete. The second delete of the same id must replace
        // the empty string with the delete-failed message, which shows the row is gone.
        bf.Delete(bean, ref err, 1);
        Assert.Equal("删除失败！", err);
    }

    [Fact]
    public void Abnormity_and_illness_types_are_read_by_id()
    {
        // One id keys rows in two separate tables, the abnormity types and the illness types, so
        // one value serves both lookups.
        int id = NewId();
        Q.execSql("insert into report_m_abnormitys_type(m_abnormitys_type_id, abnormitys_type_name, memo) values (" + id + ", '血液', '化验')");
        Q.execSql("insert into report_m_iils_type(ills_type_id, ills_type_name, memo) values (" + id + ", '慢性病', '长期')");
        // GetDateByID returns the matching rows, and the first row holds the seeded name. GetAll
        // returns every type, and Select narrows it to the seeded id.
        Assert.Equal("血液", new Report_m_abnormitys_typeBF().GetDateByID(id).Rows[0]["abnormitys_type_name"]);
        Assert.Single(new Report_m_abnormitys_typeBF().GetAll().Select("m_abnormitys_type_id = " + id));
        Assert.Equal("慢性病", new Report_m_iils_typeBF().GetDateByID(id).Rows[0]["ills_type_name"]);
        Assert.Single(new Report_m_iils_typeBF().GetAll().Select("ills_type_id = " + id));
    }

    [Fact]
    public void An_abnormity_is_tied_to_combos_and_departments_not_yet_chosen()
    {
        // ks is the department and com = ks + 1 is the combo from DeptWithCombo. yc is an
        // abnormity with no links yet.
        int ks = DeptWithCombo(Unique("检验科"), Unique("血常规")), com = ks + 1, yc = NewId();
        Q.execSql("insert into report_m_abnormitys(report_m_abnormitys_id, abnormitys_name) values (" + yc + ", '" + Unique("贫血") + "')");
        string err = "";

        var coms = new Report_m_abnormitys_comsBF();
        // Before any link exists, the two-argument lookup with key "xcg" offers the combo as a
        // candidate for yc.
        Assert.Single(coms.GetMealComByabnormitys_id(yc, "xcg").Select("item_id = " + com));
        coms.Insert(new Report_m_abnormitys_comsBE { Report_m_abnormitys_id = yc, Com_id = com }, ref err, 1);
        Assert.Equal("", err);
        // GetDateByabnormitys_id lists the linked combos, here exactly one. Its ksname carries the
        // parent department's suffixed name, so only the prefix is compared.
        DataRow tied = coms.GetDateByabnormitys_id(yc).Rows.Cast<DataRow>().Single();
        Assert.StartsWith("检验科", tied["ksname"].ToString());
        // After linking, the one-argument overload no longer offers the combo for yc.
        Assert.Empty(coms.GetMealComByabnormitys_id(yc).Select("item_id = " + com));
        // Delete needs only the link's own id, which is read from the listed row.
        coms.Delete(new Report_m_abnormitys_comsBE { M_abnormitys_coms_id = Convert.ToInt32(tied["m_abnormitys_coms_id"]) }, ref err, 1);
        Assert.Equal("", err);
        Assert.Empty(coms.GetDateByabnormitys_id(yc).Rows);

        var depts = new Report_m_abnormitys_detailBF();
        // The department is offered in the ksnameid column as a department not yet tied to yc.
        Assert.Single(depts.GetKsDateByABNORMITYSID(yc).Select("ksnameid = " + ks));
        depts.Insert(new Report_m_abnormitys_detailBE { Report_m_abnormitys_id = yc, Abnormitys_detail_ksname_id = ks }, ref err, 1);
        Assert.Equal("", err);
        DataRow dept = depts.GetDateByABNORMITYSID(yc).Rows.Cast<DataRow>().Single();
        Assert.StartsWith("检验科", dept["统计相关科室"].ToString());
        // Once the department is tied, it drops out of yc's candidates. With -1, an id no seeded
        // abnormity uses, it is still offered, so the exclusion applies per abnormity.
        Assert.Empty(depts.GetKsDateByABNORMITYSID(yc).Select("ksnameid = " + ks));
        Assert.Single(depts.GetKsDateByABNORMITYSID(-1).Select("ksnameid = " + ks));
        var bean = new Report_m_abnormitys_detailBE { M_abnormitys_detail_id = Convert.ToInt32(dept["m_abnormitys_detail_id"]), Report_m_abnormitys_id = yc, Abnormitys_detail_ksname_id = ks, Place = 7 };
        depts.UpDate(bean, ref err, 1);
        // Assert.Equal compares as objects here, so 7m passes only if the place column comes back
        // as decimal and not as int. The same holds for the other m-suffixed expectations below.
        Assert.Equal(7m, depts.GetAll().Select("m_abnormitys_detail_id = " + bean.M_abnormitys_detail_id).Single()["place"]);
        depts.Delete(bean, ref err, 1);
        Assert.Equal("", err);
        // Deleting the same detail twice makes the second call report the delete-failed message.
        depts.Delete(bean, ref err, 1);
        Assert.Equal("删除失败！", err);
    }

    [Fact]
    public void An_illness_is_tied_to_combos_not_yet_chosen()
    {
        // The three ids are independent. No illness row is seeded for ill, and the combo comes
        // from tc_com, not xm_item.
        int type = NewId(), com = NewId(), ill = NewId();
        Q.execSql("insert into tc_com_type(com_type_id, com_type_name, place) values (" + type + ", '检验', 1)");
        // The combo is seeded with is_show 1 under its own combo type.
        Q.execSql("insert into tc_com(com_id, com_type_id, com_name, is_show) values (" + com + ", " + type + ", '" + Unique("肝功能") + "', 1)");
        var bf = new Report_m_iils_comsBF();
        string err = "";
        // Before linking, GetMealComByREPORT_M_IILS_ID offers the combo for ill under com_id.
        Assert.Single(bf.GetMealComByREPORT_M_IILS_ID(ill).Select("com_id = " + com));
        bf.Insert(new Report_m_iils_comsBE { Report_m_iils_id = ill, Com_id = com }, ref err, 1);
        Assert.Equal("", err);
        DataRow row = bf.GetDateByREPORT_M_IILS_ID(ill).Rows.Cast<DataRow>().Single();
        // 组合名称 holds the combo's suffixed name, so only its prefix is compared.
        Assert.StartsWith("肝功能", row["组合名称"].ToString());
        Assert.Empty(bf.GetMealComByREPORT_M_IILS_ID(ill).Select("com_id = " + com));
        // The update moves the link to ill + 1. The check below reads it back by the link id, and
        // ill + 1m keeps the expectation decimal.
        var bean = new Report_m_iils_comsBE { Report_m_iils_coms_id = Convert.ToInt32(row["report_m_iils_coms_id"]), Report_m_iils_id = ill + 1, Com_id = com };
        bf.UpDate(bean, ref err, 1);
        Assert.Equal(ill + 1m, bf.GetDateByID(bean.Report_m_iils_coms_id).Rows[0]["report_m_iils_id"]);
        bf.Delete(bean, ref err, 1);
        Assert.Equal("", err);
        // For this class, a second delete of the same link reports 记录不存在 and not the delete-failed
        // text.
        bf.Delete(bean, ref err, 1);
        Assert.Equal("记录不存在", err);
    }

    [Fact]
    public void An_illness_takes_main_check_findings_once_each()
    {
        int ill = NewId(), ks = NewId(), mc = NewId();
        string finding = Unique("脂肪肝");
        // The main check uses mc as both its id and its reg_id. The detail row below belongs to
        // it, sits in department ks and carries the finding with pym 'ZFG'.
        Q.execSql("insert into zj_main_check(mc_id, reg_id) values (" + mc + ", " + mc + ")");
        Q.execSql("insert into zj_mc_detail(mc_detail_id, mc_id, ksnameid, check_result, pym) values (" + mc + ", " + mc + ", " + ks + ", '" + finding + "', 'ZFG')");
        var bf = new Report_m_iils_detialBF();
        string err = "";
        // Before any insert, the finding is offered as a candidate for ill in department ks.
        Assert.Single(bf.GetM_AdviceByIlls_IDAndKsNameId(ill, ks).Rows);
        // The finding is inserted once padded with spaces and once plain. The single row read
        // below holds the unpadded text, so the insert trims the name and the second insert of the
        // same name adds no row and leaves err empty.
        bf.Insert(new Report_m_iils_detialBE { Report_m_iils_id = ill, Detial_name = " " + finding + " " }, ref err, 1);
        bf.Insert(new Report_m_iils_detialBE { Report_m_iils_id = ill, Detial_name = finding }, ref err, 1);
        Assert.Equal("", err);
        // GetDateByID here takes the illness id, not the detail id.
        DataRow row = bf.GetDateByID(ill).Rows.Cast<DataRow>().Single();
        Assert.Equal(finding, row["detial_name"]);
        // Once taken, the finding is no longer offered for ill, whether searched by department or
        // by name. Searching by pym "ZFG" with -1 still finds it, so the exclusion applies per
        // illness.
        Assert.Empty(bf.GetM_AdviceByIlls_IDAndKsNameId(ill, ks).Rows);
        Assert.Empty(bf.GetM_AdviceByIlls_IDAndMc(ill, finding).Rows);
        Assert.Single(bf.GetM_AdviceByIlls_IDAndPym(-1, "ZFG").Select("check_result = '" + finding + "'"));

        // The update passes the detail id read back from the row and sets Place to 2 along with
        // the new name.
        bf.UpDate(new Report_m_iils_detialBE { Report_m_iils_detial_id = Convert.ToInt32(row["report_m_iils_detial_id"]), Report_m_iils_id = ill, Detial_name = finding + "改", Place = 2 }, ref err, 1);
        Assert.Equal(finding + "改", bf.GetDateByID(ill).Rows[0]["detial_name"]);
        // DeleteAllByIll_Id returns an empty string on success and removes every detail of the
        // illness.
        Assert.Equal("", bf.DeleteAllByIll_Id(ill));
        Assert.Empty(bf.GetDateByID(ill).Rows);
    }

    [Fact]
    public void A_department_doctors_report_has_its_result_columns()
    {
        // BuildTJResultTable builds an empty table whose 14 columns must appear in exactly this
        // order, because the names are joined with commas and compared as one string.
        DataTable dt = new Tj_ks_doc_report().BuildTJResultTable();
        Assert.Equal("userbarcode,username,usersex,userage,userno,ksname,itemname,checkresult,zhengduan,jianyi,errorstate,checkdoc,checkdate,type",
            string.Join(",", dt.Columns.Cast<DataColumn>().Select(c => c.ColumnName)));
    }

    [Fact]
    public void A_members_last_check_and_follow_up_records_are_kept()
    {
        int member = NewId();
        var last = new WZ_HY_MCJLBBF();
        // InsertTJ and InsertZJ each add one row for the member. The checks below read their dates
        // back as year-month-day text and not as DateTime values.
        last.InsertTJ(member, 3, new DateTime(2026, 5, 1), "体检套餐A");
        last.InsertZJ(member, 3, new DateTime(2026, 6, 2), "体检套餐A");
        // Ordering by wz_hy_mcjlb_id puts InsertTJ's row first, so the tjrq and zjrq checks can
        // index the rows.
        DataTable rows = Q.GetTable("select tjrq, zjrq, glfa from wz_hy_mcjlb where wz_hyb_id = " + member + " order by wz_hy_mcjlb_id");
        Assert.Equal("2026-05-01", rows.Rows[0]["tjrq"]);
        Assert.Equal("2026-06-02", rows.Rows[1]["zjrq"]);

        // The positional arguments land as follows: the first in wz_hy_reg_id, the third in jlxm,
        // the sixth in xcgysj and the tenth (5) in wz_gyjh_id.
        new Wz_gyjlBF().Insert(member, 2, "电话随访", 1, "2026-06-02", "2026-07-02", 0, 1, "血压复查", 5, 1);
        DataRow r = Q.GetTable("select jlxm, xcgysj, wz_gyjh_id, jlcs from wz_gyjl where wz_hy_reg_id = " + member).Rows.Cast<DataRow>().Single();
        Assert.Equal("电话随访", r["jlxm"]);
        Assert.Equal("2026-07-02", r["xcgysj"]);
        Assert.Equal(5m, r["wz_gyjh_id"]);
    }

    [Fact]
    public void A_members_descriptive_results_are_saved_and_replaced()
    {
        int reg = NewId();
        string barcode = "W" + reg;
        // The registration uses reg as its own id and as the member id. Its barcode, "W" plus the
        // id, is passed to Inster below.
        Q.execSql("insert into wz_hy_reg(wz_hy_reg_id, wz_hyb_id, barcode, jglx) values (" + reg + ", " + reg + ", '" + barcode + "', 99)");
        var bf = new Wz_result_bewriteBF();
        var dt = new DataTable();
        // Inster reads these six columns from each row. The recorder fields are left blank in this
        // first pass.
        dt.Columns.Add("ZTLXMC"); dt.Columns.Add("NR"); dt.Columns.Add("sfyc"); dt.Columns.Add("lrr"); dt.Columns.Add("LRRZH"); dt.Columns.Add("LRRLX");
        dt.Rows.Add("饮食", "偏咸", "1", "", "", "");
        bf.Inster(reg, 99, "李医生", "ly", 1, dt, 1, barcode);
        DataRow row = bf.GetDateByReg_ID(reg).Rows.Cast<DataRow>().Single();
        Assert.Equal("偏咸", row["nr"]);
        // A blank LRRLX is stored as 职员, and sfyc "1" is shown as 异常.
        Assert.Equal("职员", row["lrrlx"]);
        Assert.Equal("异常", row["sfyc"]);

        // In the second pass the row carries its own recorder, with account "hy" and type "0".
        dt.Rows[0]["NR"] = "清淡"; dt.Rows[0]["sfyc"] = "0"; dt.Rows[0]["lrr"] = "会员本人"; dt.Rows[0]["LRRZH"] = "hy"; dt.Rows[0]["LRRLX"] = "0";
        bf.Update(reg, "王医生", "wy", 1, dt, reg);
        row = bf.GetDateByReg_ID(reg).Rows.Cast<DataRow>().Single();
        Assert.Equal("清淡", row["nr"]);
        // The row's own lrr is kept rather than replaced by Update's doctor argument. That
        // argument goes to xgr, and LRRLX "0" is shown as 会员.
        Assert.Equal("会员本人", row["lrr"]);
        Assert.Equal("王医生", row["xgr"]);
        Assert.Equal("会员", row["lrrlx"]);
        // Delete takes only the registration id and removes its descriptions.
        bf.Delete(reg);
        Assert.Empty(bf.GetDateByReg_ID(reg).Rows);
    }

    /// <summary>
    /// Each call builds a new table with 17 text columns, so a test can edit its copy without
    /// affecting later calls. The two blood pressure answers share XMLX "1" and carry p_XMID 11 and
    /// 12. The third answer has XMLX "2" and p_XMID "0".
    /// </summary>
    static DataTable Answers()
    {
        var dt = new DataTable();
        foreach (string c in "XMLX,p_XMLXMC,xmmc,xmjg,xmjgzt,sfyc,ckfw,xmms,bz,tplj,place,p_XMID,XMJGIDS,XMDW,lrr,LRRZH,lrrlx".Split(','))
            dt.Columns.Add(c);
        // This row is the only one with sfyc "1". Its value 150 is the one that later appears
        // among the abnormal results.
        dt.Rows.Add("1", "血压", "收缩压", "150", "偏高", "1", "90-140", "", "", "", "2", "11", "", "mmHg", "", "", "");
        dt.Rows.Add("1", "血压", "舒张压", "85", "正常", "0", "60-90", "", "", "", "3", "12", "", "mmHg", "", "", "");
        dt.Rows.Add("2", "饮食", "口味", "偏咸", "", "0", "", "", "", "", "1", "0", "", "", "", "", "");
        return dt;
    }

    [Fact]
    public void A_members_questionnaire_answers_are_saved_grouped_and_replaced()
    {
        int reg = NewId();
        string barcode = "Q" + reg;
        Q.execSql("insert into wz_hy_reg(wz_hy_reg_id, wz_hyb_id, barcode, jglx) values (" + reg + ", " + reg + ", '" + barcode + "', 72)");
        var bf = new Wz_result_itemBF();
        bf.Inster(reg, 72, "李医生", "ly", 1, Answers(), 1, barcode);

        DataTable all = bf.GetItemResultByRegID(reg);
        // The full result's default view yields three XMLXMC values in this order: 饮食, 血压, then an
        // empty one.
        Assert.Equal(new[] { "饮食", "血压", "" }, all.DefaultView.ToTable().Rows.Cast<DataRow>().Select(r => r["XMLXMC"].ToString()));
        // The overloads narrow by answer type and then by item, so type 1 gives the two blood
        // pressure answers and item 11 gives the single value 150.
        Assert.Equal(2, bf.GetItemResultByRegID(reg, 1).Rows.Count);
        Assert.Equal("150", bf.GetItemResultByRegID(reg, 1, 11).Rows[0]["xmjg"]);
        // After the first save, the added-item list holds one row, the original-item list two, and
        // the questionnaire-type list two.
        Assert.Single(bf.GetAddItemResultByRegID(reg).Rows);
        Assert.Equal(2, bf.GetYuanshiItemResultByRegID(reg).Rows.Count);
        Assert.Equal(2, bf.GetWjlxByReg_id(reg).Rows.Count);

        DataTable changed = Answers();
        // Dropping the third answer and editing the first leaves two answers to hand to Update.
        changed.Rows.RemoveAt(2);
        changed.Rows[0]["xmjg"] = "135"; changed.Rows[0]["lrr"] = "会员本人"; changed.Rows[0]["LRRZH"] = "hy"; changed.Rows[0]["lrrlx"] = "0";
        bf.Update(reg, "王医生", "wy", 1, changed, reg);
        DataRow first = bf.GetItemResultByRegID(reg, 1, 11).Rows.Cast<DataRow>().Single();
        Assert.Equal("135", first["xmjg"]);
        Assert.Equal("会员本人", first["lrr"]);
        Assert.Equal("王医生", first["xgr"]);
        // The added-item row is gone after Update, so Update replaces the saved set instead of
        // merging into it.
        Assert.Empty(bf.GetAddItemResultByRegID(reg).Rows);
    }

    [Fact]
    public void A_check_up_questionnaire_brings_its_descriptions_into_the_main_check()
    {
        int reg = NewId();
        string barcode = "T" + reg;
        // The check-up registration and the member registration share the id and barcode, which
        // lets the save reach both sides.
        Q.execSql("insert into tj_regist(reg_id, cid, barcode) values (" + reg + ", " + reg + ", '" + barcode + "')");
        Q.execSql("insert into wz_hy_reg(wz_hy_reg_id, wz_hyb_id, barcode, jglx) values (" + reg + ", " + reg + ", '" + barcode + "', 72)");
        Q.execSql("insert into xm_item(item_id, item_name) values (" + NewId() + ", '一般检查')");
        var told = new DataTable();
        // This is the descriptions table passed to the Inster overload that takes a table in place
        // of a number.
        foreach (string c in "ZTLXMC,NR,lrr,LRRZH,LRRLX".Split(',')) told.Columns.Add(c);
        told.Rows.Add("既往史", "高血压五年", "", "", "");
        // The second answer is tied to a check item, which takes its result.
        int item = NewId();
        Q.execSql("insert into xm_item(item_id, item_name) values (" + item + ", '舒张压')");
        // The questionnaire row keeps the item id as text in wbbh3, and p_XMID points the second
        // answer at the same id.
        Q.execSql("insert into wz_wj_tk(wz_tk_id, wbbh3) values (" + item + ", '" + item + "')");
        DataTable answers = Answers();
        answers.Rows[1]["p_XMID"] = item;
        var bf = new Wz_result_itemBF();
        bf.Inster(reg, 72, "李医生", "ly", 1, answers, told, barcode);
        // The second answer's xmjg, 85, lands in check_rusult (spelled so) of the check item for
        // this registration.
        Assert.Equal("85", Q.GetScalar("select check_rusult from tj_check_item where reg_id = " + reg + " and item_id = " + item));

        Assert.Equal(3, bf.GetItemResultByRegID(reg).Rows.Count);
        // The description is kept by the questionnaire and once more, under worker 6, by the main check's finding.
        Assert.Equal(new[] { "李医生", "问卷录入" }, new Wz_result_bewriteBF().GetDateByReg_ID(reg).Rows.Cast<DataRow>().Select(r => r["lrr"].ToString()).OrderBy(x => x));
        // The || operator concatenates text in this SQL, and ordering by yclx then ycnr fixes the
        // sequence. The told topic and content are stored under 283, and 150, from the only answer
        // with sfyc "1", is stored under 286.
        Assert.Equal(new[] { "283:既往史", "283:高血压五年", "286:150" }, Q.GetTable("select yclx || ':' || ycnr from wz_result_yc where wz_hy_reg_id = " + reg + " order by yclx, ycnr").Rows.Cast<DataRow>().Select(r => r[0].ToString()));
        // The main check's finding takes the told topic as check_result and its content as advice.
        DataRow finding = Q.GetTable("select item_name, check_result, advice from v_zj_main_admin_detail where reg_id = " + reg).Rows.Cast<DataRow>().Single();
        Assert.Equal("既往史", finding["check_result"]);
        Assert.Equal("高血压五年", finding["advice"]);

        told.Rows[0]["NR"] = "高血压六年";
        answers.Rows[1]["xmjg"] = "88";
        bf.Update(reg, "王医生", "wy", 1, answers, told);
        // Update rewrites the linked check item, so 88 replaces 85 while the answer count stays at
        // three.
        Assert.Equal("88", Q.GetScalar("select check_rusult from tj_check_item where reg_id = " + reg + " and item_id = " + item));
        Assert.Equal(3, bf.GetItemResultByRegID(reg).Rows.Count);
        // After Update, one description row is left with the new content. Two abnormal rows remain
        // in place of three, and the main check finding is gone.
        Assert.Equal("高血压六年", new Wz_result_bewriteBF().GetDateByReg_ID(reg).Rows.Cast<DataRow>().Single()["nr"]);
        Assert.Equal(2, Q.GetInt("select count(*) from wz_result_yc where wz_hy_reg_id = " + reg));
        Assert.Empty(Q.GetTable("select mc_detail_id from v_zj_main_admin_detail where reg_id = " + reg).Rows);
    }

    [Fact]
    public void A_members_abnormal_results_are_kept_and_found_by_topic()
    {
        int member = NewId();
        Q.execSql("insert into wz_hyb(wz_hyb_id, name, sex) values (" + member + ", '" + Unique("赵") + "', '男')");
        Q.execSql("insert into wz_hy_reg(wz_hy_reg_id, wz_hyb_id, barcode, jglx) values (" + member + ", " + member + ", 'Y" + member + "', 99)");
        var bf = new Wz_result_ycBF();
        // Insert takes the registration id directly. InsertBarcode finds the registration by its
        // barcode, so both rows end up under member.
        bf.Insert(member, 286, "7.8", "李医生", "ly", "空腹血糖", "", "1");
        bf.InsertBarcode("Y" + member, 286, "6.9", "李医生", "ly", "糖化血红蛋白", "", "1");
        Assert.Equal(2, bf.GetAll().Select("wz_hy_reg_id = " + member).Length);

        // The fragment begins with " and " and is appended to the lookup's own condition, which
        // limits matches to this member through the t alias.
        string where = " and t.wz_hyb_id = " + member + " ";
        // The two ArrayLists pair item names with conditions. Mode 0 matches the text exactly.
        // Mode 1 treats it as a comparison, so "> 7" matches 7.8 and "> 8" matches nothing.
        Assert.Single(bf.GetDateByYCLXAndYCORILL_IDAndNR(286, new ArrayList { "空腹血糖" }, new ArrayList { "7.8" }, 0, where).Rows);
        Assert.Single(bf.GetDateByYCLXAndYCORILL_IDAndNR(286, new ArrayList { "空腹血糖" }, new ArrayList { "> 7" }, 1, where).Rows);
        Assert.Empty(bf.GetDateByYCLXAndYCORILL_IDAndNR(286, new ArrayList { "空腹血糖" }, new ArrayList { "> 8" }, 1, where).Rows);

        // An unknown barcode makes InsertBarcode throw MyException, whose s field holds the
        // save-failed message.
        var e = Assert.Throws<MyException>(() => bf.InsertBarcode("无此条码" + member, 286, "1", "", "", "", "", "1"));
        Assert.Equal("保存异常结果失败！", e.s);
    }

    [Fact]
    public void Dictionary_kinds_are_kept_under_their_parent_with_unique_names()
    {
        var bf = new Wz_zdflbBF();
        int parent = NewId();
        string name = Unique("职业");
        // The kind is stored under parent, and GetDateBysjbh lists the kinds of that parent, here
        // exactly one.
        bf.Insert("ZY", name, "职业类别", parent);
        DataRow row = bf.GetDateBysjbh(parent).Rows.Cast<DataRow>().Single();
        int id = Convert.ToInt32(row["wz_zdflb_id"]);
        Assert.Equal(name, row["nameAndCount"]);
        Q.execSql("insert into wz_zdb(wz_zdb_id, wz_zdflb_id, name) values (" + NewId() + ", " + id + ", '教师')");
        // nameAndCount is the bare name while the kind has no entries. After one wz_zdb entry is
        // seeded, it becomes the name followed by "(1)".
        Assert.Equal(name + "(1)", bf.GetDateBysjbh(parent).Rows[0]["nameAndCount"]);

        bf.UpDate(id, "ZY", name + "改", "职业类别", 4, parent);
        Assert.Equal(name + "改", bf.GetDateByID(id).Rows[0]["name"]);
        // The three-argument Insert throws when the name equals the renamed kind's name.
        var e = Assert.Throws<MyException>(() => bf.Insert("ZY", name + "改", ""));
        Assert.Equal("增加字典类别失败！", e.s);
        // -id matches no stored kind, so UpDate throws with the update-failed message.
        e = Assert.Throws<MyException>(() => bf.UpDate(-id, "ZY", Unique("无"), "", 1));
        Assert.Equal("修改字典类别失败！", e.s);
    }

    [Fact]
    public void Disease_types_are_kept_with_unique_names()
    {
        var bf = new Zj_disease_typeBF();
        string err = "";
        var bean = new Zj_disease_typeBE { Disease_type_name = Unique("心血管"), Create_by = 1, Modify_by = 1, Use_state_id = 1, Key = "XXG", Is_show = 1 };
        bf.Insert(bean, ref err, 1);
        Assert.Equal("", err);
        DataRow row = bf.GetAll().Select("disease_type_name = '" + bean.Disease_type_name + "'").Single();
        // Use state 1 is shown as 在用 through use_state_name.
        Assert.Equal("在用", row["use_state_name"]);
        bean.Disease_type_id = Convert.ToInt32(row["disease_type_id"]);
        bf.Insert(bean, ref err, 1);
        // A second insert of the same name is refused with 名称已存在 in err.
        Assert.Equal("名称已存在", err);

        err = "";
        bean.Disease_type_name += "改";
        bf.UpDate(bean, ref err, 1);
        Assert.Equal("", err);
        Assert.Equal(bean.Disease_type_name, bf.GetDateByID(bean.Disease_type_id).Rows[0]["disease_type_name"]);
        // UpDatePlace returns true when a row was moved to the new place.
        Assert.True(bf.UpDatePlace(bean.Disease_type_id, 9, 1));
        bf.Delete(bean, ref err, 1);
        Assert.Equal("", err);
        bf.Delete(bean, ref err, 1);
        Assert.Equal("记录不存在", err);
    }

    [Fact]
    public void Main_check_diagnoses_are_found_by_their_initials()
    {
        var bf = new Zj_m_diagnoseBF();
        string err = "";
        string name = Unique("高血压");
        var bean = new Zj_m_diagnoseBE { Diagnose_result = name, Create_by = 1, Modify_by = 1, Use_state_id = 1, Is_countercheck = 1, Countercheck_days = 30, Countercheck_content = "复查血压" };
        bf.Insert(bean, ref err, 1);
        Assert.Equal("", err);
        // GetDateByPym finds the diagnosis by "gxy", the lowercase pinyin initials of its Chinese
        // prefix.
        DataRow row = bf.GetDateByPym("gxy").Select("diagnose_result = '" + name + "'").Single();
        Assert.Equal(30m, row["countercheck_days"]);
        bean.M_diagnose_id = Convert.ToInt32(row["m_diagnose_id"]);

        bean.Diagnose_result = Unique("糖尿病");
        bf.UpDate(bean, ref err, 1);
        Assert.Equal("", err);
        // After the rename, "tnb" finds the row, so UpDate recomputes the lookup key from the new
        // name.
        Assert.Single(bf.GetDateByPym("tnb").Select("m_diagnose_id = " + bean.M_diagnose_id));
        Assert.Equal(bean.Diagnose_result, bf.GetDateByID(bean.M_diagnose_id).Rows[0]["diagnose_result"]);
        // This class's Delete takes the id and err only. A second call on the same id reports the
        // delete-failed message.
        bf.Delete(bean.M_diagnose_id, ref err);
        Assert.Equal("", err);
        bf.Delete(bean.M_diagnose_id, ref err);
        Assert.Equal("删除失败！", err);
    }

    [Fact]
    public void Main_check_diagnose_types_are_kept_with_unique_names()
    {
        var bf = new Zj_mc_diagnose_typeBF();
        string err = "";
        var bean = new Zj_mc_diagnose_typeBE { Mc_diagnose_type_name = Unique("明确诊断"), Create_by = 1, Modify_by = 1, Use_state_id = 1, Can_del = 1, Is_show = 1 };
        bf.Insert(bean, ref err, 1);
        Assert.Equal("", err);
        DataRow row = bf.GetAll().Select("mc_diagnose_type_name = '" + bean.Mc_diagnose_type_name + "'").Single();
        // create_by 1 is shown as 系统管理员 through create_by_name.
        Assert.Equal("系统管理员", row["create_by_name"]);
        bean.Mc_diagnose_type_id = Convert.ToInt32(row["mc_diagnose_type_id"]);
        bf.Insert(bean, ref err, 1);
        Assert.Equal("名称已存在", err);

        err = "";
        bean.Memo = "改";
        bf.UpDate(bean, ref err, 1);
        Assert.Equal("", err);
        Assert.Equal("改", bf.GetDateByID(bean.Mc_diagnose_type_id).Rows[0]["memo"]);
        Assert.True(bf.UpDatePlace(bean.Mc_diagnose_type_id, 9, 1));
        bf.Delete(bean, ref err, 1);
        Assert.Equal("", err);
        // After the delete, UpDatePlace has no row to move and returns false.
        Assert.False(bf.UpDatePlace(bean.Mc_diagnose_type_id, 9, 1));
    }

    [Fact]
    public void Main_check_group_types_are_kept_with_unique_names()
    {
        var bf = new Zj_mc_group_typeBF();
        string err = "";
        var a = new Zj_mc_group_typeBE { Mc_group_type_name = Unique("心血管组"), Create_by = 1, Modify_by = 1, Use_state_id = 1, Can_del = 1 };
        var b = new Zj_mc_group_typeBE { Mc_group_type_name = Unique("消化组"), Create_by = 1, Modify_by = 1, Use_state_id = 1, Can_del = 1 };
        bf.Insert(a, ref err, 1);
        bf.Insert(b, ref err, 1);
        Assert.Equal("", err);
        a.Mc_group_type_id = Convert.ToInt32(bf.GetAll().Select("mc_group_type_name = '" + a.Mc_group_type_name + "'").Single()["mc_group_type_id"]);

        // Renaming a to b's existing name is refused with 名称已存在. A fresh name is then accepted
        // once err is cleared.
        a.Mc_group_type_name = b.Mc_group_type_name;
        bf.UpDate(a, ref err, 1);
        Assert.Equal("名称已存在", err);
        err = "";
        a.Mc_group_type_name = Unique("心脏组");
        bf.UpDate(a, ref err, 1);
        Assert.Equal("", err);
        Assert.Equal(a.Mc_group_type_name, bf.GetDateByID(a.Mc_group_type_id).Rows[0]["mc_group_type_name"]);
        Assert.True(bf.UpDatePlace(a.Mc_group_type_id, 3, 1));
        bf.Delete(a, ref err, 1);
        Assert.Equal("", err);
        Assert.Empty(bf.GetDateByID(a.Mc_group_type_id).Rows);
    }

    [Fact]
    public void A_main_check_state_is_changed_but_not_made()
    {
        int id = NewId();
        // The state row is seeded with raw SQL, because only UpDate and UpDatePlace are exercised
        // on it.
        Q.execSql("insert into zj_mc_state(mc_state_id, mc_state_name, use_state_id, create_by) values (" + id + ", '已总检', 1, 1)");
        var bf = new Zj_mc_stateBF();
        string err = "";
        var bean = new Zj_mc_stateBE { Mc_state_id = id, Modify_by = 1, Use_state_id = 1, Memo = "总检完成", Key = "YZJ", Is_show = 1 };
        bf.UpDate(bean, ref err, 1);
        Assert.Equal("", err);
        DataRow row = bf.GetDateByID(id).Rows[0];
        Assert.Equal("总检完成", row["memo"]);
        // modify_by 1 is shown as 系统管理员 through modify_by_name.
        Assert.Equal("系统管理员", row["modify_by_name"]);
        Assert.Single(bf.GetAll().Select("mc_state_id = " + id));
        Assert.True(bf.UpDatePlace(id, 2, 1));

        // A negated id matches no state, so UpDate reports 记录不存在.
        bean.Mc_state_id = -id;
        bf.UpDate(bean, ref err, 1);
        Assert.Equal("记录不存在", err);
    }

    [Fact]
    public void Imported_department_summaries_keep_their_lines()
    {
        int reg = NewId();
        string err = "";
        var summaries = new imp_Tj_ks_summaryBF();
        // Insert returns the new summary's id, which must equal the id stored for this
        // registration.
        int sid = summaries.Insert(new Tj_ks_summaryBE { Item_id = 7, Reg_id = reg, Create_by = 1 }, ref err, 1);
        Assert.Equal(sid, Q.GetInt("select ks_summary_id from tj_ks_summary where reg_id = " + reg));
        err = "";
        Assert.Equal(1m, summaries.GetDateByID(sid).Rows[0]["create_by"]);
        // Insert fills modify_by with the same worker as create_by.
        Assert.Equal(1m, summaries.GetDateByID(sid).Rows[0]["modify_by"]);

        var lines = new imp_Tj_ks_sumary_detailBF();
        // The abnormal flag id is looked up by its name, not hard-coded.
        int flag = lines.GetCheck_Result_Flag_IDByName("异常");
        lines.Insert(new Tj_ks_sumary_detailBE { Ks_summary_id = sid, Sum_content = " 心率偏快 ", Is_abnormity = flag, Memo = "导入", Create_by = 1 }, ref err, 1);
        Assert.Equal("", err);
        DataRow line = lines.GetAll().Select("ks_summary_id = " + sid).Single();
        // The padded content is stored trimmed.
        Assert.Equal("心率偏快", line["sum_content"]);
        // A line under a summary id that matches nothing is refused with 记录不存在.
        lines.Insert(new Tj_ks_sumary_detailBE { Ks_summary_id = -sid, Sum_content = "无小结", Create_by = 1 }, ref err, 1);
        Assert.Equal("记录不存在", err);
        err = "";
        var bean = new Tj_ks_sumary_detailBE { Ks_sumary_detail_id = Convert.ToInt32(line["ks_sumary_detail_id"]), Ks_summary_id = sid, Sum_content = "心率正常", Is_abnormity = 1, Modify_by = 1, Use_state_id = 1 };
        lines.UpDate(bean, ref err, 1);
        Assert.Equal("心率正常", lines.GetDateByID(bean.Ks_sumary_detail_id).Rows[0]["sum_content"]);
        lines.Delete(bean.Ks_sumary_detail_id, ref err, 1);
        Assert.Equal("", err);
        // A second delete of the same line reports 记录不存在.
        lines.Delete(bean.Ks_sumary_detail_id, ref err, 1);
        Assert.Equal("记录不存在", err);

        err = "";
        summaries.Delete(new Tj_ks_summaryBE { Ks_summary_id = sid }, ref err, 1);
        Assert.Equal("", err);
        Assert.Empty(summaries.GetDateByID(sid).Rows);
    }

    [Fact]
    public void An_imported_main_check_keeps_its_time_doctor_and_findings()
    {
        int reg = NewId(), ks = NewId();
        var when = new DateTime(2025, 3, 4, 10, 30, 0);
        string mc = "", err = "";
        var bf = new imp_zjBF();
        // The new main check id comes back through mc as text. The last argument, 2, becomes both
        // create_by and modify_by, and when is stored unchanged as mc_time.
        bf.Ins_zj_main_check(1, ref mc, reg, 1, "导入", ref err, 1, when, 2);
        Assert.Equal("", err);
        DataRow main = Q.GetTable("select reg_id, create_by, modify_by, chushen_by, main_check_state_id, mc_time from zj_main_check where mc_id = " + mc).Rows[0];
        Assert.Equal(2m, main["create_by"]);
        Assert.Equal(2m, main["modify_by"]);
        Assert.Equal(when, main["mc_time"]);
        string again = "";
        // A second main check for the same registration is refused and the row count stays at one.
        bf.Ins_zj_main_check(1, ref again, reg, 1, "再导入", ref err, 1, when, 2);
        Assert.Equal("该登记已有总检记录", err);
        Assert.Equal(1, Q.GetInt("select count(*) from zj_main_check where reg_id = " + reg));
        err = "";

        // The padded result and advice are stored trimmed. The view reports the registration
        // through the main check the detail belongs to.
        bf.Ins_zj_mc_detail("一般检查", Convert.ToInt32(mc), 1, ks, " 血压偏高 ", " 低盐饮食 ", "导入", ks, ref err, 1, when, 2);
        Assert.Equal("", err);
        DataRow detail = Q.GetTable("select check_result, advice, reg_id from v_zj_main_admin_detail where mc_id = " + mc).Rows.Cast<DataRow>().Single();
        Assert.Equal("血压偏高", detail["check_result"]);
        Assert.Equal("低盐饮食", detail["advice"]);
        Assert.Equal((decimal)reg, detail["reg_id"]);
    }

    [Fact]
    public void A_financial_join_is_kept_with_its_summed_lines()
    {
        // Next(90) gives 0 to 89, so the year falls between 1990 and 2079. The RNG is seeded from
        // a GUID hash, so reruns pick different years.
        int worker = NewId(), year = 1990 + new Random(Guid.NewGuid().GetHashCode()).Next(90);
        var mains = new reportjoin_mainBF();
        string err = "";
        // Insert returns the new id, which must be positive. The stored period covers January of
        // year.
        int main = mains.Insert(new reportjoin_mainBE { StatisticsDate1 = new DateTime(year, 1, 1), StatisticsDate2 = new DateTime(year, 1, 31), StatisticsMoney = 300, OtherMoney = 20, JoinMoney = 320, JoinDate = new DateTime(year, 2, 1), Create_By = worker, Create_Name = "出纳" }, ref err, 1);
        Assert.Equal("", err);
        Assert.True(main > 0);
        // IsExitsDate is true for a range that starts inside the stored period and for one that
        // encloses it. After the delete, it is false for a range inside it.
        Assert.True(mains.IsExitsDate(new DateTime(year, 1, 15), new DateTime(year, 3, 1)));
        Assert.True(mains.IsExitsDate(new DateTime(year - 1, 12, 1), new DateTime(year, 2, 28)));
        Assert.Contains(year.ToString(), mains.GetYearList(ref err));
        // The year goes in as a quoted SQL literal. An empty string drops the year filter, and the
        // fresh worker id still limits the list to one row.
        Assert.Equal(320m, mains.GetMainListByYear("'" + year + "'", worker).Rows.Cast<DataRow>().Single()["joinmoney"]);
        Assert.Single(mains.GetMainListByYear("", worker).Rows);

        var lines = new reportjoin_detailBF();
        // Both lines share ItemCode A01 and come from different sources.
        lines.Insert(new reportjoin_detailBE { Main_Id = main, WhereFrom = "个人", ItemCode = "A01", ItemName = "血常规", CwType = "化验", Unit = "次", ItemPrice = 20, Num = 2, Money = 40 }, ref err, 1);
        lines.Insert(new reportjoin_detailBE { Main_Id = main, WhereFrom = "团体", ItemCode = "A01", ItemName = "血常规", CwType = "化验", Unit = "次", ItemPrice = 20, Num = 3, Money = 60 }, ref err, 1);
        Assert.Equal("", err);
        // GetSumDetailList merges the two lines into one row: 数次 is 2 + 3 = 5 and 金额 is 40 + 60 =
        // 100.
        DataRow sum = lines.GetSumDetailList(main.ToString()).Rows.Cast<DataRow>().Single();
        Assert.Equal(5m, sum["数次"]);
        Assert.Equal(100m, sum["金额"]);

        // Delete on the lines takes the main id and returns true, and the main record is then
        // deleted the same way.
        Assert.True(lines.Delete(main));
        Assert.True(mains.Delete(main));
        Assert.Empty(lines.GetSumDetailList(main.ToString()).Rows);
        Assert.False(mains.IsExitsDate(new DateTime(year, 1, 15), new DateTime(year, 1, 20)));
    }
    [Fact]
    public void A_service_finds_its_crowd_by_abnormity_illness_and_risk_factor()
    {
        // cid is the client, and old and last are its two registrations. ks is a department whose
        // combo is item = ks + 1.
        int cid = NewId(), old = cid + 1, last = cid + 2, ks = DeptWithCombo(Unique("内科"), Unique("血压")), item = ks + 1;
        // ycItem is tied to the combo and ycKs to the department. ill and body serve the illness
        // and service parts further down.
        int ycItem = NewId(), ycKs = ycItem + 1, ill = NewId(), body = NewId();
        string name = Unique("血压高");
        Q.execSql("insert into kh_client(cid, name) values (" + cid + ", '钱')");
        Q.execSql("insert into tj_regist(reg_id, cid, barcode) values (" + old + ", " + cid + ", 'O" + old + "')");
        Q.execSql("insert into tj_regist(reg_id, cid, barcode) values (" + last + ", " + cid + ", 'L" + last + "')");
        Q.execSql("insert into report_m_abnormitys(report_m_abnormitys_id, abnormitys_name) values (" + ycItem + ", '" + name + "')");
        Q.execSql("insert into report_m_abnormitys(report_m_abnormitys_id, abnormitys_name) values (" + ycKs + ", '心律不齐')");
        Q.execSql("insert into report_m_abnormitys_coms(m_abnormitys_coms_id, report_m_abnormitys_id, com_id) values (" + ycItem + ", " + ycItem + ", " + item + ")");
        Q.execSql("insert into report_m_abnormitys_detail(m_abnormitys_detail_id, report_m_abnormitys_id, abnormitys_detail_ksname_id) values (" + ycKs + ", " + ycKs + ", " + ks + ")");
        foreach (int reg in new[] { old, last })
            Q.execSql("insert into tj_check_item(check_item_id, reg_id, item_id, check_result_flag_id) values (" + reg + ", " + reg + ", " + item + ", 3)");
        Q.execSql("insert into tj_ks_summary(ks_summary_id, reg_id, item_id) values (" + last + ", " + last + ", " + ks + ")");
        // Only the later registration gets a department summary line, and its text contains the
        // name of ycKs.
        Q.execSql("insert into tj_ks_sumary_detail(ks_sumary_detail_id, ks_summary_id, sum_content, is_abnormity) values (" + last + ", " + last + ", '窦性心律不齐', 2)");
        var bf = new FWZhongHeBF();
        string ids = ycItem + "," + ycKs;
        // The abnormity ids go in comma-separated. The client comes back once, under the barcode
        // of its later registration.
        DataRow crowd = bf.GetRenQuByYiChangID2(ids).Rows.Cast<DataRow>().Single(r => Convert.ToInt32(r["cid"]) == cid);
        Assert.Equal("L" + last, crowd["barcode"]);
        // ycName joins both matched abnormity names with commas. They are compared after sorting
        // because their order is not fixed.
        Assert.Equal(new[] { name, "心律不齐" }.OrderBy(x => x), crowd["ycName"].ToString().Split(',').OrderBy(x => x));
        // The other variant yields a ycName of the same length for this client.
        Assert.Equal(crowd["ycName"].ToString().Length, bf.GetRenQuByYiChangID(ids).Rows.Cast<DataRow>().Single(r => Convert.ToInt32(r["cid"]) == cid)["ycName"].ToString().Length);

        Q.execSql("insert into report_m_iils(report_m_iils_id, ills_name) values (" + ill + ", '" + name + "病')");
        Q.execSql("insert into zj_main_check(mc_id, reg_id) values (" + last + ", " + last + ")");
        Q.execSql("insert into zj_mc_diagnose(main_check_diagnose_id, mc_id, ill_id) values (" + last + ", " + last + ", " + ill + ")");
        // The diagnosis ties the illness to the later registration's main check, so
        // GetRenQuByIllID2 returns that barcode and the illness name.
        DataRow sick = bf.GetRenQuByIllID2(ill.ToString()).Rows.Cast<DataRow>().Single();
        Assert.Equal("L" + last, sick["barcode"]);
        Assert.Equal(name + "病", sick["illName"]);
        Q.execSql("insert into fw_serbodypersettoills(auto_id, srvbodypers_id, ill_id) values (" + body + ", " + body + ", " + ill + ")");
        // Tying the illness to body moves it from the unselected list to the selected list.
        Assert.Single(bf.GetSelectedIlls(body).Rows);
        Assert.Empty(bf.GetNoSelectedIlls(body).Select("ill_id = " + ill));

        int factor = NewId();
        // The factor id keys every row of the chain: factor, customer, register, illness
        // evaluation, factor link and evaluation with 重度 and use_flag 1.
        Q.execSql("insert into jk_eval_interfix_factor(interfix_factor_id, interfix_factor_name, interfix_factor_type) values (" + factor + ", '吸烟', '危险因素')");
        Q.execSql("insert into jk_customers(cus_id, cus_code) values (" + factor + ", 'C" + factor + "')");
        Q.execSql("insert into jk_cus_register(register, cus_id, register_code) values (" + factor + ", " + factor + ", 'R1')");
        Q.execSql("insert into jk_per_ill_eval(eval_ill_id, register) values (" + factor + ", " + factor + ")");
        Q.execSql("insert into jk_ill_interfix_factor(ill_factor_id, interfix_factor_id) values (" + factor + ", " + factor + ")");
        Q.execSql("insert into jk_pill_eval_inter_fac_cir(eval_ill_id, ill_factor_id, factor_evaluate, use_flag) values (" + factor + ", " + factor + ", '重度', 1)");
        // A factor of type 危险因素 appears in GetWXYSDataTable and not in GetSHFSDataTable.
        Assert.Single(bf.GetWXYSDataTable().Select("interfix_factor_id = " + factor));
        Assert.Empty(bf.GetSHFSDataTable().Select("interfix_factor_id = " + factor));
        // The factor is tied to body through the same table the illness used, with the factor id
        // in ill_id.
        Q.execSql("insert into fw_serbodypersettoills(auto_id, srvbodypers_id, ill_id) values (" + factor + ", " + body + ", " + factor + ")");
        Assert.Single(bf.GetSelectedWXYS(body).Rows);
        // The result is the factor name, a full-width colon, the evaluation and a trailing
        // semicolon.
        Assert.Equal("吸烟：重度;", bf.GetPopleSErrFactor(factor.ToString()).Rows.Cast<DataRow>().Single()["errfactorResults"]);
    }

    [Fact]
    public void Groups_chosen_for_a_service_bring_their_parents()
    {
        int top = NewId(), child = top + 1, body = NewId();
        Q.execSql("insert into tt_groups(group_id, group_name, father) values (" + top + ", '" + Unique("集团") + "', null)");
        Q.execSql("insert into tt_groups(group_id, group_name, father) values (" + child + ", '" + Unique("分公司") + "', " + top + ")");
        // The condition row for body, with condtion_id 100, points at the child group through
        // standby_id.
        Q.execSql("insert into fw_condtionset(auto_id, body_id, condtion_id, standby_id) values (" + body + ", " + body + ", 100, " + child + ")");
        var bf = new FWZhongHeBF();
        // GetNodeAndParent lists the node first and then its parent, separated by commas.
        Assert.Equal(child + "," + top, bf.GetNodeAndParent(child));
        // Choosing the child brings in its parent, so both group ids come back for body.
        Assert.Equal(new[] { top, child }, bf.GetGroupSelectedAll(body).Rows.Cast<DataRow>().Select(r => Convert.ToInt32(r["group_id"])).OrderBy(x => x));
        Assert.Equal(2, bf.GetGroupSelected(child).Rows.Count);
        Assert.Empty(bf.GetGroupNoSelected().Select("group_id = " + child));
        Assert.Single(bf.GetGroupSelfAndNotInCondtion(body).Select("group_id = " + child));
        Assert.Single(bf.GetAllGroupByAccount().Select("group_id = " + child));
        // After DeleteFatherByJKJZ on the child, GetGroupJKJZList for body returns no rows.
        bf.DeleteFatherByJKJZ(child);
        Assert.Empty(bf.GetGroupJKJZList(body).Rows);

        // The same two ids are reused in a separate table, with 0 as the top node's father.
        Q.execSql("insert into fw_serbodypersset(srvbodypers_id, srvbodypers_name, father) values (" + top + ", '随访', 0)");
        Q.execSql("insert into fw_serbodypersset(srvbodypers_id, srvbodypers_name, father) values (" + child + ", '电话随访', " + top + ")");
        Assert.Equal(top.ToString(), bf.GetTopNodeId(child.ToString()));

        Q.execSql("insert into fw_serverbodys(body_id, body_name) values (" + body + ", '高血压管理')");
        Q.execSql("insert into fw_timerule_name(timerule_name_id, timetype_id, timerule_name) values (" + body + ", 22, '每月')");
        // The link row ties body to its time rule name, which GetDataByServer_Id returns.
        Q.execSql("insert into fw_bodytotimerule(srvcretotimerule_id, body_id, timerule_name_id) values (" + body + ", " + body + ", " + body + ")");
        Assert.Equal("每月", bf.GetDataByServer_Id(body).Rows.Cast<DataRow>().Single()["timerule_name"]);
    }
}
