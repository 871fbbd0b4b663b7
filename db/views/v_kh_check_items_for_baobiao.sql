create or replace view v_kh_check_items_for_baobiao as
select ci.check_item_id, ci.reg_id, ci.item_id, i.item_name, i.father ksnameid, ci.check_rusult, i.unit,
       case when ci.down is not null or ci.up is not null then ci.down || '-' || ci.up end ckfv,
       ci.result_state, ci.check_result_flag_id, i.pro_name, ci.is_aftercheck aftercheck, ci.report_after_check, ci.is_checked,
       ci.create_by create_by_id, ci.modify_by modify_by_id, cw.real_name create_by, mw.real_name modify_by, ci.modify_time,
       (select min(pm.com_id) from tj_person_meal pm join tc_com_detail d on d.com_id = pm.com_id
         where pm.reg_id = ci.reg_id and d.item_id = ci.item_id) comid
from tj_check_item ci
join xm_item i on i.item_id = ci.item_id
left join jb_worker_lst cw on cw.worker_id = ci.create_by
left join jb_worker_lst mw on mw.worker_id = ci.modify_by
where ci.modify_by is not null;
