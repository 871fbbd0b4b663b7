/*
 * Exercises the occupational-health business classes against a live database. Tests build their
 * rows with raw SQL or entity inserts and use fresh ids and unique names so that runs don't
 * collide. Each test then checks what the read-back tables, summary rows and printed sheets
 * contain. Business methods report failures through a ref string, so tests reset it after each
 * expected failure. The guide-sheet tests share the helpers below, which build one booked group
 * client with a small tree of items and combos.
 */
using System;
using System.Data;
using System.Linq;
using CheckUpBE;
using CheckUpBF;
using Xunit;

public class OccupationalTests
{
    /// <summary>
    /// Appends the first six hex digits of a new GUID (format "N" has no hyphens), so a name such
    /// as 粉尘 becomes 粉尘 plus six random hex characters and repeated runs never clash on unique-name
    /// checks.
    /// </summary>
    static string Unique(string s) { return s + Guid.NewGuid().ToString("N").Substring(0, 6); }
    /// <summary>
    /// Tests also use the ids just above a drawn one (reg + 1 up to reg + 5) for related rows, so
    /// each drawn id stands for a small block.
    /// </summary>
    static int NewId() { return Ids.Draw(800000, 100000); }

    [Fact]
    public void Occupational_item_types_are_added_edited_and_deleted()
    {
        var bf = new JB_ZYYXZB_TYPE();
        // The name carries a single quote, so adding the type and finding it again by exact name
        // must both cope with a quote inside the value.
        string name = Unique("噪声'类");
        bf.Add(name, 1, 1);
        DataRow row = bf.GetDataByTypeName(name).Rows[0];
        int id = Convert.ToInt32(row["jb_zyyxzb_type_id"]);
        // For an add with both flags set to 1, the read-back row is expected to show readable
        // values rather than codes: 是 for the check state and admin for the worker.
        Assert.Equal("是", row["check_state_name"]);
        Assert.Equal("admin", row["worker_name"]);

        // After this edit the check state reads 否. The row drops out of GetDataTable but stays in
        // GetAll, so only GetDataTable filters on that state.
        bf.Edit(id, name, 5, 2, 1);
        Assert.Equal("否", bf.GetDataByID(id).Rows[0]["check_state_name"]);
        Assert.Empty(bf.GetDataTable().Select("jb_zyyxzb_type_id = " + id));
        Assert.Single(bf.GetAll().Select("jb_zyyxzb_type_id = " + id));

        bf.Del(id);
        // A lookup of a deleted id gives an empty table rather than an error.
        Assert.Equal(0, bf.GetDataByID(id).Rows.Count);
    }

