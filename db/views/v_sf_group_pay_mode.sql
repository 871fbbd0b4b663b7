create or replace view v_sf_group_pay_mode as
select t.*, m.pay_mode_name, w.worker_name, w.real_name
from sf_group_pay_mode t
left join sf_pay_mode m on m.pay_mode_id = t.pay_mode_id
left join jb_worker_lst w on w.worker_id = t.create_by;
