create or replace view v_worker_function as
select distinct w.worker_id, f.function_id, f.function_name
from jb_worker_lst w
join jb_wk_group_role gr on gr.group_id = w.group_id
join jb_worker_role_function rf on rf.role_id = gr.role_id
join jb_function_lst f on f.function_id = rf.function_id;
