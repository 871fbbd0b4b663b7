/*
 * Integration tests that run the CheckUpBF business classes against a live database. They cover
 * queue and queue-item upkeep, role grants, service-body mapping, department distances,
 * prerequisites and priorities, and activities with their email, message, call, letter, fax and
 * task details. They also cover the wechat sync table, the database-backed examinee queue in
 * PaiDuiBF, and its web API client. Most tests seed rows through the shared QueryBF with plain
 * SQL, call the BF methods, then check the ref error string, the return value or the DataTables
 * read back. The helpers Depa, Examinee, Activity and Item build the fixtures that the later tests
 * reuse.
 */
using System;
using System.Data;
using CheckUpBE;
using CheckUpBF;
using Xunit;

public class QueueWorkflowTests
{
    /// <summary>
    /// One QueryBF is shared by every test for seeding rows with execSql and reading single values
    /// with GetScalar and GetInt.
    /// </summary>
    static readonly QueryBF q = new QueryBF();
    /// <summary>
    /// Appends the first six hex digits of a new GUID (the "N" format has no hyphens), for example
    /// "投诉队列" becomes "投诉队列3f9a1c", so each run's names differ and the name filters and
    /// duplicate-name checks below see only this run's rows.
    /// </summary>
    static string Unique(string s) { return s + Guid.NewGuid().ToString("N").Substring(0, 6); }
    /// <summary>
    /// Every fixture id the tests create themselves is drawn here between the same two bounds
    /// instead of being a fixed value.
    /// </summary>
    static int NewId() { return Ids.Draw(100000, 1999900000); }

    static int Depa(string name, int special = 0)
    {
        int id = NewId();
        // Inserts an active department (status 1, order 1); the special flag is 1 only for the
        // ultrasound room in the queue test, which expects that department to be queued alongside
        // the regular one.
        q.execSql("insert into jb_department_lst(depa_id, depa_name, status, order_id, is_special) values (" + id + ", '" + name + "', 1, 1, " + special + ")");
        return id;
    }

    [Fact]
    public void Work_queues_are_maintained_and_a_used_one_is_kept()
    {
        var bf = new W_queue_lstBF();
        // err is passed by ref and keeps its last message, so the test clears it before any call
        // whose success it checks.
        string err = "";
        var queue = new W_queue_lstBE { Name = Unique("投诉队列"), Description = "客服", Queue_type_code = 1, Created_by = 1, Created_on = DateTime.Now, Modified_on = DateTime.Now };
        bf.Insert(queue, ref err, 1);
        Assert.Equal("", err);
        // The id is assigned inside Insert, so the row is found again by its unique name; indexing
        // [0] also fails the test if no row was written.
        DataRow row = bf.GetAll1().Select("name = '" + queue.Name + "'")[0];
        queue.Queue_id = Convert.ToInt32(row["queue_id"]);
        // The test expects generated queue ids to fall between 10000 and 99999.
        Assert.InRange(queue.Queue_id, 10000, 99999);

        // Inserting the same name a second time must be refused with "名称已存在" (name already
        // exists).
        bf.Insert(queue, ref err, 1);
        Assert.Equal("名称已存在", err);
        err = "";
        queue.Description = "回访";
        bf.UpDate(queue, ref err, 1);
        Assert.Equal("回访", bf.GetDateByID(queue.Queue_id).Rows[0]["description"]);

        var items = new W_queue_item_lstBF();
        // An item pointing at the queue makes the queue count as in use, so the Delete below is
        // refused with "该记录不允许删除" (record may not be deleted).
        var item = new W_queue_item_lstBE { Queue_id = queue.Queue_id, Object_id = NewId(), Object_type_code = 1, Title = "来信", Entered_on = DateTime.Now, Created_on = DateTime.Now, Modified_on = DateTime.Now };
        items.Insert(item, ref err, 1);
        Assert.Equal("", err);
        bf.Delete(queue, ref err, 1);
        Assert.Equal("该记录不允许删除", err);

        err = "";
        var other = new W_queue_lstBE { Name = Unique("转交队列"), Created_on = DateTime.Now, Modified_on = DateTime.Now };
        bf.Insert(other, ref err, 1);
        other.Queue_id = Convert.ToInt32(bf.GetAll1().Select("name = '" + other.Name + "'")[0]["queue_id"]);
        // ChangeQueue takes the target queue id and the item's object id, not the item id, and
        // moves the item to that queue.
        Assert.True(bf.ChangeQueue(other.Queue_id, item.Object_id));
        DataRow moved = items.GetAll().Select("object_id = " + item.Object_id)[0];
        // Numeric columns read back as decimal, so the expected id is cast to decimal before
        // comparison.
        Assert.Equal((decimal)other.Queue_id, moved["queue_id"]);
        item.Queue_item_id = Convert.ToInt32(moved["queue_item_id"]);
        // The moved item now belongs to the other queue and must be deleted first; only then does
        // Delete on that queue succeed with an empty err and leave no row behind.
        items.Delete(item, ref err, 1);
        bf.Delete(other, ref err, 1);
        Assert.Equal("", err);
        Assert.Equal(0, bf.GetDateByID(other.Queue_id).Rows.Count);
    }