    [Fact]
    public void Hazard_types_factors_and_contraindications_are_kept()
    {
        // Every call below reports its failure text through this ref string, and on success it is
        // expected to read "".
        string err = "";
        var types = new Tj_zyb_whystypeBF();
        var type = new Tj_zyb_whystypeBE { Whystype_name = Unique("粉尘"), Place = 1, Is_show = 1 };
        types.Insert(type, ref err, 1);
        Assert.Equal("", err);
        // The id is found again by the unique name and copied onto the entity, because the later
        // Delete call works from the entity.
        type.Tj_zyb_whystype_id = Convert.ToInt32(types.GetAll().Select("whystype_name = '" + type.Whystype_name + "'")[0]["tj_zyb_whystype_id"]);
        // GetAllTypeName gives its name column the caption 类型名称, so the filter has to use that
        // caption.
        Assert.Single(types.GetAllTypeName().Select("类型名称 = '" + type.Whystype_name + "'"));

        var factors = new Tj_zyb_whysBF();
        var f = new Tj_zyb_whysBE { Whys_no = "F01", Whys_name = Unique("矽尘"), Whys_type_id = type.Tj_zyb_whystype_id, Use_state_id = 1, Create_by = 1, Is_show = 1 };
        factors.Insert(f, ref err, 1);
        Assert.Equal("", err);
        DataRow fr = factors.GetAll().Select("whys_name = '" + f.Whys_name + "'")[0];
        // The factor row carries its type's name, which comes through Whys_type_id.
        Assert.Equal(type.Whystype_name, fr["whystype_name"]);
        f.Tj_zyb_whys_id = Convert.ToInt32(fr["tj_zyb_whys_id"]);
        f.Whys_no = "F02";
        // UpDate is keyed by the id copied onto the entity at the line above; without that id the
        // F02 change could not be checked by GetDateByID.
        factors.UpDate(f, ref err, 1);
        Assert.Equal("F02", factors.GetDateByID(f.Tj_zyb_whys_id).Rows[0]["whys_no"]);

        var zyjj = new Tj_zyb_zyjjBF();
        var j = new Tj_zyb_zyjjBE { Tj_zyb_whys_id = f.Tj_zyb_whys_id, Zyjj_name = "活动性肺结核", Place = 1, Is_show = 1 };
        zyjj.Insert(j, ref err, 1);
        // The second insert has the same factor and name, so it is refused with 名称已存在 and adds no
        // row; only one row is counted below.
        zyjj.Insert(j, ref err, 1);
        Assert.Equal("名称已存在", err);
        // err must be cleared here, or the success check after Delete would still see the
        // duplicate message.
        err = "";
        DataTable byFactor = zyjj.GetDateByWhysID(f.Tj_zyb_whys_id);
        Assert.Equal(1, byFactor.Rows.Count);
        j.Tj_zyb_zyjj_id = Convert.ToInt32(byFactor.Rows[0]["tj_zyb_zyjj_id"]);
        zyjj.Delete(j, ref err, 1);
        Assert.Equal("", err);
        Assert.Equal(0, zyjj.GetDateByID(j.Tj_zyb_zyjj_id).Rows.Count);

        // The type still has the factor from above attached, and the delete is expected to be
        // refused with 该记录不允许删除.
        types.Delete(type, ref err, 1);
        Assert.Equal("该记录不允许删除", err);
    }

    [Fact]
    public void A_registrations_hazards_contraindications_and_conclusions_are_recorded_and_summed_up()
    {
        var q = new QueryBF();
        // reg is used as the client id, the registration id and in the barcode. group serves as
        // both group id and batch id.
        int reg = NewId(), group = NewId(), whysType = NewId(), whys = NewId();
        // sex_id 2 is what the summary at the end counts as one female worker.
        q.execSql("insert into kh_client(cid, ccode, name, sex_id) values (" + reg + ", 'C" + reg + "', '张三', 2)");
        q.execSql("insert into tj_regist(reg_id, cid, barcode, create_time) values (" + reg + ", " + reg + ", 'B" + reg + "', add_months(sysdate, -1))");
        q.execSql("insert into tt_groups(group_id, group_name) values (" + group + ", '化工厂')");
        q.execSql("insert into tt_gr_batch(gr_batch_id, group_id) values (" + group + ", " + group + ")");
        q.execSql("insert into tt_gr_batchl_reg(gr_batch_id, reg_id) values (" + group + ", " + reg + ")");
        q.execSql("insert into kh_client_zyb(id, regid, check_type) values (" + reg + ", " + reg + ", 2)");
        Assert.True(new Tj_CxBF().upDateCheckState("B" + reg));  // registered a month ago, checked today
        // The type name is unique, and place 99 puts it after ordinary types.
        q.execSql("insert into tj_zyb_whystype(tj_zyb_whystype_id, whystype_name, is_show, place) values (" + whysType + ", '" + Unique("化学") + "', 1, 99)");
        q.execSql("insert into tj_zyb_whys(tj_zyb_whys_id, whys_name, whys_type_id) values (" + whys + ", '苯', " + whysType + ")");

        string err = "";
        var hazards = new Tj_zyb_wxys_resultBF();
        var h = new Tj_zyb_wxys_resultBE { Reg_id = reg, Whys_id = whys, Whys_name = "苯", Group_id = group, Creat_by = 1 };
        hazards.Insert(h, ref err, 1);
        // Adding the same hazard twice for one registration is refused, so GetWhysByRegid still
        // finds a single row.
        hazards.Insert(h, ref err, 1);
        Assert.Equal("名称已存在", err);
        err = "";
        Assert.Equal(1, hazards.GetWhysByRegid(reg).Rows.Count);

        new Tj_zyb_zyjj_resultBF().Insert(new Tj_zyb_zyjj_resultBE { Reg_id = reg, Check_date = DateTime.Today, Zyjj_name = "血液病", Whys_name = "苯", Group_id = group, Creat_by = 1 }, ref err, 1);
        var results = new Tj_zyb_resultBF();
        // Result type 2 is what the summary counts as a suspected occupational disease (1), while
        // the confirmed count stays 0.
        results.Insert(new Tj_zyb_resultBE { Reg_id = reg, Check_date = DateTime.Today, Zyb_result_type = 2, Zyb_result_name = "疑似苯中毒", Whys_id = whys, Group_id = group, Creat_by = 1 }, ref err, 1);
        Assert.Equal("", err);
        DataRow r = results.GetDateByReg_ID(reg).Rows[0];
        // The result row gets the factor name from Whys_id, not from a name stored on the result.
        Assert.Equal("苯", r["whys_name"]);

        string day = DateTime.Today.ToString("yyyy-MM-dd");
        // The method takes a start date and an end date as yyyy-MM-dd text, plus a raw SQL clause
        // that starts with " and ". The counts come back as text, so the asserts compare against
        // "1" and "0".
        DataRow sum = new ZYBBF().GetZYBHZResultByString(day, day, " and group_id = " + group).Rows[0];
        Assert.Equal("1", sum["检查人数"]);
        Assert.Equal("1", sum["检查女工数"]);
        Assert.Equal("1", sum["职业禁忌人数"]);
        Assert.Equal("1", sum["疑似职业病人数"]);
        Assert.Equal("0", sum["职业病人数"]);
        // A window with no checks still returns one summary row, whose count is "0", rather than
        // an empty table.
        Assert.Equal("0", new ZYBBF().GetZYBHZResultByString("2000-01-01", "2000-01-31", " and group_id = " + group).Rows[0]["职业禁忌人数"]);
        Assert.Single(new ZYBBF().GetZYBResultByString(" and reg_id = " + reg).Rows);

        hazards.Delete(h, ref err, 1);
        Assert.Equal("", err);
        // Deleting the same hazard a second time is reported as 记录不存在 instead of passing silently.
        hazards.Delete(h, ref err, 1);
        Assert.Equal("记录不存在", err);
    }

