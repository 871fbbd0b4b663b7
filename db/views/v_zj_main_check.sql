create or replace view v_zj_main_check as
select m.mc_id, m.modify_by, m.chushen_by, m.mc_date, c.reg_age age, c.*
from zj_main_check m
join v_fendavio_reg_client c on c.reg_id = m.reg_id;
