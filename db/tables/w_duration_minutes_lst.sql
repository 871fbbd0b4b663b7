create table w_duration_minutes_lst (
  duration_minutes number(10) primary key,
  duration_minutes_name varchar2(50)
);
