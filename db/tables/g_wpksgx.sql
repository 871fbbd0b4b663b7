create table g_wpksgx (
  g_wpksgx_id number(10) primary key,
  wpbh varchar2(50),
  ksbh number(10),
  xhl number(10),
  ts number(10),
  place number(10),
  create_by number(10),
  create_time date default sysdate,
  modify_by number(10),
  modify_time date
);
