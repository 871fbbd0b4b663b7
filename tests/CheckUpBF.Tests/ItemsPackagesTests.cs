/*
 * Integration tests for the check-item, combo (tc_com), package (tc_meal), barcode-group,
 * worksheet and import business classes. Each test writes through a BF class and checks the result
 * through that class's getters, another screen's BF, or raw SQL via QueryBF. Most tests build on
 * two helpers: Item inserts a check item under a parent item id, with 0 making a department, and
 * Com saves a combo with its items through MealBF and returns its id. Refusals come back as a
 * message in a ref string argument or, for Item, as a thrown Exception.
 */
using System;
using System.Data;
using System.IO;
using System.Linq;
using CheckUpBE;
using CheckUpBF;
using Xunit;

public class ItemsPackagesTests
{
    /// <summary>
    /// Adds six hex digits from a fresh GUID, so rows created in different runs never match the
    /// same name-based lookup.
    /// </summary>
    static string Unique(string s) { return s + Guid.NewGuid().ToString("N").Substring(0, 6); }
    static readonly QueryBF Q = new QueryBF();
    /// <summary>
    /// Ids for rows the tests seed with raw SQL come from Ids.Draw with these bounds.
    /// </summary>
    static int NewId() { return Ids.Draw(100000, 800000); }

    static object Call(object o, string method, params object[] args)
    {
        // Uses the first public method whose name and parameter count match. Invoke copies a ref
        // argument's new value back into args, so callers read the error from args[1].
        var m = o.GetType().GetMethods().First(x => x.Name == method && x.GetParameters().Length == args.Length);
        object r = m.Invoke(o, args);
        return r;
    }

    // Insert, find by name, change, read back and delete one row of a master list, as its screen does.
    [Theory]
    [InlineData("Xm_item_kind", "item_kind")]
    [InlineData("Xm_note_type", "note_type")]
    [InlineData("Xm_result_type", "result_type")]
    [InlineData("Xm_window_type", "window_type")]
    [InlineData("Xm_right_key_type", "right_key_type")]
    [InlineData("Xm_check_result_state", "check_result_flag")]
    [InlineData("Tc_meal_type", "meal_type")]
    [InlineData("Tc_com_type", "com_type")]
    [InlineData("Cx_bar_rule_type", "bar_rule_type")]
    [InlineData("Cx_tube_clour_type", "tube_clour_type")]
    [InlineData("Cx_bar_gr_show_item", "bar_gr_show_item")]
    [InlineData("Tj_item_type", "item_type")]
    [InlineData("Xm_person", "person")]
    public void Master_lists_are_maintained(string cls, string stem)
    {
        var asm = typeof(Tc_mealBE).Assembly;
        object bf = Activator.CreateInstance(asm.GetType("CheckUpBF." + cls + "BF"));
        Type beT = asm.GetType("CheckUpBE." + cls + "BE");
        object be = Activator.CreateInstance(beT);
        // A property the class lacks is skipped rather than throwing, so one list of common fields
        // can be used for every class in the theory.
        Action<string, object> set = (p, v) => { var pi = beT.GetProperties().FirstOrDefault(x => x.Name.ToLower() == p); if (pi != null) pi.SetValue(be, v); };
        string name = Unique("列表");
        set(stem + "_name", name);
        // Sets each of these fields to 1 wherever the class has it.
        foreach (var p in new[] { "use_state_id", "create_by", "modify_by", "is_show", "can_del" }) set(p, 1);
        set("memo", "一");
        object[] args = { be, "", 1 };
        Call(bf, "Insert", args);
        Assert.Equal("", args[1]);
        // GetAll joins in the use-state name, and state 1 is expected to read "在用". Single
        // requires exactly one match for the unique name.
        DataRow row = ((DataTable)Call(bf, "GetAll")).Select(stem + "_name = '" + name + "'").Single();
        Assert.Equal("在用", row["use_state_name"]);
        // The id column is named from stem, e.g. "person" gives person_id.
        int id = Convert.ToInt32(row[stem + "_id"]);
        set(stem + "_id", id);
        set("memo", "二");
        // A new array starts the error empty again before UpDate runs.
        args = new object[] { be, "", 1 };
        Call(bf, "UpDate", args);
        Assert.Equal("", args[1]);
        Assert.Equal("二", ((DataTable)Call(bf, "GetDateByID", id)).Rows[0]["memo"]);
        // Classes without a Delete method stop after the update check.
        if (bf.GetType().GetMethod("Delete") == null) return;
        args = new object[] { be, "", 1 };
        Call(bf, "Delete", args);
        Assert.Equal("", args[1]);
        Assert.Equal(0, ((DataTable)Call(bf, "GetDateByID", id)).Rows.Count);
    }

    /// <summary>
    /// Father is the parent item id, with 0 used for a department. The value returned by Insert is
    /// the new item's id, and every test treats it that way.
    /// </summary>
    static int Item(string name, int father)
    {
        string err = "";
        return new Xm_itemBF().Insert(new Xm_itemBE { Item_name = name, Father = father, Note_type_id = 1, Use_state_id = 1, Create_by = 1, Price = 12.5m, Discount = 1m, Unit = "g/L" }, ref err, 1);
    }

    [Fact]
    public void Check_items_are_kept_under_their_department_with_pinyin_and_ancestors()
    {
        var bf = new Xm_itemBF();
        string dept = Unique("血液科"), err = "";
        // A department is an item with father 0. The check item is then placed under it.
        int ks = Item(dept, 0);
        int item = Item("血红蛋白" + dept, ks);
        Assert.Equal(12.5m, bf.GetDateByID(item).Rows[0]["price"]);
        Assert.Equal(item, Convert.ToInt32(bf.Getxm_itemByKsNameid(ks).Rows[0]["item_id"]));
        // GetItemfatherLst returns the comma-joined chain from department to item. A second
        // argument of 1 looks the item up by its name.
        Assert.Equal(ks + "," + item, bf.GetItemfatherLst("血红蛋白" + dept, 1));
        // With 0 the lookup is by pinyin code, which joins the initials of the item and department
        // names plus the upper-cased suffix: for dept "血液科a1b2c3" it is "XHDBXYKA1B2C3".
        Assert.Equal(ks + "," + item, bf.GetItemfatherLst("XHDBXYK" + dept.Substring(3).ToUpper(), 0));

        var be = new Xm_itemBE { Item_id = item, Item_name = "血红蛋白改", Father = ks, Use_state_id = 1, Modify_by = 1, Price = 15m, Discount = 1m };
        bf.UpDate(be, ref err, 1);
        Assert.Equal("", err);
        // The update recomputes pym from the new name "血红蛋白改".
        Assert.Equal("XHDBG", bf.GetItemByID(item).Rows[0]["pym"]);
        // Another item of that name in the same department is refused.
        Assert.Throws<Exception>(() => Item("血红蛋白改", ks));
        // The same name is accepted under a different department, so names need only be unique
        // among items with the same father.
        Assert.True(Item("血红蛋白改", Item(Unique("另科"), 0)) > 0);

        bf.Delete(be, ref err, 1);
        Assert.Equal(0, bf.GetDateByID(item).Rows.Count);
    }

