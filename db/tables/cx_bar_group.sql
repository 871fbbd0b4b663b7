create table cx_bar_group (
  bar_gr_id number(10) primary key,
  tube_clour_type_id number(10),
  create_by number(10),
  use_state_id number(10),
  bar_gr_type_id number(10),
  bar_gr_name varchar2(200),
  "key" varchar2(100),
  place number(10),
  memo varchar2(200),
  is_after_eat number(10),
  modify_by number(10),
  pym varchar2(100),
  can_del number(10) default 1,
  is_show number(10) default 1,
  is_defalt_show number(10) default 0,
  create_time date default sysdate,
  modify_time date
);
