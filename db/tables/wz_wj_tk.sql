create table wz_wj_tk (
  wz_tk_id number(10) primary key,
  wbbh3 varchar2(200)
);
