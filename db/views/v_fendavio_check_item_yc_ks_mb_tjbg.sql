create or replace view v_fendavio_check_item_yc_ks_mb_tjbg as
select v.*, k.name, k.ccode, r.barcode, a.place
from v_fendavio_check_item_yc_ks_mb v
join tj_regist r on r.reg_id = v.reg_id
join kh_client k on k.cid = v.cid
join report_m_abnormitys a on a.report_m_abnormitys_id = v.yc_id;
