create or replace view v_xm_result_disc as
select d.*, d.agedown age_down, d.ageup age_up, i.item_name, i.father ksnameid, k.item_name ksname, s.check_result_flag_name, u.use_state_name,
       decode(d.is_zyyxzb, 1, '是', '否') is_zyyxzb_name, z.type_name, decode(d.create_summary, 1, '是', '否') create_summary_name,
       (select decode(count(*), 0, 0, 1) from zj_m_advice a where a.item_id = i.father and a.familiar_check_result = d.familiar_check_result) isexitsmaincheckadvice
from xm_result_disc d
left join xm_item i on i.item_id = d.item_id
left join xm_item k on k.item_id = i.father
left join xm_check_result_state s on s.check_result_flag_id = d.check_result_flag_id
left join qt_use_state u on u.use_state_id = d.use_state_id
left join jb_zyyxzb_type z on z.jb_zyyxzb_type_id = d.jb_zyyxzb_type_id;
