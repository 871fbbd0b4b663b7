create or replace view v_xts_ills as
select m.reg_id, r.reg_age, k.sex_id, d.ill_id, i.row_index_man, i.row_index_woman
from zj_mc_diagnose d
join zj_main_check m on m.mc_id = d.mc_id
join report_m_iils i on i.report_m_iils_id = d.ill_id
join tj_regist r on r.reg_id = m.reg_id
join kh_client k on k.cid = r.cid;
