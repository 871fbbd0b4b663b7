create or replace view v_tj_process_record as
select p.record_id, p.reg_id, r.barcode, t.time sign_date, r.create_time reg_date, p.create_by, c.real_name create_name,
       p.modify_by, m.real_name modify_name, p.createtime, p.endtime, p.curr_ksid, p.node_name, p.next_node_tip,
       p.realnext_node_id, p.realnext_node_name
from tj_process_record p
left join tj_regist r on r.reg_id = p.reg_id
left join (select reg_id, min(time) time from tj_reg_time group by reg_id) t on t.reg_id = p.reg_id
left join jb_worker_lst c on c.worker_id = p.create_by
left join jb_worker_lst m on m.worker_id = p.modify_by;
