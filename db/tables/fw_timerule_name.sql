create table fw_timerule_name (
  timerule_name_id number(10) primary key,
  timetype_id number(10),
  timerule_name varchar2(200),
  startdate date,
  enddate date,
  isbelate number(10),
  belatedays number(10)
);
