create table w_department_power (
  depa_power_id number(10) primary key,
  depa_id number(10),
  com_id number(10),
  level_num number(10),
  seconds number(10),
  finish_num number(10) default 0,
  use_flag number(10) default 1,
  created_by number(10),
  created_time date default sysdate
);
