create or replace view v_jb_worker_role_function as
select rf.role_id, rf.function_id, rf.use_flag, rf.worker_id, rf.create_time, r.role_name, f.function_name,
       r.order_id role_order_id, f.order_id function_order_id
from jb_worker_role_function rf
join jb_wk_role_lst r on r.role_id = rf.role_id
join jb_function_lst f on f.function_id = rf.function_id;
