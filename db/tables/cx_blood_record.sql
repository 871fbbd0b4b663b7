create table cx_blood_record (
  blood_rec_id number(10) primary key,
  create_by number(10),
  modify_by number(10),
  use_state_id number(10),
  reg_bar_gr_id number(10),
  blood_time date default sysdate,
  is_print number(10) default 0,
  print_date date,
  place number(10),
  memo varchar2(200),
  create_time date default sysdate,
  modify_time date
);
