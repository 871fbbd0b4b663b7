create table fw_expertlevel (
  exlevl_id number(10) primary key,
  exlevl_name varchar2(200)
);
