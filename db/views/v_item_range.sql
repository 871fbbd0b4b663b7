create or replace view v_item_range as
select r.*, i.item_name, p.person_name, p.sex, p.age_down, p.age_up, p.place xm_person_place
from xm_range r
left join xm_item i on i.item_id = r.item_id
left join xm_person p on p.person_id = r.person_id;
