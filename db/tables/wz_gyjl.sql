create table wz_gyjl (
  wz_gyjl_id number(10) primary key,
  wz_hy_reg_id number(10),
  jllx number(10),
  jlxm varchar2(200),
  jlr number(10),
  wz_gyjh_id number(10),
  jlsj varchar2(200),
  xcgysj varchar2(200),
  sfwc number(10),
  jlcs number(10),
  sfxs number(10),
  memo varchar2(200),
  place number(10),
  pym varchar2(200)
);
