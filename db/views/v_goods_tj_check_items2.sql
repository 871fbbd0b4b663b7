-- The amounts come as doubles, which read as Oracle's numbers do (2, not 2.00): the consumption reports parse whole ones as integers.
create or replace view v_goods_tj_check_items2 as
select t.check_item_id, t.reg_id, r.cid, b.group_id, t.place com_id, t.item_id, i.item_name, t.is_checked, t.is_giveup, t.check_result_flag_id,
       cast(t.check_time as datetime) check_time, trunc(cast(t.check_time as datetime)) check_time2,
       g.g_wp_id, g.wpbh, g.wpmc, g.syyq, z.bs sygzlxbs, cast(x.syjl as double) syjl, cast(x.ksl as double) ksl, x.ycwpbh, cast(x.ycsyjl as double) ycsyjl, yc.g_wp_id ycg_wp_id, yc.wpmc ycwpmc
from tj_check_item t
join g_xmdyhc x on x.xmbh = t.item_id
join g_wp g on g.wpbh = x.wpbh
left join g_wp yc on yc.wpbh = x.ycwpbh
left join wz_zdb z on z.wz_zdb_id = x.sygzlx
left join xm_item i on i.item_id = t.item_id
left join tj_regist r on r.reg_id = t.reg_id
left join tt_gr_batchl_reg l on l.reg_id = t.reg_id
left join tt_gr_batch b on b.gr_batch_id = l.gr_batch_id;
