create table wz_zdb (
  wz_zdb_id number(10) primary key,
  name varchar2(100)
);