    [Fact]
    public void Roles_grant_queues_to_their_workers()
    {
        var queues = new W_queue_lstBF();
        var roles = new W_roletoqueueBF();
        string err = "";
        var queue = new W_queue_lstBE { Name = Unique("体检回访"), Created_on = DateTime.Now, Modified_on = DateTime.Now };
        queues.Insert(queue, ref err, 1);
        queue.Queue_id = Convert.ToInt32(queues.GetAll1().Select("name = '" + queue.Name + "'")[0]["queue_id"]);
        // The chain seeded below is role, then group via jb_wk_group_role, then worker via
        // group_id; worker-based lookups follow that chain back to the granted queues.
        int role = NewId(), group = NewId(), worker = NewId();
        q.execSql("insert into jb_wk_role_lst(role_id, role_name) values (" + role + ", '客服')");
        q.execSql("insert into jb_wk_group_role(group_id, role_id) values (" + group + ", " + role + ")");
        q.execSql("insert into jb_worker_lst(worker_id, worker_name, group_id) values (" + worker + ", 'kf', " + group + ")");
        // Before the grant, GetDateByRole_Id lists the queue, and after the grant it no longer
        // does (checked below), so it returns queues not yet granted to the role.
        Assert.Single(queues.GetDateByRole_Id(role).Select("queue_id = " + queue.Queue_id));

        var grant = new W_roletoqueueBE { Role_id = role, Queue_id = queue.Queue_id };
        roles.Insert(grant, ref err, 1);
        Assert.Equal("", err);
        roles.Insert(grant, ref err, 1);
        Assert.Equal("名称已存在", err);
        DataTable granted = roles.GetAllByRole_Id(role);
        Assert.Equal(queue.Name, granted.Rows[0]["name"]);
        Assert.Empty(queues.GetDateByRole_Id(role).Select("queue_id = " + queue.Queue_id));
        // The worker sees the queue only through the grant on the role of the worker's group.
        Assert.Equal(queue.Name, queues.GetAllByWorkId(worker).Select("queue_id = " + queue.Queue_id)[0]["name"]);
        // The only granted queue is the one passed in, and the test expects no rows, meaning
        // nothing else is left for the worker to move an item to.
        Assert.Empty(queues.GetAllByWorkIdForChangeQueue(worker, queue.Queue_id).Rows);

        err = "";
        // Grants are deleted by their auto_id, read from the joined row returned by
        // GetAllByRole_Id.
        grant.Auto_id = Convert.ToInt32(granted.Rows[0]["auto_id"]);
        roles.Delete(grant, ref err, 1);
        Assert.Equal("", err);
        Assert.Empty(queues.GetAllByWorkId(worker).Select("queue_id = " + queue.Queue_id));
    }

    [Fact]
    public void Service_bodies_map_to_their_queue()
    {
        var bf = new W_queuetoserver_setBF();
        string err = "";
        int body = NewId(), queue = NewId();
        q.execSql("insert into fw_serverbodys(body_id, body_name) values (" + body + ", '高血压随访')");
        // With no mapping row for the body, the lookup is expected to return 200000.
        Assert.Equal(200000, bf.GetQueueIdByServerId(body));
        var set = new W_queuetoserver_setBE { Body_id = body, Queue_id = queue };
        bf.Insert(set, ref err, 1);
        Assert.Equal("", err);
        // After Insert, the lookup by body id returns the queue id of the mapping.
        Assert.Equal(queue, bf.GetQueueIdByServerId(body));
        DataTable t = bf.GetDateByQueueID(queue);
        Assert.Equal("高血压随访", t.Rows[0]["body_name"]);
        bf.Insert(set, ref err, 1);
        Assert.Equal("名称已存在", err);

        err = "";
        // UpDate finds the mapping by Auto_id, so it is copied from the row first; changing
        // Queue_id to queue + 1 must change what the body resolves to.
        set.Auto_id = Convert.ToInt32(t.Rows[0]["auto_id"]);
        set.Queue_id = queue + 1;
        bf.UpDate(set, ref err, 1);
        Assert.Equal(queue + 1, bf.GetQueueIdByServerId(body));
        bf.Delete(set, ref err, 1);
        // The first Delete removes the row, so the second reports "记录不存在" (record does not exist).
        bf.Delete(set, ref err, 1);
        Assert.Equal("记录不存在", err);
    }

