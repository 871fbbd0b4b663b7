create or replace view v_xm_worker_item as
select w.*, d.real_name doc, i.item_name, i.father, n.note_type_name, u.use_state_name, c.real_name create_by_name, m.real_name modify_by_name
from xm_worker_item w
left join jb_worker_lst d on d.worker_id = w.worker_id
left join xm_item i on i.item_id = w.item_id
left join xm_note_type n on n.note_type_id = i.note_type_id
left join qt_use_state u on u.use_state_id = w.use_state_id
left join jb_worker_lst c on c.worker_id = w.create_by
left join jb_worker_lst m on m.worker_id = w.modify_by;
