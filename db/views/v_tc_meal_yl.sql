create or replace view v_tc_meal_yl as
select * from v_tc_meal;
