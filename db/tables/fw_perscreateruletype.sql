create table fw_perscreateruletype (
  percreruletype_name varchar2(200),
  percreruletype_id number(10) primary key
);
