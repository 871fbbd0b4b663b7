/*
 * xUnit facts that drive the health-service business classes against a database. Each fact builds
 * rows, either through a BF class or as raw SQL through QueryBF, then reads them back through the
 * BF's query methods and asserts on column values. Names get a random suffix from Unique and keys
 * come from NewId, so rows can be found again with DataTable.Select filters on those values.
 * Errors come back through a ref string: it stays empty on success and holds the same
 * missing-record text when an id has no row, so err is cleared before any call whose error is
 * checked. The later facts exercise in-memory calculators and FactorGrouping graders, which keep
 * their inputs and findings on the instance between calls.
 */
using System;
using System.Data;
using System.Linq;
using CheckUpBE;
using CheckUpBF;
using Expressions;
using Xunit;

/// <summary>
/// There is no shared setup method. Each fact writes the rows it needs, under fresh names from
/// Unique or ids from NewId, and reads them back itself; only the static QueryBF Q and the small
/// helpers below are shared.
/// </summary>
public class ServicesTests
{
    /// <summary>
    /// Appends the first six hex digits of a new GUID in "N" form (32 digits, no hyphens), so
    /// Unique("x") gives something like "x3f9a1c". The suffix holds only digits and a–f, so the
    /// result can sit inside single-quoted SQL and Select filters as long as the prefix itself
    /// contains no apostrophe.
    /// </summary>
    static string Unique(string s) { return s + Guid.NewGuid().ToString("N").Substring(0, 6); }

    [Fact]
    public void Public_holidays_are_added_changed_and_removed()
    {
        // Round trip for a holiday. Insert returns the new key, and it must be copied into
        // Holiday_id before UpDate and Delete, because both locate the row by that field.
        var bf = new Fw_publicholidayBF();
        string err = "";
        // Every holiday field is text, including the date, both ages and the send time, and the
        // date is later compared as the same text it was stored as.
        var h = new Fw_publicholidayBE { Holiday_name = Unique("春节"), Holiday_date = "2027-02-06", Holiday_Age1 = "18", Holiday_Age2 = "60", Holiday_SendTime = "08:00" };
        // Insert reports failure only through err, so both the empty err and a positive id are
        // checked before the key is used.
        int id = bf.Insert(h, ref err, 1);
        Assert.Equal("", err);
        Assert.True(id > 0);
        h.Holiday_id = id;
        h.Holiday_date = "2027-02-07";
        // Only the date changes here, yet the name read back must still be the unique one, so
        // UpDate must write the entity without dropping its other fields.
        bf.UpDate(h, ref err, 1);
        DataTable t = bf.GetDateByID(id);
        // DataTable columns come back in lower case (holiday_name, holiday_date), unlike the
        // entity's property names.
        Assert.Equal(h.Holiday_name, t.Rows[0]["holiday_name"]);
        Assert.Equal("2027-02-07", t.Rows[0]["holiday_date"]);
        bf.Delete(h, ref err, 1);
        Assert.Equal("", err);
        // After Delete, GetDateByID yields an empty table rather than null, so Rows.Count can be
        // read directly.
        Assert.Equal(0, bf.GetDateByID(id).Rows.Count);
    }

    [Fact]
    public void Changing_or_removing_a_missing_holiday_reports_it()
    {
        var bf = new Fw_publicholidayBF();
        string err = "";
        // Id -5 has no row. UpDate and Delete report this through err with the missing-record text
        // instead of throwing.
        bf.UpDate(new Fw_publicholidayBE { Holiday_id = -5, Holiday_name = "x" }, ref err, 1);
        Assert.Equal("记录不存在", err);
        // The first call left the error text in err. Without this reset, the next assertion would
        // pass even if Delete set nothing.
        err = "";
        bf.Delete(new Fw_publicholidayBE { Holiday_id = -5 }, ref err, 1);
        Assert.Equal("记录不存在", err);
    }

    [Fact]
    public void A_body_type_is_read_with_its_node_type_name()
    {
        string err = "";
        string node = Unique("节点");
        // The node type is inserted first because the body type refers to it through
        // bodynode_type_id. Its key is then recovered by filtering GetAll on the unique type name.
        new Fw_bodytype_nodetypeBF().Insert(new Fw_bodytype_nodetypeBE { Typename = node, Place = 1 }, ref err, 1);
        Assert.Equal("", err);
        DataRow n = new Fw_bodytype_nodetypeBF().GetAll().Select("typename = '" + node + "'")[0];
        int nodeId = Convert.ToInt32(n["bodynode_type_id"]);
        var bf = new Fw_bodytypeBF();
        string name = Unique("健康讲座");
        bf.Insert(new Fw_bodytypeBE { Bodytype_name = name, Bodynode_type_id = nodeId, Father = 0 }, ref err, 1);
        Assert.Equal("", err);
        // GetAll on body types brings in the node type's typename column, so a body type reads
        // with its node name without a second query.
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
        // Right after Insert, the place column holds the row's own id. The later UpDatePlace call
        // overwrites it with 1.
        DataRow r = bf.GetAll().Select("qst_item_type_name = '" + name + "'")[0];
        int id = Convert.ToInt32(r["qst_item_type_id"]);
        Assert.Equal(id, Convert.ToInt32(r["place"]));
        // UpDatePlace and UpdateParentId return true when they change a row. UpDatePlace on id -1,
        // which has no row, returns false, so callers can detect a missing item from the return
        // value alone.
        Assert.True(bf.UpDatePlace(id, 1, 1));
        Assert.True(bf.UpdateParentId(id, 7, 1));
        DataRow b = bf.GetDateByID(id).Rows[0];
        Assert.Equal(1, Convert.ToInt32(b["place"]));
        Assert.Equal(7, Convert.ToInt32(b["father"]));
        Assert.False(bf.UpDatePlace(-1, 1, 1));
    }
    /// <summary>
    /// Supplies the keys for rows the facts write directly with SQL, and also the worker, queue,
    /// group and client numbers. It draws from Ids with the bounds 100000 and 1999900000.
    /// </summary>
    static int NewId() { return Ids.Draw(100000, 1999900000); }

    /// <summary>
    /// Adds a fw_serverbodys row with isuse 1 and returns its id, which is the body_id that every
    /// link table below expects. The name is placed inside single quotes, so it must not contain
    /// one.
    /// </summary>
    static int Body(string name)
    {
        int id = NewId();
        new QueryBF().execSql("insert into fw_serverbodys(body_id, body_name, isuse) values (" + id + ", '" + name + "', 1)");
        return id;
    }

    [Fact]
    public void A_mail_is_queued_and_waits_to_be_sent()
    {
        int worker = NewId();
        string err = "";
        // The subject is unique. Every later query finds this mail's rows by it, so the view and
        // join queries match only this activity.
        var act = new W_activity_pointer_lstBE { Subject = Unique("复查提醒"), Description = "请于下周复查", Scheduled_start = DateTime.Now, Scheduled_end = DateTime.Now.AddDays(1), Priority_code = 1 };
        var mail = new W_email_lstBE { Sender = "center@example.org", To_recipients = "client@example.org", Mime_type = "text/plain", Tracking_token = 5, Notifications = "1" };
        int queue = NewId();
        // One InsertMail call writes the activity, the email detail and a queue item for the given
        // queue and worker. Afterwards the mail appears in wv_need_send_email, and its queue item
        // points at the activity through object_id.
        new Fw_MailBF().InsertMail(queue, act, mail, worker, ref err);
        Assert.Equal("", err);
        var q = new QueryBF();
        // GetScalar results are compared as text, which is why the queue id is turned into a
        // string before comparing.
        Assert.Equal("client@example.org", q.GetScalar("select to_recipients from wv_need_send_email where subject = '" + act.Subject + "'"));
        Assert.Equal(queue.ToString(), q.GetScalar("select i.queue_id from w_queue_item_lst i join w_activity_pointer_lst a on a.activity_id = i.object_id where a.subject = '" + act.Subject + "'"));
        // The procedure takes p_Worker_ID as input and writes p_flag. p_flag is switched to Output
        // before the call so its value can be read back from the collection afterwards; the
        // initial 0 only gives it a value of Int32 type.
        var col = new Websharp.Data.QueryParameterCollection();
        col.Add("p_Worker_ID", worker, DbType.Int32);
        col.Add("p_flag", 0, DbType.Int32);
        col["p_flag"].Direction = ParameterDirection.Output;
        // The connection is opened just for the procedure call and closed right after. p_flag is
        // expected to be 1 for a worker who has exactly this one mail waiting.
        var oda = new Websharp.Data.OracleDataAccess();
        oda.Open();
        oda.ExecuteNonQuery(CommandType.StoredProcedure, "w_service.get_need_send_email_count", col);
        oda.Close();
        Assert.Equal(1, Convert.ToInt32(col["p_flag"].Value));
    }

