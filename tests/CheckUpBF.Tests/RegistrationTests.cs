/*
 * Tests the registration side of the check-up business layer against the database that QueryBF
 * reaches. This covers clients, registrations, bookings, combo prices, check-ins, barcodes, blood
 * draws, guide sheets, finish confirmation and the main-check report. Each test builds its own
 * rows, either through the business classes or with raw SQL through QueryBF.execSql. Results are
 * read back through the BF readers, through views such as v_tj_person_meal, or with
 * DataTable.Select on the returned tables. A six-character Guid suffix on names and barcodes, and
 * ids drawn by Ids.Draw, set each test's rows apart. Failures mostly show in the ref err string,
 * which tests empty before any call whose message they check.
 */
using System;
using System.Data;
using System.Linq;
using CheckUpBE;
using CheckUpBF;
using Xunit;

/// <summary>
/// Every [Fact] makes its own client and registration rows, and none of them is removed after the
/// run. Two tests change shared system parameters: the daily check number and parameter 179. Both
/// stay changed for any test that runs after them.
/// </summary>
public class RegistrationTests
{
    /// <summary>
    /// This shared Random picks far-off days for the arrangement and check-in tests. Each pick adds
    /// 0 to 2999 days to a fixed start, so a day already used by an earlier run is unlikely.
    /// </summary>
    static readonly Random Rnd = new Random();
    /// <summary>
    /// Appends the first six hex digits of a new Guid in "N" form, which has 32 digits and no
    /// hyphens. For example, Unique("B") gives "B" followed by six characters from 0-9 and a-f.
    /// That allows 16^6, about 16.7 million, suffixes, so a repeat is rare but possible.
    /// </summary>
    static string Unique(string s) { return s + Guid.NewGuid().ToString("N").Substring(0, 6); }
    /// <summary>
    /// The upper bound leaves room for id+1 and id+2, which several tests use for neighbouring
    /// rows. 1999900002 is still below int.MaxValue, 2147483647.
    /// </summary>
    static int NewId() { return Ids.Draw(100000, 1999900000); }

    // A client to register, born 30 years ago.
    static int NewClient(string name)
    {
        int cid = NewId();
        // add_months(sysdate, -361) puts the birthday 361 months back, that is 30 years and one
        // month. A whole-year age taken now is therefore 30, the reg_age the first test reads.
        // ccode is "C" plus the id, and the arrangement and check-in tests rebuild that value to
        // find the client.
        new QueryBF().execSql("insert into kh_client(cid, ccode, name, sex_id, birthday) values (" + cid + ", 'C" + cid + "', '" + name + "', 1, add_months(sysdate, -361))");
        return cid;
    }

    // A registration made through Tj_registBF, as the front desk does.
    static int Register(int cid, string barcode)
    {
        int regId = 0; double discount = 0; string err = "";
        // Trade_type_id 1 and Check_state_id 1 are read back by later tests. Such a registration
        // has the trade-type key "jktj", and Is_RegistByBarcodeAndStateID with state 1 holds for
        // it.
        new Tj_registBF().Insert(new Tj_registBE { Cid = cid, Barcode = barcode, Check_state_id = 1, Trade_type_id = 1, Create_by = 1, Card_code = "" }, ref regId, ref discount, ref err, 1);
        // If the insert reports any failure, the calling test stops here, before its own checks
        // start.
        Assert.Equal("", err);
        return regId;
    }

    // A combo with its price, for the items of a registration.
    static int NewCom(string name, decimal price)
    {
        int id = NewId();
        // com_price and pay_price both take the list price. Discounted prices that tests check
        // come from v_tj_person_meal, not from tc_com.
        new QueryBF().execSql("insert into tc_com(com_id, com_name, com_price, pay_price) values (" + id + ", '" + name + "', " + price + ", " + price + ")");
        return id;
    }

    static DataTable Items(int regId)
    {
        // Rows come ordered by com_id, yet tests still pick them with DataTable.Select on com_id.
        // memo is empty for a booked combo and "+" for one added after booking.
        return new QueryBF().GetTable("select com_id, memo, pay_price, is_checked from v_tj_person_meal where reg_id = " + regId + " order by com_id");
    }

    [Fact]
    public void A_check_up_is_registered_and_changed()
    {
        var bf = new Tj_registBF();
        int cid = NewClient("张三");
        string barcode = Unique("B");
        int regId = 0; double discount = 0; string err = "";
        // The bean sets no Discount, and the discount returned through ref is 1.
        bf.Insert(new Tj_registBE { Cid = cid, Barcode = barcode, Check_state_id = 1, Trade_type_id = 1, Create_by = 1, Memo = "首次" }, ref regId, ref discount, ref err, 1);
        Assert.Equal("", err);
        Assert.True(regId > 0);
        Assert.Equal(1d, discount);
        // reg_age comes back as a decimal, so the expected ages here and later are written with m;
        // an int column would fail Assert.Equal. create_by 1 reads as 系统管理员 through
        // create_by_name.
        DataRow row = bf.GetDateByID(regId).Rows[0];
        Assert.Equal(30m, row["reg_age"]);
        Assert.Equal("系统管理员", row["create_by_name"]);
        // Registering writes exactly one tj_reg_time row. The auditing test relies on this when it
        // expects three rows after two more writes.
        Assert.Equal(1, new QueryBF().GetInt("select count(*) from tj_reg_time where reg_id = " + regId));

        bf.UpDate(new Tj_registBE { Reg_id = regId, Check_state_id = 2, Discount = 0.9m, Reg_age = 30, Modify_by = 1, Memo = "改", Card_code = "K1" }, ref err, 1);
        Assert.Equal("", err);
        // Price and discount go in as strings. The memo and book_discont_price this call sets are
        // read back by barcode.
        bf.UpdatePriceAndDiscount("180", "0.9", barcode, "团购");
        Assert.Equal("团购", bf.GetDataByBarCode(barcode).Rows[0]["memo"]);
        Assert.Equal(180m, bf.GetDataByBarCode(barcode).Rows[0]["book_discont_price"]);
        // No combo was added to this registration, so IsAdded is false. In the booking test an
        // added combo turns it true.
        Assert.False(bf.IsAdded(barcode));

        // A second insert with the same client and barcode is refused with 名称已存在.
        bf.Insert(new Tj_registBE { Cid = cid, Barcode = barcode, Create_by = 1 }, ref regId, ref discount, ref err, 1);
        Assert.Equal("名称已存在", err);
        // err is emptied so the next assertion can only pass on the message the update writes
        // itself.
        err = "";
        // Reg_id -1 matches no registration.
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
        // The arguments include the import time and, last, the age 41. Both are stored as given:
        // the client is 30 by birthday, yet reg_age reads 41, and create_time equals the passed
        // time.
        int regId = bf.Insert(cid, barcode, 1, 1, 0, 1, "导入", "", 1m, "", 0, "入职套餐", when, 41);
        Assert.True(regId > 0);
        // Importing the same barcode again returns the existing reg_id instead of adding a second
        // registration.
        Assert.Equal(regId, bf.Insert(cid, barcode, 1, 1, 0, 1, "导入", "", 1m, "", 0, "入职套餐", when, 41));
        DataRow row = bf.GetDateByID(regId).Rows[0];
        Assert.Equal(when, row["create_time"]);
        Assert.Equal(41m, row["reg_age"]);

        string err = "";
        // Insert_Tj_Check_Item returns true and leaves err empty for an existing registration. For
        // Reg_id -1 it writes the code E0002 into err.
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
        // Can_del 0 is what makes the delete at the end fail. Use_state_id 1 reads back as 在用.
        var s = new Tj_check_stateBE { Check_state_name = Unique("已登记"), Use_state_id = 1, Create_by = 1, Can_del = 0, Is_show = 1, Key = "1" };
        bf.Insert(s, ref err, 1);
        Assert.Equal("", err);
        // Inserts here return no id, so the new row is found in GetAll by its unique name with
        // DataTable.Select. The origin, record-type, print-state and guide-back tests use the same
        // pattern.
        DataRow row = bf.GetAll().Select("check_state_name = '" + s.Check_state_name + "'")[0];
        s.Check_state_id = Convert.ToInt32(row["check_state_id"]);
        Assert.Equal("在用", row["use_state_name"]);
        // UpDatePlace takes id, place and user, and reports success as a bool.
        Assert.True(bf.UpDatePlace(s.Check_state_id, 9, 1));
        s.Memo = "m"; s.Place = 9; s.Modify_by = 1;
        bf.UpDate(s, ref err, 1);
        Assert.Equal("m", bf.GetDateByID(s.Check_state_id).Rows[0]["memo"]);
        // Inserting the already-stored bean again hits the name check.
        bf.Insert(s, ref err, 1);
        Assert.Equal("名称已存在", err);
        err = "";
        // With Can_del 0 the delete is refused with 该记录不允许删除.
        bf.Delete(s, ref err, 1);
        Assert.Equal("该记录不允许删除", err);

        var tt = new Tj_trade_typeBF();
        err = "";
        // Can_del 1 lets this trade type be deleted later. Its Key "GR" comes back from GetKeyById
        // in lower case, as "gr".
        var t = new Tj_trade_typeBE { Trade_type_name = Unique("个人"), Use_state_id = 1, Create_by = 1, Can_del = 1, Key = "GR" };
        tt.Insert(t, ref err, 1);
        t.Trade_type_id = Convert.ToInt32(tt.GetAll().Select("trade_type_name = '" + t.Trade_type_name + "'")[0]["trade_type_id"]);
        Assert.Equal("gr", tt.GetKeyById(t.Trade_type_id));
        int regId = Register(NewClient("王五"), Unique("T"));
        // A registration made with Trade_type_id 1 reads the key "jktj". Once its trade_type_id is
        // changed in the table, GetKeyByRegId follows the new type and reads "gr".
        Assert.Equal("jktj", tt.GetKeyByRegId(regId));
        new QueryBF().execSql("update tj_regist set trade_type_id = " + t.Trade_type_id + " where reg_id = " + regId);
        Assert.Equal("gr", tt.GetKeyByRegId(regId));
        // The first delete succeeds and leaves err empty. The second finds no row and reports
        // 记录不存在.
        tt.Delete(t, ref err, 1);
        Assert.Equal("", err);
        tt.Delete(t, ref err, 1);
        Assert.Equal("记录不存在", err);
    }

    [Fact]
    public void A_booked_package_is_changed_and_then_registered()
    {
        int cid = NewClient("赵六");
        // The prices 100, 50 and 20 give the sums traced below.
        int c1 = NewCom("血常规", 100), c2 = NewCom("肝功", 50), c3 = NewCom("尿常规", 20);
        string barcode = Unique("Y");
        string err = "";
        // Booking with two combos; names, discounts "0.9,1" and ids all follow the same order. 血常规
        // pays 100 × 0.9 = 90 and 肝功 pays 50 × 1 = 50. 150 and 140 equal the list sum (100 + 50)
        // and the discounted sum (90 + 50).
        int regId = new Ins_booking_addmealBF().Insert("血常规,肝功", "admin", "0.9,1", 150, 140, 0.93m, cid, barcode, 1, 1, "", "", 1m, c1 + "," + c2, 2, "入职", "", "", ref err, 1);
        Assert.Equal("", err);
        DataTable items = Items(regId);
        Assert.Equal(2, items.Rows.Count);
        Assert.Equal(90m, items.Select("com_id = " + c1)[0]["pay_price"]);
        // The booking leaves check_state_id at 22, and GetTodayBook lists it with 记录类型 预约. Turning
        // it into a registration at the end moves the state to 23.
        Assert.Equal(22m, new Tj_registBF().GetDateByID(regId).Rows[0]["check_state_id"]);
        Assert.Equal("预约", new QianTaiBF().GetTodayBook().Select("预约单号 = '" + barcode + "'")[0]["记录类型"]);

        // Swaps 肝功 (c2) for 尿常规 (c3) on the booking. Each side passes one name, one id and a count
        // of 1. 150 − 50 + 20 = 120 and 90 + 20 = 110 match the new totals passed.
        new Booking_addandremoveitemBF().Insert(true, "肝功", "尿常规", barcode, "admin", "1", 120, 110, 1, regId, 1, c3.ToString(), 1, c2.ToString(), 1, "入职", ref err, 1);
        Assert.Equal("", err);
        items = Items(regId);
        // The kept combo still has an empty memo and the new one is marked "+". The removed combo
        // leaves the view, and the meal name stays 入职.
        Assert.Equal(new[] { "", "+" }, new[] { items.Select("com_id = " + c1)[0]["memo"].ToString(), items.Select("com_id = " + c3)[0]["memo"].ToString() });
        Assert.Empty(items.Select("com_id = " + c2));
        Assert.Equal("入职", new QueryBF().GetScalar("select distinct meal_name from tj_person_meal where reg_id = " + regId));
        Assert.True(new Tj_registBF().IsAdded(barcode));
        // Exactly one jb_log entry records the removal, and its text holds the barcode and the
        // removed combo's name.
        Assert.Equal(1, new QueryBF().GetInt("select count(*) from jb_log where content_before_operate like '%" + barcode + "%删除组合：肝功%'"));

        // Turns the booking into a registration with 血常规 and 尿常规 and card K9. The amount due is
        // 110 (90 + 20). The state becomes 23, the barcode appears once in today's registrations,
        // and the account reads 110 as receivable.
        new Ins_tj_regist_bookinghasmealBF().Insert("入职", "1", "血常规,尿常规", "admin", barcode, 120, 110, 1, regId, 1, "K9", 1, 110, ref err, 1);
        Assert.Equal("", err);
        DataRow reg = new Tj_registBF().GetDateByID(regId).Rows[0];
        Assert.Equal(23m, reg["check_state_id"]);
        Assert.Single(new QianTaiBF().GetTodayReg().Select("预约单号 = '" + barcode + "'"));
        Assert.Equal("K9", reg["card_code"]);
        Assert.Equal(110m, new AccountBF().GetAccountCheckShouldPayBySQL(" and barcode = '" + barcode + "'").Rows[0]["应收金额"]);
    }

