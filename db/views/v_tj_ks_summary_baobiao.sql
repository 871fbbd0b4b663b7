create or replace view v_tj_ks_summary_baobiao as
select s.ks_summary_id, s.reg_id, s.item_id ksnameid, k.item_name ksname, k.report_place ksplace, s.modify_by,
       mw.real_name modify_by_name, cw.real_name create_by_name, s.modify_time, r.barcode, d.sum_content,
       s.create_time create_time1, s.modify_time modify_time1
from tj_ks_summary s
join xm_item k on k.item_id = s.item_id
left join tj_regist r on r.reg_id = s.reg_id
left join tj_ks_sumary_detail d on d.ks_summary_id = s.ks_summary_id
left join jb_worker_lst mw on mw.worker_id = s.modify_by
left join jb_worker_lst cw on cw.worker_id = s.create_by;
