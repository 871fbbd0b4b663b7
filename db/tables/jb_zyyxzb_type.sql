create table jb_zyyxzb_type (
  jb_zyyxzb_type_id number(10) primary key,
  type_name varchar2(100),
  place number(10),
  use_state_id number(10),
  modify_by number(10),
  modify_time date
);
