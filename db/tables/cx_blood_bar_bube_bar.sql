create table cx_blood_bar_bube_bar (
  blood_bar_bube_bar_id number(10) primary key,
  reg_id number(10),
  create_by number(10),
  blood_bar varchar2(200),
  bube_bar varchar2(200),
  use_state_id number(10),
  memo varchar2(200),
  place number(10),
  pym varchar2(100),
  "key" varchar2(100),
  can_del number(10) default 1,
  is_show number(10) default 1,
  is_defalt_show number(10) default 0,
  create_time date default sysdate,
  modify_by number(10),
  modify_time date
);
