create table jb_specialty_lst (
  specialty_id number(10) primary key,
  specialty_name varchar2(200),
  parent_id number(10),
  order_id number(10),
  use_flag number(10) default 1
);