    [Fact]
    public void A_service_body_keeps_one_module_that_later_saves_change()
    {
        // InsOrUpd is keyed by the body. The second call, with a different Modshow, replaces the
        // first module instead of adding one, so the link table keeps a single row for the body
        // carrying the later text.
        int body = Body(Unique("慢病随访"));
        var bf = new Fw_bodymoduleBF();
        string err = "";
        bf.InsOrUpd(body, new Fw_bodymoduleBE { Modshow = "模板一", Modbody = "<p>一</p>", Isuse = 1, Create_by_id = 1 }, ref err, 1);
        bf.InsOrUpd(body, new Fw_bodymoduleBE { Modshow = "模板二", Modbody = "<p>二</p>", Isuse = 1, Create_by_id = 1 }, ref err, 1);
        Assert.Equal("", err);
        DataRow[] rows = new Fw_bodytobodymodBF().GetAll().Select("body_id = " + body);
        Assert.Single(rows);
        Assert.Equal("模板二", rows[0]["modshow"]);
    }

    [Fact]
    public void Creation_and_send_times_are_kept_per_service_body()
    {
        int body = Body(Unique("年度回访"));
        var bf = new Fw_timerule_nameBF();
        string err = "";
        // InsUpdSendSer also keeps one send-time rule per body. Calling it again with Belatedays
        // raised from 3 to 5 leaves one row, and that row reads 5.
        var send = new Fw_timerule_nameBE { Timetype_id = 22, Timerule_name = "体检后", Startdate = DateTime.Today, Enddate = DateTime.Today.AddDays(30), Isbelate = 1, Belatedays = 3 };
        bf.InsUpdSendSer(body, send, ref err, 1);
        send.Belatedays = 5;
        bf.InsUpdSendSer(body, send, ref err, 1);
        Assert.Equal("", err);
        DataTable s = bf.GetSendTimeByBody_Id(body);
        Assert.Equal(1, s.Rows.Count);
        Assert.Equal(5, Convert.ToInt32(s.Rows[0]["belatedays"]));

        // Creation time depends on a person creation rule for the body. InsUpdCreateSer run before
        // InsOrUpd_FwPersCreateRule fails with the missing-record text; once the rule exists, the
        // same call succeeds. The rule must therefore be written first.
        var create = new Fw_timerule_nameBE { Timetype_id = 21, Timerule_name = "健康服务后", Startdate = DateTime.Today, Enddate = DateTime.Today.AddDays(7) };
        bf.InsUpdCreateSer(body, create, ref err, 1);
        Assert.Equal("记录不存在", err);
        err = "";
        // The rule is stored with a select over kh_client and the column names group_id and cid.
        // Only its existence matters for the InsUpdCreateSer call that follows.
        new Fw_perscreateruleBF().InsOrUpd_FwPersCreateRule(body, Unique("规则"), "select cid from kh_client", "group_id", "cid", 1, 1, 0, ref err, 1);
        bf.InsUpdCreateSer(body, create, ref err, 1);
        Assert.Equal("", err);
        Assert.Equal("健康服务后", bf.GetCreateTimeByBody_Id(body).Rows[0]["timerule_name"]);
    }

    [Fact]
    public void A_rule_select_loads_a_group_s_clients()
    {
        // Two clients share one unique name tag, so a rule selecting by that name matches exactly
        // those two cids.
        int group = NewId(), c1 = NewId(), c2 = NewId();
        string tag = Unique("规则客户");
        var q = new QueryBF();
        q.execSql("insert into kh_client(cid, name) values (" + c1 + ", '" + tag + "')");
        q.execSql("insert into kh_client(cid, name) values (" + c2 + ", '" + tag + "')");
        var bf = new Fw_percretimerule_nameBF();
        string err = "";
        string rule = "select cid from kh_client where name = '" + tag + "'";
        // DelIns_tt_gr_client clears the group's tt_gr_client rows and refills them from the
        // rule's cid column. Running Ins_tt_gr_client_Forback with the same rule afterwards still
        // leaves a count of 2.
        bf.DelIns_tt_gr_client(group, rule, 1, ref err);
        bf.Ins_tt_gr_client_Forback(group, rule, 1, ref err);
        Assert.Equal("", err);
        Assert.Equal("2", q.GetScalar("select count(*) from tt_gr_client where group_id = " + group));
        // A narrower rule passed to DelIns replaces the group's rows rather than adding to them,
        // so the count drops from 2 to 1.
        bf.DelIns_tt_gr_client(group, rule + " and cid = " + c1, 1, ref err);
        Assert.Equal("1", q.GetScalar("select count(*) from tt_gr_client where group_id = " + group));
    }

