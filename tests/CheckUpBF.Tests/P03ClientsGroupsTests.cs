using System;
using System.Data;
using System.Linq;
using CheckUpBE;
using CheckUpBF;
using Xunit;

public class P03ClientsGroupsTests
{
    static string Unique(string s) { return s + Guid.NewGuid().ToString("N").Substring(0, 6); }
    static readonly QueryBF q = new QueryBF();
    static int Id(DataTable t, string col, string where) { return Convert.ToInt32(t.Select(where)[0][col]); }

    [Fact]
    public void Client_dictionaries_are_maintained()
    {
        string err = "";
        var city = new Kh_cityBE { City_code = "0571", City_name = Unique("杭州"), Key = "hz" };
        new Kh_cityBF().Insert(city, ref err, 1);
        city.City_id = Id(new Kh_cityBF().GetAll(), "city_id", "city_name = '" + city.City_name + "'");
        var area = new Kh_areaBE { City_id = city.City_id, Area_code = "01", Area_name = Unique("西湖区") };
        new Kh_areaBF().Insert(area, ref err, 1);
        DataTable areas = new Kh_areaBF().GetDateByCity_ID(city.City_id);
        Assert.Equal(area.Area_name, areas.Rows[0]["area_name"]);
        area.Area_id = Convert.ToInt32(areas.Rows[0]["area_id"]);
        area.Palce = 4;
        new Kh_areaBF().UpDate(area, ref err, 1);
        Assert.Equal(4m, new Kh_areaBF().GetDateByID(area.Area_id).Rows[0]["palce"]);

        var m = new Kh_marriage_typeBF();
        var mt = new Kh_marriage_typeBE { Marriage_type_name = Unique("已婚"), Use_state_id = 1, Create_by = 1, Is_show = 1, Can_del = 1 };
        m.Insert(mt, ref err, 1);
        mt.Marriage_type_id = Id(m.GetAll(), "marriage_type_id", "marriage_type_name = '" + mt.Marriage_type_name + "'");
        Assert.True(m.UpDatePlace(mt.Marriage_type_id, 9, 1));
        Assert.Equal("在用", m.GetDateByID(mt.Marriage_type_id).Rows[0]["use_state_name"]);

        var c = new Kh_country_typeBF();
        var ct = new Kh_country_typeBE { Country_type_name = Unique("中国"), Use_state_id = 1, Create_by = 1, Can_del = 0 };
        c.Insert(ct, ref err, 1);
        Assert.Equal("", err);
        ct.Country_type_id = Id(c.GetDataSource(), "country_type_id", "country_type_name = '" + ct.Country_type_name + "'");
        c.Delete(ct, ref err, 1);
        Assert.Equal("该记录不允许删除", err);

        err = "";
        var us = new Kh_client_use_stateBF();
        var st = new Kh_client_use_stateBE { Client_use_state_name = Unique("正常"), Create_by = 1, Can_del = 1 };
        us.Insert(st, ref err, 1);
        us.Insert(st, ref err, 1);
        Assert.Equal("名称已存在", err);
        err = "";
        st.Client_use_state_id = Id(us.GetDataSource(), "client_use_state_id", "client_use_state_name = '" + st.Client_use_state_name + "'");
        us.Delete(st, ref err, 1);
        us.Delete(st, ref err, 1);
        Assert.Equal("记录不存在", err);
    }

    static int NewClient(string name, out string ccode)
    {
        string err = "";
        ccode = Unique("C");
        new Kh_clientBF().Insert(new Kh_clientBE { Ccode = ccode, Name = name, Birthday = DateTime.Today.AddYears(-30).AddDays(-1), Sex_id = 1, Client_use_state_id = 1, Create_by = 1 }, ref err, 1);
        Assert.Equal("", err);
        return q.GetInt("select cid from kh_client where ccode = '" + ccode + "'");
    }

