create table jb_error_detail_type (
  error_detail_type_id number(10) primary key,
  error_detail_type_name varchar2(100),
  memo varchar2(200),
  place number(10),
  pym varchar2(100),
  "key" varchar2(100),
  father number(10),
  create_by number(10),
  create_time date default sysdate,
  modify_by number(10),
  modify_time date
);
