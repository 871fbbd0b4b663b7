create table fw_bodytocrersttype (
  body_id number(10),
  creresttype_id number(10),
  isdefault number(10),
  isuse number(10),
  bodytocrersttype_id number(10) primary key,
  place number(10)
);