    [Fact]
    public void An_item_carries_lis_codes_equipment_expressions_discounts_note_meanings_and_ranges()
    {
        int item = Item(Unique("白细胞"), 0);
        string err = "";
        int lisId = NewId();
        new Xm_item_lisBF().Insert(new Xm_item_lisBE { Item_id = item, Lis_id = lisId, Use_state_id = 1, Create_by = 1, Is_show = 1, interface_type = "LIS", interface_code = "WBC" }, ref err, 1);
        // The LIS code rows of the item are read through GetDateByItem_ID.
        DataRow lis = ((DataTable)new Xm_item_lisBF().GetDateByItem_ID(item)).Rows[0];
        Assert.Equal("WBC", lis["interface_code"]);
        // A LIS code another item holds is refused, naming that item.
        int item2 = Item(Unique("红细胞"), 0);
        // item2 reuses the LIS id of the first item, so Insert refuses it. The message ends with
        // "项目:" and the name of the item that holds the code.
        new Xm_item_lisBF().Insert(new Xm_item_lisBE { Item_id = item2, Lis_id = lisId, Use_state_id = 1 }, ref err, 1);
        Assert.EndsWith("项目:" + new Xm_itemBF().GetDateByID(item).Rows[0]["item_name"], err);
        // err is cleared so the later check covers only the inserts that follow.
        err = "";
        // One instrument serves several items.
        foreach (int i in new[] { item, item2 })
            new Xm_item_equipmentBF().Insert(new Xm_item_equipmentBE { Item_id = i, E_code = "E1", E_name = "血球仪", Use_state_id = 1, Create_by = 1 }, ref err, 1);
        // Both items were given the same instrument code E1, and each keeps its own link to it.
        Assert.Equal("血球仪", new Xm_item_equipmentBF().GetDateByItem_id(item2).Rows[0]["e_name"]);
        new Xm_item_expressionsBF().Insert(new Xm_item_expressionsBE { Item_id = item, Expressions = "[1]+[2]", Use_state_id = 1, Create_by = 1 }, ref err, 1);
        // The expressions are read through GetAll and filtered down to this item.
        Assert.Single(new Xm_item_expressionsBF().GetAll().Select("item_id = " + item));
        // The discount is valid from today until nine days from now.
        new Xm_item_discontBF().Insert(new Xm_item_discontBE { Item_id = item, Discount = 0.8m, Start_time = DateTime.Today, End_time = DateTime.Today.AddDays(9), Use_state_id = 1, Create_by = 1 }, ref err, 1);
        Assert.Equal(0.8m, ((DataTable)new Xm_item_discontBF().GetDateByItem_ID(item)).Rows[0]["discount"]);
        new Xm_item_node_typeBF().Insert(new Xm_item_node_typeBE { Item_id = item, Note_meaning_type_id = 2, Create_by = 1 }, ref err, 1);
        Assert.Equal(2m, new Xm_item_node_typeBF().GetDateByItemID(item).Rows[0]["note_meaning_type_id"]);
        // A single check after the equipment, expression, discount and note-meaning inserts.
        Assert.Equal("", err);

        // The person category sets a sex and an age band of 18 to 60. Its id is then read back by
        // its unique name.
        var person = new Xm_personBE { Person_name = Unique("成年男"), Sex = "男", Age_down = 18, Age_up = 60, Use_state_id = 1, Create_by = 1 };
        new Xm_personBF().Insert(person, ref err, 1);
        int pid = Convert.ToInt32(new Xm_personBF().GetAll().Select("person_name = '" + person.Person_name + "'")[0]["person_id"]);
        new Xm_rangeBF().Insert(new Xm_rangeBE { Person_id = pid, Item_id = item, Ck_down = 4m, Ck_up = 10m, Use_state_id = 1, Create_by = 1 }, ref err, 1);
        // The range row joins in the person category's name, which is checked on the next lines.
        DataRow range = new Xm_rangeBF().GetDateByPersonIDAndItemID(pid, item).Rows[0];
        Assert.Equal(10m, range["ck_up"]);
        Assert.Equal(person.Person_name, range["person_name"]);
        Assert.Equal("", err);
    }

    [Fact]
    public void Department_summaries_are_linked_to_result_descriptions()
    {
        // The summary is attached to the department, while the result description belongs to the
        // item under it.
        int ks = Item(Unique("内科"), 0), item = Item(Unique("心率"), ks);
        string err = "";
        var bf = new Xm_summaryBF();
        // Insert returns the new summary id. It is kept as a string here to compare with
        // summary_id.ToString().
        string id = "" + bf.Insert(new Xm_summaryBE { Item_id = ks, Content = "心动过速", Use_state_id = 1, Create_by = 1, Check_result_flag_id = 1 }, ref err, 1);
        Assert.Equal("", err);
        DataRow row = bf.GetXM_SummaryByKSNameID(ks).Rows[0];
        Assert.Equal(id, row["summary_id"].ToString());
        // A prefix of the pinyin initials finds the summary: "XD" matches "XDGS", the initials of
        // 心动过速.
        Assert.Equal("XDGS", bf.GetXM_SummaryByITEM_IDAndPym(ks, "XD").Rows[0]["pym"]);

        int disc = NewId();
        // A result description for the item is seeded directly so that it can be linked to the
        // summary.
        Q.execSql("insert into xm_result_disc(result_disc_id, item_id, result, describe) values (" + disc + ", " + item + ", '偏快', '心率偏快')");
        var links = new[] { new Xm_summary_resultBE { M_ks_summary_id = Convert.ToInt32(id), Result_disct_id = disc, Use_state_id = 1, Create_by = 1 } };
        new Xm_summary_resultBF().Insert(Convert.ToInt32(id), links, ref err, 1);
        // Saving the links again replaces them.
        new Xm_summary_resultBF().Insert(Convert.ToInt32(id), links, ref err, 1);
        Assert.Equal("", err);
        // After two saves of the same links only one row is left.
        Assert.Single(new Xm_summary_resultBF().GetDateByXm_Summary_Id(Convert.ToInt32(id)).Rows);
        DataRow link = new Xm_summary_resultBF().GetDateByXm_Summary_Id(Convert.ToInt32(id)).Rows[0];
        Assert.Equal("心动过速", link["content"]);
        Assert.Equal("心率偏快", link["describe"]);
        // The link row reports the department id that owns the summary.
        Assert.Equal(ks, Convert.ToInt32(link["ksnameid"]));
    }

