create table tj_regist (
  reg_id number(10) primary key,
  check_state_id number(10),
  modify_by number(10),
  modify_time date
);