    [Fact]
    public void A_booking_is_refused_for_a_taken_barcode_or_a_missing_client()
    {
        int cid = NewClient("孙七");
        string barcode = Unique("N");
        string err = "";
        // A booking without a package stores the given client on the new registration.
        int regId = new Ins_booking_nothasmealBF().Insert("admin", cid, barcode, 1, "无套餐", "", 1m, "", "", ref err, 1);
        Assert.Equal("", err);
        Assert.Equal(cid, Convert.ToInt32(new Tj_registBF().GetDateByID(regId).Rows[0]["cid"]));
        // Booking the same barcode again returns 0 with a general save-failed message, not the
        // 名称已存在 used by Tj_registBF.
        Assert.Equal(0, new Ins_booking_nothasmealBF().Insert("admin", cid, barcode, 1, "", "", 1m, "", "", ref err, 1));
        Assert.Equal("预约保存失败，请重新保存！", err);

        err = "";
        // cid -1 names no client. The package booking also returns 0 with the same save-failed
        // message.
        Assert.Equal(0, new Ins_booking_addmealBF().Insert("", "admin", "", 0, 0, 1, -1, Unique("N"), 1, 1, "", "", 1m, "", 0, "", "", "", ref err, 1));
        Assert.Equal("预约保存失败，请重新保存！", err);
        err = "";
        // Turning a booking into a registration with reg id -1 fails with its own message.
        new Ins_tj_regist_bookinghasmealBF().Insert("", "", "", "admin", "", 0, 0, 1, -1, 1, "", 1, 0, ref err, 1);
        Assert.Equal("预约登记失败，请重新尝试保存！", err);
    }

    [Fact]
    public void Items_are_added_removed_refunded_and_checked_at_the_front_desk()
    {
        int c1 = NewCom("心电图", 30), c2 = NewCom("B超", 80);
        string barcode = Unique("R");
        int regId = Register(NewClient("周八"), barcode);
        // onC2 counts check items whose place equals c2. An item made for a combo carries the
        // combo id in place, as the count of 1 after adding shows.
        string err = "", onC2 = "select count(*) from tj_check_item where reg_id = " + regId + " and place = " + c2;
        // c2 gets one detail row whose three ids all equal c2, so adding c2 makes exactly one
        // check item. c1 has no detail yet.
        new QueryBF().execSql("insert into tc_com_detail(com_detail_id, com_id, item_id) values (" + c2 + ", " + c2 + ", " + c2 + ")");
        // Discounts "1,0.5" follow the names and ids. 心电图 pays 30 × 1 = 30 and B超 pays 80 × 0.5 =
        // 40, so should_pay becomes 70.
        new AddandremoveitemBF().Insert("", "心电图,B超", barcode, "admin", "1,0.5", 0, 0, 1, 0, regId, 1, 70, 0, c1 + "," + c2, 2, "", 0, "", 1, ref err, 1, 1);
        Assert.Equal("", err);
        Assert.Equal(40m, Items(regId).Select("com_id = " + c2)[0]["pay_price"]);
        Assert.Equal(1, new QueryBF().GetInt(onC2));
        Assert.Equal(70m, new QueryBF().GetTable("select should_pay from tj_regist where reg_id = " + regId).Rows[0][0]);

        int dept = NewId(), item = NewId();
        // One item under a new department id dept, linked to c1 through a detail row.
        new QueryBF().execSql("insert into xm_item(item_id, item_name, father) values (" + item + ", '心率', " + dept + ")");
        new QueryBF().execSql("insert into tc_com_detail(com_detail_id, com_id, item_id) values (" + item + ", " + c1 + ", " + item + ")");
        // Marking dept checked sets is_checked 1 on c1, whose item lies under dept. c2 stays at 0
        // because its only item does not.
        new Upd_tj_p_meal_comid_ischeckBF().Insert(regId, dept, ref err, 1);
        Assert.Equal(new[] { 1m, 0m }, new[] { (decimal)Items(regId).Select("com_id = " + c1)[0]["is_checked"], (decimal)Items(regId).Select("com_id = " + c2)[0]["is_checked"] });

        // Refunding c2 removes its meal row and its check item, and takes its 40 off should_pay:
        // 70 − 40 = 30.
        new TuifeiremoveitemBF().Insert(0, regId, 1, c2.ToString(), 1, 0, 0, 1, 40, ref err, 1);
        Assert.Equal("", err);
        Assert.Single(Items(regId).Rows);
        Assert.Equal(0, new QueryBF().GetInt(onC2));
        Assert.Equal(30m, new QueryBF().GetTable("select should_pay from tj_regist where reg_id = " + regId).Rows[0][0]);
        // Refunding the same combo again finds nothing and reports 记录不存在.
        new TuifeiremoveitemBF().Insert(0, regId, 1, c2.ToString(), 1, 0, 0, 1, 40, ref err, 1);
        Assert.Equal("记录不存在", err);

        err = "";
        // Reg id -1: the add/remove call fails with its generic message.
        new AddandremoveitemBF().Insert("", "", barcode, "admin", "", 0, 0, 1, 0, -1, 1, 0, 0, "", 0, "", 0, "", 1, ref err, 1, 1);
        Assert.Equal("登记加减项目失败，请重试！", err);
        err = "";
        new Upd_tj_p_meal_comid_ischeckBF().Insert(-1, dept, ref err, 1);
        Assert.Equal("记录不存在", err);
    }

    [Fact]
    public void Group_items_are_added_and_refunded()
    {
        int c1 = NewCom("胸片", 60);
        string barcode = Unique("G");
        int regId = Register(NewClient("吴九"), barcode);
        string err = "";
        // The group variant takes the discount as its last argument: 60 × 0.8 = 48. That is both
        // the amount passed and the pay_price read back.
        new Ins_tt_addandremoveitemBF().Insert(0, 0, "", "胸片", barcode, "admin", 0, 0, 1, regId, 1, 48, 0, c1.ToString(), 1, "", 0, "", ref err, 1, 0.8m);
        Assert.Equal("", err);
        Assert.Equal(48m, Items(regId).Rows[0]["pay_price"]);
        // Refunding the 48 removes the only combo. Repeating the refund reports 记录不存在.
        new Ins_tt_tuifeiremoveitemBF().Insert(regId, 1, c1.ToString(), 1, 48, 0, 0, 1, ref err, 1);
        Assert.Equal("", err);
        Assert.Empty(Items(regId).Rows);
        new Ins_tt_tuifeiremoveitemBF().Insert(regId, 1, c1.ToString(), 1, 48, 0, 0, 1, ref err, 1);
        Assert.Equal("记录不存在", err);
    }

    [Fact]
    public void A_registration_is_arranged_and_checked_in()
    {
        var ab = new Tj_arrangeBF();
        string barcode = Unique("A");
        int cid = NewClient("郑十");
        int regId = Register(cid, barcode);
        string err = "";
        int arrangeId = 0;
        var a = new Tj_arrangeBE { Use_state_id = 1, Create_by = 1, State_time = new DateTime(2026, 3, 2, 8, 0, 0), End_time = new DateTime(2026, 3, 2, 11, 30, 0), Memo = "上午" };
        // Insert hands the new arrangement id back through ref arrangeId. That id links the
        // registration here and is needed for the later update and delete.
        ab.Insert(a, ref err, 1, ref arrangeId);
        Assert.Equal("", err);
        // After linking, the registration is found by client id, by the ccode "C"+cid that
        // NewClient wrote, and by reg id.
        ab.UpDateTjRegistByTjArrange(regId, arrangeId, 1, ref err);
        Assert.Equal("", err);
        DataRow row = ab.GetArrangeByCid(cid).Rows[0];
        Assert.Equal(barcode, row["体检号"]);
        Assert.Equal(a.End_time, row["排检结束时间"]);
        Assert.Equal(barcode, ab.GetBarcodeByCcode("C" + cid));
        // Arrange_id has to be set on the bean before UpDate. The end time moves one hour later
        // and is read back by reg id.
        a.Arrange_id = arrangeId; a.End_time = a.End_time.AddHours(1); a.Modify_by = 1;
        ab.UpDate(a, ref err, 1);
        Assert.Equal(a.End_time, ab.GetArrangeByRegID(regId).Rows[0]["排检结束时间"]);
        // Deleting this arrangement is refused with 该记录不允许删除.
        ab.Delete(a, ref err, 1);
        Assert.Equal("该记录不允许删除", err);

        var ci = new Tj_check_inBF();
        err = "";
        // Check-in assigns the numbers read below: 检查序号, and 体检短号, which the check-in numbering
        // test follows day by day.
        ci.Insert(new Tj_check_inBE { Reg_id = regId, Barcode = barcode, Check_in_date = DateTime.Now, Create_by = 1, Use_state_id = 1 }, ref err, 1);
        Assert.Equal("", err);
        row = ci.GetDateByCheckInNoByBarCode(barcode).Rows[0];
        Assert.Equal("C" + cid, row["客户编号"]);
        // 检查序号 with a trailing space added still finds exactly one row.
        Assert.Single(ci.GetDateByCheckInNo(row["检查序号"].ToString() + " ").Rows);
        Assert.Single(ci.GetDateByCheckInSN(row["体检短号"].ToString()).Select("预约编号 = '" + barcode + "'"));
        Assert.Equal(barcode, ci.GetBarCodeByRegId(regId));
        // A second check-in for the same registration writes E0001. Deleting by id works once; the
        // second delete reports E0002.
        ci.Insert(new Tj_check_inBE { Reg_id = regId, Barcode = barcode, Check_in_date = DateTime.Now }, ref err, 1);
        Assert.Equal("E0001", err);
        err = "";
        int id = Convert.ToInt32(row["tj_check_in_id"]);
        ci.Delete(new Tj_check_inBE { Tj_check_in_id = id }, ref err, 1);
        Assert.Equal("", err);
        ci.Delete(new Tj_check_inBE { Tj_check_in_id = id }, ref err, 1);
        Assert.Equal("E0002", err);
    }

