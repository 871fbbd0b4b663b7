create or replace view v_fendavio_check_time as
select t.reg_id, t.time from tj_reg_time t where t.check_state_id = 3;
