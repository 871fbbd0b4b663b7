create or replace view v_sf_check_pay_detail_1 as
select * from v_sf_check_pay_detail;
