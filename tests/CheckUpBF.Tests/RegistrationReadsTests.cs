/*
 * Tests the front-desk query and registration methods of the business classes against a live
 * database. Each test first writes its own rows with raw SQL through QueryBF.execSql, keyed by ids
 * from Ids.Draw. It then calls one or more business methods and asserts on named columns of the
 * DataTable or value they return. The helpers build fixtures in dependency order: a client and its
 * info row, then a registration of that client, then combos of a combo type, person-meal items
 * linking registration to combo, and barcode groups linking a combo to a registration. Some tests
 * write through the business layer and read back with plain SQL, and one runs inside
 * InterfacesTests.WithHis to check the hospital interface's records.
 */
using System;
using System.Data;
using System.Linq;
using CheckUpBE;
using CheckUpBF;
using CheckUpBE.GL;
using CheckUpInterFace;
using Xunit;

/// <summary>
/// No setup or cleanup runs between tests, so each test seeds what it reads. Where a method reads a
/// whole table and not one key, the assertion uses Contains or DoesNotContain, so rows left by
/// other tests can't break it.
/// </summary>
public class RegistrationReadsTests
{
    /// <summary>
    /// The upper bound stays far enough below int.MaxValue (2147483647) that offsets such as ks + 4
    /// in the place-order test still fit in an int.
    /// </summary>
    static int NewId() { return Ids.Draw(100000, 1999900000); }
    /// <summary>
    /// A fresh QueryBF is built for each statement. Rows written here are read by later calls and
    /// by the business classes, which is why the helpers must run parent rows before child rows.
    /// </summary>
    static void Exec(string sql) { new QueryBF().execSql(sql); }

    // A client born 30 years ago, of a new client class.
    static int NewClient(string name, int classId = 0)
    {
        // The same cid keys both kh_client and kh_client_info, and the code 'C' + cid is what
        // later tests filter on as 客户编号.
        int cid = NewId();
        // add_months(sysdate, -361) sets a birthday 30 years and one month back. sex_id 1 is read
        // back as sex_id in the check-in count test. The pym 'ZS' is shared by every client made
        // here, so the pym search test overwrites it with a unique value first.
        Exec("insert into kh_client(cid, ccode, name, pym, sex_id, birthday, client_class_id, create_time) values (" + cid + ", 'C" + cid + "', '" + name + "', 'ZS', 1, add_months(sysdate, -361), " + classId + ", sysdate)");
        // The info row holds the group link (group_id, set later by update) and the identity card
        // 'ID' + cid, which the hospital test passes to the hospital interface as the card.
        Exec("insert into kh_client_info(cid, address, identity_card, score) values (" + cid + ", '长街1号', 'ID" + cid + "', 0)");
        return cid;
    }

    // A registration of the client, written as the front desk's procedures write it.
    static int NewReg(int cid, int checkState, string extra = "", string extraValues = "")
    {
        // Each registration gets its own id, and its barcode is 'B' + regId, so tests can find a
        // registration by "B" + regId.
        int regId = NewId();
        // extra and extraValues are spliced in just before the closing parentheses. Each must
        // start with a comma, and they must name columns and values in the same order, e.g. ",
        // card_code" with ", 'K123'". Several tests assert clerk_code 'Y1', the clerk name and
        // meal_name as written here.
        Exec("insert into tj_regist(reg_id, cid, barcode, check_state_id, trade_type_id, guide_b_state_id, check_times, reg_age, meal_name, clerk_code, clerk_name, create_by, create_time" + extra +
             ") values (" + regId + ", " + cid + ", 'B" + regId + "', " + checkState + ", 1, 1, 1, 30, '入职套餐', 'Y1', '王业务', 1, sysdate" + extraValues + ")");
        return regId;
    }

    static int NewCom(string name, decimal price, int typeId)
    {
        // price goes into both com_price and pay_price, and m_price is price - 1. For example,
        // NewCom with 60 stores m_price 59, which the package test reads back as com_m_price.
        int id = NewId();
        // is_barcodeprint is written as 1, and the package test reads that value back for the
        // package's combo.
        Exec("insert into tc_com(com_id, com_type_id, com_name, com_price, pay_price, discount, m_price, is_show, applysex, use_state_id, is_barcodeprint, place, pym) values (" +
             id + ", " + typeId + ", '" + name + "', " + price + ", " + price + ", 1, " + (price - 1) + ", 1, 3, 1, 1, 1, 'X')");
        return id;
    }

    static int NewComType()
    {
        int id = NewId();
        // The type name is '类' + id, so a test can predict com_type_name from the id alone.
        Exec("insert into tc_com_type(com_type_id, com_type_name, place) values (" + id + ", '类" + id + "', 1)");
        return id;
    }

    static void AddItem(int regId, int comId, int isChecked = 0, string memo = null)
    {
        // Every item gets meal_id 7 and price and pay_price 50, whatever the combo's own price.
        // The history test reads 7 back as 套餐Id. A null memo becomes SQL null; any other memo is
        // quoted, as with "+" for an added item in the barcode test.
        Exec("insert into tj_person_meal(person_meal_id, reg_id, com_id, meal_id, price, pay_price, is_checked, memo) values (" + NewId() + ", " + regId + ", " + comId + ", 7, 50, 50, " + isChecked + ", " + (memo == null ? "null" : "'" + memo + "'") + ")");
    }

    // A blood-draw barcode group holding the combo, with the registration's barcode of it.
    static int NewBarGroup(int comId, int regId, out int regBarGrId)
    {
        // grId doubles as the group's bar_gr_type_id, and a type row with the same id is inserted
        // next, so each group has its own type. The barcode test later repoints one group to a
        // shared type.
        int grId = NewId();
        Exec("insert into cx_bar_group(bar_gr_id, bar_gr_name, bar_gr_type_id, place) values (" + grId + ", '血管" + grId + "', " + grId + ", 1)");
        Exec("insert into cx_bar_gr_type(bar_gr_type_id, bar_gr_type_name) values (" + grId + ", '类" + grId + "')");
        // This row puts the combo in the group. A test can add more combos to the same group with
        // further cx_bar_gr_com rows, as the undone-draws test does.
        Exec("insert into cx_bar_gr_com(bar_gr_com_id, bar_gr_id, com_id) values (" + NewId() + ", " + grId + ", " + comId + ")");
        // regBarGrId is the registration's own barcode row for the group. It is returned through
        // out because tests compare it with 条码号, REG_BAR_GR_ID and reg_bar_gr_id.
        regBarGrId = NewId();
        Exec("insert into cx_reg_bar_group(reg_bar_gr_id, reg_id, bar_gr_id, create_time) values (" + regBarGrId + ", " + regId + ", " + grId + ", sysdate)");
        return grId;
    }

