create or replace view v_sf_group_pay as
select p.*, w.worker_name, w.real_name
from sf_group_pay p
left join jb_worker_lst w on w.worker_id = p.pay_over_by;
