create table kh_city (
  city_id number(10) primary key,
  city_code varchar2(200),
  city_name varchar2(200),
  memo varchar2(200),
  "key" varchar2(200),
  is_defalt_show number(10) default 0,
  palce number(10),
  provinceplace number(10),
  pym varchar2(200)
);
