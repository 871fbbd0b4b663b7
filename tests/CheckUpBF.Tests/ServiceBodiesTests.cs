/*
 * These xUnit tests drive the CheckUpBF business classes against a live database. They cover
 * service bodies and their links to doctors, person rules, reports and registrations, along with
 * holidays, recheck settings, generated HTML and XML results, access logs, time rules, outgoing
 * activities and questionnaire items. Each test creates rows, either with raw SQL through the
 * shared QueryBF or through a class's Insert, then reads them back, updates them and deletes them.
 * Most mutating calls take a `ref err` string, and the tests assert it is still "" afterwards.
 * Names and ids are made unique per run, so lookups through DataTable.Select can use Single()
 * without meeting rows from other runs.
 */
using System;
using System.Data;
using System.Linq;
using CheckUpBE;
using CheckUpBF;
using Xunit;

// Service bodies and their links, generated service results, recheck settings, holidays, outgoing
// activities and questionnaire items.
public class ServiceBodiesTests
{
    /// <summary>
    /// Appends the first six hex digits of a fresh GUID, so "年龄规则" becomes something like
    /// "年龄规则3fa9c2". Many tests find their row again with Select("name = '...'").Single(), which
    /// throws if another row shares the name. The suffix contains no quote characters, so it is
    /// also safe to splice into those filter strings and into raw SQL.
    /// </summary>
    static string Unique(string s) { return s + Guid.NewGuid().ToString("N").Substring(0, 6); }
    /// <summary>
    /// Used both as explicit keys for raw inserts and as foreign-key values that no existing row
    /// should already carry. Later assertions rely on that, for example "exactly one link for this
    /// worker" or "no illness linked to this id yet".
    /// </summary>
    static int NewId() { return Ids.Draw(100000, 1999900000); }
    /// <summary>
    /// A single shared instance serves raw setup inserts and the ad-hoc joins that check what the
    /// business classes wrote.
    /// </summary>
    static readonly QueryBF Q = new QueryBF();

    /// <summary>
    /// Inserts an active service body (isuse = 1) directly and returns its id. The name is
    /// concatenated into the SQL text, so callers pass Unique names, which contain no quotes.
    /// </summary>
    static int Body(string name)
    {
        int id = NewId();
        Q.execSql("insert into fw_serverbodys(body_id, body_name, isuse) values (" + id + ", '" + name + "', 1)");
        return id;
    }

    /// <summary>
    /// Database numerics may come back as decimal, long or int depending on the column, so every id
    /// or flag goes through Convert.ToInt32. A DBNull value would throw InvalidCastException here
    /// instead of comparing as zero.
    /// </summary>
    static int Int(object o) { return Convert.ToInt32(o); }

    [Fact]
    public void A_service_body_is_added_read_with_its_type_changed_and_removed()
    {
        var bf = new Fw_serverbodysBF();
        string err = "", name = Unique("随访服务");
        int type = NewId();
        // The body type row is inserted first so that GetAll can join it and return bodytype_name
        // for the new body.
        Q.execSql("insert into fw_bodytype(bodytype_id, bodytype_name) values (" + type + ", '电话随访')");
        bf.Insert(new Fw_serverbodysBE { Body_name = name, Bodytype_id = type, Father = 0, Isuse = 1, Ismodifydel = 1, Bodyrule_code = "R1", Create_by_id = 1 }, ref err, 1);
        Assert.Equal("", err);
        // Insert does not return the new id, so the row is found again by its unique name and the
        // key is read from body_id.
        DataRow r = bf.GetAll().Select("body_name = '" + name + "'").Single();
        int id = Int(r["body_id"]);
        Assert.Equal("电话随访", r["bodytype_name"]);
        // This update leaves Create_by_id unset, yet the check two lines below still finds 1.
        // UpDate therefore does not overwrite the creator column.
        bf.UpDate(new Fw_serverbodysBE { Body_id = id, Body_name = name, Bodytype_id = type, Isuse = 0, Bodyrule_code = "R2" }, ref err, 1);
        DataRow b = bf.GetDateByID(id).Rows[0];
        Assert.Equal("R2", b["bodyrule_code"]);
        Assert.Equal(1, Int(b["create_by_id"]));
        bf.Delete(new Fw_serverbodysBE { Body_id = id }, ref err, 1);
        Assert.Equal("", err);
        // After Delete, GetDateByID returns an empty table rather than null, so Rows.Count can be
        // checked directly.
        Assert.Equal(0, bf.GetDateByID(id).Rows.Count);
    }

