create or replace view v_zj_check_man_diagnose as
select t.* from v_zj_mc_diagnose t;
