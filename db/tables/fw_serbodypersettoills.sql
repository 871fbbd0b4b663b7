create table fw_serbodypersettoills (
  srvbodypers_id number(10),
  ill_id number(10),
  auto_id number(10) primary key
);
