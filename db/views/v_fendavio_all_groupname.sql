create or replace view v_fendavio_all_groupname as
select g.group_id, get_group_all_name_by_id(g.group_id) allname
from tt_groups g;