    [Fact]
    public void Result_descriptions_and_worker_templates_are_kept_per_item()
    {
        int ks = Item(Unique("外科"), 0), item = Item(Unique("甲状腺"), ks);
        string err = "";
        var bf = new Xm_result_discBF();
        var be = new Xm_result_discBE { Item_id = item, Result = "结节", Describe = "甲状腺结节", Check_result_flag_id = 1, Use_state_id = 1, Create_by = 1, Can_del = 1, IS_ZYYXZB = 1, AGE_DOWN = 18 };
        // Insert returns the new description id, which the update and delete below need.
        be.Result_disc_id = bf.Insert(be, ref err, 1);
        Assert.Equal("", err);
        // Get_xm_resultByKsNameid lists the descriptions of all items under the department.
        DataRow row = bf.Get_xm_resultByKsNameid(ks).Rows[0];
        Assert.Equal("甲状腺结节", row["describe"]);
        Assert.Equal("是", row["is_zyyxzb_name"]);
        Assert.Equal(18m, row["age_down"]);
        // The department's result entry finds a result by the pinyin initials of the result.
        var check = new Tj_ClientCheckBF();
        // The search key is the lower-case pinyin initials of the result: "jj" for 结节. Single
        // requires exactly one match.
        Assert.Equal("甲状腺结节", check.GetRdiscByKsNameidAndPYM("jj", ks).Rows.Cast<DataRow>().Single()["describe"]);
        be.Result = "多发结节"; be.Describe = "甲状腺多发结节"; be.Modify_by = 1;
        bf.UpDate(be, ref err, 1);
        Assert.Equal("甲状腺多发结节", bf.Get_xm_resultByResult_disc_id(be.Result_disc_id).Rows[0]["describe"]);
        // After the update the old key no longer applies, and "dfjj" for 多发结节 finds the row.
        Assert.Single(check.GetRdiscByKsNameidAndPYM("dfjj", ks).Rows.Cast<DataRow>());
        bf.Delete(be, ref err, 1);
        // Once deleted, the item has no descriptions left.
        Assert.Equal(0, bf.Get_xm_resultByItemid(item).Rows.Count);
        Assert.Equal("", err);

        int worker = NewId();
        var wk = new Xm_wk_result_discBE { Item_id = item, Worker_id = worker, Result = "囊肿", Describe = "甲状腺囊肿", Use_state_id = 1, Create_by = 1 };
        // A worker's own template for the item. Insert returns its id, which is linked to the
        // worker's summary below.
        int wkDisc = new Xm_wk_result_discBF().Insert(wk, ref err, 1);
        Assert.Equal("甲状腺囊肿", new Xm_wk_result_discBF().Getwk_result_discByWorkid(worker, item).Rows[0]["describe"]);
        // The overload that takes a worker id finds that worker's template: "nz" for 囊肿.
        Assert.Equal("甲状腺囊肿", check.GetRdiscByKsNameidAndPYM(worker, "nz", ks).Rows.Cast<DataRow>().Single()["describe"]);
        int wkSum = new Xm_wk_summaryBF().Insert(new Xm_wk_summaryBE { Item_id = ks, Worker_id = worker, Creat_by = 1, Content = "甲状腺囊肿，随访", Use_state_id = 1 }, ref err, 1);
        Assert.Equal("甲状腺囊肿，随访", new Xm_wk_summaryBF().GetXM_SummaryByWorkID(worker).Rows[0]["content"]);
        // As with department summaries, the links are saved as an array under the summary id.
        new Xm_wk_summary_reslutBF().Insert(wkSum, new[] { new Xm_wk_summary_reslutBE { Worker_id = worker, Worker_ks_summary_id = wkSum, Worker_result_disc_id = wkDisc, Use_state_id = 1, Create_by = 1 } }, ref err, 1);
        DataRow link = new Xm_wk_summary_reslutBF().GetDateByKsSummaryID(wkSum).Rows[0];
        Assert.Equal("甲状腺囊肿", link["describe"]);
        Assert.Equal("", err);
        // This Delete takes the summary id and the user before the error argument. A negated id
        // matches nothing.
        new Xm_wk_summary_reslutBF().Delete(-wkSum, 1, ref err);
        Assert.Equal("记录不存在", err);
    }

    /// <summary>
    /// The item ids are passed as a comma-joined string with their count: items a and b give "a,b"
    /// and 2, while none give "" and 0 and make a combo without items.
    /// </summary>
    static int Com(string name, string code, params int[] items)
    {
        string err = "";
        new MealBF().InsertComAndDetail(new Tc_comBE { Com_name = name, Com_Code = code, Com_type_id = 1, Use_state_id = 1, Is_show = 1, Can_del = 1, Com_price = 40m, Pay_price = 36m, Discount = 0.9m }, ref err, 1, string.Join(",", items), items.Length);
        Assert.Equal("", err);
        // The new combo's id is read back by its unique name.
        return Convert.ToInt32(new MealBF().GetComViewAllByName(name).Rows[0]["com_id"]);
    }

