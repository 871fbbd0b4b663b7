create or replace view v_fendavio_come_person as
select rc.reg_id, rc.cid, rc.sex_id, rc.group_id, br.gr_batch_id
from v_fendavio_reg_client rc
left join tt_gr_batchl_reg br on br.reg_id = rc.reg_id
where exists (select 1 from zj_main_check m where m.reg_id = rc.reg_id);
