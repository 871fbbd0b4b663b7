create or replace view v_fendavio_zj_mc_detail_jbrymd as
select d.mc_detail_id, d.ksnameid, d.item_name, d.check_result, d.advice, b.*, b.group_id_ss dwid
from zj_mc_detail d
join zj_main_check m on m.mc_id = d.mc_id
join v_fendavio_reg_client_base_hx b on b.reg_id = m.reg_id;
