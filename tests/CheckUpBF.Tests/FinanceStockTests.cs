/*
 * Integration checks for finance and stock maintenance: pay modes and types, accounts, advance
 * payments, stores, consumables with stock in and out, consumption records, exam scheduling,
 * supplementary checks, hand-overs, payments, settlements and takings reports. Each test seeds
 * rows with raw SQL through the shared QueryBF and with business-class inserts. It then asserts on
 * returned DataTables, on error strings passed by ref and on return values. Shared helpers build a
 * registered group client, a charged batch, a front-desk registration with an added combo, a
 * store, a consumable and a pay mode. Tests that format dates pin the thread culture to zh-CN and
 * restore it in finally.
 */
using System;
using System.Data;
using System.Linq;
using CheckUpBE;
using CheckUpBF;
using Xunit;

public class FinanceStockTests
{
    /// <summary>
    /// Appends six hex characters of a new GUID, so names inserted by different runs do not trip
    /// the duplicate-name checks.
    /// </summary>
    static string Unique(string s) { return s + Guid.NewGuid().ToString("N").Substring(0, 6); }
    static readonly QueryBF q = new QueryBF();
    static int NewId() { return Ids.Draw(100000, 800000); }

    [Fact]
    public void Pay_modes_are_maintained()
    {
        var bf = new Sf_pay_modeBF();
        string err = "";
        // Use_state_id 1 is shown as "在用", and Key "XJ" becomes the start of the pym column, as
        // asserted below.
        var m = new Sf_pay_modeBE { Pay_mode_name = Unique("现金"), Create_by = 1, Use_state_id = 1, Is_show = 1, Key = "XJ" };
        bf.Insert(m, ref err, 1);
        Assert.Equal("", err);
        DataRow row = bf.GetAll().Select("pay_mode_name = '" + m.Pay_mode_name + "'")[0];
        Assert.Equal("在用", row["use_state_name"]);
        Assert.Equal("XJ", row["pym"].ToString().Substring(0, 2));
        // The new id is read back from GetAll by the unique name.
        m.Pay_mode_id = Convert.ToInt32(row["pay_mode_id"]);

        m.Memo = "改"; m.Modify_by = 1; m.Place = 4;
        // UpDate writes Place 4, then UpDatePlace sets 9, and the later value is the one read
        // back.
        bf.UpDate(m, ref err, 1);
        Assert.True(bf.UpDatePlace(m.Pay_mode_id, 9, 1));
        row = bf.GetDateByID(m.Pay_mode_id).Rows[0];
        Assert.Equal("改", row["memo"]);
        Assert.Equal(9m, row["place"]);

        // Inserting the same name again is refused with "名称已存在", and err keeps that text until it
        // is reset by hand.
        bf.Insert(m, ref err, 1);
        Assert.Equal("名称已存在", err);
        err = "";
        bf.Delete(m, ref err, 1);
        Assert.Equal("", err);
        // A second delete of the same id reports "记录不存在".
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
        // Create_by 1 is shown by the user's name "系统管理员".
        Assert.Equal("系统管理员", row["create_by_name"]);

        t.Pay_type_name += "改"; t.Modify_by = 1;
        bf.UpDate(t, ref err, 1);
        Assert.Equal(t.Pay_type_name, bf.GetDateByID(t.Pay_type_id).Rows[0]["pay_type_name"]);
        // UpDatePlace returns false for an id that does not exist.
        Assert.False(bf.UpDatePlace(-1, 1, 1));
        // can_del 0 marks the row as not deletable, so Delete reports "该记录不允许删除".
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
        // Money keeps its fraction as decimal 100.5.
        Assert.Equal(100.5m, row["money"]);

        a.Money = 80m; a.Modify_by = 1; a.Modify_time = DateTime.Today;
        bf.UpDate(a, ref err, 1);
        Assert.Equal(80m, bf.GetDateByID(a.Account_id).Rows[0]["money"]);
        // Account_code is what clashes: the same code is refused even after the money changed.
        bf.Insert(a, ref err, 1);
        Assert.Equal("名称已存在", err);
        err = "";
        bf.Delete(a, ref err, 1);
        // The id is read again to confirm that Delete left no row.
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
        // One advance row is allowed per group, so a second Insert for the same group returns
        // "E0001".
        pay.Insert(new Sf_Advance_PayBE { Group_Id = group, Advance_Price = 1000m, Create_By = 1 }, ref err);
        Assert.Equal("", err);
        pay.Insert(new Sf_Advance_PayBE { Group_Id = group, Advance_Price = 1m, Create_By = 1 }, ref err);
        Assert.Equal("E0001", err);
        err = "";
        int id = Convert.ToInt32(pay.GetAllByGroupId(group).Rows[0]["advance_pay_id"]);

        // Pay_Direction "0" takes 300 out, and "1" (Insert2, found by group id) puts 50 in: 1000 −
        // 300 + 50 = 750.
        detail.Insert(new Sf_Advance_Pay_DetailBE { Advance_Pay_Id = id, Advance_Detail_Price = 300m, Pay_Direction = "0", Create_By = 1 }, ref err);
        detail.Insert2(new Sf_Advance_Pay_DetailBE { Advance_Detail_Price = 50m, Pay_Direction = "1", Create_By = 1 }, group, ref err);
        Assert.Equal("", err);
        Assert.Equal(750m, pay.GetAllById(id).Rows[0]["advance_price"]);
        // There are three detail rows after only two explicit inserts, so opening the advance pay
        // writes one too.
        Assert.Equal(3, detail.GetAllByGroupId(group).Rows.Count);
        Assert.Equal(3, detail.GetAllByGroupAndAdvancePayId(group, id).Rows.Count);

        // Taking out 751 exceeds the 750 balance, so it returns "E0801" and adds no row, as the
        // count of 3 below shows.
        detail.Insert(new Sf_Advance_Pay_DetailBE { Advance_Pay_Id = id, Advance_Detail_Price = 751m, Pay_Direction = "0", Create_By = 1 }, ref err);
        Assert.Equal("E0801", err);
        err = "";
        // A group with no advance row gives "E0002".
        detail.Insert2(new Sf_Advance_Pay_DetailBE { Advance_Detail_Price = 1m, Pay_Direction = "1", Create_By = 1 }, -group, ref err);
        Assert.Equal("E0002", err);
        Assert.Equal(3, detail.GetAllById(id).Rows.Count);
        Assert.Single(pay.GetAll().Select("group_id = " + group));
    }

    // A store and a consumable (unit names in wz_zdb) for the stock tests.
    static int NewStore(string name)
    {
        string err = "";
        new G_storeBF().Insert(new G_storeBE { Ckmc = name, Fzr = "张三", Create_id = 1, Create_time = DateTime.Now }, ref err, 1);
        Assert.Equal("", err);
        // The store is found again by its name, which callers make unique.
        return q.GetInt("select g_store_id from g_store where ckmc = '" + name + "'");
    }

    static string NewGoods()
    {
        int unit = NewId();
        // Two unit rows, box and piece, become the large (Wpdw) and small (Wpxdw) units, with 10
        // pieces a box.
        q.execSql("insert into wz_zdb(wz_zdb_id, name) values (" + unit + ", '盒'), (" + (unit + 1) + ", '支')");
        var wp = new G_wpBE { Wpbh = Unique("WP"), Wpmc = Unique("采血针"), Wpdw = unit, Wpxdw = unit + 1, Dwsl = 10, Jhj = 1.5m, Zdkc = 5, Create_by = 1, Create_time = DateTime.Now };
        string err = "";
        new G_wpBF().Insert(wp, ref err, 1);
        Assert.Equal("", err);
        return wp.Wpbh;
    }

    [Fact]
    public void Stores_are_maintained()
    {
        var bf = new G_storeBF();
        int kind = NewId();
        q.execSql("insert into wz_zdb(wz_zdb_id, name) values (" + kind + ", '耗材库')");
        var s = new G_storeBE { Ckmc = Unique("一号库"), Cklx = kind, Fzr = "李四", Create_id = 1, Create_time = DateTime.Now };
        string err = "";
        bf.Insert(s, ref err, 1);
        DataRow row = bf.GetAll().Select("ckmc = '" + s.Ckmc + "'")[0];
        // cklx comes back as the kind's name from wz_zdb, not as its id.
        Assert.Equal("耗材库", row["cklx"]);
        s.G_store_id = Convert.ToInt32(row["g_store_id"]);
        // GetAllForCommon names its columns in Chinese; 仓库编码 carries the store id.
        Assert.Single(bf.GetAllForCommon().Select("仓库编码 = " + s.G_store_id));

        s.Ckdz = "二楼"; s.Modify_id = 1; s.Modify_time = DateTime.Now;
        bf.UpDate(s, ref err, 1);
        Assert.Equal("二楼", bf.GetDateByID(s.G_store_id).Rows[0]["ckdz"]);
        // Saving the same store name a second time is refused.
        bf.Insert(s, ref err, 1);
        Assert.Equal("名称已存在", err);
        err = "";
        bf.Delete(s, ref err, 1);
        Assert.Equal("", err);
        Assert.Equal(0, bf.GetDateByID(s.G_store_id).Rows.Count);
    }

