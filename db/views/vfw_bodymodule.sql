create or replace view vfw_bodymodule as
select t.body_mod_id, t.create_by_id, t.create_time, t.father, t.isdefault, t.isuse, t.memo, t.modbody, t.modify_by_id, t.modify_time, t.modshow, t.place, t.srvbodymodnodetype_id, j0.srvbodymodnodetype_name
  from fw_bodymodule t
  left join fw_srvbodymodnodetype j0 on j0.srvbodymodnodetype_id = t.srvbodymodnodetype_id;
