create table jb_error_type_lst (
  error_type_id number(10) primary key,
  error_type_name varchar2(100),
  parent_id number(10),
  order_id number(10),
  use_flag number(10) default 1
);