    [Fact]
    public void Consumables_are_maintained_and_linked_to_departments()
    {
        var bf = new G_wpBF();
        string wpbh = NewGoods();
        DataRow row = bf.GetDateByWPBH(wpbh).Rows[0];
        var wp = new G_wpBE { G_wp_id = Convert.ToInt32(row["g_wp_id"]), Wpbh = wpbh, Wpmc = row["wpmc"] + "改", Dwsl = 20, Modify_by = 1, Modify_time = DateTime.Now };
        // The large unit comes back by name ("盒"), and the common list names the small unit ("支").
        Assert.Equal("盒", row["wpdw"]);
        DataRow common = bf.GetAllForCommon().Select("耗材编号 = '" + wpbh + "'")[0];
        Assert.Equal("支", common["单位名称"]);
        // A consumable with no stock-in has stock 0.
        Assert.Equal(0, bf.GetKCLByWPBH(wpbh));

        string err = "";
        bf.UpDate(wp, ref err, 1);
        Assert.Equal(20m, bf.GetDateByID(wp.G_wp_id).Rows[0]["dwsl"]);
        // The argument is an SQL fragment appended to the query, so it starts with " and ".
        Assert.Single(bf.GetWXSYLBySqlString(" and wpbh = '" + wpbh + "'").Rows);

        var link = new G_wpksgxBF();
        int ks = NewId();
        link.Insert(new G_wpksgxBE { Wpbh = wpbh, Ksbh = ks, Xhl = 2, Ts = 1, Create_by = 1 }, ref err, 1);
        // A second link of the same consumable and department is refused, whatever its amounts.
        link.Insert(new G_wpksgxBE { Wpbh = wpbh, Ksbh = ks, Xhl = 3, Ts = 1, Create_by = 1 }, ref err, 1);
        Assert.Equal("名称已存在", err);
        err = "";
        DataRow l = link.GetDataByKSID(ks).Rows[0];
        Assert.Equal(wp.Wpmc, l["wpmc"]);
        int linkId = Convert.ToInt32(l["g_wpksgx_id"]);
        link.UpDate(new G_wpksgxBE { G_wpksgx_id = linkId, Wpbh = wpbh, Ksbh = ks, Xhl = 4, Ts = 2, Modify_by = 1 }, ref err, 1);
        Assert.Equal(4m, link.GetDateByID(linkId).Rows[0]["xhl"]);
        // Deleting the one link leaves the department with none.
        link.Delete(linkId, ref err, 1);
        Assert.Equal(0, link.GetDataByKSID(ks).Rows.Count);

        // ValidateDel returns an empty message while the consumable has no stock-in, so Delete
        // goes through.
        Assert.Equal("", bf.ValidateDel(wpbh));
        bf.Delete(wp, ref err, 1);
        Assert.Equal("", err);
        Assert.Equal(0, bf.GetDateByWPBH(wpbh).Rows.Count);
    }

    [Fact]
    public void Stock_comes_in_and_goes_out_of_a_store()
    {
        string wpbh = NewGoods();
        int store = NewStore(Unique("耗材库"));
        var rk = new G_rkBF();
        var rkmx = new G_rkmxBF();
        string err = "";
        var slip = new G_rkBE { Rkdh = Unique("RK"), Shrq = DateTime.Today, Jbr = "王五", Je = 150m, Create_id = 1, Create_time = DateTime.Now };
        // Insert returns the new slip id; the same slip number a second time returns 0 with
        // "名称已存在".
        int rkId = rk.Insert(slip, ref err, 1);
        Assert.True(rkId > 0);
        Assert.Equal(0, rk.Insert(slip, ref err, 1));
        Assert.Equal("名称已存在", err);
        err = "";
        // Puts 100 boxes at 1.5 into batch P1 of the store; stock is then read both in total and
        // per store.
        rkmx.Insert(new G_rkmxBE { G_rk_id = rkId, Wpbh = wpbh, Rksl = 100, Dj = 1.5m, Ckid = store, SCPH = "P1", YXQ = "2030-01-01", Create_id = 1 }, ref err, 1);
        Assert.Equal("", err);
        var wp = new G_wpBF();
        Assert.Equal(100, wp.GetKCLByWPBH(wpbh));
        Assert.Equal(100, wp.GetKCLByWPBHAndStoreID(wpbh, store.ToString()));
        Assert.True(rk.ValidateRKDH(slip.Rkdh));
        Assert.True(rkmx.ValidateMX(rkId));
        // ValidateWPPH gives false for batch P1, which the line above has just taken in.
        Assert.False(rkmx.ValidateWPPH(wpbh, "P1"));
        DataRow line = rk.GetDateBySqlString(" and g_rk_id = " + rkId).Rows[0];
        // The 150 equals both the slip's Je and 100 × 1.5.
        Assert.Equal(150m, line["wpje"]);
        Assert.Equal(100m, line["dqkc"]);
        Assert.Single(new G_storeBF().GetStoreByWPBH(wpbh).Rows);
        // Once stock has come in, ValidateDel returns the message that refuses deletion.
        Assert.Equal("此物品已有入库信息，无法删除！", wp.ValidateDel(wpbh));

        // The store's stock list gives the batch of the stock-in line, which the stock-out takes from.
        DataRow listed = wp.GetSYLBySqlString(" and ckid = " + store).Rows[0];
        Assert.Equal("P1", listed["scph"]);

        var ck = new G_ckBF();
        var ckmx = new G_ckmxBF();
        int ckId = ck.Insert(new G_ckBE { Ysdh = Unique("CK"), Ckrq = DateTime.Today, Lqr = "赵六", LYBM = "检验科", Create_id = 1, Create_time = DateTime.Now }, ref err, 1);
        var take = new G_ckmxBE { G_ck_id = ckId, Wpbh = wpbh, Ckid = store, Cksl = 30, SCPH = listed["scph"].ToString(), Create_id = 1 };
        // Taking 30 of the 100 leaves 70.
        ckmx.Insert(take, ref err, 1);
        Assert.Equal("", err);
        Assert.Equal(70, wp.GetKCLByWPBH(wpbh));
        DataRow outLine = ck.GetDateBySqlString(" and g_ck_id = " + ckId).Rows[0];
        Assert.Equal("检验科", outLine["lybm"]);
        Assert.Equal(70m, outLine["dqkc"]);

        take.Cksl = 71;
        // 71 exceeds the 70 left, so the line is refused with "库存不足".
        ckmx.Insert(take, ref err, 1);
        Assert.Equal("库存不足", err);
        err = "";
        take.G_ckmx_id = Convert.ToInt32(ckmx.GetDateByCKID(ckId).Rows[0]["g_ckmx_id"]);
        take.Cksl = 101;
        // Updating the 30 line to 101 needs more than it could draw on (70 left plus its own 30 =
        // 100), so it is refused and stock stays 70.
        ckmx.UpDate(take, ref err, 1);
        Assert.Equal("库存不足", err);
        Assert.Equal(70, wp.GetKCLByWPBH(wpbh));
        err = "";
        take.Cksl = 40;
        // Updating to 40 takes 10 more, leaving 100 − 40 = 60 in that store.
        ckmx.UpDate(take, ref err, 1);
        Assert.Equal(60, wp.GetKCLByWPBHAndStoreID(wpbh, store.ToString()));

        int lineId = Convert.ToInt32(rkmx.GetDateByRKID(rkId).Rows[0]["g_rkmx_id"]);
        // A stock-in line that stock has been taken from cannot be deleted.
        rkmx.Delete(new G_rkmxBE { G_rkmx_id = lineId }, ref err, 1);
        Assert.Equal("该记录不允许删除", err);
        err = "";
        // The store still holds stock, so deleting it is refused too.
        new G_storeBF().Delete(new G_storeBE { G_store_id = store }, ref err, 1);
        Assert.Equal("该记录不允许删除", err);
        err = "";
        // The stock-out slip still has its line, so deleting it is refused.
        ck.Delete(new G_ckBE { G_ck_id = ckId }, ref err, 1);
        Assert.Equal("该记录不允许删除", err);
        err = "";
        // Deleting the stock-out line puts its 40 back, giving stock 100 again and leaving the
        // slip with no lines.
        ckmx.Delete(take, ref err, 1);
        Assert.Equal(100, wp.GetKCLByWPBH(wpbh));
        Assert.False(ckmx.ValidateMX(ckId));
        // With nothing taken from it any more, the stock-in line can now be deleted, leaving 0.
        rkmx.Delete(new G_rkmxBE { G_rkmx_id = lineId }, ref err, 1);
        Assert.Equal("", err);
        Assert.Equal(0, wp.GetKCLByWPBH(wpbh));

        // Two stock-in lines of one batch are taken from together, the older first, and put back.
        for (int i = 0; i < 2; i++)
            rkmx.Insert(new G_rkmxBE { G_rk_id = rkId, Wpbh = wpbh, Rksl = 10, Ckid = store, SCPH = "P2", Create_id = 1 }, ref err, 1);
        take = new G_ckmxBE { G_ck_id = ckId, Wpbh = wpbh, Ckid = store, Cksl = 15, SCPH = "P2", Create_id = 1 };
        // Takes 15 from two lines of 10 in batch P2: the older line is emptied to 0 and the newer
        // keeps 5.
        ckmx.Insert(take, ref err, 1);
        Assert.Equal("", err);
        // cksyl is read per line in id order, so the older line comes first.
        string left = "select cksyl from g_rkmx where g_rk_id = " + rkId + " order by g_rkmx_id";
        Assert.Equal(new[] { 0m, 5m }, q.GetTable(left).Rows.Cast<DataRow>().Select(r => (decimal)r[0]));
        Assert.Equal(5, wp.GetKCLByWPBH(wpbh));
        take.G_ckmx_id = Convert.ToInt32(ckmx.GetDateByCKID(ckId).Rows[0]["g_ckmx_id"]);
        // Deleting the stock-out line refills both lines to 10.
        ckmx.Delete(take, ref err, 1);
        Assert.Equal(new[] { 10m, 10m }, q.GetTable(left).Rows.Cast<DataRow>().Select(r => (decimal)r[0]));
    }

