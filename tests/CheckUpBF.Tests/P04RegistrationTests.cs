using System;
using System.Data;
using CheckUpBE;
using CheckUpBF;
using Xunit;

public class P04RegistrationTests
{
    static readonly Random Rnd = new Random();
    static string Unique(string s) { return s + Guid.NewGuid().ToString("N").Substring(0, 6); }
    static int NewId() { return Rnd.Next(100000, 2000000000); }

    // A client to register, born 30 years ago.
    static int NewClient(string name)
    {
        int cid = NewId();
        new QueryBF().execSql("insert into kh_client(cid, ccode, name, sex_id, birthday) values (" + cid + ", 'C" + cid + "', '" + name + "', 1, add_months(sysdate, -361))");
        return cid;
    }

    // A registration made through Tj_registBF, as the front desk does.
    static int Register(int cid, string barcode)
    {
        int regId = 0; double discount = 0; string err = "";
        new Tj_registBF().Insert(new Tj_registBE { Cid = cid, Barcode = barcode, Check_state_id = 1, Trade_type_id = 1, Create_by = 1, Card_code = "" }, ref regId, ref discount, ref err, 1);
        Assert.Equal("", err);
        return regId;
    }

    [Fact]
    public void A_check_up_is_registered_and_changed()
    {
        var bf = new Tj_registBF();
        int cid = NewClient("张三");
        string barcode = Unique("B");
        int regId = 0; double discount = 0; string err = "";
        bf.Insert(new Tj_registBE { Cid = cid, Barcode = barcode, Check_state_id = 1, Trade_type_id = 1, Create_by = 1, Memo = "首次" }, ref regId, ref discount, ref err, 1);
        Assert.Equal("", err);
        Assert.True(regId > 0);
        Assert.Equal(1d, discount);
        DataRow row = bf.GetDateByID(regId).Rows[0];
        Assert.Equal(30m, row["reg_age"]);
        Assert.Equal("系统管理员", row["create_by_name"]);
        Assert.Equal(1, new QueryBF().GetInt("select count(*) from tj_reg_time where reg_id = " + regId));

        bf.UpDate(new Tj_registBE { Reg_id = regId, Check_state_id = 2, Discount = 0.9m, Reg_age = 30, Modify_by = 1, Memo = "改", Card_code = "K1" }, ref err, 1);
        Assert.Equal("", err);
        bf.UpdatePriceAndDiscount("180", "0.9", barcode, "团购");
        Assert.Equal("团购", bf.GetDataByBarCode(barcode).Rows[0]["memo"]);
        Assert.Equal(180m, bf.GetDataByBarCode(barcode).Rows[0]["book_discont_price"]);
        Assert.False(bf.IsAdded(barcode));

        bf.Insert(new Tj_registBE { Cid = cid, Barcode = barcode, Create_by = 1 }, ref regId, ref discount, ref err, 1);
        Assert.Equal("名称已存在", err);
        err = "";
        bf.UpDate(new Tj_registBE { Reg_id = -1 }, ref err, 1);
        Assert.Equal("记录不存在", err);
    }

    [Fact]
    public void An_imported_registration_keeps_its_time_and_is_not_made_twice()
    {
        var bf = new imp_Tj_registBF();
        int cid = NewClient("李四");
        string barcode = Unique("I");
        DateTime when = new DateTime(2020, 5, 6);
        int regId = bf.Insert(cid, barcode, 1, 1, 0, 1, "导入", "", 1m, "", 0, "入职套餐", when, 41);
        Assert.True(regId > 0);
        Assert.Equal(regId, bf.Insert(cid, barcode, 1, 1, 0, 1, "导入", "", 1m, "", 0, "入职套餐", when, 41));
        DataRow row = bf.GetDateByID(regId).Rows[0];
        Assert.Equal(when, row["create_time"]);
        Assert.Equal(41m, row["reg_age"]);

        string err = "";
        Assert.True(bf.Insert_Tj_Check_Item(new Tj_check_itemBE { Reg_id = regId, Item_id = 5, Create_by = 1 }, ref err, 1));
        Assert.Equal("", err);
        bf.Insert_Tj_Check_Item(new Tj_check_itemBE { Reg_id = -1, Item_id = 5 }, ref err, 1);
        Assert.Equal("E0002", err);
    }

    [Fact]
    public void State_and_type_lists_are_maintained()
    {
        var bf = new Tj_check_stateBF();
        string err = "";
        var s = new Tj_check_stateBE { Check_state_name = Unique("已登记"), Use_state_id = 1, Create_by = 1, Can_del = 0, Is_show = 1, Key = "1" };
        bf.Insert(s, ref err, 1);
        Assert.Equal("", err);
        DataRow row = bf.GetAll().Select("check_state_name = '" + s.Check_state_name + "'")[0];
        s.Check_state_id = Convert.ToInt32(row["check_state_id"]);
        Assert.Equal("在用", row["use_state_name"]);
        Assert.True(bf.UpDatePlace(s.Check_state_id, 9, 1));
        s.Memo = "m"; s.Place = 9; s.Modify_by = 1;
        bf.UpDate(s, ref err, 1);
        Assert.Equal("m", bf.GetDateByID(s.Check_state_id).Rows[0]["memo"]);
        bf.Insert(s, ref err, 1);
        Assert.Equal("名称已存在", err);
        err = "";
        bf.Delete(s, ref err, 1);
        Assert.Equal("该记录不允许删除", err);

        var tt = new Tj_trade_typeBF();
        err = "";
        var t = new Tj_trade_typeBE { Trade_type_name = Unique("个人"), Use_state_id = 1, Create_by = 1, Can_del = 1, Key = "GR" };
        tt.Insert(t, ref err, 1);
        t.Trade_type_id = Convert.ToInt32(tt.GetAll().Select("trade_type_name = '" + t.Trade_type_name + "'")[0]["trade_type_id"]);
        Assert.Equal("gr", tt.GetKeyById(t.Trade_type_id));
        int regId = Register(NewClient("王五"), Unique("T"));
        new QueryBF().execSql("update tj_regist set trade_type_id = " + t.Trade_type_id + " where reg_id = " + regId);
        Assert.Equal("gr", tt.GetKeyByRegId(regId));
        tt.Delete(t, ref err, 1);
        Assert.Equal("", err);
        tt.Delete(t, ref err, 1);
        Assert.Equal("记录不存在", err);
    }
}
