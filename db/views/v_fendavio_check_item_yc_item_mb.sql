create or replace view v_fendavio_check_item_yc_item_mb as
select r.cid, r.reg_id, a.report_m_abnormitys_id yc_id, a.abnormitys_name yc_name, t.item_id, t.check_rusult
from tj_check_item t
join tj_regist r on r.reg_id = t.reg_id
join report_m_abnormitys_coms m on m.com_id = t.item_id
join report_m_abnormitys a on a.report_m_abnormitys_id = m.report_m_abnormitys_id
where t.is_checked = 1 and t.check_result_flag_id > 1;
