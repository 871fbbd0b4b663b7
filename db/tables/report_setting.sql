create table report_setting (
  report_setting_id number(10) primary key,
  title varchar2(200),
  value varchar2(2000),
  report_setting_type_id number(10),
  place number(10)
);
