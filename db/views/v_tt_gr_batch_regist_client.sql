create or replace view v_tt_gr_batch_regist_client as
select b.cid, b.ccode, b.name, b.birthday, b.pym, b.sex_id, b.sex_name, b.age, b.client_use_state_name, b.marriage_type_name,
       b.country_type_name, b.nation_type_name, b.address, b.identity_card, b.passport, b.class_name,
       b.group_name v_client_base_info_group_name, g.group_id, g.gr_batch_id, g.grbatch, r.place, r.create_time, r.modify_time,
       r.barcode, r.reg_id, r.meal_name, r.book_meal_price, r.book_discont_price, r.create_time regtime, r.auditing_state_id, a.state_time, s.check_state_name check_state,
       nvl((select max(k.content) from kh_client_contact k where k.cid = b.cid and k.contact_type_id = 1),
           (select max(k.content) from kh_client_contact k where k.cid = b.cid and k.contact_type_id = 2)) telephone, i.memo info_memo
from tt_gr_batchl_reg x
join tt_gr_batch g on g.gr_batch_id = x.gr_batch_id
join tj_regist r on r.reg_id = x.reg_id
join v_client_base_info b on b.cid = r.cid
left join kh_client_info i on i.cid = r.cid
left join tj_check_state s on s.check_state_id = r.check_state_id
left join tj_arrange a on a.arrange_id = r.arrange_id;
