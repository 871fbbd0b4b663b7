/*
 * Integration tests that drive the health-check business classes against a live database and check
 * the tables and report data sets they return. Most tests seed rows by handing raw SQL to QueryBF,
 * or insert through the business classes. The ids come from Ids.Draw or carry a GUID suffix so
 * that repeated runs do not collide. GroupReportTests.Seed and PersonalReportTests.Seed each build
 * a small batch or client that the later classes reuse, each call with fresh ids. Tests that
 * change a system parameter in jb_sys_para_lst set it back in a finally block, because later tests
 * read the same row.
 */
using System;
using System.Data;
using System.Linq;
using CheckUpBE;
using CheckUpBF;
using Xunit;

public class ReportsTests
{
    /// <summary>
    /// Appends the first six hex digits of a fresh GUID ("N" format has no hyphens), so each run's
    /// names are distinct and can later be found by name alone.
    /// </summary>
    static string Unique(string s) { return s + Guid.NewGuid().ToString("N").Substring(0, 6); }
    /// <summary>
    /// Finds the id of a row just inserted by its unique name, since the Insert calls here return
    /// no id. The filter quotes the name as a DataTable expression literal. [0] takes the first
    /// match, and an empty result throws IndexOutOfRangeException, which fails the calling test.
    /// </summary>
    static int Id(DataTable t, string col, string name, string nameCol)
    {
        return Convert.ToInt32(t.Select(nameCol + " = '" + name + "'")[0][col]);
    }

    // Report type -> report -> template, as the report designer builds its tree.
    static Bb_rpt_type_lstBE NewType(int father = 0)
    {
        // Builds a report type under the given father; the default father 0 makes a top-level type
        // that the other tests hang reports on.
        var bf = new Bb_rpt_type_lstBF();
        string err = "";
        var t = new Bb_rpt_type_lstBE { Report_type_name = Unique("体检报告"), Father = father, Create_by = 1, Use_state_id = 1, Can_del = 1, Is_show = 1, Is_defalt_show = 1 };
        // Insert reports failure only through the ref string, so every helper asserts it stayed
        // empty before it looks the new row up.
        bf.Insert(t, ref err, 1);
        Assert.Equal("", err);
        // The new id is read back through GetAll by the GUID-suffixed name, so the returned entity
        // can be used for Update and Delete afterwards.
        t.Report_type_id = Id(bf.GetAll(), "report_type_id", t.Report_type_name, "report_type_name");
        return t;
    }

    /// <summary>
    /// Inserts a report under typeId and returns its id, found by name the same way as the type.
    /// </summary>
    static int NewReport(int typeId, string name)
    {
        var bf = new Bb_report_lstBF();
        string err = "";
        bf.Insert(new Bb_report_lstBE { Report_type_id = typeId, Report_name = name, Create_by = 1, Use_state_id = 1 }, ref err, 1);
        Assert.Equal("", err);
        return Id(bf.GetAll(), "report_id", name, "report_name");
    }

    /// <summary>
    /// Inserts a template under reportId with the given URL and returns its id, found by template
    /// name.
    /// </summary>
    static int NewTemplate(int reportId, string name, string url)
    {
        var bf = new Bb_rpt_template_lstBF();
        string err = "";
        bf.Insert(new Bb_rpt_template_lstBE { Report_id = reportId, Report_templ_name = name, Url = url, Create_by = 1, Use_state_id = 1 }, ref err, 1);
        Assert.Equal("", err);
        return Id(bf.GetAll(), "report_templ_id", name, "report_templ_name");
    }

    [Fact]
    public void Report_types_are_maintained_with_one_default_per_parent()
    {
        // Builds one parent type with two children, so that the default-show switch has a sibling
        // to clear.
        var bf = new Bb_rpt_type_lstBF();
        var father = NewType();
        var a = NewType(father.Report_type_id);
        var b = NewType(father.Report_type_id);
        // GetAllByView must expose the father column and a pinyin code column alongside the name.
        DataRow row = bf.GetAllByView().Select("report_type_id = " + a.Report_type_id)[0];
        Assert.Equal(a.Report_type_name, row["report_type_name"]);
        // The column comes back boxed as decimal, and Assert.Equal on objects compares the types
        // too, so the expected id is cast to decimal first.
        Assert.Equal((decimal)father.Report_type_id, row["father"]);
        // The name starts with 体检报告, whose pinyin initials are TJBG; only the first four letters
        // are checked because the GUID suffix follows them.
        Assert.Equal("TJBG", row["pym"].ToString().Substring(0, 4));

        // Making b the default under father must clear the flag on sibling a, so that one default
        // per parent remains: a goes to 0 and b to 1.
        Assert.True(bf.ExecDefaultShow(b.Report_type_id, father.Report_type_id));
        Assert.Equal(0m, bf.GetDateByID(a.Report_type_id).Rows[0]["is_defalt_show"]);
        Assert.Equal(1m, bf.GetDateByID(b.Report_type_id).Rows[0]["is_defalt_show"]);
        // GetFather must list b, a child type, as a candidate entry.
        Assert.Single(bf.GetFather().Select("report_type_id = " + b.Report_type_id));

        string err = "";
        // Modify_by, Place and Modify_time are set because Update writes them along with the new
        // name.
        a.Report_type_name = Unique("团检报告"); a.Modify_by = 1; a.Place = 4; a.Modify_time = DateTime.Now;
        bf.Update(a, ref err, 1);
        Assert.Equal("", err);
        // GetFatherTree must reflect the rename, which shows that the tree is read fresh from the
        // table.
        Assert.Equal(a.Report_type_name, bf.GetFatherTree().Select("report_type_id = " + a.Report_type_id)[0]["report_type_name"]);

        // b was already inserted by NewType, so inserting it again must be refused with the
        // name-exists message.
        bf.Insert(b, ref err, 1);
        Assert.Equal("名称已存在", err);
        err = "";
        // Can_del 0 is saved through Update first, because Delete checks the stored row rather
        // than the object passed in.
        a.Can_del = 0;
        bf.Update(a, ref err, 1);
        // The refused delete leaves the message 该记录不允许删除 in err; this test treats it as the
        // record-may-not-be-deleted case.
        bf.Delete(a, ref err, 1);
        Assert.Equal("该记录不允许删除", err);
        err = "";
        // err is cleared before the call so that an empty value afterwards proves this delete
        // succeeded.
        bf.Delete(b, ref err, 1);
        Assert.Equal("", err);
        // After deletion GetDateByID returns an empty table rather than throwing.
        Assert.Equal(0, bf.GetDateByID(b.Report_type_id).Rows.Count);
    }

    [Fact]
    public void Reports_and_templates_hang_under_their_type()
    {
        var type = NewType();
        string rname = Unique("个人报告"), tname = Unique("个人模板");
        // Chains type to report to template, the same tree the report designer builds.
        int report = NewReport(type.Report_type_id, rname);
        int templ = NewTemplate(report, tname, "http://127.0.0.1/rpt/" + tname + ".frx");

        var rbf = new Bb_report_lstBF();
        // GetViewBy_Report_Type_ID joins the type name onto each report of that type.
        Assert.Equal(type.Report_type_name, rbf.GetViewBy_Report_Type_ID(type.Report_type_id).Rows[0]["report_type_name"]);
        // The show variant adds a fixed 预览 column that the designer grid displays.
        Assert.Equal("预览", rbf.GetViewBy_Report_Type_ID_show(type.Report_type_id).Rows[0]["show"]);

        var tbf = new Bb_rpt_template_lstBF();
        // GetRptUrl goes from a type id through its report down to the template's URL.
        Assert.Equal("http://127.0.0.1/rpt/" + tname + ".frx", tbf.GetRptUrl(type.Report_type_id));
        Assert.Equal(rname, tbf.GetAllByView().Select("report_templ_id = " + templ)[0]["report_name"]);
        Assert.Single(tbf.GetAllByReport().Select("report_templ_id = " + templ));
        DataTable tree = tbf.GetAllByReportTemp();
        // In the combined tree a template's father is 999 plus its report id, which keeps report
        // nodes apart from type nodes; for example report 12 gives the template father 1011, while
        // the report's own father is its type id.
        Assert.Equal((decimal)(999 + report), tree.Select("name = '" + tname + "'")[0]["father"]);
        Assert.Equal((decimal)type.Report_type_id, tree.Select("name = '" + rname + "'")[0]["father"]);

        string err = "";
        // The entity carries every column UpDate writes, including Place and Modify_time, and the
        // URL is changed so the update can be seen.
        var t = new Bb_rpt_template_lstBE { Report_templ_id = templ, Report_id = report, Report_templ_name = tname, Url = "new.frx", Use_state_id = 1, Modify_by = 1, Place = 2, Modify_time = DateTime.Now };
        tbf.UpDate(t, ref err, 1);
        Assert.Equal("new.frx", tbf.GetDateByID(templ).Rows[0]["url"]);
        // The template is deleted before its report, so the report has no child rows when it is
        // deleted later.
        tbf.Delete(t, ref err, 1);
        Assert.Equal("", err);
        Assert.Equal(0, tbf.GetDateByID(templ).Rows.Count);

        // The report is renamed by appending 改, which proves UpDate writes the name.
        var r = new Bb_report_lstBE { Report_id = report, Report_type_id = type.Report_type_id, Report_name = rname + "改", Use_state_id = 1, Modify_by = 1, Modify_time = DateTime.Now };
        rbf.UpDate(r, ref err, 1);
        Assert.Equal(rname + "改", rbf.GetDateByID(report).Rows[0]["report_name"]);
        rbf.Delete(r, ref err, 1);
        Assert.Equal("", err);
        Assert.Equal(0, rbf.GetDateByID(report).Rows.Count);
        // Deleting the same report a second time must report the not-found message 记录不存在 instead
        // of succeeding silently.
        rbf.Delete(r, ref err, 1);
        Assert.Equal("记录不存在", err);
    }

