/*
 * Integration tests that drive the business-facade classes end to end against a live database:
 * client and group dictionaries, clients with their contacts, hospitals, member cards, group
 * trees, batches and group registrations with payment. Each test makes its own rows, giving names
 * a random suffix through Unique, so lookups by name land on that test's rows. Where an Insert
 * does not return the new key, the test reads it back by that name through Id or the shared
 * QueryBF. Setup rows the facades cannot create are written with raw SQL, keyed by ids from
 * Ids.Draw. Errors come back through a ref string that the tests check and reset between steps.
 */
using System;
using System.Data;
using System.Linq;
using CheckUpBE;
using CheckUpBF;
using Xunit;

public class ClientsGroupsTests
{
    /// <summary>
    /// Adds the first six hex digits of a new GUID ("N" format has no hyphens), e.g. Unique("C")
    /// gives "C" plus six hex characters. With about 16.7 million suffixes, rows left by earlier
    /// runs are unlikely to clash with a new name.
    /// </summary>
    static string Unique(string s) { return s + Guid.NewGuid().ToString("N").Substring(0, 6); }
    /// <summary>
    /// One QueryBF shared by every test, used for raw SQL setup and for reading values the facades
    /// do not expose.
    /// </summary>
    static readonly QueryBF q = new QueryBF();
    /// <summary>
    /// Filters the table with a DataTable.Select expression and converts the first match's column,
    /// so numeric columns that come back as decimal still become int. If nothing matches, Select
    /// returns an empty array and [0] throws, which fails the test at the lookup step.
    /// </summary>
    static int Id(DataTable t, string col, string where) { return Convert.ToInt32(t.Select(where)[0][col]); }

    [Fact]
    public void Client_dictionaries_are_maintained()
    {
        // The facades report problems by writing into this ref string, so it is reset to ""
        // wherever a later assertion expects no error.
        string err = "";
        var city = new Kh_cityBE { City_code = "0571", City_name = Unique("杭州"), Key = "hz" };
        new Kh_cityBF().Insert(city, ref err, 1);
        // Insert does not hand back the new id, so it is read back by the unique name from the
        // full list.
        city.City_id = Id(new Kh_cityBF().GetAll(), "city_id", "city_name = '" + city.City_name + "'");
        var area = new Kh_areaBE { City_id = city.City_id, Area_code = "01", Area_name = Unique("西湖区") };
        new Kh_areaBF().Insert(area, ref err, 1);
        DataTable areas = new Kh_areaBF().GetDateByCity_ID(city.City_id);
        // The city is new, so its only area is the one just inserted and row 0 is that area.
        Assert.Equal(area.Area_name, areas.Rows[0]["area_name"]);
        area.Area_id = Convert.ToInt32(areas.Rows[0]["area_id"]);
        area.Palce = 4;
        new Kh_areaBF().UpDate(area, ref err, 1);
        // palce comes back as a boxed decimal. Assert.Equal compares it with object equality,
        // which is why the expected value is 4m; an int 4 would not match.
        Assert.Equal(4m, new Kh_areaBF().GetDateByID(area.Area_id).Rows[0]["palce"]);

        var m = new Kh_marriage_typeBF();
        var mt = new Kh_marriage_typeBE { Marriage_type_name = Unique("已婚"), Use_state_id = 1, Create_by = 1, Is_show = 1, Can_del = 1 };
        m.Insert(mt, ref err, 1);
        mt.Marriage_type_id = Id(m.GetAll(), "marriage_type_id", "marriage_type_name = '" + mt.Marriage_type_name + "'");
        // UpDatePlace reports success as a bool rather than through err.
        Assert.True(m.UpDatePlace(mt.Marriage_type_id, 9, 1));
        // GetDateByID joins in the use-state name, so Use_state_id 1 reads back as "在用".
        Assert.Equal("在用", m.GetDateByID(mt.Marriage_type_id).Rows[0]["use_state_name"]);

        var c = new Kh_country_typeBF();
        var ct = new Kh_country_typeBE { Country_type_name = Unique("中国"), Use_state_id = 1, Create_by = 1, Can_del = 0 };
        c.Insert(ct, ref err, 1);
        Assert.Equal("", err);
        ct.Country_type_id = Id(c.GetDataSource(), "country_type_id", "country_type_name = '" + ct.Country_type_name + "'");
        // Can_del = 0 makes Delete refuse the row and put "该记录不允许删除" into err instead of removing
        // it.
        c.Delete(ct, ref err, 1);
        Assert.Equal("该记录不允许删除", err);

        err = "";
        var us = new Kh_client_use_stateBF();
        var st = new Kh_client_use_stateBE { Client_use_state_name = Unique("正常"), Create_by = 1, Can_del = 1 };
        us.Insert(st, ref err, 1);
        // The same name a second time is rejected with "名称已存在"; the first insert's empty err is
        // overwritten.
        us.Insert(st, ref err, 1);
        Assert.Equal("名称已存在", err);
        err = "";
        st.Client_use_state_id = Id(us.GetDataSource(), "client_use_state_id", "client_use_state_name = '" + st.Client_use_state_name + "'");
        us.Delete(st, ref err, 1);
        // The row is already gone, so the second Delete writes "记录不存在".
        us.Delete(st, ref err, 1);
        Assert.Equal("记录不存在", err);
    }

    /// <summary>
    /// Creates a client with a fresh ccode and returns its cid, read back by ccode because Insert
    /// does not return the key. Birthday is today minus 30 years minus one day, so the thirtieth
    /// birthday was yesterday and the computed age is exactly 30 whenever the test runs.
    /// </summary>
    static int NewClient(string name, out string ccode)
    {
        string err = "";
        ccode = Unique("C");
        // Only the fields this helper needs are set; the others keep their defaults.
        new Kh_clientBF().Insert(new Kh_clientBE { Ccode = ccode, Name = name, Birthday = DateTime.Today.AddYears(-30).AddDays(-1), Sex_id = 1, Client_use_state_id = 1, Create_by = 1 }, ref err, 1);
        Assert.Equal("", err);
        return q.GetInt("select cid from kh_client where ccode = '" + ccode + "'");
    }

