create or replace view v_yl_check_items_for_baobiao as
select ci.reg_id, ci.item_id, i.item_name, i.father ksnameid, ci.check_rusult, i.unit,
       case when ci.down is not null or ci.up is not null then ci.down || '-' || ci.up end ckfv,
       ci.result_state, ci.check_result_flag_id, i.pro_name, ci.is_aftercheck aftercheck, ci.report_after_check,
       cast(null as varchar2(200)) memo2, pm.com_id comid, c.com_name, ci.is_checked,
       ci.create_by create_by_id, ci.modify_by modify_by_id
from tj_check_item ci
join xm_item i on i.item_id = ci.item_id
left join tj_person_meal pm on pm.reg_id = ci.reg_id and pm.com_id in (select d.com_id from tc_com_detail d where d.item_id = ci.item_id)
left join tc_com c on c.com_id = pm.com_id;
