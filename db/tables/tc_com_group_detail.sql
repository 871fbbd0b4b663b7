create table tc_com_group_detail (
  tc_com_group_id number(10),
  com_id number(10),
  create_by number(10),
  create_time date
);