    [Fact]
    public void The_occupational_summary_counts_group_registrations_and_leaves_out_personal_ones()
    {
        var q = new QueryBF();
        // The check kind is reused as the summary filter, so only this test's two registrations
        // can match it.
        int id = NewId(), checkType = id;  // a check kind of this test's own
        string err = "";
        // Two clients are added, id and id + 1: the first is registered through a group and the
        // second personally.
        q.execSql("insert into kh_client(cid, ccode, name, sex_id) values (" + id + ", 'C" + id + "', '王二', 1), (" + (id + 1) + ", 'C" + (id + 1) + "', '刘三', 1)");
        q.execSql("insert into tt_groups(group_id, group_name) values (" + id + ", '冶炼厂')");
        q.execSql("insert into tt_gr_batch(gr_batch_id, group_id, grbatch) values (" + id + ", " + id + ", '1')");
        // Group registration of client id into group and batch id; checkType and the last argument
        // 5 are passed through with it.
        new Ins_tt_group_tj_registBF().InsertZhiyeClient(0, "", "", "操作员", 0m, 0m, 1m, id, id, "", 1, 1, "", "", 1m, "", 0, "", 0m, "", "", ref err, 1, checkType, 5);
        // Personal registration of client id + 1 under the same check kind, so that only how each
        // was registered tells them apart.
        new RegBF().PersonZhiyeReg("", "操作员", "", new Tj_registBE { Cid = id + 1, Barcode = "Z" + id, Check_state_id = 23, Trade_type_id = 1, Create_by = 1, Discount = 1, Card_code = "" },
            ref err, 1, "", 0, "", 0d, "", "", 0m, 0m, 1m, checkType, 3);
        Assert.Equal("", err);
        string day = DateTime.Today.ToString("yyyy-MM-dd");
        // Exactly one summary row comes back and it names the group, so the personal registration
        // produces no row of its own.
        DataRow sum = Assert.Single(new ZYBBF().GetZYBHZResultByString(day, day, " and check_type = " + checkType).Rows.Cast<DataRow>());
        Assert.Equal("冶炼厂", sum["group_name"]);
    }

