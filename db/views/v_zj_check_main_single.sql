create or replace view v_zj_check_main_single as
select * from v_zj_check_main;
