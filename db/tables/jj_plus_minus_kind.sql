create table jj_plus_minus_kind (
  plus_minus_kind_id number(10) primary key,
  modify_by number(10),
  use_state_id number(10),
  memo varchar2(200),
  place number(10),
  "key" varchar2(200),
  is_show number(10) default 1,
  is_defalt_show number(10) default 0,
  create_by number(10),
  plus_minus_kind_name varchar2(200),
  pym varchar2(200),
  can_del number(10) default 1,
  create_time date default sysdate,
  modify_time date
);
