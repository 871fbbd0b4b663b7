create table tj_regist_state (
  reg_id number(10) primary key,
  is_checkout number(10) default 0
);
