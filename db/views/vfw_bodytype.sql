create or replace view vfw_bodytype as
select t.bodynode_type_id, t.bodytype_id, t.bodytype_name, t.father, j0.typename
  from fw_bodytype t
  left join fw_bodytype_nodetype j0 on j0.bodynode_type_id = t.bodynode_type_id;
