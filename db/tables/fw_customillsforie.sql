create table fw_customillsforie (
  customillname varchar2(200),
  customillms varchar2(200),
  createstarttime varchar2(200),
  createendtime varchar2(200),
  autoid number(10) primary key
);
