create or replace view v_new_jkzkhz as
select b.reg_id, b.cid, b.reg_age, b.sex_name, b.group_id, b.gr_batch_id, d.diagnose_result check_result
from zj_mc_diagnose d
join zj_main_check m on m.mc_id = d.mc_id
join v_new_reg_base b on b.reg_id = m.reg_id;
