create or replace view v_sf_checkpaydetail_type as
select * from v_sf_check_pay_detail;
