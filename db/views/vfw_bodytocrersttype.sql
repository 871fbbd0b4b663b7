create or replace view vfw_bodytocrersttype as
select t.body_id, j0.body_name, t.bodytocrersttype_id, t.creresttype_id, j1.creresttype_name, t.isdefault, t.isuse, t.place
  from fw_bodytocrersttype t
  left join fw_serverbodys j0 on j0.body_id = t.body_id
  left join fw_crersttype j1 on j1.creresttype_id = t.creresttype_id;
