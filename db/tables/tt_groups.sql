create table tt_groups (
  group_id number(10) primary key,
  group_name varchar2(200)
);
