create or replace view v_worker_fun_group__role as
select w.worker_id, fc.fun_ctrl_id, c.father, c.name_on_ctrl, c.ctrl_name, c.ctrl_mdl_id, q.use_state_id, c.memo, c.place, c.pym, c."key",
       q.is_show, q.is_defalt_show, w.worker_name, w.real_name, d.depa_name, w.use_flag, f.order_id, f.function_id, w.group_id,
       g.group_name, r.role_id, r.role_name, f.function_name, f.frm_name, p.ctrl_name father_name
from jb_worker_lst w
join jb_wk_group_role gr on gr.group_id = w.group_id
join jb_wk_role_lst r on r.role_id = gr.role_id
join jb_worker_role_function rf on rf.role_id = r.role_id
join jb_function_lst f on f.function_id = rf.function_id
join jb_fun_ctrl fc on fc.function_id = f.function_id
join jb_ctrl_model c on c.ctrl_mdl_id = fc.ctrl_mdl_id
left join jb_ctrl_model p on p.ctrl_mdl_id = c.father
left join jb_wk_group_lst g on g.group_id = w.group_id
left join jb_department_lst d on d.depa_id = w.depa_id
left join qt_use_state q on q.use_state_id = 1;
