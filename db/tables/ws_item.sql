create table ws_item (
  id number(10) primary key,
  wsitemname varchar2(100),
  tjitemname varchar2(100),
  worker_id number(10),
  create_time date
);
