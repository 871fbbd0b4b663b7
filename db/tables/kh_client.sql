create table kh_client (
  cid number(10) primary key,
  ccode varchar2(50),
  name varchar2(50),
  pym varchar2(50),
  birthday date,
  sex_id number(10),
  client_use_state_id number(10),
  client_class_id number(10),
  mobile_code varchar2(50),
  outpatientno varchar2(50),
  hisid varchar2(50),
  create_by number(10),
  create_time date default sysdate,
  place number(10),
  modify_by number(10),
  modify_time date
);
