create table fw_gradetoserver (
  client_class_id number(10),
  body_id number(10),
  isuse number(10),
  isdefault number(10),
  gradesvr_id number(10) primary key
);
