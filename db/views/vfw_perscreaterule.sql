create or replace view vfw_perscreaterule as
select t.create_by_id, t.create_time, t.cusidfieldname, t.grpidfieldname, t.isuse, t.modify_by_id, t.modify_time, t.percrerule_id, t.percreruletype_id, j0.percreruletype_name, t.place, t.pym, t.rulename, t.rulesql
  from fw_perscreaterule t
  left join fw_perscreateruletype j0 on j0.percreruletype_id = t.percreruletype_id;
