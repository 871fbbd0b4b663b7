create or replace view v_new_reg_1 as
select * from v_new_reg_base;
