create table fw_creresult2000 (
  creresttype_id number(10),
  resultbody clob,
  barcode varchar2(200),
  cid varchar2(200),
  groupcode varchar2(200),
  empcode varchar2(200),
  srvcrerest2000_id number(10) primary key,
  printnums number(10),
  isuse number(10),
  isdispose number(10),
  create_time date,
  isdel number(10),
  place number(10)
);
