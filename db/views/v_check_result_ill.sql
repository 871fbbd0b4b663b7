create or replace view v_check_result_ill as
select d.ill_id, i.ills_name, rc.*
from zj_mc_diagnose d
join report_m_iils i on i.report_m_iils_id = d.ill_id
join zj_main_check m on m.mc_id = d.mc_id
join v_fendavio_reg_client rc on rc.reg_id = m.reg_id;
