create table wz_hyb (
  wz_hyb_id number(10) primary key,
  name varchar2(100),
  sex varchar2(10),
  birthday date,
  qy varchar2(100),
  yddh varchar2(50),
  jtdh varchar2(50),
  gzdz varchar2(200),
  email varchar2(100),
  zzh varchar2(50)
);