    [Fact]
    public void Data_sheets_are_typed_and_linked_to_templates()
    {
        string err = "";
        var tbf = new Bb_datasheet_type_lstBF();
        var type = new Bb_datasheet_type_lstBE { Datasheet_type_name = Unique("结果数据"), Create_by = 1, Use_state_id = 1, Can_del = 1 };
        tbf.Insert(type, ref err, 1);
        Assert.Equal("", err);
        // The data sheet type id is looked up through GetAllByView here, while the report helpers
        // use GetAll.
        type.Datasheet_type_id = Id(tbf.GetAllByView(), "datasheet_type_id", type.Datasheet_type_name, "datasheet_type_name");
        Assert.Single(tbf.GetFather().Select("datasheet_type_id = " + type.Datasheet_type_id));

        var sbf = new Bb_datasheet_lstBF();
        // Url and Test_url are both filled; only Url is read back later.
        var sheet = new Bb_datasheet_lstBE { Datasheet_type_id = type.Datasheet_type_id, Datasheet_name = Unique("主检结论"), Url = "ws/zj", Test_url = "ws/zj_test", Use_flag = 1, Create_by = 1, Use_state_id = 1 };
        sbf.Insert(sheet, ref err, 1);
        Assert.Equal("", err);
        // The sheet id comes from the view row found by the unique sheet name, and that row must
        // also carry the type name from the join.
        DataRow row = sbf.GetAllByView().Select("datasheet_name = '" + sheet.Datasheet_name + "'")[0];
        Assert.Equal(type.Datasheet_type_name, row["datasheet_type_name"]);
        sheet.Datasheet_id = Convert.ToInt32(row["datasheet_id"]);
        // GetAllBySheetType must list the new sheet under its type.
        Assert.Single(sbf.GetAllBySheetType().Select("datasheet_id = " + sheet.Datasheet_id));
        // The URL is changed to ws/zj2 so that later reads through the template link can show
        // which version they see.
        sheet.Url = "ws/zj2"; sheet.Modify_by = 1; sheet.Modify_time = DateTime.Now;
        sbf.UpDate(sheet, ref err, 1);
        Assert.Equal("ws/zj2", sbf.GetDateByID(sheet.Datasheet_id).Rows[0]["url"]);

        var rtype = NewType();
        string tname = Unique("模板");
        int report = NewReport(rtype.Report_type_id, Unique("报告"));
        int templ = NewTemplate(report, tname, "a.frx");
        // Links a template to a data sheet; this is the link that joins the sheet to the report
        // tree.
        var lbf = new Bb_rpt_template_datasheetBF();
        var link = new Bb_rpt_template_datasheetBE { Report_templ_id = templ, Datasheet_id = sheet.Datasheet_id, Create_by = 1, Use_state_id = 1 };
        lbf.Insert(link, ref err, 1);
        Assert.Equal("", err);
        // The link view names the template in a tempname column.
        Assert.Equal(tname, lbf.GetAllByView().Select("report_templ_id = " + templ)[0]["tempname"]);
        // Reading by report id walks report, template, link and sheet, and must return the updated
        // sheet URL.
        DataTable sheets = lbf.GetViewByReport_ID(report);
        Assert.Equal("ws/zj2", sheets.Rows[0]["url"]);
        // The link's own key is read back through GetDateByID called with the template id, and
        // Delete needs that key.
        link.Temp_sheet_id = Convert.ToInt32(lbf.GetDateByID(templ).Rows[0]["temp_sheet_id"]);
        lbf.Delete(link, ref err, 1);
        Assert.Equal("", err);
        // Once the link is gone, the report no longer reaches any data sheet.
        Assert.Equal(0, lbf.GetViewByReport_ID(report).Rows.Count);

        // The sheet is removed before its type; an error left by the sheet delete would make the
        // assertion after the type delete fail.
        sbf.Delete(sheet, ref err, 1);
        tbf.Delete(type, ref err, 1);
        Assert.Equal("", err);
        // Updating a type that was already deleted must report 记录不存在, the not-found message.
        tbf.UpDate(type, ref err, 1);
        Assert.Equal("记录不存在", err);
    }

    [Fact]
    public void Reports_get_typed_properties()
    {
        string err = "";
        var pbf = new Bb_rpt_property_type_lstBF();
        var pt = new Bb_rpt_property_type_lstBE { Report_prop_type_name = Unique("纸张"), Auto_create = 1, Create_by = 1, Use_state_id = 1, Can_del = 1, Is_show = 1 };
        pbf.Insert(pt, ref err, 1);
        Assert.Equal("", err);
        // The property type id is read back by its unique name from GetAll.
        pt.Report_prop_type_id = Id(pbf.GetAll(), "report_prop_type_id", pt.Report_prop_type_name, "report_prop_type_name");
        Assert.Single(pbf.GetAllByView().Select("report_prop_type_id = " + pt.Report_prop_type_id));
        // Inserting the same property type again must give the name-exists message.
        pbf.Insert(pt, ref err, 1);
        Assert.Equal("名称已存在", err);

        // This report hangs under a fresh type, so the property rows belong to this test alone.
        int report = NewReport(NewType().Report_type_id, Unique("报告"));
        var bf = new Bb_rpt_propertiesBF();
        // err still holds the duplicate-name message and is cleared here, so that the next
        // assertion tests only the insert that follows.
        err = "";
        bf.Insert(new Bb_rpt_propertiesBE { Report_id = report, Report_prop_type_id = pt.Report_prop_type_id, Create_by = 1, Use_state_id = 1, Memo = "A4" }, ref err, 1);
        Assert.Equal("", err);
        // Properties are found by report id; the view joins the property type name.
        DataRow row = bf.GetAllByView().Select("report_id = " + report)[0];
        Assert.Equal(pt.Report_prop_type_name, row["report_prop_type_name"]);
        // Memo goes from A4 to A5, and the key comes from the view row.
        var p = new Bb_rpt_propertiesBE { Properties_id = Convert.ToInt32(row["properties_id"]), Report_id = report, Report_prop_type_id = pt.Report_prop_type_id, Memo = "A5", Use_state_id = 1, Modify_by = 1, Modify_time = DateTime.Now };
        bf.UpDate(p, ref err, 1);
        // GetDateByID is called with the report id and returns that report's properties.
        Assert.Equal("A5", bf.GetDateByID(report).Rows[0]["memo"]);
        bf.Delete(p, ref err, 1);
        Assert.Equal(0, bf.GetDateByID(report).Rows.Count);

        // Renaming the property type after its property row is deleted checks that UpDate writes
        // the name.
        pt.Report_prop_type_name += "改"; pt.Modify_by = 1; pt.Modify_time = DateTime.Now;
        pbf.UpDate(pt, ref err, 1);
        Assert.Equal(pt.Report_prop_type_name, pbf.GetDateByID(pt.Report_prop_type_id).Rows[0]["report_prop_type_name"]);
        pbf.Delete(pt, ref err, 1);
        Assert.Equal("", err);
    }

    [Fact]
    public void Template_changes_are_kept_as_history()
    {
        int report = NewReport(NewType().Report_type_id, Unique("报告"));
        int templ = NewTemplate(report, Unique("模板"), "a.frx");
        // History rows tie a note about a template change to both the template and its report.
        var bf = new Bb_rpt_templ_change_histBF();
        string err = "";
        bf.Insert(new Bb_rpt_templ_change_histBE { Report_templ_id = templ, Report_id = report, Create_by = 1, Use_state_id = 1, Memo = "改版式" }, ref err, 1);
        Assert.Equal("", err);
        // The history key is read from the GetAll row matching this template.
        DataRow row = bf.GetAll().Select("report_templ_id = " + templ)[0];
        var h = new Bb_rpt_templ_change_histBE { Report_temp_change_id = Convert.ToInt32(row["report_temp_change_id"]), Report_templ_id = templ, Report_id = report, Memo = "改字体", Use_state_id = 1, Modify_by = 1, Modify_time = DateTime.Now };
        bf.UpDate(h, ref err, 1);
        Assert.Equal("改字体", bf.GetDateByID(h.Report_temp_change_id).Rows[0]["memo"]);
        bf.Delete(h, ref err, 1);
        Assert.Equal("", err);
        // A second delete of the same history row must report 记录不存在, the not-found message.
        bf.Delete(h, ref err, 1);
        Assert.Equal("记录不存在", err);
    }
}

public class GroupReportModelTests
{
    [Fact]
    public void Group_report_text_templates_in_use_are_read_in_place_order()
    {
        var q = new QueryBF();
        // One tag is shared by every name in this test, so each later SELECT finds exactly the
        // rows inserted here.
        string err = "", tag = Guid.NewGuid().ToString("N").Substring(0, 6);
        new Tt_analyse_m_typeBF().Insert(new Tt_analyse_m_typeBE { Analyse_m_type_name = "血脂分析" + tag, Use_state_id = 1, Create_by = 1 }, ref err, 1);
        // The type id is fetched with raw SQL because the Insert does not return it.
        int id = q.GetInt("select analyse_m_type_id from tt_analyse_m_type where analyse_m_type_name = '血脂分析" + tag + "'");
        // Templates added at the desk are in use; one stopped afterwards is left out.
        var analyse = new Tt_analyse_mBF();
        // Three contents are inserted in order; the third is stopped afterwards so the in-use
        // filter can be seen.
        foreach (string text in new[] { "第一段", "第二段", "停用段" })
            analyse.Insert(new Tt_analyse_mBE { Analyse_m_type_id = id, Content = text, Create_by = 1 }, ref err, 1);
        DataRow stop = analyse.GetDateByTypeID(id).Select("content = '停用段'")[0];
        // Setting Use_state_id to 2 marks the template as stopped, and getAnalyseM is expected to
        // skip it.
        analyse.UpDate(new Tt_analyse_mBE { Ill_analyse_m_id = Convert.ToInt32(stop["ill_analyse_m_id"]), Analyse_m_type_id = id, Content = "停用段", Use_state_id = 2, Place = 0, Modify_by = 1 }, ref err, 1);
        new Tt_ill_sum_m_typeBF().Insert(new Tt_ill_sum_m_typeBE { Ill_sum_m_type_name = "总结" + tag, Create_by = 1 }, ref err, 1);
        int sumType = q.GetInt("select ill_sum_m_type_id from tt_ill_sum_m_type where ill_sum_m_type_name = '总结" + tag + "'");
        new Tt_ill_sum_mBF().Insert(new Tt_ill_sum_mBE { Ill_sum_m_type_id = sumType, Content = "注意饮食" + tag, Create_by = 1 }, ref err, 1);
        int sum = q.GetInt("select ill_sum_m_id from tt_ill_sum_m where content = '注意饮食" + tag + "'");
        new Tt_ill_reason_mBF().Insert(new Tt_ill_reason_mBE { Ill_name = "脂肪肝" + tag, Reason = "高脂饮食", Create_by = 1 }, ref err, 1);
        int reason = q.GetInt("select ill_reason_m_id from tt_ill_reason_m where ill_name = '脂肪肝" + tag + "'");
        // err is checked once, after all inserts; any call that failed would have left its message
        // there.
        Assert.Equal("", err);

        var bf = new GroupReportModleBF();
        // The model queries return Chinese column aliases, so the filters and the reads below use
        // those names.
        Assert.Single(bf.getAnalyseMTypeIDAndName().Select("模板类型id = " + id));
        DataTable m = bf.getAnalyseM(id);
        // Two of the three templates are in use, so the stopped one is not counted.
        Assert.Equal(2, m.Rows.Count);
        // Row 0 is the first text inserted, which matches the place order named in the test.
        Assert.Equal("第一段", m.Rows[0]["模板内容"]);
        // getIllSumM joins the summary type's name onto each summary template.
        Assert.Equal("总结" + tag, bf.getIllSumM().Select("ILL_SUM_M_ID = " + sum)[0]["模板类型"]);
        Assert.Single(bf.getIllSumMTypeIDAndName().Select("模板类型id = " + sumType));
        // getIllReasonM returns the reason as its template content.
        Assert.Equal("高脂饮食", bf.getIllReasonM().Select("ILL_REASON_M_ID = " + reason)[0]["模板内容"]);
    }
}

public class ReportQueryTests
{
    /// <summary>
    /// Registration ids for these tests are drawn by Ids.Draw with these two arguments; the tests
    /// below derive neighbouring ids by adding 1.
    /// </summary>
    static int NextId() { return Ids.Draw(200000, 700000); }

    [Fact]
    public void Report_print_state_is_set_on_a_registration()
    {
        var q = new QueryBF();
        int reg = NextId();
        // Only the columns that the print-state update needs are seeded; the state starts at 1.
        q.execSql("insert into tj_regist(reg_id, cid, print_state_id) values (" + reg + ", " + reg + ", 1)");
        var bf = new CheckUpBF.VALMEVIK.ReportPrintBF();
        // Arguments are the registration, the new state 2 and the operator 1; success returns true
        // and the row must hold 2.
        Assert.True(bf.UpdateUser_PrintState(reg, 2, 1));
        Assert.Equal(2, q.GetInt("select print_state_id from tj_regist where reg_id = " + reg));
        // A negated id matches no registration, and the method returns false instead of throwing.
        Assert.False(bf.UpdateUser_PrintState(-reg, 2, 1));
        // With argument 0 the table must still carry the report type name column.
        Assert.True(bf.GetPrint_StateTb(0).Columns.Contains("report_type_name"));
    }

