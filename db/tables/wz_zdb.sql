create table wz_zdb (
  wz_zdb_id number(10) primary key,
  wz_zdflb_id number(10),
  name varchar2(100),
  bs varchar2(50),
  memo varchar2(200),
  place number(10)
);
