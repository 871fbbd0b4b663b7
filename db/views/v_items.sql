create or replace view v_items as
with recursive p(item_id, lst) as (
  select item_id, concat(',', item_id, ',') from xm_item where father is null or father = 0 or father = item_id
  union all
  select c.item_id, concat(p.lst, c.item_id, ',') from xm_item c join p on c.father = p.item_id where c.father <> c.item_id
)
select i.*, p.lst fatherlst, i.father ksnameid, ks.item_name ksname, n.note_type_name, n.place xm_note_type_place, k.item_kind_name, r.result_type_name, w.window_type_name, u.use_state_name
from xm_item i
left join p on p.item_id = i.item_id
left join xm_item ks on ks.item_id = i.father
left join xm_note_type n on n.note_type_id = i.note_type_id
left join xm_item_kind k on k.item_kind_id = i.item_kind_id
left join xm_result_type r on r.result_type_id = i.result_type_id
left join xm_window_type w on w.window_type_id = i.window_type_id
left join qt_use_state u on u.use_state_id = i.use_state_id;
