create or replace view vfw_srvcrerst_html as
select t.barcode, t.cid, t.create_time, t.creresttype_id, j0.creresttype_name, t.crersthtml_id, t.empcode, t.groupcode, t.isdel, t.isdispose, t.isuse, t.place, t.printnums, t.rstbody
  from fw_srvcrerst_html t
  left join fw_crersttype j0 on j0.creresttype_id = t.creresttype_id;
