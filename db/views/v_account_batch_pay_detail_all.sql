create or replace view v_account_batch_pay_detail_all as
select t.*, t.group_id gr_id
from v_account_gr_batch_pay_detail t;