    [Fact]
    public void Walking_times_between_departments_are_kept_one_way()
    {
        var bf = new W_depa_distanceBF();
        string err = "";
        int a = Depa("内科"), b = Depa("外科");
        // The pick list for department a offers other departments such as b but never a itself.
        Assert.Single(bf.GetAllNameAndIDNotDepaID(a).Select("depa_id = " + b));
        Assert.Empty(bf.GetAllNameAndIDNotDepaID(a).Select("depa_id = " + a));
        var d = new W_depa_distanceBE { Depa_id = a, Target_depa_id = b, Seconds = 90, Created_by = 1 };
        bf.Insert(d, ref err, 1);
        Assert.Equal("", err);
        bf.Insert(d, ref err, 1);
        Assert.Equal("名称已存在", err);
        // GetDistans returns display columns, 目标部门 (target department) and 需要时间 (time needed), and
        // numbers again come back as decimal (90m).
        DataTable t = bf.GetDistans(a);
        Assert.Equal("外科", t.Rows[0]["目标部门"]);
        Assert.Equal(90m, t.Rows[0]["需要时间"]);
        // Distances are one way: storing a to b creates no row for b to a.
        Assert.Empty(bf.GetDistans(b).Rows);

        err = "";
        d.Depa_distance_id = Convert.ToInt32(bf.GetAll().Select("depa_id = " + a)[0]["depa_distance_id"]);
        d.Seconds = 120;
        bf.UpDate(d, ref err, 1);
        Assert.Equal(120m, bf.GetDateByID(d.Depa_distance_id).Rows[0]["seconds"]);
        // DeleteByDepaID removes every distance starting at a, so the later Delete of the same
        // record finds nothing and reports "记录不存在".
        bf.DeleteByDepaID(a, ref err, 1);
        Assert.Equal("", err);
        Assert.Empty(bf.GetDistans(a).Rows);
        bf.Delete(d, ref err, 1);
        Assert.Equal("记录不存在", err);
    }

    [Fact]
    public void Prerequisite_departments_are_kept_and_removed()
    {
        var bf = new W_depa_prerequisiteBF();
        string err = "";
        int meal = Depa("早餐室"), blood = Depa("抽血室"), bmode = Depa("B超室");
        var p = new W_depa_prerequisiteBE { Depa_id = meal, Prep_depa_id = blood, Created_by = 1 };
        bf.Insert(p, ref err, 1);
        // The meal room gets two prerequisites, blood and ultrasound, so GetDateByDepaID(meal)
        // must return two rows with the prerequisite names joined in.
        bf.Insert(new W_depa_prerequisiteBE { Depa_id = meal, Prep_depa_id = bmode, Created_by = 1 }, ref err, 1);
        Assert.Equal("", err);
        DataTable t = bf.GetDateByDepaID(meal);
        Assert.Equal(2, t.Rows.Count);
        Assert.Equal("抽血室", t.Select("prep_depa_id = " + blood)[0]["prep_depa_name"]);
        Assert.Equal("早餐室", bf.GetDepaIDAndName().Select("depa_id = " + meal)[0]["depa_name"]);
        // A department that needs meal first is not offered as meal's prerequisite.
        Assert.Empty(bf.GetAllNameAndIDNotDepaID(blood).Select("depa_id = " + meal));
        // Blood, already a prerequisite of meal, is still offered in meal's own list; only the
        // reverse direction is withheld.
        Assert.Single(bf.GetAllNameAndIDNotDepaID(meal).Select("depa_id = " + blood));

        bf.Insert(p, ref err, 1);
        Assert.Equal("名称已存在", err);
        // DelWTDepaPrerequisite removes one department pair and leaves the other row;
        // DelWTDepaPrerequisiteByDepaID then removes all rows for meal.
        bf.DelWTDepaPrerequisite(meal, blood);
        Assert.Single(bf.GetDateByDepaID(meal).Rows);
        bf.DelWTDepaPrerequisiteByDepaID(meal);
        Assert.Empty(bf.GetDateByDepaID(meal).Rows);
    }

    [Fact]
    public void Combination_priorities_per_department_are_kept_until_in_use()
    {
        var bf = new W_department_powerBF();
        string err = "";
        int depa = Depa("心电图室"), com = NewId();
        q.execSql("insert into tc_com(com_id, com_name) values (" + com + ", '心电图')");
        // A priority row ties one combination to one department with a level and a time in
        // seconds.
        var p = new W_department_powerBE { Depa_id = depa, Com_id = com, Level_num = 2, Seconds = 300, Created_by = 1 };
        bf.Insert(p, ref err, 1);
        Assert.Equal("", err);
        DataTable t = bf.getPowerByComID(com);
        Assert.Equal(300m, t.Rows[0]["seconds"]);
        p.Depa_power_id = Convert.ToInt32(bf.GetAll().Select("com_id = " + com)[0]["depa_power_id"]);
        // GetDateByID joins in the department and combination names, which getPowerByComID and
        // GetAll are only checked for id and number columns.
        DataRow row = bf.GetDateByID(p.Depa_power_id).Rows[0];
        Assert.Equal("心电图室", row["depa_name"]);
        Assert.Equal("心电图", row["com_name"]);
        Assert.Equal(2m, row["level_num"]);

        p.Level_num = 1;
        bf.UpDate(p, ref err, 1);
        Assert.Equal(1m, bf.getPowerByComID(com).Rows[0]["level_num"]);

        int reg = NewId();
        // A queue row for the department and an unchecked combination for the same registration
        // (the same id is reused for both keys) make the combination count as in use.
        q.execSql("insert into w_dispose_num_lst(dispose_id, reg_id, depa_id) values (" + reg + ", " + reg + ", " + depa + ")");
        q.execSql("insert into tj_person_meal(person_meal_id, reg_id, com_id) values (" + reg + ", " + reg + ", " + com + ")");
        bf.DeleteByComID(com, ref err, 1);
        // While in use, DeleteByComID refuses with a message that quotes the combination name,
        // "组合“心电图”正在使用，请稍候再修改".
        Assert.Equal("组合“心电图”正在使用，请稍候再修改", err);
        // Marking the combination checked is enough for the next DeleteByComID to succeed, after
        // which the record-level Delete finds nothing.
        q.execSql("update tj_person_meal set is_checked = 1 where reg_id = " + reg);
        err = "";
        bf.DeleteByComID(com, ref err, 1);
        Assert.Equal("", err);
        Assert.Empty(bf.getPowerByComID(com).Rows);
        bf.Delete(p, ref err, 1);
        Assert.Equal("记录不存在", err);
    }

