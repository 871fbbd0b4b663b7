create or replace view vfw_reg_srvbody as
select t.body_id, j0.body_name, t.finish_time, t.is_finished, t.reg_id, t.reg_srvbody_id
  from fw_reg_srvbody t
  left join fw_serverbodys j0 on j0.body_id = t.body_id;