    [Fact]
    public void Clients_are_kept_with_their_contacts_certificates_and_extra_info()
    {
        string err = "", ccode;
        // ccode is passed out so later steps can query the client by it.
        int cid = NewClient("张三", out ccode);
        // The identity card lives in the separate client-info row keyed by Cid, not in the client
        // row.
        new Kh_client_infoBF().Insert(new Kh_client_infoBE { Cid = cid, Identity_card = "33010619900101123X", Address = "文三路1号", Group_id = 0 }, ref err, 1);
        Assert.Equal("", err);
        DataRow row = new Kh_clientBF().GetDateByID(cid).Rows[0];
        Assert.Equal("33010619900101123X", row["identity_card"]);
        // The age column is converted to decimal before comparing, so the test holds whatever
        // numeric type the query returns; the value is 30 because of NewClient's birthday.
        Assert.Equal(30m, Convert.ToDecimal(row["age"]));
        // GetDateByStr_LW takes an SQL fragment starting with " and " and uses it as an extra
        // filter; the unique ccode should match one row.
        Assert.Single(new Kh_clientBF().GetDateByStr_LW(" and ccode = '" + ccode + "'").Rows);
        // The name differs from the first client, so the "名称已存在" rejection here comes from the
        // reused ccode.
        new Kh_clientBF().Insert(new Kh_clientBE { Ccode = ccode, Name = "李四" }, ref err, 1);
        Assert.Equal("名称已存在", err);

        err = "";
        // The contact type is written straight into tt_contact_type with an id from Ids.Draw, and
        // that id doubles as the type key for the contact.
        int mobile = Ids.Draw(9100, 800);
        q.execSql("insert into tt_contact_type(contact_type_id, contact_type_name) values (" + mobile + ", '手机')");
        var cc = new Kh_client_contactBF();
        cc.Insert(new Kh_client_contactBE { Cid = cid, Contact_type_id = mobile, Content = "13800000000", Is_defalt_show = 1, Use_state_id = 1, Create_by = 1 }, ref err, 1);
        // GetDateByCid joins the contact type, so the name inserted above comes back with the
        // contact.
        Assert.Equal("手机", cc.GetDateByCid(cid).Rows[0]["contact_type_name"]);
        // No contact id is given: UpDateNew finds the row by Cid and Contact_type_id and replaces
        // its content.
        cc.UpDateNew(new Kh_client_contactBE { Cid = cid, Contact_type_id = mobile, Content = "13900000000", Use_state_id = 1 }, ref err, 1);
        // The contact was inserted with Is_defalt_show = 1, so it is the row GetDateForIsDefault
        // returns and it now shows the new number.
        Assert.Equal("13900000000", cc.GetDateForIsDefault(cid).Rows[0]["content"]);
        // Delete is keyed by contact type and client, not by a row id.
        cc.Delete(mobile, cid);
        Assert.Equal(0, cc.GetDateByCid(cid).Rows.Count);
        // After the delete, the same Cid and type pair finds nothing and err gets "记录不存在".
        cc.UpDateNew(new Kh_client_contactBE { Cid = cid, Contact_type_id = mobile }, ref err, 1);
        Assert.Equal("记录不存在", err);

        err = "";
        var cert = new Kh_client_certificateBF();
        cert.Insert(new Kh_client_certificateBE { Cid = cid, Client_certificate_type_id = 1, Certificate_code = "G123", Use_state_id = 1, Create_by = 1 }, ref err, 1);
        Assert.Equal("G123", cert.GetDateByCid(cid).Rows[0]["certificate_code"]);
        var ext = new Kh_client_ext_infoBF();
        ext.Insert(new Kh_client_ext_infoBE { Cid = cid, Info_type_id = 1, Ext_info_content = "喜欢早上体检", Use_state_id = 1, Create_by = 1 }, ref err, 1);
        // The row id is read back by Cid; this entity takes Modify_by as a string, unlike most
        // others here.
        var e = new Kh_client_ext_infoBE { Client_ext_info_id = Convert.ToInt32(ext.GetDateByCid(cid).Rows[0]["client_ext_info_id"]), Cid = cid, Info_type_id = 1, Ext_info_content = "改", Modify_by = "1" };
        ext.UpDate(e, ref err, 1);
        Assert.Equal("改", ext.GetDateByID(e.Client_ext_info_id).Rows[0]["ext_info_content"]);
        Assert.Equal("", err);

        // Deleting the client removes what GetDateByID returns, and a repeat delete reports
        // "记录不存在".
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
        // The hospital needs an area to join to, so one is written directly into kh_area with a
        // drawn id.
        int area = Ids.Draw(9000, 900);
        q.execSql("insert into kh_area(area_id, area_name) values (" + area + ", '测试区')");
        // The logo holds bytes from both ends of the byte range and the picture 300 zero bytes, to
        // show that binary columns round-trip unchanged.
        var h = new Kh_hospitalBE { Area_id = area, Hospital_code = "H1", Hospital_name = Unique("体检中心"), Logo = new byte[] { 1, 2, 0, 255 }, Hopital_picture = new byte[300], Tjphone = "123" };
        bf.Insert(h, ref err, 1);
        Assert.Equal("", err);
        DataRow row = bf.GetAll().Select("hospital_name = '" + h.Hospital_name + "'")[0];
        // xUnit compares byte arrays element by element, so this checks the stored logo exactly.
        Assert.Equal(h.Logo, (byte[])row["logo"]);
        // GetAll joins the area, which is why the area name written above comes back on the
        // hospital row.
        Assert.Equal("测试区", row["area_name"]);

        h.Hospital_id = Convert.ToInt32(row["hospital_id"]);
        h.Logo = new byte[] { 9 };
        // The update replaces the four-byte logo with a single byte, read back by id.
        bf.UpDate(h, ref err, 1);
        Assert.Equal(new byte[] { 9 }, (byte[])bf.GetDateByID(h.Hospital_id).Rows[0]["logo"]);
        // Inserting the same entity again, now with its id and name already stored, fails with
        // "保存失败！".
        bf.Insert(h, ref err, 1);
        Assert.Equal("保存失败！", err);
        err = "";
        h.Hospital_id = -1;
        // No hospital has id -1, so the update fails with "修改失败！"; the next Delete of the same id
        // reports "记录不存在".
        bf.UpDate(h, ref err, 1);
        Assert.Equal("修改失败！", err);
        err = "";
        bf.Delete(h, ref err, 1);
        Assert.Equal("记录不存在", err);
    }

