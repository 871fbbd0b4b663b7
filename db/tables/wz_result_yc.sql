create table wz_result_yc (
  wz_result_yc_id number(10) primary key,
  wz_hy_reg_id number(10),
  yclx number(10),
  ycnr varchar2(2000),
  ysxm varchar2(200),
  yszh varchar2(200),
  memo varchar2(200),
  ycrq date default sysdate,
  ycorill_id varchar2(200),
  ycbz varchar2(200),
  place number(10),
  pym varchar2(200)
);