    [Fact]
    public void A_doctor_is_linked_to_a_service_body_finishes_it_and_the_body_leaves_his_pick_list()
    {
        int body = Body(Unique("健康咨询")), worker = NewId();
        // The worker row must exist because GetDateByWork_Id joins it to return worker_name.
        Q.execSql("insert into jb_worker_lst(worker_id, worker_name) values (" + worker + ", '王医生')");
        var bf = new Fw_organtosrvbodyBF();
        string err = "";
        // The link starts with Isuse = 0. UpdateFinish below turns it to 1, so this column is what
        // records "finished" for a doctor link.
        bf.Insert(new Fw_organtosrvbodyBE { Worker_id = worker, Body_id = body, Isdefault = 1, Isuse = 0 }, ref err, 1);
        Assert.Equal("", err);
        DataRow r = bf.GetDateByWork_Id(worker).Rows.Cast<DataRow>().Single();
        Assert.Equal("王医生", r["worker_name"]);
        Assert.Equal(body, Int(r["body_id"]));
        // Once the worker is linked to the body, GetDataNotInOrganToSrvBody no longer offers that
        // body for this worker.
        Assert.Empty(new Fw_serverbodysBF().GetDataNotInOrganToSrvBody(worker).Select("body_id = " + body));
        Assert.True(bf.UpdateFinish(worker, body));
        Assert.Equal(1, Int(bf.GetDateByBody_Id(body).Rows[0]["isuse"]));
        int id = Int(r["organtosrvbody_id"]);
        bf.UpDate(new Fw_organtosrvbodyBE { Organtosrvbody_id = id, Worker_id = worker, Body_id = body, Isdefault = 0, Isuse = 1 }, ref err, 1);
        Assert.Equal(0, Int(bf.GetDateByID(id).Rows[0]["isdefault"]));
        // DeleteBySerBody_Id removes every link for the body, whatever the worker, and reports
        // success as a bool rather than through err.
        Assert.True(bf.DeleteBySerBody_Id(body));
        Assert.Equal(0, bf.GetDateByBody_Id(body).Rows.Count);
    }

    [Fact]
    public void Person_rule_types_are_added_renamed_and_removed()
    {
        var bf = new Fw_perscreateruletypeBF();
        string err = "", name = Unique("年龄规则");
        bf.Insert(new Fw_perscreateruletypeBE { Percreruletype_name = name }, ref err, 1);
        int id = Int(bf.GetAll().Select("percreruletype_name = '" + name + "'").Single()["percreruletype_id"]);
        bf.UpDate(new Fw_perscreateruletypeBE { Percreruletype_id = id, Percreruletype_name = name + "改" }, ref err, 1);
        Assert.Equal(name + "改", bf.GetDateByID(id).Rows[0]["percreruletype_name"]);
        bf.Delete(new Fw_perscreateruletypeBE { Percreruletype_id = id }, ref err, 1);
        Assert.Equal("", err);
        Assert.Equal(0, bf.GetDateByID(id).Rows.Count);
        // err still holds "" from the successful delete, so any message after this call comes from
        // the second Delete, which finds no row.
        bf.Delete(new Fw_perscreateruletypeBE { Percreruletype_id = id }, ref err, 1);
        // A missing record is reported through err with this text rather than by an exception.
        Assert.Equal("记录不存在", err);
    }

    [Fact]
    public void A_person_setting_links_service_bodies_and_drops_them_all_at_once()
    {
        var bf = new Fw_perssettoserbodyBF();
        string err = "";
        // No body or setting rows are created. These link rows hold only ids, and Insert succeeds
        // without them.
        int set = NewId(), b1 = NewId(), b2 = NewId();
        bf.Insert(new Fw_perssettoserbodyBE { Srvbodypers_id = set, Body_id = b1 }, ref err, 1);
        bf.Insert(new Fw_perssettoserbodyBE { Srvbodypers_id = set, Body_id = b2 }, ref err, 1);
        Assert.Equal("", err);
        Assert.Equal(2, bf.GetDataBySrvBodyPersId(set).Rows.Count);
        // The auto_id of the b2 link is looked up so that link can be retargeted and then deleted
        // alone.
        int id = Int(bf.GetAll().Select("srvbodypers_id = " + set + " and body_id = " + b2).Single()["auto_id"]);
        // After this update both rows link the same (set, b1) pair. UpDate accepts the duplicate,
        // as the next assertion shows.
        bf.UpDate(new Fw_perssettoserbodyBE { Auto_id = id, Srvbodypers_id = set, Body_id = b1 }, ref err, 1);
        Assert.Equal(b1, Int(bf.GetDateByID(id).Rows[0]["body_id"]));
        bf.Delete(new Fw_perssettoserbodyBE { Auto_id = id }, ref err, 1);
        // Deleting by auto_id removes only that one row, so one of the two links remains.
        Assert.Equal(1, bf.GetDataBySrvBodyPersId(set).Rows.Count);
        // DeleteBySrvBodyPersId clears whatever is left for the setting in a single call.
        bf.DeleteBySrvBodyPersId(set);
        Assert.Equal(0, bf.GetDataBySrvBodyPersId(set).Rows.Count);
    }

    [Fact]
    public void A_person_rule_is_linked_to_a_service_body()
    {
        var bf = new Fw_pertosrvbodyBF();
        string err = "";
        int rule = NewId(), body = NewId();
        // The rule and body ids are fresh, so filtering GetAll by percrerule_id alone matches only
        // this link.
        bf.Insert(new Fw_pertosrvbodyBE { Percrerule_id = rule, Body_id = body, Isdefault = 1, Isuse = 1 }, ref err, 1);
        Assert.Equal("", err);
        int id = Int(bf.GetAll().Select("percrerule_id = " + rule).Single()["pertosrvbody_id"]);
        bf.UpDate(new Fw_pertosrvbodyBE { Pertosrvbody_id = id, Percrerule_id = rule, Body_id = body, Isdefault = 0, Isuse = 0 }, ref err, 1);
        Assert.Equal(0, Int(bf.GetDateByID(id).Rows[0]["isuse"]));
        bf.Delete(new Fw_pertosrvbodyBE { Pertosrvbody_id = id }, ref err, 1);
        Assert.Equal(0, bf.GetDateByID(id).Rows.Count);
    }

