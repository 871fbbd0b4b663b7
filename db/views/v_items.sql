create or replace view v_items as
select t.item_id, t.item_name, t.father ksnameid, k.item_name ksname, t.note_type_id, t.place, t.pym, t.use_state_id
from xm_item t
left join xm_item k on k.item_id = t.father;
