create or replace view v_getallstate_time_bybarcode as
select r.barcode, r.reg_id, t.check_state_id, t.time, t.create_by
from tj_reg_time t
join tj_regist r on r.reg_id = t.reg_id;
