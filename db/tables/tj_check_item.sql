create table tj_check_item (
  check_item_id number(10) primary key,
  reg_id number(10),
  item_type_id number(10),
  origin_id number(10),
  item_id number(10),
  check_result_flag_id number(10),
  check_rusult varchar2(2000),
  result_state varchar2(50),
  is_checked number(10) default 0,
  check_time varchar2(50),
  up number(12,2),
  down number(12,2),
  memo varchar2(500),
  is_giveup number(10) default 0,
  create_by number(10),
  create_time date default sysdate
);
