create or replace view v_jb_wk_group_role as
select gr.group_id, gr.role_id, gr.worker_id, gr.create_time, r.role_name, r.order_id role_order_id, g.group_name,
       g.order_id group_order_id, r.parent_id, r.order_id, r.use_flag
from jb_wk_group_role gr
join jb_wk_role_lst r on r.role_id = gr.role_id
join jb_wk_group_lst g on g.group_id = gr.group_id;
