create table fw_srvbodymodnodetype (
  srvbodymodnodetype_name varchar2(200),
  srvbodymodnodetype_id number(10) primary key,
  place number(10)
);
