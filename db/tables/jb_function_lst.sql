create table jb_function_lst (
  function_id number(10) primary key,
  function_name varchar2(200),
  parent_id number(10),
  order_id number(10),
  use_flag number(10) default 1,
  remark varchar2(2000),
  frm_name varchar2(200)
);
