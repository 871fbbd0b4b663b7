create table sf_check_pay (
  check_pay_id number(10) primary key,
  reg_id number(10),
  cid number(10),
  pay_type_id number(10),
  should_pay number(12,2),
  has_pay number(12,2) default 0,
  is_pay_all number(10) default 0,
  account_end number(10) default 0,
  use_state_id number(10) default 1,
  place number(10),
  memo varchar2(200),
  create_by number(10),
  create_time date default sysdate,
  modify_by number(10),
  modify_time date
);
