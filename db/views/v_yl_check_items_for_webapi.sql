create or replace view v_yl_check_items_for_webapi as
select t.reg_id, k.item_id ks_id, k.item_code ks_code, k.item_name ks_name, k.window_place ks_place,
       t.item_id xm_id, i.item_code xm_code, i.item_name xm_name, i.window_place xm_place, i.unit,
       t.check_rusult, t.check_result_flag_id, t.result_state, t.memo, t.is_checked, t.item_type_id, t.is_pay
from tj_check_item t
join xm_item i on i.item_id = t.item_id
left join xm_item k on k.item_id = i.father;
