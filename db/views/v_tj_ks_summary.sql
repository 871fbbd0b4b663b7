create or replace view v_tj_ks_summary as
select s.ks_summary_id, s.reg_id, r.cid, r.barcode, s.item_id ksnameid, k.item_name ksname, k.window_place,
       d.ks_sumary_detail_id, d.sum_content, d.is_abnormity, d.is_abnormity check_result_flag_id, d.memo, d.jb_zyyxzb_type_id,
       d.select_diagnosis, d.place,
       (select max(a.familiar_check_result) from zj_m_advice a where a.item_id = s.item_id and a.familiar_check_result = d.sum_content) familiar_check_result,
       (select max(a.advice) from zj_m_advice a where a.item_id = s.item_id and a.familiar_check_result = d.sum_content) advice,
       s.modify_by, s.modify_time, w.real_name
from tj_ks_summary s
join tj_ks_sumary_detail d on d.ks_summary_id = s.ks_summary_id
left join tj_regist r on r.reg_id = s.reg_id
left join xm_item k on k.item_id = s.item_id
left join jb_worker_lst w on w.worker_id = s.modify_by;
