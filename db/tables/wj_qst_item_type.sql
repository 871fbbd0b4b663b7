create table wj_qst_item_type (
  create_by number(10),
  use_state_id number(10),
  qst_item_type_name varchar2(200),
  father number(10),
  memo clob,
  "key" varchar2(200),
  can_del number(10),
  is_show number(10),
  is_defalt_show number(10),
  qst_item_type_id number(10) primary key,
  modify_by number(10),
  place number(10),
  create_time date,
  modify_time date,
  pym varchar2(200)
);