    [Fact]
    public void A_clients_history_card_and_payments_are_read()
    {
        // The class type and client class are created first, so the client row can name the class
        // and the history reads can join through to both names.
        var bf = new QianTaiBF();
        int typeId = NewId(), classId = NewId();
        Exec("insert into ka_client_class_type(client_class_type_id, client_class_type_name) values (" + typeId + ", '贵宾')");
        Exec("insert into ka_client_class(client_class_id, client_class_type_id, class_name) values (" + classId + ", " + typeId + ", '金卡')");
        int cid = NewClient("李四", classId);
        string card = "K" + NewId();
        // The card code is stored only on the registration and on ka_card. GetKaClentCardHistory
        // has to find the card by cid through the registration.
        int regId = NewReg(cid, 23, ", card_code", ", '" + card + "'");
        Exec("insert into ka_card(card_id, card_code, card_state) values (" + NewId() + ", '" + card + "', 2)");
        int payId = NewId();
        // should_pay 120 and has_pay 100 differ, so the should_pay assertion shows which column
        // the history returns. create_by 1 is the worker the tests expect to read back as 系统管理员.
        Exec("insert into sf_check_pay(check_pay_id, reg_id, cid, pay_type_id, should_pay, has_pay, use_state_id, create_by) values (" + payId + ", " + regId + ", " + cid + ", 1, 120, 100, 1, 1)");

        DataRow h = bf.GetClientHistory(cid).Rows[0];
        Assert.Equal("李四", h["name"]);
        Assert.Equal("金卡", h["class_name"]);
        Assert.Equal("贵宾", h["client_class_type_name"]);
        Assert.Equal("长街1号", h["address"]);
        Assert.Equal("金卡", bf.GetClientClassHistory(cid).Rows[0]["class_name"]);

        DataTable pays = bf.GetSfCheckPayHistory(cid);
        Assert.Single(pays.Rows);
        Assert.Equal(120m, pays.Rows[0]["should_pay"]);
        Assert.Equal("系统管理员", pays.Rows[0]["create_by_name"]);

        DataRow k = bf.GetKaClentCardHistory(cid).Rows[0];
        Assert.Equal(card, k["会员卡号"]);
        Assert.Equal(2m, Convert.ToDecimal(k["使用状态"]));
        // The card code is passed without its leading 'K', and the test still expects this client
        // back with its class name as 客户等级.
        DataRow c = bf.GetClentByCardCode(card.Substring(1)).Rows[0];
        Assert.Equal(cid, Convert.ToInt32(c["客户ID"]));
        Assert.Equal("金卡", c["客户等级"]);
    }

    [Fact]
    public void A_client_is_found_with_its_group_and_in_the_member_card_list()
    {
        var bf = new QianTaiBF();
        int groupId = NewId();
        Exec("insert into tt_groups(group_id, group_name, father) values (" + groupId + ", '团" + groupId + "', 0)");
        int cid = NewClient("卡" + groupId);
        // A pym unique to this test makes GetClentByPym return this client's row first, and not
        // one of the many clients with the shared 'ZS'.
        Exec("update kh_client set pym = 'PY" + groupId + "' where cid = " + cid);
        Exec("update kh_client_info set group_id = " + groupId + " where cid = " + cid);
        string card = "K" + NewId();
        NewReg(cid, 23, ", card_code", ", '" + card + "'");
        Assert.Equal("团" + groupId, bf.GetGroupByCid(cid).Rows[0]["group_name"]);
        Assert.Equal("团" + groupId, bf.GetClentByPym("PY" + groupId).Rows[0]["团体"]);
        // The search value is the client's unique name, so the first row is this client's. Its
        // 会员卡号 comes from the card_code on the registration.
        DataRow m = bf.GetRegInfoBycloNameQTSH_YL("name", "卡" + groupId, 0, 4, 2, false).Rows[0];
        Assert.Equal(card, m["会员卡号"]);
        Assert.Equal(cid, Convert.ToInt32(m["客户ID"]));
    }

    [Fact]
    public void A_groups_registrations_arranged_for_today_are_listed()
    {
        int groupId = NewId(), arrangeId = NewId();
        Exec("insert into tt_groups(group_id, group_name, father) values (" + groupId + ", '团" + groupId + "', 0)");
        // The arrangement spans from today's midnight to tomorrow's, so a registration linked to
        // it counts as arranged for today.
        Exec("insert into tj_arrange(arrange_id, state_time, end_time) values (" + arrangeId + ", trunc(sysdate), trunc(sysdate) + interval 1 day)");
        int cid = NewClient("卫二");
        Exec("update kh_client_info set group_id = " + groupId + " where cid = " + cid);
        int regId = NewReg(cid, 23, ", arrange_id", ", " + arrangeId);
        // A second registration of the same client and group has no arrange_id. The Single
        // assertion shows it is left out of the list.
        NewReg(cid, 23);
        DataTable t = new QianTaiBF().GetTodayPJFWSH(groupId);
        Assert.Single(t.Rows);
        // 预约单号 holds the registration's barcode, not its id.
        Assert.Equal("B" + regId, t.Rows[0]["预约单号"]);
    }

    [Fact]
    public void A_clients_bookings_registrations_and_visits_are_listed()
    {
        var bf = new QianTaiBF();
        int cid = NewClient("王五");
        // Only the state differs between the two registrations. The booking list returns the
        // state-22 row, while GetRegisterListByCid counts both.
        int booked = NewReg(cid, 22);
        int registered = NewReg(cid, 23);
        Assert.Equal(booked, Convert.ToInt32(bf.GetBookingListByCid(cid).Rows[0]["登记号"]));
        DataRow b = bf.GetBookingListByBarCode("B" + booked).Rows[0];
        Assert.Equal("Y1", b["业务员编码"]);
        Assert.Equal(2, bf.GetRegisterListByCid(cid).Rows.Count);
        // The column named 体检ID returns the check state, 23 here, not the registration id.
        Assert.Equal(23m, Convert.ToDecimal(bf.GetRegisterListByBarCode("B" + registered).Rows[0]["体检ID"]));
        Assert.Equal("王业务", bf.GetRegByCid(cid).Rows[0]["clerk_name"]);

        // A routine item's result, with the date the check-up was done.
        int ks = NewId(), item = NewId();
        // The department row has father 0, and the item row points to it as father.
        // GetChangGuiItemDate reports the department's name as 科室.
        Exec("insert into xm_item(item_id, item_name, father, place) values (" + ks + ", '内科', 0, 1)");
        Exec("insert into xm_item(item_id, item_name, father, place) values (" + item + ", '血压', " + ks + ", 1)");
        Exec("insert into xm_item_node_type(xm_item_node_type_id, item_id, note_meaning_type_id) values (" + NewId() + ", " + item + ", 2)");
        Exec("insert into tj_check_item(check_item_id, reg_id, item_id, check_rusult, is_checked) values (" + NewId() + ", " + registered + ", " + item + ", '120/80', 1)");
        // The tj_reg_time row with check state 3 supplies the date. The test expects it formatted
        // as yyyy-mm-dd text in 体检日期.
        Exec("insert into tj_reg_time(reg_time_id, reg_id, create_by, check_state_id, time) values (" + NewId() + ", " + registered + ", 1, 3, to_date('2026-03-05', 'yyyy-mm-dd'))");
        DataRow r = bf.GetChangGuiItemDate(cid).Rows[0];
        Assert.Equal("120/80", r["检查结果"]);
        Assert.Equal("2026-03-05", r["体检日期"]);
        Assert.Equal("内科", r["科室"]);
    }

