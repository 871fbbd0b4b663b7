create or replace view v_kh_check_items as
select t.check_item_id, t.reg_id, r.cid, r.barcode, k.item_id ksnameid, k.item_name ksname, k.window_place kswindow_place,
       t.item_id, i.item_name, i.window_place, i.unit, i.note_type_id, i.item_kind_id, i.right_key_type_id, i.result_type_id,
       rt.result_type_name, i.precision_value, i.defaul_value, i.is_before_eat, i.is_result_uncon,
       t.check_rusult, t.errreslut, t.check_result_flag_id, f.check_result_flag_name, t.result_state, t.is_checked,
       t.is_giveup, t.item_type_id, t.origin_id, t.is_pay, t.memo, t.check_time,
       case when t.down is not null or t.up is not null then t.down || '-' || t.up end downandup,
       (select min(pm.com_id) from tj_person_meal pm join tc_com_detail d on d.com_id = pm.com_id
         where pm.reg_id = t.reg_id and d.item_id = t.item_id) comid,
       cw.real_name create_by, w.real_name modify_by, w.worker_id, w.worker_name, w.real_name, w.depa_id
from tj_check_item t
join tj_regist r on r.reg_id = t.reg_id
join xm_item i on i.item_id = t.item_id
left join xm_item k on k.item_id = i.father
left join xm_result_type rt on rt.result_type_id = i.result_type_id
left join xm_check_result_state f on f.check_result_flag_id = t.check_result_flag_id
left join jb_worker_lst w on w.worker_id = t.modify_by
left join jb_worker_lst cw on cw.worker_id = t.create_by;
