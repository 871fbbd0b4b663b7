create table cx_bar_gr_show_item (
  bar_gr_show_item_id number(10) primary key,
  create_by number(10),
  use_state_id number(10),
  bar_gr_show_item_name varchar2(200),
  place number(10),
  memo varchar2(200),
  modify_by number(10),
  modify_time date,
  pym varchar2(100),
  "key" varchar2(100),
  can_del number(10) default 1,
  is_show number(10) default 1,
  is_defalt_show number(10) default 0,
  create_time date default sysdate
);
