create table w_task_lst (
  activity_id number(10) primary key,
  category varchar2(100),
  subcategory varchar2(100),
  percent_complete number(10)
);
