create table fw_bodytotimerule (
  timerule_name_id number(10),
  body_id number(10),
  srvcretotimerule_id number(10) primary key
);