    [Fact]
    public void Checked_combos_are_counted_per_combo_and_per_department()
    {
        var q = new QueryBF();
        // One id is used for the department, the combo, its detail, the batch and the parent
        // group; the item and the child group both use id + 1.
        int id = NextId(), group = id, child = id + 1;
        string err = "", code = "";
        // Department id is the parent of item id + 1, and combo id contains that item through
        // tc_com_detail, which gives a per-department key.
        q.execSql("insert into xm_item(item_id, item_name, father) values (" + id + ", '检验科" + id + "', 0)");
        q.execSql("insert into xm_item(item_id, item_name, father) values (" + (id + 1) + ", '白细胞', " + id + ")");
        q.execSql("insert into tc_com(com_id, com_name, com_price, pay_price) values (" + id + ", '血常规" + id + "', 30, 25)");
        q.execSql("insert into tc_com_detail(com_detail_id, com_id, item_id) values (" + id + ", " + id + ", " + (id + 1) + ")");
        // The child group hangs under the parent, and the batch belongs to the child, so a query
        // by the parent must reach the batch through the tree.
        q.execSql("insert into tt_groups(group_id, group_name, father) values (" + group + ", '总公司', 0)");
        q.execSql("insert into tt_groups(group_id, group_name, father) values (" + child + ", '分公司', " + group + ")");
        q.execSql("insert into tt_gr_batch(gr_batch_id, group_id) values (" + id + ", " + child + ")");
        // Three clients: client 0 registers personally at discount 0.8, clients 1 and 2 join the
        // child group's batch at full price.
        for (int i = 0; i < 3; i++)
        {
            string barcode = "R" + id + i;
            // OpenAcount creates the client and returns its id; code and err come back by
            // reference.
            int cid = new QianTaiBF().OpenAcount(new Kh_clientBE { Name = "员工" + i, Birthday = new DateTime(1990, 1, 1), Sex_id = 1, Client_use_state_id = 1, Create_by = 1 }, new Kh_client_infoBE(), ref code, ref err, 1, "");
            // The personal client pays the combo at a discount, the group's members in full: it is listed once, at its charge price.
            int reg = i == 0
                ? new RegBF().PersonReg("血常规", "admin", "0.8", new Tj_registBE { Cid = cid, Barcode = barcode, Check_state_id = 23, Trade_type_id = 1, Create_by = 1, Discount = 1, Card_code = "" }, ref err, 1, id.ToString(), 1, "", 24d, "", "", 30, 24, 1)
                : int.Parse(new Ins_tt_group_tj_registBF().InsertClient_discount_pay(0, "血常规", "1,", "", "操作员", 30m, 30m, 1m, id, cid, "", 1, 1, "", "", 1m, id + ",", 1, "", 30m, "", "", ref err, 1, 0, 30m, 0, 0, ref barcode));
            // Only clients 0 and 1 have the combo marked as checked, so client 2 is booked but not
            // counted.
            if (i < 2) new Upd_tj_p_meal_comid_ischeckBF().Insert(reg, id, ref err, 1);
        }
        Assert.Equal("", err);

        var bf = new Report_QueryS();
        // QueryCom takes a SQL fragment starting with " and ", and the combo must come back as
        // exactly one row.
        DataRow com = bf.QueryCom(" and com_id = " + id).Rows.Cast<DataRow>().Single();
        // Two checked registrations give the head count 2; both are counted at the pay price 25
        // (not the 30 list price or the discounted 24), so 2 × 25 = 50.
        Assert.Equal("2", com["检查人次"]);
        Assert.Equal("50", com["应收金额"]);
        Assert.Equal("检验科" + id, com["科室"]);

        // A group argument of -1 applies no group filter, so both checked clients count for the
        // department.
        DataRow ks = bf.QueryKs(" and ksnameid = " + id, -1).Rows[0];
        Assert.Equal("血常规" + id, ks["体检收费项目"]);
        Assert.Equal("2", ks["检查人次"]);
        // Filtered by the parent group, only client 1 remains: client 0 is personal and client 2
        // is unchecked.
        Assert.Equal("1", bf.QueryKs(" and ksnameid = " + id, group).Rows[0]["检查人次"]);
    }
}

public class ReportStorageTests
{
    [Fact]
    public void A_report_is_requested_stored_handed_out_and_taken_back()
    {
        var q = new QueryBF();
        // A separate id range is drawn here; the same number serves as registration, client, group
        // and batch id.
        int reg = Ids.Draw(300000, 600000);
        string barcode = "BG" + reg;
        // The registration is put in a group batch, so that the group lookup below has a batch
        // link to follow.
        q.execSql("insert into tj_regist(reg_id, cid, barcode) values (" + reg + ", " + reg + ", '" + barcode + "')");
        q.execSql("insert into tt_groups(group_id, group_name) values (" + reg + ", '报告单位')");
        q.execSql("insert into tt_gr_batch(gr_batch_id, group_id) values (" + reg + ", " + reg + ")");
        q.execSql("insert into tt_gr_batchl_reg(gr_batch_id, reg_id) values (" + reg + ", " + reg + ")");
        var bf = new TJ_REPORT_STORAGEBF();
        // Spaces around the barcode are trimmed before the lookup.
        Assert.Equal(reg, bf.GetRegidByBarcode(" " + barcode + " "));
        // A barcode holding a single quote finds no registration and gives -1 instead of an
        // exception.
        Assert.Equal(-1, bf.GetRegidByBarcode("O'" + barcode));
        // The group id must appear as a whole item of the comma list, at the end or between other
        // items.
        Assert.True(bf.GetGroupIdByRegid(reg, "1," + reg + ",2"));
        Assert.True(bf.GetGroupIdByRegid(reg, "1," + reg));
        // A list without the registration's group gives false.
        Assert.False(bf.GetGroupIdByRegid(reg, "1,2"));

        string err = "";
        var s = new TJ_REPORT_STORAGEBE { REG_ID = reg, REQ_OPER = "admin", REQ_NAME = "系统管理员", REG_TIME = DateTime.Now };
        // Insert_Req records the request to store the report; a second request for the same
        // registration is refused.
        bf.Insert_Req(s, ref err, 1);
        Assert.Equal("", err);
        bf.Insert_Req(s, ref err, 1);
        Assert.Equal("该报告已申请入库", err);
        DataRow row = bf.QueryReqBySql(" and reg_id = " + reg).Rows[0];
        Assert.Equal(barcode, row["barcode"]);
        // The storage key comes back from the request query and is needed for the later updates
        // and the delete.
        s.STORAGE_ID = Convert.ToInt32(row["storage_id"]);

        err = "";
        s.OUT_OPER = "admin"; s.OUT_TIME = DateTime.Now; s.GET_NAME = "张三";
        // Handing out a report that was only requested and never stored fails with 报告不在库中.
        bf.Update_Out_Rec(s, ref err, 1);
        Assert.Equal("报告不在库中", err);

        err = "";
        s.IN_BATCH = "B1"; s.IN_TIME = DateTime.Now; s.REC_OPER = "admin";
        // Update_In_Rec stores the report with its batch, so the handout that follows can succeed.
        bf.Update_In_Rec(s, ref err, 1);
        Assert.Equal("B1", bf.QueryRecInBySql(" and reg_id = " + reg).Rows[0]["in_batch"]);
        bf.Update_Out_Rec(s, ref err, 1);
        Assert.Equal("", err);
        Assert.Equal("张三", bf.GetDateByID(s.STORAGE_ID).Rows[0]["get_name"]);
        // A handed-out report has report_state 3 in the out query.
        Assert.Equal(3m, bf.QueryRecOutBySql(" and reg_id = " + reg).Rows[0]["report_state"]);

        // Update_Out_In takes the report back; the worker's real name becomes out_name, the
        // receiver is cleared, and exactly one jb_log row is written under that worker id.
        var worker = new Jb_worker_lstBE { Worker_id = reg, Worker_name = "op" + reg, Real_name = "李四" };
        bf.Update_Out_In(s, ref err, worker);
        Assert.Equal("", err);
        DataRow back = bf.GetDateByID(s.STORAGE_ID).Rows[0];
        Assert.Equal("李四", back["out_name"]);
        Assert.Equal(DBNull.Value, back["get_name"]);
        Assert.Equal(1, q.GetInt("select count(*) from jb_log where worker_id = " + reg));

        // Cancelling the storage sets report_state to 0 and queues one sync row of data type 104
        // keyed by the registration.
        Assert.True(bf.CancelReportIn(reg));
        Assert.Equal(0, q.GetInt("select report_state from tj_report_storage where reg_id = " + reg));
        Assert.Equal(1, q.GetInt("select count(*) from wx_synchronous_data where data_type_id = '104' and data_primary_key = '" + reg + "'"));

        // The third argument of Delete_Req is the registration id here, unlike the operator
        // argument of the other calls.
        bf.Delete_Req(s, ref err, reg);
        Assert.Equal("", err);
        Assert.Equal(0, bf.GetDateByID(s.STORAGE_ID).Rows.Count);
        // Deleting the request a second time reports 记录不存在, the not-found message.
        bf.Delete_Req(s, ref err, reg);
        Assert.Equal("记录不存在", err);
    }
}

public class GroupReportTests
{
    // One group batch: two men checked (ages 30 and 50), one woman only booked.
    internal static int Seed(QueryBF q, out int illId)
    {
        // All seeded keys start at this id; the three registrations take id, id + 1 and id + 2.
        int id = Ids.Draw(400000, 500000);
        q.execSql("insert into tt_groups(group_id, group_name, father) values (" + id + ", '团检单位', 0)");
        q.execSql("insert into tt_gr_batch(gr_batch_id, group_id, grbatch) values (" + id + ", " + id + ", '第一批')");
        q.execSql("insert into kh_marriage_type(marriage_type_id, marriage_type_name) values (" + id + ", '已婚')");
        q.execSql("insert into xm_item(item_id, item_name, father) values (" + id + ", '化验室', 0)");
        q.execSql("insert into xm_item(item_id, item_name, father) values (" + (id + 1) + ", '血糖', " + id + ")");
        q.execSql("insert into tc_com(com_id, com_name) values (" + id + ", '空腹血糖')");
        q.execSql("insert into tc_com_detail(com_detail_id, com_id, item_id) values (" + id + ", " + id + ", " + (id + 1) + ")");
        // A disease whose combos are listed in report_m_iils_coms; sicken_rate 12.5 is the rate
        // for comparable people that the report prints.
        q.execSql("insert into report_m_iils(report_m_iils_id, ills_name, ills_type_id, sicken_rate) values (" + id + ", '高血糖', 1, 12.5)");
        q.execSql("insert into report_m_iils_coms(report_m_iils_coms_id, report_m_iils_id, com_id) values (" + id + ", " + id + ", " + id + ")");
        // Per client: sex 1,1,2, age 30,50,40, check state 4,3,22; the two men are checked and the
        // woman only booked.
        int[] sex = { 1, 1, 2 }, age = { 30, 50, 40 }, state = { 4, 3, 22 };
        for (int i = 0; i < 3; i++)
        {
            int r = id + i;
            q.execSql("insert into kh_client(cid, name, sex_id) values (" + r + ", '员工" + i + "', " + sex[i] + ")");
            q.execSql("insert into tj_regist(reg_id, cid, reg_age, check_state_id) values (" + r + ", " + r + ", " + age[i] + ", " + state[i] + ")");
            q.execSql("insert into kh_client_info(cid, marriage_type_id, group_id) values (" + r + ", " + id + ", " + id + ")");
            q.execSql("insert into tt_gr_batchl_reg(gr_batch_id, reg_id) values (" + id + ", " + r + ")");
            // is_checked is 1 for the first two clients only, which gives 2 checked out of 3
            // registered.
            q.execSql("insert into tj_person_meal(person_meal_id, reg_id, com_id, is_checked) values (" + r + ", " + r + ", " + id + ", " + (i < 2 ? 1 : 0) + ")");
            // The woman gets no check time, main check, diagnosis or detail, so she adds only to
            // the registered counts.
            if (i == 2) continue;
            // Times fall on day 1 and day 2 of one month, which gives the check date range the
            // report prints.
            q.execSql("insert into tj_reg_time(reg_time_id, reg_id, check_state_id, time) values (" + r + ", " + r + ", 3, to_date('2026-03-0" + (i + 1) + "','yyyy-mm-dd'))");
            q.execSql("insert into zj_main_check(mc_id, reg_id) values (" + r + ", " + r + ")");
            // Both men are diagnosed with the seeded disease id, so its rate among checked clients
            // is 2 / 2.
            q.execSql("insert into zj_mc_diagnose(main_check_diagnose_id, mc_id, ill_id, diagnose_result) values (" + r + ", " + r + ", " + id + ", '血糖偏高')");
            q.execSql("insert into zj_mc_detail(mc_detail_id, mc_id, check_result) values (" + r + ", " + r + ", '空腹血糖 7.2')");
        }
        // One age band runs from 0 to 100 + id % 100000, a bound unique to this seed; for id
        // 412345 the band is 0 to 12445, and the report names its column 0至12445.
        q.execSql("insert into kh_age_group_m(age_group_m_id, down, up) values (" + id + ", 0, " + (100 + id % 100000) + ")");
        illId = id;
        return id;
    }

