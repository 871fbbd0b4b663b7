create or replace view v_ill_detail as
select d.report_m_iils_detial_id, d.detial_name, d.report_m_iils_id, d.place, i.ills_name
from report_m_iils_detial d
join report_m_iils i on i.report_m_iils_id = d.report_m_iils_id;
