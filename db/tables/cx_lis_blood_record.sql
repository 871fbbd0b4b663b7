create table cx_lis_blood_record (
  cx_lis_id number(10) primary key,
  sign_id number(10),
  name varchar2(100),
  accountcode varchar2(100),
  lisbarcode varchar2(100),
  content varchar2(2000),
  batch varchar2(200),
  cname varchar2(100),
  csex varchar2(100),
  cage varchar2(200),
  barcode varchar2(50),
  datetime date default sysdate
);
