create table w_roletoqueue (
  auto_id number(10) primary key,
  role_id number(10),
  queue_id number(10)
);
