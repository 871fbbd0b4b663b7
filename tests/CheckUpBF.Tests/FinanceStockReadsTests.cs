/*
 * Integration checks for read-side finance and stock queries. Each test seeds rows straight into
 * the database with raw SQL, keyed by one drawn id and its small offsets. It then calls a business
 * class and asserts on the columns of the DataTable that comes back. NewConsumption builds one
 * scenario: a lab item and a department consumable used on a random future day. Both the newer
 * CM_YWBF reports and the older CM_YW reports read that scenario.
 */
using System;
using System.Data;
using System.Linq;
using CheckUpBE;
using CheckUpBF;
using Xunit;

public class FinanceStockReadsTests
{
    /// <summary>
    /// One QueryBF is shared by every test for raw SQL inserts and updates.
    /// </summary>
    static readonly QueryBF q = new QueryBF();
    /// <summary>
    /// Callers add offsets up to 4 to one draw to key related rows, for example id+1 for a parent
    /// group.
    /// </summary>
    static int NewId() { return Ids.Draw(100000, 800000); }

    [Fact]
    public void A_groups_batch_members_are_listed_and_its_top_group_found()
    {
        int id = NewId();
        // Group id+1 is the head office (father 0) and id is its branch, so the top-group lookup
        // walks from id up to id+1.
        q.execSql("insert into tt_groups(group_id, group_name, father) values (" + (id + 1) + ", '总公司', 0), (" + id + ", '分公司', " + (id + 1) + ")");
        q.execSql("insert into tt_gr_batch(gr_batch_id, group_id, grbatch) values (" + id + ", " + id + ", '1')");
        q.execSql("insert into kh_client(cid, ccode, name, sex_id) values (" + id + ", 'C" + id + "', '李四', 1)");
        q.execSql("insert into kh_client_info(cid, group_id, memo) values (" + id + ", " + id + ", '复查')");
        q.execSql("insert into kh_client_contact(client_contact_id, contact_type_id, cid, content) values (" + id + ", 2, " + id + ", '13900000000')");
        q.execSql("insert into tj_regist(reg_id, cid, barcode, meal_name, book_meal_price, book_discont_price) values (" + id + ", " + id + ", 'B" + id + "', '入职套餐', 500, 450)");
        q.execSql("insert into tt_gr_batchl_reg(gr_batch_id, reg_id) values (" + id + ", " + id + ")");
        var bf = new AccountBF();

        // Single() fails unless exactly one row joins the group, batch, client, contact and
        // registration rows; the two prices come from book_meal_price 500 and book_discont_price
        // 450.
        DataRow r = bf.getGRRegInfoByGroupID(id).Rows.Cast<DataRow>().Single();
        Assert.Equal(500m, r["套餐价格"]);
        Assert.Equal(450m, r["折扣价格"]);
        Assert.Equal("13900000000", r["联系电话"]);
        Assert.Equal("复查", r["备注"]);
        // The barcode is passed with spaces on both sides and still matches one row, so the filter
        // is expected to trim it.
        Assert.Single(bf.getGRRegInfoByGroupID(id, " B" + id + " ").Rows);
        Assert.Single(bf.getGRRegInfoByGroupIDAndBatch(id, 1, "B" + id).Rows);
        // The batch row holds grbatch '1', so batch number 2 matches nothing.
        Assert.Empty(bf.getGRRegInfoByGroupIDAndBatch(id, 2).Rows);

        Assert.Equal(id + 1, bf.GetGroupFatherTopIdByGroupID(id));
        Assert.Equal(id + 1, bf.GetGroupFatherTopIdByGroupID(id + 1));
        // A group id that does not exist (-id) gives 0 rather than an error.
        Assert.Equal(0, bf.GetGroupFatherTopIdByGroupID(-id));
    }

