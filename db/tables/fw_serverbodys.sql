create table fw_serverbodys (
  body_id number(10) primary key,
  body_name varchar2(100)
);
