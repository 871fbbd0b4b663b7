create table jb_module_function_type (
  module_function_type_id number(10) primary key,
  module_function_type_name varchar2(200),
  memo varchar2(2000),
  place number(10),
  pym varchar2(200),
  "key" varchar2(200),
  create_by number(10),
  create_time date default sysdate,
  modify_by number(10),
  modify_time date
);