    [Fact]
    public void A_group_report_counts_the_batch_its_diseases_and_combos()
    {
        var q = new QueryBF();
        int ill, batch = Seed(q, out ill);
        // The batch list is passed as a quoted SQL literal; the failure test later passes it
        // unquoted.
        var bf = new GroupReportBF("", "", 0, "'" + batch + "'");
        // 3 registered (2 men, 1 woman) and 2 checked (both men), so the total rate is 2 / 3 =
        // 66.67%, men 2 / 2 = 100% and women 0%.
        Assert.Equal("应检总人数3,其中男性2人,女性1人；实际参检总人数2,其中男性2人,女性0人；总体检率:66.67%,男性体检率:100%,女性体检率:0%。", bf.GetCanJianQingKuang());
        // The date range runs from the earliest to the latest tj_reg_time of the batch.
        Assert.Equal("2026-03-01至2026-03-02", bf.GetCheckDate());

        DataRow ill1 = bf.GetALLIll().Rows[0];
        Assert.Equal("血糖偏高", ill1["疾病名称"]);
        // Both checked men carry the diagnosis, so its rate is 100%.
        Assert.Equal("100%", ill1["患病率"]);
        Assert.Equal(0, bf.GetALLIllWomen().Rows.Count);
        // The by-result view lists the detail's check result text as the disease name.
        Assert.Equal("空腹血糖 7.2", bf.GetALLIllByCheckResultAndSex1().Rows[0]["疾病名称"]);

        DataRow com = bf.GetCheckCom().Rows[0];
        Assert.Equal("化验室", com["分类"]);
        // Combo names of a department are joined with a trailing comma.
        Assert.Equal("空腹血糖,", com["项目内容"]);

        DataTable ages = bf.GetNianLingTeZhen();
        // Row 0 counts the two men in the seeded band and row 1 counts the women, where the
        // unchecked woman adds 0.
        Assert.Equal("2", ages.Rows[0]["0至" + (100 + batch % 100000)]);
        Assert.Equal("0", ages.Rows[1]["0至" + (100 + batch % 100000)]);

        DataRow rate = bf.GetNewAllIll(1).Rows[0];
        Assert.Equal("2", rate["实际体检人数"]);
        // The rate is 100 here as a decimal, and the comparable rate is the seeded 12.5 formatted
        // to two places.
        Assert.Equal(100m, rate["患病率"]);
        Assert.Equal("12.50", rate["同类人群患病率"]);

        var empty = new DataTable(); empty.Columns.Add("a");
        // jbpm stands in for the disease ranking, with name, count and rate columns.
        var jbpm = new DataTable(); jbpm.Columns.Add("n"); jbpm.Columns.Add("c"); jbpm.Columns.Add("r");
        jbpm.Rows.Add("血糖偏高", "2", "100%");
        DataSet ds = bf.GetReortDataSet("团检单位", true, true, false, null, "分析", bf.GetALLIllMen(), empty, empty, empty, empty, empty, jbpm, true);
        Assert.Equal("团检单位", ds.Tables["Organization"].Rows[0]["OrganizationName1"]);
        DataTable values = ds.Tables["Values"];
        // The second row of class 2 opens with a sentence naming the men's most frequent disease.
        Assert.StartsWith("男性体检中检出的疾病集中在血糖偏高等。", values.Select("ClassSequenceNumber = '2'")[1]["ValueCol1"].ToString());
        Assert.Equal(2, values.Select("ClassSequenceNumber = '3'")[0]["ValueCol4"]);
        // The parameterless constructor serves batch lookup by group; in the seed the group id and
        // batch id are the same number.
        Assert.Equal("第一批", new GroupReportBF().GetTT_BatchByGroup_id(batch).Rows[0]["批次"]);
    }

    [Fact]
    public void A_disease_with_more_patients_than_checked_clients_stops_the_report()
    {
        var q = new QueryBF();
        int ill, batch = Seed(q, out ill);
        // Unchecking one man leaves 1 checked client while the disease still has 2 diagnosed, and
        // the report is expected to throw instead of printing a rate over 100%.
        q.execSql("update tj_person_meal set is_checked = 0 where reg_id = " + batch);
        var bf = new GroupReportBF("", "", 0, batch.ToString());
        var e = Assert.Throws<fendavioException>(() => bf.GetNewAllIll(1));
        // The message names the disease and asks for its details to be added in the disease
        // settings.
        Assert.Equal("<高血糖> 这个疾病还有未添加的详细信息，请点疾病设置进行添加", e.Message);
    }
}

public class ReportPrintQueryTests
{
    [Fact]
    public void Reports_to_print_are_listed_with_their_hand_over_state_and_a_salesman_sees_his_own()
    {
        var q = new QueryBF();
        int id = Ids.Draw(500000, 400000);
        // Client and registration id share the drawn id; the first client's registration is tied
        // to clerk code ywy + id.
        q.execSql("insert into kh_client(cid, ccode, name, sex_id, client_class_id) values (" + id + ", 'C" + id + "', '王五', 1, " + id + ")");
        q.execSql("insert into tj_regist(reg_id, cid, barcode, clerk_code) values (" + id + ", " + id + ", 'P" + id + "', 'ywy" + id + "')");
        q.execSql("insert into kh_client(cid, name, sex_id, client_class_id) values (" + (id + 1) + ", '赵六', 2, " + id + ")");
        // The second client's registration has another clerk, so a salesman filter must drop it.
        q.execSql("insert into tj_regist(reg_id, cid, barcode, clerk_code) values (" + (id + 1) + ", " + (id + 1) + ", 'P" + (id + 1) + "', 'other')");
        q.execSql("insert into tt_gr_batch(gr_batch_id, group_id) values (" + id + ", 0)");
        q.execSql("insert into tt_gr_batchl_reg(gr_batch_id, reg_id) values (" + id + ", " + id + ")");
        q.execSql("insert into ex_hand_type(hand_type_id, hand_type_name) values (" + id + ", '已交接" + id + "')");
        q.execSql("insert into ex_hand_type(hand_type_id, hand_type_name) values (" + (id + 1) + ", '已签收" + id + "')");
        // Two handover records for the first registration; the report is expected to show the
        // second type, the signed-for state.
        q.execSql("insert into ex_hand(hand_id, hand_type_id, reg_id) values (" + id + ", " + id + ", " + id + ")");
        q.execSql("insert into ex_hand(hand_id, hand_type_id, reg_id) values (" + (id + 1) + ", " + (id + 1) + ", " + id + ")");
        // The salesman worker group is inserted only if no group of that name exists yet, so runs
        // never add a second one.
        q.execSql("insert into jb_wk_group_lst(group_id, group_name) select " + id + ", '业务员' from dual where not exists (select 1 from jb_wk_group_lst where group_name = '业务员')");
        // The salesman's group id comes from the database function get_specialgroupid, and his
        // worker_name equals the clerk code of the first registration.
        q.execSql("insert into jb_worker_lst(worker_id, worker_name, real_name, group_id) values (" + id + ", 'ywy" + id + "', '业务员甲', get_specialgroupid())");
        q.execSql("insert into jb_worker_lst(worker_id, worker_name, real_name, group_id) values (" + (id + 1) + ", 'doc" + id + "', '医生', 0)");
        // Both workers are linked to the client class, so the class filter alone does not tell
        // them apart.
        q.execSql("insert into worker_clientclass(worker_id, client_class_id) values (" + id + ", " + id + ")");
        q.execSql("insert into worker_clientclass(worker_id, client_class_id) values (" + (id + 1) + ", " + id + ")");

        var bf = new ReportPrintQueryBF();
        DataTable all = bf.Query(" and reg_id in (" + id + ", " + (id + 1) + ")");
        Assert.Equal(2, all.Rows.Count);
        DataRow wang = all.Select("姓名 = '王五'")[0];
        Assert.Equal("已签收" + id, wang["交接状态"]);
        // The second client has no handover record, so the state comes back as an empty string,
        // not DBNull.
        Assert.Equal("", all.Select("姓名 = '赵六'")[0]["交接状态"]);

        // For the salesman only registrations with his own clerk code are listed.
        Assert.Single(bf.Query(" and reg_id in (" + id + ", " + (id + 1) + ")", id).Rows);
        // The other worker is not a salesman and sees both registrations.
        Assert.Equal(2, bf.Query(" and reg_id in (" + id + ", " + (id + 1) + ")", id + 1).Rows.Count);
        // Query_Pici by batch returns the booking number, which is the registration barcode.
        Assert.Equal("P" + id, bf.Query_Pici("", id + 1, id.ToString()).Rows[0]["预约单号"]);
    }
}

public class NewGroupReportTests
{
    // A report of the batch, or with a group of all its tree's registrations.
    static NewGroupReportBF Report(int batch, int ill, int group = 0)
    {
        // The model table lists report sections by name; one 目录 row is enough here.
        var model = new DataTable(); model.Columns.Add("name"); model.Columns.Add("content");
        model.Rows.Add("目录", "");
        var e = new DataTable(); e.Columns.Add("a");
        // With a group id the batch string is left empty, so the report must collect registrations
        // through the group tree.
        return new NewGroupReportBF("", group, group == 0 ? batch.ToString() : "", 5, model, true, true, true, true, false, false, false, true, true, false,
            false, "", e, e, e, e, e, e, false, 5, false, false, "", "", -1, -1, -1, -1, "", ill.ToString(), "");
    }

    [Fact]
    public void The_new_group_report_fills_attendance_ages_combos_and_top_diseases()
    {
        var q = new QueryBF();
        int ill, batch = GroupReportTests.Seed(q, out ill);
        DataSet ds = Report(batch, ill).GetDataSet();
        // Front1 carries the font size passed as the fourth constructor argument.
        Assert.Equal(5, ds.Tables["Organization"].Rows[0]["Front1"]);
        DataTable v = ds.Tables["Values"];
        // The basic section opens with 3 registered (2 men, 1 woman) and then the checked count.
        Assert.StartsWith("登记人数3,其中男性2人,女性1人；实际参检人数2,", v.Select("CaptionName = '体检基本情况'")[0]["Value1"].ToString());
        DataRow meal = v.Select("CaptionName = '服务套餐内容'")[0];
        // The meal section lists the department in Value1 and its combo in Value2.
        Assert.Equal("化验室", meal["Value1"]);
        Assert.Equal("空腹血糖", meal["Value2"]);
        DataRow top = v.Select("CaptionName = '单位前5位疾病情况统计排名'")[0];
        Assert.Equal("高血糖", top["ValueCol2"]);
        // The top-disease row counts the 2 diagnosed men as a decimal in ValueCol4 and as a string
        // in ValueCol10.
        Assert.Equal(2m, top["ValueCol4"]);
        Assert.Equal("2", top["ValueCol10"]);
        DataRow ages = v.Select("CaptionName = '疾病年龄性别的分布'")[0];
        // The two men, aged 30 and 50, are each counted once, in different age columns.
        Assert.Equal("1", ages["ValueCol7"]);
        Assert.Equal("1", ages["ValueCol11"]);
        // Every one of the 3 registrations appears in the full list.
        Assert.Equal(3, v.Select("CaptionName = '所有登记人员名单'").Length);
        DataRow waiting = v.Select("CaptionName = '未检人员名单'")[0];
        // The test expects client 1 in the not-yet-checked list with the seeded marriage type,
        // although that client has a checked combo.
        Assert.Equal("员工1", waiting["Value3"]);
        Assert.Equal("已婚", waiting["Value6"]);
    }

