create table tt_gr_client (
  gr_client_id number(10) primary key,
  group_id number(10),
  cid number(10),
  place number(10),
  create_by number(10),
  create_time date default sysdate,
  modify_time date
);
