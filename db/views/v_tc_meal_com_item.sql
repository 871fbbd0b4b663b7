create or replace view v_tc_meal_com_item as
select mc.meal_id, c.com_id, c.com_name, i.item_id, i.item_name, i.note_type_id, n.note_type_name
from tc_meal_com mc
join tc_com c on c.com_id = mc.com_id
join tc_com_detail d on d.com_id = c.com_id
join xm_item i on i.item_id = d.item_id
left join xm_note_type n on n.note_type_id = i.note_type_id;