    static W_activity_pointer_lstBE Activity(int worker, DateTime start)
    {
        // Builds an unsaved activity for a worker: one hour scheduled from start, 30 minutes of
        // actual duration and priority code 2, which the email test expects to read back as "30分钟"
        // and "高".
        return new W_activity_pointer_lstBE { Subject = Unique("体检回访"), Description = "报告解读", Scheduled_start = start, Scheduled_end = start.AddHours(1), Actual_duration_minutes = 30, Priority_code = 2, Owning_worker_id = worker, Created_by = 1, Created_on = DateTime.Now };
    }

    static W_queue_item_lstBE Item(int queue, int type)
    {
        // Builds an unsaved queue item; the tests pass type 1 with email, 2 with short message, 3
        // with phone call, 4 with letter, 5 with fax and 6 with task, and queue 0 on the update
        // calls.
        return new W_queue_item_lstBE { Queue_id = queue, Object_type_code = type, Title = "回访", Entered_on = DateTime.Now, Created_by = 1, Created_on = DateTime.Now };
    }

    [Fact]
    public void An_activity_with_its_email_goes_into_a_queue_and_to_its_worker()
    {
        var bf = new W_activity_pointer_lstBF();
        var queues = new W_queue_lstBF();
        string err = "";
        int worker = NewId(), queue = NewId();
        // Starting five minutes ago puts the activity in the worker's GetTasking list and out of
        // GetYFP; moving the start to tomorrow below swaps the two.
        var act = Activity(worker, DateTime.Now.AddMinutes(-5));
        var mail = new W_email_lstBE { Sender = "tj@example.com", To_recipients = "li@example.com", Category = "复查", Direction_code = 1 };
        // The returned id is the activity id, which is also the key used to read the email back
        // through W_email_lstBF.
        int id = bf.InsertActiveAndEmailAndQueue(act, mail, Item(queue, 1), ref err, 1);
        Assert.Equal("", err);
        DataRow info = new W_email_lstBF().GetEmailInfos(id).Rows[0];
        Assert.Equal(act.Subject, info["subject"]);
        Assert.Equal("30分钟", info["duration_minutes_name"]);
        Assert.Equal("高", info["priority_name"]);
        Assert.Equal("li@example.com", info["to_recipients"]);
        Assert.Equal("电子邮件", queues.GetTasking(worker).Rows[0]["类型"]);
        Assert.Empty(queues.GetYFP(worker).Rows);

        act.Scheduled_start = DateTime.Now.AddDays(1);
        act.Subject = "改期回访";
        var item = Item(queue, 1);
        item.Title = "改期";
        // Update takes the activity id as its last argument; afterwards the queue still holds a
        // single item (checked below), so the update does not add a second one.
        bf.UpdateActiveAndEmailAndQueue(act, mail, item, ref err, 1, id);
        Assert.Equal("", err);
        Assert.Empty(queues.GetTasking(worker).Rows);
        Assert.Equal("改期", queues.GetYFP(worker).Rows[0]["标题"]);
        Assert.Equal("改期回访", bf.GetDateByID(id).Rows[0]["subject"]);

        Assert.True(bf.UpdateOverFlag(id));
        Assert.Single(queues.GetDataByQueue_Id(queue).Rows);
        Assert.True(bf.UpdateDeleteFlag(id));
        // UpdateDeleteFlag returns false for an id with no row, and the combined update with id -1
        // reports "记录不存在".
        Assert.False(bf.UpdateDeleteFlag(-1));
        bf.UpdateActiveAndEmailAndQueue(act, mail, item, ref err, 1, -1);
        Assert.Equal("记录不存在", err);
        err = "";
        // Deleting the activity by id also removes its email row.
        bf.Delete(new W_activity_pointer_lstBE { Activity_id = id }, ref err, 1);
        Assert.Equal("", err);
        Assert.Empty(new W_email_lstBF().GetDateByID(id).Rows);
    }

