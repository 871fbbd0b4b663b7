create table cx_bar_gr_type (
  bar_gr_type_id number(10) primary key,
  create_by number(10),
  use_state_id number(10),
  bar_rule_type_id number(10),
  bar_gr_type_name varchar2(200),
  bar_width number(10),
  bar_height number(10),
  memo varchar2(200),
  "key" varchar2(100),
  can_del number(10) default 1,
  is_show number(10) default 1,
  is_defalt_show number(10) default 0,
  modify_by number(10),
  place number(10),
  pym varchar2(100),
  create_time date default sysdate,
  modify_time date
);
