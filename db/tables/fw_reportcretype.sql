create table fw_reportcretype (
  repcretype_name varchar2(200),
  repcretype_id number(10) primary key
);
