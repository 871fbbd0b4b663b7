create or replace view v_jb_error_log as
select l.error_log_id, l.error_id, l.worker_id, l.create_time, e.error_content
from jb_error_log l
left join jb_error_lst e on e.error_id = l.error_id;
