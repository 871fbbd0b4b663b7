create table zj_m_advice (
  m_advice_id number(10) primary key,
  advice_type_id number(10),
  item_id number(10),
  familiar_check_result varchar2(500),
  advicename varchar2(200),
  advice varchar2(4000),
  direction_medicine varchar2(2000),
  memo varchar2(2000),
  place number(10),
  pym varchar2(200),
  "key" varchar2(100),
  use_state_id number(10) default 1,
  create_by number(10),
  create_time date default sysdate,
  modify_by number(10),
  modify_time date
);