    [Fact]
    public void A_registrations_questionnaire_and_undone_draws_are_read()
    {
        var bf = new QianTaiBF();
        int cid = NewClient("赵六");
        int regId = NewReg(cid, 23);
        int qst = NewId(), mdl = NewId();
        // The answer reaches its question only through the result model row, so the three inserts
        // go item, model, then answer. The read returns names from the item and the model and the
        // free text from the answer.
        Exec("insert into wj_qst_item(qst_item_id, qst_item_name) values (" + qst + ", '吸烟')");
        Exec("insert into wj_qst_item_result_mdl(qst_item_result_mdl_id, qst_item_id, result_name, result_value) values (" + mdl + ", " + qst + ", '是', '1')");
        Exec("insert into wj_check_question_info(check_question_info_id, reg_id, qst_item_result_mdl_id, question_result, create_by) values (" + NewId() + ", " + regId + ", " + mdl + ", '每天', 1)");
        DataRow q = bf.GetCheckQuestionByRegId(regId).Rows[0];
        Assert.Equal("吸烟", q["item_name"]);
        Assert.Equal("是", q["result_name"]);
        Assert.Equal("每天", q["question_result"]);

        int type = NewComType();
        int blood = NewCom("血常规", 20, type), liver = NewCom("肝功", 30, type);
        // The blood combo is marked checked and the liver combo unchecked, so only the liver combo
        // is expected as not yet done.
        AddItem(regId, blood, 1);
        AddItem(regId, liver, 0);
        int regBarGrId;
        int grId = NewBarGroup(blood, regId, out regBarGrId);
        // Putting the liver combo into the same barcode group is what makes 检验已接收 name the checked
        // blood combo and 条码号 carry the group's registration barcode id.
        Exec("insert into cx_bar_gr_com(bar_gr_com_id, bar_gr_id, com_id) values (" + NewId() + ", " + grId + ", " + liver + ")");
        // The filter is a SQL fragment beginning with " and ", appended to the method's own query
        // text.
        DataRow w = bf.GetNotCheckComByRegID(" and reg_id = " + regId).Rows[0];
        Assert.Equal("肝功", w["项目名称"]);
        Assert.Equal("血常规", w["检验已接收"]);
        Assert.Equal(regBarGrId, Convert.ToInt32(w["条码号"]));
    }

    [Fact]
    public void The_group_account_check_list_shows_an_unaudited_registration()
    {
        int groupId = NewId(), batchId = NewId();
        Exec("insert into tt_groups(group_id, group_name, father) values (" + groupId + ", '团" + groupId + "', 0)");
        Exec("insert into tt_gr_batch(gr_batch_id, group_id, grbatch) values (" + batchId + ", " + groupId + ", '1')");
        int regId = NewReg(NewClient("钱七"), 23);
        // The registration enters the group's batch only through this link row. The pay row gives
        // the 88 read as 收费价格.
        Exec("insert into tt_gr_batchl_reg(gr_batch_id, reg_id) values (" + batchId + ", " + regId + ")");
        Exec("insert into sf_check_pay(check_pay_id, reg_id, pay_type_id, should_pay, create_by) values (" + NewId() + ", " + regId + ", 1, 88, 1)");
        DataTable t = new QianTaiBF().GetAllInfoByWeiSh(" and 登记id = " + regId);
        Assert.Single(t.Rows);
        Assert.Equal(88m, t.Rows[0]["收费价格"]);
        Assert.Equal("未回收", t.Rows[0]["指引单状态"]);
        // GuideBackBF.Back takes the barcode, and after it returns true the same row reads 已回收.
        // Even so, GetAllInfoByYiSh returns no row for the registration.
        Assert.True(new GuideBackBF().Back("B" + regId, 1, 2));
        Assert.Equal("已回收", new QianTaiBF().GetAllInfoByWeiSh(" and 登记id = " + regId).Rows[0]["指引单状态"]);
        Assert.Empty(new QianTaiBF().GetAllInfoByYiSh(" and 登记id = " + regId).Rows);
    }

    [Fact]
    public void A_group_batchs_items_are_counted_by_pay_type()
    {
        var bf = new Tj_Query_QT();
        int groupId = NewId(), batchId = NewId();
        Exec("insert into tt_groups(group_id, group_name, father) values (" + groupId + ", '团" + groupId + "', 0)");
        Exec("insert into tt_gr_batch(gr_batch_id, group_id, grbatch) values (" + batchId + ", " + groupId + ", '3')");
        int payId = NewId(), payType = NewId();
        Exec("insert into sf_pay_type(pay_type_id, pay_type_name) values (" + payType + ", '单位付" + payType + "')");
        // The registration's check_pay_id points to a pay row of a freshly named pay type, which
        // is how PAY_TYPE_NAME reaches the count.
        int regId = NewReg(NewClient("孙八"), 23, ", check_pay_id", ", " + payId);
        Exec("insert into sf_check_pay(check_pay_id, reg_id, pay_type_id, should_pay, create_by) values (" + payId + ", " + regId + ", " + payType + ", 50, 1)");
        Exec("insert into tt_gr_batchl_reg(gr_batch_id, reg_id) values (" + batchId + ", " + regId + ")");
        AddItem(regId, NewCom("心电图", 50, NewComType()));
        DataRow c = bf.GetGroupItemCount(groupId, batchId).Rows[0];
        Assert.Equal("心电图", c["com_name"]);
        Assert.Equal("单位付" + payType, c["PAY_TYPE_NAME"]);
        // The detail count is called with 3, the batch's grbatch text, while the count above takes
        // batchId.
        DataRow d = bf.GetGroupItemDetailCount(groupId, 3).Rows[0];
        Assert.Equal("孙八", d["姓名"]);
        Assert.Equal(50m, d["收费项目价格"]);
    }

