create or replace view v_xm_range as
select r.*, i.item_name, i.father, p.person_name, p.person_code, u.use_state_name
from xm_range r
left join xm_item i on i.item_id = r.item_id
left join xm_person p on p.person_id = r.person_id
left join qt_use_state u on u.use_state_id = r.use_state_id;
