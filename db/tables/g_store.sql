create table g_store (
  g_store_id number(10) primary key,
  ckmc varchar2(100),
  fzr varchar2(50),
  cklx number(10),
  ckdz varchar2(200),
  bz varchar2(200),
  place number(10),
  pym varchar2(100),
  "key" varchar2(100),
  is_show number(10) default 1,
  is_default_show number(10) default 0,
  create_id number(10),
  create_time date default sysdate,
  modify_id number(10),
  modify_time date
);
