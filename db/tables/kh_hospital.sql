create table kh_hospital (
  hospital_id number(10) primary key,
  area_id number(10),
  hospital_code varchar2(50),
  hospital_name varchar2(100),
  pym varchar2(100),
  logo blob,
  hopital_picture blob,
  address varchar2(200),
  tjphone varchar2(50),
  zjphone varchar2(50),
  healphone varchar2(50),
  fax varchar2(50),
  memo varchar2(200)
);
