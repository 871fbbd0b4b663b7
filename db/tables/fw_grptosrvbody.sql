create table fw_grptosrvbody (
  group_id number(10),
  body_id number(10),
  isdefault number(10),
  isuse number(10),
  grpsrvbody_id number(10) primary key
);
