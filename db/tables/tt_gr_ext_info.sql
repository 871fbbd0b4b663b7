create table tt_gr_ext_info (
  gr_ext_info_id number(10) primary key,
  group_id number(10),
  info_type_id number(10),
  ext_info_content varchar2(500),
  use_state_id number(10),
  create_by number(10),
  create_time date default sysdate,
  modify_by number(10),
  modify_time date
);
