create table fw_custosrvbody (
  cid number(10),
  body_id number(10),
  isdefault number(10),
  isuse number(10),
  custosrvbody_id number(10) primary key
);
