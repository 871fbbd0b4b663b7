create table jb_wk_class (
  wk_class_id number(10) primary key,
  worker_id number(10),
  client_class_id number(10),
  create_by number(10),
  create_time date default sysdate
);
