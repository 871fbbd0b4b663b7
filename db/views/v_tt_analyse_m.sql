create or replace view v_tt_analyse_m as
select t.*, u.use_state_name, c.real_name create_by_name, m.real_name modify_by_name
from tt_analyse_m t
left join qt_use_state u on u.use_state_id = t.use_state_id
left join jb_worker_lst c on c.worker_id = t.create_by
left join jb_worker_lst m on m.worker_id = t.modify_by;
