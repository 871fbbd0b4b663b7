create or replace view v_tt_groups_all as
select g.*, c.class_name
from tt_groups g
left join ka_client_class c on c.client_class_id = g.client_class_id;