    [Fact]
    public void Check_ins_are_listed_with_each_clients_count()
    {
        var bf = new Tj_Query_QT();
        int cid = NewClient("周九");
        int batchId = NewId();
        int first = NewReg(cid, 23), second = NewReg(cid, 23);
        foreach (int reg in new[] { first, second })
            Exec("insert into tj_check_in(tj_check_in_id, reg_id, barcode, check_in_date) values (" + NewId() + ", " + reg + ", 'B" + reg + "', sysdate)");
        // Only the second registration is linked to batchId, and no tt_gr_batch row is made for
        // it. The per-batch list is expected to return that one registration.
        Exec("insert into tt_gr_batchl_reg(gr_batch_id, reg_id) values (" + batchId + ", " + second + ")");
        DataTable all = bf.GetMulitTjCountList(" and 客户编号 = 'C" + cid + "'");
        Assert.Equal(2, all.Rows.Count);
        Assert.Equal(2, Convert.ToInt32(all.Rows[0]["体检次数"]));
        Assert.Equal(1, Convert.ToInt32(all.Rows[0]["sex_id"]));
        DataTable pici = bf.GetMulitTjCountList_Pici(" and 客户编号 = 'C" + cid + "'", batchId.ToString());
        Assert.Single(pici.Rows);
        Assert.Equal(second, Convert.ToInt32(pici.Rows[0]["Reg_Id"]));
        Assert.Equal(2, bf.GetMulitCheckList(" and cid = " + cid).Rows.Count);
    }

    [Fact]
    public void Registrations_reaching_a_state_in_a_date_range_are_listed_with_their_group()
    {
        int groupId = NewId();
        Exec("insert into tt_groups(group_id, group_name, father) values (" + groupId + ", '团" + groupId + "', 0)");
        int cid = NewClient("褚一");
        Exec("update kh_client_info set group_id = " + groupId + " where cid = " + cid);
        int regId = NewReg(cid, 23);
        // A fresh id serves as the check state, so only this test's tj_reg_time row carries it.
        int state = NewId();
        Exec("insert into tj_reg_time(reg_time_id, reg_id, create_by, check_state_id, time) values (" + NewId() + ", " + regId + ", 1, " + state + ", to_date('2026-04-02 10:00', 'yyyy-mm-dd hh24:mi'))");
        var bf = new Tj_Query_QT();
        // The row is stamped at 10:00 on the range's end day and is expected to be found, while a
        // later range returns nothing. 操作人员 resolves create_by 1 to a name.
        DataRow r = bf.GetTJInfoByCheckState(state, "2026-04-01", "2026-04-02").Rows[0];
        Assert.Equal("团" + groupId, r["团体名称"]);
        Assert.Equal("系统管理员", r["操作人员"]);
        Assert.Empty(bf.GetTJInfoByCheckState(state, "2026-04-03", "2026-04-04").Rows);
    }

    [Fact]
    public void Main_check_arrangements_and_an_illness_by_its_conclusion_are_read()
    {
        var bf = new Tj_Query_QT();
        int id = NewId();
        Exec("insert into tj_m_arrange(m_arrange_id, worker_id, memo) values (" + id + ", 1, '上午')");
        Assert.Equal("系统管理员", bf.GetTj_M_ArrangeByID(id).Rows[0]["worker_name"]);
        // GetTj_M_Arrange reads every arrangement, so the test only asks that its own id is among
        // them.
        Assert.Contains(bf.GetTj_M_Arrange().Rows.Cast<DataRow>(), r => Convert.ToInt32(r["m_arrange_id"]) == id);
        int ill = NewId();
        // The conclusion text ends in the illness id, so the lookup matches this test's detail row
        // alone.
        string detail = "血压偏高" + ill;
        Exec("insert into report_m_iils(report_m_iils_id, ills_name) values (" + ill + ", '高血压')");
        Exec("insert into report_m_iils_detial(report_m_iils_detial_id, detial_name, report_m_iils_id) values (" + NewId() + ", '" + detail + "', " + ill + ")");
        Assert.Equal("高血压", bf.GetIllNameByKsxj(detail));
        // A conclusion with no detail row is expected to return an empty string, not throw.
        Assert.Equal("", bf.GetIllNameByKsxj("无此小结" + ill));
    }

    [Fact]
    public void Main_checks_waiting_and_a_persons_stations_are_read()
    {
        var bf = new Tj_finish_confirmBF();
        int regId = NewReg(NewClient("吴十"), 23);
        // The main check row with state 1 and create_by 1 is what GetStarMainCheck lists, joined
        // to the client's name and the creator's name.
        Exec("insert into zj_main_check(mc_id, reg_id, create_by, main_check_state_id) values (" + NewId() + ", " + regId + ", 1, 1)");
        DataRow m = bf.GetStarMainCheck(" and reg_id = " + regId).Rows[0];
        Assert.Equal("吴十", m["name"]);
        Assert.Equal("系统管理员", m["create_by_name"]);

        int ks = NewId(), item = NewId(), type = NewComType();
        int com = NewCom("B超", 80, type), com2 = NewCom("眼科", 10, type);
        Exec("insert into xm_item(item_id, item_name, father, window_place) values (" + ks + ", '影像', 0, 5)");
        Exec("insert into xm_item(item_id, item_name, father, window_place) values (" + item + ", '肝胆', " + ks + ", 2)");
        // Only the B超 combo gets an item through tc_com_detail. The eye combo has none, yet both
        // of the registration's combos are listed.
        Exec("insert into tc_com_detail(com_id, item_id) values (" + com + ", " + item + ")");
        AddItem(regId, com, 1);
        AddItem(regId, com2, 0);
        DataTable s = bf.GetPersonComState(regId);
        Assert.Equal(2, s.Rows.Count);
        Assert.Equal("B超", s.Rows[s.Rows.Count - 1]["com_name"]);
        // The test expects the checked combo as the last row, with its is_checked shown as 已检.
        Assert.Equal("已检", s.Rows[s.Rows.Count - 1]["is_checked_china"]);
    }

