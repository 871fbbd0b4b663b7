create table tj_zyb_wxys_result (
  zyb_wxyy_result_id number(10) primary key,
  reg_id number(10),
  check_date date,
  group_id number(10),
  creat_by number(10),
  whys_id number(10),
  whys_name varchar2(100),
  whystype_name varchar2(100)
);