    [Fact]
    public void Consumption_is_recorded_against_a_batch()
    {
        var bf = new G_wpxhqkmxbBF();
        string wpbh = NewGoods();
        int store = NewStore(Unique("耗材库"));
        string err = "";
        int rkId = new G_rkBF().Insert(new G_rkBE { Rkdh = Unique("RK"), Shrq = DateTime.Today, Create_id = 1, Create_time = DateTime.Now }, ref err, 1);
        new G_rkmxBF().Insert(new G_rkmxBE { G_rk_id = rkId, Wpbh = wpbh, Rksl = 50, Ckid = store, SCPH = "B7", Create_id = 1 }, ref err, 1);
        int wpId = Convert.ToInt32(new G_wpBF().GetDateByWPBH(wpbh).Rows[0]["g_wp_id"]);

        // Sets the consumable's consumption state to 50 on batch B7 before consuming.
        bf.Upd_Wpxhqkb_WPSYCQL_KuChunliang(wpId, 50, "B7", "2030-01-01");
        // Consuming 8 leaves ckl (what is left) at 50 − 8 = 42 and ckzsl (what is consumed) at 8.
        bf.houtaijianshaowupin(8, wpId, "每天消耗规则", "测试", "B7", "2030-01-01");
        DataRow state = q.GetTable("select * from g_wpxhqkb where g_wp_id = " + wpId).Rows[0];
        Assert.Equal(42m, state["ckl"]);
        Assert.Equal(8m, state["ckzsl"]);
        // What is left of the line not consumed is in small units: 50 boxes of 10, less the 8 used.
        Assert.Equal(492m, q.GetTable("select syl from g_rkmx where g_rk_id = " + rkId).Rows[0][0]);
        // Called with 3, this leaves wpsyckl at 5, which matches 8 − 3.
        bf.Upd_Wpxhqkb_WPSYCQL_Xiaohao(wpId, 3);
        Assert.Equal(5m, q.GetTable("select wpsyckl from g_wpxhqkb where g_wp_id = " + wpId).Rows[0][0]);

        DataRow mx = bf.MX_GetDateByG_WP_ID(wpId).Rows[0];
        int mxId = Convert.ToInt32(mx["g_wpxhqkmxb_id"]);
        Assert.Equal(8m, mx["xhsl"]);
        // Rewrites the detail's amount, rule and memo; only the memo is read back.
        bf.WPXHMXB_UpDate(mxId, wpId, 6, "每天消耗规则", "改");
        Assert.Equal("改", bf.MX_GetDateByID(mxId).Rows[0]["memo"]);
        // The fourth amount lands in ckzsl, read back as 4.
        bf.WPXHQKB_UpDate(wpId, 1, 2, 3, 4, "B7", "2031-01-01");
        Assert.Equal(4m, q.GetTable("select ckzsl from g_wpxhqkb where g_wp_id = " + wpId).Rows[0][0]);
        // A second state row for the same consumable is refused with a MyException whose s field
        // holds the message.
        Assert.Equal("插入失败，物品消耗情况表", Assert.Throws<MyException>(() => bf.WPXHQKB_Insert(wpId, 0, 0, 0, 0, "B7", "")).s);
        bf.Delete_WPXHMX(mxId);
        // The detail row is already gone, so a second delete throws.
        Assert.Equal("删除失败，物品消耗情况明细表", Assert.Throws<MyException>(() => bf.Delete_WPXHMX(mxId)).s);
        Assert.Equal(0, bf.MX_GetDateByG_WP_ID(wpId).Rows.Count);

        // Adds a rule row for the consumable with no item; G_WPXH then writes a daily-rule detail
        // and sets xhzl to 5.
        q.execSql("insert into g_xmdyhc(g_xmdyhc_id, wpbh, sygzlx, syjl) values (" + NewId() + ", '" + wpbh + "', 2009, 2)");
        bf.G_WPXH();
        Assert.Equal("每天消耗规则", bf.MX_GetDateByG_WP_ID(wpId).Rows[0]["xhgz"]);
        Assert.Equal(5m, q.GetTable("select xhzl from g_wpxhqkb where g_wp_id = " + wpId).Rows[0][0]);

        // A consumable taken in with no batch number keeps its one state row too.
        int loose = Convert.ToInt32(new G_wpBF().GetDateByWPBH(NewGoods()).Rows[0]["g_wp_id"]);
        // Empty batch and expiry strings still create exactly one state row, as Assert.Single
        // checks.
        bf.Upd_Wpxhqkb_WPSYCQL_KuChunliang(loose, 50, "", "");
        bf.houtaijianshaowupin(8, loose, "每天消耗规则", "测试", "", "");
        Assert.Equal(42m, Assert.Single(q.GetTable("select ckl from g_wpxhqkb where g_wp_id = " + loose).Rows.Cast<DataRow>())[0]);
    }

    [Fact]
    public void A_days_expected_consumption_adds_up_the_checked_items()
    {
        string wpbh = NewGoods(), yc = NewGoods();
        int rule = NewId(), item = NewId(), reg = NewId();
        q.execSql("insert into wz_zdb(wz_zdb_id, wz_zdflb_id, name, bs) values (" + rule + ", 88, '每人耗量', 'shl')");
        q.execSql("insert into xm_item(item_id, item_name) values (" + item + ", '" + Unique("血常规") + "')");
        // rule is both the rule type row and the g_xmdyhc id. Each check-up takes syjl 1 and ksl
        // 0.5, and each abnormal one also takes 2 of consumable yc.
        q.execSql("insert into g_xmdyhc(g_xmdyhc_id, xmbh, wpbh, sygzlx, syjl, ksl, ycwpbh, ycsyjl) values (" + rule + ", " + item + ", '" + wpbh + "', " + rule + ", 1, 0.5, '" + yc + "', 2)");
        string day = DateTime.Today.ToString("yyyy-MM-dd "), next = DateTime.Today.AddDays(1).ToString("yyyy-MM-dd ");
        // Three rows are dated today: a kept abnormal one, a normal one with is_giveup null, and a
        // given-up abnormal one. One kept abnormal row is dated tomorrow.
        q.execSql("insert into tj_check_item(check_item_id, reg_id, item_id, is_checked, is_giveup, check_result_flag_id, check_time) values "
            + "(" + reg + ", " + reg + ", " + item + ", 1, 0, 2, '" + day + "09:00:00'), (" + (reg + 1) + ", " + (reg + 1) + ", " + item + ", 1, null, 1, '" + day + "10:00:00'), "
            + "(" + (reg + 2) + ", " + (reg + 2) + ", " + item + ", 1, 1, 2, '" + day + "11:00:00'), (" + (reg + 3) + ", " + (reg + 3) + ", " + item + ", 1, 0, 2, '" + next + "09:00:00')");
        int wpId = Convert.ToInt32(new G_wpBF().GetDateByWPBH(wpbh).Rows[0]["g_wp_id"]);
        int ycId = Convert.ToInt32(new G_wpBF().GetDateByWPBH(yc).Rows[0]["g_wp_id"]);
        DataTable sum = null, detail = null;
        // GetWpxhDT fills both tables by ref; the dates chosen show that it counts today's
        // check-ups.
        new G_wpxhqkmxbBF().GetWpxhDT(ref sum, ref detail);
        // 3 matches the two counted check-ups at 1 + 0.5 each; the given-up and next-day rows add
        // nothing.
        Assert.Equal(3m, Convert.ToDecimal(sum.Select("wpid = " + wpId)[0]["sl"]));
        // Only the one kept abnormal check-up today uses yc: 1 × 2 = 2.
        Assert.Equal(2m, Convert.ToDecimal(sum.Select("wpid = " + ycId)[0]["sl"]));
        Assert.Equal("每天每人检查异常项目消耗规则", detail.Select("wpid = " + ycId)[0]["xhgz"]);
    }

    [Fact]
    public void Outside_checks_and_health_management_fees_are_counted()
    {
        int reg = NewReg(out int group, out int batch);
        int com = NewId(), fee = NewId(), ks = NewId();
        var day = new DateTime(2035, 1, 1).AddDays(new Random().Next(3000));
        // d is a to_date SQL expression placed inside the inserts, and s is the plain day string
        // the reports take.
        string d = "to_date('" + day.ToString("yyyy-MM-dd") + " 10:00:00', 'yyyy-mm-dd hh24:mi:ss')", s = day.ToString("yyyy-MM-dd");
        q.execSql("insert into xm_item(item_id, item_name) values (" + ks + ", '放射科'), (" + (ks + 1) + ", '胸部CT')");
        q.execSql("update xm_item set father = " + ks + " where item_id = " + (ks + 1));
        // Combo com is the outside CT check and fee is the health management fee; com_type_id
        // tells them apart.
        q.execSql("insert into tc_com(com_id, com_name, com_type_id) values (" + com + ", '外送CT', 1), (" + fee + ", '健康管理', 141)");
        q.execSql("insert into tc_com_detail(com_detail_id, com_id, item_id) values (" + com + ", " + com + ", " + (ks + 1) + ")");
        // Both combos are in the same registration's package, checked, with prices 300 and 80.
        q.execSql("insert into tj_person_meal(person_meal_id, reg_id, com_id, meal_name, pay_price, is_checked, modify_time) values (" + com + ", " + reg + ", " + com + ", '入职套餐', 300, 1, " + d + "), (" + fee + ", " + reg + ", " + fee + ", '入职套餐', 80, 1, " + d + ")");
        // The check item's place points at combo com, and is_pay 1 is shown as "是".
        q.execSql("insert into tj_check_item(check_item_id, reg_id, item_id, place, is_pay) values (" + reg + ", " + reg + ", " + (ks + 1) + ", " + com + ", 1)");
        // check_state_id 3 at time d puts the registration on the report day.
        q.execSql("insert into tj_reg_time(reg_time_id, reg_id, check_state_id, time) values (" + reg + ", " + reg + ", 3, " + d + ")");
        var bf = new PayQueryFor306BF();

        DataRow w = bf.WaiJian(s, s, com.ToString()).Rows[0];
        Assert.Equal("团体", w["客户类型"]);
        // The unit name starts with the parent and branch names joined by "-".
        Assert.StartsWith("总公司-分公司", w["单位名称"].ToString());
        Assert.Equal("放射科", w["外检科别"]);
        Assert.Equal("是", w["是否交款"]);
        Assert.Equal(300m, w["项目收费金额"]);
        string next = day.AddDays(1).ToString("yyyy-MM-dd");
        // The next day has no rows.
        Assert.Equal(0, bf.WaiJian(next, next, com.ToString()).Rows.Count);

        DataRow h = bf.HealthManager(s, s).Rows[0];
        Assert.Equal("张三", h["姓名"]);
        Assert.Equal("入职套餐", h["所属套餐"]);
        // The fee comes back as the string "80".
        Assert.Equal("80", h["健康管理服务费"]);
    }