    [Fact]
    public void Guide_sheet_and_report_photos_are_stored()
    {
        string barcode = Unique("P");
        int regId = Register(NewClient("钱一"), barcode);
        var bf = new tj_dirbillphotoBF();
        string err = "";
        byte[] jpeg = { 0xFF, 0xD8, 0xFF, 0xE0, 0x00, 0x10, 0x4A, 0x46 };
        // The photo bytes go in with SaveType 0 and come back byte for byte through
        // GetPhotoByCondtion. That method takes an SQL fragment starting with " and ".
        bf.Insert(new tj_dirbillphotoBE { Reg_Id = regId, BarCode = barcode, Photo = jpeg, File_Name = barcode + ".jpg", Create_By = 1, SaveType = 0 }, ref err, 1);
        Assert.Equal("", err);
        DataRow row = bf.GetPhotoByCondtion(" and barcode = '" + barcode + "'").Rows[0];
        Assert.Equal(jpeg, (byte[])row["photo"]);
        // Delete takes the reg id and returns "" on success, after which the barcode has no photo.
        Assert.Equal("", bf.Delete(regId));
        Assert.Empty(bf.GetPhotoByCondtion(" and barcode = '" + barcode + "'").Rows);
        bf.Insert(new tj_dirbillphotoBE { Reg_Id = -1, BarCode = barcode, Photo = jpeg }, ref err, 1);
        Assert.Equal("记录不存在", err);

        // Two client photos for one registration go in through one multi-row insert, each id taken
        // from the sequence. Del_tj_clientphoto with the reg id and "CT01" removes only that row,
        // so GetScalar finds the single US01 row left.
        new QueryBF().execSql("insert into tj_clientphoto(photo_id, reg_id, pacs_hit, file_name) values (seq_tj_clientphoto.nextval, " + regId + ", 'CT01', 'ct.jpg'), (seq_tj_clientphoto.nextval, " + regId + ", 'US01', 'us.jpg')");
        new tj_clientphotoBF().Del_tj_clientphoto(regId.ToString(), "CT01");
        Assert.Equal("US01", new QueryBF().GetScalar("select pacs_hit from tj_clientphoto where reg_id = " + regId));
    }

    [Fact]
    public void The_process_record_follows_a_registration_through_departments()
    {
        string barcode = Unique("W");
        int regId = Register(NewClient("冯二"), barcode);
        var bf = new tj_process_recordBF();
        string err = "";
        // Three calls in order: a first node, then a department node for ks 12, then an update of
        // that department's record. Inserting the second node fills the first record's endtime,
        // and sets its realnext_node_name to the new node's name.
        bf.Insert(new tj_process_recordBE { Reg_Id = regId, Create_By = 1, Node_Name = "登记", Next_Node_Tip = "抽血" }, ref err, 1);
        bf.InsertKs(new tj_process_recordBE { Reg_Id = regId, Create_By = 1, Curr_KsId = 12, Node_Name = "抽血", Next_Node_Tip = "B超" }, ref err, 1);
        bf.UpdateKs(new tj_process_recordBE { Reg_Id = regId, Curr_KsId = 12, Modify_By = 1, Next_Node_Tip = "心电图" }, ref err, 1);
        Assert.Equal("", err);
        DataTable t = bf.GetByCondtion(" and reg_id = " + regId);
        Assert.Equal(2, t.Rows.Count);
        Assert.Equal(barcode, t.Rows[0]["barcode"]);
        Assert.Equal("抽血", t.Rows[0]["realnext_node_name"]);
        Assert.NotEqual(DBNull.Value, t.Rows[0]["endtime"]);
        Assert.Equal("心电图", t.Rows[1]["next_node_tip"]);
        // No record exists for ks 99 on this registration, so UpdateKs reports 记录不存在.
        bf.UpdateKs(new tj_process_recordBE { Reg_Id = regId, Curr_KsId = 99 }, ref err, 1);
        Assert.Equal("记录不存在", err);
    }

    [Fact]
    public void Auditing_finance_and_finish_states_of_a_registration_are_set()
    {
        string barcode = Unique("S");
        int regId = Register(NewClient("陈三"), barcode);
        var bf = new upd_Tj_Reg_Auditing_State_IdBF();
        string err = "";
        // Reg ids go in as strings. Setting state 2 makes Get_tj_regist_AndAuditing_state true.
        // The _200809 call sets the state back to 1 and writes a tj_reg_time row carrying the memo
        // it is given.
        bf.UpDate_Auditing_State_Id(ref err, regId.ToString(), "2", 1);
        Assert.True(bf.Get_tj_regist_AndAuditing_state(regId.ToString()));
        bf.UpDate_Auditing_State_Id_200809(ref err, regId.ToString(), "1", 1, "退审");
        Assert.False(bf.Get_tj_regist_AndAuditing_state(regId.ToString()));
        Assert.Equal(1, new QueryBF().GetInt("select count(*) from tj_reg_time where memo = '退审' and reg_id = " + regId));
        // The account-check flag starts false and reads true after UpDate_Account_check_Id.
        Assert.False(bf.Get_tj_regist_Account_check(regId.ToString()));
        bf.UpDate_Account_check_Id(ref err, regId.ToString(), "1", "5", 1);
        Assert.Equal("", err);
        Assert.True(bf.Get_tj_regist_AccountCheck_state(regId.ToString()));
        // Reg id "-1" updates nothing and reports 记录不存在.
        bf.UpDate_Auditing_State_Id(ref err, "-1", "2", 1);
        Assert.Equal("记录不存在", err);

        err = "";
        new Tj_reg_timeBF().Insert(new Tj_reg_timeBE { Reg_id = regId, Create_by = 1, Check_state_id = 2 }, ref err, 1);
        Assert.Equal("", err);
        // Three tj_reg_time rows: one from registering, one from the 退审 step, and one from this
        // insert.
        Assert.Equal(3, new QueryBF().GetInt("select count(*) from tj_reg_time where reg_id = " + regId));

        var fc = new Tj_finish_confirmBF();
        // Confirm stores the unfinished departments and items given in Wjks and Wjxm. The readers
        // then return the confirmation by reg id, with the barcode in GetAll, and with the client
        // name in GetConfirmedDataTable, whose fragment uses the alias t.
        fc.Confirm(new Tj_finish_confirmBE { Reg_id = regId, Create_by = 1, Wjks = "B超", Wjxm = "肝胆" });
        DataRow row = fc.GetDateByRegid(regId).Rows[0];
        Assert.Equal("B超", row["wjks"]);
        Assert.Equal(barcode, fc.GetAll().Select("reg_id = " + regId)[0]["barcode"]);
        Assert.Equal("陈三", fc.GetConfirmedDataTable(" and t.reg_id = " + regId).Rows[0]["name"]);
        // CancelConfirm takes the confirmation id, not the reg id.
        fc.CancelConfirm(Convert.ToInt32(row["tj_finish_confirm_id"]));
        Assert.Empty(fc.GetDateByRegid(regId).Rows);
        // Assert.Throws matches the exact type. For a missing registration, Confirm has to throw
        // System.Exception itself, not a subclass.
        Assert.Throws<Exception>(() => fc.Confirm(new Tj_finish_confirmBE { Reg_id = -1 }));
    }

    [Fact]
    public void Dictionaries_and_booking_schedules_are_read_by_their_keys()
    {
        string type = Unique("T");
        // The codes go in out of order, 02 before 01. Get_TJ_DICTIONARYS returns them by code, so
        // 初查 (01) comes first. The type code is unique to this run, so only these two rows match.
        new QueryBF().execSql("insert into tj_dictionarys(dictionarys_id, dictionarys_type_code, dictionarys_code, dictionarys_name) values (" + NewId() + ", '" + type + "', '02', '复查')");
        new QueryBF().execSql("insert into tj_dictionarys(dictionarys_id, dictionarys_type_code, dictionarys_code, dictionarys_name) values (" + NewId() + ", '" + type + "', '01', '初查')");
        DataTable d = new TJ_DICTIONARYS_BF().Get_TJ_DICTIONARYS(type);
        Assert.Equal(new[] { "初查", "复查" }, new[] { d.Rows[0]["dictionarys_name"].ToString(), d.Rows[1]["dictionarys_name"].ToString() });

        var bs = new Tj_Booking_SchedulesBF();
        int batch = NewId();
        // Two Insert overloads for the same day. One takes a date string and count 30 for batch;
        // the other takes a DateTime and count 20 for batch+1.
        bs.Insert(batch, "2026-04-01", 30, 1);
        bs.Insert(7, batch + 1, new DateTime(2026, 4, 1), 20);
        // Only the batch's own schedule is listed, and its week name is given for its check date.
        var list = bs.GetListBybatchID(batch);
        Assert.Single(list);
        Assert.Equal(30, list[0].BOOKING_COUNT);
        Assert.Equal("星期三", list[0].CHECKWEEK);
        // Subtracting one call from the other cancels whatever both calls count in common, such as
        // schedules other runs left on that day. The remaining 10 is the gap between the counts 30
        // and 20.
        Assert.Equal(10, bs.GetDayday_booked_countByCheckDateAndNoInbatchID(batch + 1, new DateTime(2026, 4, 1)) - bs.GetDayday_booked_countByCheckDateAndNoInbatchID(batch, new DateTime(2026, 4, 1)));
        DataRow row = bs.GetDataBybatchID(batch).Rows[0];
        Assert.Equal("星期三", row["CHECKWEEK"]);
    }

    [Fact]
    public void A_person_is_registered_with_a_package()
    {
        int cid = NewClient("褚四");
        int c1 = NewCom("血脂", 40), c2 = NewCom("血糖", 10);
        string barcode = Unique("Q");
        string err = "";
        var bean = new Tj_registBE { Cid = cid, Barcode = barcode, Check_state_id = 1, Trade_type_id = 1, Create_by = 1, Discount = 0.8m, Card_code = "" };
        // PersonReg registers and adds the package in one call. Discounts "0.8,0.8" follow the
        // names and ids: 血脂 pays 40 × 0.8 = 32 and 血糖 pays 10 × 0.8 = 8. Their sum, 40, and the
        // list sum, 50, match the amounts passed.
        int regId = new RegBF().PersonReg("血脂,血糖", "admin", "0.8,0.8", bean, ref err, 1, c1 + "," + c2, 2, "生化", 40d, "", "", 50, 40, 0.8m);
        Assert.Equal("", err);
        Assert.Equal(2, Items(regId).Rows.Count);
        Assert.Equal(32m, Items(regId).Select("com_id = " + c1)[0]["pay_price"]);
        Assert.Equal(regId, new RegBF().getRegIDByBarCode(barcode));
        Assert.Equal(0.8d, new RegBF().GetDiscountByRegID(regId));
        // The log text has to match exactly. It joins the barcode, combo names, discounts and
        // package name with full-width commas, while the lists inside keep ASCII commas.
        Assert.Equal(1, new QueryBF().GetInt("select count(*) from jb_log where content_before_operate = '登记，体检号：" + barcode + "，套餐组合：血脂,血糖，组合折扣：0.8,0.8，套餐名称：生化'"));

        // The same bean and barcode are refused a second time with 名称已存在.
        new RegBF().PersonReg("", "admin", "", bean, ref err, 1, "", 0, "", 0d, "", "", 0, 0, 1);
        Assert.Equal("名称已存在", err);
    }

