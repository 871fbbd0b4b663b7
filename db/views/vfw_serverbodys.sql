create or replace view vfw_serverbodys as
select t.body_id, t.body_name, j0.bodynode_type_id, t.bodyrule_code, t.bodytype_id, j0.bodytype_name, t.create_by_id, t.create_time, t.father, t.ismodifydel, t.isuse, j2.rulename, t.srvboy_crerule_id, j1.typename
  from fw_serverbodys t
  left join fw_bodytype j0 on j0.bodytype_id = t.bodytype_id
  left join fw_bodytype_nodetype j1 on j1.bodynode_type_id = j0.bodynode_type_id
  left join fw_bodycreaterule j2 on j2.srvboy_crerule_id = t.srvboy_crerule_id;
