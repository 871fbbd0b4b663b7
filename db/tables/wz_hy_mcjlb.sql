create table wz_hy_mcjlb (
  wz_hy_mcjlb_id number(10) primary key,
  wz_hyb_id number(10),
  glfa number(10),
  tjrq varchar2(200),
  tjtc varchar2(200),
  zjrq varchar2(200)
);
