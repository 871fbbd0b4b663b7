create table fw_serbodypersset (
  srvbodypers_name varchar2(200),
  father number(10),
  srvbodypers_id number(10) primary key,
  compid varchar2(200)
);
