/*
 * Integration tests that drive the business-layer classes against a live database through QueryBF,
 * seeding some rows with raw SQL and reading results back through the same classes. One test takes
 * a tube group through insert, duplicate refusal, update, reordering, listing and deletion. The
 * theory locates each master list's BF and BE types by name through reflection, sets BE properties
 * by lower-cased name, and checks the message each call writes into its ref error argument.
 */
using System;
using System.Data;
using System.Linq;
using CheckUpBE;
using CheckUpBF;
using Xunit;

public class ItemDictionariesTests
{
    /// <summary>
    /// Appends the first six hex digits of a fresh GUID, so "血常规组" becomes something like
    /// "血常规组3fa9c1" and the name-based lookups below match only this run's row.
    /// </summary>
    static string Unique(string s) { return s + Guid.NewGuid().ToString("N").Substring(0, 6); }
    static readonly QueryBF Q = new QueryBF();
    /// <summary>
    /// Ids for rows the test seeds itself come from Ids.Draw with these bounds.
    /// </summary>
    static int NewId() { return Ids.Draw(100000, 800000); }

    // Tube groups: kept with their tube colour and group type, reordered, listed by name, deleted.
    [Fact]
    public void Tube_groups_are_maintained_with_their_colour_and_type()
    {
        // The colour and type rows are seeded first so that GetAll's joined names can be checked
        // against them.
        int colour = NewId(), type = NewId();
        Q.execSql("insert into cx_tube_clour_type(tube_clour_type_id, tube_clour_type_name) values (" + colour + ", '紫管')");
        Q.execSql("insert into cx_bar_gr_type(bar_gr_type_id, bar_gr_type_name) values (" + type + ", '血常规条码')");
        var bf = new Cx_bar_groupBF();
        string name = Unique("血常规组"), err = "";
        var be = new Cx_bar_groupBE { Bar_gr_name = name, Tube_clour_type_id = colour, Bar_gr_type_id = type, Create_by = 1, Use_state_id = 1, Is_after_eat = 1, Memo = "一" };
        bf.Insert(be, ref err, 1);
        Assert.Equal("", err);
        // Single fails the test if the name matches no row or several rows.
        DataRow row = bf.GetAll().Select("bar_gr_name = '" + name + "'").Single();
        Assert.Equal("紫管", row["tube_clour_type_name"]);
        Assert.Equal("血常规条码", row["bar_gr_type_name"]);
        Assert.Equal("系统管理员", row["create_by_name"]);
        // The new id is read back from the listing because this test does not use a value returned
        // by Insert.
        be.Bar_gr_id = Convert.ToInt32(row["bar_gr_id"]);

        // The same BE is inserted again with its name unchanged, so the name check must refuse it.
        bf.Insert(be, ref err, 1);
        Assert.Equal("名称已存在", err);

        // err still holds the refusal, so it is cleared before the update's outcome is checked.
        err = "";
        be.Memo = "二"; be.Is_after_eat = 0; be.Modify_by = 1;
        bf.UpDate(be, ref err, 1);
        Assert.Equal("", err);
        Assert.True(bf.UpDatePlace(be.Bar_gr_id, 7, 1));
        row = bf.GetDateByID(be.Bar_gr_id).Rows[0];
        Assert.Equal("二", row["memo"]);
        // Numeric columns come back as decimal, which is why the expected values are decimal
        // literals.
        Assert.Equal(0m, row["is_after_eat"]);
        Assert.Equal(7m, row["place"]);
        Assert.Single(bf.GetIDAndName().Select("bar_gr_name = '" + name + "'"));

        bf.Delete(be, ref err, 1);
        Assert.Equal("", err);
        Assert.Equal(0, bf.GetDateByID(be.Bar_gr_id).Rows.Count);
        // A second delete of the same id finds nothing, and the message says so.
        bf.Delete(be, ref err, 1);
        Assert.Equal("记录不存在", err);
    }