    // A client registered in a batch of a group (a child of a parent group); returns reg_id.
    static int NewReg(out int group, out int batch)
    {
        // Every key of the fixture equals id, so the group, batch, client and registration ids are
        // the same number; the parent group is id+1.
        int id = NewId();
        group = id; batch = id;
        q.execSql("insert into tt_groups(group_id, group_name) values (" + (id + 1) + ", '总公司')");
        q.execSql("insert into tt_groups(group_id, group_name, father) values (" + id + ", '" + Unique("分公司") + "', " + (id + 1) + ")");
        q.execSql("insert into tt_gr_batch(gr_batch_id, group_id, grbatch, memo, create_by, modify_by) values (" + id + ", " + id + ", '第一批', '年度体检', 1, 1)");
        q.execSql("insert into kh_client(cid, ccode, name, sex_id) values (" + id + ", 'C" + id + "', '张三', 1)");
        q.execSql("insert into kh_client_info(cid, group_id, identity_card) values (" + id + ", " + id + ", '110101199001011234')");
        // Contact type 2 is the fixed phone, 13800000000.
        q.execSql("insert into kh_client_contact(client_contact_id, contact_type_id, cid, content) values (" + id + ", 2, " + id + ", '13800000000')");
        // The barcode is "B" plus the id, and clerk_name 业务甲 is the salesman later shown for the
        // registration.
        q.execSql("insert into tj_regist(reg_id, cid, barcode, reg_age, meal_name, clerk_name) values (" + id + ", " + id + ", 'B" + id + "', 36, '入职套餐', '业务甲')");
        q.execSql("insert into tt_gr_batchl_reg(gr_batch_id, reg_id) values (" + id + ", " + id + ")");
        return id;
    }

    [Fact]
    public void A_groups_check_ups_are_spread_over_the_working_days()
    {
        var culture = System.Threading.Thread.CurrentThread.CurrentCulture;
        // A date is passed as ToShortDateString text, so the culture is pinned to zh-CN and
        // restored in finally.
        System.Threading.Thread.CurrentThread.CurrentCulture = new System.Globalization.CultureInfo("zh-CN");
        try
        {
            var pj = new pjBF();
            var head = new Ex_paijianBF();
            var days = new Ex_paijian_detailBF();
            string group = Unique("排检单位");
            // The start falls between 2 and 21 March 2031, at random, so runs do not share days.
            var start = new DateTime(2031, 3, 2 + new Random().Next(20));
            string err = "";
            // Plans five days (start to start+4) for 11 people, with start+2 passed as a day to
            // leave out.
            pj.Add(start, start.AddDays(4), 11, group, 1, start.AddDays(2).ToShortDateString(), "", "", "", "", "", "", "", "", "", ref err);
            Assert.Equal("", err);
            DataTable plan = days.GetAllByDay(group);
            // 11 people over the 4 remaining days come out as 3, 3, 3 and the remaining 2.
            Assert.Equal(new[] { 3m, 3m, 3m, 2m }, plan.Rows.Cast<DataRow>().Select(r => (decimal)r["人数"]).ToArray());
            Assert.Empty(plan.Select("日期 = '" + start.AddDays(2).ToString("yyyy-MM-dd") + "'"));
            int id = Convert.ToInt32(plan.Rows[0]["排检号"]);
            Assert.Single(days.GetAllByDay(start).Select("团体名称 = '" + group + "'"));
            Assert.Equal(group, head.GetDateByID(id).Rows[0]["group_name"]);
            Assert.Single(pj.GetAllGroup().Select("group_name = '" + group + "'"));
            Assert.Single(days.GetMonthByDate(start).Select("排检号 = " + id));

            // Re-planned over 2 days for 5 people: 3 and 2.
            pj.Modify(id, start, start.AddDays(1), 5, group, 1, "", "", "", "", "", "", "", "", "", "", ref err);
            Assert.Equal(new[] { 3m, 2m }, days.GetAllByGroup_jzy(group).Rows.Cast<DataRow>().Select(r => (decimal)r["人数"]).ToArray());
            Assert.Equal(5m, head.GetAll().Select("排检号 = " + id)[0]["总人数"]);

            // Deleting the plan removes its day rows too; a second delete reports "记录不存在".
            head.Delete(id, ref err, 1);
            Assert.Equal("", err);
            Assert.Equal(0, days.GetAllByDay(group).Rows.Count);
            head.Delete(id, ref err, 1);
            Assert.Equal("记录不存在", err);
        }
        finally
        {
            System.Threading.Thread.CurrentThread.CurrentCulture = culture;
        }
    }

    [Fact]
    public void Supplementary_checks_are_booked_and_closed()
    {
        var bf = new Ex_supplyBF();
        int reg = NewReg(out int group, out int batch);
        // An unchecked item (is_checked 0) keeps the client's status at "未检".
        q.execSql("insert into tj_check_item(check_item_id, reg_id, item_id, is_checked) values (" + reg + ", " + reg + ", " + reg + ", 0)");
        q.execSql("insert into xm_item(item_id, item_name) values (" + reg + ", '胸片')");
        // Contact type 1 is the mobile, 2 the fixed phone.
        q.execSql("insert into kh_client_contact(client_contact_id, contact_type_id, cid, content) values (" + (reg + 1) + ", 1, " + reg + ", '13900000000')");
        string err = "";
        // Only one supplementary booking is allowed per registration, so the second is refused.
        bf.Insert(new Ex_supplyBE { Reg_id = reg, Supply_time = DateTime.Now, Create_by = 1 }, ref err, 1);
        Assert.Equal("", err);
        bf.Insert(new Ex_supplyBE { Reg_id = reg, Supply_time = DateTime.Now, Create_by = 1 }, ref err, 1);
        Assert.Equal("名称已存在", err);

        DataRow row = bf.GetAllToday(" and reg_id = " + reg).Rows[0];
        // 所属单位 joins the parent and branch names with "-".
        Assert.Equal("总公司-" + q.GetScalar("select group_name from tt_groups where group_id = " + group), row["所属单位"]);
        Assert.Equal("13900000000", row["手机"]);
        Assert.Equal("13800000000", row["固话"]);
        Assert.Equal("未检", row["状态"]);
        Assert.Equal("业务甲", row["业务员"]);
        Assert.Equal("胸片", bf.GetAllBJByBarcode("B" + reg).Rows[0][0]);
        Assert.Single(bf.GetAllByInStr_Pici(" and barcode = 'B" + reg + "'", batch.ToString()).Rows);
        int id = Convert.ToInt32(row["supply_id"]);
        // Nothing is listed as passed while the booked time is the current one.
        Assert.Equal(0, bf.GetAllPass(" and reg_id = " + reg).Rows.Count);

        // Check marks the booking, and its status becomes "去体检".
        Assert.True(bf.Check(id));
        Assert.Equal("去体检", bf.GetAllByInStr(" and supply_id = " + id).Rows[0]["状态"]);
        err = "";
        // Moving the supply time to yesterday makes the booking appear among the passed ones.
        bf.UpDate(new Ex_supplyBE { Supply_id = id, Reg_id = reg, Supply_time = DateTime.Today.AddDays(-1), Modify_by = 1 }, ref err, 1);
        Assert.Single(bf.GetAllPass(" and reg_id = " + reg).Rows);
        bf.Delete(new Ex_supplyBE { Supply_id = id }, ref err, 1);
        Assert.Equal(0, bf.GetDateByID(id).Rows.Count);
        bf.Delete(new Ex_supplyBE { Supply_id = id }, ref err, 1);
        Assert.Equal("记录不存在", err);
    }

