using System;
using System.Data;
using System.Linq;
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
    public void The_check_summary_table_gives_each_client_his_findings_advice_and_doctors()
    {
        var q = new QueryBF();
        int id = P07PersonalReportTests.Seed(q);
        q.execSql("update zj_main_check set chushen_by = " + id + " where reg_id = " + id);
        DataTable t = new Illstat().MainResult2(false, "", "", "", " and reg_id = " + id);
        DataRow row = Assert.Single(t.Rows.Cast<DataRow>());
        Assert.Equal("体检中心", row["体检机构"]);
        Assert.Equal("B" + id, row["体检号"]);
        Assert.StartsWith("\r\n内科" + new string(' ', 16) + "血压偏高 ", row["综述"].ToString());
        Assert.Equal("李医生", row["主检医生"]);
        Assert.Equal("李医生", row["审核医生"]);
        Assert.Empty(new Illstat().MainResult2(false, "2000-01-01", "2000-01-02", "", " and reg_id = " + id).Rows);
    }
}
