create table fw_kh_area (
  area_id number(10) primary key,
  city_id varchar2(50),
  area_code varchar2(50),
  area_name varchar2(100),
  palce number(10)
);
