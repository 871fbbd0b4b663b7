create or replace view v_zj_check_main as
select d.mc_detail_id, m.reg_id, d.ksnameid, k.item_name ksname, k.report_place ksreportplace, d.item_name, d.check_result,
       d.advicename, d.advice, d.class, m.mc_date, w.real_name worker_name, m.modify_by
from zj_mc_detail d
join zj_main_check m on m.mc_id = d.mc_id
left join xm_item k on k.item_id = d.ksnameid
left join jb_worker_lst w on w.worker_id = m.modify_by;