    [Fact]
    public void Combos_are_kept_with_their_items_and_packages_with_their_combos()
    {
        var meal = new MealBF();
        string err = "", code = Unique("C");
        int a = Item(Unique("谷丙转氨酶"), 0), b = Item(Unique("谷草转氨酶"), 0);
        // com has a code and com2 has none, so giving com2 the code of com must be refused.
        int com = Com(Unique("肝功能"), code, a, b), com2 = Com(Unique("血脂"), null, b);
        Assert.Equal(2, meal.GetItemByComID(com).Rows.Count);

        var be = new Tc_comBE { Com_id = com2, Com_name = Unique("血脂四项"), Com_Code = code, Use_state_id = 1, Modify_by = 1 };
        meal.UpDateComAndDetail(be, ref err, 1, a + "," + b, 2);
        // The update was refused because another combo already holds the code.
        Assert.Equal("组合编码不能重复，请确认!", err);
        // With a fresh code and the extra flags set, the same update goes through.
        err = ""; be.Com_Code = Unique("D"); be.Applysex = 2; be.m_price = 33m; be.is_web = 1; be.Is_Private = 1; be.Is_BarCodePrint = 1;
        meal.UpDateComAndDetail(be, ref err, 1, a + "," + b, 2);
        Assert.Equal(2, meal.GetItemByComID(com2).Rows.Count);
        DataRow c = Q.GetTable("select pym, applysex, m_price, is_web, com_code, is_private, is_barcodeprint from tc_com where com_id = " + com2).Rows[0];
        // Skip(1) drops pym, which is checked separately. The other columns come back in the order
        // selected.
        Assert.Equal(new object[] { 2m, 33m, 1m, be.Com_Code, 1m, 1m }, c.ItemArray.Skip(1).ToArray());
        // The pinyin of the new name "血脂四项" starts with "XZSX". StartsWith leaves room for
        // anything added after it.
        Assert.StartsWith("XZSX", c["pym"].ToString());

        var m = new Tc_mealBE { Meal_name = Unique("入职套餐"), Meal_Code = Unique("M"), Meal_type_id = 1, Use_state_id = 1, Create_by = 1, Price = 76m, S_price = 70m, Discount = 1m };
        // The combo ids and the per-combo price lists line up by position: com gets pay price 30,
        // price 40 and discount 0.75, while com2 gets 34, 40 and 0.85.
        meal.InsertMealAndMealCom(m, ref err, 1, com + "," + com2, 2, "30,34", "40,40", "", "0.75,0.85", 1m);
        Assert.Equal("", err);
        // The package id is read back by its unique name from the full package view.
        m.Meal_id = Convert.ToInt32(meal.GetMealViewAll().Select("meal_name = '" + m.Meal_name + "'")[0]["meal_id"]);
        DataTable coms = meal.GetComByMealID(m.Meal_id);
        Assert.Equal(30m, coms.Select("com_id = " + com)[0]["pay_price"]);
        // The front desk registering the package lists its combos at the package's prices.
        DataRow atDesk = new RegBF().GetComByMealID(m.Meal_id).Select("com_id = " + com2)[0];
        Assert.Equal(new object[] { 34m, 40m, 0.85m }, new[] { atDesk["pay_price"], atDesk["com_price"], atDesk["discount"] });
        // One row per item of the combo: com2 now holds a and b, so there are two rows.
        Assert.Equal(2, meal.GetComAndItemByMealID(m.Meal_id).Select("com_id = " + com2).Length);

        // CopyMeal returns "" on success. The copy is named after the original with "_复制" appended
        // and keeps both combos.
        Assert.Equal("", meal.CopyMeal(m.Meal_id, 1));
        Assert.Equal(2, meal.GetComByMealID(Convert.ToInt32(meal.GetMealViewAll().Select("meal_name = '" + m.Meal_name + "_复制'")[0]["meal_id"])).Rows.Count);

        m.Modify_by = 1; m.IS_RECOMMEND = 1; m.Age_Start = 18; m.Age_End = 60;
        // Saving with only com2 in the combo list leaves the package with that one combo.
        meal.UpDateMealAndMealCom(m, ref err, 1, com2.ToString(), 1);
        Assert.Single(meal.GetComByMealID(m.Meal_id).Rows.Cast<DataRow>());
        string cols = "select is_recommend, meal_code, age_start, age_end, trade_type_id, free_quota, booking_date from tc_meal where meal_id = " + m.Meal_id;
        // Only the first four columns are compared, because the shorter overload is not relied on
        // for the rest.
        Assert.Equal(new object[] { 1m, m.Meal_Code, 18m, 60m }, Q.GetTable(cols).Rows[0].ItemArray.Take(4).ToArray());
        m.TRADE_TYPE_ID = 3; m.Free_Quota = 100m; m.booking_date = "2025-03-04";
        // The longer overload also saves trade type, free quota and booking date. The date comes
        // back as the same string.
        meal.UpDateMealAndMealCom(m, ref err, 1, com2.ToString(), 1, "", "", "", "", 1m);
        Assert.Equal(new object[] { 1m, m.Meal_Code, 18m, 60m, 3m, 100m, "2025-03-04" }, Q.GetTable(cols).Rows[0].ItemArray);
        meal.DeleteMealAndMealCom(m, ref err, 1);
        Assert.Equal(0, meal.GetMealViewAllByID(m.Meal_id).Rows.Count);
        // Deleting the combo also removes its item rows.
        meal.DeleteComAndDetail(new Tc_comBE { Com_id = com }, ref err, 1);
        Assert.Equal(0, meal.GetItemByComID(com).Rows.Count);
        Assert.Equal("", err);
    }

    [Fact]
    public void Combo_groups_unions_and_links_list_their_combos()
    {
        string err = "";
        // Combos with no items are enough to test grouping.
        int c1 = Com(Unique("胸片"), null), c2 = Com(Unique("胸部CT"), null);
        var g = new Tc_com_groupBE { Tc_com_group_name = Unique("互斥组"), Use_state_id = 1, Create_by = 1 };
        // Insert returns the new group's id.
        int gid = Convert.ToInt32(new Tc_com_groupBF().Insert(g, ref err, 1));
        // The detail UpDate takes the group's member combos as a comma-joined string.
        new Tc_com_group_detailBF().UpDate(new Tc_com_group_detailBE { Tc_com_group_id = gid, Com_id_str = c1 + "," + c2, Create_by = 1 }, ref err, 1);
        Assert.Equal(2, new Tc_com_group_detailBF().GetDataByID_LW(gid).Rows.Count);
        // The mutually exclusive list for c1 gives the other member of its group, c2, in the first
        // column.
        Assert.Equal(c2, Convert.ToInt32(new Tc_com_group_detailBF().GetHuChiComList(c1).Rows[0][0]));

        var u = new Tc_com_unionBE { Tc_com_union_name = Unique("联合组"), Use_state_id = 1, Create_by = 1 };
        int uid = Convert.ToInt32(new Tc_com_unionBF().Insert(u, ref err, 1));
        new Tc_com_union_detailBF().UpDate(new Tc_com_union_detailBE { Tc_com_union_id = uid, Com_id_str = c2.ToString(), Create_by = 1 }, ref err, 1);
        Assert.Equal(c2, Convert.ToInt32(new Tc_com_union_detailBF().GetDateByID(uid).Rows[0]["com_id"]));

        var un = new Tc_com_unionBF();
        // The link makes c1 the parent of c2. GetSetedComList(c1) lists c2, and
        // GetFatherInnerComList(c2) lists c1.
        string key = un.AddComJoin(c1, c2);
        Assert.Equal(c2, Convert.ToInt32(un.GetSetedComList(c1).Rows[0]["com_id"]));
        Assert.Equal(c1, Convert.ToInt32(un.GetFatherInnerComList(c2).Rows[0]["com_id"]));
        // The link row's keyid is what DelComJoin removes.
        un.DelComJoin(Convert.ToInt32(un.GetSetedComList(c1).Rows[0]["keyid"]));
        Assert.Equal(0, un.GetSetedComList(c1).Rows.Count);
        Assert.Equal("", err);
    }

