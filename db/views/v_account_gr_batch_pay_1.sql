create or replace view v_account_gr_batch_pay_1 as
select * from v_account_gr_batch_pay;
