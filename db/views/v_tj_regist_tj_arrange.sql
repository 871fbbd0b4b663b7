create or replace view v_tj_regist_tj_arrange as
select r.reg_id, r.barcode, r.cid, r.arrange_id, a.state_time, a.end_time
from tj_regist r
join tj_arrange a on a.arrange_id = r.arrange_id;
