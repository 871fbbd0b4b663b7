/*
 * Runs the basic business classes against the live database: meal packages with their combos and
 * items, refusal messages taken from error codes, the sex and nation lists with their display
 * place, the generic query helpers, pinyin initials and the error list with its maintenance log.
 * Each test writes real rows that stay in the shared database. Names are made unique with Unique,
 * or ids are drawn, so that no test meets rows from other runs. Each test finds its own row by
 * name before using its id. Writes report through a ref string that stays "" on success and
 * otherwise holds the message of the refusing code.
 */
using System;
using System.Data;
using CheckUpBE;
using CheckUpBF;
using Websharp.Data;
using Xunit;

public class FoundationTests
{
    /// <summary>
    /// Appends the first six hex digits of a new Guid, so "入职体检" becomes "入职体检" plus six
    /// characters. Later lookups filter on this exact name because earlier runs leave rows with the
    /// same base name.
    /// </summary>
    static string Unique(string s) { return s + Guid.NewGuid().ToString("N").Substring(0, 6); }

    [Fact]
    public void Packages_are_maintained_with_their_combos_and_items()
    {
        var bf = new Tc_mealBF();
        var q = new QueryBF();
        string err = "";
        var meal = new Tc_mealBE { Meal_name = Unique("入职体检"), Meal_type_id = 1, Use_state_id = 1, Create_by = 1, Price = 260.5m, S_price = 260m, Discount = 1m };
        bf.Insert(meal, ref err, 1);
        Assert.Equal("", err);
        // Insert does not hand back the new id. The pinyin search "rztj" can also match packages
        // from other runs, so the row is narrowed to the unique name and meal_id is read from it.
        DataRow row = bf.GetByPym("rztj").Select("meal_name = '" + meal.Meal_name + "'")[0];
        meal.Meal_id = Convert.ToInt32(row["meal_id"]);
        // Price is compared as a decimal because the column comes back as decimal, and 260.5 shows
        // that the fraction is kept.
        Assert.Equal(260.5m, row["price"]);
        Assert.Single(bf.GetAll().Select("meal_id = " + meal.Meal_id));

        meal.Price = 198m; meal.Meal_name += "改"; meal.Modify_by = 1;
        bf.UpDate(meal, ref err, 1);
        Assert.Equal("", err);
        Assert.Equal(198m, bf.GetDateByID(meal.Meal_id).Rows[0]["price"]);

        // One number serves as the id of the combo, the meal–combo link, the item, its LIS mapping
        // and the combo detail. For meal 12 it is 5012 in all five tables, which ties together the
        // chain meal → combo → detail → item → LIS code that the two lookups below follow.
        int com = 5000 + meal.Meal_id;
        q.execSql("insert into tc_com(com_id, com_name, com_price, pay_price, is_show) values (" + com + ", '血常规', 30, 25, 1)");
        q.execSql("insert into tc_meal_com(meal_com_id, meal_id, com_id) values (" + com + ", " + meal.Meal_id + ", " + com + ")");
        q.execSql("insert into xm_item(item_id, item_name, price) values (" + com + ", '白细胞', 10)");
        q.execSql("insert into xm_item_lis(item_lis_id, item_id, lis_id) values (" + com + ", " + com + ", 'WBC')");
        q.execSql("insert into tc_com_detail(com_detail_id, com_id, item_id) values (" + com + ", " + com + ", " + com + ")");
        Assert.Equal("血常规", bf.GetMeal_ComByMealID(meal.Meal_id).Rows[0]["com_name"]);
        // lis_ids collects the LIS codes of the combo's items. With one item mapped to 'WBC' it is
        // just "WBC".
        Assert.Equal("WBC", bf.GetItemsByCom_ID(com).Rows[0]["lis_ids"]);

        bf.Delete(meal, ref err, 1);
        Assert.Equal("", err);
        // After Delete the id lookup returns an empty table, not null.
        Assert.Equal(0, bf.GetDateByID(meal.Meal_id).Rows.Count);
    }