    [Fact]
    public void Clients_are_kept_with_their_contacts_certificates_and_extra_info()
    {
        string err = "", ccode;
        int cid = NewClient("张三", out ccode);
        new Kh_client_infoBF().Insert(new Kh_client_infoBE { Cid = cid, Identity_card = "33010619900101123X", Address = "文三路1号", Group_id = 0 }, ref err, 1);
        Assert.Equal("", err);
        DataRow row = new Kh_clientBF().GetDateByID(cid).Rows[0];
        Assert.Equal("33010619900101123X", row["identity_card"]);
        Assert.Equal(30m, Convert.ToDecimal(row["age"]));
        Assert.Single(new Kh_clientBF().GetDateByStr_LW(" and ccode = '" + ccode + "'").Rows);
        new Kh_clientBF().Insert(new Kh_clientBE { Ccode = ccode, Name = "李四" }, ref err, 1);
        Assert.Equal("名称已存在", err);

        err = "";
        int mobile = 9100 + new Random().Next(800);
        q.execSql("insert into tt_contact_type(contact_type_id, contact_type_name) values (" + mobile + ", '手机')");
        var cc = new Kh_client_contactBF();
        cc.Insert(new Kh_client_contactBE { Cid = cid, Contact_type_id = mobile, Content = "13800000000", Is_defalt_show = 1, Use_state_id = 1, Create_by = 1 }, ref err, 1);
        Assert.Equal("手机", cc.GetDateByCid(cid).Rows[0]["contact_type_name"]);
        cc.UpDateNew(new Kh_client_contactBE { Cid = cid, Contact_type_id = mobile, Content = "13900000000", Use_state_id = 1 }, ref err, 1);
        Assert.Equal("13900000000", cc.GetDateForIsDefault(cid).Rows[0]["content"]);
        cc.Delete(mobile, cid);
        Assert.Equal(0, cc.GetDateByCid(cid).Rows.Count);
        cc.UpDateNew(new Kh_client_contactBE { Cid = cid, Contact_type_id = mobile }, ref err, 1);
        Assert.Equal("记录不存在", err);

        err = "";
        var cert = new Kh_client_certificateBF();
        cert.Insert(new Kh_client_certificateBE { Cid = cid, Client_certificate_type_id = 1, Certificate_code = "G123", Use_state_id = 1, Create_by = 1 }, ref err, 1);
        Assert.Equal("G123", cert.GetDateByCid(cid).Rows[0]["certificate_code"]);
        var ext = new Kh_client_ext_infoBF();
        ext.Insert(new Kh_client_ext_infoBE { Cid = cid, Info_type_id = 1, Ext_info_content = "喜欢早上体检", Use_state_id = 1, Create_by = 1 }, ref err, 1);
        var e = new Kh_client_ext_infoBE { Client_ext_info_id = Convert.ToInt32(ext.GetDateByCid(cid).Rows[0]["client_ext_info_id"]), Cid = cid, Info_type_id = 1, Ext_info_content = "改", Modify_by = "1" };
        ext.UpDate(e, ref err, 1);
        Assert.Equal("改", ext.GetDateByID(e.Client_ext_info_id).Rows[0]["ext_info_content"]);
        Assert.Equal("", err);

        new Kh_clientBF().Delete(new Kh_clientBE { Cid = cid }, ref err, 1);
        Assert.Equal(0, new Kh_clientBF().GetDateByID(cid).Rows.Count);
        new Kh_clientBF().Delete(new Kh_clientBE { Cid = cid }, ref err, 1);
        Assert.Equal("记录不存在", err);
    }

    [Fact]
    public void Hospitals_keep_their_logo_and_picture()
    {
        string err = "";
        var bf = new Kh_hospitalBF();
        int area = 9000 + new Random().Next(900);
        q.execSql("insert into kh_area(area_id, area_name) values (" + area + ", '测试区')");
        var h = new Kh_hospitalBE { Area_id = area, Hospital_code = "H1", Hospital_name = Unique("体检中心"), Logo = new byte[] { 1, 2, 0, 255 }, Hopital_picture = new byte[300], Tjphone = "123" };
        bf.Insert(h, ref err, 1);
        Assert.Equal("", err);
        DataRow row = bf.GetAll().Select("hospital_name = '" + h.Hospital_name + "'")[0];
        Assert.Equal(h.Logo, (byte[])row["logo"]);
        Assert.Equal("测试区", row["area_name"]);

        h.Hospital_id = Convert.ToInt32(row["hospital_id"]);
        h.Logo = new byte[] { 9 };
        bf.UpDate(h, ref err, 1);
        Assert.Equal(new byte[] { 9 }, (byte[])bf.GetDateByID(h.Hospital_id).Rows[0]["logo"]);
        bf.Insert(h, ref err, 1);
        Assert.Equal("保存失败！", err);
        err = "";
        h.Hospital_id = -1;
        bf.UpDate(h, ref err, 1);
        Assert.Equal("修改失败！", err);
        err = "";
        bf.Delete(h, ref err, 1);
        Assert.Equal("记录不存在", err);
    }
}
