create table fw_bodymodule (
  srvbodymodnodetype_id number(10),
  modshow varchar2(200),
  modbody clob,
  isdefault number(10),
  isuse number(10),
  create_by_id number(10),
  father number(10),
  memo clob,
  body_mod_id number(10) primary key,
  place number(10),
  modify_by_id number(10),
  create_time date,
  modify_time date
);
