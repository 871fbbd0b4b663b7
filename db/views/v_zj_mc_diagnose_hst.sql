create or replace view v_zj_mc_diagnose_hst as
select d.*, r.cid, r.barcode
from v_zj_mc_diagnose d
join tj_regist r on r.reg_id = d.reg_id;
