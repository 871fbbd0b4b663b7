create table tt_gr_batch (
  gr_batch_id number(10) primary key,
  group_id number(10),
  grbatch varchar2(100),
  use_state_id number(10),
  place number(10),
  memo varchar2(200),
  create_by number(10),
  create_time date default sysdate,
  modify_by number(10),
  modify_time date
);
