create table w_fax_lst (
  activity_id number(10) primary key,
  fax_number varchar2(100),
  direction_code number(10),
  cover_page_name varchar2(100),
  category varchar2(100),
  subcategory varchar2(100),
  subscription varchar2(100)
);
