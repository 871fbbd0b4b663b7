create or replace view v_errorlis as
select * from v_jb_error_lst where use_flag = 1;
