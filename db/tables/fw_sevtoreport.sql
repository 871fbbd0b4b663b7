create table fw_sevtoreport (
  report_id number(10),
  body_id number(10),
  srvtoreport_id number(10) primary key,
  repcretype_id number(10)
);
