create or replace view v_tj_date_range as
select reg_id, arrange_start_time state_time, arrange_end_time end_time
from tj_regist
where arrange_start_time is not null;
