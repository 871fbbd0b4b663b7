create table fw_perssettoserbody (
  srvbodypers_id number(10),
  body_id number(10),
  auto_id number(10) primary key
);
