create table sf_check_pay_detail (
  check_pay_detail_id number(10) primary key,
  check_pay_id number(10),
  pay_mode_id number(10),
  pay_kind_id number(10),
  pay_money number(12,2),
  card_code varchar2(50),
  memo varchar2(200),
  doctor varchar2(50),
  create_by number(10),
  create_time date default sysdate
);
