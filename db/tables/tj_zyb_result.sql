create table tj_zyb_result (
  zyb_result_id number(10) primary key,
  reg_id number(10),
  check_date date,
  group_id number(10),
  creat_by number(10),
  zyb_result_type number(10),
  zyb_result_name varchar2(200),
  zyb_whys_id number(10)
);
