create table tc_com_detail (
  com_detail_id number(10) primary key,
  com_id number(10) not null,
  item_id number(10) not null,
  use_state_id number(10),
  memo varchar2(200),
  place number(10),
  create_by number(10),
  create_time date default sysdate,
  modify_by number(10),
  modify_time date
);
