create or replace view v_tj_item_and_note_meaning as
select n.item_id, n.note_meaning_type_id
from xm_item_node_type n;