    // A lab department with a blood count item (a consumable at 2 a person, on instrument ins) and a
    // department consumable (1 per 4 check-ups); two check-ups on one day, a third given up.
    static DateTime NewConsumption(out string wp, out string ksWp, out int ins)
    {
        // Offsets used: id is the per-person rule type, the wp goods row and the lab department;
        // id+1 is the department consumable and the blood count item; id+2 and id+3 are the box
        // and piece units; id+4 is the instrument.
        int id = NewId();
        wp = "WP" + id; ksWp = "KS" + id; ins = id + 4;
        // The day is random, between 2040 and about eight years later, so the reports' day filters
        // see only this call's check-ups.
        var day = new DateTime(2040, 1, 1).AddDays(new Random().Next(3000));
        string t = day.ToString("yyyy-MM-dd");
        q.execSql("insert into wz_zdb(wz_zdb_id, wz_zdflb_id, name, bs) values (" + id + ", 88, '每人耗量', 'shl'), (" + (id + 2) + ", null, '盒', null), (" + (id + 3) + ", null, '支', null), (" + ins + ", null, '血球仪', null)");
        // wp comes in boxes of 10 pieces at cost 20 and price 30 a box and is bound to instrument
        // ins; ksWp is one piece a box at cost 2 and price 3.
        q.execSql("insert into g_wp(g_wp_id, wpbh, wpmc, jhj, chj, wpdw, wpxdw, dwsl, syyq, place) values (" + id + ", '" + wp + "', '采血管', 20, 30, " + (id + 2) + ", " + (id + 3) + ", 10, " + ins + ", 1), "
            + "(" + (id + 1) + ", '" + ksWp + "', '消毒液', 2, 3, " + (id + 2) + ", " + (id + 3) + ", 1, null, 2)");
        q.execSql("insert into xm_item(item_id, item_name, father) values (" + id + ", '检验科', 0), (" + (id + 1) + ", '血常规', " + id + ")");
        // Item id+1 takes 2 of wp per person under rule type id, on instrument ins, with ksl 0.
        q.execSql("insert into g_xmdyhc(g_xmdyhc_id, xmbh, wpbh, sygzlx, syjl, ksl, yq) values (" + id + ", " + (id + 1) + ", '" + wp + "', " + id + ", 2, 0, " + ins + ")");
        // Department id takes 1 of ksWp per 4 check-ups (xhl 1, ts 4).
        q.execSql("insert into g_wpksgx(g_wpksgx_id, wpbh, ksbh, xhl, ts) values (" + id + ", '" + ksWp + "', " + id + ", 1, 4)");
        q.execSql("insert into tj_regist(reg_id, cid) values (" + id + ", " + id + "), (" + (id + 1) + ", " + (id + 1) + "), (" + (id + 2) + ", " + (id + 2) + ")");
        // Two check-ups are checked and kept, and a third is given up (is_giveup 1), all for the
        // same item on the same day.
        q.execSql("insert into tj_check_item(check_item_id, reg_id, item_id, is_checked, is_giveup, check_time) values "
            + "(" + id + ", " + id + ", " + (id + 1) + ", 1, 0, '" + t + " 09:00:00'), (" + (id + 1) + ", " + (id + 1) + ", " + (id + 1) + ", 1, 0, '" + t + " 10:00:00'), "
            + "(" + (id + 2) + ", " + (id + 2) + ", " + (id + 1) + ", 1, 1, '" + t + " 11:00:00')");
        return day;
    }

    [Fact]
    public void The_consumption_report_adds_up_item_and_department_consumables()
    {
        string wp, ksWp; int ins;
        DateTime day = NewConsumption(out wp, out ksWp, out ins);

        // Taken in that day: 3 boxes of 10 on batch A, of which 7 are used, and 2 boxes on batch B.
        int rk = NewId(), wpId = Convert.ToInt32(wp.Substring(2));
        string err = "";
        q.execSql("insert into g_rk(g_rk_id, rkdh, shrq) values (" + rk + ", 'RK" + rk + "', '" + day.ToString("yyyy-MM-dd") + "')");
        new G_rkmxBF().Insert(new G_rkmxBE { G_rk_id = rk, Wpbh = wp, Rksl = 3, SCPH = "A" + rk, Create_id = 1 }, ref err, 1);
        new G_rkmxBF().Insert(new G_rkmxBE { G_rk_id = rk, Wpbh = wp, Rksl = 2, SCPH = "B" + rk, Create_id = 1 }, ref err, 1);
        // Takes 7 from batch A of wp under the daily rule.
        new G_wpxhqkmxbBF().houtaijianshaowupin(7, wpId, "每天消耗规则", "", "A" + rk, "");

        DataTable daily = new CM_YWBF().GetMRHCSYL("", day, day, "", "");
        DataRow a = daily.Select("耗材ID = '" + wp + "'").Single();
        Assert.Equal(day.ToString("yyyy-MM-dd"), a["时间"]);
        Assert.Equal("采血管", a["耗材名称"]);
        // 2 counted check-ups × 2 a person = 4; the given-up one adds nothing.
        Assert.Equal("4", a["总用量"]);
        // Left: 30 - 7 + 20 = 43 pieces, 4 boxes 3 pieces, at cost 20 and price 30 a box of 10.
        Assert.Equal("4盒3支", a["使用量"]);
        // 43 pieces at a cost of 2 (20 / 10) and a price of 3 a piece give 86 and 129, and a
        // profit of 129 − 86 = 43.
        Assert.Equal(new[] { "86", "129", "43" }, new[] { a["成本价小计"], a["销售价小计"], a["利润"] }.Select(v => v.ToString()));
        // 2 check-ups × 1 / 4 = 0.5.
        Assert.Equal("0.5", daily.Select("耗材ID = '" + ksWp + "'").Single()["总用量"]);

        // Filtered by instrument, the wp row appears only for its own instrument ins; ins+1 drops
        // it.
        DataTable sum = new CM_YWBF().GetHCSYL("", day, day, "", ins.ToString());
        Assert.Equal("4", sum.Select("耗材ID = '" + wp + "'").Single()["总用量"]);
        Assert.Empty(new CM_YWBF().GetHCSYL("", day, day, "", (ins + 1).ToString()).Select("耗材ID = '" + wp + "'"));
        // An abnormal result uses the abnormal-case consumable too, once per abnormal check-up: 2 × 0.5, in the day and the summary.
        int id = Convert.ToInt32(wp.Substring(2));
        q.execSql("update g_xmdyhc set ycwpbh = 'YC" + id + "', ycsyjl = 0.5 where g_xmdyhc_id = " + id);
        // Only the two kept check-ups are flagged abnormal; the given-up one stays unflagged.
        q.execSql("update tj_check_item set check_result_flag_id = 2 where check_item_id in (" + id + ", " + (id + 1) + ")");
        Assert.Equal("1", new CM_YWBF().GetMRHCSYL("", day, day, "", "").Select("耗材ID = 'YC" + id + "'").Single()["使用量"].ToString());
        Assert.Equal("1", new CM_YWBF().GetHCSYL("", day, day, "", "").Select("耗材ID = 'YC" + id + "'").Single()["使用量"].ToString());

        // The item number is the wp id + 1 (the blood count), and the consumable is passed as a
        // quoted SQL list.
        Assert.Single(new G_xmdyhcBF().GetDateByXMBHAndWPBHAndYQ(Convert.ToInt32(wp.Substring(2)) + 1, "'" + wp + "'", ins.ToString()).Rows);
        Assert.Empty(new G_xmdyhcBF().GetDateByXMBHAndWPBHAndYQ(Convert.ToInt32(wp.Substring(2)) + 1, "'" + wp + "'", (ins + 1).ToString()).Rows);
    }

