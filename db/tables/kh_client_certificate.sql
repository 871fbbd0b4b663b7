create table kh_client_certificate (
  client_certificate_id number(10) primary key,
  cid number(10),
  client_certificate_type_id number(10),
  create_by number(10),
  use_state_id number(10),
  certificate_code varchar2(200),
  memo varchar2(200),
  modify_by number(10),
  place number(10),
  create_time date default sysdate,
  modify_time date
);
