create or replace view v_xm_note_type as
select t.*, j0.real_name create_by_name, j1.real_name modify_by_name, j2.use_state_name
from xm_note_type t
left join jb_worker_lst j0 on j0.worker_id = t.create_by
left join jb_worker_lst j1 on j1.worker_id = t.modify_by
left join qt_use_state j2 on j2.use_state_id = t.use_state_id;
