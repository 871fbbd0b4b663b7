-- One row per service body of a batch. reg_srvbody_id is the first of its members' records of that body
-- (null when none has one): a single column can hold only one of them.
create or replace view vfw_batch_srvbody as
select t.batch_srvbody_id, t.body_id, j0.body_name, t.finish_time, t.gr_batch_id, t.is_finished,
       (select min(r.reg_srvbody_id) from tt_gr_batchl_reg b join fw_reg_srvbody r on r.reg_id = b.reg_id
         where b.gr_batch_id = t.gr_batch_id and r.body_id = t.body_id) reg_srvbody_id
  from fw_batch_srvbody t
  left join fw_serverbodys j0 on j0.body_id = t.body_id;