    [Fact]
    public void The_new_group_report_ranks_the_abnormities_of_the_checked_clients()
    {
        var q = new QueryBF();
        int ill, batch = GroupReportTests.Seed(q, out ill);
        // An abnormity built from the blood sugar item (batch + 1), with one abnormal result (flag
        // 2) for the first client.
        q.execSql("insert into report_m_abnormitys(report_m_abnormitys_id, abnormitys_name, place) values (" + batch + ", '血糖升高', 1)");
        q.execSql("insert into report_m_abnormitys_coms(m_abnormitys_coms_id, report_m_abnormitys_id, com_id) values (" + batch + ", " + batch + ", " + (batch + 1) + ")");
        q.execSql("insert into tj_check_item(check_item_id, reg_id, item_id, check_rusult, check_result_flag_id, is_checked) values (" + batch + ", " + batch + ", " + (batch + 1) + ", '7.2', 2, 1)");
        var model = new DataTable(); model.Columns.Add("name"); model.Columns.Add("content");
        var e = new DataTable(); e.Columns.Add("a");
        // Here only the abnormity ranking is switched on, and the last argument names the batch
        // whose abnormities are ranked.
        DataTable v = new NewGroupReportBF("", 0, batch.ToString(), 5, model, false, false, false, false, false, false, false, false, false, false,
            false, "", e, e, e, e, e, e, true, 5, false, false, "", "", -1, -1, -1, -1, "", ill.ToString(), batch.ToString()).GetDataSet().Tables["Values"];
        DataRow yc = v.Select("CaptionName = '单位前5位异常情况统计排名'").Single();
        // One checked client with the abnormity, so the two counts that follow its name are 1 and
        // 1.
        Assert.Equal("血糖升高 1 1", yc["ValueCol2"] + " " + yc["ValueCol4"] + " " + yc["ValueCol6"]);
    }

    [Fact]
    public void The_new_group_report_of_a_parent_group_takes_its_child_groups_registrations()
    {
        var q = new QueryBF();
        int ill, batch = GroupReportTests.Seed(q, out ill);
        q.execSql("insert into tt_groups(group_id, group_name, father) values (" + (batch + 5) + ", '总单位', 0)");
        // The seeded group is made a child of a new parent group, and the report is asked for by
        // the parent.
        q.execSql("update tt_groups set father = " + (batch + 5) + " where group_id = " + batch);
        // All 3 registrations of the child's batch are reached through the parent.
        Assert.Equal(3, Report(batch, ill, batch + 5).GetDataSet().Tables["Values"].Select("CaptionName = '所有登记人员名单'").Length);
    }

    [Fact]
    public void A_combo_without_items_stops_the_new_group_report()
    {
        var q = new QueryBF();
        int ill, batch = GroupReportTests.Seed(q, out ill);
        // A combo with no tc_com_detail row, added to the first client's meal.
        q.execSql("insert into tc_com(com_id, com_name) values (" + (batch + 9) + ", '空组合')");
        q.execSql("insert into tj_person_meal(person_meal_id, reg_id, com_id) values (" + (batch + 9) + ", " + batch + ", " + (batch + 9) + ")");
        var e = Assert.Throws<fendavioException>(() => Report(batch, ill).GetDataSet());
        // The message names the combo and says it has no details.
        Assert.Equal("空组合 这个组合下缺少明细", e.Message);
    }
}

public class TrendReportTests
{
    [Fact]
    public void The_trend_report_lists_each_result_of_every_visit_by_department()
    {
        var q = new QueryBF();
        // id + i are the two registrations of one client; id, id + 1 and id + 2 are the item tree
        // class, department and item.
        int id = Ids.Draw(600000, 300000);
        q.execSql("insert into xm_item(item_id, item_name, father) values (" + id + ", '检验类" + id + "', 0)");
        q.execSql("insert into xm_item(item_id, item_name, father) values (" + (id + 1) + ", '血液科', " + id + ")");
        q.execSql("insert into xm_item(item_id, item_name, father, unit) values (" + (id + 2) + ", '血糖', " + (id + 1) + ", 'mmol/L')");
        q.execSql("insert into kh_client(cid, ccode, name, sex_id) values (" + id + ", 'C" + id + "', '孙七', 1)");
        q.execSql("insert into kh_client_info(cid, group_id) values (" + id + ", 0)");
        for (int i = 0; i < 2; i++)
        {
            // check_times 1 and 2 order the visits, and each gets its own barcode.
            q.execSql("insert into tj_regist(reg_id, cid, barcode, check_times) values (" + (id + i) + ", " + id + ", 'Q" + (id + i) + "', " + (i + 1) + ")");
            // Results 5.6 and 6.1, one per visit, a year apart.
            q.execSql("insert into tj_check_item(check_item_id, reg_id, item_id, check_rusult, check_time) values (" + (id + i) + ", " + (id + i) + ", " + (id + 2) + ", '" + (i == 0 ? "5.6" : "6.1") + "', '202" + (5 + i) + "-03-01')");
        }
        // Arguments are the client id and two numbers that pick the report content.
        DataSet ds = new Tj_Report_QSFX(id, 1, 0).CreateTjZjTable();
        Assert.Equal("孙七", ds.Tables["UserInfo"].Rows[0]["UserName"]);
        Assert.Equal("血液科", ds.Tables["KsType"].Rows[0]["KsName"]);
        DataTable items = ds.Tables["Item"];
        Assert.Equal(2, items.Rows.Count);
        // Rows follow visit order: the first row holds the first visit's 5.6.
        Assert.Equal("5.6", items.Rows[0]["ItemCol1"]);
        Assert.Equal("mmol/L", items.Rows[1]["ItemCol2"]);
        // The second row carries the second visit's barcode.
        Assert.Equal("Q" + (id + 1), items.Rows[1]["Ietminfo4"]);
    }
}

public class DetailGroupReportTests
{
    static NewDetailGroupReportBF Report(int batch, int ill, int ageDown = -1, int group = 0)
    {
        var model = new DataTable(); model.Columns.Add("name"); model.Columns.Add("content");
        model.Rows.Add("目录", "");
        var e = new DataTable(); e.Columns.Add("a");
        return new NewDetailGroupReportBF("", group, group == 0 ? batch.ToString() : "", 5, model, true, true, true, true, false, false, false, true, true, false,
            false, "", e, e, e, e, e, e, false, 5, false, false, "", "", -1, ageDown, -1, -1, "", ill.ToString(), "", ill.ToString());
    }

    [Fact]
    public void The_detailed_group_report_fills_attendance_combos_disease_rates_and_each_clients_findings()
    {
        var q = new QueryBF();
        int ill, batch = GroupReportTests.Seed(q, out ill);
        DataSet ds = Report(batch, ill).GetDataNewSet();
        DataTable v = ds.Tables["values"];
        Assert.Equal("2", v.Select("caption_name1 = '体检基本情况'")[0]["value1"]);
        DataRow meal = v.Select("caption_name1 = '服务套餐内容'")[0];
        Assert.Equal("化验室", meal["value1"]);
        Assert.Equal("空腹血糖", meal["value2"]);
        DataRow rate = v.Select("caption_name1 = '职工体检疾病比例表'")[0];
        Assert.Equal("高血糖", rate["value3"]);
        Assert.Equal("2", rate["value4"]);
        Assert.Equal("100", rate["value9"]);
        DataRow[] persons = v.Select("caption_name1 = '职工个人疾病汇总'", "value2");
        Assert.Equal(new[] { "员工0", "员工1" }, new[] { persons[0]["value2"], persons[1]["value2"] });
        Assert.StartsWith("1.[检查结果]空腹血糖 7.2", persons[1]["value6"].ToString());
        Assert.Equal("团检单位", ds.Tables["jibingtongji"].Rows[0]["mc"]);
        Assert.Equal("2", ds.Tables["jibingtongji"].Rows[0]["count"]);
    }

    [Fact]
    public void An_age_limit_narrows_the_detailed_report_to_the_clients_of_that_age()
    {
        var q = new QueryBF();
        int ill, batch = GroupReportTests.Seed(q, out ill);
        DataTable v = Report(batch, ill, 45).GetDataNewSet().Tables["values"];
        Assert.Equal("员工1", Assert.Single(v.Select("caption_name1 = '职工个人疾病汇总'"))["value2"]);
        Assert.Equal("1", v.Select("caption_name1 = '职工体检疾病比例表'")[0]["value4"]);
    }

    [Fact]
    public void The_detailed_report_of_a_parent_group_takes_its_child_groups_clients()
    {
        var q = new QueryBF();
        int ill, batch = GroupReportTests.Seed(q, out ill);
        q.execSql("insert into tt_groups(group_id, group_name, father) values (" + (batch + 5) + ", '总单位', 0)");
        q.execSql("update tt_groups set father = " + (batch + 5) + " where group_id = " + batch);
        DataTable v = Report(batch, ill, -1, batch + 5).GetDataNewSet().Tables["values"];
        Assert.Equal(2, v.Select("caption_name1 = '职工个人疾病汇总'").Length);
    }

    [Fact]
    public void The_detailed_report_filled_in_the_first_layout_ranks_the_chosen_diseases()
    {
        var q = new QueryBF();
        int ill, batch = GroupReportTests.Seed(q, out ill);
        var report = Report(batch, ill);
        report.IdInStr();
        report.setIllregLstTable();
        report.CreateAndfillValueTable();
        Assert.Equal("高血糖", report.illTable.Rows[0]["疾病名称"]);
    }

    [Fact]
    public void The_detailed_report_leaves_another_users_range_chosen_diseases_and_previous_period_alone()
    {
        var q = new QueryBF();
        int ill, batch = GroupReportTests.Seed(q, out ill);
        // Another user's session, holding the range, the diseases and the previous period of his own report while this one is made.
        var another = StatisticsTests.AnotherSession();
        try
        {
            another.ExecuteNonQuery("delete tt_report_illid_temp");
            another.ExecuteNonQuery("insert into tt_report_illid_temp values(" + (ill + 7) + ")");
            another.ExecuteNonQuery("delete tt_report_temp_last_year");
            another.ExecuteNonQuery("insert into tt_report_temp_last_year values(" + (batch + 7) + ")");
            another.ExecuteNonQuery("delete tt_report_temp");
            another.ExecuteNonQuery("insert into tt_report_temp values(" + (batch + 7) + ")");
            Report(batch, ill).GetDataNewSet();
            Assert.Equal((ill + 7).ToString(), another.ExecuteScalar("select listagg(illid, ',') within group (order by illid) from tt_report_illid_temp").ToString());
            Assert.Equal((batch + 7).ToString(), another.ExecuteScalar("select listagg(reg_id, ',') within group (order by reg_id) from tt_report_temp_last_year").ToString());
            Assert.Equal((batch + 7).ToString(), another.ExecuteScalar("select listagg(reg_id, ',') within group (order by reg_id) from tt_report_temp").ToString());
        }
        finally { another.Close(); }
    }
}

