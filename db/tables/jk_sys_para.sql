create table jk_sys_para (
  para_id number(10) primary key,
  para_type_id number(10),
  para_name varchar2(200),
  para_code varchar2(200),
  father number(10),
  place number(10),
  para_value varchar2(2000),
  memo varchar2(2000),
  create_time date default sysdate,
  modify_time date,
  create_by_id varchar2(50),
  modify_by_id varchar2(50),
  use_flag number(10) default 1
);
