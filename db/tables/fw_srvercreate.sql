create table fw_srvercreate (
  sercreate_name varchar2(200),
  isdel number(10),
  memo clob,
  isuse number(10),
  create_by_id number(10),
  sercreate_id number(10) primary key,
  place number(10),
  modify_by_id number(10),
  create_time date,
  modify_time date
);
