create or replace view v_fendavio_tjzk_for_jilin as
select b.group_id, br.gr_batch_id, b.grbatch, r.reg_id, r.cid, r.check_state_id, r.guide_b_state_id
from tt_gr_batchl_reg br
join tt_gr_batch b on b.gr_batch_id = br.gr_batch_id
join tj_regist r on r.reg_id = br.reg_id;
