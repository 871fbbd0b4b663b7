create or replace view v_tt_batchl_reg_meal_com as
select g.group_id, g.gr_batch_id, x.reg_id, c.com_id, c.com_name, c.pay_price, c.discount
from tt_gr_batchl_reg x
join tt_gr_batch g on g.gr_batch_id = x.gr_batch_id
join tj_person_meal p on p.reg_id = x.reg_id
join tc_com c on c.com_id = p.com_id;