    [Fact]
    public void Email_details_join_the_newest_activity_without_them()
    {
        var bf = new W_activity_pointer_lstBF();
        var mails = new W_email_lstBF();
        string err = "";
        var act = Activity(NewId(), DateTime.Now);
        act.Actual_start = act.Actual_end = DateTime.Now;
        bf.Insert(act, ref err, 1);
        Assert.Equal("", err);
        int id = Convert.ToInt32(bf.GetAll().Select("subject = '" + act.Subject + "'")[0]["activity_id"]);
        var mail = new W_email_lstBE { Sender = "a@example.com", To_recipients = "b@example.com", Tracking_token = 7 };
        // The email is inserted without an Activity_id, yet it is read back under the new
        // activity's id: Insert attaches it to the newest activity that has no email yet.
        mails.Insert(mail, ref err, 1);
        Assert.Equal("", err);
        Assert.Equal(7m, mails.GetDateByID(id).Rows[0]["tracking_token"]);
        // UpDate and Delete find the email by Activity_id, so it must be set first; the second
        // Delete reports "记录不存在".
        mail.Activity_id = id;
        mail.Sender = "c@example.com";
        mails.UpDate(mail, ref err, 1);
        Assert.Equal("c@example.com", mails.GetAll().Select("activity_id = " + id)[0]["sender"]);
        mails.Delete(mail, ref err, 1);
        mails.Delete(mail, ref err, 1);
        Assert.Equal("记录不存在", err);
    }

    [Fact]
    public void A_short_message_is_saved_with_its_activity()
    {
        var bf = new W_activity_pointer_lstBF();
        var sms = new W_short_message_lstBF();
        string err = "";
        var act = Activity(NewId(), DateTime.Now);
        var msg = new W_short_message_lstBE { Phone_number = "13800000001", Category = "提醒", Direction_code = 1 };
        int id = bf.InsertActiveAndShortMsgAndQueue(act, msg, Item(NewId(), 2), ref err, 1);
        Assert.Equal("13800000001", sms.GetShortMsgInfos(id).Rows[0]["phone_number"]);
        msg.Phone_number = "13800000002";
        // The combined update changes the number; the direct UpDate afterwards needs Activity_id
        // to find the row and adds the subcategory.
        bf.UpdateActiveAndShortMsgAndQueue(act, msg, Item(0, 2), ref err, 1, id);
        msg.Activity_id = id;
        msg.Subcategory = "复查";
        sms.UpDate(msg, ref err, 1);
        DataRow row = sms.GetDateByID(id).Rows[0];
        Assert.Equal("13800000002", row["phone_number"]);
        Assert.Equal("复查", row["subcategory"]);
        sms.Delete(msg, ref err, 1);
        Assert.Equal("", err);
        Assert.Empty(sms.GetShortMsgInfos(id).Rows);
    }

    [Fact]
    public void A_phone_call_is_saved_with_its_activity()
    {
        var bf = new W_activity_pointer_lstBF();
        var calls = new W_phone_call_lstBF();
        string err = "";
        var call = new W_phone_call_lstBE { Phone_number = "010-1234", Category = "回访" };
        // As with the other details, the phone call row is keyed by the returned activity id.
        int id = bf.InsertActiveAndPhoneAndQueue(Activity(NewId(), DateTime.Now), call, Item(NewId(), 3), ref err, 1);
        Assert.Equal("010-1234", calls.GetPhoneInfos(id).Rows[0]["phone_number"]);
        call.Activity_id = id;
        call.Phone_number = "010-5678";
        calls.UpDate(call, ref err, 1);
        Assert.Equal("010-5678", calls.GetAll().Select("activity_id = " + id)[0]["phone_number"]);
        calls.Delete(call, ref err, 1);
        Assert.Equal("", err);
    }

    [Fact]
    public void A_letter_is_saved_with_its_activity()
    {
        var bf = new W_activity_pointer_lstBF();
        var letters = new W_letter_lstBF();
        string err = "";
        var act = Activity(NewId(), DateTime.Now);
        var letter = new W_letter_lstBE { Address = "北京市东城区", Category = "报告" };
        int id = bf.InsertActiveAndLetterAndQueue(act, letter, Item(NewId(), 4), ref err, 1);
        letter.Address = "北京市西城区";
        // The letter row is updated through the combined update and read back through
        // GetLetterInfos under the same id.
        bf.UpdateActiveAndLetterAndQueue(act, letter, Item(0, 4), ref err, 1, id);
        Assert.Equal("北京市西城区", letters.GetLetterInfos(id).Rows[0]["address"]);
        letter.Activity_id = id;
        letters.Delete(letter, ref err, 1);
        Assert.Empty(letters.GetDateByID(id).Rows);
    }

    [Fact]
    public void A_fax_is_saved_with_its_activity()
    {
        var bf = new W_activity_pointer_lstBF();
        var faxes = new W_fax_lstBF();
        string err = "";
        var act = Activity(NewId(), DateTime.Now);
        var fax = new W_fax_lstBE { Fax_number = "010-8888", Cover_page_name = "体检报告" };
        int id = bf.InsertActiveAndFaxAndQueue(act, fax, Item(NewId(), 5), ref err, 1);
        fax.Fax_number = "010-9999";
        // Updating the fax number through the combined update keeps the cover page name set at
        // insert.
        bf.UpdateActiveAndFaxAndQueue(act, fax, Item(0, 5), ref err, 1, id);
        Assert.Equal("010-9999", faxes.GetFaxInfos(id).Rows[0]["fax_number"]);
        Assert.Equal("体检报告", faxes.GetDateByID(id).Rows[0]["cover_page_name"]);
        fax.Activity_id = id;
        faxes.Delete(fax, ref err, 1);
        Assert.Empty(faxes.GetDateByID(id).Rows);
    }

