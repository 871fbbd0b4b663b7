create table tj_reg_time (
  reg_time_id number(10) primary key,
  reg_id number(10) not null,
  create_by number(10),
  check_state_id number(10),
  time date default sysdate,
  memo varchar2(200)
);
