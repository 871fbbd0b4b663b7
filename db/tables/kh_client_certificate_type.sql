create table kh_client_certificate_type (
  client_certificate_type_id number(10) primary key,
  client_certificate_type_name varchar2(50)
);
