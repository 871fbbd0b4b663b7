create table jb_wk_group_lst (
  group_id number(10) primary key,
  group_name varchar2(200),
  parent_id number(10),
  order_id number(10),
  user_flag number(10) default 1
);
