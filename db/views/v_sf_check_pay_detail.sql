create or replace view v_sf_check_pay_detail as
select d.*, d.create_time pay_time, d.create_time modify_time, m.pay_mode_name, w.worker_name create_by_name, w.real_name, c.reg_id, c.pay_type_id, r.barcode, r.clerk_code
from sf_check_pay_detail d
join sf_check_pay c on c.check_pay_id = d.check_pay_id
left join tj_regist r on r.reg_id = c.reg_id
left join sf_pay_mode m on m.pay_mode_id = d.pay_mode_id
left join jb_worker_lst w on w.worker_id = d.create_by;
