create or replace view vfw_timerule_name as
select t.belatedays, t.enddate, t.isbelate, t.startdate, t.timerule_name, t.timerule_name_id, t.timetype_id, j0.timetype_name
  from fw_timerule_name t
  left join fw_timetype j0 on j0.timetype_id = t.timetype_id;
