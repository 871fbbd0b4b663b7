create table fw_serverbodys (
  body_id number(10) primary key,
  body_name varchar2(100),
  bodytype_id number(10),
  srvboy_crerule_id number(10),
  father number(10),
  isuse number(10),
  ismodifydel number(10),
  bodyrule_code varchar2(200),
  create_by_id number(10),
  create_time date
);
