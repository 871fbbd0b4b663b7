create or replace view v_fendavio_tj_check_items as
select t.check_item_id, t.reg_id, t.item_id, i.item_name, t.check_rusult, t.is_checked, t.mark_checked, t.is_giveup, t.check_time, t.modify_by, t.modify_time,
       w.worker_name modify_by_name, w.worker_name, w.real_name, i.father ksnameid, ks.item_name ksname,
       t.place com_id, c.com_name, c.pay_price com_pay_price, m.pay_price,
       r.cid, r.barcode, r.check_times, r.reg_age, i.place item_place,
       (select min(rt.time) from tj_reg_time rt where rt.reg_id = t.reg_id and rt.check_state_id = 3) reg_check_time, r.book_meal_discount, k.name, b.group_id, g.group_name
from tj_check_item t
join tj_regist r on r.reg_id = t.reg_id
left join xm_item i on i.item_id = t.item_id
left join xm_item ks on ks.item_id = i.father
left join tc_com c on c.com_id = t.place
left join tj_person_meal m on m.reg_id = t.reg_id and m.com_id = t.place
left join jb_worker_lst w on w.worker_id = t.modify_by
left join kh_client k on k.cid = r.cid
left join tt_gr_batchl_reg l on l.reg_id = t.reg_id
left join tt_gr_batch b on b.gr_batch_id = l.gr_batch_id
left join tt_groups g on g.group_id = b.group_id;
