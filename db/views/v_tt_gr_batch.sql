create or replace view v_tt_gr_batch as
select b.*, g.group_name, c.real_name create_by_name, m.real_name modify_by_name
from tt_gr_batch b
left join tt_groups g on g.group_id = b.group_id
left join jb_worker_lst c on c.worker_id = b.create_by
left join jb_worker_lst m on m.worker_id = b.modify_by;
