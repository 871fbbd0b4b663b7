create or replace view vfw_custosrvbody as
select t.body_id, j0.body_name, t.cid, t.custosrvbody_id, t.isdefault, t.isuse, j1.name
  from fw_custosrvbody t
  left join fw_serverbodys j0 on j0.body_id = t.body_id
  left join kh_client j1 on j1.cid = t.cid;
