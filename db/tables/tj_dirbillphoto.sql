create table tj_dirbillphoto (
  photo_id number(10) primary key,
  reg_id number(10),
  barcode varchar2(50),
  photo blob,
  file_name varchar2(200),
  ftpcatalogue varchar2(200),
  ftpuserid varchar2(50),
  ftppassword varchar2(50),
  savetype number(10),
  create_by number(10),
  create_time date default sysdate
);