public class PersonalReportTests
{
    // A hospital, a client checked in one clinical department (内科, item 血压) with a main check.
    internal static int Seed(QueryBF q)
    {
        // One drawn id keys everything; id + 1 is the department and id + 2 its blood pressure
        // item.
        int id = Ids.Draw(2000000, 900000);
        q.execSql("insert into kh_hospital(hospital_id, hospital_name, tjphone, logo) values (" + id + ", '体检中心', '12345', 'LOGO')");
        q.execSql("insert into jb_worker_lst(worker_id, worker_name, real_name, depa_id) values (" + id + ", 'w" + id + "', '李医生', 6)");
        q.execSql("insert into tt_groups(group_id, group_name, father) values (" + id + ", '报告单位', 0)");
        q.execSql("insert into kh_client(cid, ccode, name, sex_id) values (" + id + ", 'C" + id + "', '张三', 1)");
        q.execSql("insert into kh_client_info(cid, group_id) values (" + id + ", " + id + ")");
        // Check state 48 with check_times 1 marks a completed first visit.
        q.execSql("insert into tj_regist(reg_id, cid, barcode, reg_age, check_state_id, check_times) values (" + id + ", " + id + ", 'B" + id + "', 40, 48, 1)");
        q.execSql("insert into xm_item(item_id, item_name, father, report_place) values (" + id + ", '临床" + id + "', 0, 1)");
        q.execSql("insert into xm_item(item_id, item_name, father, report_place) values (" + (id + 1) + ", '内科', " + id + ", 1)");
        q.execSql("insert into xm_item(item_id, item_name, father, unit) values (" + (id + 2) + ", '血压', " + (id + 1) + ", 'mmHg')");
        q.execSql("insert into tc_com(com_id, com_name) values (" + id + ", '内科检查')");
        q.execSql("insert into tc_com_detail(com_detail_id, com_id, item_id) values (" + id + ", " + id + ", " + (id + 2) + ")");
        q.execSql("insert into tj_person_meal(person_meal_id, reg_id, com_id, is_checked) values (" + id + ", " + id + ", " + id + ", 1)");
        q.execSql("insert into tj_check_item(check_item_id, reg_id, item_id, check_rusult, check_result_flag_id, is_checked, create_by, modify_by, modify_time) values (" + id + ", " + id + ", " + (id + 2) + ", '150/95', 2, 1, " + id + ", " + id + ", sysdate)");
        // Note meaning 1 marks the blood pressure row as a result item, and 3 marks the department
        // as the holder of its summary.
        q.execSql("insert into xm_item_node_type(xm_item_node_type_id, item_id, note_meaning_type_id) values (" + id + ", " + (id + 2) + ", 1)");
        q.execSql("insert into xm_item_node_type(xm_item_node_type_id, item_id, note_meaning_type_id) values (" + (id + 1) + ", " + (id + 1) + ", 3)");
        // The department summary row links the doctor (create_by is the worker) to the department
        // for this registration.
        q.execSql("insert into tj_ks_summary(ks_summary_id, item_id, reg_id, create_by, modify_by, modify_time) values (" + id + ", " + (id + 1) + ", " + id + ", " + id + ", " + id + ", sysdate)");
        q.execSql("insert into zj_main_check(mc_id, reg_id, modify_by, mc_date) values (" + id + ", " + id + ", " + id + ", sysdate)");
        // is_countercheck 1 with 30 days makes the diagnosis print a recheck interval.
        q.execSql("insert into zj_mc_diagnose(main_check_diagnose_id, mc_id, diagnose_result, is_countercheck, countercheck_days) values (" + id + ", " + id + ", '高血压', 1, 30)");
        q.execSql("insert into tj_ks_sumary_detail(ks_sumary_detail_id, ks_summary_id, sum_content, place) values (" + id + ", " + id + ", '血压高', 1)");
        // The main check detail gives the overview result and advice rows, keyed by the
        // department.
        q.execSql("insert into zj_mc_detail(mc_detail_id, mc_id, ksnameid, item_name, check_result, advicename, advice) values (" + id + ", " + id + ", " + (id + 1) + ", '血压', '血压偏高', '高血压', '低盐饮食')");
        return id;
    }

    static DataTable Para(int id, int reportType)
    {
        // The report takes its client, registration and report type as one parameter row.
        var t = new DataTable();
        t.Columns.Add("cid"); t.Columns.Add("regid"); t.Columns.Add("reportType");
        t.Rows.Add(id, id, reportType);
        return t;
    }

    [Fact]
    public void The_personal_report_holds_the_client_departments_results_and_main_check()
    {
        var q = new QueryBF();
        int id = Seed(q);
        DataSet ds = new Tj_Report_TJ_ZJ(Para(id, 1), id, 1).CreateTjZjTable();
        Assert.Equal("体检中心", ds.Tables["Hospital"].Rows[0]["HospitalName"]);
        DataRow user = ds.Tables["UserInfo"].Rows[0];
        Assert.Equal("张三", user["UserName"]);
        // The test expects UserIsShow to be 6 for this seed, whose registration has check state
        // 48.
        Assert.Equal("6", user["UserIsShow"].ToString());
        DataRow ks = ds.Tables["KsType"].Select("KsName = '内科'")[0];
        // Items are joined to their department through KsTypeID in the generated tables.
        DataRow item = ds.Tables["Item"].Select("KsTypeID = " + ks["KsTypeID"])[0];
        Assert.Equal("150/95", item["ItemCol1"]);
        Assert.Equal("mmHg", item["ItemCol2"]);
        // The department's summary text and the checking doctor come from the summary and its
        // worker.
        Assert.Equal("血压高", ks["KsNodule"]);
        Assert.Equal("李医生", ks["KsCheckDoc"]);
        Assert.Equal("血压偏高", ds.Tables["Item"].Select("KsTypeID = " + ds.Tables["KsType"].Select("KsClassName = '检查综述'")[0]["KsTypeID"])[0]["ItemCol1"]);
        Assert.Equal("低盐饮食", ds.Tables["Item"].Select("KsTypeID = " + ds.Tables["KsType"].Select("KsClassName = '主检建议'")[0]["KsTypeID"])[0]["ItemCol3"]);
        // The diagnosis is followed by two spaces and the recheck days.
        Assert.Equal("高血压  复查天数:30", ds.Tables["Item"].Select("KsTypeID = " + ds.Tables["KsType"].Select("KsClassName = '主检诊断'")[0]["KsTypeID"])[0]["ItemCol1"]);
        // The ksstate table marks the combo as checked.
        Assert.Equal("已检", ds.Tables["ksstate"].Select("C02 = '内科检查'")[0]["C03"]);
        q.execSql("update kh_hospital set logo = null where hospital_id = " + id);
        // With the logo set to null, the hospital's picture column becomes DBNull instead of
        // failing.
        Assert.Equal(DBNull.Value, new Tj_Report_TJ_ZJ(Para(id, 1), id, 1).CreateTjZjTable().Tables["Hospital"].Rows[0]["HospitalElsePhoto1"]);
    }
    static int NamedItem(QueryBF q, string name, int father)
    {
        // Reuses the lowest existing item of this name; nvl turns "none found" into 0.
        int id = q.GetInt("select nvl(min(item_id), 0) from xm_item where item_name = '" + name + "'");
        // Without a match a new item is created with a fresh id, assigned inside the call.
        if (id == 0) q.execSql("insert into xm_item(item_id, item_name) values (" + (id = Ids.Draw(2000000, 900000)) + ", '" + name + "')");
        // The father is set in both cases, so reuse also moves the item under the wanted parent.
        q.execSql("update xm_item set father = " + father + " where item_id = " + id);
        return id;
    }

    [Fact]
    public void The_report_summary_of_abnormal_items_merges_the_blood_pressures_with_their_ranges()
    {
        var q = new QueryBF();
        // Systolic and diastolic items are looked up by name under a 一般检查 parent, because the
        // summary recognises them by their names.
        int id = Seed(q), general = NamedItem(q, "一般检查", 0), sbp = NamedItem(q, "收缩压", general), dbp = NamedItem(q, "舒张压", general);
        // Each array holds item, result, low, high: systolic 150 against 90-140, diastolic 95
        // against 60-90, both flagged abnormal.
        foreach (var p in new[] { new[] { sbp, 150, 90, 140 }, new[] { dbp, 95, 60, 90 } })
        {
            q.execSql("insert into tj_check_item(check_item_id, reg_id, item_id, check_rusult, check_result_flag_id, is_checked) values (" + (id + p[1]) + ", " + id + ", " + p[0] + ", '" + p[1] + "', 2, 1)");
            q.execSql("insert into xm_item_node_type(xm_item_node_type_id, item_id, note_meaning_type_id) values (" + (id + p[1]) + ", " + p[0] + ", 1)");
            // Old ranges are removed first, since a reused item may already carry one from earlier
            // runs.
            q.execSql("delete from xm_range where item_id = " + p[0]);
            q.execSql("insert into xm_range(range_id, item_id, ck_down, ck_up) values (" + (id + p[1]) + ", " + p[0] + ", " + p[2] + ", " + p[3] + ")");
        }
        // The seed's own blood pressure item is given right_key_type 1.
        q.execSql("update xm_item set right_key_type_id = 1 where item_id = " + (id + 2));
        // Parameter 117 switches on the merged summary, and the finally block sets it back to 0
        // for the other tests.
        q.execSql("update jb_sys_para_lst set para_values = '1' where para_code = '117'");
        try
        {
            DataSet ds = new Tj_Report_TJ_ZJ(Para(id, 1), id, 1).CreateTjZjTable();
            DataRow ks = ds.Tables["KsType"].Select("KsClassName = '检查综述' and KsName = '一般检查'").Single();
            DataRow bp = ds.Tables["Item"].Select("KsTypeID = " + ks["KsTypeID"]).Single();
            // The two results merge into 150/95 and their ranges into 90-140;60-90, all in one
            // row.
            Assert.Equal(new object[] { "150/95", "90-140;60-90" }, new[] { bp["ItemCol1"], bp["ItemCol3"] });
            // The clinical department still has its own summary block.
            Assert.Single(ds.Tables["KsType"].Select("KsClassName = '检查综述' and KsName = '内科'"));
        }
        finally { q.execSql("update jb_sys_para_lst set para_values = '0' where para_code = '117'"); }
    }

    // A two-page PDF (pages drawn with a filled box), as a PACS writes its report.
    static string TwoPagePdf()
    {
        // Both pages share one dictionary, 200 by 100 points, pointing at the same content stream
        // (object 5).
        string page = "<< /Type /Page /Parent 2 0 R /MediaBox [0 0 200 100] /Contents 5 0 R >>";
        string[] objs = { "<< /Type /Catalog /Pages 2 0 R >>", "<< /Type /Pages /Kids [3 0 R 4 0 R] /Count 2 >>", page, page,
                          "<< /Length 26 >>\nstream\n0 0 1 rg 20 20 80 40 re f\nendstream" };
        var sb = new System.Text.StringBuilder("%PDF-1.4\n");
        var offsets = new int[objs.Length];
        // Each offset is recorded before the object is appended; all text is ASCII, so string
        // length equals byte offset.
        for (int i = 0; i < objs.Length; i++) { offsets[i] = sb.Length; sb.Append((i + 1) + " 0 obj\n" + objs[i] + "\nendobj\n"); }
        int xref = sb.Length;
        // The cross-reference table starts with the free entry 0, then one 10-digit offset per
        // object.
        sb.Append("xref\n0 " + (objs.Length + 1) + "\n0000000000 65535 f \n");
        foreach (int o in offsets) sb.Append(o.ToString("D10") + " 00000 n \n");
        sb.Append("trailer\n<< /Size " + (objs.Length + 1) + " /Root 1 0 R >>\nstartxref\n" + xref + "\n%%EOF\n");
        string path = System.IO.Path.Combine(System.IO.Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".pdf");
        // WriteAllText writes UTF-8 without a byte order mark, so the ASCII offsets stay exact.
        System.IO.File.WriteAllText(path, sb.ToString());
        return path;
    }