    [Fact]
    public void The_older_consumption_report_counts_each_check_up()
    {
        string wp, ksWp; int ins;
        DateTime day = NewConsumption(out wp, out ksWp, out ins);

        // The older report takes the consumable filter as a quoted list and returns a single row
        // for it.
        DataRow a = new CM_YW().GetMRHCSYL("", day, day, "'" + wp + "'", "").Rows.Cast<DataRow>().Single();
        Assert.Equal(day.ToString("yyyy-MM-dd"), a["时间"]);
        Assert.Equal("4", a["总用量"]);
        // The older report gives use in pieces: the 4 uses show as "4支", and 4 × 2 a piece = 8
        // cost.
        Assert.Equal("4支", a["使用量"]);
        Assert.Equal("8", a["成本价小计"]);
        // Filtered by instrument ins, the older summary holds a single row, and that row is wp.
        DataRow s = new CM_YW().GetHCSYL("", day, day, "", ins.ToString()).Rows.Cast<DataRow>().Single();
        Assert.Equal(wp, s["耗材ID"]);
        Assert.Empty(new CM_YW().GetHCSYL("", day, day, "", (ins + 1).ToString()).Rows);
    }

    [Fact]
    public void A_departments_workers_are_listed_by_name()
    {
        int id = NewId();
        q.execSql("insert into jb_worker_lst(worker_id, worker_name, real_name) values (" + id + ", 'w" + id + "', '王医生')");
        q.execSql("insert into xm_item(item_id, item_name, father) values (" + id + ", '内科', 0)");
        q.execSql("insert into xm_worker_item(worker_item_id, worker_id, item_id) values (" + id + ", " + id + ", " + id + ")");

        // The worker is found from the department item id through xm_worker_item; the doc column
        // carries real_name.
        DataRow r = new Jb_worker_lstBF().GetWorkerByKsNameid(id).Rows.Cast<DataRow>().Single();
        Assert.Equal("王医生", r["doc"]);
        Assert.Equal("内科", r["item_name"]);
    }

    [Fact]
    public void All_registrations_are_read()
    {
        int id = NewId();
        q.execSql("insert into kh_client(cid, ccode, name, sex_id) values (" + id + ", 'C" + id + "', '赵六', 1)");
        q.execSql("insert into tj_regist(reg_id, cid, barcode) values (" + id + ", " + id + ", 'B" + id + "')");

        // GetAll123 takes no filter, so the new registration is picked out of its result by
        // reg_id.
        Assert.Single(new Report_m_iilsBF().GetAll123().Select("reg_id = " + id));
    }
}
