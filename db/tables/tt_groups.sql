create table tt_groups (
  group_id number(10) primary key,
  create_by number(10),
  modify_by number(10),
  client_class_id number(10),
  use_state_id number(10),
  group_name varchar2(200),
  father number(10),
  memo varchar2(200),
  place number(10),
  pym varchar2(200),
  "key" varchar2(100),
  trade_type_id number(10),
  max_money number(12,2),
  create_time date default sysdate,
  modify_time date
);
