create table zj_joinmaincheck (
  joinmaincheck_id number(10) primary key,
  joinmaincheck_name varchar2(200),
  join_mode number(10),
  singleitemid number(10),
  singleitemname varchar2(200),
  ksid number(10),
  ksname varchar2(200),
  check_result varchar2(2000),
  advice_type_id number(10),
  advicename varchar2(200),
  advice varchar2(2000),
  memo varchar2(200),
  "key" varchar2(100),
  use_state_id number(10),
  create_by number(10),
  create_time date default sysdate
);
