create or replace view v_tj_check_items_back as
select t.check_item_id, t.reg_id, r.barcode, t.place com_id, t.item_id, i.item_name, k.item_id ksnameid, k.item_name ksname,
       t.is_checked, t.is_giveup, t.mark_checked, t.check_rusult, i.window_type_id
from tj_check_item t
join tj_regist r on r.reg_id = t.reg_id
join xm_item i on i.item_id = t.item_id
left join xm_item k on k.item_id = i.father;
