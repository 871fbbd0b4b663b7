create or replace view v_fendavio_check_time as
select r.reg_id, r.create_time time from tj_regist r;
