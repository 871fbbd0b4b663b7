create table jb_datasource (
  datasource_id number(10) primary key,
  data_forapi varchar2(100),
  data_type number(10),
  data_path varchar2(500),
  data_user varchar2(100),
  data_pwd varchar2(100),
  memo varchar2(200)
);
