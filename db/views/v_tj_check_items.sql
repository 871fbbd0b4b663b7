create or replace view v_tj_check_items as
select t.check_item_id, t.reg_id, r.cid, r.barcode, k.item_id ksnameid, k.item_name ksname, k.window_place kswindow_place, k.place ksplace, k.report_place ksreport_place,
       t.item_id, i.item_name, i.window_place, i.place, i.report_place, t.check_rusult, t.check_result_flag_id, f.check_result_flag_name, t.is_checked, t.item_type_id, t.is_pay,
       (select min(pm.com_id) from tj_person_meal pm join tc_com_detail d on d.com_id = pm.com_id
         where pm.reg_id = t.reg_id and d.item_id = t.item_id) comid
from tj_check_item t
join tj_regist r on r.reg_id = t.reg_id
join xm_item i on i.item_id = t.item_id
left join xm_item k on k.item_id = i.father
left join xm_check_result_state f on f.check_result_flag_id = t.check_result_flag_id;
