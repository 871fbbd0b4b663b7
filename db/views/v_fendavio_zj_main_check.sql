create or replace view v_fendavio_zj_main_check as
select m.mc_id, m.reg_id, m.mc_date, w.real_name worker_name, m.modify_by
from zj_main_check m
left join jb_worker_lst w on w.worker_id = m.modify_by;
