create or replace view v_fendavio_tj_check_items_zjgzl as
select z.mc_id, z.reg_id, z.create_by, z.modify_time, w.worker_name modify_by_name, w.real_name,
       r.barcode, r.reg_age, k.name, sx.sex_name, b.group_id
from zj_main_check z
join tj_regist r on r.reg_id = z.reg_id
left join jb_worker_lst w on w.worker_id = z.create_by
left join kh_client k on k.cid = r.cid
left join jb_sex_lst sx on sx.sex_id = k.sex_id
left join tt_gr_batchl_reg l on l.reg_id = z.reg_id
left join tt_gr_batch b on b.gr_batch_id = l.gr_batch_id;
