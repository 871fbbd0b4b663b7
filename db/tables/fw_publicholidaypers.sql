create table fw_publicholidaypers (
  holiday_id number(10),
  cid number(10),
  group_id number(10),
  tipbody clob,
  auto_id number(10) primary key,
  is_dispose number(10),
  create_time date,
  holiday_name varchar2(200)
);
