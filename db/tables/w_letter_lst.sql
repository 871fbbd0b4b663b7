create table w_letter_lst (
  activity_id number(10) primary key,
  address varchar2(500),
  direction_code number(10),
  category varchar2(100),
  subcategory varchar2(100),
  subscription varchar2(100)
);
