create or replace view v_tj_reg_time as
select t.reg_time_id, t.reg_id, r.cid, r.barcode, t.time, t.create_by, w.real_name create_by_name, t.check_state_id, s.check_state_name, t.memo,
       (select max(c.check_in_no) from tj_check_in c where c.reg_id = r.reg_id) check_in_no
from tj_reg_time t
join tj_regist r on r.reg_id = t.reg_id
left join tj_check_state s on s.check_state_id = t.check_state_id
left join jb_worker_lst w on w.worker_id = t.create_by;
