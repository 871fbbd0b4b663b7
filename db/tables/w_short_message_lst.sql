create table w_short_message_lst (
  activity_id number(10) primary key,
  phone_number varchar2(100),
  direction_code number(10),
  category varchar2(100),
  subcategory varchar2(100),
  subscription varchar2(100)
);