    /// <summary>
    /// Creates a holiday through the business class and returns the id that Insert gives back.
    /// Date, age bounds and send time are all passed as strings.
    /// </summary>
    static int Holiday()
    {
        string err = "";
        int id = new Fw_publicholidayBF().Insert(new Fw_publicholidayBE { Holiday_name = Unique("中秋"), Holiday_date = "2027-09-15", Holiday_Age1 = "18", Holiday_Age2 = "80", Holiday_SendTime = "09:00" }, ref err, 1);
        Assert.Equal("", err);
        return id;
    }

    [Fact]
    public void A_holiday_greeting_waits_to_be_sent_in_its_styles_until_disposed()
    {
        int holiday = Holiday(), cid = NewId(), style = NewId();
        var bf = new Fw_publicholidaypersBF();
        string err = "";
        // Before any greeting row exists for the holiday, IsExitsed reports false.
        Assert.False(bf.IsExitsed(holiday));
        // The holiday-to-style link is made first, because GetAllDayForSend joins it to return
        // sercreate_id for each pending greeting.
        new Fw_publicholidaytostyleBF().Insert(new Fw_publicholidaytostyleBE { Holiday_id = holiday, Sercreate_id = style }, ref err, 1);
        bf.Insert(new Fw_publicholidaypersBE { Holiday_id = holiday, Cid = cid, Group_id = 0, Tipbody = "中秋快乐" }, ref err, 1);
        Assert.Equal("", err);
        Assert.True(bf.IsExitsed(holiday));
        // The pending send list carries the holiday, the customer id, the joined style and the
        // row's auto_id. Exactly one row is expected, since the holiday is new.
        DataRow r = bf.GetAllDayForSend().Select("holiday_id = " + holiday).Single();
        Assert.Equal(style, Int(r["sercreate_id"]));
        Assert.Equal(cid, Int(r["cid"]));
        int id = Int(r["auto_id"]);
        // Marking the greeting disposed drops it from GetAllDayForSend, which lists only greetings
        // still waiting to be sent.
        Assert.True(bf.UpdateISDISPOSE(id));
        Assert.Empty(bf.GetAllDayForSend().Select("holiday_id = " + holiday));
        bf.UpDate(new Fw_publicholidaypersBE { Auto_id = id, Holiday_id = holiday, Cid = cid, Tipbody = "团圆", Is_dispose = 0 }, ref err, 1);
        Assert.Equal("团圆", bf.GetDateByID(id).Rows[0]["tipbody"]);
        bf.Delete(new Fw_publicholidaypersBE { Auto_id = id }, ref err, 1);
        // Once the only greeting row is deleted, IsExitsed is false again for the holiday.
        Assert.False(bf.IsExitsed(holiday));
    }

    [Fact]
    public void A_holiday_keeps_its_sending_styles()
    {
        int holiday = Holiday();
        var bf = new Fw_publicholidaytostyleBF();
        string err = "";
        // The style ids 11 and 12 need no matching rows; only the pairing with the holiday is
        // stored and counted.
        bf.Insert(new Fw_publicholidaytostyleBE { Holiday_id = holiday, Sercreate_id = 11 }, ref err, 1);
        bf.Insert(new Fw_publicholidaytostyleBE { Holiday_id = holiday, Sercreate_id = 12 }, ref err, 1);
        Assert.Equal("", err);
        DataTable t = bf.GetDateBy_HolidayId(holiday);
        Assert.Equal(2, t.Rows.Count);
        int id = Int(t.Rows[0]["auto_id"]);
        bf.UpDate(new Fw_publicholidaytostyleBE { Auto_id = id, Holiday_id = holiday, Sercreate_id = 13 }, ref err, 1);
        Assert.Equal(13, Int(bf.GetDateByID(id).Rows[0]["sercreate_id"]));
        // One style row is deleted by its own id first, and DeleteListByHoliday_Id then removes
        // the remainder. Both paths are exercised before the count reaches 0.
        bf.Delete(new Fw_publicholidaytostyleBE { Auto_id = id }, ref err, 1);
        bf.DeleteListByHoliday_Id(holiday);
        Assert.Equal(0, bf.GetDateBy_HolidayId(holiday).Rows.Count);
    }

    [Fact]
    public void Recheck_departments_hold_items_that_start_unselected()
    {
        var bf = new Fw_recheckitemsetBF();
        string err = "", name = Unique("复查科室");
        // Insert returns the new item_id here. Father = 0 places the department at the top level,
        // and the item below names it as its parent.
        int dept = bf.Insert(new Fw_recheckitemsetBE { Item_name = name, Father = 0, Node_type_id = 1 }, ref err, 1);
        int item = bf.Insert(new Fw_recheckitemsetBE { Item_name = "血糖", Father = dept, Node_type_id = 9 }, ref err, 1);
        Assert.Equal("", err);
        // Both ids are positive, and the later insert has the larger id.
        Assert.True(item > dept && dept > 0);
        Assert.Single(bf.GetAll().Select("item_id = " + dept));
        // A new child item starts unselected, so it is the only row GetDataNoSelected returns for
        // the department.
        Assert.Equal(item, Int(bf.GetDataNoSelected(dept).Rows.Cast<DataRow>().Single()["item_id"]));
        // Setting Is_select = 1 moves the item from GetDataNoSelected to GetDataSelected.
        bf.UpDate(new Fw_recheckitemsetBE { Item_id = item, Item_name = "血糖", Father = dept, Node_type_id = 9, Is_select = 1 }, ref err, 1);
        Assert.Equal(0, bf.GetDataNoSelected(dept).Rows.Count);
        Assert.Equal(1, bf.GetDataSelected(dept).Rows.Count);
        bf.Delete(new Fw_recheckitemsetBE { Item_id = item }, ref err, 1);
        Assert.Equal(0, bf.GetDateByID(item).Rows.Count);
    }