    [Fact]
    public void Diabetes_risk_rises_with_the_risk_factors()
    {
        // The factory builds two cases that differ only in family history, weight (62 vs 90),
        // waist (75 vs 100) and the blood-sugar text ("5.0" vs "7.5"), both at height 1.70. Every
        // other input is shared, including a population rate of 0.05 and a 10-year span, so any
        // change in the outputs comes from those factors.
        Func<bool, TangNiaoBing> calc = risky =>
        {
            var t = new TangNiaoBing();
            t.Result_Sex = "男"; t.Result_Age = 50;
            t.Result_TNBJiaZuShi = risky ? "父母双方都有糖尿病史" : "无";
            t.Result_ShenGao = 1.70m; t.Result_TiZhong = risky ? 90m : 62m; t.Result_YaoWei1 = risky ? 100m : 75m;
            t.Result_YinJiu = "不饮酒"; t.Result_TiLiHuoDong = "经常"; t.Result_RouLeiShiWu = "适量"; t.Result_XinXianShuCai = "经常";
            t.Result_XiYan = "不吸烟"; t.Result_XueTang = risky ? "7.5" : "5.0"; t.Result_GXYJiWangBingShi = "无";
            t.Result_ZongDanGuChun = "4.5"; t.Result_GanYouSanZhi = "1.2"; t.Result_RenQunFaBingLv = 0.05m; t.Result_FaBingWeiXianNianShu = 10;
            // CalcuResult runs once all Result_ inputs are set and fills the A_ outputs read
            // below.
            t.CalcuResult();
            return t;
        };
        TangNiaoBing low = calc(false), high = calc(true);
        // The risky case must score strictly higher in A_FaBingWeiXian, and its
        // A_Z_GeRenWeiXianXiShu must exceed 1.
        Assert.True(high.A_FaBingWeiXian > low.A_FaBingWeiXian);
        Assert.True(high.A_Z_GeRenWeiXianXiShu > 1m);
    }
    [Fact]
    public void A_finished_check_up_notifies_the_client_by_the_service_of_its_class()
    {
        // A new client of a fresh class gets a mobile contact and a registration. The class is
        // linked to service 1 in w_client_class_service before ZhuJianHou runs.
        int cls = NewId(), reg = 0;
        string name = Unique("服务客户"), code = Unique("K"), err = "";
        double discount = 0;
        var q = new QueryBF();
        // OpenAcount returns the new cid and fills code by ref. Tj_registBF.Insert returns the
        // registration id through ref reg, and reg is what ZhuJianHou receives.
        int cid = new QianTaiBF().OpenAcount(new Kh_clientBE { Name = name, Birthday = new DateTime(1985, 3, 1), Sex_id = 1, Client_use_state_id = 1, Client_class_id = cls, Create_by = 1 }, new Kh_client_infoBE(), ref code, ref err, 1, "");
        new Kh_client_contactBF().Insert(new Kh_client_contactBE { Cid = cid, Contact_type_id = 1, Content = "13900001111", Is_defalt_show = 1 }, ref err, 1);
        new Tj_registBF().Insert(new Tj_registBE { Cid = cid, Barcode = Unique("F"), Check_state_id = 1, Trade_type_id = 1, Create_by = 1, Card_code = "" }, ref reg, ref discount, ref err, 1);
        q.execSql("insert into w_client_class_service(client_class_id, service_id) values (" + cls + ", 1)");
        // ZhuJianHou is given the registration, not the client. The assertions show it reaching
        // the client: it creates exactly one activity regarding that cid, joined to one short
        // message whose phone number is the contact's content.
        new FuWuBF(1).ZhuJianHou(reg, false, ref err);
        Assert.Equal("", err);
        DataTable t = q.GetTable("select a.activity_id, a.subject, s.phone_number from w_activity_pointer_lst a join w_short_message_lst s on s.activity_id = a.activity_id where a.regarding_objectid = " + cid);
        Assert.Equal(1, t.Rows.Count);
        Assert.Equal("体检完成通知", t.Rows[0]["subject"]);
        Assert.Equal("13900001111", t.Rows[0]["phone_number"]);
        // The notice opens in the service screen with its duration and priority named.
        DataRow info = new W_short_message_lstBF().GetShortMsgInfos(Convert.ToInt32(t.Rows[0]["activity_id"])).Rows.Cast<DataRow>().Single();
        Assert.Equal(new object[] { "1分钟", "通知" }, new[] { info["duration_minutes_name"], info["priority_name"] });
    }
    [Fact]
    public void A_questionnaire_gives_its_questions_answers_and_a_client_s_replies()
    {
        // Every key comes from NewId. The questionnaire, its subject class, subgroup type and one
        // question are written directly, so GetQuestionByEval_ID has exactly one question with two
        // selectable answers.
        int qst = NewId(), sub = NewId(), cls = NewId(), grp = NewId(), type = NewId(), reg = NewId(), ill = NewId();
        string code = Unique("R");
        var q = new QueryBF();
        q.execSql("insert into jk_ill_eval_qst(eval_qst_id, eval_qst_name, is_default_qst) values (" + qst + ", '糖尿病问卷', 1)");
        q.execSql("insert into jk_ill_eval_qst_sub_cls(subject_cls_id, subject_cls_name, place) values (" + cls + ", '生活方式', 1)");
        q.execSql("insert into jk_eval_subgrouptype(eval_subgrptyp_id, eval_subgrptyp_name, place) values (" + grp + ", '饮食', 1)");
        q.execSql("insert into jk_ill_eval_qst_sub(qst_subject_id, eval_qst_id, per_sortcls_id, qst_subject_name, subject_cls_id, eval_subgrptyp_id, ismust, place) values (" + sub + ", " + qst + ", 1, '您吸烟吗', " + cls + ", " + grp + ", 1, 1)");
        q.execSql("insert into jk_qst_sub_mayselect(mayselect_id, qst_subject_id, answer_body) values (" + NewId() + ", " + sub + ", '吸烟')");
        q.execSql("insert into jk_qst_sub_mayselect(mayselect_id, qst_subject_id, answer_body) values (" + NewId() + ", " + sub + ", '不吸烟')");
        DataTable questions = null, answers = null;
        // Both tables are filled through ref: one row per question, with its text under
        // QuestionContent, and one row per selectable answer. The first argument is passed as 1.
        new QuestTemplet().GetQuestionByEval_ID(1, qst, ref questions, ref answers);
        Assert.Equal(1, questions.Rows.Count);
        Assert.Equal("您吸烟吗", questions.Rows[0]["QuestionContent"]);
        Assert.Equal(2, answers.Rows.Count);

        // The register type points at the questionnaire, the customer register at the type, the
        // evaluation at the register, and the stored answer at both the evaluation and the
        // question. Get_PopleAnswer reaches the answer from the register code through this chain.
        q.execSql("insert into jk_register_type(eval_type_id, eval_type_name, eval_qst_id) values (" + type + ", '糖尿病', " + qst + ")");
        q.execSql("insert into jk_cus_register(register, register_code, eval_type_id) values (" + reg + ", '" + code + "', " + type + ")");
        q.execSql("insert into jk_per_ill_eval(eval_ill_id, register) values (" + ill + ", " + reg + ")");
        q.execSql("insert into jk_pill_eval_qst_sub_answ(eval_ill_id, qst_subject_id, cus_answ_body, place) values (" + ill + ", " + sub + ", '不吸烟', 1)");
        // The code is wrapped in spaces and still finds the reply, so Get_PopleAnswer must
        // disregard surrounding whitespace in the code it is given.
        DataTable replies = new QuestTemplet().Get_PopleAnswer(" " + code + " ");
        Assert.Equal(1, replies.Rows.Count);
        Assert.Equal("不吸烟", replies.Rows[0]["cus_answ_body"]);
    }
    [Fact]
    public void Clients_are_found_by_the_abnormities_of_their_check_ups()
    {
        // One fresh id, yc, keys the abnormity, its detail and its item link. ks ties the detail
        // to a department summary, and item ties the link to check items.
        int yc = NewId(), ks = NewId(), item = NewId(), c1 = NewId(), c2 = NewId(), c3 = NewId();
        string name = Unique("脂肪肝");
        var q = new QueryBF();
        q.execSql("insert into report_m_abnormitys(report_m_abnormitys_id, abnormitys_name) values (" + yc + ", '" + name + "')");
        q.execSql("insert into report_m_abnormitys_detail(m_abnormitys_detail_id, abnormitys_detail_ksname_id, report_m_abnormitys_id) values (" + yc + ", " + ks + ", " + yc + ")");
        q.execSql("insert into report_m_abnormitys_coms(m_abnormitys_coms_id, report_m_abnormitys_id, com_id) values (" + yc + ", " + yc + ", " + item + ")");
        foreach (int c in new[] { c1, c2, c3 }) q.execSql("insert into tj_regist(reg_id, cid) values (" + c + ", " + c + ")");
        // c1 is reached through a summary whose item_id equals the detail's ks id, with a detail
        // line flagged is_abnormity 2 whose text contains the abnormity name.
        q.execSql("insert into tj_ks_summary(ks_summary_id, item_id, reg_id) values (" + c1 + ", " + ks + ", " + c1 + ")");
        q.execSql("insert into tj_ks_sumary_detail(ks_sumary_detail_id, ks_summary_id, sum_content, is_abnormity) values (" + c1 + ", " + c1 + ", '轻度" + name + "', 2)");
        // c2 and c3 both have the linked item checked, but c2 has result flag 2 and c3 flag 1.
        // Only c2 is returned, so the flag decides the match on this path.
        q.execSql("insert into tj_check_item(check_item_id, reg_id, item_id, is_checked, check_result_flag_id) values (" + c2 + ", " + c2 + ", " + item + ", 1, 2), (" + c3 + ", " + c3 + ", " + item + ", 1, 1)");
        DataTable t = new FuWuBF(1).GetRenQuByYiChangID(yc.ToString());
        // Two rows come back, one for c1 and one for c2. For c1, found through the summary, ycName
        // carries the abnormity's name.
        Assert.Equal(2, t.Rows.Count);
        Assert.Equal(name, t.Select("cid = " + c1)[0]["ycName"]);
        Assert.Single(t.Select("cid = " + c2));
    }
    [Fact]
    public void Lung_cancer_risk_rises_with_smoking_and_family_history()
    {
        // The risky case changes XiYan from "0" to "30" and sets JingShenYaYi, one
        // respiratory-history field and ZhongLiuJiaZuShi from "无" to "有". Everything else is
        // shared, with a population rate of 0.001 and a 10-year span.
        Func<bool, FiAiZheng> calc = risky =>
        {
            var f = new FiAiZheng();
            f.Result_Sex = "男"; f.Result_Age = 55; f.Result_ShenGao = 1.70m; f.Result_TiZhong = 65m;
            f.Result_XiYan = risky ? "30" : "0"; f.Result_XinXianShuCai_10 = "35"; f.Result_ChuFangYouYan_10 = "无烟"; f.Result_SuanWeiShiPin = "经常";
            f.Result_JingShenYaYi = risky ? "有" : "无"; f.Result_TiYuDuanLian = "经常";
            f.Result_HuXiXiTongJiWangShi_MXZQGY = risky ? "有" : "无"; f.Result_HuXiXiTongJiWangShi_MXZSXFQZ = "无"; f.Result_HuXiXiTongJiWangShi_FJH = "无";
            f.Result_HuXiXiTongJiWangShi_FY = "无"; f.Result_HuXiXiTongJiWangShi_XC = "无";
            f.Result_ZhongLiuJiaZuShi = risky ? "有" : "无"; f.Result_RenQunFaBingLv = 0.001m; f.Result_FaBingWeiXianNianShu = 10;
            f.CalcuResult();
            return f;
        };
        FiAiZheng low = calc(false), high = calc(true);
        // The same two checks as the other calculators apply: a strictly higher A_FaBingWeiXian
        // and a multiplier above 1 for the risky case.
        Assert.True(high.A_FaBingWeiXian > low.A_FaBingWeiXian);
        Assert.True(high.A_Z_GeRenWeiXianXiShu > 1m);
    }

    [Fact]
    public void A_womans_lung_cancer_risk_rises_with_the_cigarettes_she_smokes()
    {
        // Only the XiYan text varies. Risk must climb strictly from "15" to "30" to "45", so the
        // smoking factor for this profile may not level off anywhere across these values.
        Func<string, decimal> risk = cigarettes =>
        {
            var f = new FiAiZheng();
            f.Result_Sex = "女"; f.Result_Age = 55; f.Result_ShenGao = 1.60m; f.Result_TiZhong = 60m;
            f.Result_XiYan = cigarettes; f.Result_XinXianShuCai_10 = "35"; f.Result_ChuFangYouYan_10 = "无烟"; f.Result_SuanWeiShiPin = "经常";
            f.Result_JingShenYaYi = "无"; f.Result_TiYuDuanLian = "经常";
            f.Result_HuXiXiTongJiWangShi_MXZQGY = "无"; f.Result_HuXiXiTongJiWangShi_MXZSXFQZ = "无"; f.Result_HuXiXiTongJiWangShi_FJH = "无";
            f.Result_HuXiXiTongJiWangShi_FY = "无"; f.Result_HuXiXiTongJiWangShi_XC = "无";
            f.Result_ZhongLiuJiaZuShi = "无"; f.Result_RenQunFaBingLv = 0.001m; f.Result_FaBingWeiXianNianShu = 10;
            f.CalcuResult();
            return f.A_FaBingWeiXian;
        };
        Assert.True(risk("15") < risk("30"));
        Assert.True(risk("30") < risk("45"));
    }

