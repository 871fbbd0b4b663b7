create or replace view v_tt_groups as
with recursive chain(group_id, father, lst, depth) as (
  select group_id, father, cast(',' || group_id || ',' as varchar(2000)), 0 from tt_groups
  union all
  select c.group_id, g.father, ',' || g.group_id || c.lst, c.depth + 1
  from chain c join tt_groups g on g.group_id = c.father and g.group_id <> c.group_id
  where c.depth < 50
)
select t.*, cc.class_name, u.use_state_name, f.lst fatherlst, f.lst fatherlst1
from tt_groups t
join chain f on f.group_id = t.group_id and f.depth = (select max(d.depth) from chain d where d.group_id = t.group_id)
left join ka_client_class cc on cc.client_class_id = t.client_class_id
left join qt_use_state u on u.use_state_id = t.use_state_id;
