create table jb_operate_type (
  operate_type_id number(10) primary key,
  operate_type_name varchar2(200),
  memo varchar2(2000),
  place number(10),
  pym varchar2(200),
  "key" varchar2(200)
);
