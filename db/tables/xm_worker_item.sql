create table xm_worker_item (
  worker_item_id number(10) primary key,
  worker_id number(10),
  item_id number(10),
  use_state_id number(10),
  memo varchar2(200),
  place number(10),
  create_by number(10),
  create_time date default sysdate,
  modify_by number(10),
  modify_time date
);