    [Fact]
    public void Cards_and_client_classes_are_kept_with_their_discounts()
    {
        string err = "";
        var card = new Ka_card_typeBF();
        var k = new Ka_card_typeBE { Card_type_name = Unique("金卡"), Persons = 2, Use_state_id = 1, Create_by = 1, Can_del = 1 };
        // Card type insert also returns no key, so the id is found by its unique name.
        card.Insert(k, ref err, 1);
        k.Card_type_id = Id(card.GetAll(), "card_type_id", "card_type_name = '" + k.Card_type_name + "'");
        k.Persons = 3; k.Modify_by = 1;
        card.UpDate(k, ref err, 1);
        // persons comes back as decimal, so the new value 3 is compared as 3m.
        Assert.Equal(3m, card.GetDateByID(k.Card_type_id).Rows[0]["persons"]);
        Assert.Equal("", err);

        var type = new Ka_client_class_typeBE { Client_class_name = Unique("VIP"), Use_state_id = 1, Create_by = 1, Can_del = 1 };
        new Ka_client_class_typeBF().Insert(type, ref err, 1);
        // The entity property Client_class_name maps to the column client_class_type_name.
        type.Client_class_type_id = Id(new Ka_client_class_typeBF().GetAll(), "client_class_type_id", "client_class_type_name = '" + type.Client_class_name + "'");
        // Appending to the name makes the update visible when the row is read back by id.
        type.Client_class_name += "改";
        new Ka_client_class_typeBF().UpDate(type, ref err, 1);
        Assert.Equal(type.Client_class_name, new Ka_client_class_typeBF().GetDateByID(type.Client_class_type_id).Rows[0]["client_class_type_name"]);

        var cls = new Ka_client_classBE { Class_name = Unique("钻石"), Client_class_type_id = type.Client_class_type_id, Use_state_id = 1, Create_by = 1, Can_del = 1 };
        var cbf = new Ka_client_classBF();
        cbf.Insert(cls, ref err, 1);
        // GetIDByName returns the id as a string, hence int.Parse.
        cls.Client_class_id = int.Parse(cbf.GetIDByName(cls.Class_name));
        Assert.True(cbf.UpDatePlace(cls.Client_class_id, 6, 1));
        // This GetDateByID returns Chinese column aliases: the joined class-type name and the sort
        // place.
        DataRow row = cbf.GetDateByID(cls.Client_class_id).Rows[0];
        Assert.Equal(type.Client_class_name, row["等级类型名称"]);
        // UpDatePlace set the place to 6; it reads back as decimal.
        Assert.Equal(6m, row["排序位置"]);
        // GetAllIdAndName comes from the separate query facade and should list the new class once.
        Assert.Single(new Ka_client_classQBF().GetAllIdAndName().Select("class_name = '" + cls.Class_name + "'"));

        // Discount is stored as a fraction, 0.9 here.
        var dt = new Ka_client_discount_typeBE { Client_discount_type_name = Unique("九折"), Discount = 0.9m, Use_state_id = 1, Create_by = 1 };
        new Ka_client_discount_typeBF().Insert(dt, ref err, 1);
        dt.Client_discount_type_id = Id(new Ka_client_discount_typeBF().GetAll(), "client_discount_type_id", "client_discount_type_name = '" + dt.Client_discount_type_name + "'");
        var disc = new Ka_client_class_discBF();
        // Is_has_time = 1 ties the discount to the given start and end times; the score
        // coefficient 1.5 goes with it.
        disc.Insert(new Ka_client_class_discBE { Client_class_id = cls.Client_class_id, Client_discount_type_id = dt.Client_discount_type_id, Is_has_time = 1, Start_time = "2026-01-01", End_time = "2026-12-31", Score_coefficient = 1.5m, Use_state_id = 1, Create_by = 1 }, ref err, 1);
        Assert.Equal("", err);
        // GetAllForShow joins class and discount type, so the row can be found by class name.
        DataRow d = disc.GetAllForShow().Select("class_name = '" + cls.Class_name + "'")[0];
        // The flag 1 is turned into the display text "是".
        Assert.Equal("是", d["is_has_time_show"]);
        Assert.Equal(dt.Client_discount_type_name, d["client_discount_type_name"]);

        cbf.Delete(cls, ref err, 1);
        // The class is already deleted, so the second call reports "记录不存在".
        cbf.Delete(cls, ref err, 1);
        Assert.Equal("记录不存在", err);
    }

    [Fact]
    public void Consumer_types_and_plus_minus_kinds_are_maintained()
    {
        string err = "";
        var bf = new Jj_consumer_typeBF();
        var c = new Jj_consumer_typeBE { Consumer_type_name = Unique("现金"), Use_state_id = 1, Create_by = 1, Is_show = 1 };
        bf.Insert(c, ref err, 1);
        // Consumer types are looked up by name the same way, since Insert returns no key.
        c.Consumer_type_id = Id(bf.GetAll(), "consumer_type_id", "consumer_type_name = '" + c.Consumer_type_name + "'");
        // Modify_by is set before UpDate so the change carries a modifier.
        c.Memo = "m"; c.Modify_by = 1;
        bf.UpDate(c, ref err, 1);
        Assert.Equal("m", bf.GetDateByID(c.Consumer_type_id).Rows[0]["memo"]);
        // The name is already stored, so the insert is rejected with "名称已存在".
        bf.Insert(c, ref err, 1);
        Assert.Equal("名称已存在", err);

        err = "";
        int id = Ids.Draw(9000, 900);
        // Plus-minus kinds are written directly with only id, name and use state.
        q.execSql("insert into jj_plus_minus_kind(plus_minus_kind_id, plus_minus_kind_name, use_state_id) values (" + id + ", '加项', 1)");
        var kind = new Jj_plus_minus_kindBF();
        // The update passes no name, and the name check below shows that UpDate leaves the stored
        // name as it was.
        kind.UpDate(new Jj_plus_minus_kindBE { Plus_minus_kind_id = id, Use_state_id = 2, Memo = "停", Modify_by = 1 }, ref err, 1);
        DataRow row = kind.GetDateByID(id).Rows[0];
        // Use state 2 is shown through the joined name "停用".
        Assert.Equal("停用", row["use_state_name"]);
        Assert.Equal("加项", row["plus_minus_kind_name"]);
        Assert.True(kind.UpDatePlace(id, 2, 1));
        // No item type has id -1, so UpDatePlace returns false rather than throwing.
        Assert.False(new Jj_plus_minus_item_typeBF().UpDatePlace(-1, 2, 1));
        // An id that matches no kind makes UpDate write "记录不存在".
        kind.UpDate(new Jj_plus_minus_kindBE { Plus_minus_kind_id = -1 }, ref err, 1);
        Assert.Equal("记录不存在", err);
    }

