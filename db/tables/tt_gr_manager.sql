create table tt_gr_manager (
  gr_manager_id number(10) primary key,
  modify_by number(10),
  cid number(10),
  place number(10),
  memo varchar2(200),
  use_state_id number(10),
  group_id number(10),
  create_by number(10),
  create_time date default sysdate,
  modify_time date,
  r_client_id number(10)
);
