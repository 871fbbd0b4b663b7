create table w_object_lst (
  object_id number(10) primary key,
  object_name varchar2(100)
);