    [Fact]
    public void Group_dictionaries_report_models_analyses_and_illness_texts_are_maintained()
    {
        string err = "";
        var ct = new Tt_contact_typeBE { Contact_type_name = Unique("电话"), Use_state_id = 1, Create_by = 1, Can_del = 0 };
        // This contact type has Can_del = 0, so the delete below is refused.
        new Tt_contact_typeBF().Insert(ct, ref err, 1);
        ct.Contact_type_id = Id(new Tt_contact_typeBF().GetAll(), "contact_type_id", "contact_type_name = '" + ct.Contact_type_name + "'");
        new Tt_contact_typeBF().Delete(ct, ref err, 1);
        Assert.Equal("该记录不允许删除", err);

        err = "";
        // The property is spelled Discont; Place 3 reads back as decimal 3.
        var gd = new Tt_gr_discount_typeBE { Gr_discount_type_name = Unique("团折"), Discont = 8, Place = 3, Use_state_id = 1, Create_by = 1 };
        new Tt_gr_discount_typeBF().Insert(gd, ref err, 1);
        Assert.Equal(3m, new Tt_gr_discount_typeBF().GetAll().Select("gr_discount_type_name = '" + gd.Gr_discount_type_name + "'")[0]["place"]);
        var gc = new Tt_gr_class_typeBE { Gr_class_type_name = Unique("大客户"), Use_state_id = 1, Create_by = 1 };
        new Tt_gr_class_typeBF().Insert(gc, ref err, 1);
        Assert.Single(new Tt_gr_class_typeBF().GetAll().Select("gr_class_type_name = '" + gc.Gr_class_type_name + "'"));

        var mdl = new Tt_gr_report_mdlBE { Cover_title = Unique("团体报告"), Cover_content = "封面", Is_show_time = 1, Use_state_id = 1, Create_by = 1 };
        new Tt_gr_report_mdlBF().Insert(mdl, ref err, 1);
        // The report model id is read straight from tt_gr_report_mdl by its unique cover title.
        mdl.Gr_report_mdl_id = q.GetInt("select gr_report_mdl_id from tt_gr_report_mdl where cover_title = '" + mdl.Cover_title + "'");
        var dtl = new Tt_gr_report_mdl_dtlBF();
        // Detail rows hang off the model by Gr_report_mdl_id and are listed by
        // GetDateByGrReportMdlID.
        dtl.Insert(new Tt_gr_report_mdl_dtlBE { Gr_report_mdl_id = mdl.Gr_report_mdl_id, Content_explain = "总述", Content = "正文", Use_state_id = 1, Create_by = 1 }, ref err, 1);
        Assert.Equal("正文", dtl.GetDateByGrReportMdlID(mdl.Gr_report_mdl_id).Rows[0]["content"]);
        Assert.Equal("在用", new Tt_gr_report_mdlBF().GetDateByID(mdl.Gr_report_mdl_id).Rows[0]["use_state_name"]);
        // Single() throws unless exactly one row has this id, so this also checks GetAll lists the
        // model once.
        Assert.Equal("封面", new Tt_gr_report_mdlBF().GetAll().Select("gr_report_mdl_id = " + mdl.Gr_report_mdl_id).Single()["cover_content"]);

        var at = new Tt_analyse_m_typeBE { Analyse_m_type_name = Unique("血脂"), Use_state_id = 1, Create_by = 1 };
        new Tt_analyse_m_typeBF().Insert(at, ref err, 1);
        // The analysis type id is needed as the foreign key of the analysis text inserted next.
        at.Analyse_m_type_id = q.GetInt("select analyse_m_type_id from tt_analyse_m_type where analyse_m_type_name = '" + at.Analyse_m_type_name + "'");
        new Tt_analyse_mBF().Insert(new Tt_analyse_mBE { Analyse_m_type_id = at.Analyse_m_type_id, Content = "血脂偏高", Create_by = 1 }, ref err, 1);
        Assert.Equal("血脂偏高", new Tt_analyse_mBF().GetDateByTypeID(at.Analyse_m_type_id).Rows[0]["content"]);

        new Tt_ill_reason_mBF().Insert(new Tt_ill_reason_mBE { Ill_name = Unique("脂肪肝"), Reason = "饮食", Create_by = 1 }, ref err, 1);
        var st = new Tt_ill_sum_m_typeBE { Ill_sum_m_type_name = Unique("总结"), Create_by = 1 };
        new Tt_ill_sum_m_typeBF().Insert(st, ref err, 1);
        // The same pattern for illness summaries: type first, then text keyed by its id.
        st.Ill_sum_m_type_id = q.GetInt("select ill_sum_m_type_id from tt_ill_sum_m_type where ill_sum_m_type_name = '" + st.Ill_sum_m_type_name + "'");
        new Tt_ill_sum_mBF().Insert(new Tt_ill_sum_mBE { Ill_sum_m_type_id = st.Ill_sum_m_type_id, Content = "总体良好", Create_by = 1 }, ref err, 1);
        Assert.Equal("总体良好", new Tt_ill_sum_mBF().GetDateByTypeID(st.Ill_sum_m_type_id).Rows[0]["content"]);
        // All inserts since the last reset share err, so "" here means none of them wrote an
        // error.
        Assert.Equal("", err);
        // No summary has id -1, so the delete reports "记录不存在".
        new Tt_ill_sum_mBF().Delete(new Tt_ill_sum_mBE { Ill_sum_m_id = -1 }, ref err, 1);
        Assert.Equal("记录不存在", err);
    }

    [Fact]
    public void Group_managers_are_listed_with_their_client_details()
    {
        string err = "", ccode;
        int cid = NewClient("王经理", out ccode);
        // A group row is written straight into tt_groups with a drawn id and a unique name.
        int group = Ids.Draw(8000, 999);
        q.execSql("insert into tt_groups(group_id, group_name) values (" + group + ", '" + Unique("某公司") + "')");
        var bf = new Tt_gr_managerBF();
        bf.Insert(new Tt_gr_managerBE { Cid = cid, Group_id = group, Use_state_id = 1, Memo = "主管" }, ref err, 1);
        // The listing joins the manager row to the client and the use state, giving the client's
        // name and "在用".
        DataRow row = bf.Get_TT_Group_Mamager_ClientByGroup(group).Rows[0];
        Assert.Equal("王经理", row["name"]);
        Assert.Equal("在用", row["use_state_name"]);
        // The manager row's id comes from the listing and is reused for update and delete.
        var m = new Tt_gr_managerBE { Gr_manager_id = Convert.ToInt32(row["gr_manager_id"]), Cid = cid, Group_id = group, Use_state_id = 2, Modify_by = 1 };
        bf.UpDate(m, ref err, 1);
        // use_state_id is decimal in this result, so the new value 2 is compared as 2m.
        Assert.Equal(2m, bf.GetDateByID(m.Gr_manager_id).Rows[0]["use_state_id"]);
        bf.Delete(m, ref err, 1);
        Assert.Equal("", err);
        // The first delete left err empty; the second finds no row and reports "记录不存在".
        bf.Delete(m, ref err, 1);
        Assert.Equal("记录不存在", err);
    }

    [Fact]
    public void Groups_are_imported_as_a_tree_and_found_with_their_fathers()
    {
        string err = "";
        var bf = new imp_tt_groupsBF();
        string name = Unique("测试集团");
        // This Insert returns the new group id; Father = 0 makes a top-level group, and the
        // returned id becomes the child's Father.
        int top = bf.Insert(new Tt_groupsBE { Group_name = name, Father = 0, Use_state_id = 1, Key = Unique("K") }, ref err, 1);
        string dept = Unique("财务部");
        int child = bf.Insert(new Tt_groupsBE { Group_name = dept, Father = top, Use_state_id = 1, Key = Unique("K") }, ref err, 1);
        Assert.Equal("", err);
        // fatherlst1 holds the path from the top group down to this one, wrapped in commas: with
        // top 10 and child 11 it reads ",10,11,".
        Assert.Equal("," + top + "," + child + ",", q.GetScalar("select fatherlst1 from v_tt_groups where group_id = " + child));
        DataTable found = bf.GetGroupByName(dept);
        // Searching by the department name returns the match together with its father, so both ids
        // are found.
        Assert.Equal(2, found.Select("group_id in (" + top + "," + child + ")").Length);
        Assert.True(bf.IsFather(top));
        Assert.True(new GroupBF().IsHasChild(top));
        Assert.True(new Tt_groupsQueryBF().IsGroupHasChildrenGroup(top));
        // The lookup by name and father finds the child's id under this top group.
        Assert.Equal(child, Convert.ToInt32(new Tt_groupsQueryBF().GetIsHasGroup_NameByFatherAndGroup_Name(dept, top).Rows[0]["group_id"]));

        // A second child with the same name under the same father is refused: Insert returns -1
        // and sets "相同父团体下已有同名子团体".
        Assert.Equal(-1, bf.Insert(new Tt_groupsBE { Group_name = dept, Father = top, Use_state_id = 1, Key = Unique("K") }, ref err, 1));
        Assert.Equal("相同父团体下已有同名子团体", err);
        err = "";
        // No Pym is given; the update derives it from the new name as pinyin initials, "CWC".
        var g = new Tt_groupsBE { Group_id = child, Group_name = "财务处", Father = top, Use_state_id = 1, Place = 2, Modify_by = 1 };
        bf.UpDate(g, ref err, 1);
        Assert.Equal("CWC", bf.GetDateByID(child).Rows[0]["pym"]);
        // The top group still has a child, so Delete refuses it.
        bf.Delete(new Tt_groupsBE { Group_id = top }, ref err, 1);
        Assert.Equal("该记录不允许删除", err);

        err = "";
        // DelGroupByID removes the child; after that the top group is no longer a father.
        new GroupBF().DelGroupByID(child, ref err, 1);
        Assert.Equal("", err);
        Assert.False(bf.IsFather(top));
        // The group is gone, so the second removal sets the code "E0002".
        new GroupBF().DelGroupByID(child, ref err, 1);
        Assert.Equal("E0002", err);
    }

