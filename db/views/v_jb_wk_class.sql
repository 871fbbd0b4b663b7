create or replace view v_jb_wk_class as
select w.wk_class_id, w.worker_id, w.client_class_id, c.class_name, c.client_class_type_name
from jb_wk_class w
join v_ka_client_class c on c.client_class_id = w.client_class_id;
