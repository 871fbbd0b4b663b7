create table g_xmdyhc (
  g_xmdyhc_id number(10) primary key,
  xmbh number(10),
  wpbh varchar2(50),
  sygzlx number(10),
  syjl number(12,2),
  ksl number(12,2)
);
