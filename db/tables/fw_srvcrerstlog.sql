create table fw_srvcrerstlog (
  rsttablename varchar2(200),
  rsttableid number(10),
  isemployee number(10),
  acscode varchar2(200),
  acsname varchar2(200),
  acsip varchar2(200),
  srvcrerstlog_id number(10) primary key,
  crersttime date
);
