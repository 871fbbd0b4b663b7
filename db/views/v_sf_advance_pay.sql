create or replace view v_sf_advance_pay as
select a.*, g.group_name, c.real_name create_name, m.real_name modify_name
from sf_advance_pay a
left join tt_groups g on g.group_id = a.group_id
left join jb_worker_lst c on c.worker_id = a.create_by
left join jb_worker_lst m on m.worker_id = a.modify_by;
