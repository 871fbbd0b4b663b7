create table tt_gr_report_mdl_dtl (
  gr_report_mdl_dtl_id number(10) primary key,
  use_state_id number(10),
  create_by number(10),
  gr_report_mdl_id number(10),
  content_explain varchar2(200),
  content varchar2(4000),
  is_model number(10),
  memo varchar2(200),
  modify_by number(10),
  place number(10),
  create_time date default sysdate,
  modify_time date
);
