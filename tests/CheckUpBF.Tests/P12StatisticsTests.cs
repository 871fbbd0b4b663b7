using System;
using System.Data;
using CheckUpBF;
using Xunit;

public class P12StatisticsTests
{
    [Fact]
    public void Departments_list_who_checked_in_today_and_is_not_done_and_guide_sheets_not_back()
    {
        var q = new QueryBF();
        int id = 700000 + new Random(Guid.NewGuid().GetHashCode()).Next(90000);
        int ks = id, item = id + 1, com = id, reg = id, done = id + 1;
        q.execSql("insert into xm_item(item_id, item_name, father) values (" + ks + ", '内科', 0)");
        q.execSql("insert into xm_item(item_id, item_name, father) values (" + item + ", '心率', " + ks + ")");
        q.execSql("insert into tc_com(com_id, com_name) values (" + com + ", '内科检查')");
        q.execSql("insert into tc_com_detail(com_detail_id, com_id, item_id) values (" + com + ", " + com + ", " + item + ")");
        q.execSql("insert into kh_client(cid, ccode, name) values (" + reg + ", 'C" + reg + "', '王五')");
        q.execSql("insert into kh_client_contact(client_contact_id, cid, contact_type_id, content) values (" + reg + ", " + reg + ", 1, '13900000000')");
        foreach (int r in new[] { reg, done })
        {
            q.execSql("insert into tj_regist(reg_id, cid, barcode) values (" + r + ", " + reg + ", 'B" + r + "')");
            q.execSql("insert into tj_check_in(tj_check_in_id, reg_id, check_in_no, check_in_date) values (" + r + ", " + r + ", 'N" + r + "', sysdate)");
            q.execSql("insert into tj_person_meal(person_meal_id, reg_id, com_id, is_checked) values (" + r + ", " + r + ", " + com + ", " + (r == done ? 1 : 0) + ")");
        }
        q.execSql("update tj_regist set guide_b_state_id = 3 where reg_id = " + done);

        var bf = new KsCheckStatBF();
        DataTable notChecked = bf.GetNotCheckByKsID(ks);
        Assert.Single(notChecked.Select("reg_id = " + reg));
        Assert.Empty(notChecked.Select("reg_id = " + done));

        string day = DateTime.Today.ToString("yyyy-MM-dd");
        DataTable notBack = bf.GetNotGuideBack(day, day);
        Assert.Single(notBack.Select("预约单号 = 'B" + reg + "' and 手机 = '13900000000'"));
        Assert.Empty(notBack.Select("预约单号 = 'B" + done + "'"));
    }

    [Fact]
    public void Lis_query_reads_the_lis_database_setting()
    {
        // QueryLisBF is internal: created as its caller (the LIS import) does, by its constructor.
        var t = typeof(KsCheckStatBF).Assembly.GetType("CheckUpBF.QueryLisBF");
        object lis = Activator.CreateInstance(t, true);
        int id = 790000 + new Random(Guid.NewGuid().GetHashCode()).Next(9000);
        new QueryBF().execSql("insert into tj_regist(reg_id, barcode) values (" + id + ", 'L" + id + "')");
        var dt = (DataTable)t.GetMethod("GetTable").Invoke(lis, new object[] { "select barcode from tj_regist where reg_id = " + id });
        Assert.Equal("L" + id, dt.Rows[0]["barcode"]);
    }

