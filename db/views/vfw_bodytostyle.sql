create or replace view vfw_bodytostyle as
select t.body_id, j0.body_name, t.bodytostyle_id, t.isdefault, t.sercreate_id, j1.sercreate_name
  from fw_bodytostyle t
  left join fw_serverbodys j0 on j0.body_id = t.body_id
  left join fw_srvercreate j1 on j1.sercreate_id = t.sercreate_id;
