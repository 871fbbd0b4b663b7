create or replace view v_account_should_pay_isreceive as
select * from v_account_should_pay_noreceive where is_receive = 1;
