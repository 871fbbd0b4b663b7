create table jb_academic_subject_lst (
  discipline_id number(10) primary key,
  discipline_name varchar2(200),
  parent_id number(10),
  order_id number(10),
  use_flag number(10) default 1,
  keywords varchar2(200)
);
