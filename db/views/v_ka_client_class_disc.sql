create or replace view v_ka_client_class_disc as
select t.*, u.use_state_name, c.real_name create_by_name, m.real_name modify_by_name, dt.client_discount_type_name, cc.class_name, cc.client_class_type_id, ct.client_class_type_name, decode(t.is_has_time, 1, '是', '否') is_has_time_show, decode(t.is_has_year, 1, '是', '否') is_has_year_show
from ka_client_class_disc t
left join qt_use_state u on u.use_state_id = t.use_state_id
left join jb_worker_lst c on c.worker_id = t.create_by
left join jb_worker_lst m on m.worker_id = t.modify_by
left join ka_client_discount_type dt on dt.client_discount_type_id = t.client_discount_type_id
left join ka_client_class cc on cc.client_class_id = t.client_class_id
left join ka_client_class_type ct on ct.client_class_type_id = cc.client_class_type_id;
