create table fw_serbodytoperset (
  auto_id number(10) primary key,
  body_id number(10),
  srvbodypers_id number(10)
);
