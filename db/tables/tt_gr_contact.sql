create table tt_gr_contact (
  gr_contact_id number(10) primary key,
  group_id number(10),
  contact_type_id number(10),
  content varchar2(200),
  place number(10),
  memo varchar2(200),
  use_state_id number(10),
  create_by number(10),
  create_time date default sysdate,
  modify_by number(10),
  modify_time date
);
