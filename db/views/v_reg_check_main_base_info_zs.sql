create or replace view v_reg_check_main_base_info_zs as
select m.reg_id, m.mc_date, w.real_name worker_name, r.arrange_start_time arrangedate
from zj_main_check m
join tj_regist r on r.reg_id = m.reg_id
left join jb_worker_lst w on w.worker_id = m.modify_by;
