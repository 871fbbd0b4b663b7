create table xm_item_node_type (
  xm_item_node_type_id number(10) primary key,
  item_id number(10),
  note_meaning_type_id number(10),
  create_by number(10),
  modify_by number(10),
  use_state_id number(10),
  memo varchar2(200),
  place number(10),
  pym varchar2(100),
  "key" varchar2(100),
  can_del number(10) default 1,
  is_show number(10) default 1,
  is_defalt_show number(10) default 0,
  create_time date default sysdate,
  modify_time date
);
