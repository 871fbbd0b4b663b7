create table fw_condtionset (
  body_id number(10),
  condtion_id number(10),
  standby_id number(10),
  memo clob,
  auto_id number(10) primary key
);