    [Fact]
    public void A_person_is_registered_pays_at_the_front_desk_and_is_checked()
    {
        var q = new QueryBF();
        var qt = new QianTaiBF();
        string code = Unique("K"), err = "", barcode = Unique("C");
        // OpenAcount keeps the given code and returns the new cid. The mobile number goes in as
        // the last argument.
        int cid = qt.OpenAcount(new Kh_clientBE { Name = "程五", Birthday = new DateTime(1985, 3, 1), Sex_id = 1, Client_use_state_id = 1, Create_by = 1 }, new Kh_client_infoBE { Identity_card = Unique("3303") }, ref code, ref err, 1, "13600000000");
        int ks = NewId(), pkgItem = NewId(), addItem = pkgItem + 1;
        int pkg = NewCom("血常规", 100), add = NewCom("心电图", 30);
        // A department tree: parent ks+1 under 0, and the department ks (综合科) with window and
        // report places. Under ks sit the package item at window 1 and the added item at window 2.
        // Node type 3 marks the department and type 1 the items.
        q.execSql("insert into xm_item(item_id, item_name, father) values (" + (ks + 1) + ", '临床" + ks + "', 0)");
        q.execSql("insert into xm_item(item_id, item_name, father, window_place, report_place) values (" + ks + ", '综合科', " + (ks + 1) + ", 1, 1)");
        q.execSql("insert into xm_item_node_type(xm_item_node_type_id, item_id, note_meaning_type_id) values (" + ks + ", " + ks + ", 3), (" + pkgItem + ", " + pkgItem + ", 1), (" + addItem + ", " + addItem + ", 1)");
        q.execSql("insert into xm_item(item_id, item_name, father, window_place) values (" + pkgItem + ", '白细胞', " + ks + ", 1), (" + addItem + ", '心率', " + ks + ", 2)");
        // Each combo gets one item: pkg holds 白细胞 and add holds 心率.
        q.execSql("insert into tc_com_detail(com_detail_id, com_id, item_id) values (" + pkgItem + ", " + pkg + ", " + pkgItem + "), (" + addItem + ", " + add + ", " + addItem + ")");

        // The registration starts in state 23 with the package at full price, 100.
        int regId = new RegBF().PersonReg("血常规", "admin", "1", new Tj_registBE { Cid = cid, Barcode = barcode, Check_state_id = 23, Trade_type_id = 1, Create_by = 1, Discount = 1, Card_code = "" },
            ref err, 1, pkg.ToString(), 1, "入职套餐", 100d, "", "", 100, 100, 1);
        // Adding 心电图 later at 30 makes it an added combo, which isPersonAddCom tells apart from
        // the package combo.
        new AddandremoveitemBF().Insert("", "心电图", barcode, "admin", "1", 100, 100, 1, cid, regId, 1, 30, 0, add.ToString(), 1, "", 0, "入职套餐", 1, ref err, 1, 1);
        Assert.Equal("", err);
        Assert.Equal(new[] { false, true }, new[] { new TjYwlBF().isPersonAddCom(regId, pkg), new TjYwlBF().isPersonAddCom(regId, add) });
        // Both combos carry the package's name, as the group reports' one-name select expects.
        Assert.Equal("入职套餐", q.GetScalar("select distinct meal_name from tj_person_meal where reg_id = " + regId));
        // station lists item names at department ks as the check station reads them. Before
        // payment only the package item shows, so the unpaid added item is held back.
        Func<string[]> station = () => new Tj_ClientCheckBF().GetKhKsCheckItem(regId, ks, true).Rows.Cast<DataRow>().Select(r => r["item_name"].ToString()).ToArray();
        Assert.Equal(new[] { "白细胞" }, station());
        Func<string> isjf = () => qt.GetTodayReg().Select("预约单号 = '" + barcode + "'")[0]["缴费状态"].ToString();
        Assert.Equal("未缴费", isjf());

        var account = new AccountBF();
        DataTable due = account.GetAccountCheckShouldPayBySQL(" and barcode = '" + barcode + "'");
        // There are two receivables: 30 for the added combo and 100 for the package. They are
        // sorted so the check does not depend on row order.
        Assert.Equal(new[] { 30m, 100m }, due.Rows.Cast<DataRow>().Select(r => (decimal)r["应收金额"]).OrderBy(m => m).ToArray());
        // Each receivable is paid in full, passing its 收费记录号 and 应收记录编号. Afterwards the payment
        // state reads 已缴费, isPayAll holds, and the station shows both items.
        foreach (DataRow r in due.Rows)
            Assert.True(account.InsertAccountMoneyDetail(0, 1, 1, 1, (decimal)r["应收金额"], "", 1, Convert.ToInt32(r["收费记录号"]), 1, Convert.ToInt32(r["应收记录编号"]), 1, "", ref err));
        Assert.Equal("已缴费", isjf());
        Assert.True(new Tj_Query_QT().isPayAll(regId));
        Assert.Equal(new[] { "白细胞", "心率" }, station());

        new Tj_check_inBF().Insert(new Tj_check_inBE { Reg_id = regId, Barcode = barcode, Check_in_date = DateTime.Now, Create_by = 1, Use_state_id = 1 }, ref err, 1);
        var cc = new Tj_ClientCheckBF();
        // Each item at the station gets a normal result and is_checked 1, and keeps its own
        // is_pay. After that, every row reads CHECKED true with the operator's name, and the
        // client's check times fall on today.
        foreach (DataRow r in cc.GetKhKsCheckItem(regId, ks, true).Rows)
            new Tj_check_itemBF().UpDate(new Tj_check_itemBE { Check_item_id = Convert.ToInt32(r["check_item_id"]), Reg_id = regId, Item_type_id = Convert.ToInt32(r["item_type_id"]), Item_id = Convert.ToInt32(r["item_id"]),
                Modify_by = 1, Create_by = 1, Check_result_flag_id = 1, Check_rusult = "正常", Errresult = "", Is_checked = 1, Is_pay = Convert.ToInt32(r["is_pay"]) }, ref err, 1);
        Assert.Equal("", err);
        Assert.All(cc.GetKhKsCheckItem(regId, ks, true).Rows.Cast<DataRow>(), r => Assert.Equal(new object[] { true, "系统管理员" }, new[] { r["CHECKED"], r["real_name"] }));
        Assert.All(cc.GetKhCheckDataByCid(cid).Rows.Cast<DataRow>(), r => Assert.StartsWith(DateTime.Today.ToString("yyyy-MM-dd"), r["检查时间"].ToString()));
        // The department summary is written first. Its ks_summary_id is then read back by SQL so
        // the detail text can be attached to it.
        new Tj_ks_summaryBF().Insert(new Tj_ks_summaryBE { Item_id = ks, Reg_id = regId, Create_by = 1, Modify_by = 1 }, ref err, 1);
        new Tj_ks_sumary_detailBF().Insert(new Tj_ks_sumary_detailBE { Ks_summary_id = q.GetInt("select ks_summary_id from tj_ks_summary where reg_id = " + regId), Sum_content = "未见异常", Is_abnormity = 1, Create_by = 1, Modify_by = 1 }, ref err, 1);
        Assert.Equal("未见异常", cc.GetKhKsSummarys(regId, ks).Rows[0]["sum_content"]);
        // The combos at ks are marked checked, and the registration moves to state 4.
        new Upd_tj_p_meal_comid_ischeckBF().Insert(regId, ks, ref err, 1);
        new Tj_check_itemBF().Dpd_tj_regist_check_state(4, regId, ref err, 1);

        string mc = "", hst = "";
        var zj = new Zj_main_checkBF();
        // Ins_zj_main_check returns two ids as strings through ref mc and hst. Both are parsed to
        // int for the detail, which carries the summary and advice texts the report prints. The
        // state then moves to 48.
        zj.Ins_zj_main_check(1, ref mc, ref hst, regId, 2, "", ref err, 1);
        zj.Ins_zj_mc_detail2("心率", int.Parse(mc), 1, ks, "心率正常", "定期体检", "", int.Parse(hst), ref err, 1, "");
        new Tj_check_itemBF().Dpd_tj_regist_check_state(48, regId, ref err, 1);
        Assert.Equal("", err);
        // The report input is one row of cid, regid and reportType, in a DataTable with exactly
        // those column names.
        var para = new DataTable();
        para.Columns.Add("cid"); para.Columns.Add("regid"); para.Columns.Add("reportType");
        para.Rows.Add(cid, regId, 1);
        // CreateTjZjTable builds a DataSet whose tables UserInfo, KsType, Item and ksstate are
        // read below.
        DataSet report = new Tj_Report_TJ_ZJ(para, 1, 1).CreateTjZjTable();
        DataRow user = report.Tables["UserInfo"].Rows[0];
        Assert.Equal(new[] { "程五", "系统管理员" }, new[] { user["UserName"], user["UserZJDoctor"] });
        DataRow dept = report.Tables["KsType"].Select("KsName = '综合科'")[0];
        // Both items of 综合科 print 正常 in ItemCol1, and the department row's KsNodule holds the
        // summary text.
        Assert.Equal(new[] { "正常", "正常" }, report.Tables["Item"].Select("KsTypeID = " + dept["KsTypeID"]).Select(r => r["ItemCol1"].ToString()).ToArray());
        Assert.Equal("未见异常", dept["KsNodule"]);
        Assert.Equal(new[] { "已检", "已检" }, report.Tables["ksstate"].Select("C02 in ('血常规', '心电图')").Select(r => r["C03"].ToString()).ToArray());
        // part returns the first Item row of the KsType whose KsClassName is name. The summary
        // section holds the main-check text in ItemCol1, and the advice section holds the advice
        // in ItemCol3.
        Func<string, DataRow> part = name => report.Tables["Item"].Select("KsTypeID = " + report.Tables["KsType"].Select("KsClassName = '" + name + "'")[0]["KsTypeID"])[0];
        Assert.Equal(new[] { "心率正常", "定期体检" }, new[] { part("检查综述")["ItemCol1"], part("主检建议")["ItemCol3"] });
    }

    [Fact]
    public void Arranged_registrations_are_counted_in_a_time_span()
    {
        int regId = Register(NewClient("卫五"), Unique("D"));
        // A random day after a fixed start, so other runs' arrangements are unlikely to fall on
        // it.
        DateTime day = new DateTime(2031, 1, 1).AddDays(Rnd.Next(3000));
        int arrangeId = 0; string err = "";
        new Tj_arrangeBF().Insert(new Tj_arrangeBE { Use_state_id = 1, Create_by = 1, State_time = day.AddHours(8), End_time = day.AddHours(9) }, ref err, 1, ref arrangeId);
        new Tj_arrangeBF().UpDateTjRegistByTjArrange(regId, arrangeId, 1, ref err);
        var bf = new Tj_regist_tj_arrangeBF();
        string d = day.ToString("yyyy-MM-dd");
        // The arrangement runs from 8:00 to 9:00. Counting from 00:00 gives "1" and counting from
        // 08:30 gives "0", so it counts only when its start falls inside the span. Counts come
        // back as strings.
        Assert.Equal("1", bf.GetTjArrangeByDataTime(d + " 00:00:00", d + " 23:59:59").Rows[0]["TjArrangeCountPerson"]);
        Assert.Equal("0", bf.GetTjArrangeByDataTime(d + " 08:30:00", d + " 23:59:59").Rows[0]["TjArrangeCountPerson"]);
        // Setting the daily check number to 20 gives MaxTjPerson 20 and SparePerson 20 − 1 = 19.
        // This system parameter stays set for later tests.
        new Query_sys_para_lstBF().SET_QTCS_CheckNumber("20", 1);
        DataRow day1 = bf.GetTjArrangeByDataTime(d + " 00:00:00", d + " 23:59:59").Rows[0];
        Assert.Equal(new[] { "20", "19" }, new[] { day1["MaxTjPerson"].ToString(), day1["SparePerson"].ToString() });
    }

    [Fact]
    public void The_coming_weeks_arrangements_are_counted_day_by_day_from_the_database_date()
    {
        int regId = Register(NewClient("卫六"), Unique("D"));
        DateTime day = DateTime.Today.AddDays(3);
        int arrangeId = 0; string err = "";
        new Tj_arrangeBF().Insert(new Tj_arrangeBE { Use_state_id = 1, Create_by = 1, State_time = day.AddHours(8), End_time = day.AddHours(9) }, ref err, 1, ref arrangeId);
        new Tj_arrangeBF().UpDateTjRegistByTjArrange(regId, arrangeId, 1, ref err);
        // 一周内 gives seven rows, one per day, starting the day after the database date. Row 0 is
        // tomorrow, so row 2 is today + 3, the day arranged here.
        DataTable t = new Tj_regist_tj_arrangeBF().GetTjArrangeByArrange("一周内");
        Assert.Equal(7, t.Rows.Count);
        Assert.Equal(day.ToString("yyyy-MM-dd"), t.Rows[2]["TjArrangeDateTime"]);
        Assert.NotEqual("0", t.Rows[2]["TjArrangeCountPerson"]);
    }

    [Fact]
    public void Check_ins_of_one_day_get_short_numbers_in_turn()
    {
        // A random day after a fixed start, at 9:00, so these three check-ins are likely the only
        // ones that day.
        DateTime day = new DateTime(2041, 1, 1).AddDays(Rnd.Next(3000)).AddHours(9);
        var ci = new Tj_check_inBF();
        string err = "";
        var sn = new System.Collections.Generic.List<string>();
        for (int i = 0; i < 3; i++)
        {
            string barcode = Unique("N");
            // Each check-in is one minute after the previous one. The short numbers come out 1, 2,
            // 3 in that order.
            ci.Insert(new Tj_check_inBE { Reg_id = Register(NewClient("序" + i), barcode), Barcode = barcode, Check_in_date = day.AddMinutes(i), Create_by = 1, Use_state_id = 1 }, ref err, 1);
            sn.Add(ci.GetDateByCheckInNoByBarCode(barcode).Rows[0]["体检短号"].ToString());
        }
        Assert.Equal(new[] { "1", "2", "3" }, sn);
    }