    [Fact]
    public void Group_members_are_added_and_listed_under_the_group_and_its_fathers()
    {
        string err = "", ccode;
        var imp = new imp_tt_groupsBF();
        // No Father is set here, so the group is top level by the entity's default.
        int top = imp.Insert(new Tt_groupsBE { Group_name = Unique("总公司"), Use_state_id = 1, Key = Unique("K") }, ref err, 1);
        int mid = imp.Insert(new Tt_groupsBE { Group_name = "分公司", Father = top, Use_state_id = 1, Key = Unique("K") }, ref err, 1);
        string team = Unique("车间");
        int sub = imp.Insert(new Tt_groupsBE { Group_name = team, Father = mid, Use_state_id = 1, Key = Unique("K") }, ref err, 1);
        // GetGroupByName returns the matched subgroup and each of its ancestors, three rows in
        // all.
        Assert.Equal(3, imp.GetGroupByName(team).Select("group_id in (" + top + "," + mid + "," + sub + ")").Length);
        int cid = NewClient("赵六", out ccode);
        var query = new Tt_groupsQueryBF();
        // With no members yet the max-place query returns 1 for the top group.
        Assert.Equal(1, query.GetTT_GR_Cilent_Max_PlaceByGroup_id(top));

        var bf = new Ins_tt_gr_clientBF();
        // The member is added to the lowest group only.
        bf.Insert(1, sub, cid, 1, ref err, 1);
        Assert.Equal("", err);
        Assert.Equal("赵六", query.Getgr_Clients_ByGroup_id(sub).Rows[0]["name"]);
        // Listing members by the top group includes the subgroup's member, and after the insert
        // the max-place value for the top group rises from 1 to 2.
        Assert.Single(query.Gettt_gr_clientsByGroup_id(top).Rows);
        Assert.Equal(2, query.GetTT_GR_Cilent_Max_PlaceByGroup_id(top));
        // The same client in the same group is refused with "名称已存在".
        bf.Insert(1, sub, cid, 1, ref err, 1);
        Assert.Equal("名称已存在", err);

        err = "";
        // Delete is keyed by group and client; a second call finds nothing and reports "记录不存在".
        bf.Delete(sub, cid, ref err, 1);
        Assert.Empty(query.Getgr_Clients_ByGroup_id(sub).Rows);
        bf.Delete(sub, cid, ref err, 1);
        Assert.Equal("记录不存在", err);
    }

    [Fact]
    public void Group_batches_show_their_registrations_combos_payments_and_discount()
    {
        string err = "", ccode;
        int group = new imp_tt_groupsBF().Insert(new Tt_groupsBE { Group_name = Unique("学校"), Use_state_id = 1, Key = Unique("K") }, ref err, 1);
        int cid = NewClient("孙七", out ccode);
        // One drawn id n keys every setup row below (batch, arrangement, registration, link,
        // combo, person meal), so the rows join to each other.
        int n = Ids.Draw(70000, 20000);
        q.execSql("insert into tt_gr_batch(gr_batch_id, group_id, grbatch) values (" + n + ", " + group + ", '3')");
        q.execSql("insert into tj_arrange(arrange_id, state_time, end_time) values (" + n + ", '2031-05-06 08:00:00', '2031-05-06 11:00:00')");
        q.execSql("insert into tj_regist(reg_id, cid, barcode, meal_name, arrange_id) values (" + n + ", " + cid + ", 'B" + n + "', '入职套餐', " + n + ")");
        q.execSql("insert into tt_gr_batchl_reg(gr_batch_id, reg_id) values (" + n + ", " + n + ")");
        q.execSql("insert into tc_com(com_id, com_name, pay_price, discount) values (" + n + ", '血常规', 30, 0.5)");
        q.execSql("insert into tj_person_meal(person_meal_id, reg_id, com_id) values (" + n + ", " + n + ", " + n + ")");

        var query = new Tt_groupsQueryBF();
        // The result 3 is the grbatch value of the single batch inserted for this group.
        Assert.Equal(3, query.GetKa_Client_Class_Name(group));
        Assert.Equal("入职套餐", query.GetTT_GroupBatch_MealNameByRegID(group, n, n));
        // An unknown registration id gives "" instead of throwing.
        Assert.Equal("", query.GetTT_GroupBatch_MealNameByRegID(group, n, -1));
        Assert.Equal(n, Convert.ToInt32(query.GetTT_Group_RegID_ByGroupAndBatch(group, n).Rows[0]["reg_id"]));
        // The combo name carries a bracketed price: pay_price 30 times discount 0.5 gives 15. Only
        // the start is checked, so the exact tail formatting is not pinned.
        Assert.StartsWith("血常规【15", query.GetV_TT_BATCHL_REG_MEAL_COMByGroupidAndBatchid(group.ToString()).Rows[0]["com_name"].ToString());
        Assert.Equal(ccode, query.GetTT_Group_Batch_RegInClient(group, n).Rows[0]["ccode"]);
        // state_time comes from the arrangement the registration points to.
        Assert.Equal(new DateTime(2031, 5, 6, 8, 0, 0), query.GetTT_Group_batach_regin_clientByGroupAndBatch(group, n).Rows[0]["state_time"]);
        // The client counts as registered because the registration is linked to one of the group's
        // batches.
        Assert.True(new GroupBF().IsClientReged(group, cid));
        // No discount was set for the group, and the query returns 1.
        Assert.Equal(1d, query.GetDiscountByGroup_id(group));
        // A group contact with type id 0, read back through the contact view.
        q.execSql("insert into tt_gr_contact(gr_contact_id, group_id, contact_type_id, content) values (" + n + ", " + group + ", 0, '0571-1234')");
        Assert.Equal("0571-1234", query.Getv_tt_gr_contactByGroup_id(group).Rows[0]["content"]);
        // Combo n is already in the person meal, and the result for id n leaves it out.
        Assert.Empty(query.Getperson_mealComNotInMealID(n).Select("com_id = " + n));

        // Records a should-pay amount of 500 under key n, read back by the first argument.
        new GroupRegBF().InsertGroupMoney(n, 1, 500, 1, 1, ref err, 1);
        Assert.Equal(500m, query.Gettt_group_batch_sf_pay_detailByGroup_id(n).Rows[0]["should_pay"]);
        // Key -1 matches nothing, so the call reports "记录不存在".
        new GroupRegBF().InsertGroupMoney(-1, 1, 500, 1, 1, ref err, 1);
        Assert.Equal("记录不存在", err);

        err = "";
        // The group has registrations, so deletion is refused with "E0003", unlike the "E0002" for
        // a missing group.
        new GroupBF().DelGroupByID(group, ref err, 1);
        Assert.Equal("E0003", err);
    }