    [Fact]
    public void Registrations_are_handed_over_step_by_step()
    {
        var types = new HandBF();
        string first = Unique("导检单"), second = Unique("报告");
        Assert.True(types.Add(1, first, "D", 1, 0, "", 1));
        Assert.True(types.Add(1, second, "B", 2, 0, "", 1));
        Assert.True(types.isNameExist(first));
        DataRow t1 = types.GetAll().Select("hand_type_name = '" + first + "'")[0];
        int firstId = Convert.ToInt32(t1["hand_type_id"]);
        int secondId = Convert.ToInt32(types.GetUseIDAndName().Select("hand_type_name = '" + second + "'")[0]["hand_type_id"]);
        // Passing the row's own id leaves it out, so its own name does not count as a clash.
        Assert.False(types.isNameExist(first, firstId));
        Assert.True(types.modify(firstId, 1, 1, first, "D", -1000, 1, 0, "首步"));

        var bf = new Ex_handBF();
        int reg = NewReg(out int group, out int batch);
        // Until the first type is handed over, the check for the second names the first as not yet
        // handed.
        Assert.Equal(first + ",还未交接。", bf.isHasSmallPlaceNotHand(reg, secondId));
        string err = "";
        // A second hand-over of the same type for the same registration is refused.
        bf.Insert(new Ex_handBE { Hand_type_id = firstId, Reg_id = reg, Create_by = 1, Hand_state = 1 }, ref err, 1);
        bf.Insert(new Ex_handBE { Hand_type_id = firstId, Reg_id = reg, Create_by = 1, Hand_state = 1 }, ref err, 1);
        Assert.Equal("名称已存在", err);
        err = "";
        Assert.Equal("", bf.isHasSmallPlaceNotHand(reg, secondId));
        // The type counts as used once a hand-over refers to it.
        Assert.True(types.IsTypeUsed(firstId));

        int ks = NewId();
        q.execSql("insert into xm_item(item_id, item_name) values (" + ks + ", '内科'), (" + (ks + 1) + ", '血压')");
        // Item ks+1 sits under department ks; the note type row marks ks, and combo ks puts the
        // item in the registration's package.
        q.execSql("update xm_item set father = " + ks + ", window_type_id = 1 where item_id = " + (ks + 1));
        q.execSql("insert into xm_item_node_type(xm_item_node_type_id, item_id, note_meaning_type_id) values (" + ks + ", " + ks + ", 1)");
        q.execSql("insert into tc_com(com_id, com_name) values (" + ks + ", '内科检查')");
        q.execSql("insert into tc_com_detail(com_detail_id, com_id, item_id) values (" + ks + ", " + ks + ", " + (ks + 1) + ")");
        q.execSql("insert into tj_person_meal(person_meal_id, reg_id, com_id) values (" + ks + ", " + reg + ", " + ks + ")");
        q.execSql("insert into tj_check_item(check_item_id, reg_id, item_id, place) values (" + ks + ", " + reg + ", " + (ks + 1) + ", " + ks + ")");
        // With true, open hand-overs are listed with the department still to check and its items;
        // the department is "未检" because no item has a result yet.
        DataRow open = bf.query(" and reg_id = " + reg, true).Rows[0];
        Assert.Equal("内科:未检", open["未检或未检完科室"]);
        Assert.Equal("内科:未检:血压", open["未检项目"]);
        Assert.Equal("内科", bf.queryTwoState(" and reg_id = " + reg, true).Rows[0]["未检或未检完科室"]);
        // With false, the hand-overs themselves are listed; no radiology film is recorded yet,
        // shown as "无".
        DataRow h = bf.query(" and reg_id = " + reg, false).Rows[0];
        Assert.Equal("系统管理员", h["交接人实名"]);
        Assert.Equal("无", h["放射片"]);
        int handId = Convert.ToInt32(h["hand_id"]);
        // After ModifyX and state 2, the hand-over leaves the false list and shows a film ("有") in
        // the two-state query.
        types.ModifyX(handId, 1);
        types.ModifyState(handId, 2);
        Assert.Equal(0, bf.query(" and reg_id = " + reg, false).Rows.Count);
        Assert.Equal("有", bf.queryTwoState(" and reg_id = " + reg, false).Rows[0]["放射片"]);
        Assert.Single(bf.GetAllToday().Select("hand_id = " + handId));

        // Deleting writes a jb_log row whose before-text holds the barcode and the package name.
        bf.Delete(new Ex_handBE { Hand_id = handId }, ref err, 1);
        Assert.Equal("", err);
        Assert.Equal(0, bf.GetDateByID(handId).Rows.Count);
        Assert.Equal(1, q.GetInt("select count(*) from jb_log where content_before_operate like '%客户条码号B" + reg + "%入职套餐%'"));
        // del returns true once and then false for the type already removed.
        Assert.True(types.del(secondId));
        Assert.False(types.del(secondId));
    }

    [Fact]
    public void A_department_partly_entered_is_handed_over_as_not_finished()
    {
        int ks = NewId(), com = ks;
        string err = "", type = Unique("交接");
        q.execSql("insert into xm_item(item_id, item_name) values (" + ks + ", '内科')");
        q.execSql("insert into xm_item(item_id, item_name, father, window_place) values (" + (ks + 1) + ", '血压', " + ks + ", 1), (" + (ks + 2) + ", '心率', " + ks + ", 2)");
        q.execSql("insert into xm_item_node_type(xm_item_node_type_id, item_id, note_meaning_type_id) values (" + ks + ", " + ks + ", 1)");
        q.execSql("insert into tc_com(com_id, com_name, com_price, pay_price) values (" + com + ", '内科检查', 50, 50)");
        q.execSql("insert into tc_com_detail(com_detail_id, com_id, item_id) values (" + ks + ", " + com + ", " + (ks + 1) + "), (" + (ks + 1) + ", " + com + ", " + (ks + 2) + ")");
        q.execSql("insert into kh_client(cid, ccode, name, sex_id) values (" + ks + ", 'C" + ks + "', '张三', 1)");
        // PersonReg registers client ks for combo com at 50 and returns reg_id.
        int reg = new RegBF().PersonReg("内科检查", "admin", "1", new Tj_registBE { Cid = ks, Barcode = Unique("H"), Check_state_id = 23, Trade_type_id = 1, Create_by = 1, Discount = 1, Card_code = "" },
            ref err, 1, com.ToString(), 1, "入职套餐", 50d, "", "", 50, 50, 1);
        // The blood pressure is entered, the heart rate not yet: the combo is in progress (is_checked 2).
        DataRow bp = q.GetTable("select * from tj_check_item where reg_id = " + reg + " and item_id = " + (ks + 1)).Rows[0];
        new Tj_check_itemBF().UpDate(new Tj_check_itemBE { Check_item_id = Convert.ToInt32(bp["check_item_id"]), Reg_id = reg, Item_type_id = Convert.ToInt32(bp["item_type_id"]), Item_id = ks + 1,
            Modify_by = 1, Create_by = 1, Check_result_flag_id = 1, Check_rusult = "120/80", Errresult = "", Is_checked = 1 }, ref err, 1);
        // Upd_Tj_Pesion_meal_state recomputes the combo's state from its items after the one
        // entry.
        new Tj_check_itemBF().Upd_Tj_Pesion_meal_state(reg, com);
        Assert.True(new HandBF().Add(1, type, "J", 3, 0, "", 1));
        int typeId = Convert.ToInt32(new HandBF().GetAll().Select("hand_type_name = '" + type + "'")[0]["hand_type_id"]);
        new Ex_handBF().Insert(new Ex_handBE { Hand_type_id = typeId, Reg_id = reg, Create_by = 1, Hand_state = 1 }, ref err, 1);
        Assert.Equal("", err);

        DataRow h = new Ex_handBF().query(" and reg_id = " + reg, true).Rows[0];
        // The partly entered department is "未检完", and only the heart rate is listed as still to
        // check.
        Assert.Equal("内科:未检完", h["未检或未检完科室"]);
        Assert.Equal("内科:未检完:心率", h["未检项目"]);
    }

    static int NewPayMode(string name)
    {
        string err = "";
        new Sf_pay_modeBF().Insert(new Sf_pay_modeBE { Pay_mode_name = Unique(name), Create_by = 1, Use_state_id = 1, Is_show = 1 }, ref err, 1);
        // The newest pay mode id is read back as the largest pay_mode_id.
        return q.GetInt("select max(pay_mode_id) from sf_pay_mode");
    }

    [Fact]
    public void A_registrations_check_up_is_paid_in_parts()
    {
        var bf = new AccountBF();
        int reg = NewReg(out int group, out int batch);
        int cash = NewPayMode("现金"), card = NewPayMode("银行卡");
        // The check pay row is keyed by reg with 300 due; InsertCheckPayDetail below takes this id
        // as its check pay id.
        q.execSql("insert into sf_check_pay(check_pay_id, reg_id, cid, should_pay, create_by) values (" + reg + ", " + reg + ", " + reg + ", 300, 1)");
        string err = "";
        // 100 of 300 leaves the payment "未缴完"; the second payment of 200 completes it.
        Assert.True(bf.InsertCheckPayDetail(cash, 1, reg, "", 100m, "首付", 1, ref err));
        Assert.Equal("未缴完", bf.GetPayInfoByRegID(reg).Rows[0]["缴费是否全部完成"]);
        Assert.True(bf.InsertCheckPayDetail(cash, 1, reg, "P001", 200m, "", 1, ref err));
        DataRow pay = bf.GetPayInfoByRegID(reg).Rows[0];
        Assert.Equal("缴完", pay["缴费是否全部完成"]);
        Assert.Equal(300m, pay["实缴金额"]);

        DataTable details = bf.getSfCheckPayDetailByCheckPayID(reg);
        Assert.Equal(2, details.Rows.Count);
        int detail = Convert.ToInt32(details.Select("卡票据号 = 'P001'")[0]["明细记录编号"]);
        // Returns 1 changed row, moving the P001 detail to the card mode with ticket P002.
        Assert.Equal(1, bf.UpdateCheckZFFS(card, detail, "P002", "改卡"));
        Assert.Equal(bf.GetZFFS(card).Rows[0]["pay_mode_name"], bf.getSfCheckPayDetailByCheckPayBarcode("B" + reg).Select("明细记录编号 = " + detail)[0]["支付方式"]);
        // Create_by 1 is listed under the login name admin.
        Assert.Single(new Sf_pay_typeBF().GetAllAccountCreateby().Select("create_by_name = 'admin'"));
        Assert.Equal(reg, bf.GetRegIDByBarcode("B" + reg));
        // The registration counts as a group one because NewReg puts it in a batch.
        Assert.True(bf.IsGroupReg("B" + reg));

        // An unknown check pay id returns false with "记录不存在".
        Assert.False(bf.InsertCheckPayDetail(cash, 1, -reg, "", 1m, "", 1, ref err));
        Assert.Equal("记录不存在", err);
    }