    [Fact]
    public void An_imported_client_is_opened_with_a_given_or_generated_code()
    {
        var bf = new imp_QianTaiBF();
        string code = Unique("K"), err = "";
        var k = new Kh_clientBE { Name = "蒋六", Birthday = new DateTime(1990, 7, 15), Sex_id = 2, Client_use_state_id = 1, Create_by = 1 };
        var info = new Kh_client_infoBE { Identity_card = Unique("3301"), Address = "杭州" };
        // The given code is kept as the client's ccode, together with the birthday and the address
        // in kh_client_info.
        int cid = bf.OpenAcount(k, info, ref code, ref err, 1);
        Assert.Equal("", err);
        DataRow row = new QueryBF().GetTable("select k.ccode, k.birthday, i.address from kh_client k join kh_client_info i on i.cid = k.cid where k.cid = " + cid).Rows[0];
        Assert.Equal(code, row["ccode"]);
        Assert.Equal(k.Birthday, row["birthday"]);
        // Opening the same client again returns 0 with 名称已存在.
        Assert.Equal(0, bf.OpenAcount(k, info, ref code, ref err, 1));
        Assert.Equal("名称已存在", err);

        // Two GetCCode calls return different codes.
        Assert.NotEqual(new GivenCodeBF().GetCCode(), new GivenCodeBF().GetCCode());
        string none = "";
        // GetCCodeByOnly finds the code by identity card alone, or by name, sex and a yyyy-MM-dd
        // birthday string. The unused arguments are left empty or 0.
        Assert.Equal(code, new GivenCodeBF().GetCCodeByOnly("", 0, "", info.Identity_card, "", "", "", ref none));
        Assert.Equal(code, new GivenCodeBF().GetCCodeByOnly("蒋六", 2, "1990-07-15", "", "", "", "", ref none));
    }

    [Fact]
    public void The_front_desk_opens_a_client_and_sets_a_card()
    {
        var bf = new QianTaiBF();
        string code = Unique("F"), err = "";
        var k = new Kh_clientBE { Name = "沈七", Birthday = new DateTime(1985, 2, 3), Sex_id = 1, Client_use_state_id = 1, Create_by = 1, Outpatientno = "MZ1" };
        var info = new Kh_client_infoBE { Identity_card = Unique("1101"), Passport = "E123" };
        // The mobile number is passed with spaces around it and stored trimmed. outpatientno and
        // passport are stored as given.
        int cid = bf.OpenAcount(k, info, ref code, ref err, 1, " 13800000000 ");
        Assert.Equal("", err);
        DataRow row = new QueryBF().GetTable("select k.mobile_code, k.outpatientno, i.passport from kh_client k join kh_client_info i on i.cid = k.cid where k.cid = " + cid).Rows[0];
        Assert.Equal(new[] { "13800000000", "MZ1", "E123" }, new[] { row[0].ToString(), row[1].ToString(), row[2].ToString() });
        Assert.True(bf.IsCCodeExist(code));
        Assert.Equal(0, bf.OpenAcount(k, info, ref code, ref err, 1, ""));
        Assert.Equal("名称已存在", err);

        string auto = "";
        err = "";
        // With an empty code and NoCheckUpInterFace, a code is generated and a cid returned. auto
        // is emptied again so the second call is also asked to generate a code. Different identity
        // cards let the same client details open twice.
        Assert.True(bf.OpenAcount(k, new Kh_client_infoBE { Identity_card = Unique("1102") }, ref auto, ref err, 1, "", new CheckUpInterFace.NoCheckUpInterFace()) > 0);
        Assert.Equal("", err);
        auto = "";
        Assert.True(bf.OpenAcount(k, new Kh_client_infoBE { Identity_card = Unique("1103") }, ref auto, ref err, 1, "", new CheckUpInterFace.NoCheckUpInterFace()) > 0);

        int regId = Register(cid, Unique("F"));
        // SetRegCarcodeInfo reports whether a registration was updated: true for the new one,
        // false for reg id -1.
        Assert.True(bf.SetRegCarcodeInfo(regId, "VIP8"));
        Assert.False(bf.SetRegCarcodeInfo(-1, "VIP8"));
        Assert.Equal("VIP8", new Tj_registBF().GetDateByID(regId).Rows[0]["card_code"]);
    }
    [Fact]
    public void Barcodes_are_printed_for_a_registration_and_its_blood_groups()
    {
        var q = new QueryBF();
        int cid = NewClient("韩八");
        // The outpatient number, MZ plus cid, becomes the printed id of the barcode-group row
        // added later.
        q.execSql("update kh_client set outpatientno = 'MZ" + cid + "' where cid = " + cid);
        int c1 = NewCom("血常规", 20), c2 = NewCom("尿常规", 10);
        string barcode = Unique("C");
        int regId = Register(cid, barcode);
        string err = "";
        new AddandremoveitemBF().Insert("", "尿常规", barcode, "admin", "1", 0, 0, 1, cid, regId, 1, 10, 0, c2.ToString(), 1, "", 0, "", 1, ref err, 1, 1);
        var bf = new Tj_Barcode_InfoBF();
        // No barcode group holds 尿常规, so one row prints under the registration's own barcode, with
        // ISBARCODE "0" and the combo names.
        DataTable t = bf.GetBarcodeInfoByDataTable(barcode);
        Assert.Single(t.Rows);
        Assert.Equal(barcode, t.Rows[0]["REG_BAR_GR_ID"]);
        Assert.Equal("0", t.Rows[0]["ISBARCODE"].ToString());
        Assert.Equal("尿常规", t.Rows[0]["COM_NAMES"]);

        // A combo of a barcode group added to the registration opens the group's barcode, printed twice (can_del).
        int gr = NewId();
        // The column key is written as a double-quoted identifier in this SQL.
        q.execSql("insert into cx_bar_group(bar_gr_id, bar_gr_name, \"key\", can_del) values (" + gr + ", '门诊管', '2', 2)");
        q.execSql("insert into cx_bar_gr_com(bar_gr_com_id, bar_gr_id, com_id) values (" + gr + ", " + gr + ", " + c1 + ")");
        new AddandremoveitemBF().Insert("", "血常规", barcode, "admin", "1", 0, 0, 1, cid, regId, 1, 20, 0, c1.ToString(), 1, "", 0, "", 1, ref err, 1, 1);
        t = bf.GetBarcodeInfoByDataTable(barcode);
        Assert.Equal(2, t.Rows.Count);
        // The second row is keyed by the outpatient number instead of the barcode.
        Assert.Equal("MZ" + cid, t.Rows[1]["REG_BAR_GR_ID"]);
        Assert.Equal("2", t.Rows[1]["ISBARCODE"].ToString());
        Assert.Equal("血常规", t.Rows[1]["COM_NAMES"]);
        // GetAddBarcodeInfoByDataTable takes a table with a barcode column. It returns only the
        // group row, not the registration's own row.
        var asked = new DataTable();
        asked.Columns.Add("barcode");
        asked.Rows.Add(barcode);
        Assert.Equal("血常规", Assert.Single(bf.GetAddBarcodeInfoByDataTable(asked).Rows.Cast<DataRow>())["COM_NAMES"]);

        // The memo is stored trimmed.
        bf.UpdateRegMemoByRegID(regId, " 回执 ");
        Assert.Equal("回执", bf.GetTj_BarcodeByReg_id(regId).Rows[0]["memo"]);
    }

    [Fact]
    public void An_added_combo_prints_only_the_barcode_groups_that_hold_it()
    {
        var q = new QueryBF();
        int cid = NewClient("魏九");
        string barcode = Unique("C");
        int regId = Register(cid, barcode);
        // small is below 199900000, so big = small × 10 + 7 still fits an int (at most
        // 1999000007). big's digits start with small's: small 123456 gives big 1234567. The group
        // holds only big, so the empty result for small shows the whole combo id is matched, not a
        // leading part of it.
        int small = Ids.Draw(100000, 199900000), big = small * 10 + 7;
        q.execSql("insert into tc_com(com_id, com_name, com_price, pay_price) values (" + small + ", '尿常规', 10, 10)");
        q.execSql("insert into tc_com(com_id, com_name, com_price, pay_price) values (" + big + ", '血常规', 20, 20)");
        int gr = NewId();
        q.execSql("insert into cx_bar_group(bar_gr_id, bar_gr_name, \"key\", can_del) values (" + gr + ", '门诊管', '2', 2)");
        q.execSql("insert into cx_bar_gr_com(bar_gr_com_id, bar_gr_id, com_id) values (" + gr + ", " + gr + ", " + big + ")");
        string err = "";
        new AddandremoveitemBF().Insert("", "血常规", barcode, "admin", "1", 0, 0, 1, cid, regId, 1, 20, 0, big.ToString(), 1, "", 0, "", 1, ref err, 1, 1);
        new AddandremoveitemBF().Insert("", "尿常规", barcode, "admin", "1", 0, 0, 1, cid, regId, 1, 10, 0, small.ToString(), 1, "", 0, "", 1, ref err, 1, 1);
        var asked = new DataTable();
        asked.Columns.Add("barcode");
        asked.Rows.Add(barcode);
        var added = new DataTable();
        added.Columns.Add("com_id");
        added.Rows.Add(small);
        // GetBenCiAddBarcodeInfoByDataTable takes the barcodes and the combos added this time as
        // two one-column tables.
        Assert.Empty(new Tj_Barcode_InfoBF().GetBenCiAddBarcodeInfoByDataTable(asked, added).Rows);
    }

    [Fact]
    public void Origin_record_type_print_state_and_guide_back_state_lists_are_maintained()
    {
        string err = "";
        var ob = new Tj_originBF();
        // Can_del 1 lets this origin be deleted at the end. Its memo, place 4 and state name are
        // read back together as strings.
        var o = new Tj_originBE { Origin_name = Unique("电话"), Use_state_id = 1, Create_by = 1, Can_del = 1, Key = "DH" };
        ob.Insert(o, ref err, 1);
        o.Origin_id = Convert.ToInt32(ob.GetAll().Select("origin_name = '" + o.Origin_name + "'")[0]["origin_id"]);
        o.Memo = "来电"; o.Modify_by = 1;
        ob.UpDate(o, ref err, 1);
        Assert.True(ob.UpDatePlace(o.Origin_id, 4, 1));
        DataRow row = ob.GetDateByID(o.Origin_id).Rows[0];
        Assert.Equal(new[] { "来电", "4", "在用" }, new[] { row["memo"].ToString(), row["place"].ToString(), row["use_state_name"].ToString() });
        // Re-inserting the same name is refused. The delete that follows succeeds, and the id then
        // finds no row.
        ob.Insert(o, ref err, 1);
        Assert.Equal("名称已存在", err);
        err = "";
        ob.Delete(o, ref err, 1);
        Assert.Equal("", err);
        Assert.Empty(ob.GetDateByID(o.Origin_id).Rows);

        var rb = new Tj_record_typeBF();
        // With Can_del 0 the renamed record type updates, but the delete is refused.
        var r = new Tj_record_typeBE { Record_type_name = Unique("普通"), Use_state_id = 1, Create_by = 1, Can_del = 0 };
        rb.Insert(r, ref err, 1);
        r.Record_type_id = Convert.ToInt32(rb.GetAll().Select("record_type_name = '" + r.Record_type_name + "'")[0]["record_type_id"]);
        r.Record_type_name += "档"; r.Modify_by = 1;
        rb.UpDate(r, ref err, 1);
        Assert.Equal(r.Record_type_name, rb.GetDateByID(r.Record_type_id).Rows[0]["record_type_name"]);
        rb.Delete(r, ref err, 1);
        Assert.Equal("该记录不允许删除", err);

        err = "";
        var pb = new Tj_print_stateBF();
        // The print state has no place or delete step here. Its memo is the only field read back
        // after the update.
        var ps = new Tj_print_stateBE { Print_state_name = Unique("已打印"), Use_state_id = 1, Create_by = 1 };
        pb.Insert(ps, ref err, 1);
        ps.Print_state_id = Convert.ToInt32(pb.GetAll().Select("print_state_name = '" + ps.Print_state_name + "'")[0]["print_state_id"]);
        ps.Memo = "报告"; ps.Modify_by = 1;
        pb.UpDate(ps, ref err, 1);
        Assert.Equal("", err);
        Assert.Equal("报告", pb.GetDateByID(ps.Print_state_id).Rows[0]["memo"]);

        var gb = new Tj_guide_b_stateBF();
        var g = new Tj_guide_b_stateBE { Guide_back_state_name = Unique("已回收"), Use_state_id = 1, Create_by = 1 };
        gb.Insert(g, ref err, 1);
        g.Guide_back_state_id = Convert.ToInt32(gb.GetAll().Select("guide_back_state_name = '" + g.Guide_back_state_name + "'")[0]["guide_back_state_id"]);
        // UpDatePlace returns false for an id that matches no row. The guide-back state is deleted
        // once; the second delete reports 记录不存在.
        Assert.True(gb.UpDatePlace(g.Guide_back_state_id, 2, 1));
        Assert.False(gb.UpDatePlace(-1, 2, 1));
        gb.Delete(g, ref err, 1);
        Assert.Equal("", err);
        gb.Delete(g, ref err, 1);
        Assert.Equal("记录不存在", err);
    }

