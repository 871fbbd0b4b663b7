create or replace view v_xm_wk_summary_reslut as
select r.*, d.result, d."describe", d.item_id itemid, i.item_name, i.father ksnameid, k.item_name ksname, s.content
from xm_wk_summary_reslut r
left join xm_wk_result_disc d on d.worker_result_disc_id = r.worker_result_disc_id
left join xm_item i on i.item_id = d.item_id
left join xm_item k on k.item_id = i.father
left join xm_wk_summary s on s.wk_summary_id = r.worker_ks_summary_id;
