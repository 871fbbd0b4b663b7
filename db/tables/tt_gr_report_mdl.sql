create table tt_gr_report_mdl (
  gr_report_mdl_id number(10) primary key,
  create_by number(10),
  use_state_id number(10),
  cover_title varchar2(200),
  cover_content varchar2(4000),
  is_show_time number(10),
  memo varchar2(200),
  modify_by number(10),
  place number(10),
  create_time date default sysdate,
  modify_time date
);