    [Fact]
    public void A_groups_members_are_settled_together()
    {
        var bf = new AccountBF();
        int reg = NewReg(out int group, out int batch);
        q.execSql("insert into sf_check_pay(check_pay_id, reg_id, cid, should_pay, create_by) values (" + reg + ", " + reg + ", " + reg + ", 500, 1)");
        string err = "";
        // A group settlement of 500 due and 480 settled returns the new pay id.
        int pay = bf.AddSfGroupPayRow(group, "结账单位", 500m, 480m, 1, 1, "年底结账", Unique("结账"), ref err);
        Assert.True(pay > 0);
        Assert.True(bf.AddSfGroupPayModeRow(pay, NewPayMode("转账"), 1, 480m, "Z01", "", ref err));
        Assert.False(bf.IsEndPayByReg_Id(reg));
        // Attaching the registration marks it as settled, by barcode and by reg id; a second
        // attach gives "E0001".
        Assert.True(bf.AddSfGroupPaydetailRow(pay, reg, ref err));
        Assert.True(bf.IsEndPayByBarCode("B" + reg));
        Assert.True(bf.IsEndPayByReg_Id(reg));
        Assert.False(bf.AddSfGroupPaydetailRow(pay, reg, ref err));
        Assert.Equal("E0001", err);

        DataRow end = bf.GetGroupAccoupEndInfo(group).Rows[0];
        Assert.Equal(480m, end["结账金额"]);
        Assert.Equal("系统管理员", end["结账人"]);
        Assert.Equal("Z01", bf.GetGroupAccoupModeInfo(pay).Rows[0]["卡票据号"]);
        Assert.Equal("B" + reg, bf.GetGroupAccoupPersonInfo(pay).Rows[0]["barcode"]);

        // Deleting the settlement undoes the settled state and its listing; adding a pay mode to
        // it afterwards gives "E0002".
        Assert.True(bf.DeleteSfGroupPayRow(pay, ref err));
        Assert.False(bf.IsEndPayByBarCode("B" + reg));
        Assert.Equal(0, bf.GetGroupAccoupEndInfo(group).Rows.Count);
        Assert.False(bf.AddSfGroupPayModeRow(pay, 1, 1, 1m, "", "", ref err));
        Assert.Equal("E0002", err);
    }

    [Fact]
    public void A_groups_batch_is_charged_and_closed()
    {
        int reg = NewReg(out int group, out int batch);
        string err = "";
        int payId = -1;
        // Charges 1234 for the batch and writes the new id into payId.
        new Ins_tt_group_sf_payBF().Insert(ref payId, group, 1, 1, 1234m, batch, ref err, 1);
        Assert.Equal("", err);
        Assert.Equal(1234m, q.GetTable("select should_pay from sf_gr_pay where gr_pay_id = " + payId).Rows[0][0]);
        // For an unknown batch (-batch), err is "记录不存在" and payId is set to 0.
        new Ins_tt_group_sf_payBF().Insert(ref payId, group, 1, 1, 1m, -batch, ref err, 1);
        Assert.Equal("记录不存在", err);
        Assert.Equal(0, payId);

        int pay = q.GetInt("select gr_pay_id from sf_gr_pay where gr_batch_id = " + batch);
        // Adds a detail of 1000 keyed by reg, which is then switched to a cheque mode with ticket
        // K9.
        q.execSql("insert into sf_gr_pay_detail(gr_pay_detail_id, gr_pay_id, pay_mode_id, pay_money, create_by) values (" + reg + ", " + pay + ", 1, 1000, 1)");
        var bf = new AccountBF();
        Assert.Equal(1, bf.UpdateGRZFFS(NewPayMode("支票"), reg, "K9", "开票"));
        DataRow d = bf.getGRPayDetailByGrPayID(pay).Rows[0];
        Assert.Equal("K9", d["卡票据号"]);
        Assert.Equal("第一批", d["批次号"]);
        Assert.Single(bf.getGRPayDetailByGroupID(group).Rows);
        // Group account GA+reg is tied to the batch pay and is found from the client's barcode.
        q.execSql("insert into sf_account(account_id, account_code) values (" + reg + ", 'GA" + reg + "')");
        q.execSql("update sf_gr_pay set account_id = " + reg + " where gr_pay_id = " + pay);
        Assert.Equal("GA" + reg, bf.GetGrAccountCodeByCcode("B" + reg));
        // Closes the batch's pay by writing "已结账" into its memo.
        Assert.Equal(1, bf.UpdateSf_gr_Pay_Memo(batch));
        Assert.Equal("已结账", q.GetScalar("select memo from sf_gr_pay where gr_pay_id = " + pay));
    }

    [Fact]
    public void Doctors_departments_and_items_workload_is_counted()
    {
        int reg = NewReg(out int group, out int batch);
        int doc = NewId(), ks = NewId(), com = NewId();
        var day = new DateTime(2035, 1, 1).AddDays(new Random().Next(3000));
        string d = "to_date('" + day.ToString("yyyy-MM-dd") + " 10:00:00', 'yyyy-mm-dd hh24:mi:ss')";
        // range is an SQL fragment on modify_time covering the whole day; the workload queries
        // append it.
        string range = " and modify_time >= to_date('" + day.ToString("yyyy-MM-dd") + " 00:00:00','yyyy-mm-dd hh24:mi:ss') and modify_time <= to_date('" + day.ToString("yyyy-MM-dd") + " 23:59:59','yyyy-mm-dd hh24:mi:ss')";
        q.execSql("insert into jb_worker_lst(worker_id, worker_name, real_name) values (" + doc + ", 'doc" + doc + "', '李医生')");
        q.execSql("insert into xm_item(item_id, item_name) values (" + ks + ", '内科'), (" + (ks + 1) + ", '血压'), (" + (ks + 2) + ", '心率')");
        q.execSql("update xm_item set father = " + ks + " where item_id in (" + (ks + 1) + ", " + (ks + 2) + ")");
        q.execSql("insert into tc_com(com_id, com_name, pay_price) values (" + com + ", '内科检查', 20)");
        q.execSql("insert into tc_com_detail(com_detail_id, com_id, item_id) values (" + com + ", " + com + ", " + (ks + 1) + ")");
        q.execSql("insert into tj_person_meal(person_meal_id, reg_id, com_id, pay_price, is_checked) values (" + com + ", " + reg + ", " + com + ", 18, 1)");
        // Two items of one combo are checked by the same doctor for one registration.
        q.execSql("insert into tj_check_item(check_item_id, reg_id, item_id, place, is_checked, check_rusult, modify_by, modify_time) values (" + reg + ", " + reg + ", " + (ks + 1) + ", " + com + ", 1, '120/80', " + doc + ", " + d + "), ("
            + (reg + 1) + ", " + reg + ", " + (ks + 2) + ", " + com + ", 1, '72', " + doc + ", " + d + ")");
        q.execSql("insert into zj_main_check(mc_id, reg_id, create_by, modify_time) values (" + reg + ", " + reg + ", " + doc + ", " + d + ")");
        var bf = new GroupPayQueryBF();

        DataRow r = bf.QueryDoctor(doc.ToString(), range).Rows[0];
        Assert.Equal("内科", r["体检科室"]);
        // Two items of one registration count as one person checked, returned as the string "1".
        Assert.Equal("1", r["检查人次"]);
        Assert.Equal("1", bf.QueryDoctor2(doc.ToString(), range).Rows[0]["检查人次"]);
        DataRow k = bf.QueryKs(ks.ToString(), range).Rows[0];
        Assert.Equal("内科检查", k["体检收费项目"]);
        // The combo's pay_price of 20 × 1 person gives "20".
        Assert.Equal("20", k["收费价格*人数"]);
        Assert.Equal("20", bf.QueryCom(com.ToString(), range).Rows[0]["合计"]);
        DataTable detail = null;
        Assert.Equal("李医生", bf.QueryDoctorDetailZJ(doc.ToString(), range, ref detail).Rows[0]["医生姓名"]);
        Assert.StartsWith("总公司-分公司", detail.Rows[0]["group_name"].ToString());
        // getBatchCom reports 18, the price held only on the person meal, not the combo's 20.
        Assert.Equal(18m, bf.getBatchCom(batch).Rows[0]["组合价格"]);
        DataRow paid = bf.GetPayPriceByKsByModifyBy(reg.ToString(), ks, doc, 1).Rows[0];
        Assert.Equal("内科", paid["ksname"]);
        Assert.Equal(18m, paid["pay_price"]);
    }

