create table tj_finish_confirm (
  tj_finish_confirm_id number(10) primary key,
  reg_id number(10),
  barcode varchar2(50),
  confirm_date date default sysdate,
  create_by number(10),
  create_time date default sysdate,
  wjks varchar2(1000),
  wjxm varchar2(2000),
  is_splited number(10) default 0,
  split_by number(10),
  split_to number(10),
  split_date date,
  is_extract number(10) default 0,
  extract_by number(10),
  extract_date date
);
