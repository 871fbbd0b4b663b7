create table zj_mc_state (
  mc_state_id number(10) primary key,
  mc_state_name varchar2(100),
  modify_by number(10),
  use_state_id number(10),
  memo varchar2(200),
  place number(10),
  "key" varchar2(200),
  is_show number(10),
  is_defalt_show number(10),
  pym varchar2(200),
  modify_time date,
  can_del number(10) default 1,
  create_by number(10),
  create_time date default sysdate
);