    [Fact]
    public void A_refused_write_returns_the_message_of_its_code()
    {
        var bf = new Tc_mealBF();
        string err = "";
        var meal = new Tc_mealBE { Meal_name = Unique("重名套餐"), Use_state_id = 1, Create_by = 1 };
        bf.Insert(meal, ref err, 1);
        // Inserting the same name a second time is refused, and the message for a duplicate name
        // lands in err.
        bf.Insert(meal, ref err, 1);
        Assert.Equal("名称已存在", err);

        err = "";
        // An update with the unknown id -1 and a name that is already taken returns the
        // duplicate-name message. A delete of id -1 returns "记录不存在".
        meal.Meal_id = -1;
        bf.UpDate(meal, ref err, 1);
        Assert.Equal("名称已存在", err);
        err = "";
        bf.Delete(meal, ref err, 1);
        Assert.Equal("记录不存在", err);
    }

    [Fact]
    public void Sex_categories_are_maintained_and_reordered()
    {
        var bf = new Jb_sex_lstBF();
        string err = "";
        var sex = new Jb_sex_lstBE { Sex = "M", Sex_name = Unique("男"), Is_show = 1, Create_by = 1, Use_state_id = 1 };
        bf.Insert(sex, ref err, 1);
        Assert.Equal("", err);
        DataTable t = bf.GetDateByName(sex.Sex_name);
        // The name lookup joins the state and creator names, so a row written with Use_state_id 1
        // and Create_by 1 reads back as "在用" and "系统管理员".
        Assert.Equal("在用", t.Rows[0]["use_state_name"]);
        Assert.Equal("系统管理员", t.Rows[0]["create_by_name"]);
        sex.Sex_id = Convert.ToInt32(t.Rows[0]["sex_id"]);

        // UpDatePlace reports success as a bool: true for an existing id, false for -1, which has
        // no row.
        Assert.True(bf.UpDatePlace(sex.Sex_id, 7, 1));
        Assert.False(bf.UpDatePlace(-1, 7, 1));
        // The place column comes back as decimal, so 7 is compared as 7m.
        Assert.Equal(7m, bf.GetDateByID(sex.Sex_id).Rows[0]["place"]);

        sex.Sex_name += "性"; sex.Place = 3; sex.Modify_by = 1;
        bf.UpDate(sex, ref err, 1);
        Assert.Equal(sex.Sex_name, bf.GetAll().Select("sex_id = " + sex.Sex_id)[0]["sex_name"]);

        // The row was updated to this exact name, so inserting the same object again hits the
        // duplicate-name check.
        bf.Insert(sex, ref err, 1);
        Assert.Equal("名称已存在", err);
        err = "";
        bf.Delete(sex, ref err, 1);
        Assert.Equal("", err);
        // A name containing an apostrophe must give an empty result rather than an error from the
        // lookup.
        Assert.Equal(0, bf.GetDateByName("O'Neil").Rows.Count);
    }

    [Fact]
    public void Nations_are_maintained_and_undeletable_ones_are_kept()
    {
        var bf = new Kh_nation_typeBF();
        string err = "";
        // Can_del = 0 marks the nation as undeletable. The Delete below returns "该记录不允许删除" and the
        // row is still there.
        var n = new Kh_nation_typeBE { Nation_type_name = Unique("汉族"), Create_by = 1, Use_state_id = 1, Is_show = 1, Can_del = 0, Key = "01" };
        bf.Insert(n, ref err, 1);
        Assert.Equal("", err);
        DataRow row = bf.GetAll().Select("nation_type_name = '" + n.Nation_type_name + "'")[0];
        n.Nation_type_id = Convert.ToInt32(row["nation_type_id"]);
        Assert.Equal("01", row["key"]);
        // Place is set to 2 here and written again as 2 by the update, so the update changes only
        // the memo.
        Assert.True(bf.UpDatePlace(n.Nation_type_id, 2, 1));

        n.Memo = "memo"; n.Place = 2; n.Modify_by = 1;
        bf.UpDate(n, ref err, 1);
        Assert.Equal("memo", bf.GetDateByID(n.Nation_type_id).Rows[0]["memo"]);

        bf.Delete(n, ref err, 1);
        Assert.Equal("该记录不允许删除", err);
        Assert.Equal(1, bf.GetDateByID(n.Nation_type_id).Rows.Count);
    }

