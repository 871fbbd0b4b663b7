create table fw_perscreaterule (
  percreruletype_id number(10),
  rulename varchar2(200),
  rulesql clob,
  grpidfieldname varchar2(200),
  cusidfieldname varchar2(200),
  isuse number(10),
  create_by_id number(10),
  percrerule_id number(10) primary key,
  place number(10),
  modify_by_id number(10),
  create_time date,
  modify_time date,
  pym varchar2(200),
  flag number(10)
);
