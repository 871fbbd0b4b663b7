create or replace view v_zj_mc_diagnose as
select d.*, m.reg_id
from zj_mc_diagnose d
join zj_main_check m on m.mc_id = d.mc_id;
