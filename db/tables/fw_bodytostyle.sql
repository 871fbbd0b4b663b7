create table fw_bodytostyle (
  sercreate_id number(10),
  body_id number(10),
  isdefault number(10),
  bodytostyle_id number(10) primary key
);
