/*
 * Integration tests for the statistics layer. Each test writes its own rows into the check-up
 * database through QueryBF.execSql, keyed on an id from Ids.Draw and the next few numbers. It then
 * calls one statistics or export class and asserts on the DataTable it returns or the Excel
 * workbook it writes. CheckedBatch builds a group batch of two main-checked examinees for the
 * ranking, query and summary tests, and AnotherSession opens a separate unpooled connection.
 * Dashboard tests compare counts before and after their inserts, so rows already in the database
 * for the same day do not matter.
 */
using System;
using System.Data;
using System.Linq;
using CheckUpBF;
using Xunit;

public class StatisticsTests
{
    [Fact]
    public void Departments_list_who_checked_in_today_and_is_not_done_and_guide_sheets_not_back()
    {
        var q = new QueryBF();
        int id = Ids.Draw(700000, 90000);
        // One number serves as the key in several tables (department, combo, client,
        // registration), and item and the finished registration take id + 1. Keys only need to be
        // distinct within each table.
        int ks = id, item = id + 1, com = id, reg = id, done = id + 1;
        q.execSql("insert into xm_item(item_id, item_name, father) values (" + ks + ", '内科', 0)");
        q.execSql("insert into xm_item(item_id, item_name, father) values (" + item + ", '心率', " + ks + ")");
        q.execSql("insert into tc_com(com_id, com_name) values (" + com + ", '内科检查')");
        q.execSql("insert into tc_com_detail(com_detail_id, com_id, item_id) values (" + com + ", " + com + ", " + item + ")");
        q.execSql("insert into kh_client(cid, ccode, name) values (" + reg + ", 'C" + reg + "', '王五')");
        q.execSql("insert into kh_client_contact(client_contact_id, cid, contact_type_id, content) values (" + reg + ", " + reg + ", 1, '13900000000')");
        // Both registrations belong to the one client and share the combo, but only done has its
        // combo marked checked (is_checked 1). Both check in at sysdate, so the queries bound to
        // today see them.
        foreach (int r in new[] { reg, done })
        {
            q.execSql("insert into tj_regist(reg_id, cid, barcode) values (" + r + ", " + reg + ", 'B" + r + "')");
            q.execSql("insert into tj_check_in(tj_check_in_id, reg_id, check_in_no, check_in_date) values (" + r + ", " + r + ", 'N" + r + "', sysdate)");
            q.execSql("insert into tj_person_meal(person_meal_id, reg_id, com_id, is_checked) values (" + r + ", " + r + ", " + com + ", " + (r == done ? 1 : 0) + ")");
        }
        q.execSql("update tj_regist set guide_b_state_id = 2 where reg_id = " + done);  // its guide sheet is back

        var bf = new KsCheckStatBF();
        // GetNotCheckByKsID takes the department id ks, the father of the item in the combo. reg,
        // whose combo is not checked, must appear once, and done must not appear.
        DataTable notChecked = bf.GetNotCheckByKsID(ks);
        Assert.Single(notChecked.Select("reg_id = " + reg));
        Assert.Empty(notChecked.Select("reg_id = " + done));

        // The range is today to today in yyyy-MM-dd, the day both check-ins were stamped.
        string day = DateTime.Today.ToString("yyyy-MM-dd");
        DataTable notBack = bf.GetNotGuideBack(day, day);
        // The not-back list has Chinese column names: 预约单号 carries the barcode 'B' + reg_id and 手机
        // carries the client's contact content. A match therefore shows that the contact row was
        // joined in.
        Assert.Single(notBack.Select("预约单号 = 'B" + reg + "' and 手机 = '13900000000'"));
        Assert.Empty(notBack.Select("预约单号 = 'B" + done + "'"));
    }

    [Fact]
    public void Lis_query_reads_the_lis_database_setting()
    {
        // QueryLisBF is internal: created as its caller (the LIS import) does, by its constructor.
        var t = typeof(KsCheckStatBF).Assembly.GetType("CheckUpBF.QueryLisBF");
        // The true argument lets Activator call a non-public constructor, and GetTable is then
        // reached through reflection because the tests cannot name the type.
        object lis = Activator.CreateInstance(t, true);
        int id = Ids.Draw(790000, 9000);
        new QueryBF().execSql("insert into tj_regist(reg_id, barcode) values (" + id + ", 'L" + id + "')");
        // GetTable runs the SQL on the LIS connection. The assert passes only if that setting
        // reaches the database QueryBF just wrote to.
        var dt = (DataTable)t.GetMethod("GetTable").Invoke(lis, new object[] { "select barcode from tj_regist where reg_id = " + id });
        Assert.Equal("L" + id, dt.Rows[0]["barcode"]);
    }

