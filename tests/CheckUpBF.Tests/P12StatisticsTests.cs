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
}
