create table jb_wks_group_lst (
  wks_group_id number(10) primary key,
  wks_group_name varchar2(200),
  parent_id number(10),
  order_id number(10),
  use_flag number(10) default 1
);
