create or replace view v_fendavio_reg_client_check_state as
select r.reg_id, r.cid, r.trade_type_id, r.check_state_id, r.book_discont_price, b.group_id regin_groupid, g.group_name regin_groupname
from tj_regist r
left join tt_gr_batchl_reg br on br.reg_id = r.reg_id
left join tt_gr_batch b on b.gr_batch_id = br.gr_batch_id
left join tt_groups g on g.group_id = b.group_id;
