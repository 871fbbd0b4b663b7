create table fw_pertosrvbody (
  percrerule_id number(10),
  body_id number(10),
  isdefault number(10),
  isuse number(10),
  pertosrvbody_id number(10) primary key
);
