create table fw_bodytobodymod (
  body_id number(10),
  body_mod_id number(10),
  isdefault number(10),
  isuse number(10),
  bodytobodymod_id number(10) primary key
);
