create or replace view zyl_v_zj_main_check as
select m.*, s.mc_state_name
from zj_main_check m
left join zj_mc_state s on s.mc_state_id = m.main_check_state_id;