    [Fact]
    public void Hypertension_risk_rises_with_weight_salt_and_blood_values()
    {
        // The risky case changes weight, waist, family history, body-shape class, drinking ("0" to
        // "45"), activity, salt ("5" to "10"), and the glucose, cholesterol and triglyceride texts
        // all at once.
        Func<bool, GaoXueYaBing> calc = risky =>
        {
            var g = new GaoXueYaBing();
            g.Result_Sex = "男"; g.Result_Age = 50; g.Result_ShenGao = 1.70m; g.Result_TiZhong = risky ? 90m : 62m; g.Result_YaoWei1 = risky ? 100m : 75m;
            g.Result_GXYJiaZuShi = risky ? "父母或兄弟姐妹1人有" : "无高血压家族史"; g.Result_TZZS_YaoWei = risky ? "全身性伴向心性肥胖" : "正常人群";
            g.Result_YinJiu = risky ? "45" : "0"; g.Result_TiLiHuoDong = risky ? "静坐生活方式" : "充足"; g.Result_NaYan = risky ? "10" : "5";
            g.Result_XueTang = risky ? "8.0" : "5.0"; g.Result_ZongDanGuChun = risky ? "6.0" : "4.5"; g.Result_GanYouSanZhi = risky ? "2.0" : "1.2";
            g.Result_RenQunFaBingLv = 0.05m; g.Result_FaBingWeiXianNianShu = 10;
            g.CalcuResult();
            return g;
        };
        GaoXueYaBing low = calc(false), high = calc(true);
        Assert.True(high.A_FaBingWeiXian > low.A_FaBingWeiXian);
        Assert.True(high.A_Z_GeRenWeiXianXiShu > 1m);
    }

    [Fact]
    public void Breast_cancer_risk_rises_with_benign_disease_and_family_history()
    {
        // Reproductive history is shared by both cases. They differ only in benign breast disease,
        // JingShenYaYi and tumour family history.
        Func<bool, RuXianAiZheng> calc = risky =>
        {
            var r = new RuXianAiZheng();
            r.Result_Sex = "女"; r.Result_Age = 45; r.Result_ShenGao = 1.60m; r.Result_TiZhong = 55m;
            r.Result_LiangXingRuXianJiBing = risky ? "有" : "无"; r.Result_JingShenYaYi = risky ? "有" : "无"; r.Result_ShiFouBuRu = "是";
            r.Result_ZhongLiuJiaZuShi = risky ? "有肿瘤家族史" : "无肿瘤家族史"; r.Result_YueJingZhouQi = "月经周期规律";
            r.Result_ChuChaoAge = "14"; r.Result_ChanCi = "1"; r.Result_ChuChanAge = "27"; r.Result_ChuHunAge = "25";
            r.Result_RenQunFaBingLv = 0.001m; r.Result_FaBingWeiXianNianShu = 10;
            r.CalcuResult();
            return r;
        };
        RuXianAiZheng low = calc(false), high = calc(true);
        Assert.True(high.A_FaBingWeiXian > low.A_FaBingWeiXian);
        Assert.True(high.A_Z_GeRenWeiXianXiShu > 1m);
    }

    [Fact]
    public void A_mans_breast_cancer_risk_takes_the_lowest_multiplier()
    {
        // Only sex, age, population rate and span are set. For a man, CalcuResult must put the
        // multiplier at exactly 0.2, whatever the other inputs default to.
        var r = new RuXianAiZheng();
        r.Result_Sex = "男"; r.Result_Age = 45; r.Result_RenQunFaBingLv = 0.001m; r.Result_FaBingWeiXianNianShu = 10;
        r.CalcuResult();
        Assert.Equal(0.2m, r.A_Z_GeRenWeiXianXiShu);
    }

    [Fact]
    public void Ischaemic_heart_risk_rises_above_the_same_sex_and_best_groups()
    {
        // The profile has systolic 165, total cholesterol 6.5 and "是" for both smoking and
        // diabetes, with Bmi taken from GetBMI(90, 1.70). SetSameSexWeiXianXing is called before
        // the same-sex value is read.
        var q = new QueXueXingXinXueGuanBing { Sex = "男", Age = 55, Sbp = 165m, TC = 6.5m, XiYan = "是", TangNiaoBing = "是" };
        q.Bmi = q.GetBMI(90m, 1.70m);
        q.SetSameSexWeiXianXing();
        decimal people = q.GetPeopleWeiXianXing();
        // Zfs is read after GetPeopleWeiXianXing and must reach at least 10. The person's risk
        // must then exceed the same-sex risk, which in turn must exceed the best-group risk.
        Assert.True(q.Zfs >= 10);
        Assert.True(people > q.GetSameSexWeiXianXing());
        Assert.True(q.GetSameSexWeiXianXing() > q.GetGoodWeiXianXing());
    }
    [Fact]
    public void Check_results_are_graded_into_a_metabolic_syndrome()
    {
        // CheckResult records each grading on the instance. GetXueYa and GetBMIGroup return their
        // grade text and also keep it, so isDXZHZ judges every finding recorded so far: here
        // 150/95 pressure, the BMI grade from 90 and 1.70 with cut-offs 18.5, 24 and 28, and
        // diabetes.
        var c = new FactorGrouping.CheckResult();
        Assert.Equal("Ⅰ级高血压水平", c.GetXueYa(150m, 95m));
        Assert.Equal("肥胖", c.GetBMIGroup(90m, 1.70m, 18.5m, 24m, 28m));
        c.HasTangNiaoBing("是");
        Assert.True(c.isDXZHZ());
        // A fresh instance with ideal pressure 110/70 and only diabetes is not isDXZHZ, yet
        // isDXZHZ_Gwrq(40) is true and isDXZHZ_Dwrq is false. The three checks judge the same
        // findings differently.
        var one = new FactorGrouping.CheckResult();
        Assert.Equal("理想血压水平", one.GetXueYa(110m, 70m));
        one.HasTangNiaoBing("是");
        Assert.False(one.isDXZHZ());
        Assert.True(one.isDXZHZ_Gwrq(40));
        Assert.False(one.isDXZHZ_Dwrq());
        // A woman's waist grades her risk; high TC and LDL are two lipid findings, and high TG after them a metabolic factor.
        var woman = new FactorGrouping.CheckResult();
        // The BMI grade from 90 and 1.70, plus a woman's waist of 90 against 80, give
        // Get_FSDXZHZ_WXD the grade text expected.
        woman.GetBMIGroup(90m, 1.70m, 18.5m, 24m, 28m);
        woman.GetYaoWei("女", 90m, 80m);
        Assert.Equal("危险度极高", woman.Get_FSDXZHZ_WXD());
        // In each lipid call the first value exceeds the last cut-off given (6.5 over 6.2, 4.5
        // over 4.1). With both recorded, Get_Xzyc_Result reports the lipid finding. TG 2.5 over
        // 2.3 plus hypertension then make the woman count in isDXZHZ.
        woman.GetTC(6.5m, 2.8m, 5.17m, 5.2m, 6.2m);
        woman.GetLDLC(4.5m, 0m, 3.1m, 3.15m, 4.1m);
        Assert.Equal("血脂异常", woman.Get_Xzyc_Result());
        woman.GetTG(2.5m, 0.56m, 1.7m, 1.75m, 2.3m);
        woman.HasGaoXueYa("是");
        Assert.True(woman.isDXZHZ());
    }

    [Fact]
    public void A_lifeways_energy_need_and_diet_are_grouped()
    {
        var l = new FactorGrouping.Lifeway();
        // GetBEE for a man of 70 and 175, aged 40, is checked to four decimals (1634.3505), so any
        // change to its coefficients or rounding shows up on this line.
        decimal bee = l.GetBEE("男", 70m, 175m, 40m);
        Assert.Equal(1634.3505m, bee);
        // GetXiShu turns an activity state and work type into a factor that GetNengLiang applies
        // to bee to grade energy need. After that grading, GetYinShiZhiShu reports "不合理".
        Assert.Equal("高能量组", l.GetNengLiang(bee, l.GetXiShu("正常", "脑力劳动")));
        Assert.Equal("合适", l.GetShuCaiShuiGuo(800m));
        Assert.Equal("不合理", l.GetYinShiZhiShu());
        // Lifeway keeps state between calls. With work type "无", GetNengLiang returns "未测", and
        // the same GetYinShiZhiShu call that gave "不合理" before now gives "未测", so the diet index
        // follows the latest energy grading.
        Assert.Equal("未测", l.GetNengLiang(bee, l.GetXiShu("正常", "无")));
        Assert.Equal("未测", l.GetYinShiZhiShu());
    }

