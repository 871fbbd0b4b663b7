/*
 * Integration tests that drive the system-administration business classes against a live database
 * and check the rows, messages and exceptions they produce. Most tests insert rows whose names
 * carry a random suffix from Unique, find each row's id again with DataTable.Select on that name,
 * then update, re-insert and delete it to check the duplicate and missing-record messages. Every
 * test shares the static QueryBF field for raw SQL setup and scalar reads. The worker count in
 * DbConfig.xml is shared state: the login test lowers it and then raises it again, so later logins
 * are not refused.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Windows.Forms;
using CheckUpBE;
using CheckUpBF;
using Xunit;

public class SystemStaffTests
{
    /// <summary>
    /// Appends the first six hex digits of a new GUID, whose "N" form has no hyphens, so "A4"
    /// becomes eight characters such as "A4" plus six digits or letters a to f. The result holds
    /// only letters and digits, so it can go straight into the quoted Select and SQL strings below.
    /// </summary>
    static string Unique(string s) { return s + Guid.NewGuid().ToString("N").Substring(0, 6); }
    /// <summary>
    /// Reads the named column of the first row only. An empty table makes the row indexer throw,
    /// which fails the test rather than returning a default.
    /// </summary>
    static int Id(DataTable t, string col) { return Convert.ToInt32(t.Rows[0][col]); }
    /// <summary>
    /// Shared by every test for raw SQL setup and single-value reads.
    /// </summary>
    static readonly QueryBF q = new QueryBF();

    // WorksBF reads the licensed worker count (workNum) from DbConfig.xml beside the host program.
    static void UseDbConfig(int workNum)
    {
        // The shipped copy beside the test assembly is the template, so each call starts from the
        // original text rather than from the last rewrite.
        string shipped = File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "DbConfig.xml"));
        // Only the exact text "<workNum>20<" is replaced. If the shipped file holds another number
        // there, the file is copied unchanged and the requested count never takes effect.
        File.WriteAllText(Application.StartupPath + @"\DbConfig.xml", shipped.Replace("<workNum>20<", "<workNum>" + workNum + "<"));
    }

    /// <summary>
    /// Creates an enabled worker in department 0 and the given group, fails the test if Insert
    /// reports any message, and returns the id Insert gives back.
    /// </summary>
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
        // Turning the flag on and then off checks that both writes reach storage, not just one
        // stored default.
        qs.SET_ChouX_CheckupModeAddChouXMod(true, 1);
        Assert.True(qs.ChouX_CheckupModeAddChouXMode());
        qs.SET_ChouX_CheckupModeAddChouXMod(false, 1);
        Assert.False(qs.ChouX_CheckupModeAddChouXMode());
        string manner = Unique("A4");
        qs.SET_ZhiYD_GetDefultManner(manner, 1);
        Assert.Equal(manner, qs.ZhiYD_GetDefultManner());
        // The same value read through parameter code "34" shows that this typed setter and getter
        // use that code.
        Assert.Equal(manner, new Jb_sys_para_lstBF().GetParaValuesByParaCode("34"));
        // The newest maintenance log row for parameter id 7 is expected to end with "-> " plus the
        // new value, so the log records the old-to-new change.
        Assert.EndsWith("-> " + manner, q.GetScalar("select para_record_data from jb_sys_para_mai_log where sys_para_id = 7 order by sys_para_mai_id desc"));
        // An unknown code yields false and an empty string instead of an exception.
        Assert.False(qs.GetBool("no-such-code"));
        Assert.Equal("", qs.GetString("no-such-code"));

        var wz = new Wz_System_paraBF();
        string tel = Unique("400-");
        wz.Kfdh = tel;
        // A fresh instance reads the stored value, so the setter writes through rather than
        // caching on the object.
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
        // The id is not returned by Insert, so it is found again by the unique code before the
        // update and delete can target the row.
        p.Para_id = Convert.ToInt32(bf.GetAll().Select("para_code = '" + p.Para_code + "'")[0]["para_id"]);
        p.Para_values = "0";
        bf.UpDate(p, ref err, 1);
        Assert.Equal("0", bf.GetParaValuesByParaCode(p.Para_code));
        // Re-inserting the same code reports the duplicate message through err instead of
        // throwing.
        bf.Insert(p, ref err, 1);
        Assert.Equal("名称已存在", err);
        // No maintenance log row is expected from this call for the test row.
        Assert.False(new ParaBF().AddSysParaLstMaiLog(p, 1));
        // err keeps the earlier duplicate message, so it is cleared to let the next check see only
        // the delete's result.
        err = "";
        bf.Delete(p, ref err, 1);
        Assert.Equal("", err);
        Assert.Equal(0, bf.GetDateByID(p.Para_id).Rows.Count);
        // After the row is deleted, the maintenance-log update is expected to report failure.
        Assert.False(new ParaBF().UpdSysParaLstMaiLog(p, 1));

        var log = new Jb_sys_para_mai_logBF();
        var lb = new Jb_sys_para_mai_logBE { Sys_para_id = 7, Developer_id = 1, Para_record_data = Unique("旧->新") };
        log.Insert(lb, ref err, 1);
        lb.Sys_para_mai_id = Convert.ToInt32(log.GetAll().Select("para_record_data = '" + lb.Para_record_data + "'")[0]["sys_para_mai_id"]);
        lb.Para_record_data += "改";
        log.UpDate(lb, ref err, 1);
        Assert.Equal(lb.Para_record_data, log.GetDateByID(lb.Sys_para_mai_id).Rows[0]["para_record_data"]);
        log.Delete(lb, ref err, 1);
        Assert.Equal("", err);
        // Updating the row just deleted sets the missing-record message.
        log.UpDate(lb, ref err, 1);
        Assert.Equal("记录不存在", err);
        err = "";

        var jk = new Jk_sys_paraBF();
        var jp = new Jk_sys_paraBE { Para_code = Unique("jk"), Para_name = "短信开关", Para_value = "1", Para_type_id = 1, Create_by_id = "1", Use_flag = 1 };
        jk.Insert(jp, ref err, 1);
        Assert.Equal("", err);
        DataRow row = jk.GetAll().Select("para_code = '" + jp.Para_code + "'")[0];
        // GetAll joins the type name, which for type id 1 is expected to be the switch label.
        Assert.Equal("开关", row["para_type_name"]);
        // Moving the row to place 3 reports success as a bool rather than through err.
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
        // The ninth character must be the check digit that getCodeInfo adds to the first eight, so
        // the code is rebuilt from its own prefix and compared whole.
        Assert.Equal(reg.Substring(0, 8) + new Common.ValidateCode().getCodeInfo(reg.Substring(0, 8)).Substring(8), reg);
        string cus = jk.GetAutoCusCode();
        Assert.StartsWith("JK", cus);
        // "JK" plus nine more characters gives the eleven-character customer code.
        Assert.Equal(11, cus.Length);
        // A fixed sample pins the check-digit rule: ten digits come back with one extra digit, 3,
        // appended.
        Assert.Equal("79927398713", new Common.ValidateCode().getCodeInfo("7992739871"));
    }

    [Fact]
    public void A_worker_logs_in_and_a_wrong_password_or_too_many_workers_are_refused()
    {
        // The licensed count is raised first, so the number of workers already in the database
        // cannot block this login.
        UseDbConfig(100);
        string name = Unique("wk");
        int id = NewWorker(name, "pw1", 0);
        var login = new LoginBF();
        // The name is passed upper-cased, so a successful login shows that matching ignores case.
        Jb_worker_lstBE w = login.Logion(name.ToUpper(), "pw1");
        Assert.Equal(id, w.Worker_id);
        Assert.Equal("张医生", w.Real_name);
        // A successful login writes a login log row for the worker.
        Assert.Equal("登录系统", new JBBusiness().GetLoginLogByWorkID(id).Rows[0]["content_before_operate"]);
        // The login errors arrive as MyException, and their text is in the s field.
        Assert.Equal("密码错误", Assert.Throws<MyException>(() => login.Logion(name, "bad")).s);
        Assert.False(login.ValidatePwd(name, "bad", "导出"));
        UseDbConfig(1);
        // With a licence of one worker, logging in is expected to fail with the over-licence
        // message even with the right password.
        Assert.Equal("在用操作员数超过许可数量", Assert.Throws<MyException>(() => login.Logion(name, "pw1")).s);
        // Restores the higher count so later tests that log in are not refused.
        UseDbConfig(100);

        var bf = new Jb_worker_lstBF();
        string err = "";
        Assert.Equal("张医生", bf.GetRealNameByWorkerName(name));
        // Setting Use_flag to 0 disables the worker. GetDateByID then returns no row, and login
        // reports the worker as missing or disabled.
        bf.UpDate(new Jb_worker_lstBE { Worker_id = id, Worker_name = name, Real_name = "李医生", Password = "pw2", Use_flag = 0 }, ref err, 1);
        Assert.Equal("", err);
        Assert.Equal(0, bf.GetDateByID(id).Rows.Count);
        Assert.Equal("用户不存在或已停用", Assert.Throws<MyException>(() => login.Logion(name, "pw2")).s);
        Assert.True(bf.DeletePhotoES(id));
        // Changing the signature photo is logged under operator 1, the last argument, with a fixed
        // message text.
        bf.UpDateES(new Jb_worker_lstBE { Worker_id = id, Photo_es = "签名" }, ref err, 1);
        Assert.Equal("", err);
        Assert.Equal("后台电子签名操作：操作员编号为1 的修改了用户记录的电子签名照片", q.GetScalar("select content_after_operate from jb_log where worker_id = 1 order by log_id desc"));
        // The name is still taken while the worker is disabled, so inserting it again is refused.
        bf.Insert(new Jb_worker_lstBE { Worker_name = name, Use_flag = 1 }, ref err, 1);
        Assert.Equal("名称已存在", err);
        err = "";
        bf.Delete(new Jb_worker_lstBE { Worker_id = id }, ref err, 1);
        Assert.Equal("", err);
        // A second delete of the same id reports the missing-record message.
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
        // The birthday comes back as a DateTime, so a plain Equal against the date passed in
        // works.
        Assert.Equal(new DateTime(1980, 5, 6), new JBBusiness().GetWorkerIdentByWorkID(id).Rows[0]["birthday"]);
        ident.UpDate(new Jb_worker_identBE { Worker_id = id, Sex_id = 2, Birthday = new DateTime(1981, 1, 2), Email = "d@e.f" }, ref err, 1);
        Assert.Equal("d@e.f", ident.GetDateByID(id).Rows[0]["email"]);

        var biz = new JBBusiness();
        new Jb_wk_extend_info_lstBF().Insert(new Jb_wk_extend_info_lstBE { Worker_id = id, Info_type_id = 1, Info_content = "客户经理A" }, ref err, 1);
        Assert.Equal("客户经理A", biz.GetWorkerInfoContentByWorkIDAndInfoType(id, 1));
        // Numeric columns come back as decimal, so the expected value is 1m. A boxed int 1 would
        // not equal it in Assert.Equal.
        Assert.Equal(1m, biz.GetExtendInfoByWorkID(id).Rows[0]["wor_worker_id"]);

        var groups = new Jb_wk_group_lstBF();
        string gname = Unique("组");
        groups.Insert(new Jb_wk_group_lstBE { Group_name = gname, User_flag = 1 }, ref err, 1);
        int gid = Convert.ToInt32(groups.GetAll().Select("group_name = '" + gname + "'")[0]["group_id"]);
        var rule = new Jb_wk_login_ruleBF();
        // Deriving the workstation group value from the fresh group id lets the lookup below pick
        // out this rule. For example, group 57 gives -57.
        int wksGroup = -gid;
        rule.Insert(new Jb_wk_login_ruleBE { Wks_group_id = wksGroup, Time_interval_id = 1 }, ref err, 1);
        // In this table the rule's own key column is named group_id, so it is read from there and
        // passed back as Group_id.
        int ruleId = Convert.ToInt32(rule.GetAll().Select("wks_group_id = " + wksGroup)[0]["group_id"]);
        rule.UpDate(new Jb_wk_login_ruleBE { Group_id = ruleId, Wks_group_id = wksGroup, Time_interval_id = 2 }, ref err, 1);
        Assert.Equal("", err);
        Assert.Equal(2m, rule.GetDateByID(ruleId).Rows[0]["time_interval_id"]);
        rule.Delete(new Jb_wk_login_ruleBE { Group_id = ruleId }, ref err, 1);
        Assert.Empty(rule.GetDateByID(ruleId).Rows);
        // Updating the deleted rule sets the missing-record message.
        rule.UpDate(new Jb_wk_login_ruleBE { Group_id = ruleId, Wks_group_id = 1, Time_interval_id = 1 }, ref err, 1);
        Assert.Equal("记录不存在", err);
    }

    [Fact]
    public void Function_rights_flow_from_group_roles_to_workers_and_screen_controls()
    {
        string err = "";
        string gname = Unique("组");
        new Jb_wk_group_lstBF().Insert(new Jb_wk_group_lstBE { Group_name = gname, User_flag = 1 }, ref err, 1);
        int gid = Convert.ToInt32(new Jb_wk_group_lstBF().GetAll().Select("group_name = '" + gname + "'")[0]["group_id"]);
        // Basing the role id on the fresh group id keeps it distinct between runs. For example,
        // group 57 gives role 9057, which is inserted directly because the role is created by SQL.
        int rid = 9000 + gid;
        q.execSql("insert into jb_wk_role_lst(role_id, role_name, parent_id, use_flag) values (" + rid + ", '" + Unique("角色") + "', 0, 1)");
        var fbf = new Jb_function_lstBF();
        string fname = Unique("登记");
        fbf.Insert(new Jb_function_lstBE { Function_name = fname, Use_flag = 1 }, ref err, 1);
        int fid = Convert.ToInt32(fbf.GetAll().Select("function_name = '" + fname + "'")[0]["function_id"]);
        var ctrl = new Jb_ctrl_modelBF();
        string form = Unique("Frm"), button = Unique("btn");
        ctrl.Insert(new Jb_ctrl_modelBE { Name_on_ctrl = Unique("登记窗体"), Ctrl_name = form, Father = 0 }, ref err, 1);
        int formId = Convert.ToInt32(ctrl.GetAll().Select("ctrl_name = '" + form + "'")[0]["ctrl_mdl_id"]);
        // The button's Father is the form's id, which is why the form must be inserted and its id
        // read back first.
        ctrl.Insert(new Jb_ctrl_modelBE { Name_on_ctrl = "保存", Ctrl_name = button, Father = formId }, ref err, 1);
        int btnId = Convert.ToInt32(ctrl.GetAll().Select("ctrl_name = '" + button + "'")[0]["ctrl_mdl_id"]);
        Assert.Equal("", err);

        int wid = NewWorker(Unique("wr"), "x", gid);
        var worker = new WorkerBF();
        // The worker belongs to the group but has no right yet, because the group is not linked to
        // any role.
        Assert.False(worker.WkHasfun(wid, fid));
        // The chain runs group to role, role to function, and function to the form and button
        // controls. Only after all three links does the worker hold the function.
        new Jb_wk_group_roleBF().Insert(gid, 1, new List<int> { rid }, ref err);
        var fun = new FunctionBF();
        fun.InsOrUpdRoleFunction(rid, ref err, 1, fid.ToString(), 1);
        fun.InsOrUpdFunCtrl(fid, ref err, 1, formId + "," + btnId, 2, new List<int> { formId, btnId });
        Assert.Equal("", err);
        Assert.True(worker.WkHasfun(wid, fid));
        Assert.True(worker.WkLogIn(wid, fid));
        Assert.Equal(fname, new JBBusiness().GetFunctionByWorkID(wid).Rows[0]["function_name"]);
        Assert.Equal(rid, Id(new JBBusiness().GetRoleByWorkID(wid), "role_id"));
        Assert.Equal(2, fun.GetJbFunCtrlByFunID(fid).Rows.Count);
        var back = new Back_Works();
        Assert.True(back.IsHavePower(button, wid));
        // Worker 1 is not in the test group, so the same button is expected to be denied.
        Assert.False(back.IsHavePower(button, 1));
        Assert.Equal("保存", back.GetFunctionListByWorkerID(wid, form).Rows[0]["name_on_ctrl"]);
        // Exactly one role is expected for the group, the one linked above.
        Assert.Single(new Jb_wk_group_roleBF().GetRoleByGroupID(gid).Rows);

        // Saving the function's controls with only the form replaces the earlier set, so the
        // button right is expected to disappear.
        fun.InsOrUpdFunCtrl(fid, ref err, 1, formId.ToString(), 1, new List<int> { formId });
        Assert.False(back.IsHavePower(button, wid));
    }

    [Fact]
    public void Roles_and_function_types_are_maintained_and_a_taken_role_name_is_refused()
    {
        string err = "";
        var bf = new Jb_wk_role_lstBF();
        string name = Unique("角色");
        bf.Insert(new Jb_wk_role_lstBE { Role_name = name, Parent_id = 0, Use_flag = 1 }, ref err, 1);
        Assert.Equal("", err);
        DataRow row = bf.GetAll().Select("role_name = '" + name + "'")[0];
        var be = new Jb_wk_role_lstBE { Role_id = Convert.ToInt32(row["role_id"]), Role_name = name, Parent_id = 0, Order_id = 3, Use_flag = 1, Create_time = (DateTime)row["create_time"] };
        // A duplicate role name throws MyException instead of setting err as the other insert
        // methods do.
        Assert.Equal("角色名已存在！", Assert.Throws<MyException>(() => bf.Insert(be, ref err, 1)).s);
        bf.UpDate(be, ref err, 1);
        Assert.Equal(3m, bf.GetDateByID(be.Role_id).Rows[0]["order_id"]);
        // A quote in the new name checks that the update stores names containing an apostrophe
        // unchanged.
        be.Role_name = name + "'改";
        bf.UpDate(be, ref err, 1);
        Assert.Equal("", err);
        DataRow saved = bf.GetDateByID(be.Role_id).Rows[0];
        Assert.Equal(be.Role_name, saved["role_name"]);
        // The rename must keep the order value set by the earlier update.
        Assert.Equal(3m, saved["order_id"]);

        string fname = Unique("收费");
        new Jb_function_lstBF().Insert(new Jb_function_lstBE { Function_name = fname, Use_flag = 1 }, ref err, 1);
        int fid = Convert.ToInt32(new Jb_function_lstBF().GetAll().Select("function_name = '" + fname + "'")[0]["function_id"]);
        var rights = new Jb_worker_role_functionBF();
        rights.Insert(be.Role_id, new List<Jb_function_lstBE> { new Jb_function_lstBE { Function_id = fid, Use_flag = 1 } }, 1, ref err);
        // Rights read by role carry the current role name, including the apostrophe.
        Assert.Equal(be.Role_name, rights.GetDateByRole_ID(be.Role_id).Rows[0]["role_name"]);
        // Deleting by role id removes every function right of that role.
        rights.Delete(ref err, be.Role_id, 1);
        Assert.Empty(rights.GetDateByRole_ID(be.Role_id).Rows);

        bf.Delete(be, ref err, 1);
        Assert.Equal("", err);
        Assert.Empty(bf.GetDateByID(be.Role_id).Rows);
        // Deleting the same role again reports the missing-record message.
        bf.Delete(be, ref err, 1);
        Assert.Equal("记录不存在", err);

        err = "";
        var ft = new Jb_function_typeBF();
        var t = new Jb_function_typeBE { Function_type_name = Unique("前台"), Father = 0, Create_by = 1, Key = "QT" };
        ft.Insert(t, ref err, 1);
        Assert.Equal("", err);
        t.Function_type_id = Convert.ToInt32(ft.GetAll().Select("function_type_name = '" + t.Function_type_name + "'")[0]["function_type_id"]);
        t.Memo = "登记与收费"; t.Place = 2; t.Modify_by = 1;
        ft.UpDate(t, ref err, 1);
        Assert.Equal("登记与收费", ft.GetDateByID(t.Function_type_id).Rows[0]["memo"]);
        // Inserting an existing type name again is refused with the duplicate message.
        ft.Insert(t, ref err, 1);
        Assert.Equal("名称已存在", err);
        err = "";
        ft.Delete(t, ref err, 1);
        Assert.Empty(ft.GetDateByID(t.Function_type_id).Rows);
    }

    [Fact]
    public void A_clients_member_cards_move_to_the_card_type_its_score_reaches()
    {
        int n = Ids.Draw(100000, 800000);
        // All ids are negative and come from one draw, so the silver card type shares the client's
        // number and gold is one below it. For example, n = 123456 gives client and silver -123456
        // and gold -123457.
        int cid = -n, silver = -n, gold = -n - 1;
        string card = Unique("C");
        // A score of 1500 lies in gold's 1000 to 1999 band, not silver's 0 to 999.
        q.execSql("insert into kh_client_info(cid, score) values (" + cid + ", 1500)");
        q.execSql("insert into ka_card_type_detail(card_type_detail_id, card_type_name, is_upgrade_by_score, score_down, score_up) values (" + silver + ", '银卡', 1, 0, 999)");
        q.execSql("insert into ka_card_type_detail(card_type_detail_id, card_type_name, is_upgrade_by_score, score_down, score_up) values (" + gold + ", '金卡', 1, 1000, 1999)");
        q.execSql("insert into ka_card(card_id, card_code, card_type_detail_id, card_state) values (" + cid + ", '" + card + "', " + silver + ", 1)");
        // The registration row ties the client id to the card code, which upDate needs in order to
        // find the card.
        q.execSql("insert into tj_regist(reg_id, cid, card_code) values (" + cid + ", " + cid + ", '" + card + "')");
        string err = "";
        new AutoUpGradeBF().upDate(cid, ref err, 1);
        Assert.Equal("", err);
        Assert.Equal(gold.ToString(), q.GetScalar("select card_type_detail_id from ka_card where card_code = '" + card + "'"));
        // One below the client id has no registration row, so the missing-record message is
        // expected.
        new AutoUpGradeBF().upDate(cid - 1, ref err, 1);
        Assert.Equal("记录不存在", err);
    }

    [Fact]
    public void Departments_and_staff_dictionaries_are_maintained_and_a_taken_name_is_refused()
    {
        string err = "";
        var dep = new Jb_department_lstBF();
        string dname = Unique("内科");
        dep.Insert(new Jb_department_lstBE { Depa_name = dname, Status = 1, Sex_Id = 13, Spcial = 0 }, ref err, 1);
        Assert.Equal("", err);
        DataTable t = dep.GetDateByName(dname);
        int did = Id(t, "depa_id");
        // The generated pinyin-initials field for the department name is expected to start with
        // "NK".
        Assert.StartsWith("NK", t.Rows[0]["pym"].ToString());
        // The department row joins a sex name for Sex_Id 13, and the test expects the male label.
        Assert.Equal("男", dep.GetDateByID(did).Rows[0]["sex_name"]);
        Assert.True(dep.IsHasDepa_Name(dname));
        // Passing the department's own id excludes it from the check, so its own name does not
        // count as taken.
        Assert.False(dep.IsHasDepa_Name(dname, did.ToString()));
        Assert.True(dep.UpDatePlace(did, 5, 1));
        Assert.Equal(dname, dep.GetDepartmentById(did));
        dep.Insert(new Jb_department_lstBE { Depa_name = dname }, ref err, 1);
        Assert.Equal("名称已存在", err);
        err = "";
        int wid = NewWorker(Unique("wdep"), "x", 0);
        // Assigning a worker to the department is what makes the delete below refused.
        q.execSql("update jb_worker_lst set depa_id = " + did + " where worker_id = " + wid);
        dep.Delete(new Jb_department_lstBE { Depa_id = did }, ref err, 1);
        Assert.Equal("该记录不允许删除", err);

        err = "";
        var spec = new Jb_specialty_lstBF();
        string sname = Unique("放射");
        spec.Insert(new Jb_specialty_lstBE { Specialty_name = sname, Use_flag = 1 }, ref err, 1);
        DataRow sp = spec.GetAll().Select("specialty_name = '" + sname + "'")[0];
        var sbe = new Jb_specialty_lstBE { Specialty_id = Convert.ToInt32(sp["specialty_id"]), Specialty_name = sname + "科", Use_flag = 1 };
        spec.UpDate(sbe, ref err, 1);
        Assert.Equal(sname + "科", spec.GetDateByID(sbe.Specialty_id).Rows[0]["specialty_name"]);
        spec.Delete(sbe, ref err, 1);
        // The second delete of the same row reports the missing-record message.
        spec.Delete(sbe, ref err, 1);
        Assert.Equal("记录不存在", err);

        err = "";
        new Jb_academic_level_lstBF().Insert(new Jb_academic_level_lstBE { Academic_level_name = Unique("本科"), Use_flag = 1 }, ref err, 1);
        new Jb_academic_subject_lstBF().Insert(new Jb_academic_subject_lstBE { Discipline_name = Unique("临床"), Use_flag = 1 }, ref err, 1);
        var ti = new Jb_time_interval_lstBF();
        string tname = Unique("上午");
        ti.Insert(new Jb_time_interval_lstBE { Time_interval_name = tname, Begin_date = DateTime.Today, End_date = DateTime.Today.AddDays(30), Begin_time = "08:00", End_time = "12:00", Aweek = "1,2,3", Use_flag = 1 }, ref err, 1);
        new Jb_para_typeBF().Insert(new Jb_para_typeBE { Parameter_type_name = Unique("界面"), Father = 0 }, ref err, 1);
        Assert.Equal("", err);
        // end_time is kept as text, so the row holds the string "12:00".
        Assert.Equal("12:00", ti.GetAll().Select("time_interval_name = '" + tname + "'")[0]["end_time"]);
    }

    [Fact]
    public void Error_types_and_detail_types_are_maintained_through_both_facades()
    {
        string err = "";
        var et = new Jb_error_type_lstBF();
        string name = Unique("校验");
        et.Insert(new Jb_error_type_lstBE { Error_type_name = name, Use_flag = 1 }, ref err, 1);
        Assert.Equal("", err);
        var be = new Jb_error_type_lstBE { Error_type_name = Unique("校验2") };
        var facade = new JbErrorTypeBF();
        // The facade methods return bool and take no operator argument.
        Assert.True(facade.AddJbErrorTypeLst(be));
        DataRow row = et.GetAll().Select("error_type_name = '" + be.Error_type_name + "'")[0];
        // use_flag was never set on the object, yet the stored row is expected to hold 1.
        Assert.Equal(1m, row["use_flag"]);
        be.Error_type_id = Convert.ToInt32(row["error_type_id"]);
        be.Error_type_name += "改";
        Assert.True(facade.UpdJbErrorTypeLst(be));
        Assert.Equal(be.Error_type_name, et.GetDateByID(be.Error_type_id).Rows[0]["error_type_name"]);
        Assert.True(facade.DelJbErrorTypeLst(be.Error_type_id));
        et.Insert(new Jb_error_type_lstBE { Error_type_name = name }, ref err, 1);
        Assert.Equal("名称已存在", err);
        // The refused duplicate insert also writes its message to the error log under operator 1.
        Assert.NotEmpty(new JBBusiness().GetErrorLogByWorkID(1).Select("error_content = '名称已存在'"));
        Assert.NotEmpty(new Jb_error_logBF().GetAll().Select("worker_id = 1"));

        var dt = new JbErrorDetailTypeBF();
        var d = new Jb_error_detail_typeBE { Error_detail_type_name = Unique("保存"), Pym = "BC", Place = 1, Father = 3 };
        Assert.True(dt.AddErrorDetailType(d, 1));
        d.Error_detail_type_id = Convert.ToInt32(new Jb_error_detail_typeBF().GetAll().Select("error_detail_type_name = '" + d.Error_detail_type_name + "'")[0]["error_detail_type_id"]);
        d.Father = 4;
        Assert.True(dt.UpdErrorDetailType(d, 1));
        Assert.Equal(4, Convert.ToInt32(new Jb_error_detail_typeBF().GetDateByID(d.Error_detail_type_id).Rows[0]["father"]));
        // The single-id overload succeeds the first time and fails the second, so after its first
        // call that id is no longer open to it.
        Assert.True(dt.UpdErrorDetailType(d.Error_detail_type_id));
        Assert.False(dt.UpdErrorDetailType(d.Error_detail_type_id));
        // Error-list row 2 is expected to hold the missing-record text.
        Assert.Equal("记录不存在", new Jb_error_lstBF().GetDateByID(2).Rows[0]["error_content"]);
    }

    [Fact]
    public void Operator_function_and_website_logs_are_written_and_read_back()
    {
        string err = "";
        string text = Unique("退出系统");
        // LogBF.Insert takes no operator argument, while Jb_logBF.Insert on the next line does.
        // Both rows carry the same text, one before and one after.
        new LogBF().Insert(new Jb_logBE { Operate_type_id = 1, Log_type_id = 21, Worker_id = 1, Wks_id = 3, Worker_ip = "127.0.0.1", Content_before_operate = text, Content_after_operate = "" }, ref err);
        new Jb_logBF().Insert(new Jb_logBE { Operate_type_id = 2, Log_type_id = 21, Worker_id = 1, Wks_id = 3, Content_before_operate = "", Content_after_operate = text }, ref err, 1);
        Assert.Equal("", err);
        // GetAll returns columns with Chinese aliases, so the filter and reads use those names.
        DataRow[] rows = new Jb_logBF().GetAll().Select("原始内容 = '" + text + "'");
        Assert.Equal("退出", rows[0]["日志类型"]);
        // Worker 1 is expected to appear under the login account admin.
        Assert.Equal("admin", rows[0]["登陆帐号"]);
        // A client's ID change is logged under the client log type, as the front desk writes it.
        string change = Unique("ID修改");
        new LogBF().Insert(new Jb_logBE { Operate_type_id = 1, Log_type_id = (int)LogTypeS.Client, Worker_id = 1, Wks_id = 3, Content_before_operate = change, Content_after_operate = "" }, ref err);
        Assert.Equal("客户", new Jb_logBF().GetAll().Select("原始内容 = '" + change + "'")[0]["日志类型"]);
        // The day filter is written in the short date form of the clients' culture.
        var culture = System.Threading.Thread.CurrentThread.CurrentCulture;
        // The culture is switched only around the day-filtered query and restored in finally, so
        // other tests keep the original culture.
        System.Threading.Thread.CurrentThread.CurrentCulture = new System.Globalization.CultureInfo("zh-CN");
        try
        {
            DataTable found = new LogBF().GetLogViewByBean(new Jb_logBE { Log_type_id = 21, Worker_id = 1, Create_time = DateTime.Today, Content_after_operate = text });
            Assert.Equal("修改", found.Rows[0]["operate_type_name"]);
            // The filter matches the after-content text, so only the second row qualifies and its
            // operate type 2 reads as the modify label.
            Assert.Single(found.Rows);
        }
        finally { System.Threading.Thread.CurrentThread.CurrentCulture = culture; }

        var fl = new Jb_function_logBF();
        // The count is taken first because other rows for function 7 may already exist, so the
        // test compares against that count plus one.
        int used = fl.GetAll().Select("function_id = 7").Length;
        fl.Insert(new Jb_function_logBE { Function_id = 7 }, ref err, 1);
        Assert.Equal(used + 1, fl.GetAll().Select("function_id = 7").Length);
        // No function-log row has worker -1, so the delete reports the missing-record message.
        fl.Delete(new Jb_function_logBE { Worker_id = -1 }, ref err, 1);
        Assert.Equal("记录不存在", err);

        var wz = new Wz_logBF();
        // The count method takes an extra SQL condition fragment that begins with " and ".
        int before = wz.GetZyLogCount(" and wkid = 1");
        wz.Insert(1, 1, "127.0.0.1", 11, 1, "登录网站", "");
        Assert.Equal(before + 1, wz.GetZyLogCount(" and wkid = 1"));
    }

    [Fact]
    public void Cities_and_districts_are_added_under_their_province()
    {
        string prov = Unique("P"), city = Unique("C"), area = Unique("A");
        // The province id is new, so finding it in the province list afterwards shows that adding
        // a city also adds its province.
        AreaCls.InsertCitys(city, "杭州", prov, "浙江", "3");
        DataTable provinces = AreaCls.GetProvince();
        Assert.Equal("浙江", provinces.Select("province_Id = '" + prov + "'")[0]["province_Name"]);
        Assert.Equal("杭州", AreaCls.GetCity(prov).Rows[0]["city_name"]);
        AreaCls.InsertAreas(city, area, "西湖区");
        Assert.Equal("西湖区", AreaCls.GetArea(city).Rows[0]["area_name"]);
    }

    [Fact]
    public void A_setting_under_a_missing_section_is_added_with_its_section()
    {
        string file = Path.Combine(Path.GetTempPath(), Unique("WindowConfig") + ".xml");
        File.WriteAllText(file, "<?xml version=\"1.0\"?><config><skin>blue</skin></config>");
        // The print section does not exist yet, so a return of 1 together with the read-back shows
        // that the section and setting were both created.
        Assert.Equal(1, new xmlBF(file).SetNodeValue("config/print/printer", "P1"));
        Assert.Equal("P1", new xmlBF(file).GetNodeValue("config/print/printer"));
    }

    [Fact]
    public void Use_states_settings_files_and_read_only_lists_work()
    {
        string err = "";
        var bf = new Qt_use_stateBF();
        string name = Unique("暂停");
        bf.Insert(new Qt_use_stateBE { Use_state_name = name, Is_show = 1, Can_del = 1, Create_by = "1" }, ref err, 1);
        Assert.Equal("", err);
        var us = new UseStateBF();
        Assert.Single(us.GetUseState().Select("use_state_name = '" + name + "'"));
        // The list is read and its connection given back.
        Assert.True(((Websharp.Data.OracleDataAccess)typeof(UseStateBF).GetField("oda", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(us)).IsClosed);

        string file = Path.Combine(Path.GetTempPath(), Unique("WindowConfig") + ".xml");
        File.WriteAllText(file, "<?xml version=\"1.0\"?><config><skin>blue</skin></config>");
        var x = new xmlBF(file);
        Assert.Equal("blue", x.GetNodeValue("config/skin"));
        Assert.Equal(1, x.SetNodeValue("config/skin", "black"));
        Assert.Equal("black", new xmlBF(file).GetNodeValue("config/skin"));

        // The next developer id is the current maximum plus one, and nvl makes it 1 on an empty
        // table.
        q.execSql("insert into jb_developer_lst(developer_id, developer_name, real_name, password, use_flag) select nvl(max(developer_id), 0) + 1, '" + Unique("dev") + "', '开发', 'p', 1 from jb_developer_lst");
        // Sorting by id descending makes the row just inserted come first.
        string dev = q.GetScalar("select developer_name from jb_developer_lst order by developer_id desc");
        Assert.True(new DeveloperBF().IsDeveloperOK(dev, "p", ref err));
        Assert.Equal("", err);
        // A wrong password is refused with its message.
        Assert.False(new DeveloperBF().IsDeveloperOK(dev, "q", ref err));
        Assert.NotEqual("", err);
        Assert.Equal(dev, new Jb_developer_lstBF().GetDateByID(new DeveloperBF().GetIDByName(dev)).Rows[0]["developer_name"]);
        Assert.NotNull(new Jb_moduleBF().GetAll());
        Assert.NotNull(new Jb_module_functionBF().GetAll());
        Assert.NotNull(new Jb_module_function_typeBF().GetAll());
        Assert.NotNull(new Jb_error_mai_logBF().GetAll());
        Assert.NotNull(new Jb_wk_info_type_lstBF().GetAll());
        Assert.NotNull(new Jb_version_lstBF().GetAll());
        Assert.NotNull(new Jb_sys_model_ver_lstBF().GetAll());
        Assert.Equal("新增", new Jb_operate_typeBF().GetDateByID(1).Rows[0]["operate_type_name"]);
        Assert.Equal("登录", new Jb_log_typeBF().GetDateByID(11).Rows[0]["log_type_name"]);
        int qid = -Ids.Draw(1, 999999);
        string code = Unique("xg");
        string page = Unique("page-");
        // The page code is stored upper-cased but looked up with Unique's lower-case text, so a
        // match shows that the lookup ignores case.
        q.execSql("insert into q_page(id, code, name) values ('" + page + "', '" + code.ToUpper() + "', '核酸问卷')");
        q.execSql("insert into q_main(id, regid, pageid) values (" + qid + ", " + qid + ", '" + page + "')");
        Assert.Equal(page, new workStationBF().GetQuestionByKey(code, qid).Rows[0]["pageId"].ToString());
        // One below the questionnaire id has no q_main row, so the result is empty.
        Assert.Empty(new workStationBF().GetQuestionByKey(code, qid - 1).Rows);
        string other = Unique("xg");
        q.execSql("insert into q_page(id, code, name) values ('" + Unique("page-") + "', '" + other.ToUpper() + "', '流调问卷')");
        // This page has a code but no q_main row links it to the questionnaire, so nothing is
        // found.
        Assert.Empty(new workStationBF().GetQuestionByKey(other, qid).Rows);
    }

    [Fact]
    public void A_nucleic_acid_report_may_be_printed_once_its_combo_is_checked()
    {
        // This local variable hides the shared static field within this test.
        var q = new QueryBF();
        int id = Ids.Draw(3000000, 900000);
        q.execSql("insert into tc_com(com_id, com_name) values (" + id + ", '新冠核酸检测')");
        q.execSql("insert into tj_person_meal(person_meal_id, reg_id, com_id, is_checked) values (" + id + ", " + id + ", " + id + ", 0)");
        var bf = new workStationBF();
        // While the combo is unchecked, a not-finished message is returned instead of an empty
        // string.
        Assert.Equal("核酸、抗体报告还没检查完毕，请稍后在试！", bf.GetXinGuanReport(id));
        q.execSql("update tj_person_meal set is_checked = 1 where person_meal_id = " + id);
        Assert.Equal("", bf.GetXinGuanReport(id));
        // The next id has no combo row, so the no-printable-report message comes back.
        Assert.Equal("此人没有可以打印的核酸、抗体报告", bf.GetXinGuanReport(id + 1));
    }

    [Fact]
    public void Workstation_settings_and_client_class_rights_are_kept_per_worker()
    {
        string err = "";
        int wid = NewWorker(Unique("ws"), "x", 0);
        var types = new Jb_wks_char_type_lstBF();
        string tname = Unique("打印机");
        types.Insert(new Jb_wks_char_type_lstBE { Type_name = tname, Use_flag = 1 }, ref err, 1);
        int tid = Convert.ToInt32(types.GetAll().Select("type_name = '" + tname + "'")[0]["wks_char_type_id"]);
        new Jb_wks_char_lstBF().Insert(new Jb_wks_char_lstBE { Wks_char_type_id = tid, Char_values = "HP-1020", Worker_id = wid }, ref err, 1);
        Assert.Equal("", err);
        DataTable ws = new WorksBF().GetWorkerWS(wid);
        Assert.Equal(tname, ws.Rows[0]["type_name"]);
        Assert.Equal("HP-1020", ws.Rows[0]["char_values"]);
        var groups = new Jb_wks_group_lstBF();
        groups.Insert(new Jb_wks_group_lstBE { Wks_group_name = Unique("前台"), Use_flag = 1 }, ref err, 1);
        Assert.Equal("", err);
        // Workstation group ids are expected to start at 1000 or above.
        Assert.True(groups.GetMaxId() >= 1000);

        // The class id is derived from the worker id so that it differs between runs. For example,
        // worker 12345 gives 8345. Any row left with that id is deleted first so the insert cannot
        // clash.
        int cls = 8000 + wid % 1000;
        q.execSql("delete from ka_client_class where client_class_id = " + cls);
        q.execSql("insert into ka_client_class(client_class_id, class_name) values (" + cls + ", '" + Unique("VIP") + "')");
        new Worker_ClientClassBF().InsertOrUpdate(wid, cls.ToString(), 1, ref err, 1);
        // The class list is comma-terminated text, so a single class still ends with ",".
        new Jb_wk_classBF().InsOrUpd(wid, cls + ",", 1, ref err, 1);
        Assert.Equal("", err);
        Assert.Equal(cls, Id(new Worker_ClientClassBF().GetClassListByWorkId(wid), "client_class_id"));
        Assert.Equal(cls, Id(new Jb_wk_classBF().GetDateByWorkerID(wid), "client_class_id"));
        // Delete returns its message directly, and an empty string means success.
        Assert.Equal("", new Worker_ClientClassBF().Delete(wid));
        Assert.Empty(new Worker_ClientClassBF().GetClassListByWorkId(wid).Rows);
    }

    [Fact]
    public void Health_service_customers_are_kept_with_a_unique_code()
    {
        string err = "";
        var bf = new Jk_customersBF();
        var c = new Jk_customersBE { Cus_code = Unique("K"), Cus_name = "王小明", Sex_id = 1, Birthday = new DateTime(1990, 3, 4), Mobile = "13800000000", Create_by_id = "1", Use_flag = 1 };
        // Insert returns the new customer id, which the later lookups depend on.
        c.Cus_id = bf.Insert(c, ref err, 1);
        Assert.Equal("", err);
        DataTable t = bf.GetDateByCode(c.Cus_code);
        Assert.Equal(c.Cus_id, Id(t, "cus_id"));
        // The pinyin initials are generated from the customer name as "WXM".
        Assert.Equal("WXM", t.Rows[0]["pym"]);
        c.Mobile = "13900000000"; c.Pym = "WXM"; c.Modify_by_id = "1";
        bf.UpDate(c, ref err, 1);
        Assert.Equal("13900000000", bf.GetDateByID(c.Cus_id).Rows[0]["mobile"]);
        // The linked rows use the negated customer id as their own key. This ties them to this
        // customer and keeps them apart from ids handed out by Insert.
        q.execSql("insert into jk_register_type(eval_type_id, eval_type_name) values (" + -c.Cus_id + ", '高血压评估')");
        q.execSql("insert into jk_cus_register(register, eval_type_id, cus_id) values (" + -c.Cus_id + ", " + -c.Cus_id + ", " + c.Cus_id + ")");
        q.execSql("insert into tt_groups(group_id, group_name) values (" + -c.Cus_id + ", '电力局')");
        q.execSql("insert into kh_client(cid, ccode, name) values (" + -c.Cus_id + ", '" + c.Cus_code + "', '王小明')");
        q.execSql("insert into kh_client_info(cid, group_id) values (" + -c.Cus_id + ", " + -c.Cus_id + ")");
        // The filter is an SQL fragment starting with " and ", and the result joins the evaluation
        // type and group names.
        DataRow found = bf.GetDateByStr(" and cus_id = " + c.Cus_id).Rows[0];
        Assert.Equal(new object[] { "高血压评估", "电力局" }, new[] { found["eval_type_name"], found["group_name"] });
        // A duplicate code makes Insert return 0 and set the duplicate message.
        Assert.Equal(0, bf.Insert(c, ref err, 1));
        Assert.Equal("名称已存在", err);
        err = "";
        bf.Delete(c, ref err, 1);
        Assert.Equal(0, bf.GetDateByID(c.Cus_id).Rows.Count);
    }
}
