create or replace view vfw_grptosrvbody as
select t.body_id, j0.body_name, t.group_id, j1.group_name, t.grpsrvbody_id, t.isdefault, t.isuse
  from fw_grptosrvbody t
  left join fw_serverbodys j0 on j0.body_id = t.body_id
  left join tt_groups j1 on j1.group_id = t.group_id;