    [Fact]
    public void Queries_and_scalars_run_with_bound_values()
    {
        var q = new QueryBF();
        var p = new QueryParameterCollection();
        p.Add("code", "E0002", DbType.String);
        // :code is a bound parameter, and the code E0002 maps to the text "记录不存在".
        Assert.Equal("记录不存在", q.GetScalar("select error_content from jb_error_lst where error_code = :code", p));
        // The seeded error list must hold exactly three codes beginning with E000.
        Assert.Equal(3, q.GetInt("select count(*) from jb_error_lst where error_code like 'E000%'"));
        // With no matching row, GetInt gives -1, GetScalar gives "" and GetDouble2 gives 0 for a
        // null max.
        Assert.Equal(-1, q.GetInt("select error_id from jb_error_lst where error_code = :code", Params("code", "none")));
        Assert.Equal("", q.GetScalar("select error_id from jb_error_lst where 1 = 0"));
        // The database date is compared with the local date as yyyyMMdd, so both clocks must agree
        // on the day.
        Assert.Equal(DateTime.Now.ToString("yyyyMMdd"), q.GetSysDateShortString());
        Assert.Equal(0d, q.GetDouble2("select max(error_id) from jb_error_lst where 1 = 0"));

        DataTable t = q.GetTable("select error_code, error_type_id from jb_error_lst");
        // Filters the in-memory table and counts distinct error_type_id values. The three E000
        // codes share one type, so the result is 1.
        Assert.Equal(1, q.getConditionCountDistinct(t, "error_code like 'E000%'", "error_type_id"));
        Assert.Equal("记录不存在", q.GetConditionScalar(q.GetTable("select * from jb_error_lst"), "error_content", "error_code = 'E0002'"));
        // GetConditionInt returns -1 when the filter matches no row.
        Assert.Equal(-1, q.GetConditionInt(t, "error_type_id", "error_code = 'none'"));
    }

    /// <summary>
    /// Builds a one-entry string parameter collection for a bound-value query.
    /// </summary>
    static QueryParameterCollection Params(string name, string value)
    {
        var p = new QueryParameterCollection();
        p.Add(name, value, DbType.String);
        return p;
    }

    [Fact]
    public void A_names_pinyin_initials_come_from_the_database()
    {
        // Surrounding spaces are ignored and the initials come back in upper case.
        Assert.Equal("ZS", new ChineseConvertToSpell().GetChineseSpell(" 张三 "));
    }

    [Fact]
    public void Error_codes_turn_into_messages_and_are_logged()
    {
        var q = new QueryBF();
        // The worker id is drawn in 7000–7999, so the log count below sees only this call's entry.
        int worker = Ids.Draw(7000, 1000);
        string err = "";
        new ErrorBF().GetErrStrByCode("E0003", ref err, worker);
        Assert.Equal("该记录不允许删除", err);
        // Looking up E0003 also writes a jb_error_log row with error id 3 for the given worker.
        Assert.Equal(1, q.GetInt("select count(*) from jb_error_log where error_id = 3 and worker_id = " + worker));
        Assert.Equal("该记录不允许删除", new MyException("E0003", "未知").s);
        // For a code with no entry, the exception text is the default text, a full-width colon,
        // then the code.
        Assert.Equal("未知：X9", new MyException("X9", "未知").s);
    }

    [Fact]
    public void The_error_list_is_maintained_with_a_log()
    {
        var bf = new ErrorBF();
        var e = new Jb_error_lstBE { Error_type_id = 1, Error_detail_type_id = 1, Error_code = Unique("T"), Error_content = "测试" };
        Assert.True(bf.AddErrorLstMaiLog(e, 1));
        // Adding the same code again returns false.
        Assert.False(bf.AddErrorLstMaiLog(e, 1));
        DataRow row = bf.GetErrorLstView().Select("error_code = '" + e.Error_code + "'")[0];
        // The view shows error type 1 as "数据校验".
        Assert.Equal("数据校验", row["error_type_name"]);

        e.Error_id = Convert.ToInt32(row["error_id"]);
        e.Error_content = "已改";
        Assert.True(bf.updateErrorLstMaiLog(e, 1));
        // The add and the update each wrote one maintenance-log row, which makes two.
        Assert.Equal(2, new QueryBF().GetInt("select count(*) from jb_error_mai_log where error_id = " + e.Error_id));
        e.Error_id = -1;
        // An update of the unknown id -1 returns false.
        Assert.False(bf.updateErrorLstMaiLog(e, 1));
    }
}
