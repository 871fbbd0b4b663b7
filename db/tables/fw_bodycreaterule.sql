create table fw_bodycreaterule (
  tnameorvname varchar2(200),
  rulename varchar2(200),
  rulecode varchar2(200),
  condfieldname varchar2(200),
  condtion clob,
  condresult clob,
  rstfieldname varchar2(200),
  rstfieldfunction varchar2(200),
  ismodifydel number(10),
  isuse number(10),
  srvboy_crerule_id number(10) primary key,
  place number(10)
);
