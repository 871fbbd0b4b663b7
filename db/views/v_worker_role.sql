create or replace view v_worker_role as
select w.worker_id, r.role_id, r.role_name
from jb_worker_lst w
join jb_wk_group_role gr on gr.group_id = w.group_id
join jb_wk_role_lst r on r.role_id = gr.role_id;
