create or replace view vfw_bodytobodymod as
select t.body_id, t.body_mod_id, j0.body_name, t.bodytobodymod_id, t.isdefault, t.isuse, j1.modbody, j1.modshow, j1.place
  from fw_bodytobodymod t
  left join fw_serverbodys j0 on j0.body_id = t.body_id
  left join fw_bodymodule j1 on j1.body_mod_id = t.body_mod_id;
