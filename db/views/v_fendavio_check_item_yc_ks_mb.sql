create or replace view v_fendavio_check_item_yc_ks_mb as
select a.report_m_abnormitys_id yc_id, a.abnormitys_name yc_name, a.state, r.cid, t.reg_id, t.item_id, i.item_name,
       t.check_rusult, t.result_state, t.check_result_flag_id
from report_m_abnormitys a
join report_m_abnormitys_detail ad on ad.report_m_abnormitys_id = a.report_m_abnormitys_id
join xm_item i on i.father = ad.abnormitys_detail_ksname_id
join tj_check_item t on t.item_id = i.item_id
join tj_regist r on r.reg_id = t.reg_id;
