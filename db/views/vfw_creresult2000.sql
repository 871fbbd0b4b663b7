create or replace view vfw_creresult2000 as
select t.barcode, t.cid, t.create_time, t.creresttype_id, j0.creresttype_name, t.empcode, t.groupcode, t.isdel, t.isdispose, t.isuse, t.place, t.printnums, t.resultbody, t.srvcrerest2000_id
  from fw_creresult2000 t
  left join fw_crersttype j0 on j0.creresttype_id = t.creresttype_id;
