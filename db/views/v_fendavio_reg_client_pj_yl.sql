-- group_topname (总团体) is the group's topmost parent (its father followed up while it is a group).
create or replace view v_fendavio_reg_client_pj_yl as
with recursive up(group_id, top_id, top_name, father, lvl) as (
  select group_id, group_id, group_name, father, 0 from tt_groups
  union all
  select u.group_id, t.group_id, t.group_name, t.father, u.lvl + 1 from up u join tt_groups t on t.group_id = u.father where u.lvl < 20
)
select c.*, r.reg_id, r.barcode, a.state_time pj_start_time, a.end_time pj_end_time,
       tp.top_name group_topname
from tj_regist r
join v_fendavio_client c on c.cid = r.cid
left join tj_arrange a on a.arrange_id = r.arrange_id
left join tt_groups g on g.group_id = c.group_id
left join (select group_id, top_name from up where not exists (select 1 from tt_groups x where x.group_id = up.father)) tp on tp.group_id = g.group_id;
