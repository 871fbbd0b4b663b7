create or replace view v_tj_m_arrange as
select a.m_arrange_id, a.worker_id, w.real_name worker_name, a.state_time, a.end_time, a.use_state_id, a.place, a.memo, a.create_by, a.create_time
from tj_m_arrange a
left join jb_worker_lst w on w.worker_id = a.worker_id;
