create table jb_wk_role_lst (
  role_id number(10) primary key,
  role_name varchar2(100)
);
