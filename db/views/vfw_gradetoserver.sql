create or replace view vfw_gradetoserver as
select t.body_id, j0.body_name, j1.class_name class_name, t.client_class_id, t.gradesvr_id, t.isdefault, t.isuse
  from fw_gradetoserver t
  left join fw_serverbodys j0 on j0.body_id = t.body_id
  left join ka_client_class j1 on j1.client_class_id = t.client_class_id;