    [Fact]
    public void A_task_is_saved_with_its_activity()
    {
        var bf = new W_activity_pointer_lstBF();
        var tasks = new W_task_lstBF();
        string err = "";
        var act = Activity(NewId(), DateTime.Now);
        var task = new W_task_lstBE { Category = "整理报告", Percent_complete = 10 };
        int id = bf.InsertActiveAndTaskAndQueue(act, task, Item(NewId(), 6), ref err, 1);
        task.Percent_complete = 60;
        // The task progress goes 10 on insert, 60 through the combined update, then 100 through
        // the task's own UpDate.
        bf.UpdateActiveAndTaskAndQueue(act, task, Item(0, 6), ref err, 1, id);
        Assert.Equal("整理报告", tasks.GetTaskInfos(id).Rows[0]["category"]);
        Assert.Equal(60m, tasks.GetDateByID(id).Rows[0]["percent_complete"]);
        task.Activity_id = id;
        task.Percent_complete = 100;
        tasks.UpDate(task, ref err, 1);
        Assert.Equal(100m, tasks.GetDateByID(id).Rows[0]["percent_complete"]);
        tasks.Delete(task, ref err, 1);
        Assert.Equal("", err);
    }

    [Fact]
    public void Registrations_are_queued_for_the_wechat_sync()
    {
        string reg = NewId().ToString();
        // The registration id is passed as a string and read back from wx_synchronous_data by
        // data_primary_key with its type name.
        new WX_SYNCHRONOUS_DATA_BF().AddTJRegistTask("1", "体检登记", reg);
        Assert.Equal("体检登记", q.GetScalar("select data_type_name from wx_synchronous_data where data_primary_key = '" + reg + "'"));
    }

    // A registration with one combination in each given department; returns its barcode.
    static string Examinee(out int reg, params int[] depas)
    {
        reg = NewId();
        // The barcode is "B" followed by the registration id, which lets a later test rebuild it
        // from the out id alone.
        string barcode = "B" + reg;
        q.execSql("insert into tj_regist(reg_id, barcode) values (" + reg + ", '" + barcode + "')");
        foreach (int depa in depas)
        {
            int com = NewId();
            q.execSql("insert into tc_com(com_id, com_name) values (" + com + ", '项目" + depa + "')");
            // Each combination gets a priority row in its department at level 1 and 60 seconds,
            // reusing the combination id as the row id.
            q.execSql("insert into w_department_power(depa_power_id, depa_id, com_id, level_num, seconds) values (" + com + ", " + depa + ", " + com + ", 1, 60)");
            // The combination is added to the registration unchecked, which is what makes the
            // department need a visit.
            q.execSql("insert into tj_person_meal(person_meal_id, reg_id, com_id) values (" + com + ", " + reg + ", " + com + ")");
        }
        return barcode;
    }

    /// <summary>
    /// Reads a department name back so queue messages, which name departments, can be compared.
    /// </summary>
    static string Name(int depa) { return q.GetScalar("select depa_name from jb_department_lst where depa_id = " + depa); }

    [Fact]
    public void An_examinee_is_queued_through_the_departments()
    {
        var bf = new PaiDuiBF();
        int a = Depa(Unique("内科")), b = Depa(Unique("外科")), special = Depa(Unique("B超"), 1);
        string barcode = Examinee(out int reg, a, b, special);
        // Before ReCreateExamCom, RuDui returns "-3"; after it, RuDui returns the name of the
        // first department.
        Assert.Equal("-3", bf.RuDui(barcode, 1));
        bf.ReCreateExamCom(reg, 1);
        string first = bf.RuDui(barcode, 1);
        // Which of the two regular departments is chosen first is not fixed, so now and other are
        // derived from the returned name.
        int now = first == Name(a) ? a : b, other = now == a ? b : a;
        Assert.Equal(Name(now), first);
        Assert.True(bf.isPaiDui(barcode) && bf.isPaiDui(reg) && bf.isPaiDui(reg, special) && bf.isPaiDui(barcode, special));
        DataTable state = bf.GetPaiduiInfoByBarCode(barcode);
        // Two rows are expected: one for the regular department and one for the special
        // department, which is queued as well.
        Assert.Equal(2, state.Rows.Count);
        Assert.Equal("散户", state.Rows[0]["团体名称"]);
        Assert.Equal(barcode, bf.GetPaiduiStateByDepaIDAndRegID(special, 1).Rows[0]["体检号"]);
        Assert.Equal(barcode, bf.GetPaiduiStateByDepaID(now).Rows[0]["体检号"]);
        Assert.Equal(barcode, bf.GetPaiduiSencondStateNameByDepaID(now).Rows[0]["barcode"]);
        Assert.Equal(2, bf.GetPaiduiState().Select("体检号 = '" + barcode + "'").Length);
        // The tip names the special department and the examinee's place in it, with a space on
        // each side.
        Assert.Equal(" (" + Name(special) + "排在第1位) ", bf.GetSpecailTip(reg));

        // State 3 marks the examinee as called in ("请进"), state 2 with a room name as being
        // examined ("检查中"); state 3 fails for a department where the examinee is not queued.
        Assert.True(bf.AlterKhPaiduiState3(now, reg));
        Assert.Equal(reg, Assert.Single(bf.GetPleaseInRegList(now, "请进")));
        Assert.Equal("请进", bf.GetPaiduiStateNameByDepaID(now).Rows[0]["排队状态"]);
        Assert.True(bf.AlterKhPaiduiState2(special, reg, "2号B超室"));
        Assert.Equal("检查中", bf.GetPaiduiStateNameByDepaID_Specail(special).Rows[0]["排队状态"]);
        Assert.False(bf.AlterKhPaiduiState3(other, reg));

        // Finishing the current department with false sends the examinee to the other one, and
        // ReQueue3 sends them back again.
        Assert.Equal("请您去下一体检科室：" + Name(other), bf.FinishKsShowNext(barcode, 1, now, false));
        Assert.Equal("请您去下一体检科室：" + Name(now), bf.ReQueue3(barcode, now, 1));
        Assert.Equal(1, Convert.ToInt32(bf.GetDepaHasPaidui().Select("depa_id = " + now)[0]["排队人数"]));
        Assert.Equal("", bf.Stop(barcode, 1));
        // Stop returns an empty string once; a second Stop, or a ReQueue3 after stopping, returns
        // the failure text.
        Assert.Equal("终止排队失败", bf.Stop(barcode, 1));
        Assert.False(bf.isPaiDui(barcode));
        Assert.Equal("指定排队失败(-1)", bf.ReQueue3(barcode, now, 1));
    }

