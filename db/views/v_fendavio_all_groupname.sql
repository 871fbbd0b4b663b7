create or replace view v_fendavio_all_groupname as
with recursive p(group_id, father, allname, n) as (
  select group_id, father, cast(group_name as varchar(2000)), 0 from tt_groups
  union all
  select p.group_id, g.father, concat(g.group_name, '-', p.allname), p.n + 1 from p join tt_groups g on g.group_id = p.father where p.n < 19
)
select p.group_id, p.allname
from p
where p.n = 19 or not exists (select 1 from tt_groups g where g.group_id = p.father);
