create or replace view v_fendavio_check_item_yc_ks_mb as
select r.cid, r.reg_id, a.report_m_abnormitys_id yc_id, a.abnormitys_name yc_name, a.state, s.item_id ksnameid, s.item_id, k.item_name,
       d.sum_content, d.sum_content check_rusult, null result_state, 2 check_result_flag_id, 1 is_checked
from tj_ks_summary s
join tj_ks_sumary_detail d on d.ks_summary_id = s.ks_summary_id and d.is_abnormity <> 1
join tj_regist r on r.reg_id = s.reg_id
join report_m_abnormitys_detail m on m.abnormitys_detail_ksname_id = s.item_id
join report_m_abnormitys a on a.report_m_abnormitys_id = m.report_m_abnormitys_id
left join xm_item k on k.item_id = s.item_id
where d.sum_content like '%' || a.abnormitys_name || '%'
union all
select r.cid, r.reg_id, a.report_m_abnormitys_id, a.abnormitys_name, a.state, i.father, t.item_id, i.item_name,
       null, t.check_rusult, t.result_state, t.check_result_flag_id, t.is_checked
from report_m_abnormitys a
join report_m_abnormitys_detail ad on ad.report_m_abnormitys_id = a.report_m_abnormitys_id
join xm_item i on i.father = ad.abnormitys_detail_ksname_id
join tj_check_item t on t.item_id = i.item_id
join tj_regist r on r.reg_id = t.reg_id;
