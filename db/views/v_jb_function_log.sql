create or replace view v_jb_function_log as
select l.worker_id, l.function_id, l.create_time, f.function_name
from jb_function_log l
left join jb_function_lst f on f.function_id = l.function_id;
