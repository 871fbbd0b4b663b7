create or replace view v_client_check_state_lw as
select r.reg_id, r.cid, r.check_state_id, r.arrange_start_time arrange_time, r.create_time reg_date
from tj_regist r;
