create table sf_pay_kind (
  pay_kind_id number(10) primary key,
  pay_kind_name varchar2(50),
  table_name varchar2(50),
  table_record_id number(10),
  use_state_id number(10) default 1,
  memo varchar2(200),
  place number(10),
  pym varchar2(100),
  "key" varchar2(100),
  can_del number(10) default 0,
  is_show number(10) default 1,
  is_defalt_show number(10) default 0,
  create_by number(10),
  create_time date default sysdate,
  modify_by number(10),
  modify_time date
);