    [Fact]
    public void Barcode_groups_gather_combos_by_tube_and_label()
    {
        string err = "";
        int c1 = Com(Unique("血常规"), null), c2 = Com(Unique("血型"), null);
        // Key gets a drawn id so each run uses a different key.
        var type = new Cx_bar_gr_typeBE { Bar_gr_type_name = Unique("采血管"), Key = "TYPE_" + NewId(), Use_state_id = 1, Create_by = 1, Can_del = 1 };
        new Cx_bar_gr_typeBF().Insert(type, ref err, 1);
        type.Bar_gr_type_id = Convert.ToInt32(new Cx_bar_gr_typeBF().GetAll().Select("bar_gr_type_name = '" + type.Bar_gr_type_name + "'")[0]["bar_gr_type_id"]);
        var blood = new BloodBF();
        var g = new Cx_bar_groupBE { Bar_gr_name = Unique("紫管"), Bar_gr_type_id = type.Bar_gr_type_id, Use_state_id = 1, Create_by = 1 };
        // The combos of the group are passed as a comma list with their count.
        blood.InsertBarGroupAndItem(g, ref err, 1, c1 + "," + c2, 2);
        Assert.Equal("", err);
        DataRow grp = blood.GetBarGroupView().Select("bar_gr_name = '" + g.Bar_gr_name + "'")[0];
        Assert.Equal(type.Bar_gr_type_name, grp["bar_gr_type_name"]);
        g.Bar_gr_id = Convert.ToInt32(grp["bar_gr_id"]);
        Assert.Equal(2, blood.GetComByBarGroupID(g.Bar_gr_id).Rows.Count);
        // The needle-and-pipe flag table has one row for each combo of the group.
        Assert.Equal(2, new tj_NeedleAndPipeBF().GetCXPipeFlagDT().Select("bar_gr_id = " + g.Bar_gr_id).Length);
        // c1 is now in a group, so it is left out of the ungrouped combo list.
        Assert.Empty(blood.GetComNotInBarGr().Select("com_id = " + c1));
        // A registration's combo list tells a combo of a barcode group, as the package's does.
        int cid = NewId();
        Q.execSql("insert into kh_client(cid, name, sex_id) values (" + cid + ", '钱七', 1)");
        // A registration with combo c1 is booked for the seeded client, and Insert returns its id.
        int reg = new Ins_booking_addmealBF().Insert("血常规", "admin", "1", 40, 36, 0.9m, cid, Unique("Y"), 1, 1, "", "", 1m, c1.ToString(), 1, "入职", "", "", ref err, 1);
        // IsInBarGroup is 1 because c1 belongs to the barcode group.
        Assert.Equal(1, Convert.ToInt32(new RegBF().GetPersonHistroyComList(reg).Rows[0]["IsInBarGroup"]));

        // Because removing c2 on the next line leaves the group empty, this call must have
        // replaced the group's combo list with c2 alone.
        blood.InsOrUpdBarGroupCom(new Cx_bar_gr_comBE { Bar_gr_id = g.Bar_gr_id, Use_state_id = 1 }, ref err, 1, c2.ToString(), 1);
        // "-" tells insOrDelCom to remove the combo from the group.
        new Cx_bar_gr_comBF().insOrDelCom(g.Bar_gr_id, c2, "-", 1, ref err);
        Assert.Equal(0, blood.GetComByBarGroupID(g.Bar_gr_id).Rows.Count);
        Assert.Equal("", err);
        // A second removal finds no link, and the message says so.
        new Cx_bar_gr_comBF().insOrDelCom(g.Bar_gr_id, c2, "-", 1, ref err);
        Assert.Equal("记录不存在", err);
        err = "";

        var show = new Cx_bar_gr_show_itemBE { Bar_gr_show_item_name = Unique("姓名"), Use_state_id = 1, Create_by = 1 };
        new Cx_bar_gr_show_itemBF().Insert(show, ref err, 1);
        // The label field's id is read back by its unique name.
        int sid = Convert.ToInt32(blood.Getcx_bar_gr_show_item().Select("bar_gr_show_item_name = '" + show.Bar_gr_show_item_name + "'")[0]["bar_gr_show_item_id"]);
        new Cx_bar_gr_name_show_itemBF().Insert(new Cx_bar_gr_name_show_itemBE { Bar_gr_id = g.Bar_gr_id, Bar_gr_show_item_id = sid, Use_state_id = 1, Create_by = 1 }, ref err, 1);
        Assert.Equal(show.Bar_gr_show_item_name, blood.GeItemByBarGroupID(g.Bar_gr_id).Rows[0]["bar_gr_show_item_name"]);
        Assert.Equal("", err);

        string bar = Unique("B");
        new Cx_blood_bar_bube_barBF().Insert(new Cx_blood_bar_bube_barBE { Reg_id = 1, Blood_bar = bar, Bube_bar = "T1", Create_by = 1 }, ref err, 1);
        // The update is found by Blood_bar, and the tube barcode is replaced.
        new Cx_blood_bar_bube_barBF().UpDate(new Cx_blood_bar_bube_barBE { Blood_bar = bar, Bube_bar = "T2", Modify_by = 1 }, ref err, 1);
        Assert.Equal("T2", Q.GetScalar("select bube_bar from cx_blood_bar_bube_bar where blood_bar = '" + bar + "'"));
        // A blood barcode that was never inserted is refused.
        new Cx_blood_bar_bube_barBF().UpDate(new Cx_blood_bar_bube_barBE { Blood_bar = Unique("none"), Bube_bar = "T3", Modify_by = 1 }, ref err, 1);
        Assert.Equal("记录不存在", err);
    }

