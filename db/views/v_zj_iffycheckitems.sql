create or replace view v_zj_iffycheckitems as
select s.reg_id, s.item_id, k.item_id ksnameid, k.item_name ksname, k.window_place, d.place, d.sum_content,
       d.is_abnormity check_result_flag_id, nvl(d.jb_zyyxzb_type_id, 0) jb_zyyxzb_type_id, 0 issys, cast(null as varchar2(200)) check_value,
       a.advicename, a.advice
from tj_ks_sumary_detail d
join tj_ks_summary s on s.ks_summary_id = d.ks_summary_id
left join xm_item k on k.item_id = s.item_id
left join zj_m_advice a on a.item_id = s.item_id and a.familiar_check_result = d.sum_content;
