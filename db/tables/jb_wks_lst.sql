create table jb_wks_lst (
  wks_id number(10) primary key,
  wks_name varchar2(200)
);
