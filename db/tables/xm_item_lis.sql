create table xm_item_lis (
  item_lis_id number(10) primary key,
  item_id number(10),
  lis_id varchar2(50),
  use_state_id number(10),
  memo varchar2(200),
  place number(10),
  pym varchar2(100),
  "key" varchar2(100),
  can_del number(10) default 1,
  is_show number(10) default 1,
  is_defalt_show number(10) default 0,
  create_by number(10),
  create_time date default sysdate,
  modify_by number(10),
  modify_time date,
  interface_type varchar2(200),
  interface_code varchar2(200)
);
