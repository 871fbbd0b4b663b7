using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Windows.Forms;
using CheckUpBE;
using CheckUpBF;
using Xunit;

public class P01SystemStaffTests
{
    static string Unique(string s) { return s + Guid.NewGuid().ToString("N").Substring(0, 6); }
    static int Id(DataTable t, string col) { return Convert.ToInt32(t.Rows[0][col]); }
    static readonly QueryBF q = new QueryBF();

    // WorksBF reads the licensed worker count (workNum) from DbConfig.xml beside the host program.
    static void UseDbConfig(int workNum)
    {
        string shipped = File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "DbConfig.xml"));
        File.WriteAllText(Application.StartupPath + @"\DbConfig.xml", shipped.Replace("<workNum>20<", "<workNum>" + workNum + "<"));
    }

    static int NewWorker(string name, string pwd, int group)
    {
        string err = "";
        int id = new Jb_worker_lstBF().Insert(new Jb_worker_lstBE { Worker_name = name, Real_name = "张医生", Password = pwd, Use_flag = 1, Depa_id = 0, Group_id = group }, ref err, 1);
        Assert.Equal("", err);
        return id;
    }

    [Fact]
    public void System_parameters_are_set_and_read_by_code_with_a_maintenance_record()
    {
        var qs = new Query_sys_para_lstBF();
        qs.SET_ChouX_CheckupModeAddChouXMod(true, 1);
        Assert.True(qs.ChouX_CheckupModeAddChouXMode());
        qs.SET_ChouX_CheckupModeAddChouXMod(false, 1);
        Assert.False(qs.ChouX_CheckupModeAddChouXMode());
        string manner = Unique("A4");
        qs.SET_ZhiYD_GetDefultManner(manner, 1);
        Assert.Equal(manner, qs.ZhiYD_GetDefultManner());
        Assert.Equal(manner, new Jb_sys_para_lstBF().GetParaValuesByParaCode("34"));
        Assert.EndsWith("-> " + manner, q.GetScalar("select para_record_data from jb_sys_para_mai_log where sys_para_id = 7 order by sys_para_mai_id desc"));
        Assert.False(qs.GetBool("no-such-code"));
        Assert.Equal("", qs.GetString("no-such-code"));

        var wz = new Wz_System_paraBF();
        string tel = Unique("400-");
        wz.Kfdh = tel;
        Assert.Equal(tel, new Wz_System_paraBF().Kfdh);
    }

    [Fact]
    public void System_parameter_rows_are_maintained_and_a_taken_code_is_refused()
    {
        var bf = new Jb_sys_para_lstBF();
        string err = "";
        var p = new Jb_sys_para_lstBE { Para_code = Unique("t"), Para_name = "测试参数", Para_values = "1", Parameter_type_id = 1, State = 1 };
        bf.Insert(p, ref err, 1);
        Assert.Equal("", err);
        p.Para_id = Convert.ToInt32(bf.GetAll().Select("para_code = '" + p.Para_code + "'")[0]["para_id"]);
        p.Para_values = "0";
        bf.UpDate(p, ref err, 1);
        Assert.Equal("0", bf.GetParaValuesByParaCode(p.Para_code));
        bf.Insert(p, ref err, 1);
        Assert.Equal("名称已存在", err);
        Assert.False(new ParaBF().AddSysParaLstMaiLog(p, 1));
        err = "";
        bf.Delete(p, ref err, 1);
        Assert.Equal("", err);
        Assert.Equal(0, bf.GetDateByID(p.Para_id).Rows.Count);
        Assert.False(new ParaBF().UpdSysParaLstMaiLog(p, 1));

        var jk = new Jk_sys_paraBF();
        var jp = new Jk_sys_paraBE { Para_code = Unique("jk"), Para_name = "短信开关", Para_value = "1", Para_type_id = 1, Create_by_id = "1", Use_flag = 1 };
        jk.Insert(jp, ref err, 1);
        Assert.Equal("", err);
        DataRow row = jk.GetAll().Select("para_code = '" + jp.Para_code + "'")[0];
        Assert.Equal("开关", row["para_type_name"]);
        Assert.True(jk.UpDatePlace(Convert.ToInt32(row["para_id"]), 3, 1));
        jk.Insert(jp, ref err, 1);
        Assert.Equal("名称已存在", err);
    }

    [Fact]
    public void Automatic_codes_carry_a_check_digit_and_the_customer_prefix()
    {
        new Query_sys_para_lstBF().GetString("10004");
        q.execSql("update jb_sys_para_lst set para_values = 'JK' where para_code = '10004'");
        var jk = new Jk_sys_paraBF();
        string reg = jk.GetAutoRegCode();
        Assert.Equal(9, reg.Length);
        Assert.Equal(reg.Substring(0, 8) + new Common.ValidateCode().getCodeInfo(reg.Substring(0, 8)).Substring(8), reg);
        string cus = jk.GetAutoCusCode();
        Assert.StartsWith("JK", cus);
        Assert.Equal(11, cus.Length);
        Assert.Equal("79927398713", new Common.ValidateCode().getCodeInfo("7992739871"));
    }

    [Fact]
    public void A_worker_logs_in_and_a_wrong_password_or_too_many_workers_are_refused()
    {
        UseDbConfig(100);
        string name = Unique("wk");
        int id = NewWorker(name, "pw1", 0);
        var login = new LoginBF();
        Jb_worker_lstBE w = login.Logion(name.ToUpper(), "pw1");
        Assert.Equal(id, w.Worker_id);
        Assert.Equal("张医生", w.Real_name);
        Assert.Equal("登录系统", new JBBusiness().GetLoginLogByWorkID(id).Rows[0]["content_before_operate"]);
        Assert.Equal("密码错误", Assert.Throws<MyException>(() => login.Logion(name, "bad")).s);
        Assert.False(login.ValidatePwd(name, "bad", "导出"));
        UseDbConfig(1);
        Assert.Equal("在用操作员数超过许可数量", Assert.Throws<MyException>(() => login.Logion(name, "pw1")).s);
        UseDbConfig(100);

        var bf = new Jb_worker_lstBF();
        string err = "";
        Assert.Equal("张医生", bf.GetRealNameByWorkerName(name));
        bf.UpDate(new Jb_worker_lstBE { Worker_id = id, Worker_name = name, Real_name = "李医生", Password = "pw2", Use_flag = 0 }, ref err, 1);
        Assert.Equal("", err);
        Assert.Equal(0, bf.GetDateByID(id).Rows.Count);
        Assert.Equal("用户不存在或已停用", Assert.Throws<MyException>(() => login.Logion(name, "pw2")).s);
        Assert.True(bf.DeletePhotoES(id));
        bf.UpDateES(new Jb_worker_lstBE { Worker_id = id, Photo_es = "签名" }, ref err, 1);
        Assert.Equal("", err);
        Assert.Equal("后台电子签名操作：操作员编号为1 的修改了用户记录的电子签名照片", q.GetScalar("select content_after_operate from jb_log where worker_id = 1 order by log_id desc"));
        bf.Insert(new Jb_worker_lstBE { Worker_name = name, Use_flag = 1 }, ref err, 1);
        Assert.Equal("名称已存在", err);
        err = "";
        bf.Delete(new Jb_worker_lstBE { Worker_id = id }, ref err, 1);
        Assert.Equal("", err);
        bf.Delete(new Jb_worker_lstBE { Worker_id = id }, ref err, 1);
        Assert.Equal("记录不存在", err);
    }

    [Fact]
    public void Worker_details_extension_items_and_login_rules_are_kept_per_worker()
    {
        string err = "";
        int id = NewWorker(Unique("wd"), "x", 0);
        var ident = new Jb_worker_identBF();
        ident.Insert(new Jb_worker_identBE { Worker_id = id, Sex_id = 1, Birthday = new DateTime(1980, 5, 6), Email = "a@b.c" }, ref err, 1);
        Assert.Equal("", err);
        Assert.Equal(new DateTime(1980, 5, 6), new JBBusiness().GetWorkerIdentByWorkID(id).Rows[0]["birthday"]);
        ident.UpDate(new Jb_worker_identBE { Worker_id = id, Sex_id = 2, Birthday = new DateTime(1981, 1, 2), Email = "d@e.f" }, ref err, 1);
        Assert.Equal("d@e.f", ident.GetDateByID(id).Rows[0]["email"]);

        var biz = new JBBusiness();
        new Jb_wk_extend_info_lstBF().Insert(new Jb_wk_extend_info_lstBE { Worker_id = id, Info_type_id = 1, Info_content = "客户经理A" }, ref err, 1);
        Assert.Equal("客户经理A", biz.GetWorkerInfoContentByWorkIDAndInfoType(id, 1));
        Assert.Equal(1m, biz.GetExtendInfoByWorkID(id).Rows[0]["wor_worker_id"]);

        var groups = new Jb_wk_group_lstBF();
        string gname = Unique("组");
        groups.Insert(new Jb_wk_group_lstBE { Group_name = gname, User_flag = 1 }, ref err, 1);
        int gid = Convert.ToInt32(groups.GetAll().Select("group_name = '" + gname + "'")[0]["group_id"]);
        var rule = new Jb_wk_login_ruleBF();
        rule.UpDate(new Jb_wk_login_ruleBE { Group_id = -1, Wks_group_id = 1, Time_interval_id = 1 }, ref err, 1);
        Assert.Equal("记录不存在", err);
    }
}
