create table w_queuetoserver_set (
  auto_id number(10) primary key,
  body_id number(10),
  queue_id number(10)
);
