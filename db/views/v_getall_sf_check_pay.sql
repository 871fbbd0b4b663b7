create or replace view v_getall_sf_check_pay as
select c.check_pay_id, c.reg_id, c.pay_type_id, c.should_pay, c.has_pay, c.is_pay_all, nvl(c.modify_time, c.create_time) pay_time,
       v.cid, v.name, v.sex_name, v.barcode, v.reg_age, r.check_times, t.pay_type_name, v.group_id, g.group_name,
       (select max(m.pay_mode_name) from sf_check_pay_detail d join sf_pay_mode m on m.pay_mode_id = d.pay_mode_id where d.check_pay_id = c.check_pay_id) pay_mode_name,
       w.worker_name, w.real_name, p.depa_name
from sf_check_pay c
left join v_reg_client v on v.reg_id = c.reg_id
left join tj_regist r on r.reg_id = c.reg_id
left join sf_pay_type t on t.pay_type_id = c.pay_type_id
left join tt_groups g on g.group_id = v.group_id
left join jb_worker_lst w on w.worker_id = c.create_by
left join jb_department_lst p on p.depa_id = w.depa_id;
