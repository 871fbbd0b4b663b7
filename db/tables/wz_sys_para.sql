create table wz_sys_para (
  para_id number(10) primary key,
  para_code varchar2(200),
  para_name varchar2(200),
  para_value varchar2(2000)
);
