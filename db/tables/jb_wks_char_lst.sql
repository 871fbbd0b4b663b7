create table jb_wks_char_lst (
  wks_id number(10) primary key,
  wks_char_type_id number(10),
  char_values varchar2(2000),
  worker_id number(10),
  create_time date default sysdate
);