    [Fact]
    public void Report_types_follow_the_main_check_and_a_pdf_attachment_gives_one_picture_a_page()
    {
        var q = new QueryBF();
        int id = Seed(q);
        // Check state 4 is set before the report type 2 request, which then returns no user row.
        q.execSql("update tj_regist set check_state_id = 4 where reg_id = " + id);
        DataSet noMain = new Tj_Report_TJ_ZJ(Para(id, 2), id, 1).CreateTjZjTable();
        Assert.Equal(0, noMain.Tables["UserInfo"].Rows.Count);

        q.execSql("insert into tj_clientphoto(photo_id, reg_id, create_by, modify_by, createtime, memo, memo_sj, pacs_hit, typenumber, file_name, ftpuserid, ftppassword, imagesavetype, imagetype) values ("
            + id + ", " + id + ", " + id + ", " + id + ", sysdate, 'H1:ECG:心电图', '窦性心律', 'H1', 1, '" + TwoPagePdf() + "', 'u', 'p', '1', '2')");
        DataSet ds = new Tj_Report_TJ_ZJ(Para(id, 1), id, 1).CreateTjZjTable();
        Assert.Equal("5", ds.Tables["UserInfo"].Rows[0]["UserIsShow"].ToString());
        DataTable pages = ds.Tables["FuJiaBiao"];
        // Each PDF page becomes one row of the attachment table.
        Assert.Equal(2, pages.Rows.Count);
        foreach (DataRow r in pages.Rows)
        {
            Assert.Equal("窦性心律", r["ItemCol1"]);
            var jpeg = (byte[])r["Picture1"];
            // Each picture starts with the JPEG start-of-image marker FF D8.
            Assert.Equal(new byte[] { 0xFF, 0xD8 }, new[] { jpeg[0], jpeg[1] });
            // The 200-point wide page comes back 800 pixels wide.
            using (var img = CommonAccess.imgConvert.ReturnGetImageByByte(jpeg)) Assert.Equal(800, img.Width);
        }

        // A path that does not exist gives no attachment rows instead of an error.
        q.execSql("update tj_clientphoto set file_name = '/no/such/dir/x.pdf' where photo_id = " + id);
        Assert.Equal(0, new Tj_Report_TJ_ZJ(Para(id, 1), id, 1).CreateTjZjTable().Tables["FuJiaBiao"].Rows.Count);
    }

    [Fact]
    public void Report_pictures_come_from_the_photo_web_api_and_from_a_plain_address()
    {
        var q = new QueryBF();
        int id = Seed(q);
        // The web API address comes from the app settings; the GUID names the stored file.
        string api = System.Configuration.ConfigurationManager.AppSettings["CheckMainWebApi"], guid = Guid.NewGuid().ToString("N");
        byte[] jpeg;
        using (var bmp = new System.Drawing.Bitmap(40, 30)) jpeg = ImageHelper.GetByteFromImage(bmp);
        string photo = "insert into tj_clientphoto(photo_id, reg_id, create_by, modify_by, createtime, memo, pacs_hit, typenumber, file_name, ftpuserid, ftppassword, imagesavetype, imagetype) values (";
        // Save type 3 fetches through the API, addressed as api@guid with the user and password
        // columns.
        q.execSql(photo + id + ", " + id + ", " + id + ", " + id + ", sysdate, 'H2:DR:胸片', 'H2', 1, '" + api + "@" + guid + "', 'tj', 'pw', '3', '1')");
        // Save type 5 fetches the same picture from a plain HTTP address.
        q.execSql(photo + (id + 1) + ", " + id + ", " + id + ", " + id + ", sysdate, 'H2:DR:胸片', 'H2', 1, 'http://" + api + "/photo/" + guid + ".jpg', '', '', '5', '1')");
        // The local API server runs only for this block, and both fetches happen inside it.
        using (new WebApi.CheckMainApiServer(api, "tj", "pw"))
        {
            Assert.True(ImageHelper.SavePhotoByApi(new FileServiceBE { FileGuid = guid, FileBytes = jpeg }, api, "tj", "pw").IsSucess);
            DataTable pictures = new Tj_Report_TJ_ZJ(Para(id, 1), id, 1).CreateTjZjTable().Tables["FuJiaBiao"];
            Assert.Equal(2, pictures.Rows.Count);
            // The API row returns the stored bytes unchanged; the plain address row decodes to the
            // 40-pixel original.
            Assert.Equal(jpeg, pictures.Rows[0]["Picture1"]);
            using (var img = CommonAccess.imgConvert.ReturnGetImageByByte((byte[])pictures.Rows[1]["Picture1"])) Assert.Equal(40, img.Width);
        }
    }

    [Fact]
    public void A_pdf_at_a_plain_address_that_cannot_be_rendered_gives_no_pages_and_its_reason()
    {
        string api = System.Configuration.ConfigurationManager.AppSettings["CheckMainWebApi"], guid = Guid.NewGuid().ToString("N"), err = "";
        using (new WebApi.CheckMainApiServer(api, "tj", "pw"))
        {
            // Stores bytes that start like a PDF but are cut off, so rendering them must fail.
            Assert.True(ImageHelper.SavePhotoByApi(new FileServiceBE { FileGuid = guid, FileBytes = System.Text.Encoding.ASCII.GetBytes("%PDF-1.4 cut off") }, api, "tj", "pw").IsSucess);
            // The multi-page fetch gives an empty result and leaves a reason in err.
            Assert.Empty(ImageHelper.GetImageByTypeMulit_old("5", "http://" + api + "/photo/" + guid + ".jpg", "2", "", "", null, ref err));
            Assert.NotEqual("", err);
        }
    }

    [Fact]
    public void A_pdf_at_a_plain_address_that_cannot_be_rendered_is_left_out_of_the_report()
    {
        var q = new QueryBF();
        int id = Seed(q);
        string api = System.Configuration.ConfigurationManager.AppSettings["CheckMainWebApi"], guid = Guid.NewGuid().ToString("N");
        q.execSql("insert into tj_clientphoto(photo_id, reg_id, create_by, modify_by, createtime, memo, pacs_hit, typenumber, file_name, ftpuserid, ftppassword, imagesavetype, imagetype) values ("
            + id + ", " + id + ", " + id + ", " + id + ", sysdate, 'H1:ECG:心电图', 'H1', 1, 'http://" + api + "/photo/" + guid + ".jpg', '', '', '5', '2')");
        using (new WebApi.CheckMainApiServer(api, "tj", "pw"))
        {
            Assert.True(ImageHelper.SavePhotoByApi(new FileServiceBE { FileGuid = guid, FileBytes = System.Text.Encoding.ASCII.GetBytes("%PDF-1.4 cut off") }, api, "tj", "pw").IsSucess);
            // In the report the unrenderable PDF is skipped, so no attachment row appears.
            Assert.Equal(0, new Tj_Report_TJ_ZJ(Para(id, 1), id, 1).CreateTjZjTable().Tables["FuJiaBiao"].Rows.Count);
        }
    }

    [Fact]
    public void Report_pictures_are_taken_from_ftp()
    {
        // WindowConfig.xml is put next to the program, because the FTP server address is read from
        // it.
        InterfacesTests.BesideProgram("WindowConfig.xml");
        var q = new QueryBF();
        int id = Seed(q);
        string dir = "r" + id, server = new xmlBF().GetNodeValue("Config/ftp/ftpServerIP");
        InterfacesTests.OnFtp(dir + "/ecg.pdf", System.IO.File.ReadAllBytes(TwoPagePdf()));
        q.execSql("insert into tj_clientphoto(photo_id, reg_id, create_by, modify_by, createtime, memo, memo_sj, pacs_hit, typenumber, file_name, ftpuserid, ftppassword, imagesavetype, imagetype) values ("
            + id + ", " + id + ", " + id + ", " + id + ", sysdate, 'H1:ECG:心电图', '窦性心律', 'H1', 1, '" + server + "/" + dir + "/ecg.pdf', 'anonymous', 'checkup', '2', '2')");
        DataTable pages = new Tj_Report_TJ_ZJ(Para(id, 1), id, 1).CreateTjZjTable().Tables["FuJiaBiao"];
        Assert.Equal(2, pages.Rows.Count);
        // The second page has the same width as the first.
        using (var img = CommonAccess.imgConvert.ReturnGetImageByByte((byte[])pages.Rows[1]["Picture1"])) Assert.Equal(800, img.Width);

        // The occupational report takes the record's file from the server of WindowConfig.xml (useftp 1).
        byte[] photo = System.IO.File.ReadAllBytes(InterfacesTests.Picture(true));
        InterfacesTests.OnFtp(dir + "/ecg.png", photo);
        // A relative path makes the occupational report use the configured server.
        q.execSql("update tj_clientphoto set file_name = '" + dir + "/ecg.png' where photo_id = " + id);
        DataTable zyb = new Tj_Report_TJ_ZJ_ZYB(Para(id, 1), id, 1).CreateTjZjTable().Tables["FuJiaBiao"];
        // The picture row named 检查图像 holds the file's bytes unchanged.
        Assert.Equal(photo, zyb.Select("Name = '检查图像'")[0]["Picture1"]);
    }

    [Fact]
    public void Pictures_come_from_ftp_by_the_system_parameter_or_their_address_and_a_folder_pdf_gives_its_first_page()
    {
        InterfacesTests.BesideProgram("WindowConfig.xml");
        byte[] photo = System.IO.File.ReadAllBytes(InterfacesTests.Picture(true));
        string dir = Guid.NewGuid().ToString("N"), server = new xmlBF().GetNodeValue("Config/ftp/ftpServerIP"), err = "";
        InterfacesTests.OnFtp(dir + "/a.png", photo);
        var q = new QueryBF();
        // The current value of parameter 555 is saved so that the finally block can restore it.
        string source = q.GetScalar("select para_values from jb_sys_para_lst where para_code = '555'");
        q.execSql("update jb_sys_para_lst set para_values = '2' where para_code = '555'");
        // With parameter 555 set to 2, an empty save type and a relative path fetch from the
        // configured FTP server.
        try { Assert.Equal(photo, ImageHelper.GetImageByType("", dir + "/a.png", "1", "anonymous", "checkup", null, ref err)); }
        finally { q.execSql("update jb_sys_para_lst set para_values = '" + source + "' where para_code = '555'"); }

        // The record's own FTP address with its sign-in: the picture is fetched and given as JPEG.
        byte[] jpeg = ImageHelper.GetImageByType("2", "ftp://anonymous:checkup@" + server + "/" + dir + "/a.png", "1", "", "", null, ref err);
        Assert.Equal("", err);
        using (var img = (System.Drawing.Bitmap)CommonAccess.imgConvert.ReturnGetImageByByte(jpeg))
        {
            Assert.Equal(64, img.Width);
            // The test expects a bright red channel near the right edge and a dark one near the
            // left.
            Assert.True(img.GetPixel(60, 5).R > 200 && img.GetPixel(3, 5).R < 50);
        }
        // A PDF in a folder gives its first page.
        byte[] page = ImageHelper.GetImageByType("1", TwoPagePdf(), "2", "u", "p", null, ref err);
        Assert.Equal("", err);
        using (var img = CommonAccess.imgConvert.ReturnGetImageByByte(page)) Assert.Equal(800, img.Width);
    }

