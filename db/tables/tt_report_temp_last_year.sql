create table tt_report_temp_last_year (
  reg_id number(10)
);