    [Fact]
    public void The_stations_and_items_a_checked_in_person_waits_for_are_listed_in_place_order()
    {
        var bf = new Tj_finish_confirmBF();
        // Check state 2 is used here. ks, ks + 1 and so on up to ks + 4 act as ids for the item,
        // node type, detail and check item rows.
        int regId = NewReg(NewClient("郑一"), 2), ks = NewId(), type = NewComType();
        int[] com = { NewCom("B超", 80, type), NewCom("内科", 10, type) };
        // Two departments with window_place 1 and 2, each with child items. Under 影像, 双肾 has place
        // 2 and 肝胆 place 1, and 血压 sits under 内科.
        Exec("insert into xm_item(item_id, item_name, father, window_place, place) values (" + ks + ", '影像', 0, 1, 1), (" + (ks + 1) + ", '内科', 0, 2, 1), ("
            + (ks + 2) + ", '双肾', " + ks + ", 0, 2), (" + (ks + 3) + ", '肝胆', " + ks + ", 0, 1), (" + (ks + 4) + ", '血压', " + (ks + 1) + ", 0, 1)");
        for (int i = 0; i < 5; i++)
            Exec("insert into xm_item_node_type(xm_item_node_type_id, item_id, note_meaning_type_id) values (" + (ks + i) + ", " + (ks + i) + ", 1)");
        // The loop covers the three child items, i = 2 to 4. com[i / 4] maps i = 2 and 3 to com[0]
        // (B超) and i = 4 to com[1] (内科), and every check item is left unchecked.
        for (int i = 2; i < 5; i++)
        {
            Exec("insert into tc_com_detail(com_detail_id, com_id, item_id) values (" + (ks + i) + ", " + com[i / 4] + ", " + (ks + i) + ")");
            Exec("insert into tj_check_item(check_item_id, reg_id, item_id, is_checked) values (" + (ks + i) + ", " + regId + ", " + (ks + i) + ", 0)");
        }
        AddItem(regId, com[0]);
        AddItem(regId, com[1]);
        DataRow w = bf.GetWjKsAndWjXm(regId).Rows[0];
        // The expected text lists 肝胆 before 双肾 by place within 影像, joins a department's items with
        // ';', and joins departments with ',' in window_place order.
        Assert.Equal("肝胆;双肾,血压", w["djxm"]);
        Assert.Equal("影像:未检,内科:未检", w["djks"]);
        // The check-in row is added before the finish-confirm read, which is expected to list the
        // same waiting items under 待检项目.
        Exec("insert into tj_check_in(tj_check_in_id, reg_id, check_in_date) values (" + regId + ", " + regId + ", sysdate)");
        Assert.Equal("肝胆;双肾,血压", bf.GetCheckFinishConfiromDataTable(" and t.reg_id = " + regId).Rows[0]["待检项目"]);
    }

    [Fact]
    public void A_clients_discount_comes_from_its_class()
    {
        var bf = new RegBF();
        int classId = NewId(), typeId = NewId();
        Exec("insert into ka_client_discount_type(client_discount_type_id, client_discount_type_name, discount) values (" + typeId + ", '九折', 0.9)");
        // The class gets its discount only through this link to the 0.9 discount type. A client of
        // class 0, as NewClient makes, has no such link.
        Exec("insert into ka_client_class_disc(client_class_disc_id, client_discount_type_id, client_class_id) values (" + NewId() + ", " + typeId + ", " + classId + ")");
        // Opened at the front desk, with no score yet.
        string code = "K" + classId, err = "";
        // OpenAcount creates the client with the class and returns its cid. code and err are
        // passed by ref.
        int cid = new QianTaiBF().OpenAcount(new Kh_clientBE { Name = "郑一", Birthday = new DateTime(1990, 1, 1), Sex_id = 1, Client_class_id = classId, Client_use_state_id = 1, Create_by = 1 }, new Kh_client_infoBE(), ref code, ref err, 1, "");
        Assert.Equal(0.9, bf.GetClassDiscountByCid(cid), 3);
        Assert.Equal(1.0, bf.getScoreDiscountByCid(cid), 3);
        // The score discount is 1.0 for a new account, so the combined discount equals the class
        // discount, 0.9 here.
        Assert.Equal(0.9, bf.GetDiscountByCid(cid), 3);
        Assert.Equal(1.0, bf.GetClassDiscountByCid(NewClient("郑二")), 3);
    }

    [Fact]
    public void Combos_in_and_out_of_a_package_are_listed()
    {
        var bf = new RegBF();
        int type = NewComType();
        int inMeal = NewCom("血脂", 40, type), outMeal = NewCom("胸片", 60, type);
        int mealId = NewId();
        Exec("insert into tc_meal(meal_id, meal_name, price) values (" + mealId + ", '套" + mealId + "', 40)");
        Exec("insert into tc_meal_com(meal_com_id, meal_id, com_id) values (" + NewId() + ", " + mealId + ", " + inMeal + ")");
        int regBarGrId;
        // Linking the packaged combo to a barcode group on some registration is what makes
        // GetComByMealID report IsInBarGroup 1 for it.
        NewBarGroup(inMeal, NewReg(NewClient("冯三"), 23), out regBarGrId);

        DataTable all = bf.GetAllMealCom(mealId, 1);
        Assert.Contains(all.Rows.Cast<DataRow>(), r => Convert.ToInt32(r["com_id"]) == inMeal && Convert.ToInt32(r["COM_TYPE_ID"]) == type);
        Assert.Contains(all.Rows.Cast<DataRow>(), r => Convert.ToInt32(r["com_id"]) == outMeal);
        // The selected combo ids are passed as a text list. The combo named there is expected to
        // be left out.
        Assert.DoesNotContain(bf.GetNoSelectAllMealCom(mealId, 1, inMeal.ToString()).Rows.Cast<DataRow>(), r => Convert.ToInt32(r["com_id"]) == inMeal);
        Assert.Contains("COM_TYPE_ID", bf.GetComMeal().Columns.Cast<DataColumn>().Select(c => c.ColumnName.ToUpper()));
        DataRow sel = bf.GetComByMealID(mealId).Rows[0];
        Assert.Equal(inMeal, Convert.ToInt32(sel["com_id"]));
        Assert.Equal(1, Convert.ToInt32(sel["IsInBarGroup"]));
        Assert.Equal(1, Convert.ToInt32(sel["is_barcodeprint"]));
        DataTable notIn = bf.GetComNotInMealID(mealId, 1);
        Assert.DoesNotContain(notIn.Rows.Cast<DataRow>(), r => Convert.ToInt32(r["com_id"]) == inMeal);
        // com_m_price 59 is the 60 combo price minus 1, as NewCom stores m_price.
        Assert.Equal(59m, notIn.Rows.Cast<DataRow>().First(r => Convert.ToInt32(r["com_id"]) == outMeal)["com_m_price"]);

        int regId = NewReg(NewClient("冯四"), 23);
        AddItem(regId, inMeal);
        // Once the combo is on the registration, both lists drawn for the registration exclude it,
        // while the combo not on it still appears in GetComNotChoice.
        Assert.DoesNotContain(bf.Getperson_mealComNotInMealID(1, regId).Rows.Cast<DataRow>(), r => Convert.ToInt32(r["com_id"]) == inMeal);
        DataTable choice = bf.GetComNotChoice(regId);
        Assert.DoesNotContain(choice.Rows.Cast<DataRow>(), r => Convert.ToInt32(r["com_id"]) == inMeal);
        Assert.Contains(choice.Rows.Cast<DataRow>(), r => Convert.ToInt32(r["com_id"]) == outMeal);
        Assert.Equal("类" + type, bf.GetNoSelectComByAddSub(regId, 1, "").Rows.Cast<DataRow>().Single(r => Convert.ToInt32(r["com_id"]) == inMeal)["com_type_name"]);
    }