    [Fact]
    public void Packages_are_linked_to_hazard_sets_and_check_kinds_are_listed()
    {
        var bf = new zybBF();
        int group = NewId();
        string err = "";
        // The hazard list is a semicolon-separated string stored as given.
        var link = new zyb_MealToHarmfulBE { GroupId = group, BatchId = 1, MealId = 7, Harmful_idList = "3;5", SexId = 1 };
        bf.Insert(link, ref err, 1);
        Assert.Equal("", err);
        bf.Insert(link, ref err, 1);
        Assert.Equal("名称已存在", err);
        // Matching uses the whole list string: "3;5" finds meal 7, returned as text "7", while "3"
        // alone finds nothing and gives "".
        Assert.Equal("7", bf.GetMealIdByHarmfulList(group, 1, 1, "3;5"));
        Assert.Equal("", bf.GetMealIdByHarmfulList(group, 1, 1, "3"));
        // The key runs group, batch, meal, sex, and the pair added above gives exactly one row.
        Assert.Equal(1, bf.GetHarmfulByKey(group, 1, 7, 1).Rows.Count);
        // The list of check kinds is expected to have 上岗前 as its first row.
        Assert.Equal("上岗前", new Tj_zybBF().GetAlljclb().Rows[0]["jclb_name"]);
    }

    [Fact]
    public void Occupational_registrations_are_kept_one_per_registration_and_printed()
    {
        var q = new QueryBF();
        var bf = new Kh_client_zybBF();
        int reg = NewId(), trade = NewId();
        q.execSql("insert into kh_client(cid, ccode, name) values (" + reg + ", 'C" + reg + "', '李四')");
        q.execSql("insert into tj_trade_type(trade_type_id, trade_type_name) values (" + trade + ", '职业病')");
        // Rows keyed ZYB are removed so that the lookup is expected to return the type just
        // inserted, and it must return the same id on a second call.
        q.execSql("delete from tj_trade_type where \"key\" = 'ZYB'");
        q.execSql("insert into tj_regist(reg_id, cid, trade_type_id) values (" + reg + ", " + reg + ", " + trade + ")");
        Assert.Equal(trade, bf.ExistZybType());
        Assert.Equal(trade, bf.ExistZybType());
        Assert.True(bf.IsZYB(reg));
        // xUnit's Throws needs the exact type, so a missing registration must raise a plain
        // Exception, not a subclass.
        Assert.Throws<Exception>(() => bf.IsZYB(-1));

        bf.AddOnly(new Kh_client_zybBE { Regid = reg, Check_type = 1, Taboo = "无" });
        var zyb = new Kh_client_zybBE { Regid = reg, Check_type = 2, Taboo = "高血压", Workertype = "" };
        // A second AddOnly for the same registration still leaves a single row, as the GetList
        // check below shows.
        bf.AddOnly(zyb);
        Assert.True(bf.Exist(reg));
        Assert.Single(bf.GetList<Kh_client_zybBE>("regid = " + reg));
        zyb.Remark = "无职业病史";
        // UpdateOnly matches the row by the entity's Regid; the remark read back by GetDataByRegId
        // proves the update reached it.
        bf.UpdateOnly(zyb);
        Assert.Equal("无职业病史", bf.GetDataByRegId(reg).Rows[0]["remark"]);

        int rel = NewId();
        // Print mappings under flag ZYB: one column takes the entity's Taboo value (C01), and one
        // takes a radio answer for key k plus rel (C02).
        q.execSql("insert into printrelation(id, flag, type, \"key\", relation) values (" + rel + ", 'ZYB', 'Kh_client_zybBE', 'TABOO', 'C01')");
        q.execSql("insert into printrelation(id, flag, type, \"key\", relation) values (" + (rel + 1) + ", 'ZYB', 'radio', 'k" + rel + "', 'C02')");
        q.execSql("insert into q_element(id, name) values ('e" + rel + "', '是')");
        // The stored answer points to element e plus rel, and the printed C02 is expected to show
        // that element's name, 是.
        q.execSql("insert into q_value(reg_id, item_key, value, place) values (" + reg + ", 'k" + rel + "', 'e" + rel + "', 1)");
        var user = new DataTable();
        // The caller's user table has columns UserInfo9 to UserInfo13 and one empty row.
        // GetZYBPrintData writes into it, and the remark is expected in UserInfo11.
        for (int i = 9; i <= 13; i++) user.Columns.Add("UserInfo" + i);
        user.Rows.Add(user.NewRow());
        DataRow printed = bf.GetZYBPrintData(reg, reg, user).Tables["zyb"].Rows[0];
        Assert.Equal("高血压", printed["C01"]);
        Assert.Equal("是", printed["C02"]);
        Assert.Equal("无职业病史", user.Rows[0]["UserInfo11"]);
        // Print fields pair a property name (Key) with its printed caption (Value).
        Assert.Contains(bf.GetPrintFields<Kh_client_zybBE>(), f => f.Key == "Taboo" && f.Value == "职业禁忌证");

        // DeleteByRegId returns the number of rows removed; exactly one row was kept for this
        // registration.
        Assert.Equal(1, bf.DeleteByRegId(reg));
        Assert.False(bf.Exist(reg));
        // Only the print mappings are removed; the other rows stay, kept apart from later runs by
        // their fresh ids.
        q.execSql("delete from printrelation where id in (" + rel + ", " + (rel + 1) + ")");
    }
    /// <summary>
    /// Shared by the helpers and the guide-sheet tests; the earlier tests declare their own local q
    /// instead.
    /// </summary>
    static readonly QueryBF q = new QueryBF();

