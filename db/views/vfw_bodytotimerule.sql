create or replace view vfw_bodytotimerule as
select t.body_id, j0.body_name, t.srvcretotimerule_id, j1.timerule_name, t.timerule_name_id, j1.timetype_id, j2.timetype_name
  from fw_bodytotimerule t
  left join fw_serverbodys j0 on j0.body_id = t.body_id
  left join fw_timerule_name j1 on j1.timerule_name_id = t.timerule_name_id
  left join fw_timetype j2 on j2.timetype_id = j1.timetype_id;