    [Fact]
    public void A_registrations_items_history_and_group_are_read()
    {
        var bf = new RegBF();
        int cid = NewClient("陈五");
        // price_type is set only through the extra columns. getBookOrRegPriceType returns it, and
        // returns an empty string for an id with no registration.
        int regId = NewReg(cid, 23, ", price_type", ", '会员价'");
        int type = NewComType();
        int com = NewCom("尿常规", 15, type);
        AddItem(regId, com);
        int regBarGrId;
        int grId = NewBarGroup(com, regId, out regBarGrId);
        DataRow p = bf.GetPerson_MealByBarCode("B" + regId).Rows[0];
        Assert.Equal(grId, Convert.ToInt32(p["BAR_GR_ID"]));
        Assert.True(bf.GetIsHasPerson_MealByReg_id(regId.ToString()));
        Assert.Equal("会员价", bf.getBookOrRegPriceType(regId));
        Assert.Equal("", bf.getBookOrRegPriceType(-1));

        DataRow h = bf.GetHistoryMealInfo(cid).Rows[0];
        // 套餐Id comes from the meal_id 7 that AddItem writes, and 套餐名称 from the meal_name NewReg
        // writes.
        Assert.Equal(7, Convert.ToInt32(h["套餐Id"]));
        Assert.Equal("入职套餐", h["套餐名称"]);

        int groupId = NewId(), batchId = NewId();
        Exec("insert into tt_groups(group_id, group_name, father) values (" + groupId + ", '团" + groupId + "', 0)");
        // The batch name is free text, so BATCH_NAME is expected to read back exactly as stored.
        Exec("insert into tt_gr_batch(gr_batch_id, group_id, grbatch) values (" + batchId + ", " + groupId + ", '第一批')");
        Exec("insert into tt_gr_batchl_reg(gr_batch_id, reg_id) values (" + batchId + ", " + regId + ")");
        DataRow i = bf.GetInfoByBarCode("B" + regId).Rows[0];
        Assert.Equal("陈五", i["NAME"]);
        Assert.Equal("第一批", i["BATCH_NAME"]);
        Assert.Equal(groupId, Convert.ToInt32(i["GROUP_ID"]));

        // 业务员ID holds the clerk code, 'Y1' from NewReg, not a worker id.
        Assert.Equal("Y1", bf.GetGuideNotBackRegByCid(cid).Rows[0]["业务员ID"]);
        Assert.Equal(regId, Convert.ToInt32(bf.GetGuideNotBackRegByBarCode("B" + regId).Rows[0]["登记号"]));
    }

    static Tj_registBE Bean(int cid, string barcode)
    {
        // The template for the registration methods: check state 23, creator 1, discount 0.8 and a
        // doctor name. An empty barcode lets PersonReg assign one, and a given barcode is kept or
        // rejected as the tests show.
        return new Tj_registBE { Cid = cid, Barcode = barcode, Check_state_id = 23, Trade_type_id = 1, Create_by = 1, Memo = "个人", Card_code = "", Discount = 0.8m, Doctor_Name = "刘医生" };
    }

