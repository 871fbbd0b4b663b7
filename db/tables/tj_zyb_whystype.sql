create table tj_zyb_whystype (
  tj_zyb_whystype_id number(10) primary key,
  whystype_name varchar2(100) not null,
  pym varchar2(100),
  "key" varchar2(100),
  place number(10),
  memo varchar2(200),
  is_show number(10) default 1,
  father number(10)
);
