create table report_setting_type (
  report_setting_type_id number(10) primary key,
  setting_type_name varchar2(200),
  place number(10)
);
