create or replace view v_jb_worker_lst_login as
select w.worker_id, w.depa_id, d.depa_name, w.group_id, g.group_name, w.worker_name, w.real_name, w.password, w.use_flag
from jb_worker_lst w
left join jb_department_lst d on d.depa_id = w.depa_id
left join jb_wk_group_lst g on g.group_id = w.group_id
where w.use_flag = 1;