    // Health-service dictionaries and rules (A)
    static QueryBF Q = new QueryBF();
    /// <summary>
    /// Returns the given column of the first row matching a Select filter, as an int. With no
    /// match, the [0] index throws, so a fact fails at the lookup rather than later.
    /// </summary>
    static int Id(DataTable t, string filter, string col) { return Convert.ToInt32(t.Select(filter)[0][col]); }
    /// <summary>
    /// Builds an activity with a fixed description, a one-day window starting now and priority 1.
    /// Only the subject varies, and it is what Queued searches by.
    /// </summary>
    static W_activity_pointer_lstBE Activity(string subject) { return new W_activity_pointer_lstBE { Subject = subject, Description = "复查提醒", Scheduled_start = DateTime.Now, Scheduled_end = DateTime.Now.AddDays(1), Priority_code = 1 }; }
    /// <summary>
    /// Joins the activity found by subject to one channel detail table (named by the caller and
    /// joined on activity_id) and to its queue item, and returns the first row. It throws when
    /// nothing was queued. The table name goes in unquoted, so it must be a plain table name.
    /// </summary>
    static DataRow Queued(string subject, string table)
    {
        return Q.GetTable("select a.activity_type_code, i.queue_id, i.object_type_code, d.* from w_activity_pointer_lst a join " + table + " d on d.activity_id = a.activity_id join w_queue_item_lst i on i.object_id = a.activity_id where a.subject = '" + subject + "'").Rows[0];
    }

    [Fact]
    public void A_letter_is_queued_to_its_address()
    {
        string err = "", subject = Unique("信件");
        // Letter, fax, call and message inserts share one shape: queue 100000, the activity, the
        // channel's detail entity, worker 1 and err. Each fact checks one code column the insert
        // set; for a letter, object_type_code must be 4.
        new Fw_LeterBF().InsertLetter(100000, Activity(subject), new W_letter_lstBE { Address = "北京市海淀区1号", Category = "复查" }, 1, ref err);
        Assert.Equal("", err);
        DataRow r = Queued(subject, "w_letter_lst");
        Assert.Equal("北京市海淀区1号", r["address"]);
        Assert.Equal(4, Convert.ToInt32(r["object_type_code"]));
    }

    [Fact]
    public void A_fax_is_queued_with_its_number_and_cover_page()
    {
        string err = "", subject = Unique("传真");
        new Fw_FaxBF().InsertFax(100000, Activity(subject), new W_fax_lstBE { Fax_number = "010-88886666", Cover_page_name = "体检报告" }, 1, ref err);
        Assert.Equal("", err);
        DataRow r = Queued(subject, "w_fax_lst");
        Assert.Equal("010-88886666", r["fax_number"]);
        Assert.Equal("体检报告", r["cover_page_name"]);
        // For a fax, the checked code is the activity's activity_type_code, which must be 5.
        Assert.Equal(5, Convert.ToInt32(r["activity_type_code"]));
    }

    [Fact]
    public void A_phone_call_is_queued_to_its_number()
    {
        string err = "", subject = Unique("电话");
        new Fw_Phone_CallBF().InsertPhoneCall(100000, Activity(subject), new W_phone_call_lstBE { Phone_number = "010-66668888" }, 1, ref err);
        Assert.Equal("", err);
        DataRow r = Queued(subject, "w_phone_call_lst");
        Assert.Equal("010-66668888", r["phone_number"]);
        // For a phone call, the queue item's object_type_code must be 3.
        Assert.Equal(3, Convert.ToInt32(r["object_type_code"]));
    }

    [Fact]
    public void A_short_message_is_queued_to_its_mobile()
    {
        string err = "", subject = Unique("短信");
        new Fw_Short_MessageBF().InsertShortMessage(100000, Activity(subject), new W_short_message_lstBE { Phone_number = "13900002222" }, 1, ref err);
        Assert.Equal("", err);
        DataRow r = Queued(subject, "w_short_message_lst");
        Assert.Equal("13900002222", r["phone_number"]);
        // For a message, the queue item's queue_id must equal the 100000 passed to
        // InsertShortMessage.
        Assert.Equal("100000", r["queue_id"].ToString());
    }

    [Fact]
    public void A_batch_s_service_bodies_are_kept_and_finished()
    {
        // IsExistBatch reports whether the batch has any service body linked. It is false before
        // Insert, true after it, and false again after Delete.
        int batch = NewId(), body = Body(Unique("团检回访"));
        var bf = new Fw_batch_srvbodyBF();
        string err = "";
        Assert.False(bf.IsExistBatch(batch));
        bf.Insert(new Fw_batch_srvbodyBE { Gr_batch_id = batch, Body_id = body }, ref err, 1);
        Assert.Equal("", err);
        Assert.True(bf.IsExistBatch(batch));
        DataRow r = bf.GetDateByBatchID(batch).Rows[0];
        int id = Convert.ToInt32(r["batch_srvbody_id"]);
        Assert.Equal(body, Convert.ToInt32(r["body_id"]));
        // UpdateFinish marks the batch's body finished, located by batch and body id, and returns
        // true. The later read shows is_finished 1.
        Assert.True(bf.UpdateFinish(batch, body));
        // Two members hold records of the body: the batch's body is still one row in each read, found by the first record.
        int reg = NewId();
        // Two registrations of the batch, reg and reg + 1, each get their own fw_reg_srvbody
        // record for the same body. The reads that follow must still return one batch row, so the
        // joins do not repeat it per member.
        new QueryBF().execSql("insert into tt_gr_batchl_reg(gr_batch_id, reg_id) values (" + batch + ", " + reg + "), (" + batch + ", " + (reg + 1) + ")");
        new Fw_reg_srvbodyBF().Insert(new Fw_reg_srvbodyBE { Reg_id = reg, Body_id = body }, ref err, 1);
        new Fw_reg_srvbodyBF().Insert(new Fw_reg_srvbodyBE { Reg_id = reg + 1, Body_id = body }, ref err, 1);
        Assert.Single(bf.GetDateByBatchID(batch).Rows);
        Assert.Single(bf.GetAll().Select("batch_srvbody_id = " + id));
        // GetDateByID is given the reg_srvbody_id of the first member's record and must return the
        // batch's body row, with that row's key and finished flag.
        DataRow byReg = bf.GetDateByID(Convert.ToInt32(new Fw_reg_srvbodyBF().GetDateByRegId(reg).Rows[0]["reg_srvbody_id"])).Rows[0];
        Assert.Equal(id, Convert.ToInt32(byReg["batch_srvbody_id"]));
        Assert.Equal(1, Convert.ToInt32(byReg["is_finished"]));
        // UpDate rewrites the row by Batch_srvbody_id, so Gr_batch_id and Body_id are passed again
        // alongside the new finish time. GetDateByBody_Id then yields exactly one row carrying
        // that time.
        bf.UpDate(new Fw_batch_srvbodyBE { Batch_srvbody_id = id, Gr_batch_id = batch, Body_id = body, Is_finished = 1, Finish_time = new DateTime(2027, 1, 2) }, ref err, 1);
        Assert.Equal(new DateTime(2027, 1, 2), Assert.Single(bf.GetDateByBody_Id(body).Rows.Cast<DataRow>())["finish_time"]);
        bf.Delete(new Fw_batch_srvbodyBE { Batch_srvbody_id = id }, ref err, 1);
        Assert.Equal("", err);
        Assert.False(bf.IsExistBatch(batch));
    }

    [Fact]
    public void A_body_creation_rule_is_added_changed_and_removed()
    {
        var bf = new Fw_bodycreateruleBF();
        string err = "", name = Unique("年龄规则");
        var b = new Fw_bodycreateruleBE { Tnameorvname = "kh_client", Rulename = name, Rulecode = "AGE", Condfieldname = "age", Condtion = ">", Condresult = "60", Rstfieldname = "cid", Ismodifydel = 1, Isuse = 1 };
        bf.Insert(b, ref err, 1);
        Assert.Equal("", err);
        // The key is found through the unique rule name with Id and stored on the entity. UpDate
        // then changes condresult from "60" to "65" and place to 3 on that key.
        b.Srvboy_crerule_id = Id(bf.GetAll(), "rulename = '" + name + "'", "srvboy_crerule_id");
        b.Condresult = "65"; b.Place = 3;
        bf.UpDate(b, ref err, 1);
        DataRow r = bf.GetDateByID(b.Srvboy_crerule_id).Rows[0];
        Assert.Equal("65", r["condresult"]);
        Assert.Equal(3, Convert.ToInt32(r["place"]));
        bf.Delete(b, ref err, 1);
        Assert.Equal("", err);
        Assert.Equal(0, bf.GetDateByID(b.Srvboy_crerule_id).Rows.Count);
    }

    static int ResultType(string name)
    {
        string err = "";
        var bf = new Fw_crersttypeBF();
        // Every result type made here reads from fw_creresult500 with cid as its condition field.
        // Its key comes back by looking up the unique name with Id.
        bf.Insert(new Fw_crersttypeBE { Creresttype_name = name, Typetoviewname = "fw_creresult500", Condfidcid = "cid" }, ref err, 1);
        Assert.Equal("", err);
        return Id(bf.GetAll(), "creresttype_name = '" + name + "'", "creresttype_id");
    }

