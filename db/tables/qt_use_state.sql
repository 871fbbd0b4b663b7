create table qt_use_state (
  use_state_id number(10) primary key,
  use_state_name varchar2(50),
  place number(10),
  memo varchar2(200),
  pym varchar2(100),
  "key" varchar2(100),
  is_show number(10) default 1,
  is_defalt_show number(10) default 0,
  can_del number(10) default 1,
  create_by number(10),
  create_time date default sysdate,
  modify_by number(10),
  modify_time date
);
