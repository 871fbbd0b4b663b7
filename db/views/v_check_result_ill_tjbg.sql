create or replace view v_check_result_ill_tjbg as
select d.ill_id, i.ills_name, i.ills_type_id, i.sicken_rate, i.memo, i.advice, i.bigtype, i.smalltype, i.place, rc.cid, rc.name, rc.reg_id, r.barcode, rc.sex_id, rc.reg_age, c.ccode
from zj_mc_diagnose d
join report_m_iils i on i.report_m_iils_id = d.ill_id
join zj_main_check m on m.mc_id = d.mc_id
join v_fendavio_reg_client rc on rc.reg_id = m.reg_id
join tj_regist r on r.reg_id = rc.reg_id
left join kh_client c on c.cid = rc.cid;
