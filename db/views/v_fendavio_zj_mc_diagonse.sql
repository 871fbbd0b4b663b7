create or replace view v_fendavio_zj_mc_diagonse as
select d.main_check_diagnose_id, d.ill_id, d.diagnose_result, rc.*
from zj_mc_diagnose d
join zj_main_check m on m.mc_id = d.mc_id
join v_fendavio_reg_client rc on rc.reg_id = m.reg_id;
