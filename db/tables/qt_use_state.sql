create table qt_use_state (
  use_state_id number(10) primary key,
  use_state_name varchar2(50),
  place number(10)
);
