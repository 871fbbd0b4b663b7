create or replace view v_tj_check_items_wpgl as
select t.check_item_id, t.reg_id, r.cid, b.group_id, t.item_id, i.father ksid,
       cast(t.check_time as datetime) check_time, trunc(cast(t.check_time as datetime)) check_time2
from tj_check_item t
join xm_item i on i.item_id = t.item_id
left join tj_regist r on r.reg_id = t.reg_id
left join tt_gr_batchl_reg l on l.reg_id = t.reg_id
left join tt_gr_batch b on b.gr_batch_id = l.gr_batch_id
where t.is_checked = 1 and nvl(t.is_giveup, 0) = 0;
