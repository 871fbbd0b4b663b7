create or replace view v_fendavio_gr_pay_chcekstate as
select l.reg_id, l.gr_batch_id, b.group_id, r.check_state_id, r.create_time
from tt_gr_batchl_reg l
join tt_gr_batch b on b.gr_batch_id = l.gr_batch_id
join tj_regist r on r.reg_id = l.reg_id;
