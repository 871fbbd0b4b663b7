create table xm_range (
  range_id number(10) primary key,
  person_id number(10),
  item_id number(10),
  create_by number(10),
  ck_up number(12,2),
  ck_down number(12,2),
  lj_up number(12,2),
  lj_down number(12,2),
  fw_up number(12,2),
  fw_down number(12,2),
  memo varchar2(200),
  use_state_id number(10),
  type number(10),
  modify_by number(10),
  place number(10),
  create_time date default sysdate,
  modify_time date
);
