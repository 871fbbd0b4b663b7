create or replace view v_jl_reg_srbb as
select r.reg_id, r.cid, k.name, r.check_state_id, r.book_meal_price, r.create_time, b.group_id, br.gr_batch_id
from tj_regist r
join kh_client k on k.cid = r.cid
left join tt_gr_batchl_reg br on br.reg_id = r.reg_id
left join tt_gr_batch b on b.gr_batch_id = br.gr_batch_id;
