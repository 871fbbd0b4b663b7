create table xm_zyyx_range (
  xm_zyyx_range_id number(10) primary key,
  item_id number(10),
  jb_zyyxzb_type_id number(10),
  ck_up number(12,2),
  ck_down number(12,2),
  type number(10),
  use_state_id number(10),
  memo varchar2(200),
  place number(10),
  create_by number(10),
  create_time date,
  modify_by number(10),
  modify_time date
);
