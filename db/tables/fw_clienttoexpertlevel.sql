create table fw_clienttoexpertlevel (
  client_class_id number(10),
  exlevl_id number(10),
  compare_id number(10) primary key
);
