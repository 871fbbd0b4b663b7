create table sf_group_pay (
  group_pay_id number(10) primary key,
  group_id number(10),
  group_name varchar2(200),
  group_pay_name varchar2(200),
  should_pay number(12,2),
  pay_price number(12,2),
  account_end number(10),
  pay_over_by number(10),
  pay_over_memo varchar2(200),
  pay_over_time date default sysdate
);