    [Fact]
    public void The_meal_at_the_check_up_is_recorded()
    {
        string barcode = Unique("M");
        int regId = Register(NewClient("朱九"), barcode);
        var bf = new Tj_Dining();
        // The same state id is passed to every reader. Before UpDateYongCanState, isDining is
        // false; the update returns "". Afterwards isDining, the reader by reg id and the reader
        // by barcode within today's span all find the record, and is_dining is 1.
        Assert.False(bf.isDining(57, barcode));
        Assert.Equal("", bf.UpDateYongCanState(barcode, 1));
        Assert.True(bf.isDining(57, barcode));
        DataRow row = bf.GetTJInfoByCheckState(57, regId).Rows[0];
        Assert.Equal(new[] { "用餐", "系统管理员", "朱九" }, new[] { row["CHECK_STATE_NAME"].ToString(), row["REAL_NAME"].ToString(), row["NAME"].ToString() });
        string d = DateTime.Now.ToString("yyyy-MM-dd");
        Assert.Single(bf.GetTJInfoByCheckState(57, barcode, d + " 00:00:00", d + " 23:59:59").Rows);
        // A span in the past finds nothing, and an unknown barcode makes the update return E0002.
        Assert.Empty(bf.GetTJInfoByCheckState(57, barcode, "2000-01-01 00:00:00", "2000-01-02 00:00:00").Rows);
        Assert.Equal(1, new QueryBF().GetInt("select is_dining from tj_regist where reg_id = " + regId));
        Assert.Equal("E0002", bf.UpDateYongCanState(Unique("none"), 1));
    }

    [Fact]
    public void The_guide_sheet_is_taken_back_and_its_unchecked_items_given_up()
    {
        var q = new QueryBF();
        string barcode = Unique("H");
        int regId = Register(NewClient("秦十"), barcode);
        // Eight ids: a lab root and a clinic root, a department under each, one item under the lab
        // department and two under the clinic one. com is the combo id that all three check items
        // carry as place.
        int lab = NewId(), labKs = NewId(), labItem = NewId(), clin = NewId(), ks = NewId(), item = NewId(), done = NewId(), com = NewId();
        q.execSql("insert into xm_item(item_id, item_name, father) values (" + lab + ", '实验室', null)");
        q.execSql("insert into xm_item(item_id, item_name, father) values (" + labKs + ", '生化室', " + lab + ")");
        q.execSql("insert into xm_item(item_id, item_name, father, window_type_id) values (" + labItem + ", '血糖', " + labKs + ", 1)");
        q.execSql("insert into xm_item(item_id, item_name, father) values (" + clin + ", '临床', null)");
        q.execSql("insert into xm_item(item_id, item_name, father) values (" + ks + ", '内科', " + clin + ")");
        q.execSql("insert into xm_item(item_id, item_name, father, window_type_id) values (" + item + ", '血压', " + ks + ", 1)");
        q.execSql("insert into xm_item(item_id, item_name, father, window_type_id) values (" + done + ", '心率', " + ks + ", 1)");
        // Node type 1 goes on both departments and all three items.
        foreach (int i in new[] { ks, labKs, item, done, labItem })
            q.execSql("insert into xm_item_node_type(xm_item_node_type_id, item_id, note_meaning_type_id) values (" + i + ", " + i + ", 1)");
        // The check items are written directly: 血压 unchecked, 心率 checked with result 72, and the
        // lab item 血糖 unchecked. The combo row is marked checked.
        q.execSql("insert into tj_check_item(check_item_id, reg_id, item_id, place, is_checked) values (" + item + ", " + regId + ", " + item + ", " + com + ", 0)");
        q.execSql("insert into tj_check_item(check_item_id, reg_id, item_id, place, is_checked, check_rusult) values (" + done + ", " + regId + ", " + done + ", " + com + ", 1, '72')");
        q.execSql("insert into tj_check_item(check_item_id, reg_id, item_id, place, is_checked) values (" + labItem + ", " + regId + ", " + labItem + ", " + com + ", 0)");
        q.execSql("insert into tj_person_meal(person_meal_id, reg_id, com_id, is_checked) values (" + com + ", " + regId + ", " + com + ", 1)");

        var bf = new GuideBackBF();
        // Only the unchecked clinic item is listed. The checked item and the item under the lab
        // root are left out.
        DataTable notChecked = bf.GetNotCheckItemByBarCode(barcode);
        Assert.Single(notChecked.Rows);
        Assert.Equal("血压", notChecked.Rows[0]["项目名称"]);
        // GiveUp writes 自动放弃 on the unchecked clinic item. It leaves the lab item not given up and
        // keeps the checked item's result.
        Assert.True(bf.GiveUp(barcode, true, true));
        DataTable items = q.GetTable("select item_id, check_rusult, is_giveup from tj_check_item where reg_id = " + regId + " order by check_item_id");
        Assert.Equal("自动放弃", items.Select("item_id = " + item)[0]["check_rusult"]);
        Assert.Equal(0m, items.Select("item_id = " + labItem)[0]["is_giveup"]);
        Assert.Equal("72", items.Select("item_id = " + done)[0]["check_rusult"]);

        // A new registration's guide sheet is out (state 1) until it is taken back; once back, items may not be changed.
        Assert.Single(new RegBF().GetGuideNotBackRegByBarCode(barcode).Rows);
        var desk = new QianTaiBF();
        Func<string> sheet = () => desk.GetAllReg().Select("预约单号 = '" + barcode + "'")[0]["指引单状态"].ToString();
        // A new registration's sheet reads 未回收 in GetAllReg.
        Assert.Equal("未回收", sheet());
        // Back(barcode, 1, 2) takes the sheet back. From then on, IsAddandRemoveItem refuses item
        // changes, and one wx_synchronous_data row of type 101 is written for the reg id.
        Assert.True(bf.Back(barcode, 1, 2));
        Assert.True(bf.isBacked(barcode));
        Assert.Empty(new RegBF().GetGuideNotBackRegByBarCode(barcode).Rows);
        Assert.Equal("指引单已回收,不能执行加减项操作！", desk.IsAddandRemoveItem(barcode, "登记", sheet()));
        Assert.Equal(1, q.GetInt("select count(*) from wx_synchronous_data where data_type_id = '101' and data_primary_key = '" + regId + "'"));
        // CancelBack also undoes the give-up, so no item keeps is_giveup 1. While the combo has
        // is_checked 1, the view reads 部分录入 and GiveUp_CheckState returns false. Once is_checked
        // is 0, it returns true and the view reads 弃检.
        Assert.True(bf.CancelBack(barcode, 1));
        Assert.False(bf.isBacked2(regId));
        Assert.Equal(0, q.GetInt("select count(*) from tj_check_item where is_giveup = 1 and reg_id = " + regId));
        Assert.Equal("部分录入", q.GetTable("select is_checked_china from v_tj_person_meal where person_meal_id = " + com).Rows[0][0]);
        Assert.False(bf.GiveUp_CheckState(regId));
        q.execSql("update tj_person_meal set is_checked = 0 where person_meal_id = " + com);
        Assert.True(bf.GiveUp_CheckState(regId));
        Assert.Equal("弃检", q.GetTable("select is_checked_china from v_tj_person_meal where person_meal_id = " + com).Rows[0][0]);

        // BlankOut voids the sheet, and the guide history then lists the take-back and the void,
        // in reg_time_id order.
        Assert.True(bf.BlankOut(barcode, 1));
        Assert.True(bf.isBlankOuted(barcode));
        // Taking the sheet back and making it void are logged in the guide history.
        Assert.Equal(new[] { "指引单回收", "作废" }, bf.GuideHistory(" and barcode = '" + barcode + "' order by reg_time_id").Rows.Cast<DataRow>().Select(r => r["状态"].ToString()));
        Assert.True(bf.CancelBlankOut(barcode, 1));
        // After the void is cancelled, the sheet is found in guide-back state 2. Back fails for a
        // barcode that was never registered.
        Assert.True(bf.Check_guide_b_state(barcode, 2));
        Assert.False(bf.Back(Unique("none"), 1, 2));
    }

    [Fact]
    public void The_front_desk_finds_registrations_by_state_and_cancels_a_sign_in()
    {
        string barcode = Unique("J");
        int cid = NewClient("尤一"), regId = Register(cid, barcode), g = NewId();
        // The client's group is a branch of a subsidiary of a holding group: 总团体 is the topmost.
        new QueryBF().execSql("insert into tt_groups(group_id, group_name, father) values (" + g + ", '分厂', " + (g + 1) + "), (" + (g + 1) + ", '二公司', " + (g + 2) + "), (" + (g + 2) + ", '集团', 0)");
        // The client's group is set through kh_client_info, which NewClient does not fill.
        new QueryBF().execSql("insert into kh_client_info(cid, group_id) values (" + cid + ", " + g + ")");
        var qt = new Tj_Query_QT();
        string d = qt.GetCurrentDate();
        Assert.Equal(DateTime.Now.ToString("yyyy-MM-dd"), d);
        // 操作员 shows the login name admin. 总团体 follows father links from 分厂 up to 集团, whose father
        // is 0.
        DataRow row = qt.GetAllRegStateByTime(1, d, d).Select("预约单号 = '" + barcode + "'")[0];
        Assert.Equal(new[] { "尤一", "admin", "集团" }, new[] { row["姓名"].ToString(), row["操作员"].ToString(), row["总团体"].ToString() });
        // A day in the past lists nothing.
        Assert.Empty(qt.GetAllRegStateByTime(1, "2000-01-01", "2000-01-01").Rows);
        Assert.Single(qt.GetCheckListByDate(d, d).Select("预约单号 = '" + barcode + "'"));
        string err = "";
        int cls = NewId();
        new QueryBF().execSql("insert into ka_client_class(client_class_id, class_name) values (" + cls + ", '金卡')");
        Assert.Equal("金卡", qt.GetAllClientClass().Select("client_class_id = " + cls)[0]["class_name"]);
        // GetTT_GR_GeRenName returns 个人 once a group of that name exists.
        new QueryBF().execSql("insert into tt_groups(group_id, group_name) values (" + NewId() + ", '个人')");
        Assert.Equal("个人", qt.GetTT_GR_GeRenName());

        int arrangeId = 0;
        DateTime day = new DateTime(2040, 1, 1).AddDays(Rnd.Next(3000));
        new Tj_arrangeBF().Insert(new Tj_arrangeBE { Use_state_id = 1, Create_by = 1, State_time = day.AddHours(8), End_time = day.AddHours(10) }, ref err, 1, ref arrangeId);
        new Tj_arrangeBF().UpDateTjRegistByTjArrange(regId, arrangeId, 1, ref err);
        string a = day.ToString("yyyy-MM-dd");
        Assert.Equal("尤一", qt.GetAllRegArrangeByTime(a, a).Select("体检号 = '" + barcode + "'")[0]["姓名"]);
        Assert.Empty(qt.GetAllRegArrangeByTime(day.AddDays(1).ToString("yyyy-MM-dd"), day.AddDays(1).ToString("yyyy-MM-dd")).Select("体检号 = '" + barcode + "'"));
        int item = NewId();
        new QueryBF().execSql("insert into xm_item(item_id, item_name) values (" + item + ", '身高')");
        new QueryBF().execSql("insert into xm_item_node_type(xm_item_node_type_id, item_id, note_meaning_type_id) values (" + item + ", " + item + ", 5)");
        // isShowItemNoteMeaning is true for the node type the item was given, 5, and false for 1.
        Assert.True(qt.isShowItemNoteMeaning(item, 5));
        Assert.False(qt.isShowItemNoteMeaning(item, 1));
        // The registration made with state 1 matches state 1, and does not match state 3.
        Assert.True(qt.Is_RegistByBarcodeAndStateID(barcode, 1));
        Assert.False(qt.Is_RegistByRegIDAndStateID(regId, 3));

        // With no combos there is nothing unpaid, so isPayAll is true. One meal row with is_pay 0
        // makes it false.
        Assert.True(qt.isPayAll(regId));
        new QueryBF().execSql("insert into tj_person_meal(person_meal_id, reg_id, com_id, is_pay) values (" + NewId() + ", " + regId + ", 1, 0)");
        Assert.False(qt.isPayAll(regId));

        new Tj_check_inBF().Insert(new Tj_check_inBE { Reg_id = regId, Barcode = barcode, Check_in_date = DateTime.Now, Create_by = 1 }, ref err, 1);
        new QueryBF().execSql("update tj_regist set auditing_state_id = 2 where reg_id = " + regId);
        // After check-in with auditing state 2, CancelSign returns 取消成功 and puts the auditing
        // state back to 1. A second call gets the already-cancelled message.
        Assert.Equal("取消成功", qt.CancelSign(barcode, 1));
        Assert.Equal(1, new QueryBF().GetInt("select auditing_state_id from tj_regist where reg_id = " + regId));
        Assert.Equal("此预约单号已经取消过签到，无需再次取消！", qt.CancelSign(barcode, 1));
        // An unknown department name throws MyException.
        Assert.Throws<MyException>(() => qt.GetItemIDByItemName(Unique("无此科")));
    }

