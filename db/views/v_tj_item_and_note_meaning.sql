create or replace view v_tj_item_and_note_meaning as
select n.item_id, n.note_meaning_type_id, m.note_meaning_type_name
from xm_item_node_type n
left join xm_note_meaning_type m on m.note_meaning_type_id = n.note_meaning_type_id;
