create table w_appointment_lst (
  activity_id number(10) primary key,
  is_all_day_event number(10),
  location varchar2(200),
  category varchar2(100),
  subcategory varchar2(100),
  subscription varchar2(100)
);