    [Fact]
    public void Worksheet_items_and_values_are_stored()
    {
        string ws = Unique("WBC"), bar = Unique("B");
        new Ins_ws_itemBF().Insert(ws, "白细胞", 1);
        // The new row's id is found by the worksheet item name.
        int id = Q.GetInt("select id from ws_item where wsitemname = '" + ws + "'");
        new Upd_ws_itemBF().Update(id, ws, "白细胞计数", 1);
        Assert.Equal("白细胞计数", Q.GetScalar("select tjitemname from ws_item where id = " + id));
        new Del_ws_itemBF().Delete(id);
        Assert.Equal(0, Q.GetInt("select count(*) from ws_item where id = " + id));

        string err = "";
        // The writes put 白细胞 and 血小板 values on the same barcode.
        new Ins_ws_item_valueBF().Insert(bar, "5.2", "张医生", DateTime.Now, "白细胞", "10", "4", ref err);
        new Ins_ws_item_valueBF().InsertAddStateAndUnit(bar, "150", "张医生", DateTime.Now, "血小板", "100-300", "正常", "李医生", "10^9/L", ref err);
        // This writes 白细胞 a second time together with a summary. The row count of 2 shows that it
        // replaced the earlier 白细胞 row rather than adding one.
        new Ins_ws_item_valueandsummsryBF().Insert(bar, "5.6", "张医生", DateTime.Now, "白细胞", "10", "4", "未见异常", ref err);
        Assert.Equal("", err);
        DataTable t = Q.GetTable("select item_name, check_result, unit, summary from ws_item_value where barcode = '" + bar + "'");
        Assert.Equal(2, t.Rows.Count);
        // The value from the later write is the one kept.
        Assert.Equal("5.6", t.Select("item_name = '白细胞'")[0]["check_result"]);
        Assert.Equal("10^9/L", t.Select("item_name = '血小板'")[0]["unit"]);
    }

    [Fact]
    public void Check_items_are_imported_from_a_workbook()
    {
        int reg = NewId(), item = Item(Unique("身高"), 0);
        // Only reg gets a registration, and the workbook's second data row uses reg + 1.
        Q.execSql("insert into tj_regist(reg_id, check_state_id) values (" + reg + ", 1)");
        string path = Path.Combine(Path.GetTempPath(), Unique("items") + ".xlsx");
        // Excel is driven through COM interop, so the test needs Excel installed on the machine.
        var app = new Excel.Application();
        Excel.Workbook book = app.Workbooks.Add();
        // Excel collections and cells are 1-based.
        Excel.Worksheet sheet = book.Worksheets[1];
        // A header row followed by two data rows.
        object[][] rows = { new object[] { "reg_id", "item_id", "result", "com_id" }, new object[] { reg, item, "172", 31 }, new object[] { reg + 1, item, "180", 31 } };
        for (int r = 0; r < rows.Length; r++)
            for (int c = 0; c < 4; c++) sheet.Cells[r + 1, c + 1].Value2 = rows[r][c];
        book.SaveAs(path);
        book.Close();

        // The workbook is reopened from disk so the import reads what was saved.
        sheet = app.Workbooks.Open(path).Worksheets[1];
        var imp = new imp_tj_check_itemBF();
        var errors = new System.Collections.Generic.List<string>();
        // Starting at row 2 skips the header. UsedRange holds three rows here.
        for (int r = 2; r <= sheet.UsedRange.Rows.Count; r++)
        {
            // Numeric cells come back from Value2 as double, hence Convert.ToInt32. The fourth
            // column goes into Place.
            var be = new imp_Tj_check_itemBE { Reg_id = Convert.ToInt32(sheet.Cells[r, 1].Value2), Item_id = Convert.ToInt32(sheet.Cells[r, 2].Value2), Check_rusult = (string)sheet.Cells[r, 3].Value2, Place = Convert.ToInt32(sheet.Cells[r, 4].Value2), Is_checked = 1, Create_by = 1, Check_time = "2026-12-01 08:30:00" };
            string err = "";
            imp.Insert_Tj_Check_Item(be, ref err, 1);
            if (err != "") errors.Add(err);
        }
        File.Delete(path);
        // Only the row without a registration is refused. Its message is "E0002" followed by the
        // reg id: reg 123456 gives "E0002123457".
        Assert.Equal(new[] { "E0002" + (reg + 1) }, errors);
        DataRow row = Q.GetTable("select check_rusult, place from tj_check_item where reg_id = " + reg).Rows[0];
        Assert.Equal("172", row["check_rusult"]);
        // Place holds the value from the fourth column, read back as decimal.
        Assert.Equal(31m, row["place"]);
    }

    [Fact]
    public void Check_items_of_a_registration_are_changed_and_its_state_follows()
    {
        // A combo holding the single item, so that checking the item can mark the combo as
        // checked.
        int reg = NewId(), item = Item(Unique("视力"), 0), com = Com(Unique("眼科"), null, item);
        Q.execSql("insert into tj_regist(reg_id, check_state_id) values (" + reg + ", 1)");
        // The package row reuses reg as its own id and starts unchecked.
        Q.execSql("insert into tj_person_meal(person_meal_id, reg_id, com_id, is_checked) values (" + reg + ", " + reg + ", " + com + ", 0)");
        var bf = new Tj_check_itemBF();
        string err = "";
        bf.Insert(new Tj_check_itemBE { Reg_id = reg, Item_id = item, Check_rusult = "5.0", Is_checked = 0, Create_by = 1 }, ref err, 1);
        // The registration has only this one check item, so reg_id finds it.
        int id = Q.GetInt("select check_item_id from tj_check_item where reg_id = " + reg);
        bf.UpDate(new Tj_check_itemBE { Check_item_id = id, Reg_id = reg, Item_id = item, Check_rusult = "4.8", Errresult = "", Is_checked = 1, Modify_by = 1, ImportantTipValue = "低" }, ref err, 1);
        Assert.Equal("4.8", bf.GetDateByID(id).Rows[0]["check_rusult"]);
        // After the item is saved as checked, this sets is_checked on the registration's package
        // row for the combo.
        bf.Upd_Tj_Pesion_meal_state(reg, com);
        Assert.Equal(1, Q.GetInt("select is_checked from tj_person_meal where reg_id = " + reg));
        // Sets the registration's check state to 5.
        bf.Dpd_tj_regist_check_state(5, reg, ref err, 1);
        Assert.Equal(5, Q.GetInt("select check_state_id from tj_regist where reg_id = " + reg));
        Assert.Equal("", err);
        // Id -1 has no registration, so the call is refused.
        bf.Dpd_tj_regist_check_state(5, -1, ref err, 1);
        Assert.Equal("记录不存在", err);
    }

