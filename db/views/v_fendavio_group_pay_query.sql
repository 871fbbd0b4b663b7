create or replace view v_fendavio_group_pay_query as
select p.gr_pay_id, p.gr_batch_id, b.group_id, p.pay_type_id, p.should_pay, p.has_pay, p.memo, p.create_time
from sf_gr_pay p
join tt_gr_batch b on b.gr_batch_id = p.gr_batch_id;
