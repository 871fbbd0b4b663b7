create table sf_account (
  account_id number(10) primary key,
  account_type_id number(10),
  account_code varchar2(50),
  money number(12,2),
  pwd varchar2(100),
  use_state_id number(10),
  memo varchar2(200),
  place number(10),
  create_by number(10),
  create_time date default sysdate,
  modify_by number(10),
  modify_time date
);
