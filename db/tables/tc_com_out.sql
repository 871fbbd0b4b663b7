create table tc_com_out (
  com_id number(10),
  create_by number(10),
  create_time date
);
