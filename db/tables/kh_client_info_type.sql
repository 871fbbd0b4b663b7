create table kh_client_info_type (
  info_type_id number(10) primary key,
  info_type_name varchar2(50)
);
