create or replace view v_kh_check_items_workstation as
select v.*, (select min(rt.time) from tj_reg_time rt where rt.reg_id = v.reg_id and rt.check_state_id = 3) first_check_date
from v_kh_check_items v;
