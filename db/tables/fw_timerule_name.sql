create table fw_timerule_name (
  timetype_id number(10),
  timerule_name varchar2(200),
  startdate date,
  enddate date,
  isbelate number(10),
  belatedays number(10),
  timerule_name_id number(10) primary key,
  body_id number(10),
  counts number(10),
  creresttype_id number(10),
  crerstfidname varchar2(200),
  flag number(10),
  rulesql clob
);
