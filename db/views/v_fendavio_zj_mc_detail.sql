create or replace view v_fendavio_zj_mc_detail as
select d.mc_detail_id, d.ksnameid, k.item_name ksname, d.item_name, d.check_result, rc.*
from zj_mc_detail d
join zj_main_check m on m.mc_id = d.mc_id
join v_fendavio_reg_client rc on rc.reg_id = m.reg_id
left join xm_item k on k.item_id = d.ksnameid;
