create or replace view v_account_check_should_pay_1 as
select * from v_account_check_should_pay;
