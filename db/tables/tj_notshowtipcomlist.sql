create table tj_notshowtipcomlist (
  com_id number(10)
);
