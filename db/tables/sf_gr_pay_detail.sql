create table sf_gr_pay_detail (
  gr_pay_detail_id number(10) primary key,
  gr_pay_id number(10),
  pay_mode_id number(10),
  pay_money number(12,2),
  pay_time date default sysdate,
  bill_code varchar2(50),
  memo varchar2(200),
  create_by number(10)
);
