create table fw_healthserveritem (
  item_name varchar2(200),
  father number(10),
  item_id number(10) primary key
);
