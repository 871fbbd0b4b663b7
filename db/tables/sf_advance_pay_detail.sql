create table sf_advance_pay_detail (
  advance_pay_detail_id number(10) primary key,
  advance_pay_id number(10),
  advance_detail_price number(12,2),
  pay_direction varchar2(10),
  memo varchar2(200),
  create_by number(10),
  create_time date default sysdate
);