    /// <summary>
    /// Picks the first public method with that name and parameter count. MethodInfo.Invoke writes a
    /// ref parameter's new value back into the array, which is why callers read args[1] after the
    /// call.
    /// </summary>
    static object Call(object o, string method, params object[] args)
    {
        return o.GetType().GetMethods().First(x => x.Name == method && x.GetParameters().Length == args.Length).Invoke(o, args);
    }

    // The refusals of each master list's procedures and the drag reordering of its screen.
    [Theory]
    [InlineData("Cx_bar_rule_type", "bar_rule_type")]
    [InlineData("Cx_tube_clour_type", "tube_clour_type")]
    [InlineData("Tc_com_type", "com_type")]
    [InlineData("Tc_meal_type", "meal_type")]
    [InlineData("Tj_item_type", "item_type")]
    [InlineData("Xm_check_result_state", "check_result_flag")]
    [InlineData("Xm_note_type", "note_type")]
    [InlineData("Xm_result_type", "result_type")]
    [InlineData("Xm_right_key_type", "right_key_type")]
    [InlineData("Xm_window_type", "window_type")]
    public void Master_lists_refuse_duplicates_missing_and_protected_rows(string cls, string stem)
    {
        // Both types are looked up in the assembly holding Tc_mealBE: "Tc_com_type" gives
        // CheckUpBF.Tc_com_typeBF and CheckUpBE.Tc_com_typeBE.
        var asm = typeof(Tc_mealBE).Assembly;
        object bf = Activator.CreateInstance(asm.GetType("CheckUpBF." + cls + "BF"));
        Type beT = asm.GetType("CheckUpBE." + cls + "BE");
        object be = Activator.CreateInstance(beT);
        // A property is matched by its lower-cased name, so "use_state_id" finds Use_state_id.
        // Single throws if the class has no such property.
        Action<string, object> set = (p, v) => beT.GetProperties().Single(x => x.Name.ToLower() == p).SetValue(be, v);
        // The table is the lower-cased class name, while the key and name columns come from stem:
        // Xm_check_result_state uses xm_check_result_state.check_result_flag_id.
        string name = Unique("列表"), table = cls.ToLower(), key = stem + "_id";
        set(stem + "_name", name);
        set("use_state_id", 1);
        // The argument order is BE, error message and user id. Reflection writes the message back
        // into args[1].
        object[] args = { be, "", 1 };
        Call(bf, "Insert", args);
        Assert.Equal("", args[1]);
        int id = Q.GetInt("select " + key + " from " + table + " where " + stem + "_name = '" + name + "'");
        if (cls != "Tj_item_type")   // its insert procedure has no flag to refuse with
        {
            Call(bf, "Insert", args);
            Assert.Equal("名称已存在", args[1]);
        }

        Assert.True((bool)Call(bf, "UpDatePlace", id, 7, 1));
        Assert.Equal(7, Q.GetInt("select place from " + table + " where " + key + " = " + id));
        // A negated id matches no row, so the reorder reports false.
        Assert.False((bool)Call(bf, "UpDatePlace", -id, 7, 1));

        set(key, -id);
        set(stem + "_name", Unique("列表"));
        // A fresh array is used so that args[1] starts empty and does not carry the previous
        // message.
        args = new object[] { be, "", 1 };
        Call(bf, "UpDate", args);
        Assert.Equal("记录不存在", args[1]);
        // Classes without a Delete method end the test here.
        if (bf.GetType().GetMethod("Delete") == null) return;
        args = new object[] { be, "", 1 };
        Call(bf, "Delete", args);
        Assert.Equal("记录不存在", args[1]);

        // Setting can_del to 0 marks the row as protected, so Delete must refuse it.
        Q.execSql("update " + table + " set can_del = 0 where " + key + " = " + id);
        set(key, id);
        args = new object[] { be, "", 1 };
        Call(bf, "Delete", args);
        Assert.Equal("该记录不允许删除", args[1]);
        Assert.Equal(1, Q.GetInt("select count(*) from " + table + " where " + key + " = " + id));
        // Delete refuses this row, so it is removed with raw SQL.
        Q.execSql("delete from " + table + " where " + key + " = " + id);
    }
}
