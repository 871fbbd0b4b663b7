-- group_name (总团体) is the group's topmost parent (its father followed up while it is a group).
create or replace view v_fendavio_client_reg_qiantai_yl as
with recursive up(group_id, top_id, top_name, father, lvl) as (
  select group_id, group_id, group_name, father, 0 from tt_groups
  union all
  select u.group_id, t.group_id, t.group_name, t.father, u.lvl + 1 from up u join tt_groups t on t.group_id = u.father where u.lvl < 20
)
select r.reg_id, r.cid, r.barcode, r.reg_age, r.card_code, r.meal_name, r.book_discont_price, r.check_state_id, r.trade_type_id, r.clerk_code, r.clerk_name,
       r.memo reg_memo, r.account_check, r.account_chk_time, null account_by, r.create_time, r.create_time book_or_reg_time,
       decode(r.is_pay, 1, '已缴费', '未缴费') isjf, decode(nvl(r.print_times, 0), 0, '未打印', '已打印') isprint,
       au.auditing_state_name signstate, gb.guide_back_state_name, st.check_state_name, ps.print_state_name, null report_print_time,
       (select min(t.time) from tj_reg_time t where t.reg_id = r.reg_id and t.check_state_id = 3) first_check_date,
       cw.real_name reg_createname, aw.real_name arrangename, a.state_time, a.end_time,
       c.ccode, c.name, c.pym, c.sex_id, c.sex_name, c.identity_card, c.passport, c.class_name, c.address, c.group_id, c.marriage_type_name, c.nation_type_name,
       tp.top_name group_name, nvl2(f.group_name, f.group_name || '-', '') || g.group_name group_name_all,
       tt.trade_type_name, br.gr_batch_id batch_id, gb2.grbatch batchid,
       c.birthday, c.client_class_id, c.marriage_type_id, c.nation_type_id, c.country_type_id, c.country_type_name, c.outpatientno, c.memo,
       r.auditing_state_id, r.create_time reg_date, cw.worker_name, null photo,
       (select max(p.meal_id) from tj_person_meal p where p.reg_id = r.reg_id) meal_id,
       null pay_type, null sales_code, null pay_receipt, null coupon, null coupon_money
from tj_regist r
join v_fendavio_client c on c.cid = r.cid
left join tt_groups g on g.group_id = c.group_id
left join tt_groups f on f.group_id = g.father
left join (select group_id, top_name from up where not exists (select 1 from tt_groups x where x.group_id = up.father)) tp on tp.group_id = g.group_id
left join tj_check_state st on st.check_state_id = r.check_state_id
left join tj_auditing_state au on au.auditing_state_id = r.auditing_state_id
left join tj_guide_b_state gb on gb.guide_back_state_id = r.guide_b_state_id
left join tj_print_state ps on ps.print_state_id = r.print_state_id
left join tj_trade_type tt on tt.trade_type_id = r.trade_type_id
left join tj_arrange a on a.arrange_id = r.arrange_id
left join jb_worker_lst cw on cw.worker_id = r.create_by
left join jb_worker_lst aw on aw.worker_id = a.create_by
left join tt_gr_batchl_reg br on br.reg_id = r.reg_id
left join tt_gr_batch gb2 on gb2.gr_batch_id = br.gr_batch_id;
