create or replace view v_tj_date_range as
select r.reg_id, r.arrange_start_time state_time, r.arrange_end_time end_time
from tj_regist r;
