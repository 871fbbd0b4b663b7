create or replace view v_query_star_maincheck_doctor as
select m.mc_id, m.reg_id, r.barcode, k.ccode, k.name, s.sex_name, r.reg_age, m.main_check_state_id, m.chushen_by, m.create_by,
       w.real_name create_by_name, m.mc_date, m.create_time
from zj_main_check m
join tj_regist r on r.reg_id = m.reg_id
left join kh_client k on k.cid = r.cid
left join jb_sex_lst s on s.sex_id = k.sex_id
left join jb_worker_lst w on w.worker_id = m.create_by;
