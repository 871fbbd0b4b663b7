create table fw_timetype (
  timetype_name varchar2(200),
  timetype_id number(10) primary key
);
