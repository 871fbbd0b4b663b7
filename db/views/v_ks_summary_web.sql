create or replace view v_ks_summary_web as
select s.reg_id, s.item_id ks_id, k.item_code ks_code, k.item_name ks_name, d.sum_content, d.is_abnormity, d.place,
       w.real_name doctor_name, s.modify_time
from tj_ks_summary s
join xm_item k on k.item_id = s.item_id
left join tj_ks_sumary_detail d on d.ks_summary_id = s.ks_summary_id
left join jb_worker_lst w on w.worker_id = s.modify_by;
