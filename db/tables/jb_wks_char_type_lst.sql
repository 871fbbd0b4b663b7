create table jb_wks_char_type_lst (
  wks_char_type_id number(10) primary key,
  type_name varchar2(200),
  use_flag number(10) default 1
);
