create or replace view v_wz_log_zy as
select l.* from wz_log l where l.wktype = 1;