    // Rows the database functions find by name (a department type, a combo type, the blood-draw combo): added once, their id read back.
    static int Named(string table, string idCol, string nameCol, string name)
    {
        // The insert runs only when no row has this name yet, so later calls add nothing and reuse
        // the first id. Reading min(idCol) gives one answer even if several rows share the name.
        q.execSql("insert into " + table + "(" + idCol + ", " + nameCol + ") select " + NewId() + ", '" + name + "' from dual where not exists (select 1 from " + table + " where " + nameCol + " = '" + name + "')");
        return q.GetInt("select min(" + idCol + ") from " + table + " where " + nameCol + " = '" + name + "'");
    }

    // A client of a group, registered and booked, with one clinical combo (内科检查: 心率 shown) and one
    // combo of a department the guide sheet does not show (外科检查); the combos come from the caller.
    static int GuideSheetClient(int reg, params string[] combos)
    {
        // Only the clinic id is needed below, but the physical and laboratory items must exist by
        // name as well.
        int clinic = Named("xm_item", "item_id", "item_name", "临床");
        Named("xm_item", "item_id", "item_name", "物理");
        Named("xm_item", "item_id", "item_name", "实验室");
        q.execSql("insert into tt_groups(group_id, group_name) values (" + reg + ", '化工厂')");
        q.execSql("insert into kh_client(cid, ccode, name, sex_id) values (" + reg + ", 'C" + reg + "', '张三', 1)");
        q.execSql("insert into kh_client_info(cid, group_id) values (" + reg + ", " + reg + ")");
        q.execSql("insert into kh_client_contact(client_contact_id, cid, contact_type_id, content) values (" + reg + ", " + reg + ", 1, '13900000001')");
        // Age 40, a package name and a booked start time, which the sheets show as UserAge,
        // UserTCType and UserTJDateExtension.
        q.execSql("insert into tj_regist(reg_id, cid, barcode, reg_age, meal_name, arrange_start_time) values (" + reg + ", " + reg + ", 'B" + reg + "', 40, '入职套餐', to_date('2026-12-20', 'yyyy-mm-dd'))");
        // The item tree is 内科 (with a location) and 外科 under 临床, with 心率 under 内科 and 皮肤 under 外科.
        q.execSql("insert into xm_item(item_id, item_name, father, position) values (" + reg + ", '内科', " + clinic + ", '二楼')");
        q.execSql("insert into xm_item(item_id, item_name, father) values (" + (reg + 1) + ", '心率', " + reg + ")");
        q.execSql("insert into xm_item(item_id, item_name, father) values (" + (reg + 2) + ", '外科', " + clinic + ")");
        q.execSql("insert into xm_item(item_id, item_name, father) values (" + (reg + 3) + ", '皮肤', " + (reg + 2) + ")");
        // Only 内科 and 心率 get node-type rows; 外科 and 皮肤 get none, and 外科检查 is expected to be left
        // off the sheet.
        q.execSql("insert into xm_item_node_type(xm_item_node_type_id, item_id, note_meaning_type_id) values (" + reg + ", " + reg + ", 5)");
        q.execSql("insert into xm_item_node_type(xm_item_node_type_id, item_id, note_meaning_type_id) values (" + (reg + 1) + ", " + (reg + 1) + ", 6)");
        // is_before_eat 0 is what the sheet shows as 餐后项目.
        q.execSql("insert into tc_com(com_id, com_name, is_before_eat) values (" + reg + ", '内科检查', 0)");
        q.execSql("insert into tc_com(com_id, com_name) values (" + (reg + 1) + ", '外科检查')");
        q.execSql("insert into tc_com_detail(com_detail_id, com_id, item_id) values (" + reg + ", " + reg + ", " + (reg + 1) + ")");
        q.execSql("insert into tc_com_detail(com_detail_id, com_id, item_id) values (" + (reg + 1) + ", " + (reg + 1) + ", " + (reg + 3) + ")");
        // 内科检查 is booked with is_checked 2, shown as 检中, and 外科检查 with 0.
        q.execSql("insert into tj_person_meal(person_meal_id, reg_id, com_id, is_checked) values (" + reg + ", " + reg + ", " + reg + ", 2)");
        q.execSql("insert into tj_person_meal(person_meal_id, reg_id, com_id, is_checked) values (" + (reg + 1) + ", " + reg + ", " + (reg + 1) + ", 0)");
        // Each further combo: "com_id:is_checked".
        for (int i = 0; i < combos.Length; i++)
        {
            // For example, "(reg + 2):0" adds person_meal reg + 2 for combo reg + 2 with state 0.
            // Further combos take the ids after that.
            string[] c = combos[i].Split(':');
            q.execSql("insert into tj_person_meal(person_meal_id, reg_id, com_id, is_checked) values (" + (reg + 2 + i) + ", " + reg + ", " + c[0] + ", " + c[1] + ")");
        }
        return reg;
    }

