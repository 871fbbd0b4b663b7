create table cx_blood_record_temp (
  blood_rec_id number(10),
  create_by number(10),
  modify_by number(10),
  use_state_id number(10),
  reg_bar_gr_id number(10),
  blood_time date,
  is_print number(10),
  print_date date,
  place number(10),
  memo varchar2(200),
  create_time date,
  modify_time date,
  bar_gr_id number(10),
  flag_guid varchar2(100),
  reg_id number(10)
);