    [Fact]
    public void Groups_are_kept_with_their_money_cap_and_salesperson()
    {
        string err = "";
        var bf = new Tt_groupsBF();
        string name = Unique("电力公司");
        int top = bf.Insert(new Tt_groupsBE { Group_name = name, Use_state_id = 1, Key = Unique("K") }, ref err, 1);
        int sub = bf.Insert(new Tt_groupsBE { Group_name = "一车间", Father = top, Use_state_id = 1, Key = Unique("K") }, ref err, 1);
        Assert.Equal("", err);
        // Unlike imp_tt_groupsBF, which returns -1, this facade throws an Exception for a
        // duplicate child name under one father.
        var ex = Assert.Throws<Exception>(() => bf.Insert(new Tt_groupsBE { Group_name = "一车间", Father = top, Use_state_id = 1, Key = Unique("K") }, ref err, 1));
        Assert.Equal("相同父团体下不能添加相同的子团体，请确认！", ex.Message);
        // The child's pym is read by SQL; searching by it returns the child and its father.
        Assert.Equal(2, bf.GetGroupByPYM(new QueryBF().GetScalar("select pym from tt_groups where group_id = " + sub)).Select("group_id in (" + top + "," + sub + ")").Length);
        // An explicit Pym is stored as given rather than derived from the name.
        bf.UpDate(new Tt_groupsBE { Group_id = sub, Group_name = "二车间", Father = top, Use_state_id = 1, Pym = "EJ", Modify_by = 1 }, ref err, 1);
        Assert.Equal("EJ", bf.GetDateByID(sub).Rows[0]["pym"]);

        // Sets the group's money cap to 1000.
        Assert.True(bf.UpdateGroupMaxMoney(top, 1000m));
        Assert.Equal(1000m, bf.GetGroupMaxMoney(top));
        int n = Ids.Draw(60000, 9000);
        q.execSql("insert into tt_gr_batch(gr_batch_id, group_id, grbatch) values (" + n + ", " + top + ", '1')");
        // The group's only registration should pay 800, which is what GetGroupRegMaxMoney then
        // returns.
        q.execSql("insert into tj_regist(reg_id, should_pay) values (" + n + ", 800)");
        q.execSql("insert into tt_gr_batchl_reg(gr_batch_id, reg_id) values (" + n + ", " + n + ")");
        Assert.Equal(800m, bf.GetGroupRegMaxMoney(top));
        // Deleting first leaves at most one row for parameter "30000" before inserting it with
        // value "1".
        q.execSql("delete from jb_sys_para_lst where para_code = '30000'");
        q.execSql("insert into jb_sys_para_lst(para_id, para_code, para_values) values (" + n + ", '30000', '1')");
        // With the parameter set the cap is enforced: 800 + 200 = 1000 is allowed, 800 + 250 =
        // 1050 is not.
        Assert.True(bf.isRegGroupInfo(top, 200m));
        Assert.False(bf.isRegGroupInfo(top, 250m));
        q.execSql("delete from jb_sys_para_lst where para_code = '30000'");
        // With the parameter row removed, the same 250 passes.
        Assert.True(bf.isRegGroupInfo(top, 250m));
        // UpDateYwy returns "" on success; the salesperson for worker 1 then reads back as
        // "系统管理员", while batch -1 gets "E0002".
        Assert.Equal("", bf.UpDateYwy(n, 1, 1));
        Assert.Equal("系统管理员", bf.GetGroupBatchYwyByGroupID(top, n).Rows[0]["real_name"]);
        Assert.Equal("E0002", bf.UpDateYwy(-1, 1, 1));
        Assert.False(bf.UpdateGroupYwyID(top, -1, 1, 1));

        // The top group still has a subgroup, so Delete refuses it.
        bf.Delete(new Tt_groupsBE { Group_id = top }, ref err, 1);
        Assert.Equal("该记录不允许删除", err);
    }

    [Fact]
    public void Member_cards_are_made_topped_up_charged_and_printed()
    {
        string err = "";
        var bf = new Ka_card_type_detailBF();
        string type = Unique("银卡");
        // Creates a card type whose name is the unique string, then finds its id by that name.
        bf.Insert(1, 1, 0, 0, 0, 0, 0, 0, 0, 0m, 0m, 0.95m, "", type, ref err);
        Assert.Equal("", err);
        int typeId = Convert.ToInt32(bf.getDataByTypeName(type).Rows[0]["card_type_detail_id"]);
        string code = Unique("V");
        // CardInsert returns "0" on success; the card starts with 100.
        Assert.Equal("0", bf.CardInsert(code, typeId, 1, 1, 1, "123", 100m, 100m, "", "", "钱八", "某路", "", "", "127.0.0.1", "2099-12-31", "2020-01-01"));
        // The last argument picks the kind of change: "2" adds 50, "3" takes 30, leaving 100 + 50
        // - 30 = 120.
        Assert.Equal("0", bf.UpdCardMoney(code, 50m, 1, "127.0.0.1", "2"));
        Assert.Equal("0", bf.UpdCardMoney(code, 30m, 1, "127.0.0.1", "3"));
        Assert.Equal(120m, bf.GetCardManagerByCodeHasClomntName(code).Rows[0]["余额"]);
        // The log has one entry each for the opening amount, the top-up and the charge; sorting
        // ordinally makes the comparison independent of row order.
        Assert.Equal(new[] { "充值", "初始金额", "扣费" }, bf.GetCardLog(code).Rows.Cast<DataRow>().Select(r => r["memo"].ToString()).OrderBy(m => m, StringComparer.Ordinal).ToArray());
        // Both checks pass silently while the card is valid and the password matches.
        bf.CheckCardAvailability(code);
        bf.CheckCardPwd(code, "123");
        // Taking 500 from a balance of 120 throws MyException with code "E0801" in s.
        Assert.Equal("E0801", Assert.Throws<MyException>(() => bf.UpdCardMoney(code, 500m, 1, "127.0.0.1", "3")).s);
        Assert.Equal("密码错误！", Assert.Throws<MyException>(() => bf.CheckCardPwd(code, "x")).s);

        // The receipt DataSet has named tables; UserInfo carries the card holder and Hospital the
        // hospital name.
        DataSet receipt = bf.GetPiaoJu("50", code, 1, "L001");
        Assert.Equal("钱八", receipt.Tables["UserInfo"].Rows[0]["UserName"]);
        Assert.Equal("体检中心", receipt.Tables["Hospital"].Rows[0]["HospitalName"]);

        // After state 2 is set, CheckCardState throws.
        bf.UpdCardState(code, 2, 1, "127.0.0.1");
        Assert.Throws<MyException>(() => bf.CheckCardState(code));
        // The card type still has a card, so Delete reports "E0003".
        bf.Delete(typeId, ref err);
        Assert.Equal("E0003", err);
    }

