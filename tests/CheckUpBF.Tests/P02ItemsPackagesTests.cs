using System;
using System.Data;
using System.IO;
using System.Linq;
using CheckUpBE;
using CheckUpBF;
using Xunit;

public class P02ItemsPackagesTests
{
    static string Unique(string s) { return s + Guid.NewGuid().ToString("N").Substring(0, 6); }
    static readonly QueryBF Q = new QueryBF();
    static int NewId() { return 100000 + new Random().Next(800000); }

    static object Call(object o, string method, params object[] args)
    {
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
        Action<string, object> set = (p, v) => { var pi = beT.GetProperties().FirstOrDefault(x => x.Name.ToLower() == p); if (pi != null) pi.SetValue(be, v); };
        string name = Unique("列表");
        set(stem + "_name", name);
        foreach (var p in new[] { "use_state_id", "create_by", "modify_by", "is_show", "can_del" }) set(p, 1);
        set("memo", "一");
        object[] args = { be, "", 1 };
        Call(bf, "Insert", args);
        Assert.Equal("", args[1]);
        DataRow row = ((DataTable)Call(bf, "GetAll")).Select(stem + "_name = '" + name + "'").Single();
        Assert.Equal("在用", row["use_state_name"]);
        int id = Convert.ToInt32(row[stem + "_id"]);
        set(stem + "_id", id);
        set("memo", "二");
        args = new object[] { be, "", 1 };
        Call(bf, "UpDate", args);
        Assert.Equal("", args[1]);
        Assert.Equal("二", ((DataTable)Call(bf, "GetDateByID", id)).Rows[0]["memo"]);
        if (bf.GetType().GetMethod("Delete") == null) return;
        args = new object[] { be, "", 1 };
        Call(bf, "Delete", args);
        Assert.Equal("", args[1]);
        Assert.Equal(0, ((DataTable)Call(bf, "GetDateByID", id)).Rows.Count);
    }
}
