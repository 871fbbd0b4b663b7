create table tc_meal_com (
  meal_com_id number(10) primary key,
  meal_id number(10) not null,
  com_id number(10) not null,
  use_state_id number(10),
  memo varchar2(200),
  create_by number(10),
  create_time date default sysdate,
  modify_by number(10),
  modify_time date,
  place number(10),
  pay_price number(12,2),
  price number(12,2),
  m_price number(12,2),
  discount number(12,2),
  pym varchar2(100)
);