    [Fact]
    public void Workers_departments_and_stock_links_are_kept()
    {
        int worker = NewId(), ks1 = Item(Unique("眼科"), 0), ks2 = Item(Unique("口腔科"), 0);
        string err = "";
        var wi = new Xm_worker_itemBF();
        // The worker is given both departments as a comma list with its count.
        wi.InsertOrUpdate(worker, ks1 + "," + ks2, 2, ref err, 1);
        Assert.Equal(2, wi.GetDateByWorkerID(worker).Rows.Count);
        // Saving again with only ks2 replaces the earlier pair.
        wi.InsertOrUpdate(worker, ks2.ToString(), 1, ref err, 1);
        Assert.Equal(ks2, Convert.ToInt32(wi.GetDateByWorkerID(worker).Rows[0]["item_id"]));
        wi.Delete(worker, ref err, 1);
        Assert.Equal(0, wi.GetDateByWorkerID(worker).Rows.Count);
        Assert.Equal("", err);

        string wp = Unique("WP");
        Q.execSql("insert into g_wp(g_wp_id, wpbh, wpmc, syyq) values (" + NewId() + ", '" + wp + "', '采血针', 3)");
        var g = new G_xmdyhcBF();
        // Links the department item to the article by its code with amount 1.5.
        g.Insert(new G_xmdyhcBE { Xmbh = ks1, Wpbh = wp, Syjl = 1.5, Create_id = 1, Is_show = 1 }, ref err, 1);
        Assert.Equal("", err);
        Assert.Equal(1.5m, g.GetDataByXMBHAndWPBH(ks1, wp).Rows[0]["syjl"]);
        // The article codes are passed already quoted, as in a SQL list, together with syyq "3".
        Assert.Single(g.GetDateByXMBHAndWPBHAndYQ(ks1, "'" + wp + "'", "3").Rows);
        Assert.Equal("采血针", new G_XM_ItemBF().GetWpByXm(ks1).Rows[0]["wpmc1"]);

        // The ids are passed as a comma list with their count, and "" means success.
        Assert.Equal("", new Tc_com_outBF().ins_tc_com_out(ks1 + "," + ks2, 2, 1));
        Assert.Equal(2, new Tc_com_outBF().GetAll().Select("com_id in (" + ks1 + "," + ks2 + ")").Length);
    }

    [Fact]
    public void Combos_are_kept_directly_with_their_items_and_lis_codes()
    {
        string err = "";
        var be = new Tc_comBE { Com_name = Unique("尿常规"), Com_type_id = 1, Use_state_id = 1, Create_by = 1, Com_price = 20m, Pay_price = 18m, Can_del = 1, Is_show = 1 };
        // Tc_comBF writes the combo row directly, without MealBF's item list.
        new Tc_comBF().Insert(be, ref err, 1);
        be.Com_id = Convert.ToInt32(new Tc_comBF().GetAll().Select("com_name = '" + be.Com_name + "'")[0]["com_id"]);
        be.Pay_price = 16m; be.Modify_by = 1;
        new Tc_comBF().UpDate(be, ref err, 1);
        Assert.Equal(16m, new Tc_comBF().GetComNewInfo(be.Com_id).Rows[0]["pay_price"]);
        int item = Item(Unique("尿蛋白"), 0);
        new Tc_com_detailBF().Insert(new Tc_com_detailBE { Com_id = be.Com_id, Item_id = item, Use_state_id = 1, Create_by = 1 }, ref err, 1);
        // The item linked through Tc_com_detailBF is listed by MealBF.
        Assert.Equal(item, Convert.ToInt32(new MealBF().GetItemByComID(be.Com_id).Rows[0]["item_id"]));
        new Tc_com_lisBF().Insert(new Tc_com_lisBE { Com_id = be.Com_id, Lis_id = 12, Use_state_id = 1, Create_by = 1 }, ref err, 1);
        Assert.Equal(12m, Q.GetTable("select lis_id from tc_com_lis where com_id = " + be.Com_id).Rows[0][0]);
        Assert.Equal("", err);

        int reg = NewId();
        Q.execSql("insert into kh_client(cid, name, sex_id) values (" + reg + ", '王五', 1)");
        // The registration uses reg as the client id and builds its barcode from it.
        Q.execSql("insert into tj_regist(reg_id, cid, barcode, check_state_id) values (" + reg + ", " + reg + ", 'B" + reg + "', 1)");
        Q.execSql("insert into tj_person_meal(person_meal_id, reg_id, com_id, is_checked) values (" + reg + ", " + reg + ", " + be.Com_id + ", 0)");
        // The item is moved under a new department after the links are made, and the joined
        // department name follows.
        Q.execSql("update xm_item set father = " + Item(Unique("检验科"), 0) + " where item_id = " + item);
        // The condition is a SQL fragment starting with " and ". The result columns carry Chinese
        // names.
        DataRow who = new Tc_comBF().GetComInfoByCondtion(" and reg_id = " + reg).Rows[0];
        Assert.Equal("王五", who["姓名"]);
        Assert.StartsWith("检验科", who["科室名称"].ToString());
    }

    [Fact]
    public void Package_combos_discounts_and_group_packages_are_kept()
    {
        string err = "";
        int com = Com(Unique("心电图"), null);
        var meal = new Tc_mealBE { Meal_name = Unique("团检套餐"), Use_state_id = 1, Create_by = 1, Price = 50m, S_price = 45m, Discount = 0.9m };
        int group = NewId();
        Q.execSql("insert into tt_groups(group_id, group_name) values (" + group + ", '" + Unique("某公司") + "')");
        // The last two arguments are the group and the batch. Batch 0 is listed as "所有" in
        // BATCHName.
        new MealBF().InsertMealGroupAndMealCom(meal, ref err, 1, com.ToString(), 1, group, 0);
        Assert.Equal("", err);
        DataRow m = new MealBF().GetMealDTByGroupId(group).Rows[0];
        Assert.Equal(meal.Meal_name, m["meal_name"]);
        Assert.Equal("所有", new MealBF().GetMealDTByGroup(group).Rows[0]["BATCHName"]);
        meal.Meal_id = Convert.ToInt32(m["meal_id"]);
        // meal_payprice is the package's S_price.
        Assert.Equal(45m, new Tc_meal_comBF().GetMealAndComInfo(meal.Meal_id).Rows[0]["meal_payprice"]);
        int batch = NewId();
        Q.execSql("insert into tt_gr_batch(gr_batch_id, group_id, grbatch) values (" + batch + ", " + group + ", '第二批')");
        // The same package is moved to the new batch, and the batch view then shows only that
        // batch.
        new MealBF().UpDateMealGroupAndMealCom(meal, ref err, 1, com.ToString(), 1, group, batch);
        Assert.Equal("第二批", new MealBF().GetMealDTByGroupBatchId(group, batch).Rows.Cast<DataRow>().Single()["grbatch"]);
        // After this call the package is no longer listed for the group.
        new MealBF().UpdateMealToGroup(meal.Meal_id);
        Assert.Equal(0, new MealBF().GetMealDTByGroupId(group).Rows.Count);

        var mc = new Tc_meal_comBF();
        int com2 = Com(Unique("B超"), null);
        // A combo added straight through Tc_meal_comBF joins the one given at insert.
        mc.Insert(new Tc_meal_comBE { Meal_id = meal.Meal_id, Com_id = com2, Use_state_id = 1, Create_by = 1 }, ref err, 1);
        Assert.Equal(2, new MealBF().GetComByMealID(meal.Meal_id).Rows.Count);
        var d = new Tc_meal_discontBF();
        // The discount window runs from today for thirty days.
        d.Insert(new Tc_meal_discontBE { Meal_id = meal.Meal_id, Discount = 0.7m, Dis_start_time = DateTime.Today, Dis_end_time = DateTime.Today.AddDays(30), Use_state_id = 1, Create_by = 1 }, ref err, 1);
        Assert.Equal(0.7m, d.GetAll().Select("meal_id = " + meal.Meal_id)[0]["discount"]);
        Assert.Equal("", err);
    }