    [Fact]
    public void Finishing_the_last_department_ends_the_checkup()
    {
        var bf = new PaiDuiBF();
        int a = Depa(Unique("眼科"));
        string barcode = Examinee(out int reg, a);
        // RuDui_SEVEN is used here without ReCreateExamCom; with one department, finishing it with
        // true ends the checkup and leaves the examinee unqueued.
        bf.RuDui_SEVEN(barcode, 1);
        Assert.False(bf.IsFinishedDepaCom(a, barcode));
        Assert.Single(bf.GetNotCheckedDepa(barcode).Rows);
        Assert.Equal("体检完成", bf.FinishKsShowNext(barcode, 1, a, true));
        Assert.False(bf.isPaiDui(reg));

        // After a pause the department counts as finished; RecoverDepByRegID succeeds once and
        // returns false when nothing is paused.
        Assert.True(bf.PauseDepByRegID(barcode, a));
        Assert.True(bf.IsFinishedDepaCom(a, barcode));
        Assert.True(bf.RecoverDepByRegID(barcode));
        Assert.False(bf.RecoverDepByRegID(barcode));
        q.execSql("update tj_person_meal set is_checked = 1 where reg_id = " + reg);
        // When every combination is checked, RuDui_SEVEN throws fendavioException instead of
        // returning a code.
        Assert.Equal("此客户已体检完可排队科室需要检查的项目！", Assert.Throws<fendavioException>(() => bf.RuDui_SEVEN(barcode, 1)).Message);
        int full = Depa(Unique("耳鼻喉科"));
        // With max_wait_num 1, the first examinee fills the department, so the later ones are
        // refused with the messages below.
        q.execSql("update jb_department_lst set max_wait_num = 1 where depa_id = " + full);
        bf.RuDui_SEVEN(Examinee(out int first, full), 1);
        string second = Examinee(out int reg2, full);
        bf.ReCreateExamCom(reg2, 1);
        Assert.Equal("未完成体检项目未设置处理部门或相关部门已排满！", Assert.Throws<fendavioException>(() => bf.RuDui_SEVEN(second, 1)).Message);
        Assert.Equal("入队失败 (-11002)", Assert.Throws<fendavioException>(() => bf.RuDui_SEVEN(Examinee(out _, full), 1)).Message);
        // A registration with no combinations is refused with its own message.
        Examinee(out int none);
        Assert.Equal("此客户没有需要排队检查的项目,无需进行排队操作！", Assert.Throws<fendavioException>(() => bf.RuDui_SEVEN("B" + none, 1)).Message);
    }

