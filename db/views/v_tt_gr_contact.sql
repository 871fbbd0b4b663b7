create or replace view v_tt_gr_contact as
select t.*, c.contact_type_name, g.group_name
from tt_gr_contact t
left join tt_contact_type c on c.contact_type_id = t.contact_type_id
left join tt_groups g on g.group_id = t.group_id;