    [Fact]
    public void Registrations_payments_are_listed_with_their_pay_modes()
    {
        int reg = NewReg(out int group, out int batch);
        int cash = NewPayMode("现金"), card = NewPayMode("银行卡");
        // pay_type_id 1 has 300 due and paid, split into 100 cash (P1) and 200 card (P2).
        q.execSql("insert into sf_check_pay(check_pay_id, reg_id, pay_type_id, should_pay, has_pay) values (" + reg + ", " + reg + ", 1, 300, 300)");
        q.execSql("insert into sf_check_pay_detail(check_pay_detail_id, check_pay_id, pay_mode_id, pay_money, card_code, doctor) values (" + reg + ", " + reg + ", " + cash + ", 100, 'P1', '王医生'), ("
            + (reg + 1) + ", " + reg + ", " + card + ", 200, 'P2', '王医生')");
        // The head office belongs to a holding group: that topmost group is the payment's 总团体.
        q.execSql("insert into tt_groups(group_id, group_name) values (" + (reg + 2) + ", '集团')");
        q.execSql("update tt_groups set father = " + (reg + 2) + " where group_id = " + (reg + 1));
        var bf = new GroupPayQueryBF();
        DataTable t = bf.getAllAccountPay(" and 登记id = " + reg);
        Assert.Equal("团体", t.Rows[0]["类型"]);
        Assert.Equal("集团", t.Rows[0]["总团体"]);
        // The top group id comes back as a decimal.
        Assert.Equal(reg + 2m, t.Rows[0]["总团体id"]);
        var modes = new System.Collections.ArrayList();
        // getAllAccountZFFS fills modes with one entry per pay mode and adds a column named by
        // each entry.
        DataRow row = bf.getAllAccountZFFS(t, ref modes).Rows[0];
        Assert.Equal(2, modes.Count);
        Assert.Equal("王医生", row["开单医生"]);
        // The ticket numbers of the details are joined with "|".
        Assert.Equal("P1|P2", row["票据号"]);
        // The second mode's column holds 200.00, the card payment.
        Assert.Equal("200.00", row[modes[1].ToString()]);
        Assert.Equal(2, bf.getAllAccountPayDetail(reg).Rows.Count);
        Assert.Equal(2, bf.getZFFSByCheckPayId(reg).Rows.Count);
        DataTable web = bf.getAllAcountPay_lw(" and 登记id = " + reg);
        // The _lw variant's ticket order is not fixed, so the tickets are sorted before comparing.
        Assert.Equal(new[] { "P1", "P2" }, web.Rows[0]["票据号"].ToString().Split('|').OrderBy(c => c));
        modes.Clear();
        Assert.Equal("200.00", bf.getAllAccountZFFS_LW(web, ref modes).Rows[0][modes[1].ToString()]);
    }

    [Fact]
    public void Day_and_month_reports_add_client_and_group_takings_less_refunds()
    {
        // The year is 2100 + reg mod 700, a year of its own for each run, so the day and month
        // sums see only these rows.
        int reg = NewReg(out int group, out int batch), year = 2100 + reg % 700;
        string d = "to_date('" + year + "-03-05 10:00:00', 'yyyy-mm-dd hh24:mi:ss')";
        // pay_type_id 1 is a payment and 2 a refund.
        q.execSql("insert into sf_check_pay(check_pay_id, reg_id, pay_type_id) values (" + reg + ", " + reg + ", 1), (" + (reg + 1) + ", " + reg + ", 2)");
        q.execSql("insert into sf_check_pay_detail(check_pay_detail_id, check_pay_id, pay_money, create_time) values (" + reg + ", " + reg + ", 100, " + d + "), (" + (reg + 1) + ", " + (reg + 1) + ", 30, " + d + ")");
        q.execSql("insert into sf_gr_pay(gr_pay_id, gr_batch_id, pay_type_id) values (" + reg + ", " + batch + ", 1)");
        q.execSql("insert into sf_gr_pay_detail(gr_pay_detail_id, gr_pay_id, pay_money, pay_time) values (" + reg + ", " + reg + ", 500, " + d + ")");
        var culture = System.Threading.Thread.CurrentThread.CurrentCulture;
        System.Threading.Thread.CurrentThread.CurrentCulture = new System.Globalization.CultureInfo("zh-CN");
        try
        {
            var bf = new GroupPayQueryBF();
            DataRow day = bf.QueryDayReport(year + "-03-05", year + "-03-05").Rows.Cast<DataRow>().Single();
            // Client 100 plus group 500, less the 30 refund, makes 570 for the day, month and
            // year; the year before has 0.
            Assert.Equal(new object[] { "570", "570", "570", "0" }, new[] { day["今日发生额"], day["月累计发生额"], day["年累计发生额"], day["去年同期日发生额"] });
            Assert.Equal("570", bf.QueryMonthReport(year + "-03-01", year + "-03-01").Rows.Cast<DataRow>().Single()["月发生额"]);
        }
        finally { System.Threading.Thread.CurrentThread.CurrentCulture = culture; }
    }

    [Fact]
    public void Receivables_are_paid_through_the_clients_and_groups_accounts()
    {
        var bf = new AccountBF();
        int reg = NewReg(out int group, out int batch);
        int cash = NewPayMode("现金");
        string err = "";
        // The account code equals the client's ccode from NewReg, and the barcode lookup below
        // returns it.
        new Sf_accountBF().Insert(new Sf_accountBE { Account_code = "C" + reg, Account_type_id = 1, Create_by = 1, Use_state_id = 1, Money = 0m }, ref err, 1);
        int account = q.GetInt("select account_id from sf_account where account_code = 'C" + reg + "'");
        q.execSql("insert into sf_check_pay(check_pay_id, reg_id, pay_type_id, should_pay, create_by) values (" + reg + ", " + reg + ", 1, 300, 1)");
        Assert.Equal("sf_gr_pay", bf.GetPayKindAll().Select("pay_kind_id = 2")[0]["table_name"]);
        Assert.Equal("C" + reg, bf.GetAccountCodeByBarcode("B" + reg));

        DataRow due = bf.GetNoReceiveByAccountCode("C" + reg).Rows[0];
        Assert.Equal(300m, due["receivable"]);
        // Paying 100 of the 300 into the account leaves 200 due.
        Assert.True(bf.InsertAccountMoneyDetail(account, 1, 1, 1, 100m, "首付", 1, reg, 2, reg, cash, "P1", ref err));
        Assert.Equal(200m, bf.GetNoReceiveByAccountCode("C" + reg).Rows[0]["receivable"]);
        // The remaining 200 clears the due list; this payment also carries the doctor's name.
        Assert.True(bf.InsertAccountMoneyDetail(account, 1, 1, 1, 200m, "", 1, reg, 1, reg, cash, "P2", ref err, "王医生"));
        Assert.Equal(0, bf.GetNoReceiveByAccountCode("C" + reg).Rows.Count);
        Assert.Single(bf.GetIsReceiveByAccountCode("C" + reg).Rows);
        DataTable paid = bf.GetAccountCheckShouldPayBySQL(" and reg_id = " + reg);
        Assert.Equal(2, paid.Rows.Count);
        Assert.Equal("缴完", paid.Rows[0]["是否支付完毕"]);
        Assert.Single(paid.Select("开单医生 = '王医生' and 卡票据号 = 'P2'"));
        // Unknown check pay and reg ids return false with "记录不存在".
        Assert.False(bf.InsertAccountMoneyDetail(account, 1, 1, 1, 1m, "", 1, -reg, 1, -reg, cash, "", ref err));
        Assert.Equal("记录不存在", err);

        // check_state_id 3 and a batch charge of 1000 give the group receivable found through the
        // member's barcode.
        q.execSql("update tj_regist set check_state_id = 3 where reg_id = " + reg);
        q.execSql("insert into sf_gr_pay(gr_pay_id, gr_batch_id, pay_type_id, should_pay, create_by) values (" + reg + ", " + batch + ", 1, 1000, 1)");
        q.execSql("insert into tj_person_meal(person_meal_id, reg_id, com_id, meal_name) values (" + reg + ", " + reg + ", 1, '入职套餐')");
        Assert.Equal(1000m, bf.GetNoReceiveByGroupKhBarcode("B" + reg).Rows[0]["receivable"]);
        // 400 of the group's 1000 is paid with ticket G1.
        Assert.True(bf.InsertAccountMoneyDetail(0, 2, 1, 1, 400m, "", 1, reg, 2, reg, cash, "G1", ref err, "", reg, 1));
        DataRow g = bf.GetSFForJF(" and gr_pay_id = " + reg).Rows[0];
        Assert.Equal(400m, g["实收价"]);
        Assert.Equal("入职套餐", g["套餐名称"]);
        Assert.Equal("张三:B" + reg, bf.GetSFPersonNameForJF(reg));
        // 400 of 1000 leaves the group pay "未缴完".
        Assert.Equal("未缴完", bf.GetAccountGroupShouldPayBySQL(" and gr_pay_id = " + reg).Rows[0]["是否支付完毕"]);
    }

    [Fact]
    public void A_registration_moves_to_another_groups_batch()
    {
        int reg = NewReg(out int group, out int batch);
        int other = NewReg(out int group2, out int batch2);
        var bf = new AccountBF();
        // An empty return means success: the registration then sits in batch2 and the client in
        // group2.
        Assert.Equal("", bf.updateGroupAndBatchByRegId(reg, group2, "", batch2, "第一批", "", 1, "调团体"));
        Assert.Equal(batch2, q.GetInt("select gr_batch_id from tt_gr_batchl_reg where reg_id = " + reg));
        Assert.Equal(group2, q.GetInt("select group_id from kh_client_info where cid = " + reg));
        // batch2 belongs to group2, so moving the registration to group with batch2 gives "E0002".
        Assert.Equal("E0002", bf.updateGroupAndBatchByRegId(reg, group, "", batch2, "", "", 1, ""));
    }

