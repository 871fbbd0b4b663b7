create table xm_item_expressions (
  item_expressions_id number(10) primary key,
  item_id number(10),
  create_by number(10),
  use_state_id number(10),
  expressions varchar2(200),
  memo varchar2(200),
  is_defalt_show number(10) default 0,
  is_show number(10) default 1,
  can_del number(10) default 1,
  modify_by number(10),
  place number(10),
  pym varchar2(100),
  "key" varchar2(100),
  create_time date default sysdate,
  modify_time date
);
