create or replace view v_kh_check_ksnames as
select distinct t.reg_id, r.cid, r.barcode, k.item_id ksnameid, k.item_name ksname, k.window_place kswindow_place, r.check_state_id,
       (select max(rt.time) from tj_reg_time rt where rt.reg_id = r.reg_id and rt.check_state_id = r.check_state_id) time,
       (select count(*) from tj_ks_summary s where s.reg_id = t.reg_id and s.item_id = k.item_id) summarynum
from tj_check_item t
join tj_regist r on r.reg_id = t.reg_id
join xm_item i on i.item_id = t.item_id
join xm_item k on k.item_id = i.father;
