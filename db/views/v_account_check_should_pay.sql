create or replace view v_account_check_should_pay as
select c.check_pay_id, c.reg_id, c.cid, c.pay_type_id, c.should_pay, c.has_pay, c.create_time
from sf_check_pay c;
