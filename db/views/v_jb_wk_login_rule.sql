create or replace view v_jb_wk_login_rule as
select r.group_id, r.wks_group_id, r.time_interval_id, g.group_name, t.time_interval_name, w.worker_id
from jb_wk_login_rule r
join jb_worker_lst w on w.group_id = r.group_id
left join jb_wk_group_lst g on g.group_id = r.group_id
left join jb_time_interval_lst t on t.time_interval_id = r.time_interval_id;
