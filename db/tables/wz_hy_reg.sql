create table wz_hy_reg (
  wz_hy_reg_id number(10) primary key,
  wz_hyb_id number(10),
  barcode varchar2(50),
  jglx number(10),
  hzdjb date,
  state_9 number(10),
  djr number(10),
  djlx number(10),
  memo varchar2(200),
  create_by number(10),
  create_time date default sysdate
);
