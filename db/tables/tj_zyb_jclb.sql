create table tj_zyb_jclb (
  tj_zyb_jclbid number(10) primary key,
  jclb_name varchar2(50),
  place number(10)
);