    [Fact]
    public void Data_set_export_writes_one_sheet_per_table_with_a_header_row()
    {
        var ds = new DataSet();
        var t1 = ds.Tables.Add("人数");
        t1.Columns.Add("科室"); t1.Columns.Add("人次");
        t1.Rows.Add("内科", "12");
        var t2 = ds.Tables.Add("金额");
        t2.Columns.Add("项目");
        t2.Rows.Add("血常规"); t2.Rows.Add("心电图");
        // The export saves to F:\a.xls; here (backslashes read as slashes) a folder "F:" beside the tests.
        System.IO.Directory.CreateDirectory("F:");
        System.IO.File.Delete("F:\\a.xls");
        // The last step kills the Excel process by its window; there is none here (no User32).
        Assert.ThrowsAny<Exception>(() => new ExportExcel().DataSetToExcel(ds));
        var book = new Excel.Application().Workbooks.Open("F:\\a.xls");
        Assert.Equal("科室", book.Worksheets["人数"].Cells[1, 1].Value2);
        Assert.Equal("12", book.Worksheets["人数"].Cells[2, 2].Value2);
        Assert.Equal("心电图", book.Worksheets["金额"].Cells[3, 1].Value2);
    }
    [Fact]
    public void Positive_statistics_export_counts_women_by_age_band_into_the_template_rows()
    {
        var q = new QueryBF();
        int id = 600000 + new Random(Guid.NewGuid().GetHashCode()).Next(90000);
        int young = id, mid = id + 1, man = id + 2, ill = id;
        foreach (var r in new[] { new[] { young, 25, 2 }, new[] { mid, 45, 2 }, new[] { man, 45, 1 } })
        {
            q.execSql("insert into kh_client(cid, name, sex_id) values (" + r[0] + ", '客户', " + r[2] + ")");
            q.execSql("insert into tj_regist(reg_id, cid, reg_age) values (" + r[0] + ", " + r[0] + ", " + r[1] + ")");
            q.execSql("insert into tj_person_meal(person_meal_id, reg_id, com_id) values (" + r[0] + ", " + r[0] + ", " + id + ")");
        }
        // The template's rows: a combo's row, an item's row and, for one result, its row among the standards.
        q.execSql("insert into xts_rowindex_comids(sex_id, comids, rowindex) values (2, '" + id + "', 5)");
        q.execSql("insert into xts_itemid_rowindex(sex_id, item_id, rowindex, result_state) values (2, 15621, 20, '偏高')");
        q.execSql("insert into tj_check_item(check_item_id, reg_id, item_id, check_result_flag_id, result_state) values (" + young + ", " + young + ", 15621, 2, '偏高')");
        q.execSql("insert into tj_check_item(check_item_id, reg_id, item_id, check_result_flag_id) values (" + mid + ", " + mid + ", 15616, 1)");
        q.execSql("insert into tj_check_item(check_item_id, reg_id, item_id, check_result_flag_id) values (" + man + ", " + man + ", 15616, 2)");
        q.execSql("insert into report_m_iils(report_m_iils_id, ills_name, row_index_woman) values (" + ill + ", '脂肪肝', 30)");
        q.execSql("insert into zj_main_check(mc_id, reg_id) values (" + mid + ", " + mid + ")");
        q.execSql("insert into zj_mc_diagnose(main_check_diagnose_id, mc_id, ill_id) values (" + mid + ", " + mid + ", " + ill + ")");

        // The women's template beside the program; the copy is named with the short date, here yyyy-MM-dd.
        string template = System.IO.Path.Combine(System.Windows.Forms.Application.StartupPath, "健康体检阳性统计表(女).xls");
        var app = new Excel.Application();
        app.Workbooks.Add().SaveAs(template);
        var culture = (System.Globalization.CultureInfo)System.Globalization.CultureInfo.GetCultureInfo("zh-CN").Clone();
        culture.DateTimeFormat.ShortDatePattern = "yyyy-MM-dd";
        var before = System.Threading.Thread.CurrentThread.CurrentCulture;
        System.Threading.Thread.CurrentThread.CurrentCulture = culture;
        string dir = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "p12-" + id);
        System.IO.Directory.CreateDirectory(dir);
        try { new DorleRioExcel().outPut2(2, dir, " and reg_id between " + young + " and " + man); }
        finally { System.Threading.Thread.CurrentThread.CurrentCulture = before; }

        var sheet = app.Workbooks.Open(System.IO.Path.Combine(dir, "健康体检阳性统计表(女)_" + DateTime.Now.ToString("yyyy-MM-dd") + ".xls")).Worksheets[1];
        Func<int, int, object> cell = (row, col) => sheet.Cells[row, col].Value2;
        Assert.Equal(1.0, cell(5, 5));    // the combo: one woman of 18-29, one of 40-49, the man not counted
        Assert.Equal(1.0, cell(5, 7));
        Assert.Equal(0.0, cell(5, 6));
        Assert.Equal(1.0, cell(11, 5));   // all women checked
        Assert.Equal(1.0, cell(20, 5));   // the item, and its result among the standards
        Assert.Equal(1.0, cell(20, 14));
        Assert.Equal(1.0, cell(30, 16));  // the illness, 40-49
        Assert.Equal(1.0, cell(62, 7));   // blood lipids checked; none abnormal among the women
        Assert.Equal(0.0, cell(62, 16));
    }
}
