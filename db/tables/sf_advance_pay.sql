create table sf_advance_pay (
  advance_pay_id number(10) primary key,
  group_id number(10),
  advance_price number(12,2),
  memo varchar2(200),
  create_by number(10),
  create_time date default sysdate,
  modify_by number(10),
  modify_time date
);
