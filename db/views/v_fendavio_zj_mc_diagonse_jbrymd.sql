create or replace view v_fendavio_zj_mc_diagonse_jbrymd as
select d.main_check_diagnose_id, d.ill_id, d.diagnose_result, b.*, b.group_id_ss dwid
from zj_mc_diagnose d
join zj_main_check m on m.mc_id = d.mc_id
join v_fendavio_reg_client_base_hx b on b.reg_id = m.reg_id;