    static DataTable Para(int reg)
    {
        // One row of cid, regid and work name, the input the guide-sheet classes read the
        // registration and operator name from.
        var p = new DataTable();
        p.Columns.Add("cid"); p.Columns.Add("regid"); p.Columns.Add("workName");
        p.Rows.Add(reg, reg, "操作员甲");
        return p;
    }

    [Fact]
    public void Guide_sheet_gives_the_client_and_the_shown_combos_with_the_blood_tests_on_one_line()
    {
        int bloodType = Named("tc_com_type", "com_type_id", "com_type_name", "抽血项目");
        int draw = Named("tc_com", "com_id", "com_name", "抽血");
        int reg = NewId();
        q.execSql("insert into tc_com(com_id, com_name, com_type_id) values (" + (reg + 2) + ", '血常规', " + bloodType + ")");
        // 血常规 (state 0) and the draw combo (state 1) are expected to show as one blood line
        // reading 已检 at 采血处; that state matches the draw combo's 1, not 血常规's 0.
        GuideSheetClient(reg, (reg + 2) + ":0", draw + ":1");

        // The parameterless CreateZYDDataTable works through every row of Para.
        DataSet sheet = new Tj_Zyd_InfoBF(Para(reg), 1).CreateZYDDataTable();
        Assert.Equal("体检中心", sheet.Tables["Hospital"].Rows[0]["HospitalName"]);
        DataRow user = sheet.Tables["UserInfo"].Rows[0];
        Assert.Equal("张三", user["UserName"]);
        Assert.Equal("化工厂", user["UserSSGroupName"]);
        Assert.Equal("13900000001", user["UserMovePhone1"]);
        Assert.Equal("2026-12-20", user["UserTJDateExtension"]);
        Assert.Equal("入职套餐", user["UserTCType"]);
        Assert.Equal("操作员甲", user["Userinfo8"]);

        DataTable combos = sheet.Tables["Combination"];
        Assert.Equal(2, combos.Rows.Count);
        DataRow nk = combos.Rows[0];
        Assert.Equal("内科检查", nk["CombinationName"]);
        Assert.Equal("检中", nk["CombinationJerqueCue"]);
        Assert.Equal("二楼", nk["CombinationSSFacultyPlace"]);
        // Child items are listed inside parentheses, each followed by 、, so a single item 心率 gives
        // "(心率、)".
        Assert.Equal("(心率、)", nk["CombinationBHItem"]);
        // The type name comes from the top item 临床 with 检查 appended.
        Assert.Equal("临床检查", nk["CombinationTypeName3"]);
        Assert.Equal("餐后项目", nk["CombinationTypeName1"]);
        DataRow blood = combos.Rows[1];
        Assert.Equal("抽血项目( 血常规  )", blood["CombinationName"]);
        Assert.Equal("已检", blood["CombinationJerqueCue"]);
        Assert.Equal("采血处", blood["CombinationSSFacultyPlace"]);
    }

