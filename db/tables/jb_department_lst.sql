create table jb_department_lst (
  depa_id number(10) primary key,
  depa_name varchar2(100),
  status number(10) default 1,
  order_id number(10),
  is_special number(10) default 0
);
