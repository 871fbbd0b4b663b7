create or replace view v_zj_main_admin_detail as
select d.mc_detail_id, d.mc_id, m.reg_id, d.ksnameid, k.item_name ksname, d.item_name, d.check_result, d.advice, d.memo,
       d.place, d.class, d.warning, d.use_state_id, d.pym, m.main_check_state_id, m.mc_date,
       d.illinfo ill_id, il.ills_name, d.advicename, d.jb_zyyxzb_type_id, d.medical_adive medical_advice,
       d.contact_doctor_id contact_doctor, d.contact_date, d.rz_flag,
       r.cid, r.barcode, m.create_time, cs.real_name chushenname
from zj_mc_detail d
join zj_main_check m on m.mc_id = d.mc_id
left join tj_regist r on r.reg_id = m.reg_id
left join jb_worker_lst cs on cs.worker_id = m.chushen_by
left join xm_item k on k.item_id = d.ksnameid
left join report_m_iils il on il.report_m_iils_id = d.illinfo;
