create table w_priority_code_lst (
  priority_code number(10) primary key,
  priority_name varchar2(50)
);
