create or replace view v_sf_advance_pay_detail as
select d.*, a.group_id, g.group_name, c.real_name create_name
from sf_advance_pay_detail d
join sf_advance_pay a on a.advance_pay_id = d.advance_pay_id
left join tt_groups g on g.group_id = a.group_id
left join jb_worker_lst c on c.worker_id = d.create_by;