    [Fact]
    public void A_person_is_registered_with_the_packages_combos()
    {
        var bf = new RegBF();
        int type = NewComType();
        int a = NewCom("甲", 100, type), b = NewCom("乙", 50, type);
        string coms = a + "," + b;
        int cid = NewClient("蒋六"), item = NewId();
        // One item is attached to combo a, with the item id reused as the detail id. This gives
        // the registration a check item that can later be marked done.
        Exec("insert into tc_com_detail(com_detail_id, com_id, item_id) values (" + item + ", " + a + ", " + item + ")");
        string err = "", barcode = "";
        // Combos 甲 and 乙 get discounts 0.8 and 1, so their pay prices are 100 × 0.8 = 80 and 50 ×
        // 1 = 50. Meal id 9 goes onto both items, and the barcode comes back by ref as the
        // registration id.
        int regId = bf.PersonReg("甲,乙", "管理员", "0.8,1", Bean(cid, ""), ref err, 1, coms, 2, "套A", 130, "Y2", "业务二", 150, 130, 0.8m, 9, 0, 1, ref barcode);
        Assert.True(regId > 0);
        Assert.Equal(regId.ToString(), barcode);
        // Ordered by pay_price, so row 0 is the 50 combo and row 1 the 80 one.
        DataTable items = new QueryBF().GetTable("select com_id, meal_id, pay_price from tj_person_meal where reg_id = " + regId + " order by pay_price");
        Assert.Equal(2, items.Rows.Count);
        Assert.Equal(9, Convert.ToInt32(items.Rows[0]["meal_id"]));
        Assert.Equal(50m, items.Rows[0]["pay_price"]);
        Assert.Equal(80m, items.Rows[1]["pay_price"]);
        var check = new Tj_check_itemBF();
        // The registration's check item for combo a is found by place = a, so the combo id is
        // expected in place.
        int checkItem = Convert.ToInt32(new QueryBF().GetScalar("select check_item_id from tj_check_item where reg_id = " + regId + " and item_id = " + item + " and place = " + a));
        check.UpDate(new Tj_check_itemBE { Check_item_id = checkItem, Reg_id = regId, Item_id = item, Check_rusult = "正常", Errresult = "", Is_checked = 1, Modify_by = 1 }, ref err, 1);
        // After the check item is saved as checked, Upd_Tj_Pesion_meal_state is expected to set
        // the combo's person-meal is_checked to 1.
        check.Upd_Tj_Pesion_meal_state(regId, a);
        Assert.Equal("1", new QueryBF().GetScalar("select is_checked from tj_person_meal where reg_id = " + regId + " and com_id = " + a));
        string clerk = "select clerk_code, clerk_name, create_by, modify_by from tj_reg_clerk where reg_id = ";
        Assert.Equal(new object[] { "Y2", "业务二", 1m, 1m }, new QueryBF().GetTable(clerk + regId).Rows.Cast<DataRow>().Single().ItemArray);
        // For a registration that already has a clerk row, the code and name change but create_by
        // and modify_by stay 1.
        Assert.True(bf.UpdateYwyAfterReg("Y3", "业务三", regId, 2));
        Assert.Equal(new object[] { "Y3", "业务三", 1m, 1m }, new QueryBF().GetTable(clerk + regId).Rows.Cast<DataRow>().Single().ItemArray);
        int unassigned = NewId();
        // For an id with no clerk row, a row is added with the passed operator 2 as both create_by
        // and modify_by.
        Assert.True(bf.UpdateYwyAfterReg("Y4", "业务四", unassigned, 2));
        Assert.Equal(new object[] { "Y4", "业务四", 2m, 2m }, new QueryBF().GetTable(clerk + unassigned).Rows.Cast<DataRow>().Single().ItemArray);

        err = "";
        // The barcode just assigned is reused, so PersonReg returns 0 and reports 名称已存在.
        Assert.Equal(0, bf.PersonReg("甲", "管理员", "1", Bean(cid, barcode), ref err, 1, a.ToString(), 1, "套A", 100, "", "", 0, 0, 1, 9, 0, 1, ref barcode));
        Assert.Equal("名称已存在", err);
        err = "";
        // A cid of -1 names no client, and the error reported is 记录不存在.
        bf.PersonReg("甲", "管理员", "1", Bean(-1, ""), ref err, 1, a.ToString(), 1, "套A", 100, "", "", 0, 0, 1, 9, 0, 1, ref barcode);
        Assert.Equal("记录不存在", err);

        string bc2 = "";
        // PersonReg2 takes the prices as text too. Price 60 with discount 0.5 gives pay_price 30,
        // and the given barcode "S" + regId is kept.
        int reg2 = bf.PersonReg2("甲", "管理员", "0.5", "60", Bean(cid, "S" + regId), ref err, 1, a.ToString(), 1, "套B", 30, "", "", 0, 0, 1, 9, 0, 1, ref bc2);
        Assert.Equal("S" + regId, bc2);
        DataRow r2 = new QueryBF().GetTable("select price, pay_price from tj_person_meal where reg_id = " + reg2).Rows[0];
        Assert.Equal(60m, r2["price"]);
        Assert.Equal(30m, r2["pay_price"]);
        Assert.Equal("刘医生", new QueryBF().GetScalar("select doctor_name from tj_regist where reg_id = " + reg2));
        // With an empty price list and the barcode just used, PersonReg2 throws an Exception and
        // does not return an error code.
        Assert.Throws<Exception>(() => bf.PersonReg2("甲", "管理员", "1", "", Bean(cid, "S" + regId), ref err, 1, a.ToString(), 1, "套B", 30, "", "", 0, 0, 1, 9, 0, 1, ref bc2));

        err = "";
        // Two combo-free arguments, 2 and 3, come back as check_type 2 and harmfulyears 3 in
        // kh_client_zyb for the new registration.
        int reg3 = bf.PersonZhiyeReg("乙", "管理员", "1", Bean(cid, "Z" + regId), ref err, 1, b.ToString(), 1, "职业", 50, "", "", 0, 0, 1, 2, 3);
        Assert.True(reg3 > 0);
        Assert.Equal("Z" + regId, new QueryBF().GetScalar("select barcode from tj_regist where reg_id = " + reg3));
        Assert.Equal(1, new QueryBF().GetInt("select count(*) from tj_person_meal where reg_id = " + reg3));
        Assert.Equal(3, new QueryBF().GetInt("select harmfulyears from kh_client_zyb where check_type = 2 and regid = " + reg3));
    }

    [Fact]
    public void A_registered_client_gets_an_order_code_in_the_hospital_system()
    {
        // The hospital interface is only available inside WithHis, and HisCheckUpInterFace records
        // what each call sends.
        InterfacesTests.WithHis(() =>
        {
            var desk = new QianTaiBF();
            int a = NewCom("甲", 100, NewComType()), cid = NewClient("韩八"), other = NewClient("韩七"), worker = NewId();
            string card = "ID" + cid, err = "", barcode = "";
            // The worker's use_key 'K' + worker is the value the hospital order is expected to
            // carry as its worker.
            Exec("insert into jb_worker_lst(worker_id, worker_name, use_key) values (" + worker + ", 'his" + worker + "', 'K" + worker + "')");
            // Passing the client to the hospital side stores the client code and mobile under the
            // cid, with no error.
            desk.OutPutToHospital(new Kh_clientBE { Name = "韩八" }, new Kh_client_infoBE { Identity_card = card }, "C" + cid, ref err, 1, "13700000000", cid);
            Assert.Equal("", err);
            Assert.Equal(new[] { "C" + cid, "13700000000" }, new[] { HisCheckUpInterFace.Client(cid).Ccode, HisCheckUpInterFace.Client(cid).Mobile });

            Tj_registBE bean = Bean(cid, "");
            bean.Create_by = worker;
            // A registration created by that worker produces a hospital order for the cid. The
            // order code matches what GetCidHisOrderInfo returns for the identity card.
            int regId = new RegBF().PersonReg2("甲", "管理员", "1", "100", bean, ref err, 1, a.ToString(), 1, "套A", 100, "", "", 0, 0, 1, 9, 0, 1, ref barcode);
            HisCheckUpInterFace.HisOrder order = HisCheckUpInterFace.Order(regId);
            Assert.Equal(new object[] { cid, "K" + worker }, new object[] { order.Cid, order.Worker });
            Assert.Equal(order.OrderCode, new CommonBF().GetCidHisOrderInfo(new STHisBE_Input { Identity_card = card }).HisOrderCode);
            desk.his_deleteChange(new STHisBE_Input { HisOrderCode = "OLD", Name = "韩八", Identity_card = card }, 1, "modifyClient");
            // his_deleteChange is expected to log the old and new order codes with the name and
            // card in jb_log.content_before_operate. The doubled quotes are SQL escapes for single
            // quotes.
            Assert.Equal(1, new QueryBF().GetInt("select count(*) from jb_log where content_before_operate like 'ID修改[''OLD''-->''" + order.OrderCode + "''] 人员姓名:[韩八] 身份证号:[" + card + "]%'"));

            Exec("update kh_client set name = '韩九' where cid = " + cid);
            // After a direct rename in kh_client, UpDateToHospital pushes the new name. Its return
            // value and err together are expected to be empty.
            Assert.Equal("", desk.UpDateToHospital(cid, ref err) + err);
            Assert.Equal("韩九", HisCheckUpInterFace.Client(cid).Name);
            // A client never sent to the hospital side sets err to the not-found message.
            // PersonReg2 for such a client throws an Exception with the same text.
            desk.UpDateToHospital(other, ref err);
            Assert.Equal("医院系统中没有该客户：" + other, err);
            Assert.Equal("医院系统中没有该客户：" + other, Assert.Throws<Exception>(() => new RegBF().PersonReg2("甲", "管理员", "1", "100", Bean(other, ""), ref err, 1, a.ToString(), 1, "套A", 100, "", "", 0, 0, 1, 9, 0, 1, ref barcode)).Message);
        });
    }