    [Fact]
    public void Group_members_are_registered_into_a_batch_with_their_combos()
    {
        string err = "", ccode, barcode = "";
        int group = new imp_tt_groupsBF().Insert(new Tt_groupsBE { Group_name = Unique("医院"), Use_state_id = 1, Key = Unique("K") }, ref err, 1);
        int cid = NewClient("周九", out ccode);
        int n = Ids.Draw(40000, 20000);
        // Two batches of the group, grbatch '1' and '2', keyed n and n + 1.
        q.execSql("insert into tt_gr_batch(gr_batch_id, group_id, grbatch) values (" + n + ", " + group + ", '1')");
        q.execSql("insert into tt_gr_batch(gr_batch_id, group_id, grbatch) values (" + (n + 1) + ", " + group + ", '2')");
        // Two combos, 80 and 100; only the first gets a detail row linking item n.
        q.execSql("insert into tc_com(com_id, com_name, com_price, pay_price) values (" + n + ", '肝功能', 80, 80)");
        q.execSql("insert into tc_com(com_id, com_name, com_price, pay_price) values (" + (n + 1) + ", '胸片', 100, 100)");
        q.execSql("insert into tc_com_detail(com_detail_id, com_id, item_id) values (" + n + ", " + n + ", " + n + ")");

        var bf = new Ins_tt_group_tj_registBF();
        // Combo ids are passed as a comma-terminated list, in the same order as the discounts
        // "0.5,1,".
        string coms = n + "," + (n + 1) + ",";
        // Per-combo price times discount: 80 × 0.5 = 40 and 100 × 1 = 100, totalling 140. The call
        // returns the registration id as a string and also writes it to barcode.
        string reg = bf.InsertClient_discount_pay(0, "肝功能,胸片", "0.5,1,", "", "操作员", 180m, 140m, 1m, n, cid, "", 1, 1, "", "", 1m, coms, 2, "入职套餐", 140m,
            "YW9", "业务丙", ref err, 1, 0, 180m, 0, 0, ref barcode, 0);
        Assert.Equal("", err);
        Assert.Equal(reg, barcode);
        // The new registration has check state 23, and one matching row in tj_reg_time.
        Assert.Equal(23, q.GetInt("select check_state_id from tj_regist where reg_id = " + reg));
        Assert.Equal(1, q.GetInt("select count(*) from tj_reg_time where check_state_id = 23 and reg_id = " + reg));
        // The clerk code and name are stored on their own row for the registration.
        Assert.Equal(new object[] { "YW9", "业务丙" }, q.GetTable("select clerk_code, clerk_name from tj_reg_clerk where reg_id = " + reg).Rows.Cast<DataRow>().Single().ItemArray);
        DataTable meal = q.GetTable("select com_id, pay_price from tj_person_meal where reg_id = " + reg + " order by com_id");
        // Rows ordered by com_id give combo n at 40 and combo n + 1 at 100.
        Assert.Equal(new[] { 40m, 100m }, meal.Rows.Cast<DataRow>().Select(r => (decimal)r["pay_price"]).ToArray());
        // The check item created from combo n's detail row gets place n.
        Assert.Equal(n, q.GetInt("select place from tj_check_item where reg_id = " + reg + " and item_id = " + n));
        Assert.Equal(ccode, new Tt_groupsQueryBF().GetTT_Group_Batch_RegInClient(group, n).Rows[0]["ccode"]);
        // The registration writes one log entry, content matched by prefix and meal name, for
        // worker 1.
        Assert.Equal(1, q.GetInt("select count(*) from jb_log where content_before_operate like '团体登记，体检号：" + "%入职套餐' and worker_id = 1"));

        // The same client in the same batch is refused with "名称已存在".
        bf.Insert(0, "", "操作员", 0m, 0m, 1m, n, cid, "", 1, 1, "", "", 1m, coms, 2, "入职套餐", 0m, "", "", ref err, 1);
        Assert.Equal("名称已存在", err);
        // The third argument names the target by grbatch: 2 moves it to batch n + 1, while 9
        // matches no batch of this group and returns false.
        Assert.True(bf.Update_tt_groupBatch_byregid(Convert.ToInt32(reg), group, 2, 1));
        Assert.Single(new Tt_groupsQueryBF().GetTT_Group_Batch_RegInClient(group, n + 1).Rows);
        Assert.False(bf.Update_tt_groupBatch_byregid(Convert.ToInt32(reg), group, 9, 1));

        // The optional trailing arguments store doctor name, doctor phone and reimbursement type
        // on the registration.
        reg = bf.InsertClient_discount_pay(0, "", "", "", "操作员", 0m, 0m, 1m, n, NewClient("郑一", out ccode), "", 1, 1, "", "", 1m, "", 0, "", 0m,
            "", "", ref err, 1, 0, 0m, 0, 0, ref barcode, 0, "王医生", "13800000000", "公费");
        Assert.Equal(new object[] { "王医生", "13800000000", "公费" }, q.GetTable("select doctor_name, doctor_phone, baoxiao_type from tj_regist where reg_id = " + reg).Rows[0].ItemArray);
        // InsertZhiyeClient also writes a kh_client_zyb row with check_type 2 and harmfulyears 5.
        reg = bf.InsertZhiyeClient(0, "", "", "操作员", 0m, 0m, 1m, n, NewClient("王二", out ccode), "", 1, 1, "", "", 1m, "", 0, "", 0m, "", "", ref err, 1, 2, 5);
        Assert.Equal(new object[] { 2m, 5m }, q.GetTable("select check_type, harmfulyears from kh_client_zyb where regid = " + reg).Rows[0].ItemArray);
    }

