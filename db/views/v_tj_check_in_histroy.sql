create or replace view v_tj_check_in_histroy as
select * from v_tj_check_in2;
