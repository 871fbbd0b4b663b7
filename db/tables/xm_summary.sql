create table xm_summary (
  summary_id number(10) primary key,
  item_id number(10),
  create_by number(10),
  use_state_id number(10),
  check_result_flag_id number(10),
  content varchar2(200),
  place number(10),
  memo varchar2(200),
  "key" varchar2(100),
  is_defalt_show number(10) default 0,
  is_show number(10) default 1,
  can_del number(10) default 1,
  is_zyyxzb number(10),
  jb_zyyxzb_type_id number(10),
  modify_by number(10)
);
