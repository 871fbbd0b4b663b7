create table tc_meal_discont (
  meal_discont_id number(10) primary key,
  meal_id number(10),
  use_state_id number(10),
  create_by number(10),
  discount number(12,2),
  dis_start_time date,
  dis_end_time date,
  memo varchar2(200),
  modify_by number(10),
  place number(10),
  pym varchar2(100),
  "key" varchar2(100),
  can_del number(10) default 1,
  is_show number(10) default 1,
  is_defalt_show number(10) default 0,
  create_time date default sysdate,
  modify_time date
);
