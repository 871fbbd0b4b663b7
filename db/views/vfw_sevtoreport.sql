create or replace view vfw_sevtoreport as
select t.body_id, j0.body_name, t.repcretype_id, j1.repcretype_name, t.report_id, j2.report_name, t.srvtoreport_id
  from fw_sevtoreport t
  left join fw_serverbodys j0 on j0.body_id = t.body_id
  left join fw_reportcretype j1 on j1.repcretype_id = t.repcretype_id
  left join bb_report_lst j2 on j2.report_id = t.report_id;
