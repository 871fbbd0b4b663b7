create or replace view v_sf_gr_pay_max_money as
select b.group_id, b.gr_batch_id, r.reg_id, r.should_pay
from tt_gr_batchl_reg x
join tt_gr_batch b on b.gr_batch_id = x.gr_batch_id
join tj_regist r on r.reg_id = x.reg_id;
