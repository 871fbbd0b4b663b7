create or replace view v_client_pay_com_detail_yl as
select * from v_client_pay_com_detail;