    [Fact]
    public void A_service_body_is_linked_to_its_result_types()
    {
        string name = Unique("血压结果"), err = "";
        int body = Body(Unique("高血压随访")), type = ResultType(name);
        var bf = new Fw_bodytocrersttypeBF();
        var b = new Fw_bodytocrersttypeBE { Body_id = body, Creresttype_id = type, Isdefault = 0, Isuse = 1 };
        bf.Insert(b, ref err, 1);
        Assert.Equal("", err);
        // GetDateByCreRestType_Id joins in the type's name. The link's key read from it is stored
        // on the entity, so the UpDate and Delete below target this row.
        DataRow r = bf.GetDateByCreRestType_Id(type).Rows[0];
        Assert.Equal(name, r["creresttype_name"]);
        b.Bodytocrersttype_id = Convert.ToInt32(r["bodytocrersttype_id"]);
        b.Isdefault = 1; b.Place = 2;
        bf.UpDate(b, ref err, 1);
        Assert.Equal(1, Convert.ToInt32(bf.GetDateByID(b.Bodytocrersttype_id).Rows[0]["isdefault"]));
        bf.Delete(b, ref err, 1);
        Assert.Equal("", err);
        Assert.Equal(0, bf.GetDateByCreRestType_Id(type).Rows.Count);
    }

    [Fact]
    public void A_result_type_gives_its_bodies_and_its_undisposed_results()
    {
        string name = Unique("体检结果"), err = "", cid = Unique("C");
        int body = Body(Unique("结果推送")), type = ResultType(name);
        new Fw_bodytocrersttypeBF().Insert(new Fw_bodytocrersttypeBE { Body_id = body, Creresttype_id = type, Isuse = 1 }, ref err, 1);
        var bf = new Fw_crersttypeBF();
        Assert.Equal(name, bf.GetDateByBody_Id(body).Rows[0]["creresttype_name"]);
        // GetInstance(1) gives the handler that writes fw_creresult500, which is the table the
        // result type reads. The new result starts undisposed.
        FW_SrvResultFatherBF.GetInstance(1).Insert(new FW_SrvResultFatherBE { Creresttype_id = type, Resultbody = "血压偏高", Cid = cid }, ref err, 1);
        Assert.Equal("", err);
        // RetureServerTable lists the type's undisposed results in the named table, and
        // RetureServerTableCID narrows that list to one client. After UpdateISDISPOSE on the row's
        // srvcrerest500_id, the first call returns no rows.
        DataTable open = bf.RetureServerTable("fw_creresult500", type);
        Assert.Equal(1, open.Rows.Count);
        Assert.Single(bf.RetureServerTableCID("fw_creresult500", type, cid).Rows);
        Assert.True(bf.UpdateISDISPOSE("fw_creresult500", "srvcrerest500_id", Convert.ToInt32(open.Rows[0]["srvcrerest500_id"])));
        Assert.Equal(0, bf.RetureServerTable("fw_creresult500", type).Rows.Count);
        // UpDate is given only the id, name and Autodelrcdnums 50; only autodelrcdnums is read
        // back.
        bf.UpDate(new Fw_crersttypeBE { Creresttype_id = type, Creresttype_name = name, Autodelrcdnums = 50 }, ref err, 1);
        Assert.Equal(50, Convert.ToInt32(bf.GetDateByID(type).Rows[0]["autodelrcdnums"]));
        bf.Delete(new Fw_crersttypeBE { Creresttype_id = type }, ref err, 1);
        Assert.Equal("", err);
        Assert.Equal(0, bf.GetDateByID(type).Rows.Count);
    }

    [Theory]
    [InlineData(1)]
    [InlineData(2)]
    [InlineData(3)]
    public void A_service_result_is_kept_in_the_table_of_its_size(int kind)
    {
        // kind picks the table suffix, the reader and the GetInstance handler. 1 gives "500" and
        // Fw_creresult500BF, 2 gives "2000" and Fw_creresult2000BF, and 3 gives "4000" and
        // Fw_creresult4000BF. The cast on the middle branch gives the nested conditional a
        // delegate type.
        string size = kind == 1 ? "500" : kind == 2 ? "2000" : "4000", code = Unique("B"), err = "";
        Func<int, DataTable> byId = kind == 1 ? new Fw_creresult500BF().GetDateByID : kind == 2 ? (Func<int, DataTable>)new Fw_creresult2000BF().GetDateByID : new Fw_creresult4000BF().GetDateByID;
        FW_SrvResultFatherBF bf = FW_SrvResultFatherBF.GetInstance(kind);
        var b = new FW_SrvResultFatherBE { Creresttype_id = 1, Resultbody = "结论" + size, Barcode = code, Cid = "1" };
        bf.Insert(b, ref err, 1);
        Assert.Equal("", err);
        // The key is read from fw_creresult{size} by the unique barcode. The id column name also
        // carries the size, for example srvcrerest2000_id.
        b.Srvcrerest_id = Convert.ToInt32(Q.GetScalar("select srvcrerest" + size + "_id from fw_creresult" + size + " where barcode = '" + code + "'"));
        DataRow r = byId(b.Srvcrerest_id).Rows[0];
        Assert.Equal("结论" + size, r["resultbody"]);
        // A new result starts with isdispose 0. UpDate then writes printnums 2 and isdispose 1,
        // and printnums is read back.
        Assert.Equal(0, Convert.ToInt32(r["isdispose"]));
        b.Printnums = 2; b.Isdispose = 1;
        bf.UpDate(b, ref err, 1);
        Assert.Equal(2, Convert.ToInt32(byId(b.Srvcrerest_id).Rows[0]["printnums"]));
        bf.Delete(b, ref err, 1);
        Assert.Equal("", err);
        Assert.Equal(0, byId(b.Srvcrerest_id).Rows.Count);
    }

    [Fact]
    public void A_service_body_is_linked_to_its_creation_styles()
    {
        int style = NewId(), body = Body(Unique("短信关怀"));
        string err = "", name = Unique("按体检");
        Q.execSql("insert into fw_srvercreate(sercreate_id, sercreate_name, isuse) values (" + style + ", '" + name + "', 1)");
        var bf = new Fw_bodytostyleBF();
        var b = new Fw_bodytostyleBE { Sercreate_id = style, Body_id = body, Isdefault = 0 };
        bf.Insert(b, ref err, 1);
        Assert.Equal("", err);
        // GetDateBySerCreate_Id joins the creation style's name. The link key read from it is
        // stored on the entity for UpDate and Delete.
        DataRow r = bf.GetDateBySerCreate_Id(style).Rows[0];
        Assert.Equal(name, r["sercreate_name"]);
        b.Bodytostyle_id = Convert.ToInt32(r["bodytostyle_id"]);
        b.Isdefault = 1;
        bf.UpDate(b, ref err, 1);
        Assert.Equal(1, Convert.ToInt32(bf.GetDateByID(b.Bodytostyle_id).Rows[0]["isdefault"]));
        bf.Delete(b, ref err, 1);
        Assert.Equal("", err);
        // The entity is inserted again after Delete so that DeleteBySql(body) has a row to remove.
        // It returns true and leaves no link for the body.
        bf.Insert(b, ref err, 1);
        Assert.True(bf.DeleteBySql(body));
        Assert.Equal(0, bf.GetDateByBody_Id(body).Rows.Count);
    }

    [Fact]
    public void A_service_body_is_linked_to_time_rules_of_a_time_type()
    {
        int type = NewId(), rule = NewId(), body = Body(Unique("定时随访"));
        string err = "", name = Unique("每月");
        Q.execSql("insert into fw_timetype(timetype_id, timetype_name) values (" + type + ", '发送时间')");
        Q.execSql("insert into fw_timerule_name(timerule_name_id, timetype_id, timerule_name) values (" + rule + ", " + type + ", '" + name + "')");
        var bf = new Fw_bodytotimeruleBF();
        var b = new Fw_bodytotimeruleBE { Timerule_name_id = rule, Body_id = body };
        bf.Insert(b, ref err, 1);
        Assert.Equal("", err);
        // GetDateByBody_IdAndType_Id filters links by body and by the time type of the linked
        // rule, and brings the rule's name along. GetAll carries the time type's name.
        DataRow r = bf.GetDateByBody_IdAndType_Id(body, type).Rows[0];
        Assert.Equal(name, r["timerule_name"]);
        b.Srvcretotimerule_id = Convert.ToInt32(r["srvcretotimerule_id"]);
        Assert.Equal("发送时间", bf.GetAll().Select("srvcretotimerule_id = " + b.Srvcretotimerule_id)[0]["timetype_name"]);
        // Repointing the link to another rule id leaves no link under the original rule.
        b.Timerule_name_id = NewId();
        bf.UpDate(b, ref err, 1);
        Assert.Equal(0, bf.GetDateBytimeRule_Name_Id(rule).Rows.Count);
        bf.Delete(b, ref err, 1);
        Assert.Equal("", err);
        Assert.Equal(0, bf.GetDateByID(b.Srvcretotimerule_id).Rows.Count);
    }

    [Fact]
    public void A_client_class_gets_an_expert_level()
    {
        int cls = NewId();
        string err = "";
        var bf = new Fw_clienttoexpertlevelBF();
        var b = new Fw_clienttoexpertlevelBE { Client_class_id = cls, Exlevl_id = 1 };
        bf.Insert(b, ref err, 1);
        Assert.Equal("", err);
        // The key is found by client class with Id. The second Delete, after the row is gone,
        // reports the missing-record text; err needs no reset between the two calls because the
        // first Delete left it empty.
        b.Compare_id = Id(bf.GetAll(), "client_class_id = " + cls, "compare_id");
        b.Exlevl_id = 2;
        bf.UpDate(b, ref err, 1);
        Assert.Equal(2, Convert.ToInt32(bf.GetDateByID(b.Compare_id).Rows[0]["exlevl_id"]));
        bf.Delete(b, ref err, 1);
        Assert.Equal("", err);
        bf.Delete(b, ref err, 1);
        Assert.Equal("记录不存在", err);
    }

