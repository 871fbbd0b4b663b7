create or replace view v_xm_summary_result as
select r.*, d.result, d."describe", d.item_id itemid, i.item_name, i.father ksnameid, k.item_name ksname, s.content
from xm_summary_result r
left join xm_result_disc d on d.result_disc_id = r.result_disct_id
left join xm_item i on i.item_id = d.item_id
left join xm_item k on k.item_id = i.father
left join xm_summary s on s.summary_id = r.m_ks_summary_id;
