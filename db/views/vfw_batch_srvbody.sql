-- A batch's service bodies, each with its members' records of that body (reg_srvbody_id; null when none has one).
create or replace view vfw_batch_srvbody as
select t.batch_srvbody_id, t.body_id, j0.body_name, t.finish_time, t.gr_batch_id, t.is_finished, r.reg_srvbody_id
  from fw_batch_srvbody t
  left join fw_serverbodys j0 on j0.body_id = t.body_id
  left join (tt_gr_batchl_reg b join fw_reg_srvbody r on r.reg_id = b.reg_id) on b.gr_batch_id = t.gr_batch_id and r.body_id = t.body_id;
