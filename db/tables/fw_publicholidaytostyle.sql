create table fw_publicholidaytostyle (
  holiday_id number(10),
  sercreate_id number(10),
  auto_id number(10) primary key
);