    // A batch charged 1000 (800 paid) with 100 refunded, whose one member is not checked yet.
    static int ChargedBatch(out int group, out int batch, DateTime day)
    {
        int reg = NewReg(out group, out batch);
        string d = "to_date('" + day.ToString("yyyy-MM-dd") + " 10:00:00', 'yyyy-mm-dd hh24:mi:ss')";
        // check_state_id 23 leaves the member unchecked, and book_discont_price 150 is the amount
        // later reported as due back for that member.
        q.execSql("update tj_regist set check_state_id = 23, book_discont_price = 150 where reg_id = " + reg);
        q.execSql("update tt_gr_batch set create_time = " + d + " where gr_batch_id = " + batch);
        q.execSql("insert into tj_reg_clerk(reg_id, clerk_code, clerk_name) values (" + reg + ", 'YW01', '业务甲')");
        // A charge row of 1000 due with 800 paid, and a refund row (pay_type 2) of 100.
        q.execSql("insert into sf_gr_pay(gr_pay_id, gr_batch_id, pay_type_id, should_pay, has_pay, create_time) values (" + reg + ", " + batch + ", 1, 1000, 800, " + d + "), (" + (reg + 1) + ", " + batch + ", 2, 100, 100, " + d + ")");
        q.execSql("insert into sf_gr_pay_detail(gr_pay_detail_id, gr_pay_id, pay_mode_id, pay_money, pay_time, create_by) values (" + reg + ", " + reg + ", 1, 800, " + d + ", 1), (" + (reg + 1) + ", " + (reg + 1) + ", 1, 100, " + d + ", 1)");
        return reg;
    }

    [Fact]
    public void A_groups_payments_are_summed_with_its_sub_groups()
    {
        var bf = new GroupPayQueryBF();
        int reg = ChargedBatch(out int group, out int batch, DateTime.Today);
        // The parent and its child group ids come back as an SQL in-list.
        Assert.Equal("(" + (group + 1) + "," + group + ")", bf.getItSlefAndChilder(group + 1));

        DataRow g = bf.QueryGroup(group.ToString(), "", true).Rows[0];
        // Due is 1000 − 100 refund = 900 and paid is 800 − 100 = 700, both as strings.
        Assert.Equal("900", g["应收金额"]);
        Assert.Equal("700", g["实收金额"]);
        Assert.Equal("否", g["是否完成缴费"]);
        Assert.Equal("否", g["是否完成体检"]);
        Assert.Equal("1", g["未检总人数"]);

        // QueryBatch filters by the clerk code in tj_reg_clerk; an unknown code gives no rows.
        DataRow b = bf.QueryBatch(new System.Collections.Generic.List<int> { group + 1 }, "", "YW01").Rows[0];
        Assert.Equal("第一批", b["团体批次"]);
        Assert.Equal("业务甲", b["业务员姓名"]);
        // The unchecked member's book_discont_price of 150.
        Assert.Equal("150", b["未检应退金额"]);
        Assert.Equal(0, bf.QueryBatch(new System.Collections.Generic.List<int> { group + 1 }, "", "YW99").Rows.Count);
        Assert.Equal(2, bf.QueryGrPayDetail(batch).Rows.Count);
        // The refund is listed under "退费" as −100.
        Assert.Equal(-100m, Convert.ToDecimal(bf.QueryBatchByZFFS(new System.Collections.Generic.List<int> { group }, "").Select("缴费类型 = '退费'")[0]["金额"]));
        Assert.Equal("张三", bf.GetWeiJianInfoByGrBatchID(batch).Rows[0]["姓名"]);
        Assert.Equal(150d, bf.getBatchYingTuiMoney(batch));
    }

    // A person registered with a package of 100 and given an added combo of 40, as the front desk does; returns reg_id.
    static int PersonWithAddedCombo(out string barcode)
    {
        string err = "", code = Unique("K");
        barcode = Unique("C");
        // OpenAcount creates the client and returns its cid; the code and barcode are unique per
        // run.
        int cid = new QianTaiBF().OpenAcount(new Kh_clientBE { Name = "程五", Birthday = new DateTime(1985, 3, 1), Sex_id = 1, Client_use_state_id = 1, Create_by = 1 }, new Kh_client_infoBE(), ref code, ref err, 1, "");
        int pkg = NewId(), add = pkg + 1;
        q.execSql("insert into tc_com(com_id, com_name, com_price, pay_price) values (" + pkg + ", '内科检查', 100, 100), (" + add + ", '肺功能', 40, 40)");
        int reg = new RegBF().PersonReg("内科检查", "admin", "1", new Tj_registBE { Cid = cid, Barcode = barcode, Check_state_id = 23, Trade_type_id = 1, Create_by = 1, Discount = 1, Card_code = "" },
            ref err, 1, pkg.ToString(), 1, "入职套餐", 100d, "", "", 100, 100, 1);
        // Adds the 40 combo to the registration as an extra item.
        new AddandremoveitemBF().Insert("", "肺功能", barcode, "admin", "1", 100, 100, 1, cid, reg, 1, 40, 0, add.ToString(), 1, "", 0, "入职套餐", 1, ref err, 1, 1);
        Assert.Equal("", err);
        return reg;
    }

    [Fact]
    public void A_registrations_receivables_are_named_by_their_pay_type()
    {
        int reg = PersonWithAddedCombo(out string barcode);
        var bf = new GroupPayQueryBF();
        // Sorted by price, the 40 added combo ("加项") comes before the 100 package payment ("缴费").
        DataRow[] due = bf.getAllAccountPay(" and 登记id = " + reg).Select("", "收费价格");
        Assert.Equal(new[] { "加项", "缴费" }, due.Select(r => r["收费类型"].ToString()));
        // Lists the combos of the added charge that are not yet checked.
        Assert.Equal("肺功能 1.00", bf.GetNoCheckedComList(reg, due[0]["收费类型"].ToString()));
    }

    [Fact]
    public void A_registrations_check_up_payment_goes_with_its_package_combos()
    {
        int reg = PersonWithAddedCombo(out string barcode);
        var bf = new AccountBF();
        // The check-up payment lists only the package's combo, not the added one.
        Assert.Equal(new object[] { "内科检查" }, bf.GetComByCheckPayBarcode(barcode, 1).Rows.Cast<DataRow>().Select(r => r["收费项目"]));
        string err = "", due = " and reg_id = " + reg + " and pay_type_id = 1";
        // The check pay id of pay type 1 is read back and paid in full.
        Assert.True(bf.InsertCheckPayDetail(1, 1, Convert.ToInt32(bf.GetAccountCheckShouldPayBySQL(due).Rows[0]["收费记录号"]), "", 100m, "", 1, ref err));
        Assert.Equal(100m, bf.GetPersonYSFBySql(due).Rows[0]["原价"]);
    }

    [Fact]
    public void Daily_takings_split_walk_in_clients_from_groups()
    {
        var culture = System.Threading.Thread.CurrentThread.CurrentCulture;
        System.Threading.Thread.CurrentThread.CurrentCulture = new System.Globalization.CultureInfo("zh-CN");
        try
        {
            var day = new DateTime(2035, 1, 1).AddDays(new Random().Next(3000));
            string d = "to_date('" + day.ToString("yyyy-MM-dd") + " 09:00:00', 'yyyy-mm-dd hh24:mi:ss')";
            int reg = ChargedBatch(out int group, out int batch, day);
            // 300 paid and 100 refunded; the refund is kept negative.
            q.execSql("insert into sf_check_pay(check_pay_id, reg_id, pay_type_id, should_pay) values (" + reg + ", " + reg + ", 1, 300), (" + (reg + 1) + ", " + reg + ", 2, 100)");
            string err = "";
            Assert.True(new AccountBF().InsertCheckPayDetail(1, 1, reg, "", 300m, "", 1, ref err));
            Assert.True(new AccountBF().InsertCheckPayDetail(1, 1, reg + 1, "", 100m, "退费", 1, ref err));
            // The refund detail is stored as −100, though it was passed as 100.
            Assert.Equal(-100m, new AccountBF().getSfCheckPayDetailByCheckPayID(reg + 1).Rows[0]["发生金额"]);
            // Moves both detail rows onto the random report day so the day reports pick them up.
            q.execSql("update sf_check_pay_detail set create_time = " + d + " where check_pay_id in (" + reg + ", " + (reg + 1) + ")");
            var bf = new PayQueryFor306BF();
            string s = day.ToString("yyyy-MM-dd");

            // With a clerk code, the client counts as brought in by someone; once the code is
            // cleared, the same 200 moves to the no-clerk column.
            q.execSql("update tj_regist set clerk_code = 'YW01' where reg_id = " + reg);
            DataRow walkIn = bf.SkDay(s, s).Rows[0];
            Assert.Equal("1", walkIn["有人带人数"]);
            // 300 − 100 = 200.
            Assert.Equal("200", walkIn["有人带收款金额"]);
            Assert.Equal("200", walkIn["合计收款金额"]);
            q.execSql("update tj_regist set clerk_code = null where reg_id = " + reg);
            Assert.Equal("200", bf.SkDay(s, s).Rows[0]["无人带收款金额"]);

            DataRow all = bf.SkTt(s, s).Rows[0];
            Assert.Equal("200", all["散客收款金额"]);
            // The group takings come from ChargedBatch: 800 − 100 = 700.
            Assert.Equal("700", all["团体收款金额"]);
            Assert.Equal("1", all["团体人数"]);

            DataRow reg1 = bf.GroupReg(s, s).Select("批次名称 = '第一批' and 人数 = '1'")[0];
            Assert.Equal("700", reg1["实收金额"]);
            Assert.Equal("系统管理员", reg1["经办人"]);
        }
        finally
        {
            System.Threading.Thread.CurrentThread.CurrentCulture = culture;
        }
    }
}
