create table fw_recheckitemset (
  item_name varchar2(200),
  father number(10),
  node_type_id number(10),
  item_id number(10) primary key,
  is_select number(10)
);