    [Fact]
    public void Abnormalities_are_assigned_to_a_recheck_department()
    {
        string err = "";
        int ks = new Fw_recheckitemsetBF().Insert(new Fw_recheckitemsetBE { Item_name = Unique("复查"), Father = 0, Node_type_id = 1 }, ref err, 1);
        int a1 = NewId(), a2 = NewId();
        // The abnormality rows are inserted directly because GetSelectAbs and GetNoSelectAbs join
        // them to return the names.
        Q.execSql("insert into report_m_abnormitys(report_m_abnormitys_id, abnormitys_name) values (" + a1 + ", '血糖偏高')");
        Q.execSql("insert into report_m_abnormitys(report_m_abnormitys_id, abnormitys_name) values (" + a2 + ", '血压偏高')");
        var bf = new Fw_recheckabsBF();
        bf.Insert(new Fw_recheckabsBE { Abs_id = a1, Recheckks_id = ks }, ref err, 1);
        Assert.Equal("", err);
        // GetSelectAbs exposes the joined abnormality under the column names yc_id and yc_name.
        DataRow r = bf.GetSelectAbs(ks).Rows.Cast<DataRow>().Single();
        Assert.Equal("血糖偏高", r["yc_name"]);
        // An abnormality assigned to the department leaves its not-selected list, while the
        // unassigned one stays on it.
        Assert.Empty(bf.GetNoSelectAbs(ks).Select("yc_id = " + a1));
        Assert.Single(bf.GetNoSelectAbs(ks).Select("yc_id = " + a2));
        // GetYC_IdStr returns assigned abnormality ids as one comma-separated string, so the test
        // splits it before checking membership.
        Assert.Contains(a1.ToString(), bf.GetYC_IdStr().Split(','));
        int id = Int(r["auto_id"]);
        // Retargeting the link to a2 is checked on the stored abs_id.
        bf.UpDate(new Fw_recheckabsBE { Auto_id = id, Abs_id = a2, Recheckks_id = ks }, ref err, 1);
        Assert.Equal(a2, Int(bf.GetDateByID(id).Rows[0]["abs_id"]));
        bf.Delete(new Fw_recheckabsBE { Auto_id = id }, ref err, 1);
        Assert.Equal(0, bf.GetSelectAbs(ks).Rows.Count);
    }

    [Fact]
    public void A_registration_s_service_bodies_start_unfinished_and_are_finished()
    {
        string name = Unique("体检后回访");
        int body = Body(name), reg = NewId();
        var bf = new Fw_reg_srvbodyBF();
        string err = "";
        // A registration's link to a body needs only the two ids. The body row comes from Body so
        // that the join can supply body_name.
        bf.Insert(new Fw_reg_srvbodyBE { Reg_id = reg, Body_id = body }, ref err, 1);
        Assert.Equal("", err);
        DataRow r = bf.GetDateByRegId(reg).Rows.Cast<DataRow>().Single();
        Assert.Equal(name, r["body_name"]);
        // New registration links start with is_finished = 0.
        Assert.Equal(0, Int(r["is_finished"]));
        // A body already attached to the registration is left out of GetDataNotInReg_SrvBody for
        // it.
        Assert.Empty(new Fw_serverbodysBF().GetDataNotInReg_SrvBody(reg).Select("body_id = " + body));
        // UpdateFinish finds the link by registration and body and sets is_finished to 1, which
        // GetDateByBodyId then shows.
        Assert.True(bf.UpdateFinish(reg, body));
        Assert.Equal(1, Int(bf.GetDateByBodyId(body).Rows[0]["is_finished"]));
        int id = Int(r["reg_srvbody_id"]);
        bf.Delete(new Fw_reg_srvbodyBE { Reg_srvbody_id = id }, ref err, 1);
        Assert.Equal(0, bf.GetDateByID(id).Rows.Count);
    }

    [Fact]
    public void Report_creation_types_are_added_renamed_and_removed()
    {
        var bf = new Fw_reportcretypeBF();
        string err = "", name = Unique("按月生成");
        bf.Insert(new Fw_reportcretypeBE { Repcretype_name = name }, ref err, 1);
        int id = Int(bf.GetAll().Select("repcretype_name = '" + name + "'").Single()["repcretype_id"]);
        bf.UpDate(new Fw_reportcretypeBE { Repcretype_id = id, Repcretype_name = "按季生成" }, ref err, 1);
        Assert.Equal("按季生成", bf.GetDateByID(id).Rows[0]["repcretype_name"]);
        bf.Delete(new Fw_reportcretypeBE { Repcretype_id = id }, ref err, 1);
        Assert.Equal("", err);
        Assert.Equal(0, bf.GetDateByID(id).Rows.Count);
    }

