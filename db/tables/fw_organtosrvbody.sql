create table fw_organtosrvbody (
  body_id number(10),
  isdefault number(10),
  isuse number(10),
  organtosrvbody_id number(10) primary key,
  worker_id number(10)
);
