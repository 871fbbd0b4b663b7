-- The units of the occupational summary: each group and check kind of the group registrations (a personal
-- occupational registration has no group to be summed under).
create or replace view v_zyb_hz_1 as
select distinct b.group_id, g.group_name, b.check_type
from v_tj_zyb_reg_client_base b
left join tt_groups g on g.group_id = b.group_id
where b.group_id is not null;