    [Fact]
    public void A_person_setting_lists_its_illnesses()
    {
        var bf = new Fw_serbodypersettoillsBF();
        string err = "";
        int set = NewId();
        bf.Insert(new Fw_serbodypersettoillsBE { Srvbodypers_id = set, Ill_id = 12 }, ref err, 1);
        bf.Insert(new Fw_serbodypersettoillsBE { Srvbodypers_id = set, Ill_id = 15 }, ref err, 1);
        Assert.Equal("", err);
        // GetStrIlls joins the setting's ill_id values with commas in no guaranteed order, so the
        // parts are sorted before comparing. The ordinal sort places "12" before "15".
        Assert.Equal(new[] { "12", "15" }, bf.GetStrIlls(set).Split(',').OrderBy(s => s).ToArray());
        int id = Int(bf.GetAll().Select("srvbodypers_id = " + set + " and ill_id = 15").Single()["auto_id"]);
        bf.UpDate(new Fw_serbodypersettoillsBE { Auto_id = id, Srvbodypers_id = set, Ill_id = 20 }, ref err, 1);
        Assert.Equal(20, Int(bf.GetDateByID(id).Rows[0]["ill_id"]));
        bf.Delete(new Fw_serbodypersettoillsBE { Auto_id = id }, ref err, 1);
        // With one link left, the string is just "12", with no separator.
        Assert.Equal("12", bf.GetStrIlls(set));
    }

    [Fact]
    public void Person_settings_are_offered_to_a_custom_illness_until_linked()
    {
        var bf = new Fw_serbodyperssetBF();
        string err = "", name = Unique("高血压人群");
        bf.Insert(new Fw_serbodyperssetBE { Srvbodypers_name = name, Father = 0 }, ref err, 1);
        Assert.Equal("", err);
        int id = Int(bf.GetAll().Select("srvbodypers_name = '" + name + "'").Single()["srvbodypers_id"]);
        bf.UpDate(new Fw_serbodyperssetBE { Srvbodypers_id = id, Srvbodypers_name = name, Father = 0, Compid = "C1" }, ref err, 1);
        Assert.Equal("C1", bf.GetDateByID(id).Rows[0]["compid"]);
        int ill = NewId();
        // A fresh custom illness id has no links, so GetAllByCustomIll_ID offers every setting,
        // including the new one.
        Assert.Single(bf.GetAllByCustomIll_ID(ill).Select("srvbodypers_id = " + id));
        // In fw_cusilltoills, autoid holds the custom illness and ill_id holds the person setting
        // id.
        Q.execSql("insert into fw_cusilltoills(dyid, autoid, ill_id) values (" + NewId() + ", " + ill + ", " + id + ")");
        // Once linked, the setting moves from the offered list to GetAllInCustomIll_ID.
        Assert.Empty(bf.GetAllByCustomIll_ID(ill).Select("srvbodypers_id = " + id));
        // Rows[0] is taken without a filter, because the fresh illness has only this one link.
        Assert.Equal(name, bf.GetAllInCustomIll_ID(ill).Rows[0]["srvbodypers_name"]);
        bf.Delete(new Fw_serbodyperssetBE { Srvbodypers_id = id }, ref err, 1);
        Assert.Equal(0, bf.GetDateByID(id).Rows.Count);
    }

    [Fact]
    public void A_service_body_s_person_setting_is_changed_and_removed()
    {
        int id = NewId();
        // The row is inserted directly with body 1 and setting 2, and the update must replace both
        // with 3 and 4.
        Q.execSql("insert into fw_serbodytoperset(auto_id, body_id, srvbodypers_id) values (" + id + ", 1, 2)");
        var bf = new Fw_serbodytopersetBF();
        string err = "";
        bf.UpDate(new Fw_serbodytopersetBE { Auto_id = id, Body_id = 3, Srvbodypers_id = 4 }, ref err, 1);
        Assert.Equal("", err);
        Assert.Equal(4, Int(bf.GetDateByID(id).Rows[0]["srvbodypers_id"]));
        bf.Delete(new Fw_serbodytopersetBE { Auto_id = id }, ref err, 1);
        Assert.Equal(0, bf.GetDateByID(id).Rows.Count);
    }

    [Fact]
    public void A_report_is_linked_to_service_bodies_by_name()
    {
        string name = Unique("慢病管理");
        int body = Body(name), report = NewId();
        Q.execSql("insert into bb_report_lst(report_id, report_name) values (" + report + ", '年度健康报告')");
        var bf = new Fw_sevtoreportBF();
        string err = "";
        bf.Insert(new Fw_sevtoreportBE { Report_id = report, Body_id = body }, ref err, 1);
        Assert.Equal("", err);
        // GetDateByReport_Id joins both the body and report tables, so each must exist for
        // body_name and report_name to appear.
        DataRow r = bf.GetDateByReport_Id(report).Rows.Cast<DataRow>().Single();
        Assert.Equal(name, r["body_name"]);
        Assert.Equal("年度健康报告", r["report_name"]);
        // A body already linked to the report is left out of GetDataNotInSevToReport.
        Assert.Empty(new Fw_serverbodysBF().GetDataNotInSevToReport(report).Select("body_id = " + body));
        int id = Int(r["srvtoreport_id"]);
        // A second real body is created so that the link can be moved to an existing body.
        int other = Body(Unique("其他"));
        bf.UpDate(new Fw_sevtoreportBE { Srvtoreport_id = id, Report_id = report, Body_id = other }, ref err, 1);
        Assert.Equal(other, Int(bf.GetDateByID(id).Rows[0]["body_id"]));
        bf.Delete(new Fw_sevtoreportBE { Srvtoreport_id = id }, ref err, 1);
        Assert.Equal(0, bf.GetDateByReport_Id(report).Rows.Count);
    }

