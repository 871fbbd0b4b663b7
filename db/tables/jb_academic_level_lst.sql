create table jb_academic_level_lst (
  academic_level_id number(10) primary key,
  academic_level_name varchar2(200),
  order_id number(10),
  use_flag number(10) default 1
);