    [Fact]
    public void Blood_draw_records_are_kept_aside_and_restored()
    {
        var bf = new RegBF();
        int regId = NewReg(NewClient("沈七"), 23);
        int com = NewCom("血糖", 10, NewComType());
        AddItem(regId, com);
        int regBarGrId;
        int grId = NewBarGroup(com, regId, out regBarGrId);
        int recId = NewId();
        // The blood record hangs on the registration's barcode row, which ties it to the combo
        // through the group.
        Exec("insert into cx_blood_record(blood_rec_id, reg_bar_gr_id, create_by, use_state_id, memo) values (" + recId + ", " + regBarGrId + ", 1, 1, '首抽')");
        string guid = Guid.NewGuid().ToString("N");
        // The records for the listed combo ids are set aside under the guid, and the set-aside
        // copy carries both the group id and the registration barcode id.
        bf.SaveOld_CX_Blood_Record(regId, com.ToString(), guid);
        DataRow t = bf.GetTemp_cx_RecordByFlagGuid(guid).Rows[0];
        Assert.Equal(grId, Convert.ToInt32(t["bar_gr_id"]));
        Assert.Equal(regBarGrId, Convert.ToInt32(t["reg_bar_gr_id"]));
        // The original is deleted before restoring, so finding the memo again shows the record
        // came back from the set-aside copy.
        Exec("delete from cx_blood_record where blood_rec_id = " + recId);
        bf.ReStore_Cx_Blood_Record_All(guid);
        Assert.Equal("首抽", new QueryBF().GetScalar("select memo from cx_blood_record where blood_rec_id = " + recId));
    }

    [Fact]
    public void Barcode_labels_of_a_registration_are_read()
    {
        var bf = new Tj_Barcode_InfoBF();
        int regId = NewReg(NewClient("韩八"), 23);
        int type = NewComType();
        int com = NewCom("甲功", 10, type), added = NewCom("乙肝", 10, type);
        AddItem(regId, com);
        // The memo "+" marks the second combo as added after registration. Only its group is
        // expected in GetBarcodeInfoAllAddByDataTable.
        AddItem(regId, added, 0, "+");
        int rbg1, rbg2;
        NewBarGroup(com, regId, out rbg1);
        int gr2 = NewBarGroup(added, regId, out rbg2);
        // The column key is double-quoted in the SQL. Setting it to '1' on the second group makes
        // its label show its own reg_bar_gr_id, while the other group's label shows the
        // registration barcode.
        Exec("update cx_bar_group set \"key\" = '1' where bar_gr_id = " + gr2);
        DataTable all = bf.GetBarcodeInfoAllByDataTable("B" + regId);
        Assert.Equal(2, all.Rows.Count);
        Assert.Contains(all.Rows.Cast<DataRow>(), r => r["REG_BAR_GR_ID"].ToString() == rbg2.ToString());
        Assert.Contains(all.Rows.Cast<DataRow>(), r => r["REG_BAR_GR_ID"].ToString() == "B" + regId);
        DataTable add = bf.GetBarcodeInfoAllAddByDataTable("B" + regId);
        Assert.Single(add.Rows);
        Assert.Equal(rbg2.ToString(), add.Rows[0]["REG_BAR_GR_ID"].ToString());
        // The blood tube is left out of the labels for other samples.
        Exec("insert into cx_bar_gr_type(bar_gr_type_id, bar_gr_type_name) select " + NewId() + ", '血液' from dual where not exists (select 1 from cx_bar_gr_type where bar_gr_type_name = '血液')");
        Exec("update cx_bar_group set bar_gr_type_id = (select min(bar_gr_type_id) from cx_bar_gr_type where bar_gr_type_name = '血液') where bar_gr_id = " + gr2);
        // With the second group now of the blood type, one label is expected for the other
        // samples.
        DataTable noLis = bf.GetNoLisBarcodeInfoBySingeBarcode("B" + regId);
        Assert.Single(noLis.Rows);
        // The laboratory's labels are the groups of the lab item kind.
        int lab = NewId();
        Exec("insert into xm_item(item_id, item_name, item_kind_id) values (" + lab + ", '甲功三项', 4)");
        // Linking an item of kind 4 to the first combo is what puts its group among the lab
        // labels, with COM_NAMES holding that combo's name.
        Exec("insert into tc_com_detail(com_detail_id, com_id, item_id) values (" + lab + ", " + com + ", " + lab + ")");
        Assert.Equal("甲功", Assert.Single(bf.GetLisBarcodeInfoByDataTable("B" + regId, "").Rows.Cast<DataRow>())["COM_NAMES"]);
    }

    [Fact]
    public void An_audited_registration_is_found_for_the_client_list()
    {
        var bf = new upd_Tj_Reg_Auditing_State_IdBF();
        // One registration is stored with auditing state 2 and the other with 1. The method is
        // expected to return true for the first and false for the second when given the id as
        // text.
        int regId = NewReg(NewClient("杨九"), 23, ", auditing_state_id", ", 2");
        int other = NewReg(NewClient("杨十"), 23, ", auditing_state_id", ", 1");
        Assert.True(bf.Get_tj_regist_hstByCidAndBarCodeAndAuditing_state_id(regId.ToString()));
        Assert.False(bf.Get_tj_regist_hstByCidAndBarCodeAndAuditing_state_id(other.ToString()));
        // This method takes a fragment beginning with " where ", unlike the " and " filters used
        // elsewhere.
        DataRow r = bf.GetShenHeKhByWhereStr(" where reg_id = " + regId).Rows[0];
        Assert.Equal("杨九", r["姓名"]);
        Assert.Equal("长街1号", r["地址"]);
    }
}
