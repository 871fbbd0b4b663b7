create table fw_bodytype (
  bodynode_type_id number(10),
  bodytype_name varchar2(200),
  father number(10),
  bodytype_id number(10) primary key
);