    [Fact]
    public void A_group_member_is_registered_with_the_group_package_and_paid_for_by_group_and_self()
    {
        string err = "", code = Unique("K"), barcode = "";
        int group = new Tt_groupsBF().Insert(new Tt_groupsBE { Group_name = Unique("化工厂"), Use_state_id = 1, Key = Unique("K") }, ref err, 1);
        // Consecutive ids from one draw: ks = n, item = n + 1, pkg = n + 2, add = n + 3, batch = n
        // + 4.
        int n = Ids.Draw(100000, 800000), ks = n, item = n + 1, pkg = n + 2, add = n + 3, batch = n + 4;
        q.execSql("insert into tt_gr_batch(gr_batch_id, group_id, grbatch) values (" + batch + ", " + group + ", '1')");
        q.execSql("insert into kh_marriage_type(marriage_type_id, marriage_type_name) values (" + n + ", '未婚')");
        q.execSql("insert into xm_item(item_id, item_name, window_place) values (" + ks + ", '内科', 1)");
        // Both items hang under the department item ks, which is what the station query below
        // filters on.
        q.execSql("insert into xm_item(item_id, item_name, father, window_place) values (" + item + ", '血压', " + ks + ", 1), (" + add + ", '肺功能', " + ks + ", 2)");
        // The package combo costs 100 and the added combo 40.
        q.execSql("insert into tc_com(com_id, com_name, com_price, pay_price) values (" + pkg + ", '内科检查', 100, 100), (" + add + ", '肺功能', 40, 40)");
        q.execSql("insert into tc_com_detail(com_detail_id, com_id, item_id) values (" + item + ", " + pkg + ", " + item + "), (" + add + ", " + add + ", " + add + ")");
        // Creates a meal holding combo pkg and ties it to this group and batch.
        new MealBF().InsertMealGroupAndMealCom(new Tc_mealBE { Meal_name = Unique("职工套餐"), Use_state_id = 1, Create_by = 1, Price = 100m, S_price = 100m, Discount = 1m }, ref err, 1, pkg.ToString(), 1, group, batch);
        // Single() makes sure the batch has exactly one meal, whose name and id the registration
        // uses.
        DataRow meal = new MealBF().GetMealDTByGroupBatchId(group, batch).Rows.Cast<DataRow>().Single();
        string mealName = meal["meal_name"].ToString();
        // Opens the client account and returns its cid; code is passed by ref.
        int cid = new QianTaiBF().OpenAcount(new Kh_clientBE { Name = "冯六", Birthday = new DateTime(1990, 1, 1), Sex_id = 1, Client_use_state_id = 1, Create_by = 1 }, new Kh_client_infoBE { Marriage_type_id = n, Group_id = group }, ref code, ref err, 1, "");
        // Registers the member into the batch with the group meal at 100.
        int reg = int.Parse(new Ins_tt_group_tj_registBF().InsertClient_discount_pay(0, "内科检查", "1,", "", "操作员", 100m, 100m, 1m, batch, cid, "", 1, 1, "", "", 1m, pkg + ",", 1, mealName, 100m,
            "", "", ref err, 1, Convert.ToInt32(meal["meal_id"]), 100m, 0, 0, ref barcode));
        // Adds combo add, 40, to the registration found by barcode.
        new Ins_tt_addandremoveitemBF().Insert(0, 0, "", "肺功能", barcode, "admin", 100m, 100m, 1m, reg, 1, 40m, 0m, add.ToString(), 1, "", 0, mealName, ref err, 1, 1m);
        Assert.Equal("", err);
        // The member's own receivable, of the added combo, goes with that combo alone in the batch's item count.
        Assert.Equal("肺功能", new Tj_Query_QT().GetGroupItemCount(group, batch).Rows.Cast<DataRow>().Single()["com_name"]);

        var model = new DataTable(); model.Columns.Add("name"); model.Columns.Add("content");
        var e = new DataTable();
        // A report over this batch; the empty tables and flags fill the constructor's remaining
        // arguments.
        var report = new NewDetailGroupReportBF("", 0, batch.ToString(), 5, model, false, false, false, false, false, false, false, true, false, false,
            false, "", e, e, e, e, e, e, false, 5, false, false, "", "", -1, -1, -1, -1, "", "", "", "0");
        // IdInStr is called before GetRegList, which then lists this registration with its meal
        // and the state "登记".
        report.IdInStr();
        DataRow listed = report.GetRegList().Rows.Cast<DataRow>().Single();
        Assert.Equal(new object[] { mealName, "登记" }, new[] { listed["套餐"], listed["体检状态"] });
        // Lists the registration's item names under department ks.
        Func<string[]> station = () => new Tj_ClientCheckBF().GetKhKsCheckItem(reg, ks, true).Rows.Cast<DataRow>().Select(r => r["item_name"].ToString()).ToArray();
        // Before the member pays, only the package item appears.
        Assert.Equal(new[] { "血压" }, station());

        int groupPay = 0;
        // Group payment of 100 for the batch; its id comes back through groupPay and feeds the
        // account detail.
        new Ins_tt_group_sf_payBF().Insert(ref groupPay, group, 1, 1, 100m, batch, ref err, 1);
        var account = new AccountBF();
        Assert.True(account.InsertAccountMoneyDetail(0, 2, 1, 1, 100m, "", 1, groupPay, 1, groupPay, 1, "", ref err));
        Func<string> isjf = () => new QianTaiBF().GetTodayReg().Select("预约单号 = '" + barcode + "'")[0]["缴费状态"].ToString();
        // With the group's 100 paid, the registration still counts as unpaid because the member's
        // 40 is open.
        Assert.Equal("未缴费", isjf());
        DataRow own = account.GetAccountCheckShouldPayBySQL(" and reg_id = " + reg).Rows.Cast<DataRow>().Single();
        // The member's own receivable is the 40 of the added combo.
        Assert.Equal(40m, own["应收金额"]);
        Assert.True(account.InsertCheckPayDetail(1, 1, Convert.ToInt32(own["收费记录号"]), "", 40m, "", 1, ref err));
        // After the member pays 40 the state turns to paid, and the added item appears at the
        // station too.
        Assert.Equal("已缴费", isjf());
        Assert.Equal(new[] { "血压", "肺功能" }, station());
    }

    [Fact]
    public void A_group_registration_is_told_to_the_hospital_system()
    {
        InterfacesTests.WithHis(() =>
        {
            string err = "", ccode, barcode = "";
            int cid = NewClient("吴十", out ccode), n = Ids.Draw(60000, 20000);
            // The batch's group_id is n itself; no tt_groups row is made for it.
            q.execSql("insert into tt_gr_batch(gr_batch_id, group_id, grbatch) values (" + n + ", " + n + ", '1')");
            // The client is sent to the hospital system before being registered.
            new QianTaiBF().OutPutToHospital(new Kh_clientBE { Name = "吴十" }, new Kh_client_infoBE(), ccode, ref err, 1, "", cid);
            string reg = new Ins_tt_group_tj_registBF().InsertClient_discount_pay(0, "", "", "", "操作员", 0m, 0m, 1m, n, cid, "", 1, 1, "", "", 1m, "", 0, "", 0m,
                "", "", ref err, 1, 0, 0m, 0, 0, ref barcode, 0);
            // The order the hospital interface holds for the registration belongs to the same
            // client.
            Assert.Equal(cid, CheckUpInterFace.HisCheckUpInterFace.Order(Convert.ToInt32(reg)).Cid);
        });
    }
}
