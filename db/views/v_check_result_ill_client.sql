create or replace view v_check_result_ill_client as
select d.ill_id, d.diagnose_result check_result, b.*
from zj_mc_diagnose d
join zj_main_check m on m.mc_id = d.mc_id
join v_new_reg_base b on b.reg_id = m.reg_id;
