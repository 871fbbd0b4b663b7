create table tj_person_meal (
  person_meal_id number(10) primary key,
  reg_id number(10) not null,
  com_id number(10) not null,
  meal_id number(10),
  meal_name varchar2(200),
  price number(12,2),
  com_discount number(12,2),
  pay_price number(12,2),
  is_checked number(10) default 0,
  is_pay number(10) default 0,
  is_refund number(10) default 0,
  use_state_id number(10) default 1,
  memo varchar2(200),
  create_by number(10),
  create_time date default sysdate,
  modify_by number(10),
  modify_time date
);
