create or replace view v_zj_main_admin_detail as
select d.mc_detail_id, d.mc_id, m.reg_id, d.ksnameid, k.item_name ksname, d.item_name, d.check_result, d.advice, d.memo,
       d.place, d.class, d.warning, d.use_state_id, d.pym, m.main_check_state_id, m.mc_date
from zj_mc_detail d
join zj_main_check m on m.mc_id = d.mc_id
left join xm_item k on k.item_id = d.ksnameid;
