create or replace view vfw_organtosrvbody as
select t.body_id, j0.body_name, t.isdefault, t.isuse, t.organtosrvbody_id, t.worker_id, j1.worker_name worker_name
  from fw_organtosrvbody t
  left join fw_serverbodys j0 on j0.body_id = t.body_id
  left join jb_worker_lst j1 on j1.worker_id = t.worker_id;
