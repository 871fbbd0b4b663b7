create or replace view v_zyb_whys_zyb as
select r.reg_id, w.real_name 鉴定医生, r.check_date create_time, r.zyb_result_name 职业病名称
from tj_zyb_result r
left join jb_worker_lst w on w.worker_id = r.creat_by
where r.zyb_result_type = 3;
