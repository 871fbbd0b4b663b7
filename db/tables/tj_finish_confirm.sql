create table tj_finish_confirm (
  tj_finish_confirm_id number(10) primary key,
  reg_id number(10),
  barcode varchar2(50),
  confirm_date date default sysdate,
  create_by number(10),
  wjks varchar2(1000),
  wjxm varchar2(2000)
);
