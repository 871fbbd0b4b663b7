create table tj_zyb_zyjj_result (
  ztb_zyjj_result_id number(10) primary key,
  reg_id number(10),
  check_date date,
  group_id number(10),
  creat_by number(10),
  zyjj_id number(10),
  zyjj_name varchar2(200),
  whys_name varchar2(100)
);
