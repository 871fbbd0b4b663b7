create or replace view v_fendavio_check_item_yc_item_mb as
select r.cid, r.reg_id, a.report_m_abnormitys_id yc_id, a.abnormitys_name yc_name, a.state, t.item_id, i.item_name,
       t.check_rusult, t.result_state, t.check_result_flag_id, t.is_checked
from tj_check_item t
join tj_regist r on r.reg_id = t.reg_id
join report_m_abnormitys_coms m on m.com_id = t.item_id
join report_m_abnormitys a on a.report_m_abnormitys_id = m.report_m_abnormitys_id
left join xm_item i on i.item_id = t.item_id
where t.is_checked = 1 and t.check_result_flag_id > 1
union all
select r.cid, r.reg_id, a.report_m_abnormitys_id, a.abnormitys_name, a.state, t.item_id, i.item_name,
       t.check_rusult, t.result_state, t.check_result_flag_id, t.is_checked
from report_m_abnormitys a
join report_m_abnormitys_detail ad on ad.report_m_abnormitys_id = a.report_m_abnormitys_id
join xm_item i on i.item_id = ad.abnormitys_detail_ksname_id
join tj_check_item t on t.item_id = i.item_id
join tj_regist r on r.reg_id = t.reg_id;
