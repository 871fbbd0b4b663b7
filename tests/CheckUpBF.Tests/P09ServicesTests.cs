using System;
using System.Data;
using CheckUpBE;
using CheckUpBF;
using Xunit;

public class P09ServicesTests
{
    static string Unique(string s) { return s + Guid.NewGuid().ToString("N").Substring(0, 6); }

    [Fact]
    public void Public_holidays_are_added_changed_and_removed()
    {
        var bf = new Fw_publicholidayBF();
        string err = "";
        var h = new Fw_publicholidayBE { Holiday_name = Unique("春节"), Holiday_date = "2027-02-06", Holiday_Age1 = "18", Holiday_Age2 = "60", Holiday_SendTime = "08:00" };
        int id = bf.Insert(h, ref err, 1);
        Assert.Equal("", err);
        Assert.True(id > 0);
        h.Holiday_id = id;
        h.Holiday_date = "2027-02-07";
        bf.UpDate(h, ref err, 1);
        DataTable t = bf.GetDateByID(id);
        Assert.Equal(h.Holiday_name, t.Rows[0]["holiday_name"]);
        Assert.Equal("2027-02-07", t.Rows[0]["holiday_date"]);
        bf.Delete(h, ref err, 1);
        Assert.Equal("", err);
        Assert.Equal(0, bf.GetDateByID(id).Rows.Count);
    }

    [Fact]
    public void Changing_or_removing_a_missing_holiday_reports_it()
    {
        var bf = new Fw_publicholidayBF();
        string err = "";
        bf.UpDate(new Fw_publicholidayBE { Holiday_id = -5, Holiday_name = "x" }, ref err, 1);
        Assert.Equal("记录不存在", err);
        err = "";
        bf.Delete(new Fw_publicholidayBE { Holiday_id = -5 }, ref err, 1);
        Assert.Equal("记录不存在", err);
    }

    [Fact]
    public void A_body_type_is_read_with_its_node_type_name()
    {
        string err = "";
        string node = Unique("节点");
        new Fw_bodytype_nodetypeBF().Insert(new Fw_bodytype_nodetypeBE { Typename = node, Place = 1 }, ref err, 1);
        Assert.Equal("", err);
        DataRow n = new Fw_bodytype_nodetypeBF().GetAll().Select("typename = '" + node + "'")[0];
        int nodeId = Convert.ToInt32(n["bodynode_type_id"]);
        var bf = new Fw_bodytypeBF();
        string name = Unique("健康讲座");
        bf.Insert(new Fw_bodytypeBE { Bodytype_name = name, Bodynode_type_id = nodeId, Father = 0 }, ref err, 1);
        Assert.Equal("", err);
        DataRow r = bf.GetAll().Select("bodytype_name = '" + name + "'")[0];
        Assert.Equal(node, r["typename"]);
    }

    [Fact]
    public void Questionnaire_item_types_keep_their_place_and_parent()
    {
        var bf = new Wj_qst_item_typeBF();
        string err = "";
        string name = Unique("生活方式");
        bf.Insert(new Wj_qst_item_typeBE { Qst_item_type_name = name, Create_by = 1, Use_state_id = 1, Father = 0, Key = "k", Can_del = 1, Is_show = 1 }, ref err, 1);
        Assert.Equal("", err);
        DataRow r = bf.GetAll().Select("qst_item_type_name = '" + name + "'")[0];
        int id = Convert.ToInt32(r["qst_item_type_id"]);
        Assert.Equal(id, Convert.ToInt32(r["place"]));
        Assert.True(bf.UpDatePlace(id, 1, 1));
        Assert.True(bf.UpdateParentId(id, 7, 1));
        DataRow b = bf.GetDateByID(id).Rows[0];
        Assert.Equal(1, Convert.ToInt32(b["place"]));
        Assert.Equal(7, Convert.ToInt32(b["father"]));
        Assert.False(bf.UpDatePlace(-1, 1, 1));
    }
}
