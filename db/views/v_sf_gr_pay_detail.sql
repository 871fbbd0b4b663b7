create or replace view v_sf_gr_pay_detail as
select d.*, d.pay_time modify_time, p.gr_batch_id, p.pay_type_id, t.pay_type_name, m.pay_mode_name, b.grbatch, b.group_id, g.group_name,
       w.real_name create_by_name
from sf_gr_pay_detail d
join sf_gr_pay p on p.gr_pay_id = d.gr_pay_id
join tt_gr_batch b on b.gr_batch_id = p.gr_batch_id
left join tt_groups g on g.group_id = b.group_id
left join sf_pay_type t on t.pay_type_id = p.pay_type_id
left join sf_pay_mode m on m.pay_mode_id = d.pay_mode_id
left join jb_worker_lst w on w.worker_id = d.create_by;
