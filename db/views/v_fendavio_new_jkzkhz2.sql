create or replace view v_fendavio_new_jkzkhz2 as
select i.report_m_iils_id, d.*
from v_fendavio_new_jkzkhz d
join report_m_iils_detial i on i.detial_name = d.check_result;
