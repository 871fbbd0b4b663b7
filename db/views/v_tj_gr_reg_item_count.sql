create or replace view v_tj_gr_reg_item_count as
select c.reg_id, br.gr_batch_id, c.pay_type_id, c.should_pay pay_price, c.create_time
from sf_check_pay c
join tt_gr_batchl_reg br on br.reg_id = c.reg_id;
