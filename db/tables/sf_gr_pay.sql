create table sf_gr_pay (
  gr_pay_id number(10) primary key,
  gr_batch_id number(10),
  account_id number(10),
  pay_type_id number(10),
  place number(10),
  should_pay number(12,2),
  is_pay_all number(10) default 0,
  has_pay number(12,2) default 0,
  memo varchar2(200),
  create_by number(10),
  create_time date default sysdate
);