    [Fact]
    public void A_service_body_s_conditions_are_kept_and_removed_by_kind()
    {
        int body = NewId(), status = NewId();
        string err = "";
        var bf = new Fw_condtionsetBF();
        // Condition 2 stores a status id in Standby_id and condition 1 stores 5. GetDateByBodyId
        // returns both rows with the condition 2 row first, and GetJKZKID returns the standby_id
        // of the condition 2 row.
        bf.Insert(new Fw_condtionsetBE { Body_id = body, Condtion_id = 2, Standby_id = status, Memo = "健康状况" }, ref err, 1);
        bf.Insert(new Fw_condtionsetBE { Body_id = body, Condtion_id = 1, Standby_id = 5, Memo = "节假日" }, ref err, 1);
        Assert.Equal("", err);
        DataTable t = bf.GetDateByBodyId(body);
        Assert.Equal(2, t.Rows.Count);
        Assert.Equal("健康状况", t.Rows[0]["memo"]);
        Assert.Equal(status, Convert.ToInt32(bf.GetJKZKID(body).Rows[0]["standby_id"]));
        var b = new Fw_condtionsetBE { Auto_id = Convert.ToInt32(t.Rows[0]["auto_id"]), Body_id = body, Condtion_id = 2, Standby_id = status, Memo = "慢病" };
        bf.UpDate(b, ref err, 1);
        Assert.Equal("慢病", bf.GetDateByID(b.Auto_id).Rows[0]["memo"]);
        // Delete_Holiday(body, 1) removes only the condition 1 row, leaving one.
        // Delete_Condtion(body) removes every row of the body, which is checked after b is
        // inserted again.
        bf.Delete_Holiday(body, 1);
        Assert.Equal(1, bf.GetDateByBodyId(body).Rows.Count);
        bf.Delete(b, ref err, 1);
        Assert.Equal("", err);
        bf.Insert(b, ref err, 1);
        bf.Delete_Condtion(body);
        Assert.Equal(0, bf.GetDateByBodyId(body).Rows.Count);
    }

    [Fact]
    public void A_custom_illness_is_linked_to_result_pages()
    {
        int ill = NewId(), page = NewId();
        string err = "";
        var bf = new Fw_cusillstohtmlBF();
        // ill and page are fresh ids with no rows of their own. The link is found by the custom
        // illness id, and DeleteComPareReCordByCusIll_Id removes every link of that illness.
        var b = new Fw_cusillstohtmlBE { Autoid = ill, Crersthtml_id = page };
        bf.Insert(b, ref err, 1);
        Assert.Equal("", err);
        b.Compare_id = Convert.ToInt32(bf.GetDateByIllsId(ill).Rows[0]["compare_id"]);
        b.Crersthtml_id = page + 1;
        bf.UpDate(b, ref err, 1);
        Assert.Equal(page + 1, Convert.ToInt32(bf.GetDateByID(b.Compare_id).Rows[0]["crersthtml_id"]));
        bf.Delete(b, ref err, 1);
        Assert.Equal("", err);
        bf.Insert(b, ref err, 1);
        bf.DeleteComPareReCordByCusIll_Id(ill);
        Assert.Equal(0, bf.GetDateByIllsId(ill).Rows.Count);
    }

    [Fact]
    public void A_custom_illness_is_linked_to_illnesses()
    {
        int ill = NewId();
        string err = "";
        var bf = new Fw_cusilltoillsBF();
        bf.Insert(new Fw_cusilltoillsBE { Autoid = ill, Ill_id = 11 }, ref err, 1);
        bf.Insert(new Fw_cusilltoillsBE { Autoid = ill, Ill_id = 12 }, ref err, 1);
        Assert.Equal("", err);
        Assert.Equal(2, bf.GetDateByCusIllID(ill).Rows.Count);
        // The row for ill 12 is found by both ids and repointed to 13. Deleting it leaves only the
        // link to 11.
        var b = new Fw_cusilltoillsBE { Dyid = Id(bf.GetAll(), "autoid = " + ill + " and ill_id = 12", "dyid"), Autoid = ill, Ill_id = 13 };
        bf.UpDate(b, ref err, 1);
        Assert.Equal(13, Convert.ToInt32(bf.GetDateByID(b.Dyid).Rows[0]["ill_id"]));
        bf.Delete(b, ref err, 1);
        Assert.Equal("", err);
        Assert.Equal(11, Convert.ToInt32(bf.GetDateByCusIllID(ill).Rows[0]["ill_id"]));
    }

    [Fact]
    public void A_custom_illness_is_linked_to_products()
    {
        int ill = NewId(), product = NewId();
        string err = "";
        var bf = new Fw_cusilltoproductsBF();
        var b = new Fw_cusilltoproductsBE { Autoid = ill, Product_id = product };
        bf.Insert(b, ref err, 1);
        Assert.Equal("", err);
        b.Compore_id = Id(bf.GetAll(), "autoid = " + ill, "compore_id");
        b.Product_id = product + 1;
        bf.UpDate(b, ref err, 1);
        Assert.Equal(product + 1, Convert.ToInt32(bf.GetDateByID(b.Compore_id).Rows[0]["product_id"]));
        // DeleteByCusIllProdutsId removes the link by its illness and product pair, so it is given
        // the updated product, product + 1. After the next Insert, the key is read again because a
        // new row was written.
        bf.DeleteByCusIllProdutsId(ill, product + 1);
        Assert.Equal(0, bf.GetDateByID(b.Compore_id).Rows.Count);
        bf.Insert(b, ref err, 1);
        b.Compore_id = Id(bf.GetAll(), "autoid = " + ill, "compore_id");
        bf.Delete(b, ref err, 1);
        Assert.Equal("", err);
        Assert.Equal(0, bf.GetAll().Select("autoid = " + ill).Length);
    }

    [Fact]
    public void A_custom_illness_offers_the_products_not_yet_chosen()
    {
        int type = NewId(), p1 = NewId(), p2 = NewId();
        string err = "", name = Unique("脂肪肝");
        // The products live in webhealth_dbm tables. A fresh type keeps these two apart from any
        // others, so filtering on type_id isolates them in the unselected list.
        Q.execSql("insert into webhealth_dbm.product_type(type_id, type_name) values (" + type + ", '膳食')");
        Q.execSql("insert into webhealth_dbm.product(product_id, product_name, type_id) values (" + p1 + ", '低脂餐', " + type + ")");
        Q.execSql("insert into webhealth_dbm.product(product_id, product_name, type_id) values (" + p2 + ", '运动课', " + type + ")");
        var bf = new Fw_customillsforieBF();
        var b = new Fw_customillsforieBE { Customillname = name, Customillms = "肝功能异常", Createstarttime = "2027-01-01", Createendtime = "2027-12-31" };
        bf.Insert(b, ref err, 1);
        Assert.Equal("", err);
        b.Autoid = Id(bf.GetAll(), "customillname = '" + name + "'", "autoid");
        b.Createendtime = "2027-06-30";
        bf.UpDate(b, ref err, 1);
        Assert.Equal("2027-06-30", bf.GetDateByID(b.Autoid).Rows[0]["createendtime"]);
        new Fw_cusilltoproductsBF().Insert(new Fw_cusilltoproductsBE { Autoid = b.Autoid, Product_id = p1 }, ref err, 1);
        // GetSelectedProducts returns products linked to the custom illness, and
        // GetNoSelectedProducts returns the rest. Both carry the product name, and the unselected
        // list also carries the type name.
        Assert.Equal("低脂餐", bf.GetSelectedProducts(b.Autoid).Rows[0]["product_name"]);
        DataRow[] rest = bf.GetNoSelectedProducts(b.Autoid).Select("type_id = " + type);
        Assert.Single(rest);
        Assert.Equal("运动课", rest[0]["product_name"]);
        Assert.Equal("膳食", rest[0]["type_name"]);
        bf.Delete(b, ref err, 1);
        Assert.Equal("", err);
        Assert.Equal(0, bf.GetDateByID(b.Autoid).Rows.Count);
    }