    [Fact]
    public void Data_set_export_writes_one_sheet_per_table_with_a_header_row()
    {
        // The two tables give two sheets named after them. Row 1 of each sheet holds the column
        // names and data starts at row 2, so the second row of 金额 lands in row 3.
        var ds = new DataSet();
        var t1 = ds.Tables.Add("人数");
        t1.Columns.Add("科室"); t1.Columns.Add("人次");
        t1.Rows.Add("内科", "12");
        var t2 = ds.Tables.Add("金额");
        t2.Columns.Add("项目");
        t2.Rows.Add("血常规"); t2.Rows.Add("心电图");
        // The export saves to F:\a.xls; here (backslashes read as slashes) a folder "F:" beside the tests.
        System.IO.Directory.CreateDirectory("F:");
        // Deleting first makes the later Open read this run's output, not a file left over from an
        // earlier run.
        System.IO.File.Delete("F:\\a.xls");
        // The last step kills the Excel process by its window; there is none here (no User32).
        Assert.ThrowsAny<Exception>(() => new ExportExcel().DataSetToExcel(ds));
        // The workbook is opened after the throw, so these asserts show that the save happened
        // before the failing last step.
        var book = new Excel.Application().Workbooks.Open("F:\\a.xls");
        Assert.Equal("科室", book.Worksheets["人数"].Cells[1, 1].Value2);
        Assert.Equal("12", book.Worksheets["人数"].Cells[2, 2].Value2);
        Assert.Equal("心电图", book.Worksheets["金额"].Cells[3, 1].Value2);

        // The wide export saves each column beside the last, to the file asked for.
        var wide = new DataTable();
        wide.Columns.Add("a"); wide.Columns.Add("b");
        wide.Rows.Add("内科", "外科");
        string file = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "statistics-" + Guid.NewGuid().ToString("N") + ".xls");
        // The two empty tables fill the method's remaining arguments. As with DataSetToExcel, the
        // last step throws here, after the file has been saved.
        Assert.ThrowsAny<Exception>(() => new ExportExcel().DataTableToExcelnew(wide, file, new DataTable(), new DataTable()));
        var sheet = new Excel.Application().Workbooks.Open(file).Worksheets[1];
        // Row 1 holds the data values, not the column names a and b, and each value sits one
        // column to the right of the one before.
        Assert.Equal(new object[] { "内科", "外科" }, new[] { sheet.Cells[1, 1].Value2, sheet.Cells[1, 2].Value2 });
    }
    [Fact]
    public void Positive_statistics_export_counts_women_by_age_band_into_the_template_rows()
    {
        var q = new QueryBF();
        int id = Ids.Draw(600000, 90000);
        // young, ill and the combo all use id. young is 25 (band 18-29), mid is a woman of 45
        // (band 40-49), and man is a man of 45.
        int young = id, mid = id + 1, man = id + 2, ill = id;
        // Each triple is client and registration id, age and sex_id. The asserts show that sex_id
        // 2 is counted among the women and sex_id 1 is left out.
        foreach (var r in new[] { new[] { young, 25, 2 }, new[] { mid, 45, 2 }, new[] { man, 45, 1 } })
        {
            q.execSql("insert into kh_client(cid, name, sex_id) values (" + r[0] + ", '客户', " + r[2] + ")");
            q.execSql("insert into tj_regist(reg_id, cid, reg_age) values (" + r[0] + ", " + r[0] + ", " + r[1] + ")");
            q.execSql("insert into tj_person_meal(person_meal_id, reg_id, com_id) values (" + r[0] + ", " + r[0] + ", " + id + ")");
        }
        // The template's rows: a combo's row, an item's row and, for one result, its row among the standards.
        q.execSql("insert into xts_rowindex_comids(sex_id, comids, rowindex) values (2, '" + id + "', 5)");
        q.execSql("insert into xts_itemid_rowindex(sex_id, item_id, rowindex, result_state) values (2, 15621, 20, '偏高')");
        // Only young has item 15621 with result_state 偏高, the same state the rowindex entry is
        // keyed on. That gives her count in row 20 and in the standards column 14.
        q.execSql("insert into tj_check_item(check_item_id, reg_id, item_id, check_result_flag_id, result_state) values (" + young + ", " + young + ", 15621, 2, '偏高')");
        // mid has item 15616 with flag 1, and man has the same item with flag 2. Row 62 later
        // counts mid as checked and no woman as abnormal, because man is not a woman.
        q.execSql("insert into tj_check_item(check_item_id, reg_id, item_id, check_result_flag_id) values (" + mid + ", " + mid + ", 15616, 1)");
        q.execSql("insert into tj_check_item(check_item_id, reg_id, item_id, check_result_flag_id) values (" + man + ", " + man + ", 15616, 2)");
        // The illness maps to row 30 for women. mid's main check carries this diagnosis, so it is
        // counted in her 40-49 column.
        q.execSql("insert into report_m_iils(report_m_iils_id, ills_name, row_index_woman) values (" + ill + ", '脂肪肝', 30)");
        q.execSql("insert into zj_main_check(mc_id, reg_id) values (" + mid + ", " + mid + ")");
        q.execSql("insert into zj_mc_diagnose(main_check_diagnose_id, mc_id, ill_id) values (" + mid + ", " + mid + ", " + ill + ")");

        // The women's workbook that the build ships, beside the program; the copy is named with the short date, here yyyy-MM-dd.
        InterfacesTests.BesideProgram("健康体检阳性统计表(女).xls");
        var app = new Excel.Application();
        // The export names its copy with the thread's short date. A cloned zh-CN culture with
        // pattern yyyy-MM-dd makes that name predictable, and the finally block restores the
        // previous culture for other tests.
        var culture = (System.Globalization.CultureInfo)System.Globalization.CultureInfo.GetCultureInfo("zh-CN").Clone();
        culture.DateTimeFormat.ShortDatePattern = "yyyy-MM-dd";
        var before = System.Threading.Thread.CurrentThread.CurrentCulture;
        System.Threading.Thread.CurrentThread.CurrentCulture = culture;
        string dir = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "statistics-" + id);
        System.IO.Directory.CreateDirectory(dir);
        // outPut2 receives sex 2, the output folder, and an SQL fragment appended to its filter
        // that limits it to the three registrations id to id + 2.
        try { new DorleRioExcel().outPut2(2, dir, " and reg_id between " + young + " and " + man); }
        finally { System.Threading.Thread.CurrentThread.CurrentCulture = before; }

        // The copy is found by the template's name, an underscore, and today's date in yyyy-MM-dd.
        var sheet = app.Workbooks.Open(System.IO.Path.Combine(dir, "健康体检阳性统计表(女)_" + DateTime.Now.ToString("yyyy-MM-dd") + ".xls")).Worksheets[1];
        // Value2 returns numbers as double, which is why the expected counts below are written as
        // 1.0 and 0.0.
        Func<int, int, object> cell = (row, col) => sheet.Cells[row, col].Value2;
        Assert.Equal("40-49", cell(3, 7));   // the workbook's age bands and rows stay around the counts
        Assert.Equal("血脂", cell(62, 1));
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
    // A group's batch with two examinees today, both main-checked: a woman of 30 (reg id) and a man of 50 (id + 1).
    static int CheckedBatch(QueryBF q, int id)
    {
        // The group and its batch share the id, and each examinee is linked to the batch through
        // tt_gr_batchl_reg.
        q.execSql("insert into tt_groups(group_id, group_name) values (" + id + ", '机械厂')");
        q.execSql("insert into tt_gr_batch(gr_batch_id, group_id) values (" + id + ", " + id + ")");
        foreach (var r in new[] { new[] { id, 2, 30 }, new[] { id + 1, 1, 50 } })
        {
            // The birthday is set 12 × age + 1 months back, e.g. 361 months for age 30, so an age
            // worked out from the birthday also comes out as 30 or 50. Names are 客户 followed by
            // sex_id, so the woman is 客户2.
            q.execSql("insert into kh_client(cid, ccode, name, sex_id, birthday) values (" + r[0] + ", 'C" + r[0] + "', '客户" + r[1] + "', " + r[1] + ", add_months(sysdate, -12 * " + r[2] + " - 1))");
            // The barcode is 'B' + reg_id and the archive code is 'C' + reg_id, and the asserts of
            // the calling tests look for these.
            q.execSql("insert into tj_regist(reg_id, cid, barcode, reg_age, check_state_id) values (" + r[0] + ", " + r[0] + ", 'B" + r[0] + "', " + r[2] + ", 48)");
            q.execSql("insert into tt_gr_batchl_reg(gr_batch_id, reg_id) values (" + id + ", " + r[0] + ")");
            q.execSql("insert into tj_reg_time(reg_time_id, reg_id, check_state_id) values (" + r[0] + ", " + r[0] + ", 47)");
            q.execSql("insert into zj_main_check(mc_id, reg_id) values (" + r[0] + ", " + r[0] + ")");
        }
        // Returns the id it was given, so a caller can wrap it around Ids.Draw. The batch uses id
        // and id + 1, so a second batch built at id + 2 does not overlap it.
        return id;
    }

    /// <summary>
    /// Today in yyyy-MM-dd, the date string the statistics methods take as their range bounds.
    /// </summary>
    static string Today { get { return DateTime.Today.ToString("yyyy-MM-dd"); } }

    [Fact]
    public void Illness_ranking_rates_an_illness_by_the_examinees_of_the_range_and_lists_its_patients()
    {
        var q = new QueryBF();
        int id = CheckedBatch(q, Ids.Draw(500000, 90000));
        // The illness gets ills_type_id 0 and sicken_rate 12, and the ranking shows that rate with
        // two decimals as 12.00.
        q.execSql("insert into report_m_iils(report_m_iils_id, ills_name, ills_type_id, sicken_rate) values (" + id + ", '高血压', 0, 12)");
        // The diagnosis is placed on the woman's main check (mc_id id).
        q.execSql("insert into zj_mc_diagnose(main_check_diagnose_id, mc_id, ill_id, diagnose_result) values (" + id + ", " + id + ", " + id + ", '血压偏高')");

        var bf = new NewIllPaiMin();
        // GetAllIll gets today's range and batch id, with the other arguments left at 0. One
        // patient among the batch's 2 examinees gives 1 / 2 = 0.5 as a decimal, while 参检数 comes
        // back as the string 2.
        DataRow ill = bf.GetAllIll(Today, Today, 0, id, 0, 0, 0).Select("ill_id = " + id)[0];
        Assert.Equal(1, Convert.ToInt32(ill["患病人数"]));
        Assert.Equal("2", ill["参检数"]);
        Assert.Equal(0.5m, ill["患病率"]);
        Assert.Equal("12.00", ill["同类人群"]);
        // illPersonList also takes the illness id, and its one row is the woman with her diagnosis
        // text.
        DataTable patients = bf.illPersonList(Today, Today, 0, id, id, 0, 0, 0);
        Assert.Equal("客户2", patients.Rows[0]["姓名"]);
        Assert.Equal("血压偏高", patients.Rows[0]["体检结果"]);
    }

    [Fact]
    public void Abnormity_ranking_rates_a_departments_abnormity_and_lists_the_results_of_who_has_it()
    {
        var q = new QueryBF();
        int id = CheckedBatch(q, Ids.Draw(500000, 90000));
        // This creates a department (id) with a child item (id + 1), and the abnormity detail
        // links the abnormity to that department id.
        q.execSql("insert into xm_item(item_id, item_name) values (" + id + ", '超声科')");
        q.execSql("insert into xm_item(item_id, item_name, father) values (" + (id + 1) + ", '肝脏', " + id + ")");
        q.execSql("insert into report_m_abnormitys(report_m_abnormitys_id, abnormitys_name) values (" + id + ", '脂肪肝')");
        q.execSql("insert into report_m_abnormitys_detail(m_abnormitys_detail_id, abnormitys_detail_ksname_id, report_m_abnormitys_id) values (" + id + ", " + id + ", " + id + ")");
        // Only the woman's result has flag 2 and the text 脂肪肝, while the man's item has flag 1.
        // One of two examinees therefore has the abnormity, a rate of 0.5.
        q.execSql("insert into tj_check_item(check_item_id, reg_id, item_id, check_result_flag_id, check_rusult) values (" + id + ", " + id + ", " + (id + 1) + ", 2, '脂肪肝')");
        q.execSql("insert into tj_check_item(check_item_id, reg_id, item_id, check_result_flag_id, check_rusult) values (" + (id + 1) + ", " + (id + 1) + ", " + (id + 1) + ", 1, '未见异常')");

        var bf = new NewYiChangPaiPing();
        DataRow yc = bf.GetAllYiChang(Today, Today, 0, id, 0, 0, 0).Select("yc_id = " + id)[0];
        Assert.Equal(1, Convert.ToInt32(yc["异常人数"]));
        Assert.Equal("2", yc["参检数"]);
        Assert.Equal(0.5m, yc["患病率"]);
        DataTable people = bf.GetYcPersonList(Today, Today, 0, id, id, 1, 0, 0, 0);
        Assert.Equal("B" + id, people.Rows[0]["体检号"]);
        // Each flagged result is listed as (n)item:result followed by a newline, and here there is
        // just the one.
        Assert.Equal("(1)肝脏:脂肪肝\n", people.Rows[0]["体检结果"]);
    }

    [Fact]
    public void Illness_patient_list_takes_the_examinees_of_its_own_range()
    {
        var q = new QueryBF();
        int id = CheckedBatch(q, Ids.Draw(500000, 90000));
        // The second batch starts at id + 2, so its examinees (id + 2 and id + 3) never overlap
        // this batch's.
        int other = CheckedBatch(q, id + 2);
        q.execSql("insert into report_m_iils(report_m_iils_id, ills_name, ills_type_id, sicken_rate) values (" + id + ", '高血压', 0, 12)");
        q.execSql("insert into zj_mc_diagnose(main_check_diagnose_id, mc_id, ill_id, diagnose_result) values (" + id + ", " + id + ", " + id + ", '血压偏高')");
        // The other batch is ranked first. The patient list must still take batch id's examinees
        // rather than those of the last ranking, so exactly the woman comes back.
        new NewIllPaiMin().GetAllIll(Today, Today, 0, other, 0, 0, 0);
        DataTable patients = new NewIllPaiMin().illPersonList(Today, Today, 0, id, id, 0, 0, 0);
        Assert.Equal("客户2", Assert.Single(patients.Rows.Cast<DataRow>())["姓名"]);
    }

    // Another user's session, on a connection of its own.
    internal static Websharp.Data.OracleDataAccess AnotherSession()
    {
        // Pooling=false makes Open create a new physical connection, so this session does not come
        // from the pool.
        var another = new Websharp.Data.OracleDataAccess(System.Configuration.ConfigurationManager.ConnectionStrings["CheckUp"].ConnectionString + ";Pooling=false");
        another.Open();
        return another;
    }

    [Fact]
    public void Illness_and_abnormity_rankings_leave_another_users_examinees_alone()
    {
        var q = new QueryBF();
        int id = CheckedBatch(q, Ids.Draw(500000, 90000));
        int other = CheckedBatch(q, id + 2);
        // Another user holds the examinees of his own ranking's range (of batch other) while this one ranks.
        var another = AnotherSession();
        try
        {
            // The other session empties come_person and refills it with batch other's
            // registrations.
            another.ExecuteNonQuery("delete come_person");
            another.ExecuteNonQuery("insert into come_person select reg_id from tt_gr_batchl_reg where gr_batch_id = " + other);
            new NewIllPaiMin().GetAllIll(Today, Today, 0, id, 0, 0, 0);
            // After this session ranks batch id, the other session must still read exactly other
            // and other + 1. The same check is repeated after the abnormity ranking.
            Assert.Equal(new[] { other, other + 1 }, another.ExecuteDataset("select reg_id from come_person order by reg_id").Tables[0].Rows.Cast<DataRow>().Select(r => Convert.ToInt32(r[0])));
            new NewYiChangPaiPing().GetAllYiChang(Today, Today, 0, id, 0, 0, 0);
            Assert.Equal(new[] { other, other + 1 }, another.ExecuteDataset("select reg_id from come_person order by reg_id").Tables[0].Rows.Cast<DataRow>().Select(r => Convert.ToInt32(r[0])));
        }
        finally { another.Close(); }
    }

    [Fact]
    public void Illness_ranking_counts_a_person_checked_twice_as_one_examinee()
    {
        var q = new QueryBF();
        int id = CheckedBatch(q, Ids.Draw(500000, 90000));
        // The woman (cid id) comes back after the man (id + 1): her second registration is id + 2.
        q.execSql("insert into tj_regist(reg_id, cid, reg_age, check_state_id) values (" + (id + 2) + ", " + id + ", 30, 48)");
        q.execSql("insert into tt_gr_batchl_reg(gr_batch_id, reg_id) values (" + id + ", " + (id + 2) + ")");
        q.execSql("insert into tj_reg_time(reg_time_id, reg_id, check_state_id) values (" + (id + 2) + ", " + (id + 2) + ", 47)");
        q.execSql("insert into zj_main_check(mc_id, reg_id) values (" + (id + 2) + ", " + (id + 2) + ")");
        // This is a type 1 illness with a linked combo, and all three registrations get that combo
        // checked. 参检数 of 2 then shows that examinees are counted per person, not per
        // registration.
        q.execSql("insert into report_m_iils(report_m_iils_id, ills_name, ills_type_id, sicken_rate) values (" + id + ", '高血糖', 1, 12)");
        q.execSql("insert into report_m_iils_coms(report_m_iils_coms_id, report_m_iils_id, com_id) values (" + id + ", " + id + ", " + id + ")");
        for (int r = id; r <= id + 2; r++)
            q.execSql("insert into tj_person_meal(person_meal_id, reg_id, com_id, is_checked) values (" + r + ", " + r + ", " + id + ", 1)");
        q.execSql("insert into zj_mc_diagnose(main_check_diagnose_id, mc_id, ill_id, diagnose_result) values (" + id + ", " + id + ", " + id + ", '血糖偏高')");

        DataRow ill = new NewIllPaiMin().GetAllIll(Today, Today, 0, id, 0, 0, 0).Select("ill_id = " + id)[0];
        Assert.Equal("2", ill["参检数"]);
    }

    [Fact]
    public void Abnormity_person_list_takes_the_examinees_of_its_own_range()
    {
        var q = new QueryBF();
        int id = CheckedBatch(q, Ids.Draw(500000, 90000));
        int other = CheckedBatch(q, id + 2);
        q.execSql("insert into xm_item(item_id, item_name) values (" + id + ", '超声科')");
        q.execSql("insert into xm_item(item_id, item_name, father) values (" + (id + 1) + ", '肝脏', " + id + ")");
        q.execSql("insert into report_m_abnormitys(report_m_abnormitys_id, abnormitys_name) values (" + id + ", '脂肪肝')");
        q.execSql("insert into report_m_abnormitys_detail(m_abnormitys_detail_id, abnormitys_detail_ksname_id, report_m_abnormitys_id) values (" + id + ", " + id + ", " + id + ")");
        q.execSql("insert into tj_check_item(check_item_id, reg_id, item_id, check_result_flag_id, check_rusult) values (" + id + ", " + id + ", " + (id + 1) + ", 2, '脂肪肝')");
        new NewYiChangPaiPing().GetAllYiChang(Today, Today, 0, other, 0, 0, 0);
        DataTable people = new NewYiChangPaiPing().GetYcPersonList(Today, Today, 0, id, id, 1, 0, 0, 0);
        Assert.Equal("B" + id, Assert.Single(people.Rows.Cast<DataRow>())["体检号"]);
    }

    [Fact]
    public void Examinee_query_lists_a_batchs_examinees_of_the_days_by_state()
    {
        var q = new QueryBF();
        int id = CheckedBatch(q, Ids.Draw(500000, 90000));
        // The man's registration is found by barcode and its state changed. The later query
        // filtered by 检中 returns him with archive code C + (id + 1).
        Assert.True(new Tj_CxBF().upDateCheckState("B" + (id + 1)));
        var bf = new NewStatBF();
        // Empty strings for both filters and false return the whole batch, the two examinees of
        // today.
        DataTable all = bf.Query(Today, Today, 0, id, "", "", false);
        Assert.Equal(2, all.Rows.Count);
        Assert.Equal("机械厂", all.Select("reg_id = " + id)[0]["团体名称"]);
        Assert.Equal(30, Convert.ToInt32(all.Select("reg_id = " + id)[0]["年龄"]));
        Assert.Equal("主检完", all.Select("reg_id = " + id)[0]["体检状态"]);
        DataRow checking = bf.Query(Today, Today, 0, id, "", "检中", false).Rows[0];
        Assert.Equal(new object[] { "C" + (id + 1), "检中" }, new[] { checking["档案号"], checking["体检状态"] });
    }
    [Fact]
    public void Business_volume_sums_a_groups_checked_examinees_with_added_and_dropped_combos_and_lists_walk_ins()
    {
        var q = new QueryBF();
        int id = Ids.Draw(400000, 90000);
        q.execSql("insert into tt_groups(group_id, group_name) values (" + id + ", '纺织厂')");
        q.execSql("insert into tt_gr_batch(gr_batch_id, group_id) values (" + id + ", " + id + ")");
        // Two checked and one not yet in the group's batch; a walk-in (id + 3).
        foreach (var r in new[] { new[] { id, 4, 300 }, new[] { id + 1, 48, 500 }, new[] { id + 2, 23, 700 }, new[] { id + 3, 4, 200 } })
        {
            q.execSql("insert into kh_client(cid, name) values (" + r[0] + ", '客户" + r[0] + "')");
            q.execSql("insert into tj_regist(reg_id, cid, check_state_id, book_meal_price) values (" + r[0] + ", " + r[0] + ", " + r[1] + ", " + r[2] + ")");
            if (r[0] != id + 3) q.execSql("insert into tt_gr_batchl_reg(gr_batch_id, reg_id) values (" + id + ", " + r[0] + ")");
        }
        // For the group, the pay type 3 row of 50 adds and the pay type 4 row of 20 subtracts: 800
        // + 50 − 20 = 830.
        q.execSql("insert into sf_check_pay(check_pay_id, reg_id, pay_type_id, should_pay) values (" + id + ", " + id + ", 3, 50)");
        q.execSql("insert into sf_check_pay(check_pay_id, reg_id, pay_type_id, should_pay) values (" + (id + 1) + ", " + id + ", 4, 20)");
        // The walk-in's added combo is a person_meal row with memo '+' and price 30. Its dropped
        // amount is a pay type 4 row of −10, shown as 10, giving 200 + 30 − 10 = 220.
        q.execSql("insert into tj_person_meal(person_meal_id, reg_id, com_id, pay_price, memo) values (" + id + ", " + (id + 3) + ", 1, 30, '+')");
        q.execSql("insert into sf_check_pay(check_pay_id, reg_id, pay_type_id, should_pay) values (" + (id + 2) + ", " + (id + 3) + ", 4, -10)");

        DataTable volume = new TjYwlBF().GetTJYWLDatatable(" and reg_id between " + id + " and " + (id + 3));
        // group_id is compared as text and 人数 is the string 2. 加减项后总额 comes back as a decimal, so
        // 830m is compared without conversion.
        DataRow g = volume.Select("group_id = '" + id + "'")[0];
        Assert.Equal("纺织厂", g["单位名称"]);
        Assert.Equal("2", g["人数"]);
        Assert.Equal(800m, Convert.ToDecimal(g["总额"]));
        Assert.Equal(400m, Convert.ToDecimal(g["体检单价"]));
        Assert.Equal(830m, g["加减项后总额"]);
        DataRow walkIn = volume.Select("单位名称 = '客户" + (id + 3) + "'")[0];
        Assert.Equal(30m, Convert.ToDecimal(walkIn["加项"]));
        Assert.Equal(10m, Convert.ToDecimal(walkIn["减项"]));
        Assert.Equal(220m, walkIn["加减项后总额"]);
    }
    [Fact]
    public void Dashboard_counts_todays_registrations_by_stage()
    {
        var q = new QueryBF();
        var bf = new MainDashBoardBF();
        // Six counters are read in a fixed order, one per stage. Each must rise by exactly one
        // after the inserts, and taking the difference ignores the day's other rows.
        Func<int[]> counts = () => new[] { bf.GetCheckBeforeNumber(Today), bf.GetCheckingNumber(Today), bf.GetCheckedNumber(Today),
            bf.GetGuidelist2(Today), bf.GetmainCheckedNum(Today), bf.GetreportPrintNum(Today) };
        int[] before = counts();
        int id = Ids.Draw(300000, 90000);
        // Booked, in the check-up (guide sheet out), done (guide sheet back) with its main check and printed report.
        q.execSql("insert into tj_regist(reg_id, check_state_id) values (" + id + ", 23)");
        q.execSql("insert into tj_regist(reg_id, check_state_id, guide_b_state_id) values (" + (id + 1) + ", 3, 1)");
        q.execSql("insert into tj_check_in(tj_check_in_id, reg_id, check_in_date) values (" + (id + 1) + ", " + (id + 1) + ", sysdate)");
        q.execSql("insert into tj_regist(reg_id, barcode, check_state_id, guide_b_state_id) values (" + (id + 2) + ", 'D" + id + "', 48, 1)");
        // Back receives the third registration's barcode with 1 and 2 and must return true.
        Assert.True(new GuideBackBF().Back("D" + id, 1, 2));
        q.execSql("insert into zj_main_check(mc_id, reg_id, main_check_state_id) values (" + (id + 2) + ", " + (id + 2) + ", 2)");
        q.execSql("insert into tj_reg_time(reg_time_id, reg_id, check_state_id) values (" + (id + 3) + ", " + (id + 2) + ", 55)");
        int[] after = counts();
        for (int i = 0; i < after.Length; i++) Assert.Equal(before[i] + 1, after[i]);

        // Today's supplementary checks: one gone to its check, one not yet.
        int gone = bf.GetsupplyNum1(Today), all = bf.GetsupplyNum2(Today);
        // Two supplements are added today, for id + 1 with supply_state 0 and for id + 2 with
        // state 1. GetsupplyNum1 rises by one and GetsupplyNum2 by both.
        q.execSql("insert into ex_supply(supply_id, supply_time, reg_id, supply_state) values (" + id + ", sysdate, " + (id + 1) + ", 0)");
        q.execSql("insert into ex_supply(supply_id, supply_time, reg_id, supply_state) values (" + (id + 1) + ", sysdate, " + (id + 2) + ", 1)");
        Assert.Equal(gone + 1, bf.GetsupplyNum1(Today));
        Assert.Equal(all + 2, bf.GetsupplyNum2(Today));
    }
    [Fact]
    public void Dashboard_lists_todays_examinees_departments_work_and_group_income_and_keeps_a_workers_settings()
    {
        var q = new QueryBF();
        var bf = new MainDashBoardBF();
        int id = Ids.Draw(200000, 90000);
        // The three groups form a chain: id's father is id + 1, whose father is id + 2, whose
        // father is 0. GetMoney_Data reports the top of that chain as 总团体.
        q.execSql("insert into tt_groups(group_id, group_name, father) values (" + id + ", '化肥厂', " + (id + 1) + "), (" + (id + 1) + ", '化工二厂', " + (id + 2) + "), (" + (id + 2) + ", '化工集团', 0)");
        q.execSql("insert into tt_gr_batch(gr_batch_id, group_id) values (" + id + ", " + id + ")");
        q.execSql("insert into kh_client(cid, name) values (" + id + ", '赵六')");
        q.execSql("insert into tj_regist(reg_id, cid, barcode, check_state_id, book_discont_price) values (" + id + ", " + id + ", 'B" + id + "', 3, 260)");
        q.execSql("insert into tt_gr_batchl_reg(gr_batch_id, reg_id) values (" + id + ", " + id + ")");
        q.execSql("insert into tj_check_in(tj_check_in_id, reg_id, check_in_date) values (" + id + ", " + id + ", sysdate)");
        q.execSql("insert into sf_check_pay(check_pay_id, reg_id, modify_time) values (" + id + ", " + id + ", sysdate)");
        q.execSql("insert into xm_item(item_id, item_name) values (" + id + ", '眼科')");
        q.execSql("insert into xm_item(item_id, item_name, father) values (" + (id + 1) + ", '视力', " + id + ")");
        q.execSql("insert into tc_com(com_id, com_name, pay_price) values (" + id + ", '眼科检查', 40)");
        q.execSql("insert into tc_com_detail(com_detail_id, com_id, item_id) values (" + id + ", " + id + ", " + (id + 1) + ")");
        // The combo is checked and priced 40, and its item is checked at place id, the
        // department's id. The department's work row therefore counts 1 person and 40 in money.
        q.execSql("insert into tj_person_meal(person_meal_id, reg_id, com_id, pay_price, is_checked, modify_time) values (" + id + ", " + id + ", " + id + ", 40, 1, sysdate)");
        q.execSql("insert into tj_check_item(check_item_id, reg_id, item_id, place, is_checked, modify_time) values (" + id + ", " + id + ", " + (id + 1) + ", " + id + ", 1, sysdate)");
        q.execSql("insert into tj_ks_summary(ks_summary_id, item_id, reg_id, modify_time) values (" + id + ", " + id + ", " + id + ", sysdate)");

        Assert.Single(bf.GetTodayCheckInfo_Checking(Today).Select("预约单号 = 'B" + id + "' and 签到状态 = '已签到'"));
        Assert.Empty(bf.GetTodayCheckInfo_Checked(Today).Select("预约单号 = 'B" + id + "'"));
        DataRow work = bf.GetWorkData_Today(Today).Select("ksnameid = " + id)[0];
        Assert.Equal(1, Convert.ToInt32(work["personCount"]));
        Assert.Equal(40m, Convert.ToDecimal(work["money"]));
        Assert.Equal(1, Convert.ToInt32(bf.GetKsListAndWorkNum(Today, id.ToString()).Rows[0]["personCount"]));
        // The group income is the registration's book_discont_price, 260, under the group named by
        // id.
        DataRow income = bf.GetGroupBoard(Today, Today, id.ToString()).Rows[0];
        Assert.Equal("化肥厂", income["团体名称"]);
        Assert.Equal(260m, Convert.ToDecimal(income["金额"]));
        DataRow money = bf.GetMoney_Data(Today, Today).Select("登记ID = " + id)[0];
        Assert.Equal(new[] { "团检", "化工集团" }, new[] { money["类型"].ToString(), money["总团体"].ToString() });
        DataRow group = Assert.Single(bf.GetGroupListByCondtion(" and t.group_id = " + id).Rows.Cast<DataRow>());
        Assert.Equal("化肥厂 1 1", group["group_name"] + " " + group["allcount"] + " " + group["yescount"]);

        string err = "";
        // Settings are saved twice for the same id. The second call replaces the first, so the
        // stored list reads 2, not 1,3 and 2, and err stays empty.
        bf.Insert_WorkStation(ref err, id, "1,3");
        bf.Insert_WorkStation(ref err, id, "2");
        Assert.Equal("", err);
        Assert.Equal("2", bf.GetWorkStaion_SetList(id));
    }
    [Fact]
    public void Fee_statistics_split_the_checked_combos_income_by_kind_and_by_sent_out_or_in_house()
    {
        var q = new QueryBF();
        int id = Ids.Draw(100000, 90000);
        // The kinds the statistics name by id: laboratory (department type 11401) and radiology (department 11242).
        q.execSql("insert into xm_item(item_id, item_name) select 11401, '检验' from dual where not exists (select 1 from xm_item where item_id = 11401)");
        q.execSql("insert into xm_item(item_id, item_name) select 11242, '放射科' from dual where not exists (select 1 from xm_item where item_id = 11242)");
        q.execSql("insert into xm_item(item_id, item_name, father) values (" + id + ", '生化室', 11401)");
        q.execSql("insert into xm_item(item_id, item_name, father) values (" + (id + 1) + ", '血糖', " + id + ")");
        q.execSql("insert into xm_item(item_id, item_name, father) values (" + (id + 2) + ", '胸片', 11242)");
        q.execSql("insert into tc_com(com_id, com_name, pay_price) values (" + id + ", '血糖检测', 80)");
        q.execSql("insert into tc_com(com_id, com_name, pay_price) values (" + (id + 1) + ", '胸部正位片', 120)");
        q.execSql("insert into tc_com_detail(com_detail_id, com_id, item_id) values (" + id + ", " + id + ", " + (id + 1) + ")");
        q.execSql("insert into tc_com_detail(com_detail_id, com_id, item_id) values (" + (id + 1) + ", " + (id + 1) + ", " + (id + 2) + ")");
        // The blood test goes out (bar-code group type 22).
        q.execSql("insert into cx_bar_group(bar_gr_id, bar_gr_type_id, bar_gr_name) values (" + id + ", 22, '外送')");
        q.execSql("insert into cx_bar_gr_com(bar_gr_com_id, bar_gr_id, com_id) values (" + id + ", " + id + ", " + id + ")");
        q.execSql("insert into tj_check_item(check_item_id, reg_id, item_id) values (" + id + ", " + id + ", " + (id + 1) + ")");
        q.execSql("insert into tj_check_item(check_item_id, reg_id, item_id) values (" + (id + 1) + ", " + id + ", " + (id + 2) + ")");

        DataTable fees = new TjYwlBF().GetTJFLDatatable(" and a.reg_id = " + id);
        DataRow lab = fees.Select("type_id = '1'")[0], xray = fees.Select("type_id = '2'")[0];
        Assert.Equal("检验收入", lab["项目名称"]);
        Assert.Equal(80m, Convert.ToDecimal(lab["金额"]));
        Assert.Equal(80m, Convert.ToDecimal(lab["外送"]));
        Assert.Equal(0m, Convert.ToDecimal(lab["自检"]));
        Assert.Equal(120m, Convert.ToDecimal(xray["自检"]));
        // Kind 4 has no checked combo here but still gets a row, with an amount of 0.
        Assert.Equal(0m, Convert.ToDecimal(fees.Select("type_id = '4'")[0]["金额"]));
        var bf = new TjYwlBF();
        bf.GetTJFLDatatable(" and a.reg_id = " + id);
        // A second call on the same instance still gives four rows, one per kind, so rows from an
        // earlier call do not carry over.
        Assert.Equal(4, bf.GetTJFLDatatable(" and a.reg_id = " + id).Rows.Count);
    }
    [Fact]
    public void Group_summary_gives_a_batchs_payments_less_refunds_its_contact_and_counts_and_health_state_by_age_band()
    {
        var q = new QueryBF();
        int id = CheckedBatch(q, Ids.Draw(500000, 90000));
        // Pay type 1 adds and pay type 2 subtracts: due 1000 − 100 = 900 and paid 600 − 100 = 500.
        q.execSql("insert into sf_gr_pay(gr_pay_id, gr_batch_id, pay_type_id, should_pay, has_pay) values (" + id + ", " + id + ", 1, 1000, 600)");
        q.execSql("insert into sf_gr_pay(gr_pay_id, gr_batch_id, pay_type_id, should_pay, has_pay) values (" + (id + 1) + ", " + id + ", 2, 100, 100)");
        // The manager row points at the woman's client id, so the contact shown is 客户2. The
        // group's phone comes from its contact row of type 2.
        q.execSql("insert into tt_gr_manager(gr_manager_id, group_id, cid) values (" + id + ", " + id + ", " + id + ")");
        q.execSql("insert into tt_gr_contact(gr_contact_id, group_id, contact_type_id, content) values (" + id + ", " + id + ", 2, '0571-88880000')");
        var bf = new NewStatBF();
        DataRow batch = bf.GroupQuery(Today, Today, 0, id).Rows[0];
        Assert.Equal("机械厂", batch["团体名称"]);
        Assert.Equal("900", batch["应收金额"]);
        Assert.Equal("500", batch["实收金额"]);
        Assert.Equal("客户2", batch["联系人"]);
        Assert.Equal("0571-88880000", batch["联系方式"]);
        Assert.Equal("2", batch["主检完人次"]);

        q.execSql("insert into report_m_iils_detial(report_m_iils_detial_id, detial_name, report_m_iils_id) values (" + id + ", '血糖偏高', " + id + ")");
        // The diagnosis on the man's main check (id + 1) matches the illness detail's name. So 1
        // of 2 examinees is found, in the male 50-59 band, and the woman counts 0 in 30-39.
        q.execSql("insert into zj_mc_diagnose(main_check_diagnose_id, mc_id, diagnose_result) values (" + id + ", " + (id + 1) + ", '血糖偏高')");
        var ills = new DataTable();
        // The illnesses are passed in as a table of id, name and rate, and the rate 8 comes back
        // as 同类人群.
        ills.Columns.Add("id"); ills.Columns.Add("name"); ills.Columns.Add("rate");
        ills.Rows.Add(id, "糖尿病", "8");
        DataRow health = bf.GetNewHealthState(Today, Today, 0, id, ills).Rows[0];
        Assert.Equal("2", health["参检数"]);
        Assert.Equal("1", health["检出数"]);
        Assert.Equal("1", health["男50至59"]);
        Assert.Equal("0", health["女30至39"]);
        Assert.Equal("8", health["同类人群"]);
    }

    [Fact]
    public void The_check_summary_table_gives_each_client_his_findings_advice_and_doctors()
    {
        var q = new QueryBF();
        int id = PersonalReportTests.Seed(q);
        // chushen_by on the seeded main check is set to id, and afterwards both doctor columns
        // show the same name.
        q.execSql("update zj_main_check set chushen_by = " + id + " where reg_id = " + id);
        DataTable t = new Illstat().MainResult2(false, "", "", "", " and reg_id = " + id);
        DataRow row = Assert.Single(t.Rows.Cast<DataRow>());
        Assert.Equal("体检中心", row["体检机构"]);
        Assert.Equal("B" + id, row["体检号"]);
        // The summary text starts with CR LF, then the department name, 16 spaces, and the
        // finding.
        Assert.StartsWith("\r\n内科" + new string(' ', 16) + "血压偏高 ", row["综述"].ToString());
        Assert.Equal("李医生", row["主检医生"]);
        Assert.Equal("李医生", row["审核医生"]);
        // A date range long in the past excludes the registration, which shows that non-empty date
        // arguments do filter.
        Assert.Empty(new Illstat().MainResult2(false, "2000-01-01", "2000-01-02", "", " and reg_id = " + id).Rows);
    }
}
