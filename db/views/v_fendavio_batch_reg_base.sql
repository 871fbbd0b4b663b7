create or replace view v_fendavio_batch_reg_base as
select br.reg_id, br.gr_batch_id, b.group_id
from tt_gr_batchl_reg br
join tt_gr_batch b on b.gr_batch_id = br.gr_batch_id;
