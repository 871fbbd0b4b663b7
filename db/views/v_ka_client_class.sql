create or replace view v_ka_client_class as
select t.*, u.use_state_name, c.real_name create_by_name, m.real_name modify_by_name, ct.client_class_type_name
from ka_client_class t
left join qt_use_state u on u.use_state_id = t.use_state_id
left join jb_worker_lst c on c.worker_id = t.create_by
left join jb_worker_lst m on m.worker_id = t.modify_by
left join ka_client_class_type ct on ct.client_class_type_id = t.client_class_type_id;
