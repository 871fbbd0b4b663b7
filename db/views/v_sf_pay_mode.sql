create or replace view v_sf_pay_mode as
select * from v_sf_pay_mode_all;
