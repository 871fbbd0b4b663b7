create table bb_datasheet_lst (
  datasheet_id number(10) primary key,
  create_by number(10),
  modify_by number(10),
  use_state_id number(10),
  datasheet_type_id number(10),
  datasheet_name varchar2(100),
  url varchar2(500),
  test_url varchar2(500),
  use_flag number(10),
  memo varchar2(200),
  place number(10),
  create_time date default sysdate,
  modify_time date
);