    [Fact]
    public void Module_node_types_are_added_placed_and_removed()
    {
        var bf = new Fw_srvbodymodnodetypeBF();
        string err = "", name = Unique("模板节点");
        bf.Insert(new Fw_srvbodymodnodetypeBE { Srvbodymodnodetype_name = name }, ref err, 1);
        int id = Int(bf.GetAll().Select("srvbodymodnodetype_name = '" + name + "'").Single()["srvbodymodnodetype_id"]);
        // Place is set only on update; Insert is given just the name.
        bf.UpDate(new Fw_srvbodymodnodetypeBE { Srvbodymodnodetype_id = id, Srvbodymodnodetype_name = name, Place = 3 }, ref err, 1);
        Assert.Equal(3, Int(bf.GetDateByID(id).Rows[0]["place"]));
        bf.Delete(new Fw_srvbodymodnodetypeBE { Srvbodymodnodetype_id = id }, ref err, 1);
        Assert.Equal("", err);
        Assert.Equal(0, bf.GetDateByID(id).Rows.Count);
    }

    [Fact]
    public void An_html_service_result_is_stored_unprocessed_printed_and_removed_with_its_custom_illness()
    {
        int type = NewId(), cusIll = NewId();
        Q.execSql("insert into fw_crersttype(creresttype_id, creresttype_name) values (" + type + ", 'HTML报告')");
        var bf = new Fw_srvcrerst_htmlBF();
        string err = "";
        // Insert1 returns the new result id, which the later reads and the custom-illness link
        // use.
        int id = bf.Insert1(new Fw_srvcrerst_htmlBE { Creresttype_id = type, Rstbody = "<p>结果</p>", Barcode = "B1", Cid = "7" }, ref err, 1);
        Assert.Equal("", err);
        DataRow r = bf.GetDateByID(id).Rows[0];
        Assert.Equal("HTML报告", r["creresttype_name"]);
        // Right after insert, RetureServerTable lists this result for the table name and type. It
        // stops listing it once the update below sets Isdispose = 1.
        Assert.Single(new Fw_crersttypeBF().RetureServerTable("fw_srvcrerst_html", type).Rows);
        // GetInstance(4) returns a result handler for the same table. Its UpDate changes the row
        // that bf reads back, including printnums.
        FW_SrvResultFatherBF father = FW_SrvResultFatherBF.GetInstance(4);
        father.UpDate(new FW_SrvResultFatherBE { Srvcrerest_id = id, Creresttype_id = type, Resultbody = "<p>新</p>", Barcode = "B1", Cid = "7", Printnums = 2, Isuse = 1, Isdispose = 1 }, ref err, 1);
        Assert.Equal(2, Int(bf.GetDateByID(id).Rows[0]["printnums"]));
        Assert.Empty(new Fw_crersttypeBF().RetureServerTable("fw_srvcrerst_html", type).Rows);
        // The link row ties the custom illness (autoid) to this HTML result (crersthtml_id).
        // DeleteHTMLByCusIll_Id follows that link to delete the result.
        Q.execSql("insert into fw_cusillstohtml(compare_id, autoid, crersthtml_id) values (" + NewId() + ", " + cusIll + ", " + id + ")");
        bf.DeleteHTMLByCusIll_Id(cusIll);
        Assert.Equal(0, bf.GetDateByID(id).Rows.Count);
    }

    [Fact]
    public void An_xml_service_result_is_stored_changed_and_removed_through_the_result_kind()
    {
        int type = NewId();
        string barcode = Unique("X");
        // GetInstance(5) returns an object that is also a Fw_srvcrerst_xmlBF, as the cast below
        // shows. Insert, UpDate and Delete go through the base type, while reads go through the
        // XML class.
        FW_SrvResultFatherBF bf = FW_SrvResultFatherBF.GetInstance(5);
        string err = "";
        bf.Insert(new FW_SrvResultFatherBE { Creresttype_id = type, Resultbody = "<r>1</r>", Barcode = barcode, Cid = "8", Groupcode = "G", Empcode = "E" }, ref err, 1);
        Assert.Equal("", err);
        var xml = (Fw_srvcrerst_xmlBF)bf;
        DataRow r = xml.GetAll().Select("barcode = '" + barcode + "'").Single();
        // An XML result inserted through the base type starts with isdispose = 0.
        Assert.Equal(0, Int(r["isdispose"]));
        int id = Int(r["crerstxml_id"]);
        bf.UpDate(new FW_SrvResultFatherBE { Srvcrerest_id = id, Creresttype_id = type, Resultbody = "<r>2</r>", Barcode = barcode, Printnums = 1 }, ref err, 1);
        // The base type's Resultbody is stored in the rstbody column.
        Assert.Equal("<r>2</r>", xml.GetDateByID(id).Rows[0]["rstbody"]);
        bf.Delete(new FW_SrvResultFatherBE { Srvcrerest_id = id }, ref err, 1);
        Assert.Equal("", err);
        Assert.Equal(0, xml.GetDateByID(id).Rows.Count);
    }