    [Fact]
    public void The_next_confirmed_registration_is_held_for_one_summary_at_a_time()
    {
        // Four registrations. Only the first three are confirmed, so the fourth is never offered.
        string[] b = { Unique("Z"), Unique("Z"), Unique("Z"), Unique("Z") };
        int[] reg = new int[4];
        var fc = new Tj_finish_confirmBF();
        for (int i = 0; i < 4; i++)
        {
            reg[i] = Register(NewClient("许" + i), b[i]);
            if (i < 3) fc.Confirm(new Tj_finish_confirmBE { Reg_id = reg[i], Create_by = 1 });
        }
        string where = " and r.barcode in ('" + string.Join("','", b) + "')";
        // GetCanMainCheckBracode(where, mode, user) hands out a free confirmed barcode in order.
        // User 1 gets b0, user 2 gets b1, and user 1 asking again gets b0 back, so a held barcode
        // stays with its user. With mode 2 the hold is absent from MAIN_CHECK_CACHE; with mode 1,
        // user 9's b2 is there.
        Assert.Equal(b[0], fc.GetCanMainCheckBracode(where, 2, 1));
        Assert.Equal(b[1], fc.GetCanMainCheckBracode(where, 2, 2));
        Assert.Equal(b[0], fc.GetCanMainCheckBracode(where, 2, 1));
        Assert.False(fc.Reg_idIsInMAIN_CHECK_CACHE(reg[0]));
        Assert.Equal(b[2], fc.GetCanMainCheckBracode(where, 1, 9));
        Assert.True(fc.Reg_idIsInMAIN_CHECK_CACHE(reg[2]));
        // All three confirmed barcodes are held, so user 3 gets "". Once b0 has a zj_main_check
        // row it is no longer offered. User 1 then also gets "", because the other two are still
        // held.
        Assert.Equal("", fc.GetCanMainCheckBracode(where, 2, 3));
        new QueryBF().execSql("insert into zj_main_check(mc_id, reg_id) values (" + NewId() + ", " + reg[0] + ")");
        Assert.Equal("", fc.GetCanMainCheckBracode(where, 2, 1));
    }

    [Fact]
    public void A_checked_in_client_waits_for_the_finish_confirmation_until_confirmed()
    {
        var q = new QueryBF();
        int regId = Register(NewClient("核实甲"), Unique("F"));
        // The check-in row is written directly, using the reg id as its own id.
        q.execSql("insert into tj_check_in(tj_check_in_id, reg_id, check_in_date) values (" + regId + ", " + regId + ", sysdate)");
        // GetCheckFinishConfiromDataTable lists each waiting client's open departments with listagg (Oracle syntax): its view's row is read here.
        Assert.Equal("核实甲", q.GetTable("select name, 待检科室 from v_tj_checkin_zj t where t.reg_id = " + regId).Rows[0]["name"]);
        var fc = new Tj_finish_confirmBF();
        // After confirmation the registration no longer appears among those waiting.
        fc.Confirm(new Tj_finish_confirmBE { Reg_id = regId, Create_by = 1 });
        Assert.Empty(fc.GetCheckFinishConfiromDataTable(" and t.reg_id = " + regId).Rows);
    }

    [Fact]
    public void A_registration_is_moved_to_another_group_and_batch()
    {
        int regId = Register(NewClient("迁移甲"), Unique("G"));
        Assert.Equal("", new RegBF().UpdateRegGroupInfo(regId, 77, "新团体", 3));
        DataRow r = new QueryBF().GetTable("select reg_group_code, reg_group_name, reg_group_batch from tj_regist where reg_id = " + regId).Rows[0];
        // In column order, the group code comes back as the text "77" and the batch as decimal 3.
        Assert.Equal(new object[] { "77", "新团体", 3m }, r.ItemArray);
    }

    [Fact]
    public void A_recheck_is_marked_as_told_to_the_client()
    {
        int id = NewId(), regId = Register(NewClient("复查甲"), Unique("R"));
        new QueryBF().execSql("insert into zj_main_check(mc_id, reg_id) values (" + id + ", " + regId + ")");
        // The diagnosis asks for a recheck after 30 days. Its creator 1 reads as the worker name,
        // and its inform flag reads 否.
        new QueryBF().execSql("insert into zj_mc_diagnose(main_check_diagnose_id, mc_id, diagnose_result, is_countercheck, countercheck_days, create_by) values (" + id + ", " + id + ", '血脂偏高', 1, 30, 1)");
        var bf = new ReCheckBF();
        // ReCheck's own select adds the days to the diagnosis time (Oracle date arithmetic): its view's rows are read here.
        DataRow r = new QueryBF().GetTable("select name, sex_name, diagnose_result, worker_name, is_inform_name, countercheck_days from v_re_check where is_countercheck = 1 and main_check_diagnose_id = " + id).Rows[0];
        Assert.Equal(new object[] { "复查甲", "男", "血脂偏高", "系统管理员", "否", 30m }, r.ItemArray);
        // Parameter 179 has to hold a value. The recheck due-date test later replaces it with 10.
        Assert.NotEqual("", new Query_sys_para_lstBF().GetString("179"));
        // The two-argument Change_IsFromValue first returns false. After the three-argument call,
        // which stores 5 as modify_by, the two-argument call returns true. An unknown id returns
        // false.
        Assert.False(bf.Change_IsFromValue(id, 1));
        Assert.True(bf.Change_IsFromValue(id, 1, 5));
        Assert.True(bf.Change_IsFromValue(id, 1));
        Assert.Equal(5, new QueryBF().GetInt("select modify_by from zj_mc_diagnose where main_check_diagnose_id = " + id));
        Assert.False(bf.Change_IsFromValue(-1, 1, 5));
        // GetSysDate returns the database date as yyyy-MM-dd, which here equals today's local
        // date.
        Assert.Equal(DateTime.Now.ToString("yyyy-MM-dd"), bf.GetSysDate());
    }

    [Fact]
    public void A_recheck_falls_due_its_days_after_the_diagnosis()
    {
        int cid = NewClient("复查"), id = NewId(), regId = Register(cid, Unique("R"));
        var q = new QueryBF();
        // pym is set to FC plus the id, so ReCheckByPYM finds exactly this client, even when
        // looked up in lower case.
        q.execSql("update kh_client set pym = 'FC" + id + "' where cid = " + cid);
        q.execSql("insert into zj_main_check(mc_id, reg_id) values (" + id + ", " + regId + ")");
        q.execSql("insert into zj_mc_diagnose(main_check_diagnose_id, mc_id, diagnose_result, is_countercheck, countercheck_days, modify_time) values (" + id + ", " + id + ", '血脂偏高', 1, 30, to_date('2026-03-01', 'yyyy-mm-dd'))");
        var bf = new ReCheckBF();
        // The due date is modify_time plus countercheck_days, that is, 30 days after the
        // diagnosis.
        Assert.Equal("2026-03-31", bf.ReCheck(" and main_check_diagnose_id = " + id).Rows[0]["需要复查的日期"]);
        Assert.Equal("2026-03-31", bf.ReCheckByPYM("fc" + id).Rows[0]["需要复查的日期"]);
        // Parameter 179 is replaced with 10, so GetAutoEndDate gives today + 10. The change stays
        // for later tests.
        q.execSql("delete from jb_sys_para_lst where para_code = '179'");
        q.execSql("insert into jb_sys_para_lst(para_id, para_name, para_code, para_values) values (" + id + ", '自动复查天数', '179', '10')");
        Assert.Equal(DateTime.Today.AddDays(10).ToString("yyyy-MM-dd"), bf.GetAutoEndDate());
    }

    [Fact]
    public void The_front_desk_finds_and_changes_a_client_and_lists_todays_registrations()
    {
        var bf = new QianTaiBF();
        string code = Unique("L"), err = "", idc = Unique("3302");
        var k = new Kh_clientBE { Name = Unique("杨"), Birthday = new DateTime(1980, 1, 2), Sex_id = 1, Client_use_state_id = 1, Create_by = 1 };
        // The client is found by name and by identity card; both are unique to this run.
        int cid = bf.OpenAcount(k, new Kh_client_infoBE { Identity_card = idc, Address = "宁波" }, ref code, ref err, 1, "13900000000");
        Assert.Equal(code, bf.GetClentByName(k.Name).Rows[0]["客户编号"]);
        Assert.Equal(k.Name, bf.GetClentByIdentityCard(idc).Rows[0]["客户姓名"]);

        k.Cid = cid; k.Name += "改"; k.Birthday = new DateTime(1981, 3, 4); k.Modify_by = 1;
        // UpDate needs Cid and Modify_by on the bean. The name, birthday and address change and
        // are read back through GetClentByCid2. UpDate190925 also writes the passport.
        bf.UpDate(k, new Kh_client_infoBE { Identity_card = idc, Address = "温州" }, ref err, 1);
        Assert.Equal("", err);
        DataRow row = bf.GetClentByCid2(cid).Rows[0];
        Assert.Equal(new object[] { k.Name, k.Birthday, "温州" }, new[] { row["客户姓名"], row["出生日期"], row["地址"] });
        bf.UpDate190925(k, new Kh_client_infoBE { Identity_card = idc, Address = "温州", Passport = "G99" }, ref err, 1);
        Assert.Equal("G99", bf.GetClentByCid(cid).Rows[0]["passport"]);
        bf.UpDate(new Kh_clientBE { Cid = -1, Name = "无" }, new Kh_client_infoBE(), ref err, 1);
        Assert.Equal("记录不存在", err);

        // InsertOrUpdateMobile returns "" on success and E0002 for an unknown cid.
        Assert.Equal("", bf.InsertOrUpdateMobile(cid, "13700000000", 1));
        Assert.Equal("13700000000", bf.GetMobileByCId(cid));
        Assert.Equal("E0002", bf.InsertOrUpdateMobile(-1, "1", 1));
        // The name-and-mobile check finds this client. The overload that takes a cid leaves that
        // client out and finds none.
        Assert.True(bf.IsExitsSameNameAndMobile(k.Name, "13700000000"));
        Assert.False(bf.IsExitsSameNameAndMobile(cid, k.Name, "13700000000"));

        string barcode = Unique("L");
        int regId = 0; double discount = 0;
        // Registered with check_state_id 23, like the package test. GetTodayReg lists it as 登记.
        new Tj_registBF().Insert(new Tj_registBE { Cid = cid, Barcode = barcode, Check_state_id = 23, Trade_type_id = 1, Create_by = 1, Card_code = "" }, ref regId, ref discount, ref err, 1);
        int g = NewId();
        // A three-level group chain. 总团体 shows the top, 总厂.
        new QueryBF().execSql("insert into tt_groups(group_id, group_name, father) values (" + g + ", '车间', " + (g + 1) + "), (" + (g + 1) + ", '分厂', " + (g + 2) + "), (" + (g + 2) + ", '总厂', 0)");
        new QueryBF().execSql("update kh_client_info set group_id = " + g + " where cid = " + cid);
        DataRow today = bf.GetTodayReg().Select("预约单号 = '" + barcode + "'")[0];
        Assert.Equal(new[] { "登记", k.Name, "13700000000", "系统管理员", "总厂" }, new[] { today["记录类型"].ToString(), today["姓名"].ToString(), today["手机"].ToString(), today["登记人"].ToString(), today["总团体"].ToString() });
        Assert.Equal(barcode, bf.GetClentByBarCode(barcode).Rows[0]["预约编号"]);
        Assert.Equal("13700000000", bf.GetTodayReg_WorkStation(" and cid = " + cid).Rows[0]["手机"]);
        Assert.Equal("温州", bf.GetClentByCid(cid).Rows[0]["address"]);
        Assert.Equal(new[] { barcode, "总厂" }, new[] { bf.GetClentByBarCode(barcode, 0).Rows[0]["预约单号"].ToString(), bf.GetClentByBarCode(barcode, 0).Rows[0]["总团体"].ToString() });
        string tel = Unique("0574");
        // A contact of type 1 holds the phone number. GetClentByMobil finds it by the whole
        // number, and GetClentByTel by the number without its first two characters.
        new QueryBF().execSql("insert into kh_client_contact(client_contact_id, contact_type_id, cid, content) values (" + NewId() + ", 1, " + cid + ", '" + tel + "')");
        Assert.Equal(k.Name, bf.GetClentByMobil(tel).Rows[0]["客户姓名"]);
        Assert.Equal(tel, bf.GetClentByTel(tel.Substring(2)).Rows[0]["电话号码"]);
        Assert.Equal(new[] { barcode, "系统管理员" }, new[] { bf.GetRegByCid(cid).Rows[0]["barcode"].ToString(), bf.GetRegByCid(cid).Rows[0]["create_by_name"].ToString() });

        // updateRegAge takes the new age, then the old one. It returns "" and logs the change from
        // 44 to 45 together with the reg id.
        Assert.Equal("", bf.updateRegAge(regId, 45, 44, 1));
        Assert.Equal(45, new QueryBF().GetInt("select reg_age from tj_regist where reg_id = " + regId));
        Assert.Equal(1, new QueryBF().GetInt("select count(*) from jb_log where content_before_operate like '%登记号:" + regId + " 人员的年龄，由44修改为45'"));
    }

