create or replace view v_tj_regist_checklst as
select r.reg_id, r.cid, r.barcode, r.check_times, r.reg_age, t.check_state_id, s.check_state_name, t.time
from tj_reg_time t
join tj_regist r on r.reg_id = t.reg_id
left join tj_check_state s on s.check_state_id = t.check_state_id;