    [Fact]
    public void A_result_access_is_logged_with_its_time()
    {
        var bf = new Fw_srvcrerstlogBF();
        string err = "", code = Unique("A");
        bf.Insert(new Fw_srvcrerstlogBE { Rsttablename = "fw_srvcrerst_html", Rsttableid = 5, Isemployee = 1, Acscode = code, Acsname = "张三", Acsip = "127.0.0.1" }, ref err, 1);
        Assert.Equal("", err);
        DataRow r = bf.GetAll().Select("acscode = '" + code + "'").Single();
        // Insert stamps crersttime itself. Only the date part is compared with today.
        Assert.Equal(DateTime.Today, Convert.ToDateTime(r["crersttime"]).Date);
        int id = Int(r["srvcrerstlog_id"]);
        bf.UpDate(new Fw_srvcrerstlogBE { Srvcrerstlog_id = id, Rsttablename = "fw_srvcrerst_xml", Rsttableid = 6, Acscode = code }, ref err, 1);
        Assert.Equal("fw_srvcrerst_xml", bf.GetDateByID(id).Rows[0]["rsttablename"]);
        bf.Delete(new Fw_srvcrerstlogBE { Srvcrerstlog_id = id }, ref err, 1);
        Assert.Equal(0, bf.GetDateByID(id).Rows.Count);
    }

    [Fact]
    public void Time_rules_are_kept_and_a_name_used_twice_may_be_deleted()
    {
        var bf = new Fw_timerule_nameBF();
        string err = "", name = Unique("季度回访");
        var rule = new Fw_timerule_nameBE { Timetype_id = 23, Timerule_name = name, Startdate = DateTime.Today, Enddate = DateTime.Today.AddDays(90), Isbelate = 0, Belatedays = 0 };
        bf.Insert(rule, ref err, 1);
        Assert.Equal("", err);
        // A name used by a single rule cannot be deleted.
        Assert.False(bf.IsCanDelete(name));
        // GetAllDistinct returns one row per rule name.
        Assert.Single(bf.GetAllDistinct().Select("timerule_name = '" + name + "'"));
        // Inserting the same object again creates a second rule with the same name. IsCanDelete
        // then returns true, even with spaces around the name, so it trims its argument.
        bf.Insert(rule, ref err, 1);
        Assert.True(bf.IsCanDelete(" " + name + " "));
        // Two rows now share the name, so First rather than Single picks one id. The same object
        // then updates and deletes only that row.
        DataRow r = bf.GetAll().Select("timerule_name = '" + name + "'").First();
        int id = Int(r["timerule_name_id"]);
        rule.Timerule_name_id = id;
        rule.Belatedays = 4;
        bf.UpDate(rule, ref err, 1);
        Assert.Equal(4, Int(bf.GetDateByID(id).Rows[0]["belatedays"]));
        bf.Delete(rule, ref err, 1);
        Assert.Equal("", err);
        Assert.Equal(0, bf.GetDateByID(id).Rows.Count);
    }

    [Fact]
    public void Result_types_come_in_their_place_order()
    {
        int a = NewId(), b = NewId();
        // Negative places are used so both rows sort ahead of ordinary types. -2 should come
        // before -1.
        Q.execSql("insert into xm_result_type(result_type_id, result_type_name, place) values (" + a + ", '数值', -1)");
        Q.execSql("insert into xm_result_type(result_type_id, result_type_name, place) values (" + b + ", '文本', -2)");
        DataTable t = new QuestionBF().GetAllXmResultType();
        var ids = t.Rows.Cast<DataRow>().Select(r => Int(r["result_type_id"])).ToList();
        // IndexOf(b) >= 0 proves b is present, and IndexOf(a) > IndexOf(b) then proves a is
        // present too and comes after it.
        Assert.True(ids.IndexOf(b) < ids.IndexOf(a) && ids.IndexOf(b) >= 0);
    }

