-- group_top_name (总团体) is the group's topmost parent (its father followed up while it is a group).
create or replace view v_tj_reg_state_bytime_yl as
with recursive up(group_id, top_id, top_name, father, lvl) as (
  select group_id, group_id, group_name, father, 0 from tt_groups
  union all
  select u.group_id, t.group_id, t.group_name, t.father, u.lvl + 1 from up u join tt_groups t on t.group_id = u.father where u.lvl < 20
)
select t.reg_id, t.check_state_id, t.time, st.check_state_name, r.barcode, r.reg_age, r.card_code, r.meal_name, r.memo,
       r.book_discont_price, r.book_meal_price, r.clerk_name, w.worker_name,
       k.ccode, k.name, s.sex_name, k.mobile_code mobile,
       (select max(c.content) from kh_client_contact c where c.cid = k.cid) phone,
       i.identity_card, i.passport, i.address, m.marriage_type_name,
       g.group_name, nvl2(f.group_name, f.group_name || '-', '') || g.group_name group_name_all, tp.top_name group_top_name,
       tt.trade_type_name, a.state_time, a.end_time, au.auditing_state_name, gb.guide_back_state_name,
       (select max(c.check_in_no) from tj_check_in c where c.reg_id = r.reg_id) check_in_no
from tj_reg_time t
join tj_regist r on r.reg_id = t.reg_id
join kh_client k on k.cid = r.cid
left join kh_client_info i on i.cid = r.cid
left join jb_sex_lst s on s.sex_id = k.sex_id
left join kh_marriage_type m on m.marriage_type_id = i.marriage_type_id
left join tt_groups g on g.group_id = i.group_id
left join tt_groups f on f.group_id = g.father
left join (select group_id, top_name from up where not exists (select 1 from tt_groups x where x.group_id = up.father)) tp on tp.group_id = g.group_id
left join tj_check_state st on st.check_state_id = t.check_state_id
left join tj_trade_type tt on tt.trade_type_id = r.trade_type_id
left join tj_arrange a on a.arrange_id = r.arrange_id
left join tj_auditing_state au on au.auditing_state_id = r.auditing_state_id
left join tj_guide_b_state gb on gb.guide_back_state_id = r.guide_b_state_id
left join jb_worker_lst w on w.worker_id = t.create_by;
