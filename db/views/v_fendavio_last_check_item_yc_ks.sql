-- Abnormities found on a client's last check-up through the abnormal summary lines, naming them, of the abnormity's departments.
create or replace view v_fendavio_last_check_item_yc_ks as
select r.cid, r.barcode, r.reg_id, a.report_m_abnormitys_id yc_id, a.abnormitys_name yc_name
from tj_regist r
join tj_ks_summary s on s.reg_id = r.reg_id
join tj_ks_sumary_detail d on d.ks_summary_id = s.ks_summary_id and d.is_abnormity <> 1
join report_m_abnormitys_detail k on k.abnormitys_detail_ksname_id = s.item_id
join report_m_abnormitys a on a.report_m_abnormitys_id = k.report_m_abnormitys_id and instr(d.sum_content, a.abnormitys_name) > 0
where r.reg_id = (select max(l.reg_id) from tj_regist l where l.cid = r.cid);
