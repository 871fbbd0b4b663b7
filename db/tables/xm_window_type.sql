create table xm_window_type (
  window_type_id number(10) primary key,
  create_by number(10),
  use_state_id number(10),
  window_type_name varchar2(200),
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
