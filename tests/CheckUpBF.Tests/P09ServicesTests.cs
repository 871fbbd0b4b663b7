using System;
using System.Data;
using CheckUpBE;
using CheckUpBF;
using Expressions;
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
    static int NewId() { return new Random().Next(100000, 2000000000); }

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
        var act = new W_activity_pointer_lstBE { Subject = Unique("复查提醒"), Description = "请于下周复查", Scheduled_start = DateTime.Now, Scheduled_end = DateTime.Now.AddDays(1), Priority_code = 1 };
        var mail = new W_email_lstBE { Sender = "center@example.org", To_recipients = "client@example.org", Mime_type = "text/plain", Tracking_token = 5, Notifications = "1" };
        new Fw_MailBF().InsertMail(0, act, mail, worker, ref err);
        Assert.Equal("", err);
        var q = new QueryBF();
        Assert.Equal("client@example.org", q.GetScalar("select to_recipients from wv_need_send_email where subject = '" + act.Subject + "'"));
        Assert.Equal("100000", q.GetScalar("select i.queue_id from w_queue_item_lst i join w_activity_pointer_lst a on a.activity_id = i.object_id where a.subject = '" + act.Subject + "'"));
        var col = new Websharp.Data.QueryParameterCollection();
        col.Add("p_Worker_ID", worker, DbType.Int32);
        col.Add("p_flag", 0, DbType.Int32);
        col["p_flag"].Direction = ParameterDirection.Output;
        var oda = new Websharp.Data.OracleDataAccess();
        oda.Open();
        oda.ExecuteNonQuery(CommandType.StoredProcedure, "w_service.get_need_send_email_count", col);
        oda.Close();
        Assert.Equal(1, Convert.ToInt32(col["p_flag"].Value));
    }

    [Fact]
    public void A_service_body_keeps_one_module_that_later_saves_change()
    {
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
        var send = new Fw_timerule_nameBE { Timetype_id = 22, Timerule_name = "体检后", Startdate = DateTime.Today, Enddate = DateTime.Today.AddDays(30), Isbelate = 1, Belatedays = 3 };
        bf.InsUpdSendSer(body, send, ref err, 1);
        send.Belatedays = 5;
        bf.InsUpdSendSer(body, send, ref err, 1);
        Assert.Equal("", err);
        DataTable s = bf.GetSendTimeByBody_Id(body);
        Assert.Equal(1, s.Rows.Count);
        Assert.Equal(5, Convert.ToInt32(s.Rows[0]["belatedays"]));

        var create = new Fw_timerule_nameBE { Timetype_id = 21, Timerule_name = "健康服务后", Startdate = DateTime.Today, Enddate = DateTime.Today.AddDays(7) };
        bf.InsUpdCreateSer(body, create, ref err, 1);
        Assert.Equal("记录不存在", err);
        err = "";
        new Fw_perscreateruleBF().InsOrUpd_FwPersCreateRule(body, Unique("规则"), "select cid from kh_client", "group_id", "cid", 1, 1, 0, ref err, 1);
        bf.InsUpdCreateSer(body, create, ref err, 1);
        Assert.Equal("", err);
        Assert.Equal("健康服务后", bf.GetCreateTimeByBody_Id(body).Rows[0]["timerule_name"]);
    }

    [Fact]
    public void A_rule_select_loads_a_group_s_clients()
    {
        int group = NewId(), c1 = NewId(), c2 = NewId();
        string tag = Unique("规则客户");
        var q = new QueryBF();
        q.execSql("insert into kh_client(cid, name) values (" + c1 + ", '" + tag + "')");
        q.execSql("insert into kh_client(cid, name) values (" + c2 + ", '" + tag + "')");
        var bf = new Fw_percretimerule_nameBF();
        string err = "";
        string rule = "select cid from kh_client where name = '" + tag + "'";
        bf.DelIns_tt_gr_client(group, rule, 1, ref err);
        bf.Ins_tt_gr_client_Forback(group, rule, 1, ref err);
        Assert.Equal("", err);
        Assert.Equal("2", q.GetScalar("select count(*) from tt_gr_client where group_id = " + group));
        bf.DelIns_tt_gr_client(group, rule + " and cid = " + c1, 1, ref err);
        Assert.Equal("1", q.GetScalar("select count(*) from tt_gr_client where group_id = " + group));
    }

    [Fact]
    public void Diabetes_risk_rises_with_the_risk_factors()
    {
        Func<bool, TangNiaoBing> calc = risky =>
        {
            var t = new TangNiaoBing();
            t.Result_Sex = "男"; t.Result_Age = 50;
            t.Result_TNBJiaZuShi = risky ? "父母双方都有糖尿病史" : "无";
            t.Result_ShenGao = 1.70m; t.Result_TiZhong = risky ? 90m : 62m; t.Result_YaoWei1 = risky ? 100m : 75m;
            t.Result_YinJiu = "不饮酒"; t.Result_TiLiHuoDong = "经常"; t.Result_RouLeiShiWu = "适量"; t.Result_XinXianShuCai = "经常";
            t.Result_XiYan = "不吸烟"; t.Result_XueTang = risky ? "7.5" : "5.0"; t.Result_GXYJiWangBingShi = "无";
            t.Result_ZongDanGuChun = "4.5"; t.Result_GanYouSanZhi = "1.2"; t.Result_RenQunFaBingLv = 0.05m; t.Result_FaBingWeiXianNianShu = 10;
            t.CalcuResult();
            return t;
        };
        TangNiaoBing low = calc(false), high = calc(true);
        Assert.True(high.A_FaBingWeiXian > low.A_FaBingWeiXian);
        Assert.True(high.A_Z_GeRenWeiXianXiShu > 1m);
    }
    [Fact]
    public void A_finished_check_up_notifies_the_client_by_the_service_of_its_class()
    {
        int cls = NewId(), cid = NewId(), reg = NewId();
        string name = Unique("服务客户");
        var q = new QueryBF();
        q.execSql("insert into kh_client(cid, name, client_class_id) values (" + cid + ", '" + name + "', " + cls + ")");
        q.execSql("insert into tj_regist(reg_id, cid) values (" + reg + ", " + cid + ")");
        q.execSql("insert into kh_client_contact(client_contact_id, contact_type_id, cid, content) values (" + NewId() + ", 1, " + cid + ", '13900001111')");
        q.execSql("insert into w_client_class_service(client_class_id, service_id) values (" + cls + ", 1)");
        string err = "";
        new FuWuBF(1).ZhuJianHou(reg, false, ref err);
        Assert.Equal("", err);
        DataTable t = q.GetTable("select a.subject, s.phone_number from w_activity_pointer_lst a join w_short_message_lst s on s.activity_id = a.activity_id where a.regarding_objectid = " + cid);
        Assert.Equal(1, t.Rows.Count);
        Assert.Equal("体检完成通知", t.Rows[0]["subject"]);
        Assert.Equal("13900001111", t.Rows[0]["phone_number"]);
    }
    [Fact]
    public void A_questionnaire_gives_its_questions_answers_and_a_client_s_replies()
    {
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
        new QuestTemplet().GetQuestionByEval_ID(1, qst, ref questions, ref answers);
        Assert.Equal(1, questions.Rows.Count);
        Assert.Equal("您吸烟吗", questions.Rows[0]["QuestionContent"]);
        Assert.Equal(2, answers.Rows.Count);

        q.execSql("insert into jk_register_type(eval_type_id, eval_type_name, eval_qst_id) values (" + type + ", '糖尿病', " + qst + ")");
        q.execSql("insert into jk_cus_register(register, register_code, eval_type_id) values (" + reg + ", '" + code + "', " + type + ")");
        q.execSql("insert into jk_per_ill_eval(eval_ill_id, register) values (" + ill + ", " + reg + ")");
        q.execSql("insert into jk_pill_eval_qst_sub_answ(eval_ill_id, qst_subject_id, cus_answ_body, place) values (" + ill + ", " + sub + ", '不吸烟', 1)");
        DataTable replies = new QuestTemplet().Get_PopleAnswer(" " + code + " ");
        Assert.Equal(1, replies.Rows.Count);
        Assert.Equal("不吸烟", replies.Rows[0]["cus_answ_body"]);
    }
    [Fact]
    public void Clients_are_found_by_the_abnormities_of_their_check_ups()
    {
        int yc = NewId(), ks = NewId(), item = NewId(), c1 = NewId(), c2 = NewId(), c3 = NewId();
        string name = Unique("脂肪肝");
        var q = new QueryBF();
        q.execSql("insert into report_m_abnormitys(report_m_abnormitys_id, abnormitys_name) values (" + yc + ", '" + name + "')");
        q.execSql("insert into report_m_abnormitys_detail(m_abnormitys_detail_id, abnormitys_detail_ksname_id, report_m_abnormitys_id) values (" + yc + ", " + ks + ", " + yc + ")");
        q.execSql("insert into report_m_abnormitys_coms(m_abnormitys_coms_id, report_m_abnormitys_id, com_id) values (" + yc + ", " + yc + ", " + item + ")");
        foreach (int c in new[] { c1, c2, c3 }) q.execSql("insert into tj_regist(reg_id, cid) values (" + c + ", " + c + ")");
        q.execSql("insert into tj_ks_summary(ks_summary_id, item_id, reg_id) values (" + c1 + ", " + ks + ", " + c1 + ")");
        q.execSql("insert into tj_ks_sumary_detail(ks_sumary_detail_id, ks_summary_id, sum_content, is_abnormity) values (" + c1 + ", " + c1 + ", '轻度" + name + "', 1)");
        q.execSql("insert into tj_check_item(check_item_id, reg_id, item_id, is_checked, check_result_flag_id) values (" + c2 + ", " + c2 + ", " + item + ", 1, 2), (" + c3 + ", " + c3 + ", " + item + ", 1, 1)");
        DataTable t = new FuWuBF(1).GetRenQuByYiChangID(yc.ToString());
        Assert.Equal(2, t.Rows.Count);
        Assert.Equal(name, t.Select("cid = " + c1)[0]["ycName"]);
        Assert.Single(t.Select("cid = " + c2));
    }
    [Fact]
    public void Lung_cancer_risk_rises_with_smoking_and_family_history()
    {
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
        Assert.True(high.A_FaBingWeiXian > low.A_FaBingWeiXian);
        Assert.True(high.A_Z_GeRenWeiXianXiShu > 1m);
    }

    [Fact]
    public void Hypertension_risk_rises_with_weight_salt_and_blood_values()
    {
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
    public void Ischaemic_heart_risk_rises_above_the_same_sex_and_best_groups()
    {
        var q = new QueXueXingXinXueGuanBing { Sex = "男", Age = 55, Sbp = 165m, TC = 6.5m, XiYan = "是", TangNiaoBing = "是" };
        q.Bmi = q.GetBMI(90m, 1.70m);
        q.SetSameSexWeiXianXing();
        decimal people = q.GetPeopleWeiXianXing();
        Assert.True(q.Zfs >= 10);
        Assert.True(people > q.GetSameSexWeiXianXing());
        Assert.True(q.GetSameSexWeiXianXing() > q.GetGoodWeiXianXing());
    }
    [Fact]
    public void Check_results_are_graded_into_a_metabolic_syndrome()
    {
        var c = new FactorGrouping.CheckResult();
        Assert.Equal("Ⅰ级高血压水平", c.GetXueYa(150m, 95m));
        Assert.Equal("肥胖", c.GetBMIGroup(90m, 1.70m, 18.5m, 24m, 28m));
        c.HasTangNiaoBing("是");
        Assert.True(c.isDXZHZ());
        var one = new FactorGrouping.CheckResult();
        Assert.Equal("理想血压水平", one.GetXueYa(110m, 70m));
        one.HasTangNiaoBing("是");
        Assert.False(one.isDXZHZ());
        Assert.True(one.isDXZHZ_Gwrq(40));
        Assert.False(one.isDXZHZ_Dwrq());
    }

    [Fact]
    public void A_lifeways_energy_need_and_diet_are_grouped()
    {
        var l = new FactorGrouping.Lifeway();
        decimal bee = l.GetBEE("男", 70m, 175m, 40m);
        Assert.Equal(1634.3505m, bee);
        Assert.Equal("高能量组", l.GetNengLiang(bee, l.GetXiShu("正常", "脑力劳动")));
        Assert.Equal("合适", l.GetShuCaiShuiGuo(800m));
        Assert.Equal("不合理", l.GetYinShiZhiShu());
        Assert.Equal("未测", l.GetNengLiang(bee, l.GetXiShu("正常", "无")));
        Assert.Equal("未测", l.GetYinShiZhiShu());
    }
}
