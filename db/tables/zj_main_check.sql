create table zj_main_check (
  mc_id number(10) primary key,
  reg_id number(10),
  create_by number(10),
  create_time date default sysdate,
  modify_by number(10),
  modify_time date,
  main_check_state_id number(10),
  use_state_id number(10) default 1,
  isprint number(10) default 0,
  print_time date,
  place number(10),
  memo varchar2(200),
  chushen_by number(10),
  mc_time date,
  mc_date date default sysdate
);
