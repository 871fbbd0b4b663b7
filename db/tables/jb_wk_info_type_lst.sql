create table jb_wk_info_type_lst (
  info_type_id number(10) primary key,
  info_type_name varchar2(200),
  info_type_grp_code varchar2(200),
  parent_id number(10),
  order_id number(10),
  use_flag number(10) default 1
);
