create or replace view v_tc_com_detail as
select d.com_id, d.create_time, i.item_id, i.item_name, i.father, i.note_type_id, n.note_type_name, i.price, i.discount, c.com_code, ks.item_name ksname
from tc_com_detail d
join xm_item i on i.item_id = d.item_id
join tc_com c on c.com_id = d.com_id
left join xm_item ks on ks.item_id = i.father
left join xm_note_type n on n.note_type_id = i.note_type_id;
