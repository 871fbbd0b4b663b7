create table fw_bodytype_nodetype (
  typename varchar2(200),
  bodynode_type_id number(10) primary key,
  place number(10)
);
