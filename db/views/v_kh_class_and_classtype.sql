create or replace view v_kh_class_and_classtype as
select c.client_class_id, c.class_name, c.client_class_type_id, t.client_class_type_name
from ka_client_class c
left join ka_client_class_type t on t.client_class_type_id = c.client_class_type_id;
