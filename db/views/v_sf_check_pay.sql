create or replace view v_sf_check_pay as
select p.create_time, p.check_pay_id, p.reg_id, p.create_by, p.modify_by, p.use_state_id, p.should_pay, p.is_pay_all, p.has_pay, p.place, p.memo,
       p.modify_time, p.pay_type_id, p.cid, u.use_state_name, cw.real_name create_by_name, mw.real_name modify_by_name
from sf_check_pay p
left join qt_use_state u on u.use_state_id = p.use_state_id
left join jb_worker_lst cw on cw.worker_id = p.create_by
left join jb_worker_lst mw on mw.worker_id = p.modify_by;