    [Fact]
    public void Guide_sheet_of_one_registration_takes_its_work_name_from_its_row_of_several()
    {
        int reg = NewId();
        GuideSheetClient(reg);
        DataTable p = Para(reg);
        DataRow other = p.NewRow();
        other.ItemArray = new object[] { reg + 5, reg + 5, "操作员乙" };
        // The other row goes first, so the sheet must pick the row whose regid matches and not
        // just the first row.
        p.Rows.InsertAt(other, 0);

        // This overload builds the sheet for one cid and regid only, so UserInfo has a single row.
        DataRow user = Assert.Single(new Tj_Zyd_InfoBF(p, 1).CreateZYDDataTable(reg, reg).Tables["UserInfo"].Rows.Cast<DataRow>());
        Assert.Equal("张三", user["UserName"]);
        Assert.Equal("操作员甲", user["Userinfo8"]);
    }

    [Fact]
    public void Occupational_guide_sheet_gives_the_check_kind_and_working_years_and_gathers_the_merged_combos_with_their_state()
    {
        // Combos of this type are expected to be gathered into one line that the type name heads.
        int merged = Named("tc_com_type", "com_type_id", "com_type_name", "合并显示");
        Named("tc_com_type", "com_type_id", "com_type_name", "抽血项目");
        int reg = NewId();
        // place 1 and 2 set the order of the names inside the merged line: 肺功能, then 纯音测听.
        q.execSql("insert into tc_com(com_id, com_name, com_type_id, place) values (" + (reg + 2) + ", '肺功能', " + merged + ", 1)");
        q.execSql("insert into tc_com(com_id, com_name, com_type_id, place) values (" + (reg + 3) + ", '纯音测听', " + merged + ", 2)");
        // The merged combos carry states 1 and 0, and their line is expected to read 检中.
        GuideSheetClient(reg, (reg + 2) + ":1", (reg + 3) + ":0");
        // Check type 2 and working age 5 come out as UserEvaluateType "2" and UserPrecontractDate
        // "5".
        q.execSql("insert into kh_client_zyb(id, regid, check_type, working_age) values (" + reg + ", " + reg + ", 2, 5)");

        DataSet sheet = new Tj_Zyd_Info_ZYBBF(Para(reg), 1).CreateZYDDataTable();
        DataRow user = sheet.Tables["UserInfo"].Rows[0];
        Assert.Equal("40", user["UserAge"]);
        Assert.Equal("2", user["UserEvaluateType"]);
        Assert.Equal("5", user["UserPrecontractDate"]);

        DataTable combos = sheet.Tables["Combination"];
        Assert.Equal(2, combos.Rows.Count);
        Assert.Equal("检中", combos.Rows[0]["CombinationJerqueCue"]);
        Assert.Equal("(心率、)", combos.Rows[0]["CombinationBHItem"]);
        Assert.Equal("合并显示( 肺功能 纯音测听  )", combos.Rows[1]["CombinationName"]);
        Assert.Equal("检中", combos.Rows[1]["CombinationJerqueCue"]);
        // The merged line's id is expected to be reg, the id the helper gives 内科检查 and its
        // booking, not reg + 2 or reg + 3.
        Assert.Equal(reg.ToString(), combos.Rows[1]["CombinationID"]);
    }
    [Fact]
    public void Guide_sheet_in_English_lists_English_item_names_and_keeps_a_private_blood_test_on_its_own_line()
    {
        int bloodType = Named("tc_com_type", "com_type_id", "com_type_name", "抽血项目");
        int reg = NewId();
        // A private blood test, before meals, with the English name CBC.
        q.execSql("insert into tc_com(com_id, com_name, com_type_id, is_private, is_before_eat, pro_name) values (" + (reg + 2) + ", '血常规', " + bloodType + ", 1, 1, 'CBC')");
        // State 3 is expected to show as 放弃.
        GuideSheetClient(reg, (reg + 2) + ":3");
        q.execSql("update xm_item set pro_name = 'Heart rate' where item_id = " + (reg + 1));

        // The third constructor argument switches to English: the Hospital table reads EN, and
        // child items use pro_name.
        DataSet sheet = new Tj_Zyd_InfoBF(Para(reg), 1, true).CreateZYDDataTable();
        Assert.Equal("EN", sheet.Tables["Hospital"].Rows[0]["CNOREN"]);
        DataTable combos = sheet.Tables["Combination"];
        // The private blood test keeps its own line under its own name instead of joining a blood
        // line.
        Assert.Equal(2, combos.Rows.Count);
        Assert.Equal("(Heart rate、)", combos.Select("CombinationName = '内科检查'")[0]["CombinationBHItem"]);
        DataRow blood = combos.Select("CombinationName = '血常规'")[0];
        Assert.Equal("private", blood["CombinationTypeName1"]);
        // The comparison is between boxed values, so Order1 must hold the integer 1, not the text
        // "1".
        Assert.Equal(1, blood["Order1"]);
        Assert.Equal("放弃", blood["CombinationJerqueCue"]);
        Assert.Equal("CBC", blood["CombinationNameEN"]);
    }