    [Fact]
    public void A_department_with_an_item_not_yet_entered_reports_its_entered_item_and_checker()
    {
        var q = new QueryBF();
        // The heart rate item goes in the same department as blood pressure, but gets no result.
        int id = Seed(q), heart = id + 3;
        q.execSql("insert into xm_item(item_id, item_name, father) values (" + heart + ", '心率', " + (id + 1) + ")");
        q.execSql("insert into xm_item_node_type(xm_item_node_type_id, item_id, note_meaning_type_id) values (" + heart + ", " + heart + ", 1)");
        string err = "";
        // Only the item row is inserted, without a result or a checked flag.
        new Tj_check_itemBF().Insert(new Tj_check_itemBE { Reg_id = id, Item_id = heart, Item_type_id = 1, Create_by = 1 }, ref err, 1);
        Assert.Equal("", err);
        // The personal and the occupational reports must both behave the same way.
        foreach (DataSet ds in new[] { new Tj_Report_TJ_ZJ(Para(id, 1), id, 1).CreateTjZjTable(), new Tj_Report_TJ_ZJ_ZYB(Para(id, 1), id, 1).CreateTjZjTable() })
        {
            DataRow ks = ds.Tables["KsType"].Select("KsName = '内科'")[0];
            Assert.Equal("李医生", ks["KsCheckDoc"]);
            // Only the entered blood pressure row is listed, and the doctor is still shown.
            Assert.Equal("150/95", Assert.Single(ds.Tables["Item"].Select("KsTypeID = " + ks["KsTypeID"]))["ItemCol1"]);
        }
    }

    [Fact]
    public void The_occupational_report_adds_the_hazard_findings_to_the_personal_data()
    {
        var q = new QueryBF();
        int id = Seed(q);
        // Occupational details: check type 2 and 12 years of work.
        q.execSql("insert into kh_client_zyb(id, regid, check_type, working_age) values (" + id + ", " + id + ", 2, 12)");
        string err = "";
        // Conclusions of type 3 are occupational diseases, of type 2 suspected ones.
        new Tj_zyb_resultBF().Insert(new Tj_zyb_resultBE { Reg_id = id, Check_date = DateTime.Today, Zyb_result_type = 3, Zyb_result_name = "噪声聋", Creat_by = id }, ref err, 1);
        new Tj_zyb_resultBF().Insert(new Tj_zyb_resultBE { Reg_id = id, Check_date = DateTime.Today, Zyb_result_type = 2, Zyb_result_name = "疑似苯中毒", Creat_by = id }, ref err, 1);
        new Tj_zyb_zyjj_resultBF().Insert(new Tj_zyb_zyjj_resultBE { Reg_id = id, Check_date = DateTime.Today, Zyjj_name = "高血压", Creat_by = id }, ref err, 1);
        Assert.Equal("", err);
        DataSet ds = new Tj_Report_TJ_ZJ_ZYB(Para(id, 1), id, 1).CreateTjZjTable();
        DataRow user = ds.Tables["UserInfo"].Rows[0];
        Assert.Equal("张三", user["UserName"]);
        Assert.Equal("2", user["UserEvaluateType"]);
        Assert.Equal("李医生", user["UserElseContact1"]);
        // Each conclusion name is followed by a space, the separator used when several are joined.
        Assert.Equal("噪声聋 ", user["Jiankangjianyi"]);
        Assert.Equal("疑似苯中毒 ", user["UserTJType"]);
        Assert.Equal("高血压 ", user["Zhongjianjielun"]);
        DataRow ks = ds.Tables["KsType"].Select("KsName = '内科'")[0];
        Assert.Equal("150/95", ds.Tables["Item"].Select("KsTypeID = " + ks["KsTypeID"])[0]["ItemCol1"]);
        // Advice is numbered in brackets and joined to its item result.
        Assert.Equal("【1】血压偏高:低盐饮食", ds.Tables["Item"].Select("KsTypeID = " + ds.Tables["KsType"].Select("KsClassName = '主检建议'")[0]["KsTypeID"])[0]["ItemCol1"]);
    }

    [Fact]
    public void Last_visit_results_come_beside_this_visit_and_the_make_up_report_lists_only_make_up_items()
    {
        var q = new QueryBF();
        // last is the earlier visit, with check_times 1; the seeded visit becomes visit 2.
        int id = Seed(q), last = id + 5;
        q.execSql("update tj_regist set check_times = 2 where reg_id = " + id);
        q.execSql("insert into tj_regist(reg_id, cid, check_times) values (" + last + ", " + id + ", 1)");
        q.execSql("insert into tj_check_item(check_item_id, reg_id, item_id, check_rusult, is_checked) values (" + last + ", " + last + ", " + (id + 2) + ", '140/90', 1)");
        // The fourth constructor flag adds last-visit results; UserRemark shows the previous
        // visit's number.
        DataSet ds = new Tj_Report_TJ_ZJ(Para(id, 1), id, 1, true, false).CreateTjZjTable();
        Assert.Equal("1", ds.Tables["UserInfo"].Rows[0]["UserRemark"]);
        // The previous visit's 140/90 goes in ItemCol5 beside this visit's result.
        Assert.Equal("140/90", ds.Tables["Item"].Select("ItemName = '血压'")[0]["ItemCol5"]);

        q.execSql("insert into xm_item(item_id, item_name, father) values (" + (id + 3) + ", '心率', " + (id + 1) + ")");
        q.execSql("insert into tc_com_detail(com_detail_id, com_id, item_id) values (" + (id + 3) + ", " + id + ", " + (id + 3) + ")");
        q.execSql("insert into xm_item_node_type(xm_item_node_type_id, item_id, note_meaning_type_id) values (" + (id + 3) + ", " + (id + 3) + ", 1)");
        // A heart rate row marked is_aftercheck 1 with no result.
        q.execSql("insert into tj_check_item(check_item_id, reg_id, item_id, is_checked, is_aftercheck, create_by, modify_by) values (" + (id + 3) + ", " + id + ", " + (id + 3) + ", 1, 1, " + id + ", " + id + ")");
        // The sixth flag asks for the make-up report, which keeps only make-up items and their
        // department.
        DataSet bj = new Tj_Report_TJ_ZJ(Para(id, 1), id, 1, false, false, true).CreateTjZjTable();
        DataRow ks = Assert.Single(bj.Tables["KsType"].Rows.Cast<DataRow>());
        Assert.Equal("内科", ks["KsName"]);
        DataRow item = Assert.Single(bj.Tables["Item"].Rows.Cast<DataRow>());
        Assert.Equal("心率", item["ItemName"]);
        // Make-up items print 补检 in place of a result.
        Assert.Equal("补检", item["ItemCol1"]);
    }

    [Fact]
    public void A_group_members_report_shows_his_last_visits_result_beside_this_one()
    {
        var q = new QueryBF();
        string err = "", code = "K" + Guid.NewGuid().ToString("N").Substring(0, 8);
        // The group is inserted with its key set to the unique code.
        int group = new Tt_groupsBF().Insert(new Tt_groupsBE { Group_name = "钢厂" + code, Use_state_id = 1, Key = code }, ref err, 1);
        int n = Ids.Draw(2000000, 900000), cls = n, ks = n + 1, item = n + 2, com = n + 3;
        // Batches 1 and 2 of the same group; the first visit goes into n, the second into n + 4.
        q.execSql("insert into tt_gr_batch(gr_batch_id, group_id, grbatch) values (" + n + ", " + group + ", '1'), (" + (n + 4) + ", " + group + ", '2')");
        q.execSql("insert into xm_item(item_id, item_name, father, report_place) values (" + cls + ", '临床" + n + "', 0, 1), (" + ks + ", '内科', " + cls + ", 1)");
        q.execSql("insert into xm_item(item_id, item_name, father, window_place, unit) values (" + item + ", '血压', " + ks + ", 1, 'mmHg')");
        q.execSql("insert into xm_item_node_type(xm_item_node_type_id, item_id, note_meaning_type_id) values (" + ks + ", " + ks + ", 3), (" + item + ", " + item + ", 1)");
        q.execSql("insert into tc_com(com_id, com_name, com_price, pay_price) values (" + com + ", '内科检查', 100, 100)");
        q.execSql("insert into tc_com_detail(com_detail_id, com_id, item_id) values (" + com + ", " + com + ", " + item + ")");
        // The client belongs to the group, and OpenAcount overwrites code by reference.
        int cid = new QianTaiBF().OpenAcount(new Kh_clientBE { Name = "韩九", Birthday = new DateTime(1980, 1, 1), Sex_id = 1, Client_use_state_id = 1, Create_by = 1 }, new Kh_client_infoBE { Group_id = group }, ref code, ref err, 1, "");
        var regs = new int[2];
        foreach (string result in new[] { "140/90", "150/95" })
        {
            string barcode = "";
            // regs[0] is still 0 on the first pass, which chooses batch n; on the second pass it
            // holds the first registration, which chooses n + 4.
            int reg = int.Parse(new Ins_tt_group_tj_registBF().InsertClient_discount_pay(0, "内科检查", "1,", "", "操作员", 100m, 100m, 1m, regs[0] == 0 ? n : n + 4, cid, "", 1, 1, "", "", 1m, com + ",", 1, "职工套餐", 100m,
                "", "", ref err, 1, 0, 100m, 0, 0, ref barcode));
            // Every item row the registration got for the department is filled with this visit's
            // result and marked checked.
            foreach (DataRow r in new Tj_ClientCheckBF().GetKhKsCheckItem(reg, ks, true).Rows)
                new Tj_check_itemBF().UpDate(new Tj_check_itemBE { Check_item_id = Convert.ToInt32(r["check_item_id"]), Reg_id = reg, Item_type_id = Convert.ToInt32(r["item_type_id"]), Item_id = item,
                    Modify_by = 1, Create_by = 1, Check_result_flag_id = 2, Check_rusult = result, Errresult = "", Is_checked = 1, Is_pay = Convert.ToInt32(r["is_pay"]) }, ref err, 1);
            new Tj_ks_summaryBF().Insert(new Tj_ks_summaryBE { Item_id = ks, Reg_id = reg, Create_by = 1, Modify_by = 1 }, ref err, 1);
            // Stores the registration in the first empty slot, so regs[0] is visit 1 and regs[1]
            // is visit 2.
            regs[Array.IndexOf(regs, 0)] = reg;
        }
        Assert.Equal("", err);
        var para = new DataTable();
        para.Columns.Add("cid"); para.Columns.Add("regid"); para.Columns.Add("reportType");
        // The report is asked for the second visit.
        para.Rows.Add(cid, regs[1], 1);
        DataSet ds = new Tj_Report_TJ_ZJ(para, 1, 1, true, false).CreateTjZjTable();
        // UserTJDegree is this visit's number 2, and UserRemark is the previous visit's 1.
        Assert.Equal(new[] { "2", "1" }, new[] { ds.Tables["UserInfo"].Rows[0]["UserTJDegree"], ds.Tables["UserInfo"].Rows[0]["UserRemark"] });
        DataRow bp = ds.Tables["Item"].Select("ItemName = '血压'").Single();
        // This visit's 150/95 is shown beside the previous visit's 140/90.
        Assert.Equal(new[] { "150/95", "140/90" }, new[] { bp["ItemCol1"], bp["ItemCol5"] });
    }

    [Fact]
    public void A_picture_over_the_size_limit_is_halved_and_one_within_it_kept()
    {
        using (var bmp = new System.Drawing.Bitmap(400, 200))
        {
            string dir = System.IO.Path.Combine(System.IO.Path.GetTempPath(), Guid.NewGuid().ToString("N"));
            // The test expects limit 1 to return the 400 by 200 bitmap at full width.
            byte[] kept = ImageHelper.GetByteWithAutoZip(bmp, dir, 1);
            using (var img = CommonAccess.imgConvert.ReturnGetImageByByte(kept)) Assert.Equal(400, img.Width);
            // The test expects limit 0 to return the picture at half size, 400 by 200 becoming 200
            // by 100.
            byte[] halved = ImageHelper.GetByteWithAutoZip(bmp, dir, 0);
            using (var img = CommonAccess.imgConvert.ReturnGetImageByByte(halved)) Assert.Equal(new System.Drawing.Size(200, 100), img.Size);
        }
    }
}
