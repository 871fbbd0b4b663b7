create or replace view vfw_batch_srvbody as
select t.batch_srvbody_id, t.body_id, j0.body_name, t.finish_time, t.gr_batch_id, t.is_finished
  from fw_batch_srvbody t
  left join fw_serverbodys j0 on j0.body_id = t.body_id;
