create table cx_reg_bar_group (
  reg_bar_gr_id number(10) primary key,
  reg_id number(10),
  bar_gr_id number(10),
  create_by number(10),
  create_time date default sysdate,
  com_ids varchar2(500),
  com_names varchar2(500),
  bz varchar2(500)
);
