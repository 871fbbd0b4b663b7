create table tc_com_inner (
  join_id number(10) primary key,
  com_id number(10),
  com_id_join number(10)
);