    [Fact]
    public void The_empty_package_is_the_one_its_system_parameter_names()
    {
        // Serves as the package id and the parameter id, and the parameter's value is this id.
        int id = 1000000 + NewId();
        // Without the parameter the empty package has no name.
        Q.execSql("delete from jb_sys_para_lst where para_name = '空套餐'");
        Assert.Equal("", new MealBF().GetSysEmptyMealName());
        Q.execSql("insert into tc_meal(meal_id, meal_name) values (" + id + ", '空套餐 ')");
        Q.execSql("insert into jb_sys_para_lst(para_id, para_name, para_code, para_values) values (" + id + ", '空套餐', 'EmptyMeal', '" + id + "')");
        Assert.Equal(id, new MealBF().GetSysEmptyMealId());
        Assert.Equal("空套餐", new MealBF().GetSysEmptyMealName());
    }

    [Fact]
    public void Item_body_parts_note_meanings_and_the_package_list_are_read()
    {
        int item = Item(Unique("乳腺"), 0);
        var bw = new Xm_item_bwBF();
        // The part's rows are listed through GetDateByItemID with a second argument of 1.
        bw.Insert(item, "左乳", 1, 1, 1);
        int id = Convert.ToInt32(bw.GetDateByItemID(item, 1).Rows[0]["xm_item_bw_id"]);
        bw.Update(id, "右乳", 2, 0, 1);
        Assert.Equal("右乳", bw.GetDateByBWID(id).Rows[0]["bw_name"]);
        // After the update the row no longer matches that second argument of 1, so the list is
        // empty.
        Assert.Equal(0, bw.GetDateByItemID(item, 1).Rows.Count);
        bw.Delete(id);
        Assert.Equal(0, bw.GetDateByBWID(id).Rows.Count);

        int nm = NewId();
        // use_state_id and is_show are set to 1, and the combo-box list then includes the row.
        Q.execSql("insert into xm_note_meaning_type(note_meaning_type_id, note_meaning_type_name, use_state_id, is_show) values (" + nm + ", '阳性', 1, 1)");
        Assert.Single(new Xm_note_meaning_typeBF().getAllForCmb().Select("note_meaning_type_id = " + nm));
        var meal = new Tc_mealBE { Meal_name = Unique("基础套餐"), Meal_type_id = 1, Use_state_id = 1, Create_by = 1 };
        string err = "";
        new Tc_mealBF().Insert(meal, ref err, 1);
        // The package-type listing uses Chinese column names, so the match is on 套餐名称.
        Assert.Single(new Tc_MealTypeBF().GetMealType().Select("套餐名称 = '" + meal.Meal_name + "'"));
    }

    [Fact]
    public void Refused_writes_return_the_message_of_their_code()
    {
        var bf = new Xm_item_kindBF();
        string err = "";
        // Can_del is 0, so the delete below must be refused.
        var kind = new Xm_item_kindBE { Item_kind_name = Unique("检验类"), Use_state_id = 1, Create_by = 1, Can_del = 0 };
        bf.Insert(kind, ref err, 1);
        // The second insert repeats the name and is refused.
        bf.Insert(kind, ref err, 1);
        Assert.Equal("名称已存在", err);
        kind.Item_kind_id = Convert.ToInt32(bf.GetAll().Select("item_kind_name = '" + kind.Item_kind_name + "'")[0]["item_kind_id"]);
        err = "";
        bf.Delete(kind, ref err, 1);
        Assert.Equal("该记录不允许删除", err);
        err = "";
        // No row has id -1, so the update is refused.
        kind.Item_kind_id = -1; kind.Item_kind_name = Unique("无");
        bf.UpDate(kind, ref err, 1);
        Assert.Equal("记录不存在", err);

        var meal = new MealBF();
        var m = new Tc_mealBE { Meal_name = Unique("重码套餐"), Meal_Code = Unique("M"), Use_state_id = 1, Create_by = 1 };
        // An empty combo list with count 0 is accepted. This first insert's outcome is then
        // cleared.
        meal.InsertMealAndMealCom(m, ref err, 1, "", 0);
        err = "";
        m.Meal_name = Unique("另一套餐");
        // A new name with the same Meal_Code is refused on the code.
        meal.InsertMealAndMealCom(m, ref err, 1, "", 0);
        Assert.Equal("套餐编码不能重复，请确认!", err);
        err = "";
        meal.DeleteComAndDetail(new Tc_comBE { Com_id = -1 }, ref err, 1);
        Assert.Equal("记录不存在", err);
    }

    [Fact]
    public void Department_items_resolve_a_result_to_its_major_positive_range()
    {
        // The drawn id is used for both the positive-type row and its range row.
        int ks = Item(Unique("检验科"), 0), item = Item(Unique("血糖"), ks), type = NewId();
        var bf = new KsAndItemBF();
        Assert.Equal(item, Convert.ToInt32(bf.GetV_ItemsByItemID(item).Rows[0]["item_id"]));
        Assert.Equal(item, Convert.ToInt32(bf.GetXm_item_idByFatherAndItem_Name(new Xm_itemBF().GetDateByID(item).Rows[0]["item_name"].ToString(), ks).Rows[0][0]));
        Q.execSql("insert into jb_zyyxzb_type(jb_zyyxzb_type_id, type_name, place) values (" + type + ", '高血糖', 1)");
        // The range spans 7 to 99 for the item and points to the seeded type.
        Q.execSql("insert into xm_zyyx_range(xm_zyyx_range_id, item_id, jb_zyyxzb_type_id, ck_up, ck_down, type, use_state_id) values (" + type + ", " + item + ", " + type + ", 99, 7, 3, 1)");
        Assert.Equal("高血糖", bf.GetZYYXRanageByItemID(item).Rows[0]["type_name"]);
        // A result is matched against the range: 8.5 lies between 7 and 99 and gives the type,
        // while 6.1 is below 7 and gives 0.
        Assert.Equal(type, bf.GetJbZyyxzbTypeIdByCheckResult(item, "8.5"));
        Assert.Equal(0, bf.GetJbZyyxzbTypeIdByCheckResult(item, "6.1"));
    }
}
