using System;
using System.Data;
using System.Linq;
using CheckUpBE;
using CheckUpBF;
using Xunit;

public class P08FinanceStockTests
{
    static string Unique(string s) { return s + Guid.NewGuid().ToString("N").Substring(0, 6); }
    static readonly QueryBF q = new QueryBF();
    static int NewId() { return 100000 + new Random().Next(800000); }

    [Fact]
    public void Pay_modes_are_maintained()
    {
        var bf = new Sf_pay_modeBF();
        string err = "";
        var m = new Sf_pay_modeBE { Pay_mode_name = Unique("现金"), Create_by = 1, Use_state_id = 1, Is_show = 1, Key = "XJ" };
        bf.Insert(m, ref err, 1);
        Assert.Equal("", err);
        DataRow row = bf.GetAll().Select("pay_mode_name = '" + m.Pay_mode_name + "'")[0];
        Assert.Equal("在用", row["use_state_name"]);
        Assert.Equal("XJ", row["pym"].ToString().Substring(0, 2));
        m.Pay_mode_id = Convert.ToInt32(row["pay_mode_id"]);

        m.Memo = "改"; m.Modify_by = 1; m.Place = 4;
        bf.UpDate(m, ref err, 1);
        Assert.True(bf.UpDatePlace(m.Pay_mode_id, 9, 1));
        row = bf.GetDateByID(m.Pay_mode_id).Rows[0];
        Assert.Equal("改", row["memo"]);
        Assert.Equal(9m, row["place"]);

        bf.Insert(m, ref err, 1);
        Assert.Equal("名称已存在", err);
        err = "";
        bf.Delete(m, ref err, 1);
        Assert.Equal("", err);
        bf.Delete(m, ref err, 1);
        Assert.Equal("记录不存在", err);
    }

    [Fact]
    public void Pay_types_are_maintained()
    {
        var bf = new Sf_pay_typeBF();
        string err = "";
        var t = new Sf_pay_typeBE { Pay_type_name = Unique("团体记账"), Create_by = 1, Use_state_id = 1, Place = 2, Pym = "ttjz" };
        bf.Insert(t, ref err, 1);
        Assert.Equal("", err);
        DataRow row = bf.GetAll().Select("pay_type_name = '" + t.Pay_type_name + "'")[0];
        t.Pay_type_id = Convert.ToInt32(row["pay_type_id"]);
        Assert.Equal("系统管理员", row["create_by_name"]);

        t.Pay_type_name += "改"; t.Modify_by = 1;
        bf.UpDate(t, ref err, 1);
        Assert.Equal(t.Pay_type_name, bf.GetDateByID(t.Pay_type_id).Rows[0]["pay_type_name"]);
        Assert.False(bf.UpDatePlace(-1, 1, 1));
        q.execSql("update sf_pay_type set can_del = 0 where pay_type_id = " + t.Pay_type_id);
        bf.Delete(t, ref err, 1);
        Assert.Equal("该记录不允许删除", err);
    }

    [Fact]
    public void Accounts_are_opened_changed_and_closed()
    {
        var bf = new Sf_accountBF();
        string err = "";
        var a = new Sf_accountBE { Account_code = Unique("A"), Account_type_id = 1, Create_by = 1, Use_state_id = 1, Money = 100.5m, Pwd = "p" };
        bf.Insert(a, ref err, 1);
        Assert.Equal("", err);
        DataRow row = bf.GetAll().Select("account_code = '" + a.Account_code + "'")[0];
        a.Account_id = Convert.ToInt32(row["account_id"]);
        Assert.Equal(100.5m, row["money"]);

        a.Money = 80m; a.Modify_by = 1; a.Modify_time = DateTime.Today;
        bf.UpDate(a, ref err, 1);
        Assert.Equal(80m, bf.GetDateByID(a.Account_id).Rows[0]["money"]);
        bf.Insert(a, ref err, 1);
        Assert.Equal("名称已存在", err);
        err = "";
        bf.Delete(a, ref err, 1);
        Assert.Equal(0, bf.GetDateByID(a.Account_id).Rows.Count);
    }

    [Fact]
    public void A_groups_advance_payment_is_paid_in_and_out()
    {
        var pay = new Sf_Advance_PayBF();
        var detail = new Sf_Advance_PayDetailBF();
        int group = NewId();
        q.execSql("insert into tt_groups(group_id, group_name) values (" + group + ", '" + Unique("预交单位") + "')");
        string err = "";
        pay.Insert(new Sf_Advance_PayBE { Group_Id = group, Advance_Price = 1000m, Create_By = 1 }, ref err);
        Assert.Equal("", err);
        pay.Insert(new Sf_Advance_PayBE { Group_Id = group, Advance_Price = 1m, Create_By = 1 }, ref err);
        Assert.Equal("E0001", err);
        err = "";
        int id = Convert.ToInt32(pay.GetAllByGroupId(group).Rows[0]["advance_pay_id"]);

        detail.Insert(new Sf_Advance_Pay_DetailBE { Advance_Pay_Id = id, Advance_Detail_Price = 300m, Pay_Direction = "0", Create_By = 1 }, ref err);
        detail.Insert2(new Sf_Advance_Pay_DetailBE { Advance_Detail_Price = 50m, Pay_Direction = "1", Create_By = 1 }, group, ref err);
        Assert.Equal("", err);
        Assert.Equal(750m, pay.GetAllById(id).Rows[0]["advance_price"]);
        Assert.Equal(3, detail.GetAllByGroupId(group).Rows.Count);
        Assert.Equal(3, detail.GetAllByGroupAndAdvancePayId(group, id).Rows.Count);

        detail.Insert(new Sf_Advance_Pay_DetailBE { Advance_Pay_Id = id, Advance_Detail_Price = 751m, Pay_Direction = "0", Create_By = 1 }, ref err);
        Assert.Equal("E0801", err);
        err = "";
        detail.Insert2(new Sf_Advance_Pay_DetailBE { Advance_Detail_Price = 1m, Pay_Direction = "1", Create_By = 1 }, -group, ref err);
        Assert.Equal("E0002", err);
        Assert.Equal(3, detail.GetAllById(id).Rows.Count);
        Assert.Single(pay.GetAll().Select("group_id = " + group));
    }
}
