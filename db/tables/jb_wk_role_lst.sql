create table jb_wk_role_lst (
  role_id number(10) primary key,
  role_name varchar2(200),
  parent_id number(10),
  order_id number(10),
  use_flag number(10) default 1,
  create_time date default sysdate
);
