create table zj_main_check_hst (
  mc_hst_id number(10) primary key,
  mc_id number(10),
  reg_id number(10),
  main_check_state_id number(10),
  memo varchar2(200),
  create_by number(10),
  create_time date default sysdate
);
