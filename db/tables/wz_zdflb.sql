create table wz_zdflb (
  wz_zdflb_id number(10) primary key,
  bs varchar2(200),
  name varchar2(200),
  memo varchar2(200),
  sjbh varchar2(200),
  place number(10),
  pym varchar2(200)
);
