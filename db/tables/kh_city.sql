create table kh_city (
  city_code varchar2(50) primary key,
  city_name varchar2(100),
  "key" varchar2(50),
  memo varchar2(100),
  provinceplace number(10),
  palce number(10)
);
