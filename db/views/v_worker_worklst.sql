create or replace view v_worker_worklst as
select w.worker_id, w.depa_id, w.group_id, w.worker_name, w.real_name, w.password, w.use_flag, c.wks_char_type_id, c.char_values,
       t.type_name, c.create_time, c.wks_id
from jb_worker_lst w
join jb_wks_char_lst c on c.worker_id = w.worker_id
left join jb_wks_char_type_lst t on t.wks_char_type_id = c.wks_char_type_id;