    [Fact]
    public void Labels_give_the_booked_time_span_and_health_certificates_their_dates_and_code()
    {
        int reg = NewId();
        GuideSheetClient(reg);
        q.execSql("update tj_regist set arrange_start_time = to_date('2026-12-20 08:00', 'yyyy-mm-dd hh24:mi'), arrange_end_time = to_date('2026-12-20 09:30', 'yyyy-mm-dd hh24:mi') where reg_id = " + reg);
        DataRow label = new Tj_Zyd_InfoBF(Para(reg), 1).CreateBQDataTable().Tables["UserInfo"].Rows[0];
        // The label shows the start date and time followed by a hyphen and the end time, formatted
        // yyyy-MM-dd HH:mm:ss-HH:mm:ss.
        Assert.Equal("2026-12-20 08:00:00-09:30:00", label["UserTJDateExtension"]);
        Assert.Equal("B" + reg, label["UserBarCode"]);

        var certs = new DataTable();
        // Certificate rows give registration, code and three dates. Issue date and expiry date are
        // expected in UserPrecontractDate and UserEnregisterDate; the first date is not checked.
        foreach (string c in new[] { "regid", "jkz_code", "jkz_pxrq", "jkz_fzrq", "jkz_sxrq" }) certs.Columns.Add(c);
        certs.Rows.Add(reg, "JKZ" + reg, "2026-12-01", "2026-12-15", "2027-12-14");
        // The parameterless instance still looks up the registration by regid, which gives it the
        // name and booked date.
        DataRow cert = new Tj_Zyd_InfoBF().CreateJKZDataTable(certs).Tables["UserInfo"].Rows[0];
        Assert.Equal("张三", cert["UserName"]);
        Assert.Equal("JKZ" + reg, cert["UserAssociatorID"]);
        Assert.Equal("2026-12-15", cert["UserPrecontractDate"]);
        Assert.Equal("2027-12-14", cert["UserEnregisterDate"]);
        Assert.Equal("2026-12-20", cert["UserTJDateExtension"]);
    }
}
