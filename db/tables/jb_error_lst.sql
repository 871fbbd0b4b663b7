create table jb_error_lst (
  error_id number(10) primary key,
  error_type_id number(10),
  error_detail_type_id number(10),
  error_code varchar2(100) not null unique,
  parent_id number(10),
  order_id number(10),
  error_content varchar2(300),
  use_flag number(10) default 1
);