    [Fact]
    public void Outgoing_activities_of_every_kind_enter_their_queue()
    {
        var bf = new ServiceBF();
        int cid = NewId(), queue = NewId();
        string err = "";
        // Every activity shares one description and schedule window, with the customer as the
        // regarding object, so all six can later be found by regarding_objectid.
        Func<string, W_activity_pointer_lstBE> act = s => new W_activity_pointer_lstBE { Subject = s, Description = "复查提醒", Scheduled_start = DateTime.Now, Scheduled_end = DateTime.Now.AddDays(1), Priority_code = 1, Regarding_objectid = cid, Regarding_object_type_code = 2, Regarding_object_id_name = "张三" };
        // Each Insert* call takes the queue, the shared activity header, its kind-specific detail
        // row and the same trailing arguments, and reports failure through err.
        bf.InsertMail(queue, act("邮件"), new W_email_lstBE { Sender = "a@example.org", To_recipients = "b@example.org", Tracking_token = 1, Notifications = "1" }, 2, cid, "张三", 1, ref err);
        bf.InsertShortMessage(queue, act("短信"), new W_short_message_lstBE { Phone_number = "13900000001" }, 2, cid, "张三", 1, ref err);
        bf.InsertPhoneCall(queue, act("电话"), new W_phone_call_lstBE { Phone_number = "01012345678" }, 2, cid, "张三", 1, ref err);
        bf.InsertLetter(queue, act("信件"), new W_letter_lstBE { Address = "北京市" }, 2, cid, "张三", 1, ref err);
        bf.InsertFax(queue, act("传真"), new W_fax_lstBE { Fax_number = "01087654321" }, 2, cid, "张三", 1, ref err);
        bf.InsertApointment(queue, act("预约"), new W_appointment_lstBE { Location = "二楼", Is_all_day_event = 1 }, 2, cid, "张三", 1, ref err);
        Assert.Equal("", err);
        // Queue items point at activities through object_id = activity_id. Ordering by
        // activity_type_code yields one row per kind.
        DataTable t = Q.GetTable("select a.subject, a.activity_type_code, i.queue_id from w_activity_pointer_lst a join w_queue_item_lst i on i.object_id = a.activity_id where a.regarding_objectid = " + cid + " order by a.activity_type_code");
        // The expected order shows the type codes ascending as mail, short message, phone call,
        // letter, fax, appointment.
        Assert.Equal(new[] { "邮件", "短信", "电话", "信件", "传真", "预约" }, t.Rows.Cast<DataRow>().Select(r => (string)r["subject"]).ToArray());
        Assert.All(t.Rows.Cast<DataRow>(), r => Assert.Equal(queue, Int(r["queue_id"])));
        // The letter's detail row is tied to its header by activity_id and keeps the address
        // given.
        Assert.Equal("北京市", Q.GetScalar("select l.address from w_letter_lst l join w_activity_pointer_lst a on a.activity_id = l.activity_id where a.regarding_objectid = " + cid));
    }

    [Fact]
    public void Questionnaire_items_are_added_read_with_their_type_moved_and_removed()
    {
        int type = NewId();
        Q.execSql("insert into wj_qst_item_type(qst_item_type_id, qst_item_type_name) values (" + type + ", '饮食习惯')");
        var bf = new Wj_qst_itemBF();
        string err = "", name = Unique("每日饮水量");
        var item = new Wj_qst_itemBE { Qst_item_type_id = type, Create_by = 1, Use_state_id = 1, Result_type_id = 1, Qst_item_name = name, Show_unit_name = "ml", Is_must_fill = 1, Key = "water", Can_del = 1, Is_show = 1 };
        bf.Insert(item, ref err, 1);
        Assert.Equal("", err);
        DataRow r = bf.GetAll().Select("qst_item_name = '" + name + "'").Single();
        Assert.Equal("饮食习惯", r["qst_item_type_name"]);
        // GetAll resolves Create_by = 1 to the name "admin" through a join.
        Assert.Equal("admin", r["create_by_name"]);
        // The same object is reused with its new key, so UpDate receives every field again plus
        // Modify_by.
        item.Qst_item_id = Int(r["qst_item_id"]);
        item.Show_unit_name = "L";
        item.Modify_by = 1;
        bf.UpDate(item, ref err, 1);
        Assert.Equal("L", bf.GetDateByID(item.Qst_item_id).Rows[0]["show_unit_name"]);
        // UpDatePlace returns true, and the item's place then reads back as 1.
        Assert.True(bf.UpDatePlace(item.Qst_item_id, 1, 1));
        Assert.Equal(1, Int(bf.GetDateByID(item.Qst_item_id).Rows[0]["place"]));
        bf.Delete(item, ref err, 1);
        Assert.Equal("", err);
        Assert.Equal(0, bf.GetDateByID(item.Qst_item_id).Rows.Count);
    }

    [Fact]
    public void A_questionnaire_item_keeps_its_answer_templates()
    {
        int qstItem = NewId();
        string qstName = Unique("吸烟");
        // The questionnaire item is inserted directly so that GetDateByQstItemID can join its
        // name.
        Q.execSql("insert into wj_qst_item(qst_item_id, qst_item_name) values (" + qstItem + ", '" + qstName + "')");
        var bf = new Wj_qst_item_result_mdlBF();
        string err = "";
        var m = new Wj_qst_item_result_mdlBE { Create_by = 1, Use_state_id = 1, Qst_item_id = qstItem, Result_name = "从不吸烟", Result_value = "0", Key = "k", Can_del = 1, Is_show = 1 };
        bf.Insert(m, ref err, 1);
        Assert.Equal("", err);
        DataRow r = bf.GetDateByQstItemID(qstItem).Rows.Cast<DataRow>().Single();
        Assert.Equal(qstName, r["qst_item_name"]);
        // The template's key is read from the joined row, and the same object is updated with the
        // new value.
        m.Qst_item_result_mdl_id = Int(r["qst_item_result_mdl_id"]);
        m.Result_value = "1";
        bf.UpDate(m, ref err, 1);
        Assert.Equal("1", bf.GetDateByID(m.Qst_item_result_mdl_id).Rows[0]["result_value"]);
        // UpDatePlace reports success as a bool. Its effect is not read back here.
        Assert.True(bf.UpDatePlace(m.Qst_item_result_mdl_id, 2, 1));
        bf.Delete(m, ref err, 1);
        Assert.Equal("", err);
        // Once its only template is deleted, the item has no rows under GetDateByQstItemID.
        Assert.Equal(0, bf.GetDateByQstItemID(qstItem).Rows.Count);
    }
}
