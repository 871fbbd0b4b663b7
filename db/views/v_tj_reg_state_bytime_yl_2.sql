create or replace view v_tj_reg_state_bytime_yl_2 as
select * from v_tj_reg_state_bytime_yl;
