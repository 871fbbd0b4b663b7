create table jb_developer_lst (
  developer_id number(10) primary key,
  developer_name varchar2(200),
  real_name varchar2(200),
  password varchar2(200),
  use_flag number(10) default 1
);
