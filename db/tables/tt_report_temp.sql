create table tt_report_temp (
  reg_id number(10)
);
