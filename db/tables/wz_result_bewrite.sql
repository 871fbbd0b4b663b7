create table wz_result_bewrite (
  wz_result_bewrite_id number(10) primary key,
  wz_hy_reg_id number(10),
  ztlxmc varchar2(200),
  nr clob,
  bz varchar2(200),
  lrr varchar2(200),
  xgr varchar2(200),
  lrrzh varchar2(200),
  xgrzh varchar2(200),
  lrrlx number(10),
  xgrlx number(10),
  tplj varchar2(200),
  sfyc number(10),
  sfwc number(10),
  place number(10),
  cjsj date default sysdate,
  zhxgsj date
);
