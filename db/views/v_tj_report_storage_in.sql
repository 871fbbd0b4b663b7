create or replace view v_tj_report_storage_in as
select s.*, r.barcode, r.cid, c.name
from tj_report_storage s
left join tj_regist r on r.reg_id = s.reg_id
left join kh_client c on c.cid = r.cid where s.report_state = 1;
