create table kh_client_ext_info (
  client_ext_info_id number(10) primary key,
  info_type_id number(10),
  cid number(10),
  create_by number(10),
  ext_info_content varchar2(4000),
  memo varchar2(200),
  use_state_id number(10),
  modify_by number(10),
  place number(10),
  create_time date default sysdate,
  modify_time date
);
