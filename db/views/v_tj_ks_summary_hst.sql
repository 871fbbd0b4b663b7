create or replace view v_tj_ks_summary_hst as
select h.ks_summary_hst_id, h.reg_id, r.cid, r.barcode, h.item_id ksnameid, h.create_time, d.sum_content, d.is_abnormity,
       w.real_name modify_by
from tj_ks_summary_hst h
join tj_ks_sumary_detail d on d.ks_summary_hst_id = h.ks_summary_hst_id
left join tj_regist r on r.reg_id = h.reg_id
left join jb_worker_lst w on w.worker_id = d.modify_by;
