create or replace view v_fendavio_zj_mc_detail_grjbhz as
select m.reg_id, d.mc_detail_id, d.check_result, d.advice
from zj_mc_detail d
join zj_main_check m on m.mc_id = d.mc_id;
