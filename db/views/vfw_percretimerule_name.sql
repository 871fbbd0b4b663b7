create or replace view vfw_percretimerule_name as
select t.cretime_name_id, t.percrerule_id, j0.rulename, j1.timerule_name, t.timerule_nameid timerule_name_id
  from fw_percretimerule_name t
  left join fw_perscreaterule j0 on j0.percrerule_id = t.percrerule_id
  left join fw_timerule_name j1 on j1.timerule_name_id = t.timerule_nameid;
