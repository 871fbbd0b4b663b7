create or replace view v_fendavio_reg_client_check_state as
select r.reg_id, r.cid, r.trade_type_id, r.check_state_id, r.book_discont_price, b.group_id regin_groupid, g.group_name regin_groupname,
       r.barcode, r.reg_age, r.create_time reg_date, r.arrange_start_time arrange_time, r.meal_name, r.book_meal_price,
       r.doctor_name, r.doctor_phone, r.baoxiao_type, r.clerk_name ywy, b.group_id, c.group_id dwid, tg.fatherlst,
       c.ccode, c.name, c.sex_id, c.sex_name, c.marriage_type_name, c.identity_card,
       (select max(k.content) from kh_client_contact k where k.cid = r.cid and k.contact_type_id = 1) phone1,
       (select max(k.content) from kh_client_contact k where k.cid = r.cid and k.contact_type_id = 2) phone2,
       (select max(m.price) from tj_person_meal p join tc_meal m on m.meal_id = p.meal_id where p.reg_id = r.reg_id) price,
       st.check_state_name, gb.guide_back_state_name, ps.print_state_name,
       decode((select count(*) from tj_check_in ci where ci.reg_id = r.reg_id), 0, '未签到', '已签到') check_state,
       (select max(decode(s.supply_state, 1, '未检', '已检')) from ex_supply s where s.reg_id = r.reg_id) supply_state,
       (select min(t.time) from tj_reg_time t where t.reg_id = r.reg_id and t.check_state_id = 3) check_time,
       (select max(mc.print_time) from zj_main_check mc where mc.reg_id = r.reg_id) report_print_time
from tj_regist r
left join v_fendavio_client c on c.cid = r.cid
left join tt_gr_batchl_reg br on br.reg_id = r.reg_id
left join tt_gr_batch b on b.gr_batch_id = br.gr_batch_id
left join tt_groups g on g.group_id = b.group_id
left join v_tt_groups tg on tg.group_id = b.group_id
left join tj_check_state st on st.check_state_id = r.check_state_id
left join tj_guide_b_state gb on gb.guide_back_state_id = r.guide_b_state_id
left join tj_print_state ps on ps.print_state_id = r.print_state_id;