    [Fact]
    public void A_client_s_service_bodies_are_kept_and_finished()
    {
        int cid = NewId(), body = Body(Unique("个人随访"));
        string err = "", name = Unique("客户");
        Q.execSql("insert into kh_client(cid, name) values (" + cid + ", '" + name + "')");
        var bf = new Fw_custosrvbodyBF();
        var b = new Fw_custosrvbodyBE { Cid = cid, Body_id = body, Isdefault = 1, Isuse = 0 };
        bf.Insert(b, ref err, 1);
        Assert.Equal("", err);
        // GetDateByCid joins the client's name. UpdateFinish(cid, body) turns isuse from 0 to 1
        // and returns true, and DeleteBySerBody_Id later removes every client link of the body.
        DataRow r = bf.GetDateByCid(cid).Rows[0];
        Assert.Equal(name, r["name"]);
        b.Custosrvbody_id = Convert.ToInt32(r["custosrvbody_id"]);
        Assert.True(bf.UpdateFinish(cid, body));
        Assert.Equal(1, Convert.ToInt32(bf.GetDateByID(b.Custosrvbody_id).Rows[0]["isuse"]));
        b.Isdefault = 0;
        bf.UpDate(b, ref err, 1);
        Assert.Equal(0, Convert.ToInt32(bf.GetDateByBody_Id(body).Rows[0]["isdefault"]));
        bf.Delete(b, ref err, 1);
        Assert.Equal("", err);
        bf.Insert(b, ref err, 1);
        Assert.True(bf.DeleteBySerBody_Id(body));
        Assert.Equal(0, bf.GetDateByCid(cid).Rows.Count);
    }

    [Fact]
    public void An_expert_level_is_renamed_and_removed_and_a_missing_one_is_reported()
    {
        int id = NewId();
        string err = "";
        Q.execSql("insert into fw_expertlevel(exlevl_id, exlevl_name) values (" + id + ", '主任医师')");
        var bf = new Fw_expertlevelBF();
        // The expert level row is written directly and then renamed with UpDate. Once Delete has
        // removed it, UpDate on the same id reports the missing-record text.
        bf.UpDate(new Fw_expertlevelBE { Exlevl_id = id, Exlevl_name = "副主任医师" }, ref err, 1);
        Assert.Equal("", err);
        Assert.Equal("副主任医师", bf.GetDateByID(id).Rows[0]["exlevl_name"]);
        bf.Delete(new Fw_expertlevelBE { Exlevl_id = id }, ref err, 1);
        Assert.Equal("", err);
        Assert.Equal(0, bf.GetAll().Select("exlevl_id = " + id).Length);
        bf.UpDate(new Fw_expertlevelBE { Exlevl_id = id, Exlevl_name = "x" }, ref err, 1);
        Assert.Equal("记录不存在", err);
    }

    [Fact]
    public void A_client_class_is_linked_to_service_bodies()
    {
        int cls = NewId(), body = Body(Unique("VIP回访"));
        string err = "", name = Unique("VIP");
        Q.execSql("insert into ka_client_class(client_class_id, class_name) values (" + cls + ", '" + name + "')");
        var bf = new Fw_gradetoserverBF();
        var b = new Fw_gradetoserverBE { Client_class_id = cls, Body_id = body, Isuse = 1, Isdefault = 0 };
        bf.Insert(b, ref err, 1);
        Assert.Equal("", err);
        // GetDataByClentClass_Id joins in the class name. The key read from it is stored in
        // Gradesvr_id for UpDate and Delete.
        DataRow r = bf.GetDataByClentClass_Id(cls).Rows[0];
        Assert.Equal(name, r["class_name"]);
        b.Gradesvr_id = Convert.ToInt32(r["gradesvr_id"]);
        b.Isdefault = 1;
        bf.UpDate(b, ref err, 1);
        Assert.Equal(1, Convert.ToInt32(bf.GetDateByID(b.Gradesvr_id).Rows[0]["isdefault"]));
        bf.Delete(b, ref err, 1);
        Assert.Equal("", err);
        Assert.Equal(0, bf.GetDataByClentClass_Id(cls).Rows.Count);
    }

    [Fact]
    public void A_group_type_is_listed_only_while_shown_and_in_use()
    {
        var bf = new Fw_grouptypeBF();
        string err = "", name = Unique("企业");
        var b = new Fw_grouptypeBE { Grouptype_name = name, Isshow = 1, Isdel = 0, Use_flag = 1, Create_by_id = 1 };
        bf.Insert(b, ref err, 1);
        Assert.Equal("", err);
        b.Grouptype_id = Id(bf.GetAll(), "grouptype_name = '" + name + "'", "grouptype_id");
        b.Place = 4; b.Modify_by_id = 2;
        bf.UpDate(b, ref err, 1);
        Assert.Equal(4, Convert.ToInt32(bf.GetDateByID(b.Grouptype_id).Rows[0]["place"]));
        // Once Isshow is 0, neither GetDateByID nor GetAll returns the row. After Delete, its
        // removal can therefore only be confirmed by counting directly in fw_grouptype.
        b.Isshow = 0;
        bf.UpDate(b, ref err, 1);
        Assert.Equal(0, bf.GetDateByID(b.Grouptype_id).Rows.Count);
        Assert.Empty(bf.GetAll().Select("grouptype_name = '" + name + "'"));
        bf.Delete(b, ref err, 1);
        Assert.Equal("", err);
        Assert.Equal("0", Q.GetScalar("select count(*) from fw_grouptype where grouptype_id = " + b.Grouptype_id));
    }

    [Fact]
    public void A_group_is_linked_to_service_bodies()
    {
        int grp = NewId(), body = Body(Unique("团体回访"));
        string err = "", name = Unique("单位");
        Q.execSql("insert into tt_groups(group_id, group_name) values (" + grp + ", '" + name + "')");
        var bf = new Fw_grptosrvbodyBF();
        var b = new Fw_grptosrvbodyBE { Group_id = grp, Body_id = body, Isdefault = 0, Isuse = 1 };
        bf.Insert(b, ref err, 1);
        Assert.Equal("", err);
        // GetDateByGroup_Id joins the group name. After Isuse is set to 0, the row is still
        // returned by GetDateByID. DeleteBySerBody_Id later clears every group link of the body.
        DataRow r = bf.GetDateByGroup_Id(grp).Rows[0];
        Assert.Equal(name, r["group_name"]);
        b.Grpsrvbody_id = Convert.ToInt32(r["grpsrvbody_id"]);
        b.Isuse = 0;
        bf.UpDate(b, ref err, 1);
        Assert.Equal(0, Convert.ToInt32(bf.GetDateByID(b.Grpsrvbody_id).Rows[0]["isuse"]));
        bf.Delete(b, ref err, 1);
        Assert.Equal("", err);
        bf.Insert(b, ref err, 1);
        Assert.True(bf.DeleteBySerBody_Id(body));
        Assert.Equal(0, bf.GetDateByBody_Id(body).Rows.Count);
    }

    [Fact]
    public void A_group_type_is_linked_to_person_creation_rules()
    {
        int type = NewId(), rule = NewId();
        string err = "", name = Unique("在职员工");
        // The group type is written with isshow 1 and use_flag 1. GetDataByGroupTypeId returns its
        // name and the rule name with each link.
        Q.execSql("insert into fw_grouptype(grouptype_id, grouptype_name, isshow, use_flag) values (" + type + ", '机关', 1, 1)");
        Q.execSql("insert into fw_perscreaterule(percrerule_id, rulename) values (" + rule + ", '" + name + "')");
        var bf = new Fw_grptyp_percrerulBF();
        var b = new Fw_grptyp_percrerulBE { Percrerule_id = rule, Grouptype_id = type };
        bf.Insert(b, ref err, 1);
        Assert.Equal("", err);
        DataRow r = bf.GetDataByGroupTypeId(type).Rows[0];
        Assert.Equal(name, r["rulename"]);
        Assert.Equal("机关", r["grouptype_name"]);
        b.Gtype_pcrule_id = Convert.ToInt32(r["gtype_pcrule_id"]);
        // The link is repointed to a fresh id that has no rule row, and GetDateByID still returns
        // the link with that id.
        b.Percrerule_id = NewId();
        bf.UpDate(b, ref err, 1);
        Assert.Equal(b.Percrerule_id, Convert.ToInt32(bf.GetDateByID(b.Gtype_pcrule_id).Rows[0]["percrerule_id"]));
        bf.Delete(b, ref err, 1);
        Assert.Equal("", err);
        Assert.Equal(0, bf.GetDataByGroupTypeId(type).Rows.Count);
    }

    [Fact]
    public void Health_service_items_are_kept_under_their_parent()
    {
        var bf = new Fw_healthserveritemBF();
        string err = "", parent = Unique("健康管理"), child = Unique("营养指导");
        // The parent is stored with Father 0, and the child with Father set to the parent's
        // looked-up id. The child is then found by filtering on that father, which no other row
        // given here has.
        bf.Insert(new Fw_healthserveritemBE { Item_name = parent, Father = 0 }, ref err, 1);
        int pid = Id(bf.GetAll(), "item_name = '" + parent + "'", "item_id");
        bf.Insert(new Fw_healthserveritemBE { Item_name = child, Father = pid }, ref err, 1);
        Assert.Equal("", err);
        int cid = Id(bf.GetAll(), "father = " + pid, "item_id");
        Assert.Equal(child, bf.GetDateByID(cid).Rows[0]["item_name"]);
        bf.Delete(new Fw_healthserveritemBE { Item_id = cid }, ref err, 1);
        Assert.Equal("", err);
        Assert.Equal(0, bf.GetDateByID(cid).Rows.Count);
    }
}
