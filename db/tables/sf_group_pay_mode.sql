create table sf_group_pay_mode (
  group_pay_mode_id number(10) primary key,
  group_pay_id number(10),
  pay_mode_id number(10),
  pay_money number(12,2),
  card_code varchar2(50),
  pay_memo varchar2(200),
  create_by number(10),
  pay_time date default sysdate
);
