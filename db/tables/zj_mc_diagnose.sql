create table zj_mc_diagnose (
  main_check_diagnose_id number(10) primary key,
  mc_id number(10),
  ill_id number(10),
  diagnose_result varchar2(2000),
  memo varchar2(2000),
  is_countercheck number(10) default 0,
  countercheck_days number(10),
  countercheck_content varchar2(2000),
  direction_medicine varchar2(2000),
  is_inform number(10) default 0,
  create_by number(10),
  create_time date default sysdate,
  modify_by number(10),
  modify_time date
);
