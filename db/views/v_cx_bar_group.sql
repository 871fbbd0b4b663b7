create or replace view v_cx_bar_group as
select t.*, j0.bar_gr_type_name, j1.real_name create_by_name, j2.real_name modify_by_name, j3.tube_clour_type_name, j4.use_state_name
from cx_bar_group t
left join cx_bar_gr_type j0 on j0.bar_gr_type_id = t.bar_gr_type_id
left join jb_worker_lst j1 on j1.worker_id = t.create_by
left join jb_worker_lst j2 on j2.worker_id = t.modify_by
left join cx_tube_clour_type j3 on j3.tube_clour_type_id = t.tube_clour_type_id
left join qt_use_state j4 on j4.use_state_id = t.use_state_id;
