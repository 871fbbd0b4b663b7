-- Abnormities found on a client's last check-up through its abnormal check items (the abnormity's items).
create or replace view v_fendavio_last_check_item_yc_item as
select r.cid, r.barcode, r.reg_id, a.report_m_abnormitys_id yc_id, a.abnormitys_name yc_name
from tj_regist r
join tj_check_item i on i.reg_id = r.reg_id and i.check_result_flag_id <> 1
join report_m_abnormitys_coms c on c.com_id = i.item_id
join report_m_abnormitys a on a.report_m_abnormitys_id = c.report_m_abnormitys_id
where r.reg_id = (select max(l.reg_id) from tj_regist l where l.cid = r.cid);
