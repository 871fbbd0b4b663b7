create or replace view v_jb_log as
select l.log_id, l.operate_type_id, l.log_type_id, l.worker_id, l.wks_id, l.worker_name, l.worker_ip,
       l.content_before_operate, l.content_after_operate, l.create_time, t.log_type_name, o.operate_type_name,
       s.wks_name, w.worker_name worker_loginname
from jb_log l
left join jb_log_type t on t.log_type_id = l.log_type_id
left join jb_operate_type o on o.operate_type_id = l.operate_type_id
left join jb_wks_lst s on s.wks_id = l.wks_id
left join jb_worker_lst w on w.worker_id = l.worker_id;