    [Fact]
    public void The_meal_room_waits_for_its_prerequisite_departments()
    {
        var bf = new PaiDuiBF();
        // The meal room keeps a fixed name because the next-department message is checked against
        // it.
        int blood = Depa(Unique("抽血室")), meal = Depa("用餐室");
        string err = "";
        new W_depa_prerequisiteBF().Insert(new W_depa_prerequisiteBE { Depa_id = meal, Prep_depa_id = blood, Created_by = 1 }, ref err, 1);
        string barcode = Examinee(out int reg, blood, meal);
        Assert.True(bf.IsPrepMealAllChecked(barcode));
        bf.RuDui_SEVEN(barcode, 1);
        // The meal room waits for blood, so the examinee's queue row is at blood first and the
        // prerequisite check turns false.
        Assert.Equal(blood, q.GetInt("select depa_id from w_dispose_num_lst where reg_id = " + reg));
        Assert.False(bf.IsPrepMealAllChecked(barcode));
        // Making meal its own prerequisite leaves no department to go to after blood; restoring
        // blood lets the examinee move on to the meal room.
        q.execSql("update w_depa_prerequisite set prep_depa_id = " + meal + " where depa_id = " + meal);
        Assert.Equal("未完成体检项目未设置处理部门或相关部门已排满！", bf.FinishKsShowNext(barcode, 1, blood, false));
        q.execSql("update w_depa_prerequisite set prep_depa_id = " + blood + " where depa_id = " + meal);
        Assert.StartsWith("请您去下一体检科室：用餐室", bf.FinishKsShowNext(barcode, 1, blood, false));
        Assert.True(bf.IsPrepMealAllChecked(barcode));

        // Moving the wait start back one day makes ChuShiHua(1) take the examinee out of the
        // queue.
        q.execSql("update w_dispose_num_lst set start_wait_time = sysdate - interval '1' day where reg_id = " + reg);
        bf.ChuShiHua(1);
        Assert.False(bf.isPaiDui(reg));
    }

    [Fact]
    public void Queueing_is_switched_by_its_system_parameter()
    {
        // The setting is saved by its code and read by its id.
        var bf = new PaiDuiBF();
        // Turning the parameter off last means later queue tests do not depend on it staying on.
        new Query_sys_para_lstBF().SET_PaiD_IsStartupPaiDui(true, 1);
        Assert.True(bf.usePaidui());
        new Query_sys_para_lstBF().SET_PaiD_IsStartupPaiDui(false, 1);
        Assert.False(bf.usePaidui());
    }

    [Fact]
    public void The_queue_web_api_queues_calls_and_sends_examinees_on()
    {
        // The API base address comes from the QueueWebApi app setting, and the local
        // QueueApiServer listens there with two departments until the using block ends.
        string api = System.Configuration.ConfigurationManager.AppSettings["QueueWebApi"];
        var bf = new PaiDuiBF();
        using (new WebApi.QueueApiServer(api, new System.Collections.Generic.Dictionary<int, string> { { 1, "内科" }, { 2, "外科" } }))
        {
            Assert.Equal(2, bf.GetAllNamesAndID_API(api).data.Rows.Count);
            pdResult joined = bf.JoinApi(api, "X1");
            // X1 is sent to 内科 and X2 to 外科; joining X1 again reports "已在排队中".
            Assert.Equal("请您去下一体检科室：内科", joined.message);
            Assert.Equal("请您去下一体检科室：外科", bf.JoinApi(api, "X2").message);
            Assert.Equal("已在排队中", bf.JoinApi(api, "X1").message);
            Assert.True(bf.IsqueueApi(api, "X1").success);
            Assert.Equal("内科排在第1位", bf.getmessageApi(api, "X1").message);

            // CallNext returns the called barcode in message, and a second call with nobody left
            // fails.
            Assert.Equal("X1", bf.CallNext_API(api, new callnextBE { depa_id = 1 }).message);
            Assert.False(bf.CallNext_API(api, new callnextBE { depa_id = 1 }).success);
            Assert.True(bf.AlterKhPaiduiState3Api(api, new pdBarcodeDepa { barcode = "X1", depa_id = 1 }).success);
            Assert.Equal("检查中", bf.GetDepartmentPdState_API(api, 1).data.Rows[0]["status"]);

            Assert.Equal("请您去下一体检科室：外科", bf.SaveAndGotoNextKs(api, new pdReqeustNext { barcode = "X1", depa_id = 1 }).message);
            // After 内科, X1 goes to 外科 behind X2 at place 2, and finishing 外科 completes the
            // checkup.
            Assert.Equal("外科排在第2位", bf.getmessageApi(api, "X1").message);
            Assert.Equal("体检完成", bf.SaveAndGotoNextKs(api, new pdReqeustNext { barcode = "X1", depa_id = 2 }).message);
            Assert.True(bf.StopqueueApi(api, "X2").success);
            Assert.False(bf.IsqueueApi(api, "X2").success);
        }
        // With the server stopped, JoinApi reports failure in the result, code "-200", instead of
        // throwing.
        pdResult down = bf.JoinApi(api, "X3");
        Assert.Equal("-200", down.code);
        Assert.False(down.success);
    }

    [Fact]
    public void Asking_the_web_api_whether_an_examinee_queues_leaves_the_queue_as_it_is()
    {
        string api = System.Configuration.ConfigurationManager.AppSettings["QueueWebApi"];
        var bf = new PaiDuiBF();
        using (new WebApi.QueueApiServer(api, new System.Collections.Generic.Dictionary<int, string> { { 1, "内科" } }))
        {
            bf.JoinApi(api, "Y1");
            // Only the check is made here, and the status must stay "等待".
            Assert.True(bf.isPaiDui_API(api, new pdBarcodeDepa { barcode = "Y1", depa_id = 1 }).success);
            Assert.Equal("等待", bf.GetDepartmentPdState_API(api, 1).data.Rows[0]["status"]);
        }
    }
}