    [Fact]
    public void Items_may_not_be_changed_once_the_sheet_is_back_confirmed_booked_or_paid_off()
    {
        var bf = new QianTaiBF();
        string barcode = Unique("E");
        int regId = Register(NewClient("何二"), barcode);
        // The sheet state and record type come in as arguments. The checkout flag and the
        // confirmation are read from the database.
        Assert.Equal("", bf.IsAddandRemoveItem(barcode, "登记", "未回收"));
        Assert.Equal("指引单已回收,不能执行加减项操作！", bf.IsAddandRemoveItem(barcode, "登记", "已回收"));
        Assert.Equal("预约的记录不能执行加减项目操作！", bf.IsAddandRemoveItem(barcode, "预约", ""));
        new QueryBF().execSql("update tj_regist_state set is_checkout = 1 where reg_id = " + regId);
        Assert.Equal("此体检号所在的团体已经结账，不能执行加减项操作，请确定！", bf.IsAddandRemoveItem(barcode, "登记", ""));
        // At this call the checkout flag and the confirmation both hold, and the confirmation
        // message is returned, so that condition is checked first.
        new Tj_finish_confirmBF().Confirm(new Tj_finish_confirmBE { Reg_id = regId, Create_by = 1 });
        Assert.Equal("体检号已经体检确认,不能再加减项，请取消确认后再操作！", bf.IsAddandRemoveItem(barcode, "登记", ""));
    }

    [Fact]
    public void Blood_is_drawn_for_a_registrations_tubes_and_received_by_the_laboratory()
    {
        var q = new QueryBF();
        string barcode = Unique("X"), err = "";
        int cid = NewClient("施三"), regId = Register(cid, barcode);
        // Item kind 4 goes on the white-cell item. The setup also adds one tube colour, a blood
        // and a urine group type, and a barcode group with that tube and blood type holding the
        // combo.
        int com = NewCom("血常规", 20), item = NewId(), tube = NewId(), type = NewId(), pee = NewId(), gr = NewId();
        q.execSql("insert into xm_item(item_id, item_name, item_kind_id) values (" + item + ", '白细胞', 4)");
        q.execSql("insert into tc_com_detail(com_detail_id, com_id, item_id) values (" + item + ", " + com + ", " + item + ")");
        q.execSql("insert into cx_tube_clour_type(tube_clour_type_id, tube_clour_type_name) values (" + tube + ", '紫色')");
        q.execSql("insert into cx_bar_gr_type(bar_gr_type_id, bar_gr_type_name) values (" + type + ", '血液')");
        q.execSql("insert into cx_bar_gr_type(bar_gr_type_id, bar_gr_type_name) values (" + pee + ", '尿液')");
        q.execSql("insert into cx_bar_group(bar_gr_id, bar_gr_name, tube_clour_type_id, bar_gr_type_id, place) values (" + gr + ", '血常规管', " + tube + ", " + type + ", 1)");
        q.execSql("insert into cx_bar_gr_com(bar_gr_com_id, bar_gr_id, com_id) values (" + gr + ", " + gr + ", " + com + ")");
        // Adding the combo opens the registration's tube of its barcode group.
        new AddandremoveitemBF().Insert("", "血常规", barcode, "admin", "1", 0, 0, 1, cid, regId, 1, 20, 0, com.ToString(), 1, "", 0, "", 1, ref err, 1, 1);

        var bf = new Tj_CxBF();
        // The single tube row carries the group name, tube colour, combo names and its
        // REG_BAR_GR_ID, which becomes rbg for the blood record.
        DataRow row = Assert.Single(bf.GetCxRegBarGroupByBarcode(barcode, "").Rows.Cast<DataRow>());
        int rbg = Convert.ToInt32(row["REG_BAR_GR_ID"]);
        Assert.Equal(new[] { "血常规管", "紫色", "血常规", rbg.ToString() }, new[] { row["BAR_GR_NAME"].ToString(), row["TUBE_CLOUR_TYPE_NAME"].ToString(), row["COM_NAMES"].ToString(), row["REG_BAR_GR_ID"].ToString() });
        Assert.False(bf.IsHaveBloodRecord(barcode, ""));
        string d = DateTime.Now.ToString("yyyy-MM-dd");
        Assert.Equal("血常规", bf.GetCxqkByDate(d, d).Select("预约编号 = '" + barcode + "'")[0]["条码内容"]);
        // A blood record for the tube makes IsHaveBloodRecord and isBloodRecordByBarcode true; the
        // latter takes the reg id. A second record for the same tube is refused with 名称已存在.
        bf.Insert(new Cx_blood_recordBE { Reg_bar_gr_id = rbg, Use_state_id = 1 }, ref err, 1);
        Assert.Equal("", err);
        Assert.True(bf.IsHaveBloodRecord(barcode, ""));
        Assert.True(bf.isBloodRecordByBarcode(regId));
        int recId = Convert.ToInt32(bf.GetCxRecordAll(" and barcode = '" + barcode + "'").Rows[0]["BLOOD_REC_ID"]);
        bf.Insert(new Cx_blood_recordBE { Reg_bar_gr_id = rbg }, ref err, 1);
        Assert.Equal("名称已存在", err);

        // UpDateChouxue sets is_blood to 1. The pending list then shows the item as 未检 with a
        // 抽血时间. An unknown barcode returns E0002.
        Assert.Equal("", bf.UpDateChouxue(barcode, 1, 1));
        Assert.Equal(1, q.GetInt("select is_blood from tj_regist where reg_id = " + regId));
        DataRow wait = new QianTaiBF().GetNotCheckItemByRegID(" and reg_id = " + regId).Rows[0];
        Assert.Equal(new[] { "白细胞", "未检" }, new[] { wait["项目名称"].ToString(), wait["是否检验"].ToString() });
        Assert.NotEqual(DBNull.Value, wait["抽血时间"]);
        Assert.Equal("E0002", bf.UpDateChouxue(Unique("none"), 1, 1));
        err = "";
        // The two reg-time writers each add one row, one with check_state_id 60 and one with 58.
        bf.InsertCXToRegTime(barcode, ref err, 1);
        bf.InsertNiaoBianToRegTime(barcode, pee, ref err, 1);
        Assert.Equal("", err);
        Assert.Equal(new[] { 1, 1 }, new[] { q.GetInt("select count(*) from tj_reg_time where check_state_id = 60 and reg_id = " + regId), q.GetInt("select count(*) from tj_reg_time where check_state_id = 58 and reg_id = " + regId) });

        string batch = Unique("批");
        // The LIS receipt is keyed by Lisbarcode, and receiving it twice is refused. The batch
        // name is unique, so IsExtisBatchToday finds only this batch.
        var lis = new Cx_lis_blood_recordBE { Lisbarcode = rbg.ToString(), Barcode = barcode, Name = "检验科", Batch = batch, Content = "血常规" };
        bf.Insert_Cx_lis_blood_record(lis, ref err);
        Assert.Equal("", err);
        Assert.True(bf.IsExtisBatchToday(batch));
        bf.Insert_Cx_lis_blood_record(lis, ref err);
        Assert.Equal("已经接收过此标本信息！", err);
        err = "";
        byte[] sign = { 0x89, 0x50, 0x4E, 0x47 };
        // Insert_SignRecord stores two byte arrays and returns the sign id. Lisbarcode gets an "S"
        // added so the signed receipt is new rather than the refused duplicate; its SIGN_ID reads
        // back.
        int signId = bf.Insert_SignRecord(sign, sign, 1, "签收", ref err);
        lis.Lisbarcode += "S";
        bf.Insert_Cx_lis_blood_record_Sign(lis, signId, ref err);
        Assert.Equal("", err);
        Assert.Equal(sign, (byte[])bf.GetSignById(signId).Rows[0]["sign2"]);
        Assert.Equal(signId.ToString(), bf.GetCxLISRecordAll(" and lisbarcode = '" + lis.Lisbarcode + "'").Rows[0]["SIGN_ID"].ToString());

        err = "";
        // Deleting by Blood_rec_id clears the record. The second delete reports 记录不存在.
        bf.Delete(new Cx_blood_recordBE { Blood_rec_id = recId }, ref err, 1);
        Assert.False(bf.IsHaveBloodRecord(barcode, ""));
        bf.Delete(new Cx_blood_recordBE { Blood_rec_id = recId }, ref err, 1);
        Assert.Equal("记录不存在", err);
    }

    [Fact]
    public void The_auditing_states_are_changed_but_keep_their_names()
    {
        var bf = new Tj_auditing_stateBF();
        string err = "";
        Assert.Equal("未审核", bf.GetDateByID(1).Rows[0]["auditing_state_name"]);
        // The bean sets no name. After the update the name still reads 审核, while memo and
        // modify_by_name change.
        bf.UpDate(new Tj_auditing_stateBE { Auditing_state_id = 2, Modify_by = 1, Use_state_id = 1, Memo = "已签到", Place = 2, Is_show = 1 }, ref err, 1);
        Assert.Equal("", err);
        DataRow row = bf.GetAll().Select("auditing_state_id = 2")[0];
        Assert.Equal(new[] { "审核", "已签到", "系统管理员" }, new[] { row["auditing_state_name"].ToString(), row["memo"].ToString(), row["modify_by_name"].ToString() });
        Assert.True(bf.UpDatePlace(2, 2, 1));
        // An id of -1 matches no auditing state.
        bf.UpDate(new Tj_auditing_stateBE { Auditing_state_id = -1 }, ref err, 1);
        Assert.Equal("记录不存在", err);
    }

    [Fact]
    public void Checked_up_clients_without_a_main_check_are_listed_until_exported()
    {
        var bf = new QianTaiBF();
        string barcode = Unique("O"), err = "";
        string otherCode = Unique("O");
        int regId = Register(NewClient("吕四"), barcode), other = Register(NewClient("吕五"), otherCode);
        // A reg-time row with state 3 puts the first registration on the not-main-checked list.
        // The second registration has no such row and is not listed.
        new Tj_reg_timeBF().Insert(new Tj_reg_timeBE { Reg_id = regId, Create_by = 1, Check_state_id = 3 }, ref err, 1);
        Assert.Equal("吕四", bf.Get_NotCheckedMainList().Select("barcode = '" + barcode + "'")[0]["name"]);
        Assert.Empty(bf.Get_NotCheckedMainList().Select("barcode = '" + otherCode + "'"));
        // The ids are joined with the separator character after each one. Both are exported, which
        // takes the first off the list and leaves two rows in zj_notmaincheckedexport.
        Assert.Equal("", bf.InsertToNotMainCheckExport(regId + "セ" + other + "セ", 1, "提取标志", 2));
        Assert.Empty(bf.Get_NotCheckedMainList().Select("barcode = '" + barcode + "'"));
        Assert.Equal(2, new QueryBF().GetInt("select count(*) from zj_notmaincheckedexport where reg_id in (" + regId + ", " + other + ")"));
    }
}
