create or replace view v_fendavio_check_item_yc_ks_mb as
select r.cid, r.reg_id, a.report_m_abnormitys_id yc_id, a.abnormitys_name yc_name, s.item_id ksnameid, d.sum_content
from tj_ks_summary s
join tj_ks_sumary_detail d on d.ks_summary_id = s.ks_summary_id and d.is_abnormity = 1
join tj_regist r on r.reg_id = s.reg_id
join report_m_abnormitys_detail m on m.abnormitys_detail_ksname_id = s.item_id
join report_m_abnormitys a on a.report_m_abnormitys_id = m.report_m_abnormitys_id
where d.sum_content like '%' || a.abnormitys_name || '%';
