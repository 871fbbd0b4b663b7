create table tj_check_in (
  tj_check_in_id number(10) primary key,
  reg_id number(10) not null,
  barcode varchar2(50),
  check_in_date date,
  check_in_no varchar2(50),
  check_in_sn varchar2(50),
  check_card varchar2(50),
  create_by number(10),
  modify_by number(10),
  use_state_id number(10)
);
