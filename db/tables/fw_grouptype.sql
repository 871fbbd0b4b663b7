create table fw_grouptype (
  grouptype_name varchar2(200),
  isshow number(10),
  isdel number(10),
  use_flag number(10),
  create_by_id number(10),
  grouptype_id number(10) primary key,
  place number(10),
  modify_by_id number(10),
  create_time date,
  modify_time date
);
